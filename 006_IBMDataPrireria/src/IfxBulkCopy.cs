using System;
using System.Data;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace IBM.Data.Prireria
{
    #region IfxRowsCopiedEventArgs

    /// <summary>
    /// Event data passed to IfxRowsCopied handlers. It carries a fixed row count and an Abort flag
    /// that handlers may set. OnRowsCopied hands the same instance to every subscribed handler and
    /// reads Abort again after they return, so the caller holding the args sees whatever the last
    /// handler left in the flag.
    /// </summary>
    public class IfxRowsCopiedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Set once by the constructor; there is no setter, so the count cannot change after the
        /// args object is built.
        /// </summary>
        private int m_rowsCopied;
        /// <summary>
        /// Starts false and changes only when a handler assigns Abort.
        /// </summary>
        private bool m_Abort = false;

        /// <summary>
        /// Internal, so only this assembly can create the args; user code receives them through the
        /// event and cannot construct its own.
        /// </summary>
        internal IfxRowsCopiedEventArgs(int rowCopied)
        {
            m_rowsCopied = rowCopied;
        }

        public bool Abort
        {
            get
            {
                return m_Abort;
            }
            set
            {
                m_Abort = value;
            }
        }

        public int RowsCopied
        {
            get
            {
                return m_rowsCopied;
            }
        }
    }
    #endregion

    #region IfxBulkCopy

    public sealed partial class IfxBulkCopy : MarshalByRefObject, IDisposable
    {
        #region Bulkload constants

        /// <summary>
        /// Size in chars (4096), as opposed to the byte buffer below, which is counted in bytes.
        /// </summary>
        private const int CHAR_SCRATCHBUFFER_SIZE = 4096;	// Scratchbuffer size
        private const int BYTE_SCRATCHBUFFER_SIZE = 8192;	// Scratchbuffer size
        private const int CHECK_ERROR_INTERVAL = 16000;		// Num of rows between checks for error conditions

        /// <summary>
        /// Used as the period of the abort timer in SetAbortTimer, in milliseconds. After the first
        /// firing at BulkCopyTimeout seconds, Cancel is called again every 30000 ms while the timer
        /// lives.
        /// </summary>
        private const int ABORT_RETRY_INTERVAL = 30000;		// 30 seconds

        #endregion

        #region enumerators

        /// <summary>
        /// Reason stored in m_causeOfAbort. NoAbort (0) is the starting value, and Cancel sets
        /// BulkCopyTimeout whether the call came from the timer or from elsewhere.
        /// </summary>
        [Flags]
        internal enum IfxBulkCopyAbortTypes
        {
            NoAbort = 0,
            BulkCopyTimeout = 1,
            QueryTimeout = 2,
            UserAbort = 3
        }

        #endregion

        #region private fields

        /// <summary>
        /// Maps source column names to ordinals and back. Every WriteToServer overload rebuilds it
        /// from its own source before the copy. BuildInternalColumnMapping reads it through Length,
        /// GetColumnName, IndexOf and its indexer, so it must exist before the mapping is built.
        /// </summary>
        FieldNameLookup m_srcFieldNameLookup;

        // Data source
        private BulkCopySourceType m_sourceType;

        // Internal data path variables
        private DataRowState m_srcStateCheck;

        // event handler
        private event IfxRowsCopiedEventHandler m_rowsCopiedEventHandler
        {
            // Synchronized accessors lock on this instance while changing the handler list. They
            // write the same MyRowsCopiedEventHandler delegate that the public IfxRowsCopied
            // accessors change without a lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                MyRowsCopiedEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                MyRowsCopiedEventHandler -= value;
            }
        }

        // Local store variables
        private IfxBulkCopyAbortTypes m_causeOfAbort = IfxBulkCopyAbortTypes.NoAbort;

        /// <summary>
        /// Null until the ColumnMappings getter creates it or the setter assigns it.
        /// BuildInternalColumnMapping treats null and an empty collection alike, mapping source
        /// column i to destination column i.
        /// </summary>
        private IfxBulkCopyColumnMappingCollection m_columnMappings = null;

        private IntPtr m_hStmt = IntPtr.Zero;

        /// <summary>
        /// BuildInternalColumnMapping runs its schema query through this command, and Cancel calls
        /// Cancel on it. Dispose drops the reference, and Cancel does nothing while it is null.
        /// </summary>
        private IfxCommand m_command = null;

        // Connection
        private bool m_bMyConnection = false;

        private IfxConnection m_connection = null;

        // Transaction
        private IfxTransaction m_transaction = null;

        // Copy Options
        private IfxBulkCopyOptions m_copyOptions = IfxBulkCopyOptions.Default;

        // BulkCopyTimeout property 
        private int m_bulkCopyTimeout = 0;

        // NotifyAfter property
        private int m_notifyAfter = 0;

        // DestinationTableName property
        private string m_destinationTableName = null;

        // Errors properties
        private IfxErrorCollection m_errors = new IfxErrorCollection();

        /// <summary>
        /// Set by Cancel together with m_causeOfAbort.
        /// </summary>
        private bool m_bAborting = false;

        // event handlers
        private IfxRowsCopiedEventHandler MyRowsCopiedEventHandler = null;

        //
        // Scratch buffer for converting source to SQLCHAR when SQL_C_CHAR is the 
        // desired type.
        // 
        private char[] m_charScratchBuffer = null;

        // Scratch buffer for converting source to unmanaged, non SQLCHAR types.
        private byte[] m_byteScratchBuffer = null;

        // abort timer
        private Timer m_abortTimer = null;

        /// <summary>
        /// Created once, on the first SetAbortTimer call that has a nonzero timeout, and kept
        /// alongside the timer that uses it.
        /// </summary>
        private TimerCallback m_timerDelegate = null;

        /// <summary>
        /// Both objects are created with the instance, and Dispose sets both references to null.
        /// </summary>
        private IfxCommandBuilder m_commandBuilder = new IfxCommandBuilder();
        private IfxDataAdapter m_dataAdapter = new IfxDataAdapter();

        // Data source variables

        private IDataReader m_srcDataReader = null;

        /// <summary>
        /// Set when an IfxDataReader is passed to WriteToServer. GetParameters then reads values
        /// through GetIfxValue instead of IDataReader.GetValue.
        /// </summary>
        private bool m_isIfxDataReader = false;

        /// <summary>
        /// m_srcDataRow backs the DataRow source; m_srcDataTable backs both the DataTable and the
        /// DataTableState sources.
        /// </summary>
        private DataRow[] m_srcDataRow = null;
        private DataTable m_srcDataTable = null;

        // Only used with DataTableState to return a duplicate copy
        // of any DataRow that is in the DataRowState.Deleted state.
        // This is necessary since you cannot call RejectChanges on
        // a deleted row to put it back to the DataRowState.Unchanged.
        // Therefore, we need to use this buffer to avoid accidentally
        // modifying the source row.
        private DataRow m_dupDeletedDataRow = null;

        /// <summary>
        /// Row count captured when WriteToServer is called. ReadSource stops at this count, so rows
        /// added to the table during the copy are not read.
        /// </summary>
        private int m_srcDataRowSize = 0;

        /// <summary>
        /// Row that ReadSource last produced for the DataRow, DataTable and DataTableState sources,
        /// and the row that GetParameters reads. It is null once a DataRow or DataTable source is
        /// exhausted, and for deleted rows it points at m_dupDeletedDataRow.
        /// </summary>
        private DataRow m_curDataRow = null;
        /// <summary>
        /// Index of the next row ReadSource will look at. The DataRow and DataTable overloads reset
        /// it to 0; the reader overload leaves it alone because the reader keeps its own position.
        /// </summary>
        private int m_srcDataRowNextPos = 0;

        /// <summary>
        /// Set by Dispose and never cleared in this class, so a disposed instance cannot be reused.
        /// </summary>
        private bool m_bIsClosed = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Opens a new connection from the string and owns it, so Dispose will close it. The
        /// options stay at IfxBulkCopyOptions.Default.
        /// </summary>
        public IfxBulkCopy(string connString)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_1I, TRC_TYPE.Object,
                    0,
                    IfxConnection.RemoveConnectionStringPassword(connString, false));
            }

            if (connString == null)
            {
                throw ADP.ArgumentNull("connString");
            }

            // Open runs before m_bMyConnection is set, so if Open throws, the constructor fails
            // and no instance exists to dispose.
            m_connection = new IfxConnection(connString);
            m_connection.Open();
            m_bMyConnection = true;

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_1I, TRC_TYPE.Ret,
                    tracepoint);
            }
        }

        /// <summary>
        /// Uses the caller's connection as given, without opening it. WriteToServer later rejects
        /// it unless it is Open, and Dispose neither closes it nor drops the reference to it.
        /// </summary>
        public IfxBulkCopy(IfxConnection connection)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_2I);
            }

            if (connection == null)
            {
                throw ADP.ArgumentNull("connection");
            }

            m_connection = connection;

            if (bTraceOn)
            {
                IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_2I, TRC_TYPE.Ret,
                    tracepoint, TRC_TYPE.Object,
                    0,
                    IfxConnection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
            }
        }

        /// <summary>
        /// Same as the string constructor, and also stores the copy options that
        /// BuildInternalColumnMapping checks for KeepIdentity.
        /// </summary>
        public IfxBulkCopy(string connString, IfxBulkCopyOptions options)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_3I);
            }

            if (connString == null)
            {
                throw ADP.ArgumentNull("connString");
            }
            if (bTraceOn)
            {
                IfxTrace.PDData2(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_3I, 10, TRC_TYPE.Object,
                    0,
                    IfxConnection.RemoveConnectionStringPassword(connString, false),
                    TRC_TYPE.Object,
                    0,
                    options.ToString());
            }

            m_connection = new IfxConnection(connString);
            m_connection.Open();
            m_bMyConnection = true;
            m_copyOptions = options;

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_3I, TRC_TYPE.Ret,
                    tracepoint);
            }
        }

        /// <summary>
        /// Borrows the caller's connection, as the single-argument connection constructor does, and
        /// stores the copy options.
        /// </summary>
        public IfxBulkCopy(IfxConnection connection, IfxBulkCopyOptions options)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_4I);
            }

            if (connection == null)
            {
                throw ADP.ArgumentNull("connection");
            }
            m_connection = connection;
            m_copyOptions = options;

            if (bTraceOn)
            {
                IfxTrace.PDData2(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_4I, 10, TRC_TYPE.Object,
                    0,
                    IfxConnection.RemoveConnectionStringPassword(m_connection.ConnectionString, false),
                    TRC_TYPE.Object,
                    0,
                    options.ToString());
            }

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ctor_4I, TRC_TYPE.Ret,
                    tracepoint);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// m_bIsClosed is set first, so every later property access or WriteToServer call throws
        /// InvalidOperation. A second Dispose call is harmless: the null checks skip members
        /// already cleared, and an owned connection is already null.
        /// </summary>
        public void Dispose()
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Dispose);
            }

            m_bIsClosed = true;

            if (m_command != null)
            {
                m_command = null;
            }

            if (m_commandBuilder != null)
            {
                m_commandBuilder = null;
            }

            if (m_dataAdapter != null)
            {
                m_dataAdapter = null;
            }
            // Only an owned connection is closed, and only if it is still Open. The reference is
            // then set to null, so an owned connection cannot be reopened through this instance.
            if (m_bMyConnection && m_connection != null)
            {
                if (m_connection.State == ConnectionState.Open)
                {
                    m_connection.Close();
                }
                m_connection = null;
            }

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Dispose, TRC_TYPE.Ret,
                    tracepoint);
            }
        }
        #endregion

        #region IfXBulkCopy Members

        /// <summary>
        /// No check is made on the value, so null or an empty name is stored as given.
        /// </summary>
        public string DestinationTableName
        {
            get
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                return m_destinationTableName;
            }
            set
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.get_DestinationTableName, TRC_TYPE.Object,
                        0,
                        value);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                m_destinationTableName = value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.get_DestinationTableName, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Counted in seconds; SetAbortTimer multiplies it by 1000 to get milliseconds, and 0 means
        /// no abort timer is armed.
        /// </summary>
        public int BulkCopyTimeout
        {
            get
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                return m_bulkCopyTimeout;
            }
            set
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_BulkCopyTimeout);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                // Zero is allowed and disables the timer, while negative values are rejected
                // before any state changes.
                if (value < 0)
                {
                    throw ADP.ArgumentOutOfRange("BulkCopyTimeout");
                }

                m_bulkCopyTimeout = value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_BulkCopyTimeout, TRC_TYPE.Ret,
                        tracepoint, TRC_TYPE.Value,
                        0,
                        value);
                }
            }
        }

        /// <summary>
        /// The getter creates an empty collection on first use, so callers can add mappings without
        /// assigning one. The setter accepts null, which makes the next get create a fresh empty
        /// collection.
        /// </summary>
        public IfxBulkCopyColumnMappingCollection ColumnMappings
        {
            get
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                if (m_columnMappings == null)
                {
                    m_columnMappings = new IfxBulkCopyColumnMappingCollection();
                }
                return m_columnMappings;
            }
            set
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_ColumnMappings);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                m_columnMappings = value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_ColumnMappings, TRC_TYPE.Ret,
                        tracepoint, TRC_TYPE.Value,
                        0,
                        (value == null ? 0 : value.Count));
                }
            }
        }

        /// <summary>
        /// Stores the row-interval value. Zero is accepted and negative values are rejected.
        /// </summary>
        public int NotifyAfter
        {
            get
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                return m_notifyAfter;
            }
            set
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_NotifyAfter);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                if (value < 0)
                {
                    throw ADP.ArgumentOutOfRange("NotifyAfter");
                }

                m_notifyAfter = value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.set_NotifyAfter, TRC_TYPE.Ret,
                        tracepoint, TRC_TYPE.Value,
                        0,
                        value);
                }
            }
        }

        /// <summary>
        /// Public subscription point. It writes the same delegate field as the private synchronized
        /// event, but without the lock.
        /// </summary>
        public event IfxRowsCopiedEventHandler IfxRowsCopied
        {
            add
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.add_IfxRowsCopied);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                MyRowsCopiedEventHandler += value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.add_IfxRowsCopied, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
            remove
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.remove_IfxRowsCopied);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                MyRowsCopiedEventHandler -= value;

                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.remove_IfxRowsCopied, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Returns the same collection instance on every call. Each WriteToServer overload clears
        /// it at the start, so it only reflects the most recent operation.
        /// </summary>
        public IfxErrorCollection Errors
        {
            get
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong tracepoint = 0;
                if (bTraceOn)
                {
                    IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.get_Errors);
                }

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                if (bTraceOn)
                {
                    IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.get_Errors, TRC_TYPE.Ret,
                        tracepoint, TRC_TYPE.Value,
                        0,
                        (m_errors == null ? 0 : m_errors.Count));
                }

                return m_errors;
            }
        }

        /// <summary>
        /// Calls the subscribed handlers with the given args. An exception from a handler is traced
        /// and swallowed rather than passed to the copy. Because a multicast delegate stops at the
        /// first handler that throws, handlers after the throwing one are skipped for that
        /// notification.
        /// </summary>
        private void OnRowsCopied(IfxRowsCopiedEventArgs args)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry2(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.OnRowsCopied, TRC_TYPE.Value,
                    10,
                    args.RowsCopied,
                    TRC_TYPE.Bool,
                    20,
                    args.Abort);
            }
            try
            {
                // Reading the field once and then invoking it still reads it twice; a handler
                // removed on another thread between the test and the call still sees the old
                // delegate only if the field is unchanged.
                if (null != MyRowsCopiedEventHandler)
                {
                    try
                    {
                        MyRowsCopiedEventHandler(this, args);
                    }
                    catch (Exception ex)
                    {
                        ADP.TraceException(ex);
                    }
                }
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.OnRowsCopied, TRC_TYPE.Ret,
                        tracepoint, TRC_TYPE.Bool,
                        0,
                        args.Abort);
                }
            }
        }

        /// <summary>
        /// Copies the rows of an array that may mix rows from different tables or detached rows.
        /// Column names come from the first row alone, so the other rows are expected to share its
        /// layout.
        /// </summary>
        public void WriteToServer(DataRow[] dataRow)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataRowI);
            }

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                }

                // Errors is cleared after the closed and connection checks but before the argument
                // check, so a null array throws with an empty Errors collection.
                m_errors.Clear();		// Reset from any previos operations

                //
                // Make sure source is valid
                //
                if (dataRow == null)
                {
                    throw ADP.ArgumentNull("dataRow");
                }

                //
                // Demand adequate permissions
                //
                IfxConnection.IfxPermission.Demand();

                // The length is captured once; ReadSource walks indexes 0 to length-1 of this same
                // array.
                m_srcDataRowSize = dataRow.Length;
                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataRowI, 10, TRC_TYPE.Value,
                        0,
                        m_srcDataRowSize);
                }

                m_sourceType = BulkCopySourceType.DataRow;
                m_srcDataRow = dataRow;
                m_srcDataRowNextPos = 0;

                // Change of behavior: If DataRow is Detached, then we
                // use the Columns in the DataRow when doing DataMapping
                m_srcFieldNameLookup = null;

                // An empty array has no rows to copy.
                if (m_srcDataRowSize == 0)
                {
                    return;
                }

                // An attached first row takes its column names from its table. A detached row, or
                // a row whose Table is null, falls through to a lookup built from the row itself.
                // For example, an array of three rows from table T uses T.Columns for all three.
                if (m_srcDataRow[0].RowState != DataRowState.Detached)
                {
                    DataTable dt = m_srcDataRow[0].Table;
                    if (dt != null)
                    {
                        m_srcFieldNameLookup = new FieldNameLookup(dt.Columns, -1);
                    }
                }

                if (m_srcFieldNameLookup == null)
                {
                    m_srcFieldNameLookup = new FieldNameLookup(m_srcDataRow[0], -1);
                }

                //Commit the rows
                WriteToServer();
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataRowI, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Copies every row of the table, whatever its RowState. Unlike the DataRow overload, there
        /// is no early return for zero rows; m_srcDataRowSize is simply 0, so ReadSource returns
        /// false on its first call.
        /// </summary>
        public void WriteToServer(DataTable dataTable)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI);
            }

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                }

                m_errors.Clear();		// Reset from any previos operations

                //
                // Make sure source is valid
                //
                if (dataTable == null)
                {
                    throw ADP.ArgumentNull("dataTable");
                }

                //
                // Demand adequate permissions
                //
                IfxConnection.IfxPermission.Demand();

                m_srcDataRowSize = dataTable.Rows.Count;
                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI, 10, TRC_TYPE.Value,
                        0,
                        m_srcDataRowSize);
                }


                // These fields form the cursor that ReadSource uses for the DataTable case;
                // resetting the position to 0 lets one instance copy several tables one after
                // another.
                m_sourceType = BulkCopySourceType.DataTable;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;

                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                // Commit the rows
                WriteToServer();
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Copies only the rows whose RowState equals rowState. The filtering happens row by row in
        /// ReadSource rather than here, so the captured count is the full table size.
        /// </summary>
        public void WriteToServer(DataTable dataTable, DataRowState rowState)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI2, TRC_TYPE.Object,
                    0,
                    rowState.ToString());
            }

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }


                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                }

                m_errors.Clear();		// Reset from any previos operations

                //
                // Make sure source is valid
                //
                if (dataTable == null)
                {
                    throw ADP.ArgumentNull("dataTable");
                }

                //
                // Demand adequate permissions
                //
                IfxConnection.IfxPermission.Demand();

                m_srcDataRowSize = dataTable.Rows.Count;
                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI2, 10, TRC_TYPE.Value,
                        0,
                        m_srcDataRowSize);
                }

                m_sourceType = BulkCopySourceType.DataTableState;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcStateCheck = rowState;

                // For the Deleted filter, a detached scratch row with the table's schema receives
                // each deleted row's values in ReadSource, so the source row itself ends up
                // deleted again.
                if (m_srcStateCheck == DataRowState.Deleted)
                {
                    m_dupDeletedDataRow = dataTable.NewRow();
                }

                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                // Commit the rows
                WriteToServer();
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataTableI2, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Copies from a reader that must already be open. The reader is consumed forward only
        /// through Read, so it cannot be rewound for a second copy.
        /// </summary>
        public void WriteToServer(IDataReader dataReader)
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataReaderI);
            }

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                }

                m_errors.Clear();		// Reset from any previos operations

                //
                // Make sure source is valid
                //
                if (dataReader == null)
                {
                    throw ADP.ArgumentNull("dataReader");
                }

                // A closed reader is rejected before any copy state is changed.
                if (dataReader.IsClosed)
                {
                    throw ADP.DataReaderClosed("WriteToServer");
                }

                // An Prireria reader on the same connection is rejected, because the bulk copy
                // needs exclusive use of its connection while the reader is still open.
                if (dataReader is IfxDataReader)
                {
                    // This flag is never reset here, so it stays set on this instance after an
                    // Prireria reader has been used once.
                    m_isIfxDataReader = true;
                    if (m_connection.IsSameConnection(
                        ((IfxDataReader)dataReader).Connection))
                    {
                        throw ADP.Ifx_ExclusiveUseOfConnection("IfxBulkCopy");
                    }
                }

                //
                // Demand adequate permissions
                //
                IfxConnection.IfxPermission.Demand();

                // No row position is reset here, because the reader keeps its own position;
                // m_srcDataRowNextPos is only read by the DataTable and DataRow cases.
                m_sourceType = BulkCopySourceType.DataReader;
                m_srcDataReader = dataReader;

                // Built from the reader's fields. Column names and ordinals in the mappings are
                // checked against this lookup.
                m_srcFieldNameLookup = new FieldNameLookup(dataReader, -1);

                // Commit the rows
                WriteToServer();
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.WriteToServer_DataReaderI, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }

        /// <summary>
        /// Same effect as Dispose. The trace entry reads m_connection.State before Dispose runs,
        /// while the reference is still set.
        /// </summary>
        public void Close()
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Close, TRC_TYPE.Object,
                    0,
                    m_connection.State.ToString());
            }

            Dispose();

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Close, TRC_TYPE.Ret,
                    tracepoint);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Advances the current source by one row and returns whether a row is available. For
        /// DataRow and DataTable sources, the row is left in m_curDataRow for GetParameters. For a
        /// reader, the reader itself holds the current row and m_curDataRow is not used.
        /// </summary>
        internal bool ReadSource()
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ReadSource_S);
            }

            try
            {
                switch (m_sourceType)
                {
                    case BulkCopySourceType.DataReader:
                        return m_srcDataReader.Read();
                    case BulkCopySourceType.DataRow:
                        // Walks the array by index. At the end it clears m_curDataRow, so a stale
                        // row cannot be read after false is returned.
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataRow[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            return true;
                        }
                        m_curDataRow = null;
                        return false;
                    case BulkCopySourceType.DataTable:
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            return true;
                        }
                        m_curDataRow = null;
                        return false;
                    // Skips rows whose RowState differs from the requested state. For example,
                    // with rows [Unchanged, Deleted, Added] and the Deleted filter, the first call
                    // skips row 0, returns row 1 and leaves the next position at 2; the second
                    // call checks row 2 and returns false.
                    case BulkCopySourceType.DataTableState:
                        {
                            while (m_srcDataRowNextPos < m_srcDataRowSize)
                            {
                                m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                                m_srcDataRowNextPos++;
                                if (m_curDataRow.RowState == m_srcStateCheck)
                                {
                                    // A deleted row's values cannot be read through the default
                                    // row version. RejectChanges brings the row back with its
                                    // original values, which are copied into the scratch row, and
                                    // the finally block deletes the source row again. The values
                                    // copied are therefore the row's original version.
                                    if (m_srcStateCheck == DataRowState.Deleted)
                                    {
                                        try
                                        {
                                            m_curDataRow.RejectChanges();

                                            // The below is equivalent to 
                                            // memcpy(dupDeletedDataRow, curDataRow, sizeof(DataRow))
                                            m_dupDeletedDataRow.ItemArray = m_curDataRow.ItemArray;
                                        }
                                        catch (Exception e)
                                        {
                                            //After deleting the rows if we try to readd the rows, it will fail
                                            //because the rows are now in detahed state
                                            //We should catch this exception, delete the row again
                                            //and throw the exception to user
                                            ADP.TraceException(e);
                                            throw e;
                                        }
                                        finally
                                        {
                                            // Runs whether or not the copy succeeded, so the
                                            // source row is put back into the Deleted state before
                                            // the method returns or rethrows.
                                            m_curDataRow.Delete();
                                        }
                                        // GetParameters then reads the detached scratch row
                                        // instead of the source row. The scratch row is
                                        // overwritten on the next deleted row, so values must be
                                        // consumed before ReadSource is called again.
                                        m_curDataRow = m_dupDeletedDataRow;
                                    }
                                    return true;
                                }
                            }
                            return false;
                        }
                    // Any other source type yields no rows.
                    default:
                        return false;
                }	// switch m_sourceType
            }
            catch (Exception e)
            {
                // Errors from any source are traced and then rethrown to the caller.
                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ReadSource_S, 100, TRC_TYPE.Object, 0, "PROBE ONLY");
                }
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.ReadSource_S, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }	// ReadSource

        // attempts to cancel the current operation immediatel
        internal void Cancel()
        {
            // Cancels the command in progress. Nothing happens after Dispose or before m_command
            // exists. The cause is recorded as BulkCopyTimeout whether the timer or some other
            // caller made the call.
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Cancel_S);
            }

            if (m_bIsClosed != true && m_command != null)
            {
                m_command.Cancel();
                m_bAborting = true;
                m_causeOfAbort = IfxBulkCopyAbortTypes.BulkCopyTimeout;
            }

            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.Cancel_S, TRC_TYPE.Ret,
                    tracepoint);
            }
        }

        // logic to call cancel on a timer
        internal static void AbortBulkCopy(Object state)
        {
            // Timer callback. The state argument is the IfxBulkCopy that SetAbortTimer passed when
            // it created the timer, so the cast recovers that instance.
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.AbortBulkCopy_S);
            }

            ((IfxBulkCopy)state).Cancel();
            if (bTraceOn)
            {
                IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.AbortBulkCopy_S, TRC_TYPE.Ret,
                    tracepoint);
            }
        }


        /// <summary>
        /// Arms the abort timer when BulkCopyTimeout is nonzero; a zero timeout leaves any existing
        /// timer as it is. The first call creates the timer, and later calls reschedule the same
        /// timer with Change. For example, a timeout of 60 gives a first Cancel after 60000 ms,
        /// then another every 30000 ms.
        /// </summary>
        internal void SetAbortTimer()
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.SetAbortTimer_S, TRC_TYPE.Value,
                    10,
                    m_bulkCopyTimeout);
            }

            try
            {
                if (0 != m_bulkCopyTimeout)
                {
                    if (m_abortTimer == null)
                    {
                        m_timerDelegate = new TimerCallback(AbortBulkCopy);

                        m_abortTimer = new Timer(m_timerDelegate, this,
                            m_bulkCopyTimeout * 1000, ABORT_RETRY_INTERVAL);
                    }
                    else
                    {
                        m_abortTimer.Change(m_bulkCopyTimeout * 1000, ABORT_RETRY_INTERVAL);
                    }
                }
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.SetAbortTimer_S, TRC_TYPE.Ret,
                        tracepoint);
                }
            }
        }


        /// <summary>
        /// Removes the -1 entries from a destination-indexed list and keeps the order of the rest.
        /// For example, [-1, 0, 2] with newSize 2 gives [0, 2]. newSize must equal the number of
        /// entries that are not -1, because a smaller value throws IndexOutOfRangeException. A
        /// newSize of 0 returns null rather than an empty array. The compressed form matches
        /// GetParameters, which reads entry i as the source ordinal for parameter i.
        /// </summary>
        internal int[] CompressInternalColumnMapping(int[] listOfSrcOrdinalsToCopy, int newSize)
        {
            int actualIndex = 0;
            int[] newListOfSrcOrdinals = null;
            if (newSize != 0)
            {
                newListOfSrcOrdinals = new int[newSize];
                foreach (int v in listOfSrcOrdinalsToCopy)
                {
                    if (v != -1)
                    {
                        newListOfSrcOrdinals[actualIndex] = v;
                        actualIndex++;
                    }
                }
            }
            return newListOfSrcOrdinals;
        }

        //
        // Prepare to compile the list of source ordinals to copy.
        internal bool BuildInternalColumnMapping(
            out int[] listOfSrcOrdinalsToCopy, out int numColsToCopy)
        {
            // Builds an array indexed by destination ordinal that holds the source ordinal to
            // copy, or -1 for columns left out, and counts the copied columns. It returns true
            // when fewer columns are copied than the destination has. m_command and
            // m_srcFieldNameLookup must be ready before the call, since the schema query and every
            // lookup depend on them.
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping);
            }

            IfxDataReader schemaReader = null;
            numColsToCopy = 0;
            listOfSrcOrdinalsToCopy = null;
            int numDestCols;
            try
            {
                if (bTraceOn)
                {
                    IfxTrace.PDData2(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 10, TRC_TYPE.Value,
                        0,
                        m_srcFieldNameLookup.Length,
                        TRC_TYPE.Object,
                        0,
                        m_copyOptions.ToString());
                }


                int numSrcColsSpecified;

                // Without mappings, every source column counts; with mappings, only the mapping
                // count matters. For example, three mappings against a ten-column source and a
                // four-column destination pass the check below.
                if (m_columnMappings == null || m_columnMappings.Count == 0)
                {
                    // Not using column mappings
                    numSrcColsSpecified = m_srcFieldNameLookup.Length;
                }
                else
                {
                    numSrcColsSpecified = m_columnMappings.Count;
                }

                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 20, TRC_TYPE.Value,
                        0,
                        numSrcColsSpecified);
                }

                // SchemaOnly with KeyInfo returns column metadata, including the identity flag
                // read below, without fetching any rows.
                schemaReader = m_command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                schemaReader.QuerySchemaForKeyInfo = false;

                //
                // Fetch the metadata for this table
                MetaData[] destMetaData = schemaReader.MetaData;

                numDestCols = schemaReader.FieldCount;

                // For example, a five-column source with no mappings against a four-column
                // destination is rejected here, before any column is examined.
                if (numSrcColsSpecified > numDestCols)
                {
                    throw ADP.IfxBulkCopy_NumSrcColumnsGtDest();
                }

                //
                //  Set the identity flag
                //
                bool copyIdentityColumn = (m_copyOptions & IfxBulkCopyOptions.KeepIdentity) == IfxBulkCopyOptions.KeepIdentity;

                // Which columns to we copy
                listOfSrcOrdinalsToCopy = new int[numDestCols];

                // Mark all cols as not copied
                for (int i = numDestCols - 1; i >= 0; i--)
                {
                    // -1 marks a destination column that receives nothing. The duplicate test
                    // below relies on this marker.
                    listOfSrcOrdinalsToCopy[i] = -1;
                }

                int srcOrdinalCurrentColumn;
                string srcColumnName;

                // Case of using the ordinal position
                if (m_columnMappings == null || m_columnMappings.Count == 0)
                {
                    // Without mapping all of the columns except the
                    // identity column

                    for (int i = 0; i < numSrcColsSpecified; i++)
                    {
                        // Source column i goes to destination column i. If that destination column
                        // is an identity column and KeepIdentity is off, the source column is
                        // dropped rather than shifted. For example, three source columns against
                        // four destination columns whose column 0 is an identity column give [-1,
                        // 1, 2, -1], two columns to copy and a return of true.
                        if (!destMetaData[i].isIdentity || copyIdentityColumn)
                        {
                            listOfSrcOrdinalsToCopy[i] = i;
                            numColsToCopy++;
                        }
                        else
                        {
                            if (bTraceOn)
                            {
                                IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 30, TRC_TYPE.Value,
                                    0,
                                    i);
                            }
                        }
                    }
                }
                else
                {
                    //
                    // Mapping specified, build the mapping list.
                    //

                    // Go through the user specifying src and dest mappings
                    if (bTraceOn)
                    {
                        IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 40, TRC_TYPE.Object,
                            0,
                            m_columnMappings.ToString());
                    }

                    // Same value already set above, read again from the mapping count.
                    numSrcColsSpecified =
                        m_columnMappings.Count;

                    for (int j = 0; j < numSrcColsSpecified; j++)
                    {
                        IfxBulkCopyColumnMapping currMapping =
                            m_columnMappings[j];

                        // Handle the scr mappings

                        if (currMapping.SourceOrdinal != -1)
                        {
                            // User specified the source ordinal
                            srcOrdinalCurrentColumn =
                                currMapping.SourceOrdinal;

                            // The source is found by ordinal, and a null name means the ordinal is
                            // outside the source. When a name is given as well, it must match the
                            // name at that ordinal, ignoring case.
                            srcColumnName = m_srcFieldNameLookup.GetColumnName(srcOrdinalCurrentColumn);
                            if (srcColumnName == null)
                            {
                                throw ADP.IfxBulkCopy_SourceNotExist(srcOrdinalCurrentColumn.ToString());
                            }

                            if (currMapping.SourceColumn != null)
                            {
                                // If the user passed both the name of the
                                // column and the src ordinal then verify that
                                // the names matchup.
                                if (string.Compare(srcColumnName, currMapping.SourceColumn, true) != 0)
                                {
                                    throw ADP.IfxBulkCopy_SourceNotExist(
                                        currMapping.SourceColumn);
                                }
                            }	// if currMapping.SourceColumn != null
                        }	// if currMapping.SourceOrdinal != -1
                        else
                        {
                            if (currMapping.SourceColumn != null)
                            {
                                // User specified source column name:
                                // Lookup ordinal.
                                srcColumnName = currMapping.SourceColumn;
                                // The source is found by name only, and IndexOf returns -1 for a
                                // name the source does not have.
                                srcOrdinalCurrentColumn = m_srcFieldNameLookup.IndexOf(srcColumnName);
                                if (srcOrdinalCurrentColumn == -1)
                                {
                                    throw ADP.IfxBulkCopy_SourceNotExist(srcColumnName);
                                }
                            }
                            else
                            {
                                // A mapping with neither a source ordinal nor a source name is
                                // rejected; the text "null" takes the place of the missing name in
                                // the error.
                                throw ADP.IfxBulkCopy_SourceNotExist("null");
                            }
                        }

                        // Handle the dest mappings
                        int destOrdinalCurrentColumn;
                        string destColumnName;
                        if (currMapping.DestinationOrdinal != -1)
                        {
                            // User specified the ordinal position

                            // Make sure it is in the dest table
                            destOrdinalCurrentColumn =
                                currMapping.DestinationOrdinal;

                            // GetName throws for an ordinal outside the destination. Any exception
                            // it raises is replaced by DestinationNotExist carrying the ordinal.
                            try
                            {
                                destColumnName = schemaReader.GetName(destOrdinalCurrentColumn);
                            }
                            catch
                            {
                                throw ADP.IfxBulkCopy_DestinationNotExist(destOrdinalCurrentColumn.ToString());
                            }

                            // When both an ordinal and a name are given, the name must match the
                            // destination column at that ordinal, ignoring case.
                            if (currMapping.DestinationColumn != null)
                            {
                                // User specified the ordinal position and column
                                // name

                                if (string.Compare(
                                    destColumnName,
                                        currMapping.DestinationColumn, true) != 0)
                                {
                                    throw ADP.IfxBulkCopy_DestinationNotExist(
                                        currMapping.DestinationColumn);
                                }
                            }	// if currMapping.DestinationColumn != null
                        }	// if currMapping.DestinationOrdinal != -1
                        else
                        {
                            if (currMapping.DestinationColumn != null)
                            {
                                // User specified dest column name: Lookup
                                // ordinal.

                                destColumnName = currMapping.DestinationColumn;
                                // The NoThrow lookup returns -1 for an unknown name, so the error
                                // can be raised with the name the user gave.
                                destOrdinalCurrentColumn =
                                    schemaReader.GetOrdinalNoThrow(destColumnName);
                                if (destOrdinalCurrentColumn == -1)
                                {
                                    //not found
                                    throw ADP.IfxBulkCopy_DestinationNotExist(destColumnName);
                                }
                            }	// if currMapping.DestinationColumn != null
                            else
                            {
                                throw ADP.IfxBulkCopy_DestinationNotExist("null");
                            }
                        }

                        // Each destination column can receive only one source. A second mapping to
                        // a filled slot throws MappingConflict naming the earlier source column,
                        // the new one and the destination. An identity slot skipped without
                        // KeepIdentity stays -1, so a second mapping to it is skipped again rather
                        // than reported as a conflict.
                        if (listOfSrcOrdinalsToCopy[
                            destOrdinalCurrentColumn] == -1)
                        {

                            // A mapping to an identity column without KeepIdentity is dropped
                            // without an error and is not counted in numColsToCopy.
                            if (!destMetaData[destOrdinalCurrentColumn].isIdentity || copyIdentityColumn)
                            {
                                listOfSrcOrdinalsToCopy[
                                destOrdinalCurrentColumn] =
                                    srcOrdinalCurrentColumn;
                                numColsToCopy++;

                                if (bTraceOn)
                                {
                                    // Bit 0 of the trace exit value records that at least one
                                    // mapped column was accepted.
                                    tracepoint |= 1UL;
                                }
                            }
                            if (bTraceOn)
                            {
                                IfxTrace.PDData5(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 60, TRC_TYPE.Value,
                                    0,
                                    srcOrdinalCurrentColumn,
                                    TRC_TYPE.Value,
                                    0,
                                    destOrdinalCurrentColumn,
                                    TRC_TYPE.Object,
                                    0,
                                    srcColumnName,
                                    TRC_TYPE.Object,
                                    0,
                                    destColumnName,
                                    TRC_TYPE.Object,
                                    0,
                                    destMetaData[destOrdinalCurrentColumn].baseColumnName);
                            }
                        }
                        else
                        {
                            //
                            // This means that we already have a mapping for
                            // this column.
                            //
                            throw ADP.IfxBulkCopy_MappingConflict(
                                m_srcFieldNameLookup[
                                listOfSrcOrdinalsToCopy[
                                destOrdinalCurrentColumn]],
                                srcColumnName,
                                destColumnName);
                        }	// listOfSrcOrdinalsToCopy[c_q] == -1
                    }	// for int j
                }

                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, 70, TRC_TYPE.Value,
                        0,
                        numColsToCopy);
                }
            }
            finally
            {
                // The schema reader is closed whether mapping succeeds or throws, so it does not
                // stay open on the connection used for the copy.
                if (schemaReader != null)
                {
                    schemaReader.Close();
                }
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.BuildInternalColumnMapping, TRC_TYPE.Ret,
                        tracepoint);
                }
            }

            // For example, two columns copied into a four-column destination return true, which
            // tells the caller that some destination columns get no value.
            return (numColsToCopy < numDestCols);
        }

        // Bind src rows to ifxcommand parameters.

        internal IfxParamInfo[] GetParameters(IfxParameterCollection parameters,
                int[] listOfSrcOrdinalsToCopy, int numColsToCopy)
        {
            // Writes the current row's values into the first numColsToCopy parameters.
            // listOfSrcOrdinalsToCopy must be in the compressed form, where entry i is the source
            // ordinal for parameter i. For DataRow and DataTable sources, ReadSource must have
            // just returned true so that m_curDataRow is set.
            bool bTraceOn = IfxTrace.IsTraceOn();
            ulong tracepoint = 0;
            if (bTraceOn)
            {
                IfxTrace.PDEntry(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.GetParameters);
            }

            try
            {
                if (m_sourceType == BulkCopySourceType.DataReader)
                {
                    for (int i = 0; i < numColsToCopy; i++)
                    {
                        // Null source values become DBNull.Value instead of being read through
                        // GetValue or GetIfxValue.
                        if (!m_srcDataReader.IsDBNull(listOfSrcOrdinalsToCopy[i]))
                        {
                            // An Prireria reader supplies its native Ifx value, so the value does
                            // not go through a general CLR conversion first.
                            if (m_isIfxDataReader)
                            {
                                // The native Ifx value from the reader is passed as is.
                                parameters[i].Value = ((IfxDataReader)m_srcDataReader).GetIfxValue(listOfSrcOrdinalsToCopy[i]);
                            }
                            else
                            {
                                parameters[i].Value = m_srcDataReader.GetValue(listOfSrcOrdinalsToCopy[i]);
                            }
                        }
                        else
                        {
                            parameters[i].Value = DBNull.Value;
                        }
                    }
                }
                else
                {	// DataRow, is using the same bulk load method
                    for (int i = 0; i < numColsToCopy; i++)
                    {
                        // j is the source column ordinal in the current row. For deleted rows this
                        // reads the scratch copy that ReadSource filled.
                        int j = listOfSrcOrdinalsToCopy[i];
                        if (!m_curDataRow.IsNull(j))
                        {
                            parameters[i].Value = m_curDataRow[j];
                        }
                        else
                        {
                            parameters[i].Value = DBNull.Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from reading values or setting parameters are traced and rethrown.
                if (bTraceOn)
                {
                    IfxTrace.PDData1(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.GetParameters, 100, TRC_TYPE.Object, 0, "PROBE ONLY");
                }
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                if (bTraceOn)
                {
                    IfxTrace.PDExit(Trace_PD.Trace_IfxBulkCopy | (int)IfxTrace.IfxBulkCopyPointId.GetParameters, TRC_TYPE.Ret,
                        tracepoint);
                }
            }

            // Returns the collection's parameter info list after the values are set, or null when
            // no collection was given; with columns to copy, a null collection would already have
            // thrown in the loop.
            return parameters != null ?
                parameters.GetParamInfoList() : null;
        }
        #endregion Internal methods
    }	// IfxBulkCopy
    #endregion
}
