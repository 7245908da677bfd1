using System;
using System.Data;
using System.Data.Common;
using IBM.Data.DB2;
using System.Text;

namespace IBM.Data.DB2
{
    /******************************************************************
     Class: public sealed DB2BulkCopy
    *******************************************************************/
    public sealed partial class DB2BulkCopy : System.MarshalByRefObject, System.IDisposable
    {
        // Member variables
        const int CHAR_SCRATCHBUFFER_SIZE = 4 * 1024;
        /// <summary>
        /// Chunk sizes for CopyDataByChunks: strings are read 4096 characters at a time, which is
        /// 8192 bytes per SQLPutData call as UTF-16, and binary data 8192 bytes at a time; the same
        /// sizes set the length of the lazily allocated scratch buffers.
        /// </summary>
        const int BYTE_SCRATCHBUFFER_SIZE = 8 * 1024;
        const int CHECK_ERROR_INTERVAL = 16000;
        /// <summary>
        /// Period in milliseconds between repeat firings of the abort timer after the first
        /// BulkCopyTimeout expiry, so Cancel is called again every 30 seconds while the timer
        /// lives.
        /// </summary>
        const int ABORT_RETRY_INTERVAL = 30000;

        /// <summary>
        /// Name-to-ordinal lookup over the current source's columns, rebuilt by each WriteToServer
        /// overload; BuildInternalColumnMapping resolves mapping names and ordinals against it and
        /// uses its Length as the source column count for automatic mapping.
        /// </summary>
        FieldNameLookup m_srcFieldNameLookup;
        /// <summary>
        /// Selects the branch that ReadSource, GetParameters and CopyDataByChunks take; set by
        /// whichever WriteToServer overload was called.
        /// </summary>
        BulkCopySourceType m_sourceType;
        /// <summary>
        /// Row state a row must have to be copied in DataTableState mode; only read when
        /// WriteToServer(DataTable, DataRowState) set that mode.
        /// </summary>
        private DataRowState m_srcStateCheck;

        /// <summary>
        /// Set to BulkCopyTimeout by Cancel when the abort timer fires.
        /// </summary>
        private DB2BulkCopyAbortTypes m_causeOfAbort = DB2BulkCopyAbortTypes.NoAbort;
        DB2BulkCopyColumnMappingCollection m_columnMappings = null;
        /// <summary>
        /// Native statement handle passed to SQLParamData and SQLPutData; CopyDataByChunks expects
        /// a statement on it that has returned SQL_NEED_DATA.
        /// </summary>
        IntPtr m_hStmt = IntPtr.Zero;
        DB2Command m_command = null;
        /// <summary>
        /// True only when a constructor taking a connection string opened the connection; Dispose
        /// closes the connection only in that case and leaves a caller-supplied connection open.
        /// </summary>
        bool m_bMyConnection = false;
        DB2Connection m_connection = null;
        DB2Transaction m_transaction = null;
        /// <summary>
        /// Bit flags; BuildInternalColumnMapping tests the KeepIdentity bit to decide whether
        /// identity destination columns receive source values.
        /// </summary>
        DB2BulkCopyOptions m_copyOptions = DB2BulkCopyOptions.Default;
        /// <summary>
        /// Seconds before the abort timer cancels the copy; 0, the default, means SetAbortTimer
        /// creates no timer.
        /// </summary>
        int m_bulkCopyTimeout = 0;
        /// <summary>
        /// Row interval for DB2RowsCopied notification; 0 is the default and the setter rejects
        /// negatives.
        /// </summary>
        int m_notifyAfter = 0;
        string m_destinationTableName = null;
        /// <summary>
        /// Cleared at the start of every WriteToServer call, before argument checks, so it holds
        /// only errors from the latest call.
        /// </summary>
        DB2ErrorCollection m_errors = new DB2ErrorCollection();
        /// <summary>
        /// Set together with m_causeOfAbort by Cancel once the command has been cancelled.
        /// </summary>
        bool m_bAborting = false;
        private event DB2RowsCopiedEventHandler m_rowsCopiedEventHandler = null;

        /// <summary>
        /// Scratch buffers allocated on first need and reused for every later row and column;
        /// CopyDataByChunks pins them while SQLPutData reads them.
        /// </summary>
        char[] m_charScratchBuffer = null;
        byte[] m_byteScratchBuffer = null;

        /// <summary>
        /// Created by the first SetAbortTimer call with a nonzero timeout and rescheduled by later
        /// calls; its callback delegate is kept in m_timerDelegate.
        /// </summary>
        System.Threading.Timer m_abortTimer = null;
        System.Threading.TimerCallback m_timerDelegate = null;

        DB2CommandBuilder m_commandBuilder = new DB2CommandBuilder();
        DB2DataAdapter m_dataAdapter = new DB2DataAdapter();

        /// <summary>
        /// Current source when m_sourceType is DataReader; ReadSource advances it with Read and
        /// GetParameters and CopyDataByChunks read its current row.
        /// </summary>
        IDataReader m_srcDataReader = null;
        bool m_isDB2DataReader = false;
        // For datarow array
        DataRow[] m_srcDataRow = null;

        // For datatable
        DataTable m_srcDataTable = null;
        /// <summary>
        /// Detached row made by WriteToServer(DataTable, DataRowState) when filtering on Deleted;
        /// ReadSource copies each deleted row's original values into it, so its contents are
        /// overwritten on every read.
        /// </summary>
        DataRow m_dupDeletedDataRow = null;

        // common
        int m_srcDataRowSize = 0;
        /// <summary>
        /// Row whose values GetParameters and CopyDataByChunks read in the DataRow, DataTable and
        /// DataTableState modes; ReadSource sets it, and resets it to null at the end of a DataRow
        /// or DataTable source.
        /// </summary>
        DataRow m_curDataRow = null;
        /// <summary>
        /// Index of the next row ReadSource looks at; it runs from 0 up to m_srcDataRowSize, which
        /// is captured once per WriteToServer call, so rows appended to the table during the copy
        /// are not read.
        /// </summary>
        int m_srcDataRowNextPos = 0;

