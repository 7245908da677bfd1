/*
 * Streams one column of the current row of a DB2 CLI statement through SQLGetData, strictly
 * forward, for the binary and character subclasses. Read serves requests from an internal buffer
 * first. It refills or grows that buffer when a request must skip ahead or is smaller than the
 * buffer, and otherwise reads straight into the caller's memory. m_iBytesRetrieved tracks how far
 * the column has been consumed in total, and m_iBufferPos and m_iBufferLength mark the unread
 * window of m_buffer; every branch of Read advances them together. The total length comes from the
 * first buffered SQLGetData call, which is why callers probe with a one-byte, null-target Read.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace IBM.Data.DB2
{
    internal class DB2DataStream
    {
        private DB2DataStream.SQLCTypes m_cType;
        private DB2Connection m_connection;
        private IntPtr m_hStmt = IntPtr.Zero;
        private int m_iCol = 0;
        private const int NMP_LOB_BUFFER_SIZE = 65536;
        private const short SQL_DIAG_BYTES_PROCESSED = 2477;
        private int m_iBufferSize = 65536;
        protected byte[] m_buffer = (byte[])null;
        protected int m_iBufferLength = 0;
        protected int m_iBufferPos = 0;
        protected int m_iBytesRetrieved = 0;
        /// <summary>
        /// -1 means the total length has not been fetched yet; the first buffered SQLGetData call
        /// sets it from pcbValue.
        /// </summary>
        protected int m_iLobLength = -1;

        protected DB2DataStream(int iCol, ushort ddTypeIn, DB2Command command)
        {
            // SQLGetData numbers columns from 1, while iCol is zero-based.
            this.m_iCol = iCol + 1;
            this.m_connection = command.Connection;
            this.m_hStmt = command.GetStatementHandle();
            // Masking with 65534 clears the lowest bit before the comparison. The two listed types
            // are fetched as raw bytes, and all others as wide characters.
            DDTypes ddTypes = (DDTypes)((int)ddTypeIn & 65534);
            this.m_cType = ddTypes == DDTypes.SQLDD_LOBBYTES || ddTypes == DDTypes.SQLDD_XMLSTR_EXTENC ? DB2DataStream.SQLCTypes.SQL_C_BINARY : DB2DataStream.SQLCTypes.SQL_C_WCHAR;
        }

        internal unsafe int Length
        {
            get
            {
                if (this.m_iLobLength == -1)
                    this.Read(0, (byte*)null, 0, 1);
                return this.m_iLobLength;
            }
        }

        protected unsafe int Read(
          int iDataIndex,
          byte* pTargetBuffer,
          int iTargetIndex,
          int iBytesToRead)
        {
            int val1_1 = 0;
            bool flag1 = DB2Trace.IsTraceOn();
            ulong hID = 0;
            if (flag1)
                DB2Trace.PDEntry(446825627u);
            // Only forward access is allowed: any index before the bytes already consumed throws,
            // and for character data the position in the message is given in chars.
            if (iDataIndex < this.m_iBytesRetrieved)
                throw ADP.NonSeqByteAccess(iDataIndex, this.m_cType == DB2DataStream.SQLCTypes.SQL_C_BINARY ? this.m_iBytesRetrieved : this.m_iBytesRetrieved / 2, this.m_cType == DB2DataStream.SQLCTypes.SQL_C_BINARY ? "GetBytes" : "GetChars");
            // From here on, iDataIndex is relative to the current position, meaning how many bytes
            // to skip.
            iDataIndex -= this.m_iBytesRetrieved;
            if (this.m_buffer != null)
            {
                int val1_2 = this.m_iBufferLength - this.m_iBufferPos;
                // Skipping uses up buffered bytes first. If the skip is longer than what is
                // buffered, the leftover skip carries into the next fetch.
                if (iDataIndex != 0)
                {
                    if (iDataIndex > val1_2)
                    {
                        iDataIndex -= val1_2;
                        this.m_iBytesRetrieved += val1_2;
                        this.m_iBufferPos += val1_2;
                        val1_2 = 0;
                    }
                    else
                    {
                        val1_2 -= iDataIndex;
                        this.m_iBytesRetrieved += iDataIndex;
                        this.m_iBufferPos += iDataIndex;
                        iDataIndex = 0;
                    }
                }
                if (val1_2 > 0)
                {
                    int destinationIndex = Math.Min(val1_2, iBytesToRead);
                    Marshal.Copy(this.m_buffer, this.m_iBufferPos, (IntPtr)((void*)(pTargetBuffer + iTargetIndex)), destinationIndex);
                    this.m_iBufferPos += destinationIndex;
                    val1_1 += destinationIndex;
                    iBytesToRead -= destinationIndex;
                    this.m_iBytesRetrieved += destinationIndex;
                }
            }
            if (iBytesToRead == 0)
                return val1_1;
            // Chooses between buffering and a direct fetch. With a 65536-byte buffer, skipping 0
            // and reading 200000 gives val2 = 200000, which is not greater than the request, so
            // SQLGetData writes straight into the target. Reading 100 bytes, or any read that
            // still has a skip, goes through m_buffer, which is grown when the skip plus the
            // request exceeds its size.
            int val2 = Math.Max(this.m_iBufferSize, iDataIndex + iBytesToRead);
            int num1;
            int num2;
            if ((long)val2 > (long)iBytesToRead)
            {
                num1 = 1;
                num2 = this.m_iBufferSize < val2 ? 1 : 0;
            }
            else
            {
                num1 = 0;
                num2 = 0;
            }
            if (num1 != 0)
            {
                if (this.m_buffer == null || num2 != 0)
                {
                    this.m_iBufferSize = Math.Max(val2, 65536);
                    this.m_buffer = new byte[this.m_iBufferSize];
                }
                this.m_iBufferPos = 0;
                this.m_iBufferLength = 0;
                fixed (byte* pTargetBuffer1 = &this.m_buffer[0])
                {
                    int pcbValue;
                    DB232.RETCODE retcode2 = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetData(this.m_hStmt, (short)this.m_iCol, (short)this.m_cType, (IntPtr)((void*)pTargetBuffer1), this.m_iBufferSize, out pcbValue);
                    // SUCCESS_WITH_INFO is treated as a full buffer; for other return codes
                    // pcbValue is taken as the byte count fetched.
                    if (retcode2 == DB232.RETCODE.SUCCESS_WITH_INFO)
                    {
                        this.m_iBufferLength = this.m_iBufferSize;
                    }
                    else
                    {
                        switch (retcode2)
                        {
                            case DB232.RETCODE.SUCCESS:
                            case DB232.RETCODE.NO_DATA:
                                break;
                            default:
                                this.m_connection.HandleError(this.m_hStmt, DB232.SQL_HANDLE.STMT, retcode2);
                                break;
                        }
                        this.m_iBufferLength = pcbValue;
                    }
                    // Set only once, from the first buffered call's pcbValue, which Length and the
                    // subclasses then read as the value's total length.
                    if (this.m_iLobLength == -1)
                        this.m_iLobLength = pcbValue;
                }
                // A null target, as in the length probe, leaves the fetched chunk unread at
                // position 0 for later calls. Otherwise the pending skip is applied inside the new
                // chunk before copying.
                if (this.m_iBufferLength > 0 && pTargetBuffer != (byte*)null)
                {
                    int destinationIndex = Math.Min(this.m_iBufferLength - iDataIndex, iBytesToRead);
                    Marshal.Copy(this.m_buffer, iDataIndex, (IntPtr)((void*)(pTargetBuffer + iTargetIndex + val1_1)), destinationIndex);
                    this.m_iBufferPos += iDataIndex + destinationIndex;
                    val1_1 += destinationIndex;
                    this.m_iBytesRetrieved += iDataIndex + destinationIndex;
                }
            }
            else
            {
                int pcbValue;
                int bytesRead;
                // The direct fetch writes after any bytes already copied from the buffer and
                // leaves m_buffer unchanged.
                DB232.RETCODE retcode2 = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetData(this.m_hStmt, (short)this.m_iCol, (short)this.m_cType, (IntPtr)((void*)(pTargetBuffer + iTargetIndex + val1_1)), iBytesToRead, out pcbValue);
                if (retcode2 == DB232.RETCODE.SUCCESS_WITH_INFO)
                {
                    bytesRead = iBytesToRead;
                }
                else
                {
                    switch (retcode2)
                    {
                        case DB232.RETCODE.SUCCESS:
                        case DB232.RETCODE.NO_DATA:
                            break;
                        default:
                            this.m_connection.HandleError(this.m_hStmt, DB232.SQL_HANDLE.STMT, retcode2);
                            break;
                    }
                    bytesRead = pcbValue;
                }
                // Only the consumed counter moves here, since no bytes passed through m_buffer.
                if (bytesRead > 0)
                {
                    val1_1 += bytesRead;
                    this.m_iBytesRetrieved += bytesRead;
                }
            }
            if (flag1)
                DB2Trace.PDExit(446825627u, 0, hID);
            return val1_1;
        }

        /// <summary>
        /// Drops the buffer; a later buffered Read allocates a new one.
        /// </summary>
        internal void Close() => this.m_buffer = (byte[])null;

        private enum SQLCTypes
        {
            SQL_C_BINARY = -2,
            SQL_C_WCHAR = -8,
        }
    }
}
