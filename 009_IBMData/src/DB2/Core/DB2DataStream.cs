using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.DB2
{
    /////////////////////////////////////////////////////////////////////
    /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2DataStream.xml' path='doc/members/member[@name="FNC_Class_DB2DataStream"]/*' />
    /////////////////////////////////////////////////////////////////////
    internal class DB2DataStream
    {
        private enum SQLCTypes
        {
            SQL_C_BINARY     =    -2,
            SQL_C_WCHAR      =   -8 ,
            SQL_C_BINARYXML  =  -363
        }

        #region Constants

        const int NMP_LOB_BUFFER_SIZE = 65536;
        const Int16 SQL_DIAG_BYTES_PROCESSED = 2477;

        #endregion

        // Connection where this data stream gets its data.
        DB2Connection m_connection;
        // Column ordinal where the stream gets its data, in server terms, not ADO.NET terms. i.e. 1-based.
        int m_iCol;
        // NMP/DB2 data type of this column
        SQLCTypes m_cType;
        // Handle to the stmt associated with this column
        IntPtr m_hStmt = IntPtr.Zero;
        // Cache of bytes so we can go back in the stream and read again.
        protected byte[] m_buffer;
        // Max buffer size for data values, including one byte for truncation detection.
        int m_iBufferSize = NMP_LOB_BUFFER_SIZE;
        // Length of the buffer. This will be less than the m_iBufferSize if not all the data returned fits into that
        // size, or if we have copied all the data in the buffer to the target buffer given in call to Read()
        protected int m_iBufferLength;
        // Position within the buffer where our next call to Read should start copying to the targetBuffer.
        // Needs to be reset to 0 every time more data is fetched from DB2.
        protected int m_iBufferPos;
        // Total length of the data in the NMP driver if known. We use it to set the stream Length
        // in GetBytes.
        protected int m_iLobLength = -1;
        // Number of bytes returned to the user.
        protected int m_iBytesRetrieved;

        protected DB2DataStream(int iCol, ushort ddTypeIn, DB2Command command)
        {
            // Callers pass the 0-based ADO.NET ordinal. SQLGetData needs the 1-based one, so
            // ordinal 0 becomes column 1.
            m_iCol = iCol + 1; // SQLGetCol expects 1 based, not 0-based.
            m_connection = command.Connection;
            m_hStmt = command.GetStatementHandle();

            // The low bit is cleared before matching, so two type codes that differ only in bit 0
            // map to the same C type. For example, 0x01F1 and 0x01F0 both become 0x01F0.
            DDTypes ddTypes = (DDTypes)(ddTypeIn & 0xFFFE);

            if (ddTypes == DDTypes.SQLDD_LOBBYTES || ddTypes == DDTypes.SQLDD_XMLSTR_EXTENC)
            {
                m_cType = SQLCTypes.SQL_C_BINARY;
            }
            else if (ddTypes == DDTypes.SQLDD_XMLBIN || ddTypes == DDTypes.SQLDD_NXMLBIN)
            {
                m_cType = SQLCTypes.SQL_C_BINARYXML;
            }
            else  // ddTypes == DDTypes.SQLDD_LOBDBCS || ddTypes == SQLDD_XMLDBCS_EXT || SQLDD_NXMLDBCS
            {
                m_cType = SQLCTypes.SQL_C_WCHAR;
            }
        }
        
        unsafe internal int Length
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                // The length is fetched only once and then cached. The first read records it from
                // the out length because it cannot be asked for again after truncation.
                if (m_iLobLength == -1)
                {
                    // Read(0, null) only gets the length of the column, which is
                    // returned in piOutLength. This length is also cached in 
                    // m_iLobLength.
                    Read(0, null, 0, 1);
                }
                return m_iLobLength;
            }
        }

        [System.Security.SecuritySafeCritical]
        unsafe protected int Read(int iDataIndex, byte* pTargetBuffer, int iTargetIndex, int iBytesToRead)
        {
            DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
            int iTargetPos = 0;
            int iBytesCopied;
            int iNewTotalToCopy;
            Int32 iSQLGetDataLen = 0;

            pdFncEntry(1186u);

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
                // DB2 doesn't know we've read this much. These bytes have been returned to the caller.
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

            // user asks for location within stream we don't have, we need to get from DB2.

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
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetData(m_hStmt,
                           (Int16)m_iCol,
                           (Int16)m_cType,
                           (IntPtr)pData,
                           (Int32)m_iBufferSize,
                           out iSQLGetDataLen); // Outlen, pcbValue

                    // Truncation means the buffer was filled completely. The buffer size is
                    // recorded as the valid length instead of the out length, because the out
                    // length reports the total remaining data.
                    if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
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
                        case DB232.RETCODE.SUCCESS:
                        case DB232.RETCODE.NO_DATA: // did not pull out any data
                            break;
                        default:
                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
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
                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetData(m_hStmt,
                       (Int16)m_iCol,
                       (Int16)m_cType,
                       (IntPtr)(pTargetBuffer + iTargetIndex + iTargetPos),
                       (Int32)iBytesToRead,
                       out iSQLGetDataLen);
                // Truncation means the caller's whole request was filled. Otherwise the out length
                // gives the bytes actually written.
                if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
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
                    case DB232.RETCODE.SUCCESS:
                    case DB232.RETCODE.NO_DATA: // did not pull out any data
                        break;
                    default:
                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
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

            pdFncExit(1186u);
            return iTargetPos; // how much of the targetBuffer we've filled
        } // Read

        [System.Security.SecuritySafeCritical]
        internal void Close()
        {
            m_buffer = null;
        }

        /////////////////////////////////////
        // Trace support
        /////////////////////////////////////

        internal static UInt32 ECF_ID_CAT_INTERNAL_API = 2U;
        internal static UInt32 ECF_ID_CAT_EXTERNAL_API = 3U;

        internal static UInt32 PROD_DB2 = 3U;
        internal static UInt32 SQLT_NMP = 84U;
        internal static UInt32 ECF_ID_CAT_SHIFT = 16U;
        internal static UInt32 ECF_ID_COMP_SHIFT = 19U;
        internal static UInt32 ECF_ID_PROD_SHIFT = 27U;
        internal static UInt32 PD_TYPE_BOOL = 34U;
        internal static UInt32 PD_TYPE_STRING = 6U;
        internal static UInt32 PD_TYPE_SINT = 13U;
        internal static UInt32 PD_TYPE_UINT = 3U;
        internal static UInt32 PD_TYPE_PTR = 1U;
        internal static UInt32 PD_TYPE_HEXDUMP = 4U;
        internal static UInt32 PD_TYPE_DECIMAL = 35U;
        internal static UInt32 PD_TYPE_NMP_CONNECTIONSTRING = 178257923U;

        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            // Fields are packed into one trace id: the function in the low bits, the category from
            // bit 16, the component from bit 19, and the product from bit 27. For example,
            // category 3 gives 3<<16 = 0x30000.
            return func | (cat << (int)ECF_ID_CAT_SHIFT) |
                   (comp << (int)ECF_ID_COMP_SHIFT) |
                   (prod << (int)ECF_ID_PROD_SHIFT);
        }

        internal static uint NMP_API_ID(uint fnc)
        {
            // External API entries use category 3 and internal functions use category 2, so
            // identical function numbers stay distinct in the trace.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        internal static void pdApiEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }
        internal static void
        pdApiEntry1(uint fnc, uint t1, Int32 s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }
        internal static void pdApiEntry2(uint fnc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }
        internal static void pdApiEntry3(uint fnc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdApiEntry4(uint fnc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3, uint t4, Int32 s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        internal static void pdApiEntry5(uint fnc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3, uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }
        internal static void pdApiEntry7(uint fnc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3,
            uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5, uint t6, Int32 s6, object d6, uint t7, Int32 s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        internal static void pdApiExit(uint fnc)
        {
            // Elapsed time is not measured, so every exit is traced with time 0.
            UInt64 time = 0L;
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, time);
        }
        internal static void pdApiExitRC(uint fnc, int rc)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, time);
        }
        internal static void pdApiExit1(uint fnc, Int32 rc, uint t1, Int32 s1, object d1)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, time, t1, s1, d1);
        }
        internal static void pdApiExit2(uint fnc, Int32 rc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdApiExit3(uint fnc, Int32 rc, uint t1, Int32 s1, object d1,
                                        uint t2, Int32 s2, object d2,
                                        uint t3, Int32 s3, object d3)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdApiData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }
        internal static void pdApiData1(uint fnc, uint probe, uint t1, Int32 s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }
        internal static void pdApiData2(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdApiData3(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdApiData4(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3, uint t4, Int32 s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, Int32 s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }
        internal static void pdFncEntry2(uint fnc, uint t1, Int32 s1, object oData1, uint t2, Int32 s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }
        internal static void pdFncEntry3(uint fnc, uint t1, Int32 s1, object oData1, uint t2, Int32 s2, object oData2,
            uint t3, Int32 s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }
        internal static void pdFncEntry4(uint fnc, uint t1, Int32 s1, object oData1, uint t2, Int32 s2, object oData2,
            uint t3, Int32 s3, object oData3, uint t4, Int32 s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }
        internal static void pdFncEntry5(uint fnc, uint t1, Int32 s1, object oData1, uint t2, Int32 s2, object oData2,
            uint t3, Int32 s3, object oData3, uint t4, Int32 s4, object oData4, uint t5, Int32 s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, time);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, time);
        }

        internal static void pdFncExit1(uint fnc, Int32 rc, uint t1, Int32 s1, object d1)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, time, t1, s1, d1);
        }
        internal static void pdFncExit2(uint fnc, Int32 rc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdFncExit3(uint fnc, Int32 rc, uint t1, Int32 s1, object d1,
                                        uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3)
        {
            UInt64 time = 0L;
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdFncData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }
        internal static void pdFncData1(uint fnc, uint probe, uint t1, Int32 s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }
        internal static void pdFncData2(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdFncData3(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdFncData4(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3, uint t4, Int32 s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        internal static void pdFncData5(uint fnc, uint probe, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
            uint t3, Int32 s3, object d3, uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            // Stack traces are tagged with the API id, not the function id, unlike the other pdFnc
            // helpers.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }
    }

    /////////////////////////////////////////////////////////////////////
    /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2BinaryStream.xml' path='doc/members/member[@name="FNC_Class_DB2BinaryStream"]/*' />
    /////////////////////////////////////////////////////////////////////
    internal sealed class DB2BinaryStream : DB2DataStream
    {
        /////////////////////////////////////////////////////////////////////
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2BinaryStream.xml' path='doc/members/member[@name="FNC_DB2BinaryStream_DB2BinaryStream"]/*' />
        /////////////////////////////////////////////////////////////////////
        internal DB2BinaryStream(int iCol, DB2Command command) : base(iCol, (ushort)DDTypes.SQLDD_LOBBYTES, command)
        {
        }
        internal DB2BinaryStream(int iCol, ushort ddTypeIn, DB2Command command) : base(iCol, ddTypeIn, command)
        {
        }
        #region stream properties and methods
        internal int Length
        {
            get
            {
                return base.Length;
            }
        }

        [System.Security.SecuritySafeCritical]
        unsafe internal byte[] GetBytes()
        {
            pdFncEntry(1185u);
            pdFncData2(1185u, 10u, PD_TYPE_SINT, 0, m_iLobLength,
                PD_TYPE_SINT, 0, m_iBytesRetrieved);
            // This is only traced, not thrown. If bytes were already handed out, the copy below
            // still starts from the cache beginning.
            if (m_iBytesRetrieved != 0)
            {
                ADP.TraceException(new Exception("GetBytes() must be the first call in DB2DataStream"));
            }

            if (m_iLobLength == -1)
            {
                // Read(0, null) only gets the length of the column, which is
                // returned in piOutLength. This length is also cached in 
                // m_iLobLength.
                Read(0, null, 0, 1);
            }

            // A length of -1 or another negative value from a null or unknown column would make
            // this allocation throw.
            byte[] targetBuffer = new byte[m_iLobLength];

            if (m_iLobLength > 0)
            {
                // Get any buffered data first.
                // Any buffer is the beginning of the stream.
                fixed (byte* pData = &targetBuffer[0])
                {
                    // The length probe filled the cache from the start of the value, so the cache
                    // is copied to offset 0 as the first part of the result.
                    Marshal.Copy(m_buffer, 0, (IntPtr)pData, m_iBufferLength);

                    m_iBytesRetrieved = m_iBufferLength;
                    // mark the buffer pos so we don't re-copy this data.
                    m_iBufferPos = m_iBufferLength;

                    int iByteToRead = m_iLobLength - m_iBytesRetrieved;

                    if (iByteToRead > 0)
                    {
                        // Read subtracts the already retrieved count, so the remaining bytes are
                        // fetched directly after the cached part with no skip.
                        Read(m_iBytesRetrieved, pData, m_iBytesRetrieved, iByteToRead);
                    }
                }
            }
            pdFncExit(1185u);
            return targetBuffer;
        }

        [System.Security.SecuritySafeCritical]
        unsafe internal int ReadBytes(int iDataIndex, byte[] targetBuffer, int iTargetIndex, int iBytesToRead)
        {
            int ret;
            // An empty target array throws here, because the pinned address of element 0 is taken.
            fixed (byte* pData = &targetBuffer[0])
            {
                ret = Read(iDataIndex, pData, iTargetIndex, iBytesToRead);
            }
            return ret;
        }
        #endregion
    }

    /////////////////////////////////////////////////////////////////////
    /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2CharacterStream.xml' path='doc/members/member[@name="FNC_Class_DB2CharacterStream"]/*' />
    /////////////////////////////////////////////////////////////////////
    internal sealed class DB2CharacterStream : DB2DataStream
    {
        /////////////////////////////////////////////////////////////////////
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2CharacterStream.xml' path='doc/members/member[@name="FNC_DB2CharacterStream_DB2CharacterStream"]/*' />
        /////////////////////////////////////////////////////////////////////
        internal DB2CharacterStream(int iCol, DB2Command command) : base(iCol, (ushort)DDTypes.SQLDD_LOBDBCS, command)
        {
        }

        #region stream properties and methods
        /////////////////////////////////////////////////////////////////////
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassDB2CharacterStream.xml' path='doc/members/member[@name="FNC_DB2CharacterStream_Length"]/*' />
        /////////////////////////////////////////////////////////////////////
        internal int Length
        {
            get
            {
                // m_iLobLength is in bytes. Because this is a character stream,
                // we know it will be broken up into two byte integers. Do the
                // required division to get it into terms of the number of
                // single byte characters.
                return base.Length / 2;
            }
        }
        #endregion

        internal unsafe string GetString()
        {
            string s = (string)null;
            if (this.m_iLobLength == -1)
                this.Read(0, (byte*)null, 0, 1);
            // If the first chunk already holds the whole value, it is decoded directly from the
            // buffer.
            if (this.m_iBufferLength >= this.m_iLobLength)
            {
                fixed (byte* m_buffer1 = &this.m_buffer[0])
                    s = Marshal.PtrToStringUni((IntPtr)((void*)m_buffer1), this.m_iLobLength / 2);
            }
            else
            {
                // The array gets one extra character of room beyond the decoded length.
                char[] chArray = new char[this.m_iLobLength / 2 + 1];
                fixed (char* m_buffer1 = &chArray[0])
                {
                    byte* pTargetBuffer = (byte*)m_buffer1;
                    Marshal.Copy(this.m_buffer, 0, (IntPtr)((void*)pTargetBuffer), this.m_iBufferLength);
                    // Marks the buffered bytes as consumed and empties the buffer so Read fetches
                    // only the rest.
                    this.m_iBytesRetrieved = this.m_iBufferLength;
                    this.m_iBufferLength = 0;
                    int iBytesToRead = this.m_iLobLength - this.m_iBytesRetrieved;
                    if (iBytesToRead > 0)
                        this.Read(this.m_iBytesRetrieved, pTargetBuffer, this.m_iBytesRetrieved, iBytesToRead);
                    s = Marshal.PtrToStringUni((IntPtr)((void*)pTargetBuffer), this.m_iLobLength / 2);
                }
            }
            return s;
        }

        /// <summary>
        /// Character-based wrapper that doubles positions and counts into bytes, then halves the
        /// result.
        /// </summary>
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
                num = this.Read(iDataIndex * 2, pTargetBuffer, iTargetIndex * 2, iCharsToRead * 2);
            }
            return num / 2;
        }
    }
} // namespace IBM.Data.DB2