        /// <summary>
        /// Set by Dispose; every property, event accessor, WriteToServer overload and Cancel checks
        /// it.
        /// </summary>
        bool m_bIsClosed = false;

        //////////////////////////////////////////////////////////////////
        public DB2BulkCopy(string connString)
        {
            // Opens a new connection at once, so a bad connection string or unreachable server
            // surfaces here as an exception; the connection is owned by this object and closed by
            // Dispose.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            // The password is removed from the connection string before it is traced.
            if (traceOn) DB2Trace.PDEntry1(446890661u, 5u, 0,
                DB2Connection.RemoveConnectionStringPassword(connString, false));

            if (connString == null)
                throw ADP.ArgumentNull("connString");

            m_connection = new DB2Connection(connString);
            // try to open a connection
            m_connection.Open();
            m_bMyConnection = true;

            if (traceOn) DB2Trace.PDExit(446890661u, 0, mTimeStamp);
        }

        //////////////////////////////////////////////////////////////////
        public DB2BulkCopy(DB2Connection connection)
        {
            // Uses the caller's connection as given without opening it; WriteToServer throws if it
            // is not open when called, and Dispose leaves it open.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890658u);

            if (connection == null)
                throw ADP.ArgumentNull("connection");

            m_connection = connection;

            if (traceOn) DB2Trace.PDExit1(446890658u, 0, mTimeStamp,
                5u, 0, DB2Connection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
        }

        //////////////////////////////////////////////////////////////////
        public DB2BulkCopy(string connString, DB2BulkCopyOptions options)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890662u);

            if (connString == null)
                throw ADP.ArgumentNull("connString");

            if (traceOn) DB2Trace.PDData2(446890662u, 10u,
                5u, 0, DB2Connection.RemoveConnectionStringPassword(connString, false),
                5u, 0, options.ToString());

            m_connection = new DB2Connection(connString);
            // try to open a connection
            m_connection.Open();
            m_bMyConnection = true;
            // Options are stored only after Open succeeds; if Open throws, the constructor fails
            // and no object is made.
            m_copyOptions = options;

            if (traceOn) DB2Trace.PDExit(446890662u, 0, mTimeStamp);
        }

