/*
 * Reads a whole binary column value, or a chosen slice of it, into managed byte arrays on top of
 * the forward-only reader in DB2DataStream. GetBytes first makes sure the total length is known.
 * It then drains the bytes that the length probe left in the buffer and asks Read for the rest, so
 * it expects no earlier reads on the stream.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace IBM.Data.DB2
{
    internal sealed class DB2BinaryStream : DB2DataStream
    {
        internal DB2BinaryStream(int iCol, DB2Command command)
          : base(iCol, (ushort) 102, command)
        {
        }

        internal DB2BinaryStream(int iCol, ushort ddTypeIn, DB2Command command)
          : base(iCol, ddTypeIn, command)
        {
        }

        /// <summary>
        /// Hides the base property but returns the same value, which for binary data is a byte
        /// count.
        /// </summary>
        internal new int Length => base.Length;

        internal unsafe byte[] GetBytes()
        {
            bool flag = DB2Trace.IsTraceOn();
            ulong hID = 0;
            if (flag)
                DB2Trace.PDEntry1(446825626u, 11u, 0, (object)this.m_iLobLength);
            // A length of -1 means no SQLGetData call has happened yet. Reading one byte with a
            // null target fetches the first chunk into m_buffer and records the total length
            // without copying anything out.
            if (this.m_iLobLength == -1)
                this.Read(0, (byte*)null, 0, 1);
            byte[] numArray = new byte[this.m_iLobLength];
            if (this.m_iLobLength > 0)
            {
                fixed (byte* pTargetBuffer1 = &numArray[0])
                {
                    // The probe left the first m_iBufferLength bytes in m_buffer at position 0, so
                    // they go to the front of the result and both counters move past them. Read
                    // then continues at that offset: a 100000-byte value with a 65536-byte first
                    // chunk reads 34464 more.
                    Marshal.Copy(this.m_buffer, 0, (IntPtr)((void*)pTargetBuffer1), this.m_iBufferLength);
                    this.m_iBytesRetrieved = this.m_iBufferLength;
                    this.m_iBufferPos = this.m_iBufferLength;
                    int iBytesToRead = this.m_iLobLength - this.m_iBytesRetrieved;
                    if (iBytesToRead > 0)
                        this.Read(this.m_iBytesRetrieved, pTargetBuffer1, this.m_iBytesRetrieved, iBytesToRead);
                }
            }
            if (flag)
                DB2Trace.PDExit(446825626u, 0, hID);
            return numArray;
        }

        internal unsafe int ReadBytes(
          int iDataIndex,
          byte[] targetBuffer,
          int iTargetIndex,
          int iBytesToRead)
        {
            int bytes = 0;
            // Pinning element 0 means an empty targetBuffer throws before any read. The return
            // value is the byte count that Read copied.
            fixed (byte* pTargetBuffer1 = &targetBuffer[0])
                bytes = this.Read(iDataIndex, pTargetBuffer1, iTargetIndex, iBytesToRead);
            return bytes;
        }
    }
}
