/*
 * Exposes a character column fetched as UTF-16, two bytes per char, through the byte-based Read of
 * DB2DataStream, converting char offsets and counts to bytes and back. GetString returns the whole
 * value. It decodes straight from the probe buffer when that buffer already holds everything, and
 * otherwise assembles the bytes in a char array first.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace IBM.Data.DB2
{
    internal sealed class DB2CharacterStream : DB2DataStream
    {
        internal DB2CharacterStream(int iCol, DB2Command command)
          : base(iCol, 104, command)
        {
        }

        /// <summary>
        /// The base length is in bytes, and halving it gives UTF-16 chars: 2000 bytes is 1000
        /// chars.
        /// </summary>
        internal new int Length => base.Length / 2;

        internal unsafe string GetString()
        {
            string s = (string)null;
            if (this.m_iLobLength == -1)
                this.Read(0, (byte*)null, 0, 1);
            // This holds when the probe's single SQLGetData call fetched the entire value. A
            // 1000-byte value in the default 65536-byte buffer decodes to 500 chars with no
            // further reads.
            if (this.m_iBufferLength >= this.m_iLobLength)
            {
                fixed (byte* m_buffer1 = &this.m_buffer[0])
                    s = Marshal.PtrToStringUni((IntPtr)((void*)m_buffer1), this.m_iLobLength / 2);
            }
            else
            {
                // The extra char leaves room beyond the value's bytes. The buffered chunk is
                // copied first, then Read fetches the remaining bytes into the same pinned array
                // at the matching byte offset.
                char[] chArray = new char[this.m_iLobLength / 2 + 1];
                fixed (char* m_buffer1 = &chArray[0])
                {
                    byte* pTargetBuffer = (byte*)m_buffer1;
                    Marshal.Copy(this.m_buffer, 0, (IntPtr)((void*)pTargetBuffer), this.m_iBufferLength);
                    this.m_iBytesRetrieved = this.m_iBufferLength;
                    // Zeroing the buffer length marks the copied chunk as consumed, so Read finds
                    // nothing left in m_buffer and calls SQLGetData for the rest.
                    this.m_iBufferLength = 0;
                    int iBytesToRead = this.m_iLobLength - this.m_iBytesRetrieved;
                    if (iBytesToRead > 0)
                        this.Read(this.m_iBytesRetrieved, pTargetBuffer, this.m_iBytesRetrieved, iBytesToRead);
                    s = Marshal.PtrToStringUni((IntPtr)((void*)pTargetBuffer), this.m_iLobLength / 2);
                }
            }
            return s;
        }

        internal unsafe int ReadChars(
          int iDataIndex,
          char[] targetBuffer,
          int iTargetIndex,
          int iCharsToRead)
        {
            int num;
            fixed (char* pTargetBuffer1 = &targetBuffer[0])
            {
                byte* pTargetBuffer = (byte*)pTargetBuffer1;
                // Offsets and counts are doubled into bytes and the byte result is halved.
                // ReadChars(10, buf, 0, 5) becomes Read(20, ..., 0, 10), and a full 10-byte read
                // returns 5.
                num = this.Read(iDataIndex * 2, pTargetBuffer, iTargetIndex * 2, iCharsToRead * 2);
            }
            return num / 2;
        }
    }
}
