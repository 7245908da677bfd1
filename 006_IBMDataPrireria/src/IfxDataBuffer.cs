/*
 * Reads the rows of a result set out of native buffers filled by the client library and turns each
 * column's bytes into values held by data wrappers. A fetch (Fetch on the plain path, or
 * FetchScroll and its wrappers for scrollable and paged cursors) calls native code that hands back
 * a data buffer pointer, a byte count, a conversion control block and scratch buffers, and these
 * are stored in fields. GetRowData then walks that buffer column by column and picks a reader
 * delegate from a table indexed by the descriptor's type code. Every reader consumes bytes through
 * IncrementDataBuffer, and falls back to ReadBytesSpanBuffers or ConvertCpSplit when a value runs
 * into the next native buffer. The BOF, EOF, deleted-row and added-row flags, together with the
 * row counters, decide the scroll offsets and where a rowset ends.
 */
using System.Data.Common;
using System;
using System.Runtime.InteropServices;
using Debug = System.Diagnostics.Debug;
using DecimalContext = IBM.Data.DB2Types.DecimalContext;
using db2UCDataInfoList = IBM.Data.DB2.db2UCDataInfoList;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// The class holds raw pointers into native memory. Every successful fetch replaces them and
    /// Reset clears them, so no reader should keep a pointer from one fetch into the next.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    sealed internal unsafe class IfxDataBuffer
    {
        // private data members
        private byte* m_pDataBuffer = null;			// pointer to first element of current data buffer array
        /// <summary>
        /// Kept in step with m_pDataBuffer: every consuming read lowers it by exactly the amount
        /// the pointer advances. Zero makes GetRowData ask for the first buffer of the next row
        /// before it reads anything.
        /// </summary>
        private int m_iBytesLeft;					// number of bytes left in current buffer
        /// <summary>
        /// Taken from the command once in the constructor and passed to every native call on this
        /// object.
        /// </summary>
        private System.IntPtr m_hStmt = IntPtr.Zero;

        // decribes the output
        internal IfxDataDescriptor m_outputDD;				// pointer to data descriptor structure,
        /// <summary>
        /// Starts true so that the first FetchNext asks for FetchType.First instead of a relative
        /// move. Fetch and FetchScroll clear it once a row arrives, and FetchScroll sets it again
        /// when a negative offset finds nothing.
        /// </summary>
        private bool m_BOF = true;					// flag indicating the cursor is before the first row
        /// <summary>
        /// Target size given to every code page conversion that writes into m_pBigScratchBuffer.
        /// ReadString and ReadLobString keep this target only while the source is at most 32768
        /// bytes, which is half of it, room for two output bytes per source byte.
        /// </summary>
        private const int CLIENT_CONV_BIG_SCRATCH_SIZE = 65536;
        /// <summary>
        /// Conversion control block that the fetch calls supply. Each conversion first passes it to
        /// Sqlocvcbx.Initialize so that no state carries over from the previous value.
        /// </summary>
        private Sqlocvcbx* m_pConvCB = null;
        /// <summary>
        /// Holds a value that straddles two native buffers. ReadBytesSpanBuffers assembles the
        /// bytes here and the caller decodes them at once, so at most one split value lives here at
        /// a time.
        /// </summary>
        private byte* m_pScratchBuffer = null;
        private byte* m_pScratch2Buffer = null;
        /// <summary>
        /// Target of the date, time and string conversions. Its size is assumed to be
        /// CLIENT_CONV_BIG_SCRATCH_SIZE.
        /// </summary>
        private byte* m_pBigScratchBuffer = null;

        // members used during row inserts
        private IfxDataDescriptor m_insertedRowsDD;			// descriptor of the rows inserted through this cursor
        /// <summary>
        /// Becomes true when the inserted-rows descriptor reports that it is complete. FetchScroll
        /// then stops calling SQLGetFlowDDsADONET for later added rows.
        /// </summary>
        private bool m_bInsertedRowsDDIsComplete;

        // members to keep track of inline data
        private IfxCommand m_command;
        /// <summary>
        /// Created on the first successful fetch and only re-pointed at new native memory on later
        /// fetches. GetRowData uses it without a null check, so a successful Fetch or FetchScroll
        /// must come before the first GetRowData.
        /// </summary>
        private IfxGetDataInfo m_getDataInfo;		 // this contains the internal buffers the database
        // manager uses to represent get data info
        private IfxLocatorInfo m_locatorInfo;
        /// <summary>
        /// Reused the same way as m_getDataInfo. GetRowData resets it at the start of every row.
        /// </summary>
        private IfxGetDataColumnMask m_getDataColMask;
        /// <summary>
        /// Collects the lob and xml columns of the current row. Its RowSetEXTDTACount decides
        /// whether GetRowData calls SQLFetchLobsADONET, and it is passed to every buffer request.
        /// </summary>
        private IfxDataInfoList m_dataInfoList;

        /// <summary>
        /// Dispatch table with 0x86 slots, indexed by DDtype masked with UNCODED_MASK in ReadData.
        /// Slots the constructor does not assign stay null.
        /// </summary>
        private ReadDataSpecific[] m_ReadMethodList = new ReadDataSpecific[0x86];

        // the following members are used when dealing with point-in-time apps
        private IfxFetchScrollParameters m_fetchParams;
        /// <summary>
        /// Set by FetchScroll when a move with a non-negative offset finds no rows. FetchPrevious
        /// and FetchRelative then use offsets one row smaller in magnitude.
        /// </summary>
        private bool m_EOF;
        private bool m_isDeletedRow;
        private bool m_isAddedRow;
        private string m_cursorName;
        private IfxCursorType m_cursorType;
        /// <summary>
        /// Row handle copied from the fetch parameters on each successful scroll. Fetch does not
        /// change it.
        /// </summary>
        private System.IntPtr m_hRow;
        /// <summary>
        /// Rows requested per scroll. It stays 1 until FetchPage sets it, and it sizes every later
        /// FetchNext, FetchPrevious and FetchRelative.
        /// </summary>
        private int m_rowsetSize = 1;
        /// <summary>
        /// Zeroed by FetchScroll and raised by one for every row GetRowData completes. It is sent
        /// with each buffer request and compared with m_rowsetSize in EndOfRowset.
        /// </summary>
        private int m_numRowsRead;
        /// <summary>
        /// Passed unchanged to SQLFetchADONET. The default is -1.
        /// </summary>
        private int m_iBlockForNRows = -1;
        /// <summary>
        /// Same connection as m_command.Connection. ReadString allocates or grows its shared
        /// _convBuffer for large strings.
        /// </summary>
        private IfxConnection m_connection = null;
        private char[] decimalSeparator;
        /// <summary>
        /// Only the first character of the culture's separator. The decimal readers place it
        /// between the integer and fraction digits.
        /// </summary>
        private char m_decimalSeperator;
        /// <summary>
        /// Stays None in the code shown. Through eFitHighPrecisionType it decides whether
        /// timestamps and decimal floats are built with truncation.
        /// </summary>
        internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.None;

        /// <summary>
        /// Read by TimeStampReadBufferData_2_IfxDateTime and ReadDecimalFloat. Only the
        /// WithTruncate value turns on truncation there.
        /// </summary>
        internal CS_FitHighPrecisionType eFitHighPrecisionType
        {
            get { return _kwFitHighPrecisionType; }
        }

        /// <summary>
        /// Each access is traced with its own function number, 1492 for reads and 1493 for writes,
        /// and the written value is recorded as a signed integer.
        /// </summary>
        internal int BlockForNRows
        {
            get
            {
                pdFncEntry(1492u);
                pdFncExitRC(1492u, m_iBlockForNRows);
                return m_iBlockForNRows;
            }
            set
            {
                pdFncEntry1(1493u, PD_TYPE_SINT, 0, value);
                m_iBlockForNRows = value;
                pdFncExit(1493u);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="conn"></param>
        internal IfxDataBuffer(IfxCommand command)
        {
            // Everything the readers later need from the command is captured here: the statement
            // handle, the connection and the culture's separator. It happens before any fetch, so
            // a later change to the current culture does not reach this buffer.
            pdFncEntry(224u);
            m_command = command;
            m_hStmt = command.GetStatementHandle();
            m_connection = command.Connection;
            // Taken from CultureInfo.CurrentCulture at construction time. The packed and zoned
            // decimal readers write its first character into the digit string given to IfxDecimal.
            decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
            // This provider has no FitHighPrecisionType setting: _kwFitHighPrecisionType stays None.
            // Only the first character of the culture's decimal separator is kept.
            m_decimalSeperator = decimalSeparator[0];

            // Fills the dispatch table. Several codes share one reader, for example 64, 66 and 120
            // all read variable binary and 72 and 84 both read fixed character. Slots given
            // ReadInvalid throw an unknown-type error when a column of that code is read.
            m_ReadMethodList[0] = ReadInvalid;
            m_ReadMethodList[1] = ReadInvalid;
            m_ReadMethodList[2] = ReadInt32BE;
            m_ReadMethodList[4] = ReadInt32LE;
            m_ReadMethodList[6] = ReadInt16BE;
            m_ReadMethodList[8] = ReadInt16LE;
            m_ReadMethodList[10] = ReadInvalid;
            m_ReadMethodList[12] = ReadInvalid;
            m_ReadMethodList[14] = ReadInvalid;
            m_ReadMethodList[16] = ReadInvalid;
            m_ReadMethodList[18] = ReadInvalid;
            m_ReadMethodList[20] = ReadDouble370;
            m_ReadMethodList[22] = ReadDoubleIEEEBE;
            m_ReadMethodList[24] = ReadDoubleIEEELE;
            m_ReadMethodList[26] = ReadSingle370;
            m_ReadMethodList[28] = ReadSingleIEEEBE;
            m_ReadMethodList[30] = ReadSingleIEEELE;
            m_ReadMethodList[32] = ReadPackedDecimal;
            // Assigned out of numeric order. Only the index matters, so the order of these
            // statements has no effect.
            m_ReadMethodList[116] = ReadDecimalFloat;
            m_ReadMethodList[34] = ReadZonedDecimal;
            m_ReadMethodList[36] = ReadZoned2Decimal;
            m_ReadMethodList[38] = ReadInvalid;
            m_ReadMethodList[40] = ReadInvalid;
            m_ReadMethodList[42] = ReadInvalid;
            m_ReadMethodList[43] = ReadInvalid;
            m_ReadMethodList[44] = ReadInt64BE;
            m_ReadMethodList[46] = ReadInt64LE;
            m_ReadMethodList[48] = ReadBlobLocator;
            m_ReadMethodList[50] = ReadClobLocator;
            m_ReadMethodList[52] = ReadDbClobLocator;
            m_ReadMethodList[54] = ReadRowId;
            m_ReadMethodList[56] = ReadDate;
            m_ReadMethodList[58] = ReadTime;
            m_ReadMethodList[60] = ReadTimestamp;
            m_ReadMethodList[62] = ReadFixedBinary;
            m_ReadMethodList[64] = ReadVarBinary;
            m_ReadMethodList[66] = ReadVarBinary;
            m_ReadMethodList[68] = ReadInvalid;
            m_ReadMethodList[70] = ReadInvalid;
            m_ReadMethodList[72] = ReadFixedChar;
            m_ReadMethodList[74] = ReadVarChar;
            m_ReadMethodList[76] = ReadVarChar;
            m_ReadMethodList[78] = ReadFixedGraphic;
            m_ReadMethodList[80] = ReadVarGraphic;
            m_ReadMethodList[82] = ReadVarGraphic;
            m_ReadMethodList[84] = ReadFixedChar;
            m_ReadMethodList[86] = ReadVarChar;
            m_ReadMethodList[88] = ReadVarChar;
            m_ReadMethodList[90] = ReadInvalid;
            m_ReadMethodList[92] = ReadInvalid;
            m_ReadMethodList[94] = ReadInvalid;
            m_ReadMethodList[96] = ReadInvalid;
            m_ReadMethodList[98] = ReadInvalid;
            m_ReadMethodList[100] = ReadInvalid;
            m_ReadMethodList[102] = ReadLobOrXml;
            m_ReadMethodList[104] = ReadLobOrXml;
            m_ReadMethodList[106] = ReadLobOrXml;
            m_ReadMethodList[108] = ReadLobOrXml;
            m_ReadMethodList[110] = ReadInvalid;
            m_ReadMethodList[112] = ReadInvalid;
            m_ReadMethodList[114] = ReadLobOrXml;
            m_ReadMethodList[118] = ReadFixedBinary;
            m_ReadMethodList[120] = ReadVarBinary;
            m_ReadMethodList[122] = ReadInvalid;
            m_ReadMethodList[124] = ReadInvalid;
            m_ReadMethodList[126] = ReadInvalid;
            m_ReadMethodList[128] = ReadInt16BE;
            m_ReadMethodList[130] = ReadLobOrXml;
            m_ReadMethodList[132] = ReadTimestampWithTimeZone;
            pdFncExit(224u);
        }

        /// <summary>
        /// Updated only by FetchScroll. After a plain Fetch it still holds the handle from the last
        /// scroll, or zero.
        /// </summary>
        internal IntPtr CurrentRowHandle
        {
            get { return m_hRow; }
        }

        /// <summary>
        /// True until a fetch returns a row. FetchScroll can set it to true again after a backward
        /// move that finds nothing.
        /// </summary>
        internal bool IsBOF()
        {
            return m_BOF;
        }

        /// <summary>
        /// This function is not called before calling Read to find out whether there are
        /// rows in the recordset. Read immediately follows it in the only place it
        /// is called from
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal bool Fetch()
        {
            // Ends up true only when the native fetch succeeds and a valid output descriptor could
            // then be read under the statement latch.
            bool fNotEOF = false;
            Ifx32.RETCODE rc;
            CLI_GETDATAINFO* pGetDataInfo = null;
            CLIENT_LOCATOR_INFO* pLocatorInfo = null;
            CLI_COLUMNMASK* pGetDataColMask = null;
            db2UCDataInfoList* pDataInfoList = null;
            IntPtr hLatchedStmt = IntPtr.Zero;

            // Call CLI to fetch the row, set output dd if not set and random fetch is set
            rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetchADONET(m_hStmt,
                   out pGetDataInfo,
                   out pLocatorInfo,
                   out pGetDataColMask,
                   out pDataInfoList,
                   out m_pConvCB,
                   out m_pScratchBuffer,
                   out m_pBigScratchBuffer,
                   out m_iBytesLeft,
                   out m_pDataBuffer,
                   BlockForNRows);

            // SUCCESS and SUCCESS_WITH_INFO both count as a row. Only the second also reports its
            // diagnostics, through HandleErrorNoThrow, so warnings do not stop the read.
            if ((int)rc == (int)Ifx32.RETCODE.SUCCESS)
            {
                fNotEOF = true;		// set data found
            }
            else if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
            {
                fNotEOF = true;		// set data found
                m_command.Connection.HandleErrorNoThrow(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
            }
            else if (rc == Ifx32.RETCODE.TOLERATED_ERROR)
            {
                // A tolerated error is raised as an info message only when someone subscribed to
                // the event, and after that it is treated exactly like NO_DATA, so the method
                // returns false.
                if (m_command.Connection.infoMessageEventHandler != null)
                {
                    IfxErrorCollection ec = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                    m_command.Connection.OnInfoMessage(new IfxInfoMessageEventArgs(ec));
                }

                rc = Ifx32.RETCODE.NO_DATA;
            }
            else if (rc != Ifx32.RETCODE.NO_DATA)
            {
                // Every code not handled above, apart from NO_DATA, goes to the connection's error
                // handling.
                m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
            }

            if (fNotEOF)
            {
                // Each helper wrapper is built on the first row and re-pointed on later rows, so
                // the objects GetRowData holds stay the same across fetches.
                if (m_getDataInfo == null)
                {
                    m_getDataInfo = new IfxGetDataInfo(pGetDataInfo);
                }
                else
                {
                    m_getDataInfo.GetDataInfoPtr = pGetDataInfo;
                }

                if (m_locatorInfo == null)
                {
                    m_locatorInfo = new IfxLocatorInfo(pLocatorInfo);
                }
                else
                {
                    m_locatorInfo.LocatorInfoPtr = pLocatorInfo;
                }

                if (m_getDataColMask == null)
                {
                    m_getDataColMask = new IfxGetDataColumnMask(pGetDataColMask);
                }
                else
                {
                    m_getDataColMask.GetDataColMaskPtr = pGetDataColMask;
                }

                if (m_dataInfoList == null)
                {
                    m_dataInfoList = new IfxDataInfoList(m_hStmt, pDataInfoList);
                }
                else
                {
                    m_dataInfoList.DataInfoListPtr = pDataInfoList;
                }

                try
                {
                    IntPtr pHandle;
                    IntPtr pOutputDD = IntPtr.Zero;
                    IntPtr pInsertedRowsDD = IntPtr.Zero;
                    IntPtr pInsertedRowsDDIsComplete = IntPtr.Zero;
                    // The latch call also returns the output descriptor, the inserted-rows
                    // descriptors and the cursor name. The finally block releases the latched
                    // statement even when building the descriptor throws.
                    short rc1 = UnsafeNativeMethods.Ifx32.SQLLatchStmtAndGetDDsADONET( m_hStmt, 1,
                                                    out hLatchedStmt, out pOutputDD, out pInsertedRowsDD,
                                                    out pInsertedRowsDDIsComplete, out pHandle);

                    // A missing output descriptor or a non-zero return turns the row into no row.
                    // Without a descriptor GetRowData would have no column list to parse.
                    if ((pOutputDD != IntPtr.Zero) && (rc1 == 0))
                    {
                        if (m_outputDD == null)
                        {
                            m_outputDD = new IfxDataDescriptor(pOutputDD, m_command.Connection);
                        }
                        else
                        {
                            // Reuses the descriptor object, so any caller that holds m_outputDD
                            // sees the refreshed column information.
                            m_outputDD.FillDDInfo(pOutputDD);
                        }
                    }
                    else
                    {
                        fNotEOF = false;
                    }

                    if (pHandle != IntPtr.Zero)
                    {
                        // Copied as an ANSI string while the statement is still latched, before
                        // the pointer can change.
                        m_cursorName = Marshal.PtrToStringAnsi(pHandle);
                    }
                }
                finally
                {
                    if (hLatchedStmt != IntPtr.Zero)
                    {
                        UnsafeNativeMethods.Ifx32.SQLUnlatchStmtADONET(hLatchedStmt);
                    }
                }
            }

            // BOF is cleared once and only by a fetch that found a row. A failed fetch never sets
            // it back here.
            if (m_BOF && fNotEOF)
                m_BOF = false;

            return fNotEOF;
        }

        /// <summary>
        /// Example: after FetchPage(1, 20) has set m_rowsetSize to 20, this is true once GetRowData
        /// has completed 20 rows. A partial final rowset of 7 rows never reaches 20.
        /// </summary>
        internal bool EndOfRowset()
        {
            return (m_rowsetSize == m_numRowsRead);
        }

        internal bool IsDeletedRow
        {
            get { return m_isDeletedRow; }
            set { m_isDeletedRow = value; }
        }

        internal bool IsAddedRow
        {
            get { return m_isAddedRow; }
        }

        internal IfxDataDescriptor InsertedRowsDD
        {
            get { return m_insertedRowsDD; }
        }

        internal IfxCursorType CursorType
        {
            set
            {
                m_cursorType = value;
                // Stored in the fetch parameters as a byte: 0 for ForwardOnly and 1 for every
                // other cursor type.
                m_fetchParams.fetchInfo.fIsScrollable = (byte)((m_cursorType == IfxCursorType.ForwardOnly)
                			   ? 0 : 1);
            }
        }

        internal string CursorName
        {
            set { m_cursorName = value; }
            get { return m_cursorName; }
        }

        internal bool FetchNext()
        {
            pdFncEntry(728u);

            try
            {
                // The first call on a fresh cursor uses FetchType.First with offset 0. Later calls
                // move by relative 0 with the current rowset size.
                if (!m_BOF)
                    return FetchScroll(FetchType.Relative, 0, m_rowsetSize);
                else
                    return FetchScroll(FetchType.First, 0, m_rowsetSize);
            }
            finally
            {
                pdFncExit(728u);
            }
        }

        internal bool FetchPrevious()
        {
            pdFncEntry(729u);

            try
            {
                // With a rowset of 10 this asks for relative -20, or -19 after the cursor has hit
                // the end. The EOF case is one row smaller because the end state changes where the
                // relative move starts.
                if (!m_EOF)
                    return FetchScroll(FetchType.Relative, -2 * m_rowsetSize, m_rowsetSize);
                else
                    return FetchScroll(FetchType.Relative, -2 * m_rowsetSize + 1, m_rowsetSize);
            }
            finally
            {
                pdFncExit(729u);
            }
        }

        internal bool FetchRelative(long offset)
        {
            pdFncEntry(730u);

            try
            {
                // scrolling sensitive cursors delete all rows in the fetch buffer 
                // when reaching the end of the result set.  Consequently, it is
                // necessary to handle this special case.
                if (offset < 0)
                {
                    // Non-negative offsets and backward moves before the end are both reduced by
                    // one: FetchRelative(5) asks for relative 4 and FetchRelative(-3) asks for -4.
                    // At the end, -3 is passed unchanged.
                    if (!m_EOF)
                        return FetchScroll(FetchType.Relative, offset - 1, m_rowsetSize);
                    else
                        return FetchScroll (FetchType.Relative, offset, m_rowsetSize); 
                }
                else
                    return FetchScroll(FetchType.Relative, offset - 1, m_rowsetSize);
            }
            finally
            {
                pdFncExit(730u);
            }
        }

        /// <summary>
        /// Only drops the pointers and descriptors of the previous result; nothing is released
        /// here. It has to run before FetchScroll, because this is the only place the code shown
        /// fills in the parameter block's size and statement handle.
        /// </summary>
        internal void Reset(bool scrollable, bool skipDeleted)
        {
            m_pConvCB = null;
            m_pScratchBuffer = null;
            m_pScratch2Buffer = null;
            m_pBigScratchBuffer = null;
            m_pDataBuffer = null;
            m_iBytesLeft = 0;
            m_outputDD = null;
            m_bInsertedRowsDDIsComplete = false;
            m_insertedRowsDD = null;
            
            // Sets the fetch info for a scrollable or forward cursor before the size, handle and
            // skip flag are written into the block.
            m_fetchParams.fetchInfo.Initialize(scrollable);
            m_fetchParams.iSize = sizeof(IfxFetchScrollParameters);
            m_fetchParams.hStmt = m_hStmt;
            // The skip-deleted request travels to native code as 1 or 0.
            m_fetchParams.bSkipDeleted = (byte)(skipDeleted ? 1 : 0);
        }

        /// <summary>
        /// Also changes the rowset size that later FetchNext, FetchPrevious and FetchRelative calls
        /// use. Offsets are counted from 1: FetchPage(1, 20) asks for absolute 0 with 20 rows.
        /// </summary>
        internal bool FetchPage(long offset, int numRows)
        {
            m_rowsetSize = numRows;
            return FetchScroll(FetchType.Absolute, offset - 1, numRows);
        }

        [System.Security.SecuritySafeCritical]
        internal bool FetchScroll(FetchType fetchType, long offset, int numRows)
        {
            // Stack-allocated block through which SQLGetWorkingDataSetADONET returns pointers to
            // the working data set of the row just positioned.
            IfxGetWorkingDataSetParameters parms;
            bool fNotEOF = false;
            pdFncEntry3(732u,
                        PD_TYPE_STRING, 0, fetchType.ToString(),
                        PD_TYPE_STRING, 0, offset.ToString(),
                        PD_TYPE_SINT, 0, numRows);

            try
            {
                // Zeroed before the native call so the row counter of the rowset starts again,
                // even when the scroll fails.
                m_numRowsRead = 0;

                Ifx32.RETCODE rc;
                // m_fetchParams is a struct field inside a movable object, so it is pinned while
                // native code reads and writes through the pointer.
                fixed (IfxFetchScrollParameters* pFetchParams = &m_fetchParams)
                {
                    m_fetchParams.sFetchType = (short)fetchType;
                    m_fetchParams.lRowsOffset = offset;
                    m_fetchParams.iRowsToFetch = numRows;
                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetchScrollADONET(pFetchParams);
                }

                // Same mapping as in Fetch, with one extra case: NO_DATA on a multi-row request
                // still counts as data when at least one row came back.
                if ((int)rc == (int)Ifx32.RETCODE.SUCCESS)
                {
                    fNotEOF = true;
                }
                else if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                {
                    fNotEOF = true;
                    m_command.Connection.HandleErrorNoThrow(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                }
                else if (rc == Ifx32.RETCODE.NO_DATA)
                {
                    // a partial rowset still holds rows
                    if (numRows > 1 && m_fetchParams.fetchInfo.uiRowsObtained >= 1)
                        fNotEOF = true;
                }
                else
                {
                    // Any other return code, including a tolerated error, goes straight to the
                    // connection's error handling.
                    m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                }

                if (fNotEOF)
                {
	                IntPtr hLatchedStmt = IntPtr.Zero;

	                // The data buffer pointer and size come from the scroll parameters. A row
	                // status of 1 marks a row added through this cursor.
	                m_pDataBuffer = m_fetchParams.pDataBuffer;
	                m_iBytesLeft = (int)m_fetchParams.iDataBufferSize;
	                m_hRow = m_fetchParams.hRow;
	                m_isAddedRow = (m_fetchParams.fetchInfo.bfRowStatus == 1);

	                try
	                {
	                    // Every output pointer starts as null or zero, so afterwards a non-null
	                    // value means native code supplied it.
	                    parms.iSize = sizeof(IfxGetWorkingDataSetParameters);
	                    parms.hStmt = m_hStmt;
	                    parms.pGetDataInfo = null;
	                    parms.pLocatorInfo = null;
	                    parms.pGetDataColMask = null;
	                    parms.pDataInfoList = null;
	                    parms.pOutputDD = IntPtr.Zero;
	                    parms.pStmtInfoOut = IntPtr.Zero;
	                    parms.pszCursorName = IntPtr.Zero;

	                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetWorkingDataSetADONET( &parms);

	                    // Here only SUCCESS is accepted; SUCCESS_WITH_INFO also goes to
	                    // HandleError.
	                    if (rc != Ifx32.RETCODE.SUCCESS)
	                    {
	                        m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
	                    }

	                    if (parms.pszCursorName != IntPtr.Zero)
	                    {
	                        m_cursorName = Marshal.PtrToStringAnsi(parms.pszCursorName);
	                    }

	                    m_pConvCB = parms.pConvCB;
	                    m_pScratchBuffer = parms.pScratchBuffer;
	                    m_pBigScratchBuffer = parms.pBigScratchBuffer;

	                    // The statement info pointer that comes back is the latched statement that
	                    // the finally block unlatches.
	                    hLatchedStmt = parms.pStmtInfoOut;

	                    if (m_getDataInfo == null)
	                    {
	                        m_getDataInfo = new IfxGetDataInfo(parms.pGetDataInfo);
	                    }
	                    else
	                    {
	                        m_getDataInfo.GetDataInfoPtr = parms.pGetDataInfo;
	                    }

	                    if (m_locatorInfo == null)
	                    {
	                        m_locatorInfo = new IfxLocatorInfo(parms.pLocatorInfo);
	                    }
	                    else
	                    {
	                        m_locatorInfo.LocatorInfoPtr = parms.pLocatorInfo;
	                    }

	                    if (m_getDataColMask == null)
	                    {
	                        m_getDataColMask = new IfxGetDataColumnMask(parms.pGetDataColMask);
	                    }
	                    else
	                    {
	                        m_getDataColMask.GetDataColMaskPtr = parms.pGetDataColMask;
	                    }

	                    if (m_dataInfoList == null)
	                    {
	                        m_dataInfoList = new IfxDataInfoList(m_hStmt, parms.pDataInfoList);
	                    }
	                    else
	                    {
	                        m_dataInfoList.DataInfoListPtr = parms.pDataInfoList;
	                    }

	                    // The output descriptor is replaced or refreshed only when a new one is
	                    // returned; otherwise the previous one stays.
	                    if (parms.pOutputDD != IntPtr.Zero)
	                    {
	                        if (m_outputDD == null)
	                            m_outputDD = new IfxDataDescriptor(parms.pOutputDD, m_command.Connection);
	                        else
	                            m_outputDD.FillDDInfo(parms.pOutputDD);
	                    }
	                }
	                finally
	                {
	                    if (hLatchedStmt != IntPtr.Zero)
	                    {
	                        UnsafeNativeMethods.Ifx32.SQLUnlatchStmtADONET(hLatchedStmt);
	                    }
	                }

	                // Runs only for a row added through this cursor and only until the
	                // inserted-rows descriptor reports completion. It needs m_outputDD to exist,
	                // because the array is sized from its value count.
	                if (!m_bInsertedRowsDDIsComplete && m_isAddedRow)
	                {
	                    // update values and add new inserted rows dd
	                    // get the DDValue array for the output dd
	                    DDValue[] values = new DDValue[m_outputDD.numVals];
	                    // The array is pinned so that SQLGetFlowDDsADONET can fill one DDValue for
	                    // each value of the output descriptor.
	                    fixed (DDValue* pInserted = &values[0])
	                    {
	                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetFlowDDsADONET( m_hStmt, pInserted);
	                        if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)
	                        {
	                            fNotEOF = true;
	                            m_command.Connection.HandleErrorNoThrow(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
	                        }

	                        if (m_insertedRowsDD != null)
	                        {
	                            // The first added row builds the inserted-rows descriptor from the
	                            // output descriptor. Later ones only update it, and each returns
	                            // whether it is now complete.
	                            m_bInsertedRowsDDIsComplete = m_insertedRowsDD.UpdateInsertedRowsDD(values);
	                        }
	                        else
	                        {
	                            m_bInsertedRowsDDIsComplete = m_outputDD.CreateInsertedRowsDD(values, out m_insertedRowsDD);
	                        }
                        }
	                }

	                // A row clears both end flags. When no row came, a non-negative offset sets
	                // EOF and a negative one sets BOF, so First with offset 0 on an empty result
	                // ends as EOF.
	                m_BOF = false;
	                m_EOF = false;
                }
                else
                {
                    // distinguish between eof and bof
                    if (offset >= 0)
                        m_EOF = true;
                    else
                        m_BOF = true;
                }
            }
            catch (System.Exception e)
            {
                // The exception message is traced and the exception is rethrown. The finally block
                // below still traces the flags and the result.
                pdFncData1(732u, 10u, PD_TYPE_STRING, 0, e.Message);
                throw e;
            }
            finally
            {
                // Probe 40 records the added-row, BOF and EOF flags as they stand at exit, whether
                // the method returns or throws.
                pdFncData3(732u, 40u,
                           PD_TYPE_BOOL, 0, m_isAddedRow,
                           PD_TYPE_BOOL, 0, m_BOF,
                           PD_TYPE_BOOL, 0, m_EOF);
                pdFncExit1(732u, 0,
                           PD_TYPE_BOOL, 0, fNotEOF);
            }

            return fNotEOF;
        }

        /// <summary>
        /// Advances the read position and lowers the remaining count by the same amount. Every
        /// consuming read goes through here so that the two values stay consistent.
        /// </summary>
        private void IncrementDataBuffer(int iBytes)
        {
            m_pDataBuffer += iBytes;
            m_iBytesLeft -= iBytes;
        }

        /// <summary>
        /// Returns false if called only after the last CS_SQLCA has been read indicating no more data
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private bool GetFirstDataBuffer()
        {
            // Clears the position first so that stale pointers from the previous buffer cannot be
            // read if the call fails.
            bool fReturn = true;
            m_pDataBuffer = null;
            m_iBytesLeft = 0;
            // Sends the rows already read in this rowset and the row's EXTDTA count, so native
            // code knows which buffer comes next.
            Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead ,
                                out m_iBytesLeft,
                                out m_pDataBuffer,
                                m_dataInfoList.RowSetEXTDTACount);

            if (rc == Ifx32.RETCODE.TOLERATED_ERROR)
            {
                if (m_command.Connection.infoMessageEventHandler != null)
                {
                    IfxErrorCollection ec = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                    m_command.Connection.OnInfoMessage(new IfxInfoMessageEventArgs(ec));
                }

                rc = Ifx32.RETCODE.NO_DATA;
            }

            // NO_DATA, including a tolerated error turned into NO_DATA, means there are no more
            // rows, and GetRowData returns false.
            if (rc == Ifx32.RETCODE.NO_DATA)
            {
                fReturn = false;		// didn't find buffer
            }
            else if (rc != Ifx32.RETCODE.SUCCESS)
            {
                m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
            }

            return fReturn;
        }

        [System.Security.SecuritySafeCritical]
        private void GetNextDataBuffer()
        {
            // Unlike GetFirstDataBuffer, this has no end-of-data result: NO_DATA, including a
            // demoted tolerated error, goes to HandleError, because a value was still being read.
            m_pDataBuffer = null;
            m_iBytesLeft = 0;

            Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead , out m_iBytesLeft,
                               out m_pDataBuffer,
                               m_dataInfoList.RowSetEXTDTACount);

            if (rc == Ifx32.RETCODE.TOLERATED_ERROR)
            {
                if (m_command.Connection.infoMessageEventHandler != null)
                {
                    IfxErrorCollection ec = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                    m_command.Connection.OnInfoMessage(new IfxInfoMessageEventArgs(ec));
                }

                rc = Ifx32.RETCODE.NO_DATA;
            }

            if (rc != Ifx32.RETCODE.SUCCESS)
                m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
        }

        [System.Security.SecuritySafeCritical]
        private bool ParseSqlca()
        {
            bool fReturn = true;
            // Position and remaining count are passed by reference, so native code moves past the
            // SQLCA it parses. The EOF state of the fetch parameters goes along with them.
            Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLParseSqlcaADONET(m_hStmt, ref m_iBytesLeft,
                                               ref m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount, m_fetchParams.IsEOF);
            if (rc == Ifx32.RETCODE.NO_DATA)
            {
                fReturn = false;        
            }
            else if (rc != Ifx32.RETCODE.SUCCESS)
            {
                m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
            }

            return fReturn;
        }

        /// <summary>
        /// Copies iCopyLength bytes across buffer boundaries. Example: with 3 bytes left and 8
        /// wanted, the 3 bytes are copied, a new buffer is fetched, and the remaining 5 bytes are
        /// copied from its start.
        /// </summary>
        private void ReadBytesSpanBuffers(byte* pTargetBuffer, int iCopyLength)
        {
            bool fFinished = false;

            if (pTargetBuffer == null)
            {
                // A null target is only traced, and the copy goes on.
                ADP.TraceException(new System.Exception("null == pTargetBuffer"));
            }

            while (!fFinished)
            {
                if (m_iBytesLeft < iCopyLength)
                {
                    // copy all of the bytes left in the buffer and get the next data buffer
                    int i;
                    for (i = 0; i < m_iBytesLeft; i++)
                    {
                        pTargetBuffer[i] = m_pDataBuffer[i];
                    }

                    iCopyLength -= m_iBytesLeft;
                    pTargetBuffer += m_iBytesLeft;
                    IncrementDataBuffer(m_iBytesLeft);

                    // After the current buffer has been drained, the loop runs again against the
                    // newly fetched buffer until the rest fits.
                    GetNextDataBuffer();
                }
                else
                {
                    // copy all bytes and return
                    int i;
                    for (i = 0; i < iCopyLength; i++)
                    {
                        pTargetBuffer[i] = m_pDataBuffer[i];
                    }

                    IncrementDataBuffer(iCopyLength);
                    fFinished = true;
                }
            }
        }

        /// <summary>
        /// Reads the signed indicator bytes that GetRowData uses for row markers and null flags. An
        /// empty buffer is refilled first, so the byte always comes from the current row's data.
        /// </summary>
        private sbyte GetSByte()
        {
            sbyte sb = 0;

            if (m_iBytesLeft >= 1)
            {
                sb = (sbyte)*(m_pDataBuffer);
                IncrementDataBuffer(1);
            }
            else
            {
                GetNextDataBuffer();
                sb = (sbyte)*(m_pDataBuffer);
                IncrementDataBuffer(1);
            }

            return sb;
        }

        /// <summary>
        /// Unsigned counterpart of GetSByte. ReadLobOrXml uses it to read the data type byte in
        /// front of a 9-byte length prefix.
        /// </summary>
        private byte GetByte()
        {
            byte b = 0;
            if (m_iBytesLeft >= 1)
            {
                b = *(m_pDataBuffer);
                IncrementDataBuffer(1);
            }
            else
            {
                GetNextDataBuffer();
                b = *(m_pDataBuffer);
                IncrementDataBuffer(1);
            }

            return b;
        }

        /// <summary>
        /// Decodes a big-endian 64-bit length. The source's last byte goes to the lowest address of
        /// the long, which on a little-endian host makes it the least significant byte.
        /// </summary>
        private long GetInt64BE()
        {
            long l64 = 0;
            byte* pI64 = (byte*)&l64;

            if (m_iBytesLeft >= 8)
            {
                *(pI64 + 0) = m_pDataBuffer[7];
                *(pI64 + 1) = m_pDataBuffer[6];
                *(pI64 + 2) = m_pDataBuffer[5];
                *(pI64 + 3) = m_pDataBuffer[4];
                *(pI64 + 4) = m_pDataBuffer[3];
                *(pI64 + 5) = m_pDataBuffer[2];
                *(pI64 + 6) = m_pDataBuffer[1];
                *(pI64 + 7) = m_pDataBuffer[0];

                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);

                *(pI64 + 0) = m_pScratchBuffer[7];
                *(pI64 + 1) = m_pScratchBuffer[6];
                *(pI64 + 2) = m_pScratchBuffer[5];
                *(pI64 + 3) = m_pScratchBuffer[4];
                *(pI64 + 4) = m_pScratchBuffer[3];
                *(pI64 + 5) = m_pScratchBuffer[2];
                *(pI64 + 6) = m_pScratchBuffer[1];
                *(pI64 + 7) = m_pScratchBuffer[0];
            }

            return l64;
        }

        /// <summary>
        /// Example: bytes 00 00 01 02 give 258. When fewer than 4 bytes remain, the value is first
        /// assembled in the scratch buffer.
        /// </summary>
        private int GetInt32BE()
        {
            int iValue;

            if (m_iBytesLeft >= 4)
            {
                iValue = m_pDataBuffer[0] << 24;
                iValue |= m_pDataBuffer[1] << 16;
                iValue |= m_pDataBuffer[2] << 8;
                iValue |= m_pDataBuffer[3];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                iValue = m_pScratchBuffer[0] << 24;
                iValue |= m_pScratchBuffer[1] << 16;
                iValue |= m_pScratchBuffer[2] << 8;
                iValue |= m_pScratchBuffer[3];
            }

            return iValue;
        }

        /// <summary>
        /// Reads the two-byte length prefix used by the variable character, graphic, binary and row
        /// id readers. Example: bytes 00 05 give 5.
        /// </summary>
        private short GetInt16BE()
        {
            short shValue;

            if (m_iBytesLeft >= 2)
            {
                shValue = (short)(m_pDataBuffer[0] << 8);
                shValue |= (short)m_pDataBuffer[1];
                IncrementDataBuffer(2);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 2);
                shValue = (short)(m_pScratchBuffer[0] << 8);
                shValue |= (short)m_pScratchBuffer[1];
            }

            return shValue;
        }

        /// <summary>
        /// The combined value is cast to short, so bytes FF FE give 65534, which becomes -2.
        /// </summary>
        private void ReadInt16BE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 2)
            {
                dataWrapper.Int16Value = (short)((m_pDataBuffer[0] << 8) | m_pDataBuffer[1]);

                IncrementDataBuffer(2);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 2);
                dataWrapper.Int16Value = (short)((m_pScratchBuffer[0] << 8) | m_pScratchBuffer[1]);
            }
        }

        /// <summary>
        /// Same as ReadInt16BE with the byte roles swapped: bytes FE FF give -2.
        /// </summary>
        private void ReadInt16LE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            Debug.Assert(ddEntry.DDlen == 2, "ddEntry.DDlen != 2");

            if (m_iBytesLeft >= 2)
            {
                dataWrapper.Int16Value = (short)((m_pDataBuffer[1] << 8) | m_pDataBuffer[0]);
                IncrementDataBuffer(2);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 2);
                dataWrapper.Int16Value = (short)((m_pScratchBuffer[1] << 8) | m_pScratchBuffer[0]);
            }
        }

        /// <summary>
        /// The first byte becomes the most significant. Example: bytes 00 00 01 00 give 256.
        /// </summary>
        private void ReadInt32BE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 4)
            {
                dataWrapper.Int32Value = (m_pDataBuffer[0] << 24) | (m_pDataBuffer[1] << 16) |
                                         (m_pDataBuffer[2] << 8) | m_pDataBuffer[3];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                dataWrapper.Int32Value = (m_pScratchBuffer[0] << 24) | (m_pScratchBuffer[1] << 16) |
                                         (m_pScratchBuffer[2] << 8) | m_pScratchBuffer[3];
            }
        }

        /// <summary>
        /// The fourth byte becomes the most significant. Example: bytes 00 01 00 00 give 256.
        /// </summary>
        private void ReadInt32LE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            Debug.Assert(ddEntry.DDlen == 4, "ddEntry.DDlen != 4");

            if (m_iBytesLeft >= 4)
            {
                dataWrapper.Int32Value = (m_pDataBuffer[3] << 24) | (m_pDataBuffer[2] << 16) |
                                         (m_pDataBuffer[1] << 8) | m_pDataBuffer[0];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                dataWrapper.Int32Value = (m_pScratchBuffer[3] << 24) | (m_pScratchBuffer[2] << 16) |
                                         (m_pScratchBuffer[1] << 8) | m_pScratchBuffer[0];
            }
        }

        /// <summary>
        /// Same byte reversal as GetInt64BE, but the result goes into the wrapper as Int64Value.
        /// </summary>
        private void ReadInt64BE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            long l64 = 0;
            byte* pI64 = (byte*)&l64;

            if (m_iBytesLeft >= 8)
            {
                *(pI64 + 0) = m_pDataBuffer[7];
                *(pI64 + 1) = m_pDataBuffer[6];
                *(pI64 + 2) = m_pDataBuffer[5];
                *(pI64 + 3) = m_pDataBuffer[4];
                *(pI64 + 4) = m_pDataBuffer[3];
                *(pI64 + 5) = m_pDataBuffer[2];
                *(pI64 + 6) = m_pDataBuffer[1];
                *(pI64 + 7) = m_pDataBuffer[0];

                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);

                *(pI64 + 0) = m_pScratchBuffer[7];
                *(pI64 + 1) = m_pScratchBuffer[6];
                *(pI64 + 2) = m_pScratchBuffer[5];
                *(pI64 + 3) = m_pScratchBuffer[4];
                *(pI64 + 4) = m_pScratchBuffer[3];
                *(pI64 + 5) = m_pScratchBuffer[2];
                *(pI64 + 6) = m_pScratchBuffer[1];
                *(pI64 + 7) = m_pScratchBuffer[0];
            }

            dataWrapper.Int64Value = l64;
        }

        /// <summary>
        /// Copies the bytes in the order they arrive. On a little-endian host this keeps the
        /// little-endian value as it is.
        /// </summary>
        private void ReadInt64LE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            long l64 = 0;
            byte* pI64 = (byte*)&l64;

            if (m_iBytesLeft >= 8)
            {
                *(pI64 + 0) = m_pDataBuffer[0];
                *(pI64 + 1) = m_pDataBuffer[1];
                *(pI64 + 2) = m_pDataBuffer[2];
                *(pI64 + 3) = m_pDataBuffer[3];
                *(pI64 + 4) = m_pDataBuffer[4];
                *(pI64 + 5) = m_pDataBuffer[5];
                *(pI64 + 6) = m_pDataBuffer[6];
                *(pI64 + 7) = m_pDataBuffer[7];

                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);

                *(pI64 + 0) = m_pScratchBuffer[0];
                *(pI64 + 1) = m_pScratchBuffer[1];
                *(pI64 + 2) = m_pScratchBuffer[2];
                *(pI64 + 3) = m_pScratchBuffer[3];
                *(pI64 + 4) = m_pScratchBuffer[4];
                *(pI64 + 5) = m_pScratchBuffer[5];
                *(pI64 + 6) = m_pScratchBuffer[6];
                *(pI64 + 7) = m_pScratchBuffer[7];
            }

            dataWrapper.Int64Value = l64;
        }

        /// <summary>
        /// A 4-byte hexadecimal float has the same layout as the first half of the 8-byte form, so
        /// it is padded with zero bytes and decoded by GetDoubleFromFloat370.
        /// </summary>
        private void ReadSingle370(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;

            if (m_iBytesLeft >= 4)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                pDataBuffer = m_pScratchBuffer;
            }

            // The stack buffer keeps the padding separate from the native buffer and the scratch
            // buffer, neither of which may be written here.
            byte* pSwapBuffer = stackalloc byte[8];
            pSwapBuffer[0] = pDataBuffer[0];
            pSwapBuffer[1] = pDataBuffer[1];
            pSwapBuffer[2] = pDataBuffer[2];
            pSwapBuffer[3] = pDataBuffer[3];
            pSwapBuffer[4] = 0;
            pSwapBuffer[5] = 0;
            pSwapBuffer[6] = 0;
            pSwapBuffer[7] = 0;

            double d = GetDoubleFromFloat370(pSwapBuffer, 8);

            // The decoded double is wrapped as an IfxReal370 and not stored as a plain single.
            IfxReal370 dbr370 = new IfxReal370(d);
            dataWrapper.IfxReal370Value = dbr370;
        }

        /// <summary>
        /// Reverses the four bytes, so on a little-endian host a big-endian IEEE single is read
        /// correctly.
        /// </summary>
        private void ReadSingleIEEEBE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            float s = 0;
            byte* pf = (byte*)&s;

            if (m_iBytesLeft >= 4)
            {
                *(pf + 0) = m_pDataBuffer[3];
                *(pf + 1) = m_pDataBuffer[2];
                *(pf + 2) = m_pDataBuffer[1];
                *(pf + 3) = m_pDataBuffer[0];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                *(pf + 0) = m_pScratchBuffer[3];
                *(pf + 1) = m_pScratchBuffer[2];
                *(pf + 2) = m_pScratchBuffer[1];
                *(pf + 3) = m_pScratchBuffer[0];
            }

            dataWrapper.SingleValue = s;
        }

        /// <summary>
        /// Copies the four bytes unchanged into the float's memory.
        /// </summary>
        private void ReadSingleIEEELE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            float s = 0;
            byte* pf = (byte*)&s;

            if (m_iBytesLeft >= 4)
            {
                *(pf + 0) = m_pDataBuffer[0];
                *(pf + 1) = m_pDataBuffer[1];
                *(pf + 2) = m_pDataBuffer[2];
                *(pf + 3) = m_pDataBuffer[3];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                *(pf + 0) = m_pScratchBuffer[0];
                *(pf + 1) = m_pScratchBuffer[1];
                *(pf + 2) = m_pScratchBuffer[2];
                *(pf + 3) = m_pScratchBuffer[3];
            }

            dataWrapper.SingleValue = s;
        }

        /// <summary>
        /// Forward-only positioning: fetches rows 1 to startRow one at a time and leaves row
        /// startRow in the buffer; false as soon as a fetch finds no row.
        /// </summary>
        internal bool SkipRowData(int startRow)
        {
            // A startRow of 0 or 1 still performs one Fetch. A startRow of 3 performs three
            // fetches unless one of them finds no row first.
            bool bRetVal = Fetch();
            for (int rowsRead = 1; bRetVal && rowsRead < startRow; rowsRead++)
                bRetVal = Fetch();
            return bRetVal;
        }

        unsafe private void ReadPackedDecimal(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int iLength, iScale;

            // The precision and scale are read as the third and fourth bytes of DDlen as it lies
            // in memory.
            fixed ( uint *pLenScale = &ddEntry.DDlen)
            {
                byte *pLen = (byte *) pLenScale;
                iLength = *(pLen + 2);
                iScale = *(pLen + 3);
            }

            // Packed digits take two per byte, with the sign in the last nibble. Example:
            // precision 5 and scale 2 need 5/2+1 = 3 bytes, such as 12 34 5C.
            int iCopyLength = ((iLength / 2) + 1);
            byte * pData;
            int iCntr = 0;
            if (m_iBytesLeft >= iCopyLength)
            {
                pData = m_pDataBuffer;
                IncrementDataBuffer(iCopyLength);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
                pData = m_pScratchBuffer;
            }
            // The array holds the sign, a leading zero, the digits and the separator. For
            // precision 5 that is 5 digits plus 3, giving 8 characters.
            int iNonBlankScratch =(iLength / 2 * 2) +1;
            char[] cDecimalPoint = new char[iNonBlankScratch + 3];
            int iOffset = 2;
            // Only a sign nibble of D makes the value negative. In the example, 5C gives '+'.
            if((pData[iCopyLength - 1] & 0x0F) == 0x0D)
                cDecimalPoint[0] = '-';
            else
                cDecimalPoint[0] = '+';
            cDecimalPoint[1] = '0';

            // Writes both nibbles of every byte but the last as characters. The example gives
            // '1','2','3','4' at positions 2 to 5, and the last byte's high nibble adds '5' at
            // position 6.
            while (iCntr < (iCopyLength- 1))
            {
                cDecimalPoint[iOffset++] = (char) (((pData[iCntr] & (byte)0xF0) >> 4) + (byte)0x30);
                cDecimalPoint[iOffset++] = (char) ((pData[iCntr] & (byte)0x0F) + (byte)0x30);
                iCntr++;
            }

            cDecimalPoint[iOffset++] = (char) (((pData[iCntr] & (byte)0xF0) >> 4) + (byte)0x30);

            //Insert the decimal point
            for ( iCntr = iScale; iCntr > 0; iCntr--)
            {
                    // Moves the last iScale characters one place right to open a gap for the
                    // separator. With scale 2 the example becomes "+0123" followed by the
                    // separator and then "45".
                    cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
                    iOffset--;
            }
            // The separator is m_decimalSeperator: the current culture's, or the invariant one when
            // UseCurrentInvariantCulture is set.
                        cDecimalPoint[iOffset] = m_decimalSeperator;
            // The scale passed along is the same one used to place the separator.
            dataWrapper.IfxDecimalValue = new IfxDecimal(cDecimalPoint, iScale);
        }

        /// <summary>
        /// Zoned digits take one byte each, and the sign sits in the high nibble of the last byte.
        /// The length and scale come from DDlen the same way as for packed decimal.
        /// </summary>
        unsafe private void ReadZonedDecimal(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int iLength, iScale;

            fixed ( uint *pLenScale = &ddEntry.DDlen)
            {
                byte *pLen = (byte *) pLenScale;
                iLength = *(pLen + 2);
                iScale = *(pLen + 3);
            }
            int iCopyLength = (iLength);
            byte * pData;
            int iCntr = 0;
            if (m_iBytesLeft >= iCopyLength)
            {
                pData = m_pDataBuffer;
                IncrementDataBuffer(iCopyLength);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
                pData = m_pScratchBuffer;
            }

            iCntr = 0;
            while (iCntr < (iCopyLength - 1))
            {
                // Every byte before the last must lie between 240 and 249. Anything else is an
                // invalid cast.
                if ((pData[iCntr] < 240) || (pData[iCntr] > 249))
                    throw ADP.InvalidCast();
                iCntr++;
            }

            // The last byte needs a high nibble of A or above and a low nibble that is a digit.
            if ( ((pData[iCntr] & 0xF0) < 0xA0) || ((pData[iCntr] & 0x0F) > 9) )
                throw ADP.InvalidCast();

            // Example: length 3, scale 1 and bytes F1 F2 D3. A high nibble of D means '-', the low
            // nibbles give "-0123", and the shift gives "-012" followed by the separator and "3".
            char[] cDecimalPoint = new char[iLength + 3];
            int iOffset = 2;
            // look at the last byte
                //a) if sign is 0xB0 or 0xD0-> -
                //b) otherwise -> +
            if( ( (pData[iCntr] & 0xF0) == 0xB0 ) || ( (pData[iCntr] & 0xF0) == 0xD0 ))
                cDecimalPoint[0] = '-';
            else
                cDecimalPoint[0] = '+';
            cDecimalPoint[1] = '0';

            iCntr = 0;
            while (iCntr < iCopyLength)
            {
                // Only the low nibble of each byte is kept, so the sign nibble of the last byte is
                // dropped here.
                cDecimalPoint[iOffset++] = (char)((pData[iCntr++]  & (byte)0x0F) +(byte)0x30);
            }
            //Insert the decimal point
            for (iCntr = iScale; iCntr > 0; iCntr--)
            {
                    cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
                    iOffset--;
            }
                        cDecimalPoint[iOffset] = m_decimalSeperator;
            // The resulting string has length plus three characters: sign, leading zero, the
            // digits and the separator.
            dataWrapper.IfxDecimalValue = new IfxDecimal(cDecimalPoint, iScale);
        }

        /// <summary>
        /// Same layout as ReadZonedDecimal, but the leading bytes are checked against a different
        /// range and the sign comes from one bit of the last byte.
        /// </summary>
        unsafe private void ReadZoned2Decimal(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int iLength, iScale;

            fixed ( uint *pLenScale = &ddEntry.DDlen)
            {
                byte *pLen = (byte *) pLenScale;
                iLength = *(pLen + 2);
                iScale = *(pLen + 3);
            }
            int iCopyLength = (iLength);
            byte * pData;
            int iCntr = 0;
            if (m_iBytesLeft >= iCopyLength)
            {
                pData = m_pDataBuffer;
                IncrementDataBuffer(iCopyLength);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
                pData = m_pScratchBuffer;
            }

            iCntr = 0;
            while (iCntr < (iCopyLength- 1))
            {
                // Every byte before the last must lie between 48 and 57.
                if ((pData[iCntr] < 48 ) || (pData[iCntr]> 57))
                    throw ADP.InvalidCast();

                iCntr++;
            }

            // Only the low nibble of the last byte is checked. A set 0x40 bit then makes the value
            // negative.
            if ((pData[iCntr] &0x0F)>9)
                throw ADP.InvalidCast();

            char[] cDecimalPoint = new char[iLength + 3];
            int iOffset = 2;
            // look at the last byte
            //a) if bit 0x40 is set -> -
            //b) otherwise -> +
            if( (pData[iCntr] & 0x40) == 0x40 )
                    cDecimalPoint[0] = '-';
            else
                cDecimalPoint[0] = '+';
            cDecimalPoint[1] = '0';

            iCntr = 0;
            while (iCntr < iCopyLength)
            {
                // As in the other zoned reader, the low nibbles become the digit characters.
                cDecimalPoint[iOffset++] = (char)((pData[iCntr++] & (byte)0x0F) +(byte)0x30);
            }
            //Insert the decimal point
            for ( iCntr = iScale; iCntr > 0; iCntr--)
            {
                    cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
                    iOffset--;
            }
                        cDecimalPoint[iOffset] = m_decimalSeperator;
            dataWrapper.IfxDecimalValue = new IfxDecimal(cDecimalPoint, iScale);
        }
        /// <summary>
        /// Reads the 8 bytes and converts the hexadecimal float directly into an IEEE double.
        /// </summary>
        private void ReadDouble370(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;

            if (m_iBytesLeft >= 8)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);
                pDataBuffer = m_pScratchBuffer;
            }

            dataWrapper.DoubleValue = GetDoubleFromFloat370(pDataBuffer, 8);
        }

        /// <summary>
        /// The bytes are reversed into the double's memory, so on a little-endian host a big-endian
        /// IEEE double is read.
        /// </summary>
        private void ReadDoubleIEEEBE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            double d = 0;
            byte* pd = (byte*)&d;
            if (m_iBytesLeft >= 8)
            {
                *(pd + 0) = m_pDataBuffer[7];
                *(pd + 1) = m_pDataBuffer[6];
                *(pd + 2) = m_pDataBuffer[5];
                *(pd + 3) = m_pDataBuffer[4];
                *(pd + 4) = m_pDataBuffer[3];
                *(pd + 5) = m_pDataBuffer[2];
                *(pd + 6) = m_pDataBuffer[1];
                *(pd + 7) = m_pDataBuffer[0];

                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);

                *(pd + 0) = m_pScratchBuffer[7];
                *(pd + 1) = m_pScratchBuffer[6];
                *(pd + 2) = m_pScratchBuffer[5];
                *(pd + 3) = m_pScratchBuffer[4];
                *(pd + 4) = m_pScratchBuffer[3];
                *(pd + 5) = m_pScratchBuffer[2];
                *(pd + 6) = m_pScratchBuffer[1];
                *(pd + 7) = m_pScratchBuffer[0];
            }

            dataWrapper.DoubleValue = d;
        }

        /// <summary>
        /// The bytes are copied in the order they arrive.
        /// </summary>
        private void ReadDoubleIEEELE(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            double d = 0;
            byte* pd = (byte*)&d;
            if (m_iBytesLeft >= 8)
            {
                *(pd + 0) = m_pDataBuffer[0];
                *(pd + 1) = m_pDataBuffer[1];
                *(pd + 2) = m_pDataBuffer[2];
                *(pd + 3) = m_pDataBuffer[3];
                *(pd + 4) = m_pDataBuffer[4];
                *(pd + 5) = m_pDataBuffer[5];
                *(pd + 6) = m_pDataBuffer[6];
                *(pd + 7) = m_pDataBuffer[7];

                IncrementDataBuffer(8);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);

                *(pd + 0) = m_pScratchBuffer[0];
                *(pd + 1) = m_pScratchBuffer[1];
                *(pd + 2) = m_pScratchBuffer[2];
                *(pd + 3) = m_pScratchBuffer[3];
                *(pd + 4) = m_pScratchBuffer[4];
                *(pd + 5) = m_pScratchBuffer[5];
                *(pd + 6) = m_pScratchBuffer[6];
                *(pd + 7) = m_pScratchBuffer[7];
            }

            dataWrapper.DoubleValue = d;
        }

        /// <summary>
        /// A CodeUnits32 column arrives with a length prefix even for the fixed type, so it is
        /// handed to ReadVarChar. Other fixed columns use DDlen bytes.
        /// </summary>
        private void ReadFixedChar(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
             if (ddEntry.IsCodeUnits32Column) 
             {
             ReadVarChar(dataWrapper, ddEntry);
             return;
             }
             ReadString(dataWrapper, ddEntry, (int)ddEntry.DDlen);
        }

        /// <summary>
        /// The two-byte prefix gives the number of source bytes to convert.
        /// </summary>
        private void ReadVarChar(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            ReadString(dataWrapper, ddEntry, GetInt16BE());
        }

        /// <summary>
        /// A fixed graphic column of DDlen characters takes DDlen*2 bytes, unless it is a
        /// CodeUnits32 column, which carries a prefix.
        /// </summary>
        private void ReadFixedGraphic(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            if(ddEntry.IsCodeUnits32Column) 
            {
             ReadVarGraphic(dataWrapper, ddEntry);
              return;
            }
            
            ReadString(dataWrapper, ddEntry, (int)ddEntry.DDlen * 2);
        }
        
        /// <summary>
        /// The prefix counts characters of two bytes each. Example: a prefix of 5 means 10 source
        /// bytes.
        /// </summary>
        private void ReadVarGraphic(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            ReadString(dataWrapper, ddEntry, GetInt16BE() * 2);
        }

        /// <summary>
        /// The declared length is read as raw bytes, with no length prefix.
        /// </summary>
        private void ReadFixedBinary(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes((int)ddEntry.DDlen);
        }

        private void ReadVarBinary(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes(GetInt16BE());
        }

        /// <summary>
        /// Read like a variable binary value, then tagged with the RowId wrapper type.
        /// </summary>
        private void ReadRowId(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes(GetInt16BE());
            dataWrapper.DWType = DWTypes.RowId;
        }

        /// <summary>
        /// Copies directly when the whole value is in the current buffer. Otherwise the new array
        /// is pinned and filled across buffers.
        /// </summary>
        private byte[] GetBytes(int iSourceBytes)
        {
            byte[] bytes = new byte[iSourceBytes];
            if (m_iBytesLeft >= iSourceBytes)
            {
                for (int i = 0; i < iSourceBytes; i++)
                {
                    bytes[i] = m_pDataBuffer[i];
                }

                IncrementDataBuffer(iSourceBytes);
            }
            else
            {
                // need to split up read
                fixed (byte* pBytes = &bytes[0])
                {
                    ReadBytesSpanBuffers(pBytes, iSourceBytes);
                }
            }
            return bytes;
        }

        /// <summary>
        /// Reads a length prefix whose size the descriptor entry gives, records the column in
        /// m_dataInfoList, and then stores the value inline, records a stream length, or copies an
        /// 8-byte locator. Which one happens depends on the data type byte.
        /// </summary>
        private void ReadLobOrXml(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte dataType = 2;
            int length = 0;
            int inlineLength = 0;
            IfxType ifxType = IfxDataDescriptor.DDTypeToIfxType(ddEntry.DDtype);
            // Any lob value the wrapper holds from an earlier row is disposed before the new value
            // is set.
            dataWrapper.DisposeLob();
            // A 9-byte prefix is a data type byte followed by an 8-byte big-endian length. With
            // every other size the data type stays 2.
            if (ddEntry.DDExtDtaLenSize == 9)
            {
                dataType = GetByte();
                long actualLength = GetInt64BE();
                // Lengths above Int32.MaxValue are rejected, because inline lengths and buffers
                // here are int-sized.
                if (actualLength > Int32.MaxValue)
                {
                    throw ADP.TraceException(new System.Data.DataException("iDataLength = " + actualLength.ToString()));
                }
                length = (int)actualLength;
            }
            else if (ddEntry.DDExtDtaLenSize == 4)
            {
                length = GetInt32BE();
            }
            else if (ddEntry.DDExtDtaLenSize == 2)
            {
                length = GetInt16BE();
            }
            else if (ddEntry.DDExtDtaLenSize == 8)
            {
                long actualLength = GetInt64BE();
                if (actualLength > Int32.MaxValue)
                {
                    throw ADP.TraceException(new System.Data.DataException("iDataLength = " + actualLength.ToString()));
                }
                length = (int)actualLength;
            }
            else
            {
                // The only prefix sizes read are 2, 4, 8 and 9; any other size throws.
                throw ADP.TraceException(new System.Data.DataException("DDExtDtaLenSize = " + ddEntry.DDExtDtaLenSize.ToString()));
            }

            // A DbClob length counts two-byte characters, so the byte count is doubled. Example: a
            // length of 100 means 200 bytes.
            if (ifxType == IfxType.DbClob)
            {
                inlineLength = length * 2;
            }
            else
            {
                inlineLength = length;
            }
            byte* pBytes;
            // Registers the column with its data type and byte length. pBytes points at storage
            // that the list supplies and that receives the locator in case 3.
            m_dataInfoList.Add(dataWrapper.m_iCol, dataType, inlineLength, out pBytes);
            // A zero length gives an empty value of the column's kind and reads nothing more from
            // the buffer.
            if (inlineLength == 0)
            {
                if (ifxType == IfxType.Xml)
                {
                    dataWrapper.XmlBytesValue = new byte[0];
                }
                else if (ifxType == IfxType.Blob || ifxType == IfxType.Byte)
                {
                    dataWrapper.LobBytesValue = new byte[0];
                }
                else
                {
                    switch (ifxType)
                    {
                    case IfxType.Clob:
                    case IfxType.DbClob:
                    case IfxType.Text:
                        dataWrapper.LobStringValue = String.Empty;
                        break;
                    default:
                        ADP.TraceException(new System.Exception("Unexpected ifxType: " + ifxType.ToString()));
                        dataWrapper.LobStringValue = String.Empty;
                        break;
                    }
                }
            }
            else if (dataType == 1)
            {
                // Data type 1 means the value bytes follow in the buffer and are read now, as
                // bytes or as converted text.
                if (ifxType == IfxType.Xml)
                {
                    dataWrapper.XmlBytesValue = GetBytes(inlineLength);
                }
                else if (ifxType == IfxType.Blob || ifxType == IfxType.Byte)
                {
                    dataWrapper.LobBytesValue = GetBytes(inlineLength);
                }
                else
                {
                    switch (ifxType)
                    {
                    case IfxType.Clob:
                    case IfxType.DbClob:
                    case IfxType.Text:
                        ReadLobString(dataWrapper, ddEntry, inlineLength);
                        break;
                    default:
                        ADP.TraceException(new System.Exception("Unexpected ifxType: " + ifxType.ToString()));
                        ReadLobString(dataWrapper, ddEntry, inlineLength);
                        break;
                    }
                }
            }
            else
            {
                // Any other data type records only the length on the wrapper. The value itself
                // does not follow in this buffer.
                if (ifxType == IfxType.Xml)
                {
                    dataWrapper.XmlStreamLength = inlineLength;
                }
                else if (ifxType == IfxType.Blob || ifxType == IfxType.Byte)
                {
                    dataWrapper.BinaryStreamLength = inlineLength;
                }
                else
                {
                    switch (ifxType)
                    {
                    case IfxType.Clob:
                    case IfxType.DbClob:
                    case IfxType.Text:
                        dataWrapper.CharacterStreamLength = inlineLength;
                        break;
                    default:
                        ADP.TraceException(new System.Exception("Unexpected ifxType: " + ifxType.ToString()));
                        dataWrapper.CharacterStreamLength = inlineLength;
                        break;
                    }
                }
                // Data type 3 is followed by 8 bytes, which are copied into the storage returned
                // by m_dataInfoList.Add, across buffers if needed.
                if (dataType == 3)
                {
                    dataWrapper.m_testFlag = 1;
                    // put locator in first eight bytes
                    if (m_iBytesLeft >= 8)
                    {
                        for (int valOffset = 0; valOffset < 8; valOffset++)
                        {
                            pBytes[valOffset] = m_pDataBuffer[valOffset];
                        }

                        IncrementDataBuffer(8);
                    }
                    else
                    {
                        // need to split up read
                        ReadBytesSpanBuffers(pBytes, 8);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a 10-byte date as text. The third byte decides whether the year comes first or
        /// last and which of the other fields is the month.
        /// </summary>
        private void ReadDate(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;

            if (m_iBytesLeft >= 10)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer(10);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 10);
                pDataBuffer = m_pScratchBuffer;
            }

            System.DateTime dt;       // managed type

            // Code pages 1208 and 1200, and any code page not in the EBCDIC set, are parsed
            // directly. EBCDIC data is first converted to code page 1208.
            if (ddEntry.DDcodepage == 1208 || ddEntry.DDcodepage == 1200 || !IfxConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))
            {
                // Layout by the third byte: with 0x2F the month is at positions 0-1, the day at
                // 3-4 and the year at 6-9. With 0x2E the day is at 0-1 and the month at 3-4.
                // Otherwise the year is at 0-3, the month at 5-6 and the day at 8-9.
                if (pDataBuffer[2] == 0x2F)
                    dt = new DateTime((pDataBuffer[6] - '0') * 1000 + (pDataBuffer[7] - '0') * 100 +
                                (pDataBuffer[8] - '0') * 10 + (pDataBuffer[9] - '0'),
                                (pDataBuffer[0] - '0') * 10 + (pDataBuffer[1] - '0'),
                                (pDataBuffer[3] - '0') * 10 + (pDataBuffer[4] - '0'));
                else if (pDataBuffer[2] == 0x2E)
                    dt = new DateTime((pDataBuffer[6] - '0') * 1000 + (pDataBuffer[7] - '0') * 100 +
                                (pDataBuffer[8] - '0') * 10 + (pDataBuffer[9] - '0'),
                                (pDataBuffer[3] - '0') * 10 + (pDataBuffer[4] - '0'),
                                (pDataBuffer[0] - '0') * 10 + (pDataBuffer[1] - '0'));
                else
                    dt = new DateTime((pDataBuffer[0] - '0') * 1000 + (pDataBuffer[1] - '0') * 100 +
                                (pDataBuffer[2] - '0') * 10 + (pDataBuffer[3] - '0'),
                                (pDataBuffer[5] - '0') * 10 + (pDataBuffer[6] - '0'),
                                (pDataBuffer[8] - '0') * 10 + (pDataBuffer[9] - '0'));

                // The raw bytes are handed over together with the parsed DateTime.
                dataWrapper.IfxDateTimeValue = new IfxDateTime(pDataBuffer, dt, false);
                dataWrapper.DWType = DWTypes.DateTime;
            }
            else
            {
                // The conversion block is reset before every conversion so that no state from the
                // previous value remains.
                Sqlocvcbx.Initialize(m_pConvCB);

                int iSourceBytesProcessed = 0;
                int iTargetBytesReturned = 0;
                int rc;

                rc = IfxConvUtil.ConvertCp(pDataBuffer,
                                           m_pBigScratchBuffer,
                                           10, /* iSourceBytes */
                                           CLIENT_CONV_BIG_SCRATCH_SIZE, /* iTargetSize */
                                           &iSourceBytesProcessed,
                                           &iTargetBytesReturned,
                                           ddEntry.DDcodepage,
                                           1208,
                                           m_pConvCB);

                // Any non-zero result from the conversion throws a DataException carrying the
                // return code.
                if (rc != 0)
                {
                    throw ADP.TraceException(new System.Data.DataException("rc = " + rc.ToString()));
                }
                else
                {
                    // The converted text is parsed with the same three layouts as the direct path.
                    if (m_pBigScratchBuffer[2] == 0x2F)
                        dt = new DateTime((m_pBigScratchBuffer[6] - '0') * 1000 + (m_pBigScratchBuffer[7] - '0') * 100 +
                                (m_pBigScratchBuffer[8] - '0') * 10 + (m_pBigScratchBuffer[9] - '0'),
                                (m_pBigScratchBuffer[0] - '0') * 10 + (m_pBigScratchBuffer[1] - '0'),
                                (m_pBigScratchBuffer[3] - '0') * 10 + (m_pBigScratchBuffer[4] - '0'));
                    else if (m_pBigScratchBuffer[2] == 0x2E)
                        dt = new DateTime((m_pBigScratchBuffer[6] - '0') * 1000 + (m_pBigScratchBuffer[7] - '0') * 100 +
                                (m_pBigScratchBuffer[8] - '0') * 10 + (m_pBigScratchBuffer[9] - '0'),
                                (m_pBigScratchBuffer[3] - '0') * 10 + (m_pBigScratchBuffer[4] - '0'),
                                (m_pBigScratchBuffer[0] - '0') * 10 + (m_pBigScratchBuffer[1] - '0'));
                    else
                        dt = new DateTime((m_pBigScratchBuffer[0] - '0') * 1000 + (m_pBigScratchBuffer[1] - '0') * 100 +
                                (m_pBigScratchBuffer[2] - '0') * 10 + (m_pBigScratchBuffer[3] - '0'),
                                (m_pBigScratchBuffer[5] - '0') * 10 + (m_pBigScratchBuffer[6] - '0'),
                                (m_pBigScratchBuffer[8] - '0') * 10 + (m_pBigScratchBuffer[9] - '0'));

                    dataWrapper.IfxDateTimeValue = new IfxDateTime(m_pBigScratchBuffer, dt, false);
                    dataWrapper.DWType = DWTypes.DateTime;
                }
            }
        }

        /// <summary>
        /// Reads an 8-byte time. Hours, minutes and seconds come from positions 0-1, 3-4 and 6-7.
        /// </summary>
        private void ReadTime(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;

            if (m_iBytesLeft >= 8)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, 8);
                pDataBuffer = m_pScratchBuffer;
            }

            // The same code page test as in ReadDate decides between parsing directly and
            // converting first.
            if (ddEntry.DDcodepage == 1208 || ddEntry.DDcodepage == 1200 || !IfxConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))
            {
                // original ascii code
                dataWrapper.TimeSpanValue = new TimeSpan(((pDataBuffer[0] - '0') * 10 + (pDataBuffer[1] - '0')),
                                                         ((pDataBuffer[3] - '0') * 10 + (pDataBuffer[4] - '0')),
                                                         ((pDataBuffer[6] - '0') * 10 + (pDataBuffer[7] - '0')));
            }
            else
            {
                Sqlocvcbx.Initialize(m_pConvCB);

                int iSourceBytesProcessed = 0;
                int iTargetBytesReturned = 0;
                int rc;

                rc = IfxConvUtil.ConvertCp(pDataBuffer,
                                           m_pBigScratchBuffer,
                                           10, /* iSourceBytes */
                                           CLIENT_CONV_BIG_SCRATCH_SIZE, /* iTargetSize */
                                           &iSourceBytesProcessed,
                                           &iTargetBytesReturned,
                                           ddEntry.DDcodepage,
                                           1208,
                                           m_pConvCB);

                if (rc != 0)
                {
                    throw ADP.TraceException(new System.Data.DataException("rc = " + rc.ToString()));
                }
                else
                {
                    // Parses the converted copy at the same positions as the direct path.
                    dataWrapper.TimeSpanValue = new TimeSpan(((m_pBigScratchBuffer[0] - '0') * 10 + (m_pBigScratchBuffer[1] - '0')),
                                                             ((m_pBigScratchBuffer[3] - '0') * 10 + (m_pBigScratchBuffer[4] - '0')),
                                                             ((m_pBigScratchBuffer[6] - '0') * 10 + (m_pBigScratchBuffer[7] - '0')));
                }
            }
        }

        /// <summary>
        /// The timestamp length comes from DDlen, and everything past the first 20 bytes is
        /// fraction digits.
        /// </summary>
        private void ReadTimestamp(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;

            if (m_iBytesLeft >= ddEntry.DDlen)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer((int)ddEntry.DDlen);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, (int)ddEntry.DDlen);
                pDataBuffer = m_pScratchBuffer;
            }

            // Example: a DDlen of 26 gives 6 fraction digits. A length of 20 or less gives none.
            int fractionalDigits = (int)ddEntry.DDlen - 20;

            if (fractionalDigits < 1) fractionalDigits = 0;

            if (ddEntry.DDcodepage == 1208 || ddEntry.DDcodepage == 1200 || !IfxConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))
            {
                dataWrapper.IfxDateTimeValue = TimeStampReadBufferData_2_IfxDateTime(pDataBuffer, (int)ddEntry.DDlen, fractionalDigits);
            }
            else
            {
                // Convert only the amount of data specified in DDlen
                Sqlocvcbx.Initialize(m_pConvCB);

                int iSourceBytesProcessed = 0;
                int iTargetBytesReturned = 0;
                int rc;

                // Only DDlen source bytes are converted, and the parser reads the converted copy
                // with that same length.
                rc = IfxConvUtil.ConvertCp(pDataBuffer,
                                           m_pBigScratchBuffer,
                                           (int)ddEntry.DDlen,   /* iSourceBytes */
                                           CLIENT_CONV_BIG_SCRATCH_SIZE, /* iTargetSize */
                                           &iSourceBytesProcessed,
                                           &iTargetBytesReturned,
                                           ddEntry.DDcodepage,
                                           1208,
                                           m_pConvCB);

                if (rc != 0)
                {
                    throw ADP.TraceException(new System.Data.DataException("rc = " + rc.ToString()));
                }
                else
                {
                    dataWrapper.IfxDateTimeValue = TimeStampReadBufferData_2_IfxDateTime(m_pBigScratchBuffer,
                                                                                           (int)ddEntry.DDlen,
                                                                                           fractionalDigits);
                }
            }
        }

        /// <summary>
        /// this converts a timestamp from the textual representation
        /// in the data buffer into a IfxDateTime
        /// </summary>
        private IfxDateTime TimeStampReadBufferData_2_IfxDateTime(byte* DataBuffer, int DDlen, int numFractionDigits)
        {
            // Parses fixed positions: year at 0-3, month at 5-6, day at 8-9, hour at 11-12, minute
            // at 14-15 and second at 17-18. The fraction is the last numFractionDigits bytes
            // before DDlen.
            long fractionalPart = 0;

            int year = (DataBuffer[0] - '0') * 1000 + (DataBuffer[1] - '0') * 100 +
                       (DataBuffer[2] - '0') * 10 + (DataBuffer[3] - '0');

            int month = (DataBuffer[5] - '0') * 10 + (DataBuffer[6] - '0');
            int day = (DataBuffer[8] - '0') * 10 + (DataBuffer[9] - '0');
            int hour = (DataBuffer[11] - '0') * 10 + (DataBuffer[12] - '0');
            
            int minute = (DataBuffer[14] - '0') * 10 + (DataBuffer[15] - '0');
            
            int second = (DataBuffer[17] - '0') * 10 + (DataBuffer[18] - '0');
            // Example: DDlen 23 with 3 digits reads bytes 20, 21 and 22 as hundreds, tens and
            // ones, so "123" becomes 123.
            for (int i = numFractionDigits; i > 0; i--)
            {
                fractionalPart += (DataBuffer[DDlen - i] - '0') * (long)Math.Pow(10, i - 1);
            }

			// A zero year, month or day is raised to 1 so the IfxDateTime constructor receives a
			// valid date.
			if(year == 0)
				year = 1;
				
			if(month == 0)
				month = 1;
			
			if(day == 0)
				day = 1;

            // The fraction is passed with its digit count, and truncation is requested only when
            // eFitHighPrecisionType is WithTruncate.
            return new IfxDateTime(year, month, day, hour, minute, second, fractionalPart, numFractionDigits, false, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
        }        

        // this converts a Time Zone from the textual representation
        // in the data buffer into a TimeSpan
        private TimeSpan TimeZoneReadBufferData_2_TimeSpan(byte* DataBuffer, int numFractionDigits)
        {
            // The sign character follows the seconds and the fraction. With 6 fraction digits it
            // sits at index 1+18+6+1 = 26, with hours at 27-28 and minutes at 30-31.
            int sign = 1;
            
            // move the pointer to the sign char of the timezone part
            int i = 1 + 18 + numFractionDigits + (numFractionDigits == 0 ? 0 : 1);
            
            // Any sign character other than '-' or '+' is only traced, and the offset is treated
            // as positive.
            if(DataBuffer[i] == '-')
                sign = -1;
            else if (DataBuffer[i] != '+')
                ADP.TraceException(new System.Data.DataException("Unknown Sign symbol in offset part of Timestamp with Time Zone"));

            int hh = (DataBuffer[i+1] - '0') * 10 + (DataBuffer[i+2] - '0');
            int mm = (DataBuffer[i+4] - '0') * 10 + (DataBuffer[i+5] - '0');

            // The sign applies to both hours and minutes, so "-05:30" gives minus five hours and
            // minus thirty minutes.
            return new TimeSpan(hh * sign, mm * sign, 0);
        }

        private void ReadTimestampWithTimeZone(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte* pDataBuffer;
            
            // timestamp with timeZone data has the following format:
            // yyyy-mm-dd-hh.mm.ss.nnnnnnnnn <-hh:mm or +hh:mm> 

            int fractionalDigits = 0;
            int iBufferLength;
            
            // A DDlen of 147 means no fraction and 27 bytes. Otherwise the fraction has DDlen-148
            // digits: DDlen 154 gives 6 digits and 34 bytes.
            if (ddEntry.DDlen == 147)
            {
                fractionalDigits = 0;
                iBufferLength    = 27;
            }
            else
            {
                fractionalDigits = (int)ddEntry.DDlen - 148;
                iBufferLength    = 28 + fractionalDigits;
            }

            // The whole value, including the two leading bytes, is consumed from the buffer before
            // parsing.
            if (m_iBytesLeft >= iBufferLength)
            {
                pDataBuffer = m_pDataBuffer;
                IncrementDataBuffer(iBufferLength);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, iBufferLength);
                pDataBuffer = m_pScratchBuffer;
            }

            // skip the two leading bytes
            pDataBuffer += 2;   
            // After the two leading bytes are skipped, the 34-byte example leaves 32 bytes. The
            // timestamp parser is given 32-6 = 26 as its length, so the fraction sits at 20-25,
            // just before the offset.
            iBufferLength -= 2;
                         
            if (fractionalDigits < 1) fractionalDigits = 0;
            
            if (ddEntry.DDcodepage == 1208 || ddEntry.DDcodepage == 1200 || !IfxConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))
            {
                // original ascii code
                IfxDateTime dts = TimeStampReadBufferData_2_IfxDateTime(pDataBuffer, iBufferLength-6, fractionalDigits);
                // The offset is parsed from the same pointer and digit count. The pair becomes an
                // IfxDateTimeOffset.
                TimeSpan     ts  = TimeZoneReadBufferData_2_TimeSpan(pDataBuffer, fractionalDigits);
                dataWrapper.IfxDateTimeOffsetValue = new IfxDateTimeOffset(dts, ts);
            }
            else
            {
                Sqlocvcbx.Initialize(m_pConvCB);

                int iSourceBytesProcessed = 0;
                int iTargetBytesReturned = 0;
                int rc;

                rc = IfxConvUtil.ConvertCp(
                    pDataBuffer,
                    m_pBigScratchBuffer,
                    iBufferLength,  /* iSourceBytes */
                    CLIENT_CONV_BIG_SCRATCH_SIZE, /* iTargetSize */
                    &iSourceBytesProcessed,
                    &iTargetBytesReturned,
                    ddEntry.DDcodepage,
                    1208,
                    m_pConvCB);

                if (rc != 0)
                {
                    throw ADP.TraceException(new System.Data.DataException("rc = " + rc.ToString()));
                }
                else
                {
                    // After conversion the same positions are parsed from the scratch copy.
                    IfxDateTime dts = TimeStampReadBufferData_2_IfxDateTime(m_pBigScratchBuffer, iBufferLength-6, fractionalDigits);
                    TimeSpan     ts  = TimeZoneReadBufferData_2_TimeSpan(m_pBigScratchBuffer, fractionalDigits);
                    dataWrapper.IfxDateTimeOffsetValue = new IfxDateTimeOffset(dts, ts);
                }
            }
        }

        /// <summary>
        /// Builds the decimal float from DDlen bytes. DDlen also chooses the DecimalContext, and
        /// truncation follows eFitHighPrecisionType.
        /// </summary>
        private void ReadDecimalFloat(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
	        DecimalNumber	dec;

            if (m_iBytesLeft >= ddEntry.DDlen)
            {
                dec = new DecimalNumber(m_pDataBuffer, 0, (UInt16)ddEntry.DDlen);
                IncrementDataBuffer((int)ddEntry.DDlen);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, (int)ddEntry.DDlen);
                dec = new DecimalNumber(m_pScratchBuffer, 0, (UInt16)ddEntry.DDlen);
            }

            DecimalContext dc = new DecimalContext((byte)ddEntry.DDlen);
            dataWrapper.IfxDecimalFloatValue = new IfxDecimalFloat(dec, dc, eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
        }

        /// <summary>
        /// The four locator bytes are combined with the first byte as least significant, the
        /// reverse of GetInt32BE.
        /// </summary>
        private void ReadClobLocator(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locator;

            if (m_iBytesLeft >= 4)
            {
                locator = m_pDataBuffer[3] << 24;
                locator |= m_pDataBuffer[2] << 16;
                locator |= m_pDataBuffer[1] << 8;
                locator |= m_pDataBuffer[0];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                locator = m_pScratchBuffer[3] << 24;
                locator |= m_pScratchBuffer[2] << 16;
                locator |= m_pScratchBuffer[1] << 8;
                locator |= m_pScratchBuffer[0];
            }

            // The wrapper's stream length becomes -1 instead of a byte count, because only a
            // locator arrived. The locator goes to m_locatorInfo.
            dataWrapper.DisposeLob();
            dataWrapper.CharacterStreamLength = -1;
            m_locatorInfo.AddClobLocator(locator);
        }

        /// <summary>
        /// Same byte order as ReadClobLocator. The result sets BinaryStreamLength to -1 and is
        /// registered as a blob locator.
        /// </summary>
        private void ReadBlobLocator(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locator;

            if (m_iBytesLeft >= 4)
            {
                locator = m_pDataBuffer[3] << 24;
                locator |= m_pDataBuffer[2] << 16;
                locator |= m_pDataBuffer[1] << 8;
                locator |= m_pDataBuffer[0];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                locator = m_pScratchBuffer[3] << 24;
                locator |= m_pScratchBuffer[2] << 16;
                locator |= m_pScratchBuffer[1] << 8;
                locator |= m_pScratchBuffer[0];
            }

            dataWrapper.DisposeLob();
            dataWrapper.BinaryStreamLength = -1;
            m_locatorInfo.AddBlobLocator(locator);
        }

        /// <summary>
        /// Same byte order as the other locator readers, registered as a DbClob locator.
        /// </summary>
        private void ReadDbClobLocator(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locator;

            if (m_iBytesLeft >= 4)
            {
                locator = m_pDataBuffer[3] << 24;
                locator |= m_pDataBuffer[2] << 16;
                locator |= m_pDataBuffer[1] << 8;
                locator |= m_pDataBuffer[0];

                IncrementDataBuffer(4);
            }
            else
            {
                // need to split up read
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                locator = m_pScratchBuffer[3] << 24;
                locator |= m_pScratchBuffer[2] << 16;
                locator |= m_pScratchBuffer[1] << 8;
                locator |= m_pScratchBuffer[0];
            }

            dataWrapper.DisposeLob();
            dataWrapper.CharacterStreamLength = -1;
            m_locatorInfo.AddDbClobLocator(locator);
        }

        /// <summary>
        /// Used for table slots whose types this reader does not support. It throws with the type
        /// translated through DDTypeToIfxType.
        /// </summary>
        private void ReadInvalid(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
            throw ODC.UnknownIfxType(IfxDataDescriptor.DDTypeToIfxType(ddEntry.DDtype));
        }

        /// <summary>
        /// Shape shared by all readers: each one consumes its column's bytes from the current
        /// position and stores the result in the wrapper.
        /// </summary>
        delegate void ReadDataSpecific(IfxDataWrapper dataWrapper, DDEntry ddEntry);

        /// <summary>
        /// The uncoded part of the type code picks the reader, so a type and its nullable variant
        /// share a slot.
        /// </summary>
        private void ReadData(IfxDataWrapper dataWrapper, DDEntry ddEntry)
        {
             m_ReadMethodList[ddEntry.DDtype & (int)DDTypes.UNCODED_MASK].Invoke(dataWrapper, ddEntry);
        }

        /// <summary>
        /// Decodes one row from the current buffer into the wrappers. It returns false when no row
        /// remains and true for a data row or for a deleted keyset row, which IsDeletedRow then
        /// marks.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal bool GetRowData(IfxDataWrapperCollection dataWrappers, IfxDataDescriptor outputDD)
        {
            // for performance reasons, we create one getdata as opposed to numVals getdatas
            // and simply reset it at the start of this function
            m_getDataInfo.Reset();

            // All per-row helpers are cleared first, so lob, locator and column-mask entries from
            // the previous row cannot be mixed into this one.
            Ifx32.RETCODE rc = m_locatorInfo.Reset(m_hStmt);
            m_getDataColMask.Reset();
            m_dataInfoList.Reset();

            // An empty buffer means this row starts in a new buffer. If there is none, the rowset
            // is over and the method returns false.
            if (0 == m_iBytesLeft)
            {
                // get the next buffer of data, which might be the CS_SQLCA
                if (!GetFirstDataBuffer())
                {
                    return false;
                }
            }

            // The first indicator byte is always consumed. A non-negative value sends the data
            // that follows to ParseSqlca, which can report the end of the data.
            if (GetSByte() >= 0)
            {
                // the DD buffer (row or CS_SQLCA)
                // parse the sqlca
                if (!ParseSqlca())
                {
                    return false;
                }
            }

            // if we got to this point and the length is < 0, we have a deleted row
            // and we should return the status of the row
            // (applies only for Keyset)
            if (GetSByte() < 0)
            {
                // A negative marker means a deleted row, which is accepted only for keyset
                // cursors. Every other cursor type throws a no-data error.
                if (m_cursorType != IfxCursorType.Keyset)
                {
                    throw ADP.DataReaderNoData();
                }

                // A deleted row stops here, without reading columns and without raising the row
                // counter.
                m_isDeletedRow = true;
                return true;
            }

            // we have a valid DD buffer, so for each value in the DD
            // check for a null indicator and read the buffer accordingly
            int colCnt = outputDD.numVals;
            // Columns are read in descriptor order, because each reader starts where the previous
            // one stopped.
            for (int iCol = 0; iCol < colCnt; iCol++)
            {
                DDEntry ddEntry = outputDD[iCol];

                // check to see if datatype is nullable
                ushort ddType = ddEntry.DDtype;

                // Bit 0 of the type code marks a nullable column. Only such columns carry a
                // one-byte indicator in front of their value.
                if ((ddType & 1) != 0)
                {
                    // if type is nullable and indicator is negative then set null value
                    if (GetSByte() < 0)
                    {
                        // NULL
                        dataWrappers[iCol].DBNullValue = true;
                        // A null lob or locator column is still registered, so the helper lists
                        // keep one entry per such column.
                        if (IfxDataDescriptor.GetDDTypeInfo(ddType).IsLobOrXml())
                        {
                        	dataWrappers[iCol].DisposeLob();
                            m_dataInfoList.AddNullValue(iCol);
                        }
                        else if (IfxDataDescriptor.GetDDTypeInfo(ddType).IsLocator())
                        {
                        	dataWrappers[iCol].DisposeLob();
                            m_locatorInfo.AddNullLocator();
                        }
                        // A null value has no data bytes after its indicator, so the reader is
                        // skipped.
                        continue; // move on to next column
                    }
                }

                ReadData(dataWrappers[iCol], ddEntry);
            }

            // check to see if there are any lobs to fetch for this row
            if (m_dataInfoList.RowSetEXTDTACount > 0)
            {
                // Lob data is fetched only when the row recorded EXTDTA entries, and only after
                // every column has been parsed.
                rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetchLobsADONET(m_hStmt, m_dataInfoList.RowSetEXTDTACount);
                if (rc != Ifx32.RETCODE.SUCCESS)
                {
                    m_command.Connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                }
            }

            // Counted only for rows whose columns were read. This feeds EndOfRowset and the next
            // buffer request.
            m_numRowsRead ++;
            return true;
        }

        // converts source data that may span multiple data buffers
        private int ConvertCpSplit(byte* pTarget, int iSourceBytes, int iTargetSize,
                       int* piSourceBytesProcessed, int* piTargetBytesReturned,
                       uint uiSourceCodePage, uint uiTargetCodePage, Sqlocvcbx* pConvCB)
        {
            // Converts iSourceBytes starting at the current position and fetches new buffers as
            // needed. The target pointer and remaining size advance after each piece.
            int iRc = 0;
            bool fFinished = false;
            int iTotalTargetBytesReturned = 0;  // number of bytes converted from source to target
            int iSourceBytesLeft;              // local buffer length
            int iLastTargetBytesReturned = 0;
            int iLastSourceBytesProcessed = 0;
            int iTotalSourceBytesProcessed = 0;

            while (!fFinished)
            {
                // When the rest of the source lies within the current buffer, only that much is
                // offered and bNoMoreInput is set to 1. Otherwise the whole buffer is offered as
                // partial input.
                if (iSourceBytes - iTotalSourceBytesProcessed < m_iBytesLeft)
                {
                    iSourceBytesLeft = iSourceBytes - iTotalSourceBytesProcessed;
                    pConvCB->bNoMoreInput = 1;
                }
                else
                {
                    iSourceBytesLeft = m_iBytesLeft;
                    pConvCB->bNoMoreInput = 0;
                }

                iRc = IfxConvUtil.ConvertCp(m_pDataBuffer, pTarget, iSourceBytesLeft, iTargetSize,
                                   &iLastSourceBytesProcessed, &iLastTargetBytesReturned,
                                   uiSourceCodePage, uiTargetCodePage, pConvCB);

                // Zero and two specific non-zero codes count as progress. Any other code throws a
                // DataException.
                if (iRc == 0 || iRc == -2029059904 ||
                                iRc == -2029059894)
                {
                    // adjust for amount processed so far
                    // e.g. total number of bytes processed
                    iTotalSourceBytesProcessed += iLastSourceBytesProcessed;
                    iTotalTargetBytesReturned += iLastTargetBytesReturned;

                    // adjust for amount of tagret buffer used so far
                    // e.g. move pointer past what we filled already
                    pTarget += iLastTargetBytesReturned;
                    // The target window shrinks by what was written, so the next piece lands
                    // directly after it.
                    iTargetSize -= iLastTargetBytesReturned;
                }
                else
                {
                    throw ADP.TraceException(new System.Data.DataException("rc = " + iRc.ToString()));
                }

                // The input advances only by what the converter actually consumed. Bytes it left
                // behind are offered again on the next pass.
                IncrementDataBuffer(iLastSourceBytesProcessed);

                // A new buffer is requested only when the current one is fully consumed and source
                // bytes are still missing.
                if (iSourceBytes == iTotalSourceBytesProcessed)
                {
                    fFinished = true;
                }
                else if (m_iBytesLeft == 0)
                {
                    // get the next buffer
                    GetNextDataBuffer();
                }
            }

            if (iSourceBytes != iTotalSourceBytesProcessed)
            {
                ADP.TraceException(new System.Exception("iSourceBytes != iTotalProcessed"));
            }

            *piSourceBytesProcessed = iTotalSourceBytesProcessed;
            *piTargetBytesReturned = iTotalTargetBytesReturned;

            return iRc;
        }

        [System.Security.SecuritySafeCritical]
        private void ReadString(IfxDataWrapper dataWrapper, DDEntry ddEntry, int iSourceBytes)
        {
            // Converts iSourceBytes from the column's code page into code page 1202 and stores the
            // result as the wrapper's string. The result is null when the conversion fails.
            int iRc = 0;

            IntPtr target_ptr;
            int bytes_processed, bytes_returned;
            // By default the big scratch buffer is the target, at its fixed size.
            int target_size = CLIENT_CONV_BIG_SCRATCH_SIZE;
            target_ptr = (IntPtr) m_pBigScratchBuffer;
			
            Sqlocvcbx.Initialize(m_pConvCB);
			
            // Above 32768 source bytes the target moves to the connection's shared native buffer,
            // which is sized to at least twice the source.
            if (iSourceBytes > 32768) 
            {
              // double the buffer size until it holds twice the iSourceBytes
              target_size =  131072;
              // Example: 100000 source bytes need 200000. 131072 is too small and doubles to
              // 262144. For 40000 bytes, 131072 already covers 80000.
              for (; target_size < iSourceBytes * 2; target_size *= 2);
              if(m_command.Connection._convBuffer == null)
              	    m_connection._convBuffer = new CNativeBuffer(target_size);
              else
                            m_connection._convBuffer.EnsureAlloc(target_size);
              // The connection buffer is allocated or grown just before its pointer is taken.
              target_ptr = m_connection._convBuffer.Ptr;
			  
            }

            // Converts in one call when the value is within the current buffer. Otherwise
            // ConvertCpSplit walks it across buffers.
            if (m_iBytesLeft >= iSourceBytes)
            {
                iRc = IfxConvUtil.ConvertCp(
                    m_pDataBuffer,
                    (byte*)target_ptr,
                    iSourceBytes,
                    target_size,
                    &bytes_processed,
                    &bytes_returned,
                    (uint)ddEntry.DDcodepage,
                    1202, // UTF-16LE
                    m_pConvCB);

                IncrementDataBuffer(iSourceBytes);
            }
            else
            {
                iRc = ConvertCpSplit(
                              (byte*)target_ptr,
                            (iSourceBytes),
                            (target_size),
                            &bytes_processed,
                            &bytes_returned,
                (uint)ddEntry.DDcodepage,
                            1202, // UTF-16LE
                              m_pConvCB);
            }

            // The result code 0 and one specific non-zero code both give a string. Every other
            // code sets StringValue to null.
            if (iRc == 0 || iRc == -2029059904)
            {
                // The byte count is halved because each UTF-16 character takes two bytes.
                dataWrapper.StringValue = Marshal.PtrToStringUni(target_ptr, bytes_returned / 2);
            }
            else
            {
                dataWrapper.StringValue = null;
             }
        }

        [System.Security.SecuritySafeCritical]
        private void ReadLobString(IfxDataWrapper dataWrapper, DDEntry ddEntry, int iSourceBytes)
        {
            // Same conversion as ReadString, but it reads the connection through m_command and
            // stores the text as LobStringValue. ReadLobOrXml calls it for inline character lobs.
            int iRc = 0;

            IntPtr target_ptr;
            int bytes_processed, bytes_returned;
            int target_size = CLIENT_CONV_BIG_SCRATCH_SIZE;
            target_ptr = (IntPtr) m_pBigScratchBuffer;
			
            Sqlocvcbx.Initialize(m_pConvCB);
			
            if (iSourceBytes > 32768) 
            {
              /* double the buffer size until it holds twice the iSourceBytes */
              target_size =  131072;
              for (; target_size < iSourceBytes * 2; target_size *= 2);
              if(m_command.Connection._convBuffer == null)
              	    m_command.Connection._convBuffer = new CNativeBuffer(target_size);
              else
                            m_command.Connection._convBuffer.EnsureAlloc(target_size);
              target_ptr = m_command.Connection._convBuffer.Ptr;
			  
            }

            if (m_iBytesLeft >= iSourceBytes)
            {
                iRc = IfxConvUtil.ConvertCp(
                    m_pDataBuffer,
                    (byte*)target_ptr,
                    iSourceBytes,
                    target_size,
                    &bytes_processed,
                    &bytes_returned,
                    (uint)ddEntry.DDcodepage,
                    1202, // UTF-16LE
                    m_pConvCB);

                IncrementDataBuffer(iSourceBytes);
            }
            else
            {
                iRc = ConvertCpSplit(
                              (byte*)target_ptr,
                            (iSourceBytes),
                            (target_size),
                            &bytes_processed,
                            &bytes_returned,
                (uint)ddEntry.DDcodepage,
                            1202, // UTF-16LE
                              m_pConvCB);
            }

            // As in ReadString, a failed conversion leaves the lob string null instead of
            // throwing.
            if (iRc == 0 || iRc == -2029059904)
            {
                dataWrapper.LobStringValue = Marshal.PtrToStringUni(target_ptr, bytes_returned / 2);
            }
            else 
            {
                dataWrapper.LobStringValue = null;
            }
        }

        // converts a big endian hexadecimal (System/370) floating point value into an IEEE double
        private static double GetDoubleFromFloat370(byte* pSourceBuffer, int iSourceBufferLength)
        {
            // Converts a base-16 float (sign bit, 7-bit exponent biased by 64, fraction) into an
            // IEEE double with exponent bias 1023. An all-zero fraction returns 0.
            double d = 0;
            byte* pTargetBuffer = (byte*)&d;
            bool bZero = true;
            int iPosition;
            byte* pBigEndian = stackalloc byte[8];

            // the value is zero when every fraction byte is zero
            for (iPosition = 1; iPosition < iSourceBufferLength; iPosition++)
            {
                // iPosition stops at the first non-zero fraction byte, and the normalization below
                // starts from there.
                if (pSourceBuffer[iPosition] != 0)
                {
                    bZero = false;
                    break;
                }
            }

            // 4*e+767 equals 4*(e-64)+1023. Example: for the input 41 10 00 00 00 00 00 00, e is
            // 65, which gives 1027.
            if (!bZero)
            {
                // hexadecimal exponent turned into a biased binary exponent
                int iExponent = 4 * (pSourceBuffer[0] & 0x7F) + 767;

                // number of leading zero bits in the first non-zero fraction byte, plus one
                int iShift = 0;
                // iShift ends at the number of leading zero bits plus one, because of the
                // post-increment. For 0x10 it ends at 4.
                while ((pSourceBuffer[iPosition] << iShift++) < 0x80)
                    ;

                // Subtracts the bits before the leading 1 and the hidden bit itself. In the
                // example that is 0+4, which gives exponent 1023.
                iExponent -= 8 * (iPosition - 1) + iShift;

                int iTarget = 1;
                int iSource = iPosition;
                int iLeftShift, iRightShift;

                // Each branch aligns the leading 1 bit to 0x10 of pBigEndian[1], below the
                // exponent nibble. A smaller shift moves the bytes right by 4-iShift.
                if (iShift < 4)
                {
                    iLeftShift = 4 + iShift;
                    iRightShift = 4 - iShift;
                    pBigEndian[iTarget] = 0;
                    while (iSource < iSourceBufferLength - 1)
                    {
                        pBigEndian[iTarget++] |= (byte)(pSourceBuffer[iSource] >> iRightShift);
                        pBigEndian[iTarget] = (byte)(pSourceBuffer[iSource++] << iLeftShift);
                    }
                    pBigEndian[iTarget] |= (byte)(pSourceBuffer[iSource] >> iRightShift);
                }
                else if (iShift == 4)
                {
                    // With iShift 4 the leading 1 already sits at 0x10, so the bytes are copied
                    // unchanged. The example puts 0x10 into pBigEndian[1].
                    pBigEndian[iTarget] = 0;
                    while (iSource < iSourceBufferLength)
                    {
                        pBigEndian[iTarget++] = pSourceBuffer[iSource++];
                    }
                }
                else
                {
                    // A larger shift moves the fraction left by iShift-4 bits and pulls in the top
                    // bits of the following byte.
                    iLeftShift = iShift - 4;
                    iRightShift = 12 - iShift;
                    pBigEndian[iTarget] = 0;
                    while (iSource < iSourceBufferLength - 1)
                    {
                        pBigEndian[iTarget] = (byte)(pSourceBuffer[iSource++] << iLeftShift);
                        pBigEndian[iTarget++] |= (byte)(pSourceBuffer[iSource] >> iRightShift);
                    }
                    pBigEndian[iTarget] = (byte)(pSourceBuffer[iSource++] << iLeftShift);
                }

                // put sign and exponent in front of the fraction
                pBigEndian[1] = (byte)(pBigEndian[1] & 0x0F);
                // The masking above drops the hidden 1 bit. The exponent then fills the top 12
                // bits below the sign: for 1023, byte 0 is 0x3F and byte 1 becomes 0xF0, giving
                // the IEEE form of 1.0.
                pBigEndian[0] = (byte)(iExponent >> 4);
                pBigEndian[1] |= (byte)((iExponent & 0x0F) << 4);
                // The sign bit is taken unchanged from the first source byte.
                pBigEndian[0] |= (byte)(pSourceBuffer[0] & 0x80);

                // store in little endian order
                for (int i = 0; i < 8; i++)
                {
                    // The big-endian image is reversed into the double's memory, which matches a
                    // little-endian host.
                    pTargetBuffer[i] = pBigEndian[7 - i];
                }
            }

            return d;
        }

        /// <summary>
        /// Packs the product, component, category and function numbers into one identifier with the
        /// shifts below.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp,
                                       uint cat, uint func)
        {
            return (((prod) << (int)ECF_ID_PROD_SHIFT) |
                    ((comp) << (int)ECF_ID_COMP_SHIFT) |
                    ((cat) << (int)ECF_ID_CAT_SHIFT) |
                    (func));
        }

        /// <summary>
        /// Example: function 224 packs to 0x18000000 | 0x02A00000 | 0x00020000 | 0xE0 = 0x1AA200E0.
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return (ECF_ID_PACK(PROD_ID, SQLT_NMP,
                                ECF_ID_CAT_INTERNAL_API,
                                fnc));
        }

        /// <summary>
        /// These values are static fields rather than constants. Changing one changes every
        /// identifier built later.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 0x0002;
        internal static uint PROD_ID = 0x03;
        internal static uint SQLT_NMP = 0x54;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// Type tags that tell the tracer how to record each traced value: as a boolean, a string
        /// or a signed integer.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 0x22;
        internal static uint PD_TYPE_STRING = 0x06;
        internal static uint PD_TYPE_SINT = 0x0D;

        /// <summary>
        /// Each trace helper packs its function number with NMP_FNC_ID before calling IfxTrace, so
        /// the callers pass only small numbers such as 732.
        /// </summary>
        internal static void pdFncEntry(uint fnc)
        {
          IfxTrace.PDEntry(NMP_FNC_ID(fnc));
        }
        internal static void pdFncEntry1(uint fnc,
                        uint t1, int s1, object oData1)
        {
          IfxTrace.PDEntry1(NMP_FNC_ID(fnc),
                           t1, s1, oData1);
        }
        internal static void pdFncEntry3(uint fnc,
                        uint t1, int s1, object oData1,
                        uint t2, int s2, object oData2,
                        uint t3, int s3, object oData3)
        {
          IfxTrace.PDEntry3(NMP_FNC_ID(fnc),
                           t1, s1, oData1,
                           t2, s2, oData2,
                           t3, s3, oData3);
        }              
        internal static void pdFncExit(uint fnc)
        {
            // The exit helpers pass a token of 0, and pdFncExit also reports a return code of 0.
            UInt64 Token = 0;
            IfxTrace.PDExit(NMP_FNC_ID(fnc), 0x00000000, Token);
        }
        internal static void pdFncExitRC(uint fnc, int rc)
        {
            UInt64 Token = 0;
            IfxTrace.PDExit(NMP_FNC_ID(fnc), rc, Token);

        }
        internal static void pdFncExit1(uint fnc, int rc,
                       uint t1, int s1, object d1)
        {
            UInt64 Token = 0;
            IfxTrace.PDExit1(NMP_FNC_ID(fnc), rc, Token,
                             t1, s1, d1);
        }
        /// <summary>
        /// The probe number separates several data points inside one function. FetchScroll uses 10
        /// for an exception message and 40 for its exit flags.
        /// </summary>
        internal static void pdFncData1(uint fnc, uint probe,
                       uint t1, int s1, object d1)
        {
          IfxTrace.PDData1(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1);
        }              
        internal static void pdFncData3(uint fnc, uint probe,
                       uint t1, int s1, object d1,
                       uint t2, int s2, object d2,
                       uint t3, int s3, object d3)
        {
          IfxTrace.PDData3(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3);
        }              
    }
}