        //////////////////////////////////////////////////////////////////
        public DB2BulkCopy(DB2Connection connection, DB2BulkCopyOptions options)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890659u);

            if (connection == null)
                throw ADP.ArgumentNull("connection");
            m_connection = connection;
            // Options are stored without checks; BuildInternalColumnMapping reads the KeepIdentity
            // bit from them.
            m_copyOptions = options;

            if (traceOn) DB2Trace.PDData2(446890659u, 10u,
                5u, 0, DB2Connection.RemoveConnectionStringPassword(m_connection.ConnectionString, false),
                5u, 0, options.ToString());

            if (traceOn) DB2Trace.PDExit(446890659u, 0, mTimeStamp);
        }

        /* Method: Dispose
         ***********************************************************
         Synopsis:	Release the resources held by this object 
        ***********************************************************/
        public void Dispose()
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890660u);

            // Marked closed first, so later property access, event subscription and WriteToServer
            // calls throw InvalidOperation.
            m_bIsClosed = true;

            // Free up the handles if any
            if (null != m_command)
                m_command = null;

            // Clean up commandbuilder
            if (null != m_commandBuilder)
                m_commandBuilder = null;

            // Clean up dataadapter
            if (null != m_dataAdapter)
                m_dataAdapter = null;

            // Close the connection if we opened it
            if ((m_bMyConnection) && (null != m_connection))
            {
                // Close is called only if the owned connection is still open, and the reference is
                // dropped either way, so a second Dispose finds it null and skips this block.
                if (m_connection.State == ConnectionState.Open)
                    m_connection.Close();
                m_connection = null;
            }

            if (traceOn) DB2Trace.PDExit(446890660u, 0, mTimeStamp);
        }

        /* Method: DestinationTableName
        ***********************************************************
        Synopsis:	To set/get destination table
        ***********************************************************/
        public string DestinationTableName
        {
            get
            {
                // All property getters and setters follow the same rule: after Dispose they throw
                // InvalidOperation.
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                return m_destinationTableName;
            }
            set
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry1(446890665u, 5u, 0, value);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                m_destinationTableName = value;

                if (traceOn) DB2Trace.PDExit(446890665u, 0, mTimeStamp);
            }
        }

        /* Method: BulkCopyTimeout
        ***********************************************************
        Synopsis:	To set/get bulkcopy timeout
        ***********************************************************/
        public int BulkCopyTimeout
        {
            get
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                return m_bulkCopyTimeout;
            }
            set
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890653u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // Negative timeouts are rejected; the value is in seconds and SetAbortTimer
                // multiplies it by 1000, so 30 gives a first abort after 30000 ms.
                if (0 > value)
                    throw ADP.ArgumentOutOfRange("BulkCopyTimeout");
                m_bulkCopyTimeout = value;

                if (traceOn) DB2Trace.PDExit1(446890653u, 0, mTimeStamp,
                    11u, 0, (object)value);
            }
        }

        /* Method: ColumnMappings
        ***********************************************************
        Synopsis:	To set/get Column mapping of dest columns to src columns
        ***********************************************************/
        public DB2BulkCopyColumnMappingCollection ColumnMappings
        {
            get
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // Created on first read, so callers can add mappings without assigning a
                // collection; an empty collection means automatic positional mapping.
                if (null == m_columnMappings)
                    m_columnMappings = new DB2BulkCopyColumnMappingCollection();
                return m_columnMappings;
            }
            set
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890656u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // Null is accepted and, like an empty collection, makes BuildInternalColumnMapping
                // map columns by position.
                m_columnMappings = value;

                if (traceOn) DB2Trace.PDExit1(446890656u, 0, mTimeStamp,
                    11u, 0, (object)((null == value) ? 0 : value.Count));
            }
        }

        /* Method: NotifyAfter
        ***********************************************************
        Synopsis:	To set/get notification for row copy
        ***********************************************************/
        public int NotifyAfter
        {
            get
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                return m_notifyAfter;
            }
            set
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890668u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // Negative counts are rejected; zero is the default.
                if (0 > value)
                    throw ADP.ArgumentOutOfRange("NotifyAfter");
                m_notifyAfter = value;

                if (traceOn) DB2Trace.PDExit1(446890668u, 0, mTimeStamp,
                    11u, 0, (object)value);
            }
        }

        /* Method: DB2RowsCopied
        ***********************************************************
        Synopsis:	  To add/remove handlers for row copy notification
        ***********************************************************/
        public event DB2RowsCopiedEventHandler DB2RowsCopied
        {
            add
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890663u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // Handlers are combined into the private multicast event that OnRowsCopied
                // invokes.
                m_rowsCopiedEventHandler += value;

                if (traceOn) DB2Trace.PDExit(446890663u, 0, mTimeStamp);
            }

            remove
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890664u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                m_rowsCopiedEventHandler -= value;

                if (traceOn) DB2Trace.PDExit(446890664u, 0, mTimeStamp);
            }
        }

        /* Method: Errors
        ***********************************************************
        Synopsis:	  To get the errors of the bulk copy
        ***********************************************************/
        public DB2ErrorCollection Errors
        {
            get
            {
                bool traceOn = DB2Trace.IsTraceOn();
                ulong mTimeStamp = 0;
                if (traceOn) DB2Trace.PDEntry(446890666u);

                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                if (traceOn) DB2Trace.PDExit1(446890666u, 0, mTimeStamp,
                    11u, 0, (object)((null == m_errors) ? 0 : m_errors.Count));
                // Returns the live collection, which the next WriteToServer call clears.
                return m_errors;
            }
        }

        /* Method: OnRowsCopied
        ***********************************************************
        Synopsis:         handle the event when number of rows copied
        ***********************************************************/
        private void OnRowsCopied(DB2RowsCopiedEventArgs args)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry2(446890669u, 11u, 10, (object)args.RowsCopied,
                32u, 20, (object)args.Abort);

            try
            {
                // The null check skips the call when no handler is subscribed.
                if (null != m_rowsCopiedEventHandler)
                {
                    try
                    {
                        // All handlers receive the same args object, so a handler that sets Abort
                        // is visible to the caller after OnRowsCopied returns; the exit trace
                        // records that value.
                        m_rowsCopiedEventHandler(this, args);
                    }
                    catch (System.Exception e)
                    {
                        // An exception from a handler is traced and swallowed, so a throwing
                        // subscriber neither stops the remaining flow here nor reaches the caller.
                        ADP.TraceException(e);
                    }
                }
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit1(446890669u, 0, mTimeStamp,
                32u, 0, (object)args.Abort);
            }
        }


        //------------------------------------------------------
        // Database Bulk Copy Implementation
        // write from an array of DataRows 
        public void WriteToServer(DataRow[] dataRow)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890674u);

            try
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                // The connection must already be open; for a caller-supplied connection opening it
                // is the caller's job.
                if (m_connection.State != ConnectionState.Open)
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);

                // Errors are cleared before argument checks, so a call that throws for a null
                // argument still empties Errors.
                m_errors.Clear();
                // validate the input args
                if (null == dataRow)
                    throw ADP.ArgumentNull("dataRow");

                // The permission demand comes after argument checks and before any source state is
                // changed.
                DB2Connection.DB2Permission.Demand();

                // The row count and array are captured now; ReadSource walks them by index in
                // DataRow mode.
                m_srcDataRowSize = dataRow.Length;
                if (traceOn) DB2Trace.PDData1(446890674u, 10u,
                    11u, 0, (object)m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataRow;
                m_srcDataRow = dataRow;
                m_srcDataRowNextPos = 0;
                // Reset so a lookup left from an earlier call cannot remain after the empty-array
                // return below.
                m_srcFieldNameLookup = null;

                if (0 == m_srcDataRowSize)
                    return;

                // Detached rows have no table columns to use, so the lookup is built from the
                // first row itself. An empty array has returned above, as there is nothing to
                // copy.
                if (m_srcDataRow[0].RowState != DataRowState.Detached)
                {
                    // Rows attached to a table take their column names from it; when Table is null
                    // the lookup is built from the row itself below.
                    DataTable table = m_srcDataRow[0].Table;
                    if (null != table)
                        m_srcFieldNameLookup = new FieldNameLookup(table.Columns, -1);
                }
                if (null == m_srcFieldNameLookup)
                    m_srcFieldNameLookup = new FieldNameLookup(m_srcDataRow[0], -1);

                // Hands off to the parameterless WriteToServer with the source state set above.
                WriteToServer();
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446890674u, 0, mTimeStamp);
            }
        }

        // write from a datatable 
        public void WriteToServer(DataTable dataTable)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890675u);

            try
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                if (m_connection.State != ConnectionState.Open)
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);

                m_errors.Clear();
                // validate the input args
                if (null == dataTable)
                    throw ADP.ArgumentNull("dataTable");

                DB2Connection.DB2Permission.Demand();

                // Every row is included regardless of row state; ReadSource returns Rows[0]
                // through Rows[Count-1] in order.
                m_srcDataRowSize = dataTable.Rows.Count;
                if (traceOn) DB2Trace.PDData1(446890675u, 10u,
                    11u, 0, (object)m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataTable;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                WriteToServer();
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446890675u, 0, mTimeStamp);
            }
        }

        // write from a datatable with row state checking 
        public void WriteToServer(DataTable dataTable, DataRowState rowState)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry1(446890676u, 5u, 0, rowState.ToString());

            try
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                if (m_connection.State != ConnectionState.Open)
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);

                m_errors.Clear();
                // validate the input args
                if (null == dataTable)
                    throw ADP.ArgumentNull("dataTable");

                DB2Connection.DB2Permission.Demand();

                // Count covers all rows; ReadSource skips rows whose state differs, so a 10-row
                // table with 3 Added rows and rowState Added yields 3 copied rows.
                m_srcDataRowSize = dataTable.Rows.Count;
                if (traceOn) DB2Trace.PDData1(446890676u, 10u,
                    11u, 0, (object)m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataTableState;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcStateCheck = rowState;

                // A deleted row's current values cannot be read, so a detached row of the same
                // schema is made here to hold each deleted row's original values during
                // ReadSource.
                if (m_srcStateCheck == DataRowState.Deleted)
                    m_dupDeletedDataRow = dataTable.NewRow();

                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                WriteToServer();
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446890676u, 0, mTimeStamp);
            }
        }

        // write from a datareader
        public void WriteToServer(IDataReader dataReader)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446890673u);

            try
            {
                if (m_bIsClosed)
                    throw ADP.InvalidOperation();

                if (m_connection.State != ConnectionState.Open)
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);

                m_errors.Clear();
                // validate the input args
                if (null == dataReader)
                    throw ADP.ArgumentNull("dataReader");
                // A closed reader is rejected up front rather than at the first Read.
                if (dataReader.IsClosed)
                    throw ADP.DataReaderClosed("WriteToServer");
                // This flag is set on every call, so GetParameters only casts to DB2DataReader
                // when the current reader is one.
                m_isDB2DataReader = dataReader is DB2DataReader;
                if (m_isDB2DataReader)
                {
                    // A DB2DataReader that uses this copy's own connection is rejected with an
                    // exclusive-use error.
                    if (m_connection.IsSameConnection(((DB2DataReader)dataReader).Connection))
                        throw ADP.DB2_ExclusiveUseOfConnection("DB2BulkCopy");
                }

                DB2Connection.DB2Permission.Demand();

                m_sourceType = BulkCopySourceType.DataReader;
                m_srcDataReader = dataReader;

                // The lookup is built from the reader's field names; no row count is captured, as
                // ReadSource just calls Read until it returns false.
                m_srcFieldNameLookup = new FieldNameLookup(dataReader, -1);
                WriteToServer();
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446890673u, 0, mTimeStamp);
            }
        }

        // close the bulk copy and the connection if we opened it
        public void Close()
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry1(446890655u, 5u, 0,
                m_connection.State.ToString());

            // Close does the same as Dispose apart from tracing, so calling either one is enough.
            this.Dispose();

            if (traceOn) DB2Trace.PDExit(446890655u, 0, mTimeStamp);
        }

        // read source until there is 
        internal bool ReadSource()
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446825134u);

            bool srcHasMoreData;
            try
            {
                // Returns true when m_curDataRow or the reader now holds a row to copy, and false
                // once the source is exhausted; each call advances by at most one matching row.
                switch (m_sourceType)
                {
                    case BulkCopySourceType.DataReader:
                        // direclty read data
                        srcHasMoreData = m_srcDataReader.Read();
                        break;

                    case BulkCopySourceType.DataRow:
                        // With 3 rows, successive calls return rows 0, 1 and 2 and then false,
                        // leaving m_srcDataRowNextPos at 3; further calls keep returning false.
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataRow[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            srcHasMoreData = true;
                        }
                        else
                        {
                            // Cleared so a finished source leaves no stale row for GetParameters.
                            m_curDataRow = null;
                            srcHasMoreData = false;
                        }
                        break;

                    case BulkCopySourceType.DataTable:
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            srcHasMoreData = true;
                        }
                        else
                        {
                            m_curDataRow = null;
                            srcHasMoreData = false;
                        }
                        break;

                    case BulkCopySourceType.DataTableState:
                        // Starts false so running past the last row without a state match ends the
                        // source.
                        srcHasMoreData = false;
                        // Scans forward past non-matching rows; the position is advanced before
                        // the state test, so the next call resumes after the row returned.
                        while ((m_srcDataRowNextPos < m_srcDataRowSize))
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            if (m_curDataRow.RowState == m_srcStateCheck)
                            {
                                // if it's deleted, copy its original values into a duplicate row
                                if (m_srcStateCheck == DataRowState.Deleted)
                                {
                                    try
                                    {
                                        // RejectChanges brings the deleted row back with its
                                        // original values so ItemArray can be read.
                                        m_curDataRow.RejectChanges();
                                        // The values are copied into the single shared duplicate
                                        // row, so they stay valid only until the next deleted row
                                        // is read.
                                        m_dupDeletedDataRow.ItemArray = m_curDataRow.ItemArray;
                                    }
                                    catch (Exception e)
                                    {
                                        ADP.TraceException(e);
                                        throw e;
                                    }
                                    finally
                                    {
                                        // Delete runs in finally so the source row is marked
                                        // deleted again even if reading its values threw, leaving
                                        // its state as the caller gave it.
                                        m_curDataRow.Delete();
                                    }
                                    // Callers then read the duplicate instead of the deleted
                                    // source row.
                                    m_curDataRow = m_dupDeletedDataRow;
                                }
                                srcHasMoreData = true;
                                break;
                            }
                        }
                        break;

                    default:
                        // An unrecognised source type reads as an empty source.
                        srcHasMoreData = false;
                        break;
                }
            }
            catch (Exception e)
            {
                if (traceOn) DB2Trace.PDData1(446825134u, 100u, 5u, 0, "PROBE ONLY");
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446825134u, 0, mTimeStamp);
            }
            return srcHasMoreData;
        }

        // Cancel the bulk copy operation
        internal void Cancel()
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446825118u);

            // Does nothing after Dispose or before a command exists; otherwise cancels the running
            // command and records the timeout as the cause.
            if (!m_bIsClosed && null != m_command)
            {
                m_command.Cancel();
                m_bAborting = true;
                m_causeOfAbort = DB2BulkCopyAbortTypes.BulkCopyTimeout;
            }

            if (traceOn) DB2Trace.PDExit(446825118u, 0, mTimeStamp);
        }

        // AbortBulkCopy
        internal static void AbortBulkCopy(Object state)
        {
            // Static so it matches TimerCallback; the timer passes the DB2BulkCopy instance as
            // state, and the callback runs on a thread-pool thread rather than the thread doing
            // the copy.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446825115u);

            ((DB2BulkCopy)state).Cancel();

            if (traceOn) DB2Trace.PDExit(446825115u, 0, mTimeStamp);
        }

        /// <summary>
        /// SetAbortTimer: starts or resets the timer that cancels the copy on timeout.
        /// </summary>
        internal void SetAbortTimer()
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry1(446825135u, 11u, 10, (object)m_bulkCopyTimeout);

            try
            {
                // A timeout of 0 creates or reschedules nothing, so an existing timer keeps its
                // earlier schedule.
                if (0 != m_bulkCopyTimeout)
                    if (null == m_abortTimer)
                    {
                        m_timerDelegate = new System.Threading.TimerCallback(AbortBulkCopy);
                        // The timer first fires after m_bulkCopyTimeout seconds and then every
                        // ABORT_RETRY_INTERVAL ms: with a timeout of 60, Cancel runs at 60000 ms,
                        // 90000 ms, 120000 ms and so on, and Change reschedules the same way.
                        m_abortTimer = new System.Threading.Timer(
                            m_timerDelegate,
                            this,
                            m_bulkCopyTimeout * 1000,
                            ABORT_RETRY_INTERVAL);
                    }
                    else
                        // Update with the value of the BulkCopyTimeout property
                        m_abortTimer.Change(m_bulkCopyTimeout * 1000, ABORT_RETRY_INTERVAL);
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446825135u, 0, mTimeStamp);
            }
        }

        /// <summary>
        /// CompressInternalColumnMapping: Removes all entries where value 
        /// in internalColumnMap array is -1. Returns a int array of only 
        /// Proper column mappings, compressed to fit in a int array of exact 
        /// length. 
        /// </summary>
        internal int[] CompressInternalColumnMapping(
            int[] listOfSrcOrdinalsToCopy,
            int newSize)
        {
            // newSize must equal the number of entries other than -1, as
            // BuildInternalColumnMapping reports in numColsToCopy; with [0,-1,2,-1] and newSize 2
            // the result is [0,2]. A newSize of 0 returns null rather than an empty array.
            int currpos = 0;
            int[] compressed = null;

            if (newSize != 0)
            {
                compressed = new int[newSize];
                // Order is kept, so result index i is the i-th destination column that has a
                // source, which pairs with parameter index i in GetParameters.
                foreach (int item in listOfSrcOrdinalsToCopy)
                    if (item != -1)
                    {
                        compressed[currpos] = item;
                        currpos++;
                    }
            }

            return compressed;
        }

        /// <summary>
        /// BuildInternalColumnMapping: Returns an array (internal column map) that 
        /// is the same size as the number of rows we're inserting into it. Internal 
        /// Column Map contains the mapping of the destination column to its respective 
        /// source column in order for the insert to work.  Note that the map IS NOT a 
        /// 1 to 1 mapping of source column to the destination column, it is a mapping of 
        /// destination column to the source column.
        /// </summary>
        internal bool BuildInternalColumnMapping(
            out int[] listOfSrcOrdinalsToCopy,
            out int numColsToCopy)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446825116u);

            DB2DataReader dr = null;
            numColsToCopy = 0;
            listOfSrcOrdinalsToCopy = null;
            int dstOrdinal, srcOrdinal;
            string srcColName, dstColName;
            int mappingsNum, i, destinationFieldCount;
            MetaData[] rgMetaData;

            try
            {
                // if column mapping is empty, do auto mapping
                if (traceOn) DB2Trace.PDData2(446825116u, 10u,
                    11u, 0, (object)m_srcFieldNameLookup.Length, 5u, 0, m_copyOptions.ToString());

                // An absent or empty mapping collection means automatic mapping, where the count
                // to check is the number of source columns.
                if ((null == m_columnMappings) ||
                    (0 == m_columnMappings.Count))
                    mappingsNum = m_srcFieldNameLookup.Length;
                else
                    mappingsNum = m_columnMappings.Count;

                if (traceOn) DB2Trace.PDData1(446825116u, 20u,
                    11u, 0, (object)mappingsNum);

                // The schema-only reader over m_command gives the destination's column names,
                // count and metadata without reading rows; m_command must be set before this is
                // called.
                dr = m_command.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly);
                dr.QuerySchemaForKeyInfo = false;
                rgMetaData = dr.MetaData;
                destinationFieldCount = dr.FieldCount;
                // More source columns or mappings than destination columns is rejected before any
                // mapping is built; 6 source columns into a 5-column table throws here.
                if (mappingsNum > destinationFieldCount)
                    throw ADP.DB2BulkCopy_NumSrcColumnsGtDest();

                // Without KeepIdentity, identity destination columns are left unmapped and receive
                // no value from the source.
                bool bKeepIdentities = (m_copyOptions & DB2BulkCopyOptions.KeepIdentity) == DB2BulkCopyOptions.KeepIdentity;

                /*
                 * listOfSrcOrdinalsToCopy maps destination column to source column. 
                 * The index of listOfSrcOrdinalsToCopy is the destination index, and each int 
                 * item contains the ordinal of the source column we will use to get it's data 
                 * from in order to insert into the destination column.  
                */
                listOfSrcOrdinalsToCopy = new int[destinationFieldCount];

                // Initialize map so all destination columns map to NO source columns.
                for (i = destinationFieldCount - 1; i >= 0; i--)
                    listOfSrcOrdinalsToCopy[i] = -1;

                // Do we have an automatic column mapping?  This is when mappingsNum == the # of source columns 
                // and there is no explictly specified column mappings.
                if ((null == m_columnMappings) || (0 == m_columnMappings.Count))
                {
                    // Automatic mapping is positional: source column i goes to destination column
                    // i. With 3 source columns into a 5-column table whose column 1 is an identity
                    // and no KeepIdentity, the list becomes [0,-1,2,-1,-1] and numColsToCopy is 2.
                    for (i = 0; i < mappingsNum; i++)
                    {
                        if (!rgMetaData[i].isIdentity || bKeepIdentities)
                        {
                            listOfSrcOrdinalsToCopy[i] = i;
                            numColsToCopy++;
                        }
                        else if (traceOn) DB2Trace.PDData1(446825116u, 30u,
                            11u, 0, (object)i);
                    }
                }
                else
                {
                    // We have named mappings
                    if (traceOn) DB2Trace.PDData1(446825116u, 40u,
                        5u, 0, m_columnMappings.ToString());

                    mappingsNum = m_columnMappings.Count;

                    for (i = 0; i < mappingsNum; i++)
                    {
                        // Each mapping resolves to one source ordinal and one destination ordinal;
                        // mapping a second source to a destination that already has one raises a
                        // conflict naming the source mapped there first.
                        DB2BulkCopyColumnMapping columnMapping = m_columnMappings[i];

                        // check source ordinal /name
                        if (columnMapping.SourceOrdinal != -1)
                        {
                            // When both an ordinal and a name are given they must agree, compared
                            // case-insensitively, or the mapping is rejected as a missing source.
                            srcOrdinal = columnMapping.SourceOrdinal;
                            // A null name for the ordinal is treated as a nonexistent source
                            // column.
                            srcColName = m_srcFieldNameLookup.GetColumnName(srcOrdinal);
                            if (null == srcColName)
                                throw ADP.DB2BulkCopy_SourceNotExist(srcOrdinal.ToString());
                            if ((null != columnMapping.SourceColumn) &&
                                (String.Compare(srcColName, columnMapping.SourceColumn, true) != 0))
                                throw ADP.DB2BulkCopy_SourceNotExist(columnMapping.SourceColumn);
                        }
                        else if (null != columnMapping.SourceColumn)
                        {
                            srcColName = columnMapping.SourceColumn;
                            srcOrdinal = m_srcFieldNameLookup.IndexOf(srcColName);
                            // -1 from IndexOf means no source column has that name.
                            if (-1 == srcOrdinal)
                                throw ADP.DB2BulkCopy_SourceNotExist(srcColName);
                        }
                        else
                            throw ADP.DB2BulkCopy_SourceNotExist("null");

                        // check dest ordinal/name
                        if (columnMapping.DestinationOrdinal != -1)
                        {
                            dstOrdinal = columnMapping.DestinationOrdinal;
                            try
                            {
                                // Any exception from GetName, such as for an out-of-range ordinal,
                                // is turned into a destination-not-exist error.
                                dstColName = dr.GetName(dstOrdinal);
                            }
                            catch
                            {
                                throw ADP.DB2BulkCopy_DestinationNotExist(dstOrdinal.ToString());
                            }

                            if ((null != columnMapping.DestinationColumn) &&
                                (string.Compare(dstColName, columnMapping.DestinationColumn, true) != 0))
                                throw ADP.DB2BulkCopy_DestinationNotExist(
                                    columnMapping.DestinationColumn);
                        }
                        else if (null != columnMapping.DestinationColumn)
                        {
                            dstColName = columnMapping.DestinationColumn;
                            // GetOrdinalNoThrow returns -1 instead of throwing, and that is turned
                            // into a destination-not-exist error.
                            dstOrdinal = dr.GetOrdinalNoThrow(dstColName);
                            if (-1 == dstOrdinal)
                                throw ADP.DB2BulkCopy_DestinationNotExist(dstColName);
                        }
                        else
                            throw ADP.DB2BulkCopy_DestinationNotExist("null");

                        // check if this is a duplicate mapping
                        if (listOfSrcOrdinalsToCopy[dstOrdinal] == -1)
                        {
                            // An identity column without KeepIdentity stays at -1 and is not
                            // counted; because it is still -1, a later mapping to the same column
                            // is not treated as a conflict.
                            if (!rgMetaData[dstOrdinal].isIdentity || bKeepIdentities)
                            {
                                listOfSrcOrdinalsToCopy[dstOrdinal] = srcOrdinal;
                                ++numColsToCopy;
                                if (traceOn) mTimeStamp |= 1;
                            }
                            if (traceOn) DB2Trace.PDData5(446825116u, 60u,
                                11u, 0, (object)srcOrdinal, 11u, 0, (object)dstOrdinal,
                                5u, 0, srcColName, 5u, 0, dstColName,
                                5u, 0, rgMetaData[dstOrdinal].baseColumnName);
                        }
                        else
                            throw ADP.DB2BulkCopy_MappingConflict(
                                m_srcFieldNameLookup[listOfSrcOrdinalsToCopy[dstOrdinal]],
                                srcColName,
                                dstColName);
                    }
                }
                if (traceOn) DB2Trace.PDData1(446825116u, 70u,
                    11u, 0, (object)numColsToCopy);
            }
            finally
            {
                // The schema reader is closed even when a mapping check throws.
                if (null != dr)
                    dr.Close();

                if (traceOn) DB2Trace.PDExit(446825116u, 0, mTimeStamp);
            }
            // Returns true when some destination columns get no source value: 3 of 5 mapped gives
            // true, while mapping every destination column gives false. The out list still has one
            // entry per destination column and is compressed by CompressInternalColumnMapping
            // before GetParameters uses it.
            return (numColsToCopy < destinationFieldCount);
        }

        /// <summary>
        /// GetParameters: fills the parameters with the values of the current source row
        /// and returns their parameter info.
        /// </summary>
        internal DB2ParamInfo[] GetParameters(
            DB2ParameterCollection parameters,
            int[] listOfSrcOrdinalsToCopy,
            int numColsToCopy)
        {
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry(446825131u);

            try
            {
                int i;

                // parameters[i] pairs with listOfSrcOrdinalsToCopy[i], so the list must be in
                // compressed form with the parameters in the same order; numColsToCopy bounds
                // both.
                if (BulkCopySourceType.DataReader == m_sourceType)
                {
                    for (i = 0; i < numColsToCopy; i++)
                    {
                        // Null source values become DBNull.Value so the parameter carries a
                        // database null.
                        if (!m_srcDataReader.IsDBNull(listOfSrcOrdinalsToCopy[i]))
                        {
                            // A DB2DataReader supplies its provider-typed value through
                            // GetDB2Value; other readers supply the plain CLR value from GetValue.
                            if (m_isDB2DataReader)
                                parameters[i].Value = ((DB2DataReader)m_srcDataReader).GetDB2Value(
                                        listOfSrcOrdinalsToCopy[i]);
                            else
                                parameters[i].Value = m_srcDataReader.GetValue(listOfSrcOrdinalsToCopy[i]);
                        }
                        else
                            parameters[i].Value = DBNull.Value;
                    }
                }
                else
                {
                    for (i = 0; i < numColsToCopy; i++)
                    {
                        int srcOrdinal = listOfSrcOrdinalsToCopy[i];
                        // In row modes values come from m_curDataRow as set by the latest
                        // ReadSource, which for deleted rows is the shared duplicate row.
                        if (!m_curDataRow.IsNull(srcOrdinal))
                            parameters[i].Value = m_curDataRow[srcOrdinal];
                        else
                            parameters[i].Value = DBNull.Value;
                    }
                }
            }
            catch (Exception e)
            {
                if (traceOn) DB2Trace.PDData1(446825131u, 100u, 5u, 0, "PROBE ONLY");
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446825131u, 0, mTimeStamp);
            }

            // A null collection yields null; otherwise the collection's parameter info list is
            // returned after every value has been set.
            return (null == parameters) ? null : parameters.GetParamInfoList();
        }

        /// <summary>
        /// CopyDataByChunks: sends the data of the parameters that need data at execution time.
        /// </summary>
        unsafe internal void CopyDataByChunks()
        {
            // Reads from the current source row, either the reader's position or m_curDataRow, so
            // it must follow a ReadSource call that returned true.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) DB2Trace.PDEntry1(446825121u, 11u, 0, (object)(int)m_sourceType);

            DB232.RETCODE retcode;
            int columnIndex, woffset = 0;
            IntPtr token;

            System.Type cType;
            byte[] sData = null;
            object cData = null;
            int objSize = 0;

            try
            {
                /* Go thru the parameters, finding out which ones need any data */
                while (true)
                {
                    // Each SQLParamData call either reports that the statement is done or names
                    // the next parameter that needs data; the loop sends that parameter's data and
                    // then asks again.
                    retcode = (DB232.RETCODE)
                    UnsafeNativeMethods.DB232.SQLParamData(
                        m_hStmt,
                        out token);

                    if (DB232.RETCODE.SQL_NEED_DATA != retcode)
                    {
                        // SQL_SUCCESS (0) and SQL_SUCCESS_WITH_INFO end the loop because no
                        // parameter needs more data; any other code besides SQL_NEED_DATA goes to
                        // HandleError.
                        if ((0 == retcode)
                        || (DB232.RETCODE.SUCCESS_WITH_INFO == retcode))
                            break;
                        else
                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);
                    }

                    // The token is read as a pointer to an int holding the source column index,
                    // which the reader and row branches below use as an ordinal.
                    if (traceOn) DB2Trace.PDData1(446825121u, 10u,
                        11u, 0, (object)token);

                    /* Do we need to pass any data for this column? */
                    columnIndex = *((int*)token);

                    if (traceOn) DB2Trace.PDData1(446825121u, 15u,
                        11u, 0, (object)columnIndex);

                    // Offsets restart at 0 for each parameter.
                    objSize = 0;
                    woffset = 0;
                    if (BulkCopySourceType.DataReader == m_sourceType)
                    {
                        // In reader mode the field's declared type chooses character or binary
                        // streaming; any other type throws InvalidCast.
                        cType = m_srcDataReader.GetFieldType(columnIndex);
                        if (
                                (typeof(String) == cType) ||
                                (typeof(char[]) == cType) ||
                                (typeof(Char) == cType)
                            )
                        {
                            if (null == m_charScratchBuffer)
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            int charsRead;

                            // Chunks continue while a read fills the whole buffer: 10000
                            // characters go as 4096, 4096 and 1808 characters, or 8192, 8192 and
                            // 3616 bytes. A value of exactly 4096 characters takes one extra
                            // GetChars that returns 0 and sends nothing.
                            do
                            {
                                if (traceOn) DB2Trace.PDData1(446825121u, 40u,
                                    11u, 0, (object)woffset);
                                // GetChars reads up to 4096 characters starting at woffset into
                                // the start of the scratch buffer.
                                charsRead = (int)m_srcDataReader.GetChars(columnIndex, woffset,
                                    m_charScratchBuffer, 0, CHAR_SCRATCHBUFFER_SIZE);

                                if (traceOn) DB2Trace.PDData1(446825121u, 45u,
                                    11u, 0, (object)charsRead);

                                if (charsRead != 0)
                                {
                                    fixed (char* pindex = &m_charScratchBuffer[0])
                                    {
                                        // The byte length is twice the character count, as the
                                        // buffer holds UTF-16 chars.
                                        retcode = (DB232.RETCODE)
                                            UnsafeNativeMethods.DB232.SQLPutData(
                                                m_hStmt, (IntPtr)pindex, charsRead * 2);

                                        if (0 != retcode)
                                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);

                                        woffset += charsRead;
                                    }
                                }
                            } while (charsRead == CHAR_SCRATCHBUFFER_SIZE);
                        }
                        else if ((typeof(Byte[]) == cType) || (typeof(Byte) == cType))
                        {
                            if (null == m_byteScratchBuffer)
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];
                            int bytesRead;

                            // Binary data is chunked the same way with 8192-byte reads: 20000
                            // bytes go as 8192, 8192 and 3616.
                            do
                            {
                                if (traceOn) DB2Trace.PDData1(446825121u, 20u,
                                    11u, 0, (object)woffset);
                                bytesRead = (int)m_srcDataReader.GetBytes(columnIndex, woffset,
                                    m_byteScratchBuffer, 0, BYTE_SCRATCHBUFFER_SIZE);

                                if (traceOn) DB2Trace.PDData1(446825121u, 25u,
                                    11u, 0, (object)bytesRead);

                                if (bytesRead != 0)
                                {
                                    fixed (byte* pindex = &m_byteScratchBuffer[0])
                                    {
                                        retcode = (DB232.RETCODE)
                                            UnsafeNativeMethods.DB232.SQLPutData(
                                                m_hStmt, (IntPtr)pindex, bytesRead);

                                        if (0 != retcode)
                                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);

                                        woffset += bytesRead;
                                    }
                                }
                            } while (bytesRead == BYTE_SCRATCHBUFFER_SIZE);
                        }
                        else
                        {
                            if (traceOn) DB2Trace.PDData1(446825121u, 30u,
                                5u, 0, cType.ToString());
                            // Only string, char[], char, byte[] and byte fields can be streamed in
                            // reader mode.
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        // In row modes the runtime type of the stored value, not the column's
                        // declared type, chooses the branch.
                        cType = m_curDataRow[columnIndex].GetType();
                        objSize = 0;

                        // no null-termination for byte vectors
                        if (typeof(byte[])==cType)
                        {
                            sData = (byte[])m_curDataRow[columnIndex];
                            if (null != sData)
                            {
                                objSize = sData.Length;
                                // An empty byte array is swapped for a one-byte array so the [0]
                                // index can be pinned; objSize stays 0, so no bytes are sent.
                                if (0 == objSize)
                                    sData = new byte[1];
                                fixed (byte* pindex = &sData[0])
                                {
                                    retcode = (DB232.RETCODE)
                                        UnsafeNativeMethods.DB232.SQLPutData(
                                            m_hStmt, (IntPtr)pindex, objSize);

                                    if (0 != retcode)
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);
                                }
                            }
                        }
                        else if (typeof(char[]) == cType)
                        {
                            // For char[] and String values the byte length is worked out here and
                            // the characters are sent with SQLPutData; a 10-character string gives
                            // objSize 20.
                            cData = m_curDataRow[columnIndex];
                            if (null != cData)
                            {
                                objSize = ((char[])cData).Length * 2;
                                PutChars((char[])cData, objSize);
                            }
                        }
                        else if (typeof(String) == cType)
                        {
                            cData = (object)m_curDataRow[columnIndex];
                            if (null != cData)
                            {
                                objSize = ((String)cData).Length * 2;
                                // ToCharArray copies the string into an array so PutChars can pin
                                // it.
                                PutChars(((String)cData).ToCharArray(), objSize);
                            }
                        }
                        else if (typeof(Char) == cType)
                        {
                            // A single char is placed in the shared scratch buffer and sent as 2
                            // bytes.
                            if (null == m_charScratchBuffer)
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            cData = m_charScratchBuffer;

                            if (null != m_curDataRow[columnIndex])
                            {
                                m_charScratchBuffer[0] = (Char)m_curDataRow[columnIndex];
                                objSize = 2;
                                PutChars(m_charScratchBuffer, objSize);
                            }
                        }
                        else if (typeof(Byte) == cType)
                        {
                            if (null == m_byteScratchBuffer)
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];

                            if (null != m_curDataRow[columnIndex])
                            {
                                // A single byte is likewise sent from the byte scratch buffer with
                                // a length of 1.
                                m_byteScratchBuffer[0] = (Byte)m_curDataRow[columnIndex];
                                sData = m_byteScratchBuffer;
                                objSize = 1;

                                fixed (byte* pindex = &m_byteScratchBuffer[0])
                                {
                                    retcode = (DB232.RETCODE)
                                        UnsafeNativeMethods.DB232.SQLPutData(
                                            m_hStmt, (IntPtr)pindex, objSize);
                                    if (0 != retcode)
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);
                                }
                            }
                        }
                        else
                        {
                            if (traceOn) DB2Trace.PDData1(446825121u, 30u,
                                5u, 0, cType.ToString());
                            throw ADP.InvalidCast();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (traceOn) DB2Trace.PDData1(446825121u, 100u, 5u, 0, "PROBE ONLY");
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                if (traceOn) DB2Trace.PDExit(446825121u, 0, mTimeStamp);
            }
        }

        /// <summary>
        /// Pins the given chars and sends byteLen bytes of them in one SQLPutData call; callers
        /// pass twice the character count. An empty array is swapped for a one-char buffer because
        /// the first element must exist to be pinned, and with byteLen 0 nothing is sent from it. A
        /// nonzero return code goes to the connection's HandleError.
        /// </summary>
        unsafe private void PutChars(char[] chars, int byteLen)
        {
            char[] buf = (0 == chars.Length) ? new char[1] : chars;
            fixed (char* pindex = &buf[0])
            {
                DB232.RETCODE retcode = (DB232.RETCODE)
                    UnsafeNativeMethods.DB232.SQLPutData(
                        m_hStmt, (IntPtr)pindex, byteLen);
                if (0 != retcode)
                    m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retcode);
            }
        }

        /// <summary>
        /// Flag values for m_causeOfAbort; Cancel sets BulkCopyTimeout, and NoAbort is the field's
        /// initial value.
        /// </summary>
        [Flags]
        internal enum DB2BulkCopyAbortTypes
        {
            /// <summary>
            /// No abort event 
            /// </summary>
            NoAbort = 0,
            /// <summary>
            /// a time out event occurs
            /// </summary>
            BulkCopyTimeout = 0x0001,
            /// <summary>
            /// query time out 
            /// </summary>
            QueryTimeout = 0x0002,
            /// <summary>
            /// user initiated an abort 
            /// </summary>
            UserAbort = 0x0003
        };
    }// DB2BulkCopy class
}// IBM.Data.DB2
