/*
 * Exposes a binary LOB column as raw bytes, either whole through GetBytes or piecewise through
 * ReadBytes, both built on the base stream's Read and its shared buffer and length fields.
 * GetBytes copies the already buffered prefix into the front of its result, then reads only the
 * remainder.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
   internal sealed class IfxBinaryStream : IfxDataStream
   {      
      internal IfxBinaryStream(int iCol, IfxCommand command) : 
         base(iCol, (ushort)DDTypes.SQLDD_LOBBYTES, command)
      {
      }

      internal IfxBinaryStream(int iCol, ushort ddTypeIn, IfxCommand command) : base(iCol, ddTypeIn, command)
      {
      }

      internal int Length
      {
         get
         {
            return base.Length;  // length in bytes for byte stream
         }
      }

      internal unsafe byte[] GetBytes()
      {
         bool isTraceOn = IfxTrace.IsTraceOn();
         ulong traceId = 0;
         if (isTraceOn)
         {
            IfxTrace.PDEntry1(0x1AA2049F, 13, 0, m_iLobLength);
         }
         // A length of -1 means the LOB size is still unknown, and Read fills in m_iLobLength.
         if (m_iLobLength == -1)
         {
            // use 1 as length to avoid reading data
            Read(0, null, 0, 1);
         }

         byte[] buffer = new Byte[m_iLobLength];
         // A zero-length LOB returns an empty array here, because taking &buffer[0] on it would
         // throw.
         if (m_iLobLength > 0)
         {
            fixed (byte* pTarget = &buffer[0])
            {
               Marshal.Copy(m_buffer, 0, (IntPtr)pTarget, m_iBufferLength);
               m_iBytesRetrieved = m_iBufferLength;
               m_iBufferPos = m_iBufferLength;           
               // For example, a 100000-byte LOB with 65536 bytes buffered leaves 34464 to read,
               // starting at offset 65536.
               int iBytesToRetrieve = m_iLobLength - m_iBytesRetrieved;
               if (iBytesToRetrieve > 0)
               {
                  Read(m_iBytesRetrieved, pTarget, m_iBytesRetrieved, iBytesToRetrieve);
               }
            }
         }
         if (isTraceOn)
         {
            IfxTrace.PDExit(0x1AA2049F, 0, traceId);
         }
         return buffer;
      }

      internal unsafe int ReadBytes(int iDataIndex, byte[] targetBuffer, int iTargetIndex, int iBytesToRead)
      {
         int iBytesRead = 0;

         // Pinning &targetBuffer[0] requires a non-empty target array.
         fixed (byte* pTarget = &targetBuffer[0])
         {
            iBytesRead = Read(iDataIndex, pTarget, iTargetIndex, iBytesToRead);
         }
         return iBytesRead;
      }
   }
}
