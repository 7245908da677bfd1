using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
   // The chunked reader of IfxDataStream.
   internal partial class IfxDataStream
   {
   unsafe protected int Read(int iDataIndex, byte* pTargetBuffer, int iTargetIndex, int iBytesToRead)
   {
       Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;
       int iTargetPos = 0;
       int iBytesCopied;
       int iNewTotalToCopy;
       Int32 iSQLGetDataLen = 0;

       IfxTrace.FncEntry(1186);

       // Data can only be read forward. A request for a position before the bytes already
       // handed out throws. For character data the reported position is halved to give
       // characters.
       if (iDataIndex < m_iBytesRetrieved)
       {
           // Columns must be read sequentially from mainframe.
           // No going back to read from an earlier position.
           throw ADP.NonSeqByteAccess(iDataIndex, m_cType == SQLCTypes.SQL_C_BINARY ? m_iBytesRetrieved : m_iBytesRetrieved/2,
               m_cType == SQLCTypes.SQL_C_BINARY ? "GetBytes" : "GetChars");
       }
       else
       {
           // Adjust for what has already been read.
           // The driver does not know we've read this much. These bytes have been returned to the caller.
           // iDataIndex is the real position in the data stream. We need to take off the amt we have
           // already retrieved, if any, since that is the part of the stream that is no longer relevent.
           // SQLGetData is only interested in the length pertaining to what is still in the stream.
           iDataIndex -= m_iBytesRetrieved;
       }

       // if the caller gave us a buffer, copy from our buffer into the targetBuffer even if iBytesToRead == 0.
       // otherwise, the caller cannot get the remainder of the buffer out.

       // see if we have data in our buffer to copy that we haven't retrieved yet
       if (m_buffer != null)
       {
           // The cache may hold bytes that were fetched but not yet given to the caller.
           // These are used before asking the server again.
           int iBytesRemainingInBuffer = m_iBufferLength - m_iBufferPos;

           if (iDataIndex != 0)
           {
               // First just skip over any data in this buffer that we don't want.

               if (iDataIndex > iBytesRemainingInBuffer)
               {
                   // need to get more data.
                   iDataIndex -= iBytesRemainingInBuffer;
                   // When the skip goes past the end of the cache, the skipped bytes still
                   // count as retrieved, and the remainder of the skip is carried into the
                   // next fetch.
                   m_iBytesRetrieved += iBytesRemainingInBuffer;
                   m_iBufferPos += iBytesRemainingInBuffer;
                   iBytesRemainingInBuffer = 0;
               }
               else
               {
                   // we can still take some from the buffer.
                   iBytesRemainingInBuffer -= iDataIndex;
                   // The skipped bytes count as retrieved even though they were never copied,
                   // so a later request for an earlier index throws.
                   m_iBytesRetrieved += iDataIndex;
                   m_iBufferPos += iDataIndex;
                   iDataIndex = 0;
               }
           }

           if (iBytesRemainingInBuffer > 0)
           {
               // copy as much of this buffer as we can.
               iBytesCopied = Math.Min(iBytesRemainingInBuffer, iBytesToRead);
               // The caller's pointer must be valid here. A null target with leftover cache
               // bytes would be copied through.
               Marshal.Copy(m_buffer, m_iBufferPos, (IntPtr)(pTargetBuffer + iTargetIndex), iBytesCopied);

               m_iBufferPos += iBytesCopied;
               iTargetPos = iBytesCopied;
               iBytesToRead -= iBytesCopied;
               m_iBytesRetrieved += iBytesCopied;
           }
       }

       // Zero bytes requested, or a request fully served from the cache, returns without
       // calling the server.
       if (iBytesToRead == 0)
       {
           // we got what we came for.
           return iTargetPos;
       }

       // user asks for location within stream we don't have, we need to get from the server.

       // Work out how much total data we are going to need in our stream cache.
       iNewTotalToCopy = Math.Max(m_iBufferSize, iDataIndex + iBytesToRead);

       // The cache path is taken whenever the needed total exceeds the request. This is
       // always true for small reads because the total is at least the buffer size. For
       // example, a 100-byte read at offset 0 gives a total of 65536, which is greater than
       // 100. A request larger than the buffer with no skip bypasses the cache.
       bool bGetMoreData = (iNewTotalToCopy > iBytesToRead);
       bool bReallocBuffer = (m_iBufferSize < iNewTotalToCopy);

       if (bGetMoreData)
       {
           // The buffer grows to hold the skip plus the read. For example, a skip of 70000
           // with a read of 10 allocates 70010 bytes. Otherwise the 64 KB buffer is allocated
           // once.
           if ((null == m_buffer) || bReallocBuffer)
           {
               // for large columns we may read more than 2GB into 64 k chunks. We need a larger
               // buffer for the previous chunks.
               m_iBufferSize = Math.Max(iNewTotalToCopy, NMP_LOB_BUFFER_SIZE);
               m_buffer = new byte[m_iBufferSize];
           }

           // Need to always read into the beginning of the buffer because the SQLGetData
           // can only go sequentially forward in the returned data.

           m_iBufferPos = 0; // By definition. no data has been copied out to the target buffer.
           // Every fetch overwrites the cache from the start, so any bytes left over from the
           // previous fetch are lost.
           m_iBufferLength = 0; // we don't know what to expect, yet.

           fixed (byte* pData = &m_buffer[0])
           {
               rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetData(m_hStmt,
                      (Int16)m_iCol,
                      (Int16)m_cType,
                      (IntPtr)pData,
                      m_iBufferSize,
                      out iSQLGetDataLen); // Outlen, pcbValue

               // Truncation means the buffer was filled completely. The buffer size is
               // recorded as the valid length instead of the out length, because the out
               // length reports the total remaining data.
               if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
               {
                   // There is more data to get out. Leave rc at truncated warning for later.
                   m_iBufferLength = m_iBufferSize;
               }
               else
               {
                   // Either this was it for the data or there is an error.
                   m_iBufferLength = iSQLGetDataLen;
               }

               // Handle error case now that we can still get the connection error message.
               switch (rc)
               {
                   // Success and no data are both normal. Any other code, including
                   // truncation, goes to HandleError while the statement still holds its
                   // diagnostics.
                   case Ifx32.RETCODE.SUCCESS:
                   case Ifx32.RETCODE.NO_DATA: // did not pull out any data
                       break;
                   default:
                       m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                       break;
               }

               // We cannot get the length again after we have truncated, so save it away
               // from the outLen.
               if (m_iLobLength == -1)
                   m_iLobLength = iSQLGetDataLen;
           }

           // A null target is a length-only probe. Data is fetched into the cache, but
           // nothing is copied or counted as retrieved.
           if (m_iBufferLength > 0 && pTargetBuffer != null)
           {
               // This assumes the fetch returned at least iDataIndex bytes. The skipped bytes
               // and the copied bytes together advance both the position and the retrieved
               // total.
               iBytesCopied = Math.Min(m_iBufferLength - iDataIndex, iBytesToRead);
               // copy from our buffer to the caller's target. Position it also for the next call.
               Marshal.Copy(m_buffer, iDataIndex, (IntPtr)(pTargetBuffer + iTargetIndex + iTargetPos), iBytesCopied);
               m_iBufferPos += iDataIndex + iBytesCopied;
               iTargetPos += iBytesCopied;
               m_iBytesRetrieved += iDataIndex + iBytesCopied;
           }
       }
       else
       {
           // seek straight to the data in the stream, or just get back length.
           rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetData(m_hStmt,
                  (Int16)m_iCol,
                  (Int16)m_cType,
                  (IntPtr)(pTargetBuffer + iTargetIndex + iTargetPos),
                  iBytesToRead,
                  out iSQLGetDataLen);
           // Truncation means the caller's whole request was filled. Otherwise the out length
           // gives the bytes actually written.
           if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
           {
               // There is more data to get out. Leave rc at truncated warning for later.
               iDataIndex = iBytesToRead;
           }
           else
           {
               // Either this was it for the data or there is an error.
               iDataIndex = iSQLGetDataLen;
           }

           // Handle error case now that we can still get the connection error message.
           switch (rc)
           {
               case Ifx32.RETCODE.SUCCESS:
               case Ifx32.RETCODE.NO_DATA: // did not pull out any data
                   break;
               default:
                   m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                   break;
           }

           // No data or a negative out length (for example a null indicator) adds nothing to
           // the totals.
           if (iDataIndex > 0)
           {
               iTargetPos += iDataIndex; // add the read to how much target we filled
               m_iBytesRetrieved += iDataIndex; // keep track of tot data retrieved so far.
           }
       }

       IfxTrace.FncRetcode(1186);
       return iTargetPos; // how much of the targetBuffer we've filled
   } // Read
   }
}
