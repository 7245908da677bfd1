/*
 * Implements a DB2 data reader over a native CLI statement handle. Rows move from a DB2DataBuffer
 * into a DB2DataWrapperCollection, one wrapper per column, and every typed getter and setter works
 * on those wrappers. Columns are described by output and column-info data descriptors. The
 * constructor latches the statement and loads the descriptors, FirstResult and NextResult step
 * through result sets and reset the buffer, and Read or Fetch position the cursor and set _isRead,
 * which the value accessors check before touching a wrapper. Column metadata and the schema table
 * are built lazily, optionally querying keys and row-version columns through a second statement
 * handle, and Close/Dispose free both handles and hand control back to the command.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Represents a forward-only cursor for reading a DB2 database. The DB2DataReader cannot be instantiated directly. It
    /// must be instantiated by executing a DB2Command. Additionally, only one DB2DataReader for a given
    /// DB2Connection may be open at any given time.
    /// <seealso cref="System.Data.IDataReader"/>
    /// </summary>
    public sealed class DB2DataReader : MarshalByRefObject, IDataReader, IDataRecord, IDB2GetTypedData, IDisposable, IEnumerable
    {        
        /// <summary>
        /// The command that produced the reader. It is assigned through the Command property so the
        /// column wrappers see the same command, and Dispose sets it to null once the command has
        /// been closed or disposed.
        /// </summary>
        private DB2Command command;
        /// <summary>
        /// Behaviour flags tested with IsBehavior. GetBaseTableName and
        /// GetQuotedQualifiedBaseTableName can OR KeyInfo into it later, which changes how
        /// BuildMetaDataInfo behaves from then on.
        /// </summary>
        internal CommandBehavior commandBehavior;
        /// <summary>
        /// Name-to-ordinal lookup built on first use by GetOrdinal or GetOrdinalNoThrow. NextResult
        /// and Dispose set it to null because column names differ between result sets.
        /// </summary>
        private FieldNameLookup  _fieldNameLookup;
        private bool _isClosed;                 // mark 'true' when we have been closed
        /// <summary>
        /// Holds the result of the connection's AddRsRef. When it is true, Close first unregisters
        /// the reader with DelRsRef. CloseSP clears it so that step is skipped.
        /// </summary>
        private bool _bNullConnect;             // MTS variable
        /// <summary>
        /// Every value getter and setter throws DataReaderNoData while this is false, so no column
        /// is read before a successful Read, Fetch or FetchPage.
        /// </summary>
        private bool _isRead;                   // true if last Read has succeeded, used across methods.
        /// <summary>
        /// Read, Fetch and HasRows return false while this is false. FirstResult sets it when the
        /// first result has columns, and NextResult sets it from the field count of the result it
        /// lands on.
        /// </summary>
        private bool _isRowReturningResult;     // true if the last statement executed by the DB2Command returns an output descriptor
        /// <summary>
        /// Set when SQLMoreResults reports NO_DATA and again on disposal. NextResult, Read, Fetch,
        /// HasRows and GetSchemaTable then return early without calling the native layer.
        /// </summary>
        private bool _noMoreResults;
        /// <summary>
        /// Set at the start of Dispose(true). While it is set, NextResult does not pass a failing
        /// return code to HandleError, so draining results during disposal does not throw.
        /// </summary>
        private bool _isDisposing;              // MTS variable
        /// <summary>
        /// Native scratch buffer borrowed from the command wrapper. GetColAttributeStr and the
        /// catalog queries in RetrieveKeyInfo and RetrieveKeyInfoFromStatistics write into fixed
        /// offsets of it, up to offset 536 plus a 4-byte length.
        /// </summary>
        private CNativeBuffer _buffer;
        /// <summary>
        /// Primary CLI statement handle holding the result sets. Dispose and
        /// MaterializeDataAndClose zero it once the cursor is closed.
        /// </summary>
        private IntPtr _stmt;
        /// <summary>
        /// Second statement handle used only for catalog calls (primary keys, statistics, special
        /// columns) while building key metadata. A zero handle makes RetrieveKeyInfo return at
        /// once.
        /// </summary>
        private IntPtr _keyinfostmt;
        /// <summary>
        /// Per-column metadata indexed by ordinal, built lazily by BuildMetaDataInfo.
        /// IsColumnUpdatable, HasKeysForValuesConcurrency and the key-info routines index it
        /// directly, so it must be built before they run.
        /// </summary>
        private MetaData[] metadata;
        /// <summary>
        /// Schema table cached by GetSchemaTable for the current result set. NextResult and Dispose
        /// clear it.
        /// </summary>
        private DataTable schemaTable;
        /// <summary>
        /// Copied from the connection's UseLatch. When set, GetValue, GetString, GetBytes, GetChars
        /// and Read take the connection latch, and Dispose waits on _mutexDispose around closing
        /// the command.
        /// </summary>
        internal bool _bUseLatch = false;
        /// <summary>
        /// Wrapper that created the statement. It supplies the connection and the scratch buffer,
        /// and it receives the statement through DismissStatement when no command is attached.
        /// Dispose sets it to null, after which Connection returns null.
        /// </summary>
        private CMDWrapper _cmdWrapper;
        
        /// <summary>
        /// Fetches rows from the statement and copies them into m_dataWrappers. It is null for a
        /// reader built from remoted descriptors and after disposal.
        /// </summary>
        private DB2DataBuffer m_dataBuffer;
        /// <summary>
        /// Output descriptor as returned by the native layer, or null when none was returned.
        /// </summary>
        private DB2DataDescriptor m_outputDD;
        /// <summary>
        /// Column-info descriptor as returned by the native layer. It carries names, key flags and
        /// per-column updatability.
        /// </summary>
        private DB2DataDescriptor m_colInfoDD;
        /// <summary>
        /// Preferred output descriptor: the output descriptor if present, otherwise the column-info
        /// one. FieldCount and the bounds checks use it.
        /// </summary>
        private DB2DataDescriptor m_sqlddPrefOutput;
        /// <summary>
        /// Preferred column-info descriptor: column info if present, otherwise the output
        /// descriptor. Names and updatability are read from it.
        /// </summary>
        private DB2DataDescriptor m_sqlddPrefColInfo;
        private bool m_abortOnOptValueChg;
        /// <summary>
        /// When true, Fetch steps past rows the buffer flags as deleted instead of returning them.
        /// The CursorType setter forces it to true for dynamic cursors.
        /// </summary>
        private bool m_skipDeleted;
        /// <summary>
        /// Chooses which closed-state exception DataReaderClosed builds: CursorClosed when this
        /// reader backs a result set object, DataReaderClosed otherwise.
        /// </summary>
        private bool m_isResultSet;

        // number of records changed, inserted or deleted by the executed SQL command (not by iDataReader). -1 means no information is available.
        private int m_iRecordsAffected = -1;
        /// <summary>
        /// When set, Dispose drains every remaining result with NextResult before closing the
        /// statement. Otherwise it only clears the descriptors.
        /// </summary>
        private bool m_moreResults = false;
        /// <summary>
        /// this flag is true if we have retrived the first row while using the HasRows property
        /// so that the next call to READ does not call SQLFETCH.  It will reset this flag
        /// instead.
        /// </summary>
        private int m_hasRows = -1;
        /// <summary>
        /// m_hasRows is a tri-state: -1 means not yet known, 0 means no rows and 1 means at least
        /// one row. This flag is true when HasRows or FetchPage has already copied a row into the
        /// wrappers, so the next Read uses that row instead of fetching.
        /// </summary>
        private bool m_bFirstRowRetrieved = false;

        /// <summary>
        /// One wrapper per column holding the current row's values and pending updates. FirstResult
        /// and NextResult resize it to the field count, and Dispose sets it to null.
        /// </summary>
        private DB2DataWrapperCollection m_dataWrappers = new DB2DataWrapperCollection();
        /// <summary>
        /// Stored already wrapped in angle brackets by the RootTagStart setter.
        /// </summary>
        private string _RootTagStart = null; // Start tag for command builder xml pseudo schema
        /// <summary>
        /// Stored already wrapped as a closing tag by the RootTagEnd setter.
        /// </summary>
        private string _RootTagEnd = null;   // Closing tag for command builder xml pseudo schema

        // Sequences dispose and command access while the command is closed from the data reader.
        internal System.Threading.Mutex _mutexDispose = null;

        /// <summary>
        /// Command reused by GetCachedXmlSchemaCommand. It is created from the connection on first
        /// use.
        /// </summary>
        private DB2Command _xmlSchemaCommand = null;
        /// <summary>
        /// Created on first use by GetXmlSchemaSetOrCollection(int, bool) to build the command that
        /// looks up a column's xsrobjectid.
        /// </summary>
        private CommandBuilder _xmlSchemaCommandBuilder = null;

        /// <remarks>
        /// For cursor support.
        /// </remarks>
        private DB2CursorType m_cursorType = DB2CursorType.ForwardOnly;
        /// <summary>
        /// Cursor type requested at construction. m_cursorType starts with the same value, but
        /// NextResult overwrites m_cursorType with the type the native layer reports, while this
        /// field keeps the requested one.
        /// </summary>
        private DB2CursorType m_reqCursorType = DB2CursorType.ForwardOnly;
        /// <summary>
        /// Set by NextResult from bit 2 of the native flags. It is the first condition
        /// IsColumnUpdatable checks.
        /// </summary>
        private bool m_updatable = false;
        /// <summary>
        /// When false, BuildMetaDataInfo skips the catalog queries even under KeyInfo, so key flags
        /// come only from the descriptor.
        /// </summary>
        private bool m_bQrySchemaForKeyInfo = true; // feature switch for querying key info
        /// <summary>
        /// Set by OnTermDisposeCommand. Dispose then disposes the command right after
        /// CloseFromDataReader and sets the flag back to false.
        /// </summary>
        private bool m_bDisposeCommand = false;
        /// <summary>
        /// Mirrors the CacheData property. The constructor starts it from the connection's setting.
        /// </summary>
        internal bool m_bCacheData = false;
        /// <summary>
        /// MaterializeDataAndClose sets this. IsClosed then reports false even though _isClosed is
        /// true, so the getters keep serving the materialized row.
        /// </summary>
        private bool m_bIsDb2Record = false; // is the data reader a DB2Record?
        /// <summary>
        /// Row limit passed to SQLMoreResultsADONET for each result set. The default is 0.
        /// </summary>
        private int m_iMaxRows = 0;
        /// <summary>
        /// Cache for HasKeysForValuesConcurrency: -1 means not computed, 0 means false, 1 means
        /// true.
        /// </summary>
        private int m_hasKeysForValuesConcurrency = -1;

        /// <summary>
        /// Weak references, one slot per column, to the LOB and XML objects handed out for the
        /// current row. They let MarkLobObjectsOutOfScope flag those objects when the reader moves
        /// on, without keeping them alive.
        /// </summary>
        private WeakReference[] m_db2LobObjects = null;
        
        /// <summary>
        /// Forward-only overload: it delegates with abortOnOptValueChg, skipDeleted and isResultSet
        /// all set to false.
        /// </summary>
        internal DB2DataReader(IntPtr stmt, 
                               IntPtr keyinfostmt, 
                               DB2Command command,
                               CommandBehavior commandbehavior,
                               CMDWrapper         cmdWrapper,
                               IntPtr             pOutputDD,
                               IntPtr             pColInfoDD) :
            this(stmt, keyinfostmt, command,
                 commandbehavior, cmdWrapper, DB2CursorType.ForwardOnly, false, false, false,
                 pOutputDD, pColInfoDD)
        {
        }

        /// <summary>
        /// Creates a new data reader over an open statement handle.
        /// It saves off the stmt and keyinfostmt.
        /// </summary>
        /// <param name="stmt">
        /// A <see cref="System.IntPtr"/> representing an open statement handle with a result set to be processed.
        /// </param>
        /// <param name="keyinfostmt">
        /// A <see cref="System.IntPtr"/> representing a newly alocated statement handle that will be used to retrieve additional metadata about the primarly
        /// statement handle.
        /// </param>
        /// <param name="command">
        /// A <see cref="DB2Command"/> representing the IDataReader's parent command.
        /// </param>
        /// <param name="commandbehavior">
        /// A specification of the data requested.
        /// <seealso cref="System.Data.CommandBehavior" />
        /// </param>
        /// <param name="cmdWrapper">
        /// A <see cref="CMDWrapper"/> representing the cmdWrapper that created the statement.
        /// </param>
        internal DB2DataReader(IntPtr stmt, IntPtr keyinfostmt, DB2Command command,
                               CommandBehavior commandbehavior, CMDWrapper cmdWrapper,
                               DB2CursorType cursorType, bool abortOnOptValueChg, bool skipDeleted,
                               bool isResultSet, IntPtr pOutputDD, IntPtr pColInfoDD)
        {
            // Tracing is checked once and the flag reused, so each trace call costs only a bool
            // test when tracing is off.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong retcode = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824695u);
            // Assigning through the property also pushes the command into m_dataWrappers, which
            // the field initializer created before this body runs.
            this.Command = command;   // init command to the one that created me.
            this.commandBehavior = commandbehavior;
            _stmt = stmt;
            _keyinfostmt = keyinfostmt;
            _cmdWrapper = cmdWrapper;
            // The scratch buffer belongs to the command wrapper, so readers created by the same
            // wrapper share it.
            _buffer = _cmdWrapper._dataReaderBuf;
            // One mutex per reader. Dispose uses it only when _bUseLatch is set, to order closing
            // the command against other threads using it.
            _mutexDispose = new System.Threading.Mutex();

            // Both cursor fields start equal. NextResult may later replace m_cursorType with what
            // the server reports, while m_reqCursorType keeps the requested value.
            m_reqCursorType = cursorType; // to be used in reconciling cursorType
            m_cursorType = cursorType;    // at the DR and desire level and for adv. cursor
            m_abortOnOptValueChg = abortOnOptValueChg;
            m_skipDeleted = skipDeleted;
            m_isResultSet = isResultSet;

            DB2Connection conn = null;
            // The caching mode is inherited from the connection so the wrappers follow the
            // connection's policy from the first row.
            if (_cmdWrapper != null)
            {
                conn = _cmdWrapper._connection;
                if (conn != null)
                    this.CacheData = conn.CacheData;
            }

            // The first Reset argument enables scrollable behaviour for any cursor other than
            // forward-only. The second enables skipping deleted rows only for keyset cursors. For
            // example, Dynamic with skipDeleted true gives Reset(true, false), while Keyset with
            // skipDeleted true gives Reset(true, true).
            m_dataBuffer = new DB2DataBuffer(command);
            m_dataBuffer.Reset(m_cursorType != DB2CursorType.ForwardOnly,
                m_cursorType == DB2CursorType.Keyset ? m_skipDeleted : false);

            // This loads both descriptor kinds under the statement latch and initializes the
            // column wrappers from them. FieldCount and every accessor depend on it, so it must
            // run before they are used.
            SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

            if (_cmdWrapper != null)
            {
                // AddRsRef's result decides whether Close later calls DelRsRef for this reader.
                _bNullConnect = conn.AddRsRef(this);
                // Latch mode is copied once, so later changes to the connection's UseLatch do not
                // affect an open reader.
                this._bUseLatch = conn.UseLatch;
            }
            else
                _bNullConnect = false;

            if (bTrace)
                DB2Trace.PDExit(446824695u, 0, retcode);
        }

        /// <summary>
        /// This method is used when building a dataset from a remoted result set.  Since we can't pass handles across the wire,
        /// we create a special constructor that does not require stmt handles.
        /// </summary>
        internal DB2DataReader(DB2DataDescriptor outputDD, DB2DataDescriptor colInfoDD, MetaData[] inMetaData)
        {
            // This overload has no handles, so the reader carries only the supplied descriptors
            // and metadata and fetches nothing from the server.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong retcode = 0;
            if (bTrace)
                DB2Trace.PDEntry(446825174u);
            this.Command = null;                // init command to the one that created me.
            // No statement, command wrapper, scratch buffer or data buffer is set, and Connection
            // returns null for this reader.
            _stmt = System.IntPtr.Zero;
            _keyinfostmt = System.IntPtr.Zero;
            _cmdWrapper = null;
            _buffer = null;
            m_dataBuffer = null;
            m_outputDD = outputDD;
            m_colInfoDD = colInfoDD;
            // Both preferred descriptors point straight at the supplied ones. There is no
            // cross-fallback here, unlike SetDataDescriptors(IntPtr, IntPtr).
            m_sqlddPrefOutput = m_outputDD;
            m_sqlddPrefColInfo = m_colInfoDD;
            this.metadata = inMetaData;
            _bNullConnect = false;
            // Marked as positioned on a row, so the getters read the wrappers at once without a
            // Read call.
            _isRead = true;
            // Need to make sure the DataWrapper is initialized to set the data type.  This will
            // only work if the DataReader was built to be passed to a remoting syste
            if (m_sqlddPrefColInfo != null)
                m_dataWrappers.SetDataType(m_colInfoDD);
            else
                m_dataWrappers.SetDataType(m_outputDD);
            if (bTrace)
                DB2Trace.PDExit(446824695u, 0, retcode);
        }

        /// <summary>
        /// Destructor for DB2DataReader.  This class has a dependancy with the connection object and therefore must
        /// close itself properly.
        /// </summary>
        ~DB2DataReader()
        {
            // The finalizer runs Dispose(false): the command and connection are left alone and the
            // primary handle is zeroed without a native close.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong retcode = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824576u);
            // With disposing false, Dispose still commits outside a transaction and closes
            // _keyinfostmt if that handle is set. Their errors are not turned into exceptions.
            Dispose(false);
            if (bTrace)
                DB2Trace.PDExit(446824576u, 0, retcode);
        }

        /// <summary>
        /// Returns null for a reader built from remoted descriptors and after Dispose has cleared
        /// _cmdWrapper. Callers here check for null before using it.
        /// </summary>
        internal DB2Connection Connection
        {
            get{
                if (_cmdWrapper != null)
                    return _cmdWrapper._connection;
                return null;
            }
        }

        /// <summary>
        /// The setter keeps the wrappers' command in step with the reader's. It checks for null
        /// wrappers because Dispose sets m_dataWrappers to null before later assignments run.
        /// </summary>
        internal DB2Command Command
        {
            get{return command;}
            set{command = value; if (m_dataWrappers != null) m_dataWrappers.Command = value;} 
        }

        internal IntPtr Statement
        {
            get{return _stmt;}
        }

        /// <summary>
        /// The setter forwards the type to the data buffer. Switching to Dynamic also turns on
        /// skipping deleted rows; switching away does not turn it off.
        /// </summary>
        internal DB2CursorType CursorType
        {
            get { return m_cursorType; }
            set
            {
                m_cursorType = value;
                m_dataBuffer.CursorType = value;
                if (m_cursorType == DB2CursorType.Dynamic)
                    m_skipDeleted = true;
            }
        }

        internal string CursorName
        {
            get { return m_dataBuffer.CursorName; }
        }

        internal IntPtr CurrentRowHandle
        {
            get { return m_dataBuffer.CurrentRowHandle; }
        }

        internal bool Updatable
        {
            get
            {
                return m_updatable;
            }
            set
            {
                m_updatable = value;
            }
        }

        /// <summary>
        /// A column is writable only when the cursor is updatable, the current row is not a
        /// keyset-inserted row, and the column is neither read-only nor generated. Dynamic cursors
        /// then need key columns usable in a WHERE clause; other cursors use the descriptor's
        /// per-column flag. It indexes metadata directly, so metadata must already be built.
        /// </summary>
        internal bool IsColumnUpdatable ( int iCol )
        {
            bool result = false;
            if (m_updatable && !IsAddedRow && !metadata[iCol].isReadOnly && !metadata[iCol].isGenerated)
            {
                if ( m_cursorType == DB2CursorType.Dynamic )
                    result = HasKeysForValuesConcurrency;
                else
                    result = m_sqlddPrefColInfo[iCol].Updatable;
            }
            return result;
        }

        /// <summary>
        /// Reflects the deleted flag that Fetch copied from the buffer for the last row it
        /// positioned on.
        /// </summary>
        internal bool IsDeleted
        {
            get
            {
                return m_dataBuffer.IsDeletedRow;
            }
        }

        /// <summary>
        /// Returns false when there is no data buffer, as for a reader built from remoted
        /// descriptors.
        /// </summary>
        internal bool IsAddedRow
        {
            get
            {
                return m_dataBuffer != null ? m_dataBuffer.IsAddedRow : false;
            }
        }
        
        internal bool SkipDeleted
        {
            get { return m_skipDeleted; }
        }

        internal DB2DataWrapperCollection DataWrappers
        {
            get { return m_dataWrappers; }
        }

        /// <summary>
        /// The native call latches the statement and returns the descriptors of the requested
        /// kinds, plus the connection handle to unlatch. Input and update-criteria descriptors are
        /// received but not kept.
        /// </summary>
        internal void SetDataDescriptors(CLI_SQLDD_KIND flags)
        {
            IntPtr dbc = IntPtr.Zero;
            IntPtr pOutputDD;
            IntPtr pColInfoDD;
            IntPtr pInputDD;
            IntPtr pUpdCriteriaDD;
            try
            {
                UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET(_stmt,
                    (int)flags, out dbc, 
                    out pOutputDD, out pColInfoDD, out pInputDD, out pUpdCriteriaDD);
                SetDataDescriptors(pOutputDD, pColInfoDD);
            }
            finally
            {
                // The unlatch runs in finally so a failure while wrapping the descriptors still
                // releases the statement. It is skipped if no connection handle came back.
                if (dbc != IntPtr.Zero)
                    UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(dbc);
            }
        }

        /// <summary>
        /// Four cases: neither handle, both, output only, or column info only. A single available
        /// descriptor fills both preferred slots. For example, an output-only result makes
        /// m_sqlddPrefColInfo the output descriptor, so GetName reads names from it.
        /// </summary>
        private void SetDataDescriptors(IntPtr pOutputDD, IntPtr pColInfoDD)
        {
            if (pOutputDD == IntPtr.Zero && pColInfoDD == IntPtr.Zero)
            {
                m_outputDD = null;
                m_colInfoDD = null;
                m_sqlddPrefOutput = null;
                m_sqlddPrefColInfo = null;
            }
            else if (pOutputDD != IntPtr.Zero && pColInfoDD != IntPtr.Zero)
            {
                m_outputDD = new DB2DataDescriptor(pOutputDD);
                m_colInfoDD = new DB2DataDescriptor(pColInfoDD);
                m_sqlddPrefOutput = m_outputDD;
                m_sqlddPrefColInfo = m_colInfoDD;
            }
            else if (pOutputDD != IntPtr.Zero)
            {
                m_outputDD = new DB2DataDescriptor(pOutputDD);
                m_colInfoDD = null;
                m_sqlddPrefOutput = m_outputDD;
                m_sqlddPrefColInfo = m_outputDD;
            }
            else if (pColInfoDD != IntPtr.Zero)  // only column info descriptors are available
            {
                m_outputDD = null;
                m_colInfoDD = new DB2DataDescriptor(pColInfoDD);
                m_sqlddPrefOutput = m_colInfoDD;
                m_sqlddPrefColInfo = m_colInfoDD;
            }
            // Wrappers are initialized from the column-info preference when there is one. With
            // both handles zero, nothing is initialized and the wrappers keep their previous
            // setup.
            if (m_sqlddPrefColInfo != null)
                m_dataWrappers.Initialize(m_sqlddPrefColInfo, m_cursorType == DB2CursorType.Dynamic);
            else if (m_sqlddPrefOutput != null)
                m_dataWrappers.Initialize(m_sqlddPrefOutput, m_cursorType == DB2CursorType.Dynamic);
        }

        /// <summary>
        /// Throws DataReaderNoData instead of returning null, so callers that need a descriptor
        /// fail with a reader error when no result set is open.
        /// </summary>
        internal DB2DataDescriptor sqlddDefOutput
        {
            get 
            {
                if (m_sqlddPrefOutput == null)
                    throw ADP.DataReaderNoData(); 
                return m_sqlddPrefOutput;
            }
        }

        internal DB2DataDescriptor sqlddDefColInfo
        {
            get
            {
                if (m_sqlddPrefColInfo == null)
                    throw ADP.DataReaderNoData(); 
                return m_sqlddPrefColInfo;
            }
        }

        /// <summary>
        /// On first use the slot array is sized to FieldCount for the current result set, so i must
        /// be a valid ordinal. A slot's existing weak reference is retargeted instead of replaced.
        /// </summary>
        internal void AddDb2LobObjectToList(int i, object db2LobObject)
        {
            if (m_db2LobObjects == null)
            {
                m_db2LobObjects = new WeakReference[FieldCount];
                for (int j = 0; j < m_db2LobObjects.Length; j++)
                    m_db2LobObjects[j] = null;
            }
            if (m_db2LobObjects[i] == null)
                m_db2LobObjects[i] = new WeakReference(db2LobObject);
            else
                m_db2LobObjects[i].Target = db2LobObject;
        }

        /// <summary>
        /// Called at the start of each Read and by FreeLobObjectsList. Each live DB2Xml, DB2Clob or
        /// DB2Blob is flagged OutOfScope. Clearing the target afterwards means an object is flagged
        /// once and its slot can be reused for the next row.
        /// </summary>
        internal void MarkLobObjectsOutOfScope()
        {
            if (m_db2LobObjects != null)
            {
                for (int i = 0; i < m_db2LobObjects.Length; i++)
                {
                     if (m_db2LobObjects[i] != null)
                    {
                        object db2LobObject = m_db2LobObjects[i].Target;

                        if (m_db2LobObjects[i].IsAlive && db2LobObject != null)
                        {
                            if (db2LobObject is DB2Xml)
                                ((DB2Xml)db2LobObject).OutOfScope = true;
                            else if (db2LobObject is DB2Clob)
                                ((DB2Clob)db2LobObject).OutOfScope = true;
                            else if (db2LobObject is DB2Blob)
                                ((DB2Blob)db2LobObject).OutOfScope = true;
                            m_db2LobObjects[i].Target = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags outstanding objects, then drops the array. The next AddDb2LobObjectToList
        /// allocates a new one sized by the new FieldCount, which matters after NextResult changes
        /// the column count.
        /// </summary>
        internal void FreeLobObjectsList()
        {
            if (m_db2LobObjects != null)
            {
                MarkLobObjectsOutOfScope();
                m_db2LobObjects = null;
            }
        }
        #region IDataRecord

        /// <remarks>
        /// IDataRecord.Depth
        /// </remarks>
        public int Depth
        {
            // Nested readers are not produced, so an open reader always reports depth 0.
            get{
                if (IsClosed)
                    throw DataReaderClosed("Depth");
                return 0;
            }
        }

        /// <remarks>
        /// IDataRecord.FieldCount
        /// </remarks>
        public int FieldCount
        {
            // Reads the preferred output descriptor's value count. It is 0 when a statement
            // produced no columns, which FirstResult uses to tell row-returning results from
            // others.
            get
                {
                    if (IsClosed)
                        throw DataReaderClosed("FieldCount");
                    return m_sqlddPrefOutput != null ? m_sqlddPrefOutput.numVals : 0;
                }
        }
        #endregion
        #region IDataReader
        /// <remarks>
        /// IDataReader.HasRows
        /// </remarks>
        public bool HasRows
        {
            // The answer is cached in m_hasRows until NextResult resets it. A forward-only cursor
            // fetches a block and copies its first row into the wrappers, setting
            // m_bFirstRowRetrieved so the next Read uses that row. A scrollable cursor fetches
            // First, records the outcome, then fetches Previous to step back before the first row.
            get
            {
                if (IsClosed)
                    throw DataReaderClosed("HasRows");
                if (-1 == m_hasRows)
                {
                    if ((null != command && command.Canceling) ||
                        (_noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult))
                        return false;
                    // if fwd only, we can get the first row();
                    if (m_cursorType == DB2CursorType.ForwardOnly)
                    {
                        // If Fetch returns false, m_bFirstRowRetrieved stays false and m_hasRows
                        // becomes 0.
                        if (m_dataBuffer.Fetch()) // exected in case the server returns 0 rows
                            m_bFirstRowRetrieved = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                        m_hasRows = m_bFirstRowRetrieved ? 1 : 0;
                    }
                    else
                    {
                        bool bDeleted;
                        // The First fetch succeeds only if the result has a row. The Previous
                        // fetch then moves the cursor back, so the next Fetch(Next) or Read starts
                        // from the first row.
                        _isRead = this.Fetch(FetchDirection.First, 0, out bDeleted);
                        m_hasRows = _isRead ? 1 : 0;
                        _isRead = this.Fetch(FetchDirection.Previous, 0, out bDeleted);
                    }
                }

                return m_hasRows > 0;
            }
        }

        /// <summary>
        /// All bits of behavior must be present. For example, with commandBehavior
        /// KeyInfo|SequentialAccess, IsBehavior(KeyInfo) is true but IsBehavior(KeyInfo|SingleRow)
        /// is false.
        /// </summary>
        internal bool IsBehavior(CommandBehavior behavior){return (commandBehavior& behavior) == behavior;}
        
        /// <remarks>
        /// IDataReader.IsClosed
        /// </remarks>
        public bool IsClosed
        {
            // A reader turned into a DB2Record by MaterializeDataAndClose reports open even after
            // it is closed, so its materialized row stays readable.
            get{return _isClosed && !m_bIsDb2Record;}
        }

        /// <summary>
        /// Readers backing a result set object report a closed cursor. Plain readers report a
        /// closed data reader.
        /// </summary>
        internal Exception DataReaderClosed(string method)
        {
            if (!m_isResultSet)
                return ADP.DataReaderClosed(method);
            else
                return ADP.CursorClosed(method);
        }

        /// <summary>
        /// Accumulates the number of rows changed by the executed statements.
        /// </summary>
        internal void UpdateRecordsAffected(int iRecordsAffected)
        {
            // -1 means no count yet, so the first value replaces it and later values add to it.
            // For example, starting at -1, adding 3 gives 3, then adding 2 gives 5.
            if (m_iRecordsAffected == -1)
                m_iRecordsAffected = iRecordsAffected;
            else
                m_iRecordsAffected += iRecordsAffected;
        }

        /// <remarks>
        /// IDataReader.RecordsAffected
        /// </remarks>
        public int RecordsAffected
        {
            // Accumulated across result sets as NextResult reports per-result counts.
            get{return m_iRecordsAffected;}
        }

        internal bool MoreResults
        {
            get{return m_moreResults;}
            set{m_moreResults = value;}
        }

        /// <remarks>
        /// IDataRecord.this[int]
        /// </remarks>
        public object this[int i]
        {
            get{return GetValue(i);}
        }

        /// <remarks>
        /// IDataRecord.this[string]
        /// </remarks>
        public object this[string value]
        {
            // GetOrdinal throws DataReaderNoData when no result set is open, and the lookup
            // decides what happens on an unknown name.
            get{return GetValue(GetOrdinal(value));}
        }

        /// <summary>
        /// The setter keeps the reader and every column wrapper on the same caching mode.
        /// </summary>
        public bool CacheData
        {
            get { return m_bCacheData; }
            set
            {
                m_bCacheData = value;
                m_dataWrappers.CacheData = value;
            }
        }

        internal int MaxRows
        {
            get { return m_iMaxRows; }
            set { m_iMaxRows = value; }
        }

        internal bool IsValidRow
        {
            get { return _isRead; }
        }

        /// <summary>
        /// The getter returns the stored value, which the setter has already wrapped. For example,
        /// setting "Rows" makes the getter return "&lt;Rows&gt;".
        /// </summary>
        internal string RootTagStart
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                ulong tid = 0;
                if (bTrace)
                    DB2Trace.PDEntry(446824848u);
                if (bTrace)
                    DB2Trace.PDExit(446824848u, 0, tid);
                return _RootTagStart;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                ulong tid = 0;
                if (bTrace)
                    DB2Trace.PDEntry(446824849u);
                if (bTrace)
                    DB2Trace.PDData1(446824849u, 10u, 5u, 0, value);
                _RootTagStart = "<" + value + ">";
                if (bTrace)
                    DB2Trace.PDExit(446824849u, 0, tid);
            }
        }

        /// <summary>
        /// The setter stores a closing tag built from the value. For example, "Rows" becomes
        /// "&lt;/Rows&gt;".
        /// </summary>
        internal string RootTagEnd
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                ulong tid = 0;
                if (bTrace)
                    DB2Trace.PDEntry(446824850u);
                if (bTrace)
                    DB2Trace.PDExit(446824850u, 0, tid);
                return _RootTagEnd;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                ulong tid = 0;
                if (bTrace)
                    DB2Trace.PDEntry(446824851u);
                if (_RootTagEnd != value)
                {
                    if (bTrace)
                        DB2Trace.PDData1(446824851u, 10u, 5u, 0, value);
                    _RootTagEnd = "</" + value + ">";
                }
                if (bTrace)
                    DB2Trace.PDExit(446824851u, 0, tid);
            }
        }

        /// <summary>
        /// Asks the data buffer whether the cursor sits before the first row.
        /// </summary>
        internal bool IsBOF()
        {
            return m_dataBuffer.IsBOF();
        }

        /// <summary>
        /// Clears _bNullConnect so Close skips DelRsRef, then closes normally.
        /// </summary>
        internal void CloseSP()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824703u);
            _bNullConnect = false;
            Close();
            if (bTrace)
                DB2Trace.PDExit(446824703u, 0, tid);
        }

        /// <remarks>
        /// IDataReader.Close
        /// </remarks>
        public void Close()
        {
            // Close unregisters from the connection before disposing, so the connection's list of
            // open readers no longer holds this reader while its handles are freed.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824577u);
            if (_bNullConnect && _cmdWrapper != null)
            {
                DB2Connection conn = _cmdWrapper._connection;
                conn.DelRsRef(this);
            }
            Dispose(true);
            // _isClosed is set here as well, so the reader reports closed even when Dispose
            // reported an error internally instead of reaching its own reset.
            _isClosed = true;
            if (bTrace)
                DB2Trace.PDExit(446824577u, 0, tid);
        }

        /// <summary>
        /// Asks Dispose to dispose the command after closing it.
        /// </summary>
        internal void OnTermDisposeCommand()
        {
            m_bDisposeCommand = true;
        }

        /// <summary>
        /// Routes using-blocks and explicit IDisposable calls through Close, so the connection
        /// reference is also removed.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }

        /// <summary>
        /// Closes the primary cursor and the command (when disposing), then the key-info handle.
        /// During explicit disposal it also resets all per-reader state. Native failures are
        /// reported and flagged for rethrow; other failures go to HandleUnknownErrors.
        /// </summary>
        private void Dispose(bool disposing)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824548u);
            // Marks exceptions from native close calls that were already reported. The outer catch
            // rethrows those and passes any other exception to HandleUnknownErrors.
            bool bRethrow = false;
            // Set before any cleanup so the NextResult calls below do not raise errors through
            // HandleError.
            if (disposing)
                _isDisposing = true;
            try
            {
                // Keeps the first error from cleaning up the key-info handle. Each such error is
                // also traced through ADP.TraceException as it occurs.
                Exception firstError = null;
                if (IntPtr.Zero != _stmt)
                {
                    // The cursor is closed and the command released only on explicit disposal of a
                    // command that is not being canceled. A canceling command or the finalizer
                    // path just zeroes the handle below.
                    if (disposing && command != null && !command.Canceling)
                    {
                        DB2Trace.FncData(100, 15, command._cmdText);
                        // With more results pending, every remaining result is consumed through
                        // NextResult before the cursor closes. Otherwise the descriptors are
                        // cleared.
                        if (MoreResults)
                        {
                            while (NextResult())
                            {
                            }
                        }
                        else
                            SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);
                        if (command != null)
                        {
                            try
                            {
                                // SQL_CLOSE closes the open cursor but keeps the statement handle,
                                // which stays with the command.
                                UnsafeNativeMethods.DB232.SQLFreeStmt(_stmt, 0 /* SQL_CLOSE */);
                                DB2Trace.FncData(100, 30, "SQLFreeStmt came back");
                            }
                            catch (Exception e)
                            {
                                bRethrow = true;
                                DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose(" + disposing + ")  SQLFreeStmt trapped. _stmt=" + _stmt.ToInt32(), e, true);
                            }
                            DB2Trace.FncData(100, 33, "About to call command.CloseFromDataReader");
                            // The mutex orders closing the command against other code using it
                            // from the reader's side while the latch is in use.
                            if (_bUseLatch)
                                _mutexDispose.WaitOne();
                            try
                            {
                                if (command != null)
                                {
                                    command.CloseFromDataReader();
                                    // The command is disposed only when OnTermDisposeCommand asked
                                    // for it. Setting Command to null also clears the wrappers'
                                    // reference to it.
                                    if (m_bDisposeCommand)
                                    {
                                        command.Dispose();
                                        m_bDisposeCommand = false;
                                        Command = null;
                                    }
                                }
                            }
                            finally
                            {
                                if (_bUseLatch)
                                    _mutexDispose.ReleaseMutex();
                            }
                            DB2Trace.FncData(100, 34, "called command.CloseFromDataReader");
                        }
                    }
                    // The handle is zeroed on every path, including the finalizer and canceling
                    // paths, so no later call reuses it.
                    _stmt = IntPtr.Zero;
                }
                if (IntPtr.Zero != _keyinfostmt)
                {
                    DB2Trace.FncData(100, 55, _keyinfostmt.ToInt32());
                    try
                    {
                        try
                        {
                            DB232.RETCODE retcode;
                            // Outside a user transaction the connection is committed before the
                            // key-info statement closes. A failing return code is turned into an
                            // error object only on explicit disposal.
                            if (!Connection._dbcWrapper._isInTransaction)
                            {
                                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran(2 /* SQL_HANDLE_DBC */, Connection._dbcWrapper._dbc, 0 /* SQL_COMMIT */);
                                if (disposing && retcode != DB232.RETCODE.SUCCESS)
                                {
                                    Exception error = Connection.HandleErrorNoThrow(Connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                                    ADP.TraceException(error);
                                    if (firstError == null)
                                        firstError = error;
                                }
                            }
                            // Closes the cursor left open by the catalog queries. As with the
                            // commit, a failure is recorded only on explicit disposal.
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 0 /* SQL_CLOSE */);
                            DB2Trace.FncData(100, 55, retcode.ToString());
                            if (disposing && retcode != DB232.RETCODE.SUCCESS)
                            {
                                Exception error = Connection.HandleErrorNoThrow(_keyinfostmt, DB232.SQL_HANDLE.STMT, retcode);
                                ADP.TraceException(error);
                                if (firstError == null)
                                    firstError = error;
                            }
                        }
                        catch (Exception e)
                        {
                            bRethrow = true;
                            DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose(" + disposing + ")  SQLFreeStmt trapped for _keyinfostmt=" + _keyinfostmt.ToInt32(), e, true);
                        }
                    }
                    finally
                    {
                        // Zeroed in finally so the key-info handle is never cleaned up twice, even
                        // after an exception.
                        _keyinfostmt = IntPtr.Zero;
                    }
                }
                // Managed cleanup follows: releasing the command and connection, and resetting
                // state. It is skipped on the finalizer path.
                if (disposing)
                {
                    DB2Trace.FncData(100, 81, "Closed both stmt and keyinfostmt");
                    if (command != null)
                    {
                        if (_bUseLatch)
                            _mutexDispose.WaitOne();
                        try
                        {
                            if (command != null)
                            {
                                command.CloseFromDataReader();
                                if (m_bDisposeCommand)
                                {
                                    command.Dispose();
                                    m_bDisposeCommand = false;
                                    Command = null;
                                }
                            }
                        }
                        finally
                        {
                            if (_bUseLatch)
                                _mutexDispose.ReleaseMutex();
                        }
                        // With CloseConnection behaviour, parameter bindings are marked invalid
                        // before the connection closes, so the command rebinds on its next
                        // execution.
                        if (IsBehavior(CommandBehavior.CloseConnection))
                        {
                            if (command != null) command.Parameters.BindingIsValid = false;
                            if (Connection != null)
                                Connection.Close();
                        }
                    }
                    else if (_cmdWrapper != null)
                    {
                        DB2Trace.FncData(100, 92, "Closed both stmt and keyinfostmt");
                        _cmdWrapper.DismissStatement(disposing);
                    }
                    // After this reset IsClosed is true, so accessors throw DataReaderClosed. The
                    // metadata, buffers, lookup and LOB tracking all become null, leaving nothing
                    // that points at freed handles.
                    Command = null;
                    _isClosed = true;
                    metadata = null;
                    schemaTable = null;
                    m_dataBuffer = null;
                    m_dataWrappers = null;
                    _isRead = false;
                    m_hasRows = -1;
                    _isRowReturningResult = false;
                    _noMoreResults = true;
                    _fieldNameLookup = null;
                    _mutexDispose = null;
                    FreeLobObjectsList();
                    if (firstError != null && !_isDisposing)
                        throw firstError;
                }
                // Cleared on both disposal paths. From here on Connection returns null.
                _cmdWrapper = null;
                // KeepAlive keeps the reader reachable until the native calls above are done.
                // SuppressFinalize stops the finalizer from running Dispose(false) afterwards.
                GC.KeepAlive(this);
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                // Exceptions from native close calls were already reported and are rethrown.
                // Anything else goes to HandleUnknownErrors.
                if (bRethrow)
                {
                    DB2Trace.FncData(100, 201, "Closed both stmt and keyinfostmt");
                    throw e;
                }
                DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose(" + disposing + ")", e, true);
            }
            if (bTrace)
                DB2Trace.PDExit(446824548u, 0, tid);
        }

        /// <summary>
        /// Reads one row and pulls every stream into memory. It then marks the reader as a
        /// DB2Record so IsClosed reports false, and closes the statement and releases the command.
        /// Wrappers and the data buffer are kept, so the getters still serve that row.
        /// </summary>
        internal void MaterializeDataAndClose()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446825179u);
            Read();
            // For a forward-only cursor, the first Read has already set m_hasRows, so HasRows
            // answers from the cache without fetching again.
            if (HasRows)
            {
                for (int i = 0; i < m_dataWrappers.Length; i++)
                    m_dataWrappers[i].MaterializeStream();
            }
            // Set before the handles are released, so the reader keeps reporting open throughout.
            m_bIsDb2Record = true;
            if (IntPtr.Zero != _stmt)
            {
                if (command != null)
                {
                    UnsafeNativeMethods.DB232.SQLFreeStmt(_stmt, 0 /* SQL_CLOSE */);
                    command.CloseFromDataReader();
                }
                _stmt = IntPtr.Zero;
            }
            if (command != null)
                command.CloseFromDataReader();
            else if (_cmdWrapper != null)
                _cmdWrapper.DismissStatement(true);
            _isClosed = true;
            metadata = null;
            schemaTable = null;
            m_hasRows = -1;
            _isRowReturningResult = false;
            _noMoreResults = true;
            GC.KeepAlive(this);
            if (bTrace)
                DB2Trace.PDExit(446825179u, 0, tid);
        }

        /// <remarks>
        /// IDataRecord.GetData(int)
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDataReader GetData(int i)
        {
            // Nested readers are not produced, so this always throws NotSupported.
            throw ADP.NotSupported();
        }

        /// <remarks>
        /// IDataRecord.GetDataTypeName
        /// </remarks>
        public string GetDataTypeName(int i)
        {
            // With no result set, this throws InvalidOperation. Otherwise the ordinal is
            // range-checked and the type name is looked up in the type table by the output
            // descriptor's type code.
            if (m_sqlddPrefOutput == null)
                throw ADP.InvalidOperation();
            if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                throw new IndexOutOfRangeException();

            return DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).TypeName;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumeratorInternal();
        }

        private IEnumerator GetEnumeratorInternal() {
            // DbEnumerator receives the CloseConnection flag so enumeration follows the command's
            // behaviour.
            return new DbEnumerator((IDataReader)this, IsBehavior(CommandBehavior.CloseConnection));
        }

        /// <remarks>
        /// IDataRecord.GetFieldType
        /// </remarks>
        public Type GetFieldType(int i)
        {
            // Same checks as GetDataTypeName. Returns the managed type the type table maps the
            // column's type code to.
            if (m_sqlddPrefOutput == null)
                throw ADP.InvalidOperation();
            if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                throw new IndexOutOfRangeException();
            return DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType;
        }
        
        /// <remarks>
        /// Similar to IDataRecord.GetFieldType, but uses DB2Type.
        /// </remarks>
        internal DB2Type GetDB2Type(int i)
        {
            // Same checks as GetDataTypeName. Returns the provider type for the column's type
            // code.
            if (m_sqlddPrefOutput == null)
                throw ADP.InvalidOperation();
            if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                throw new IndexOutOfRangeException();
            return DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DB2Type;
        }

        /// <remarks>
        /// IDataRecord.GetName
        /// </remarks>
        public string GetName(int i)
        {
            // The range is checked against the output descriptor, but the name comes from the
            // preferred column-info descriptor, which falls back to the output descriptor when
            // there is no column info.
            if (m_sqlddPrefOutput == null)
                throw ADP.InvalidOperation();
            if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                throw new IndexOutOfRangeException();
            return sqlddDefColInfo[i].Name;
        }

        /// <remarks>
        /// IDataRecord.GetOrdinal
        /// </remarks>
        public int GetOrdinal(string value)
        {
            // The lookup is built once per result set. Building it needs an output descriptor, so
            // without a result set this throws DataReaderNoData.
            if (_fieldNameLookup == null) {
                if (m_sqlddPrefOutput == null)
                    throw ADP.DataReaderNoData();
                _fieldNameLookup = new FieldNameLookup(this, -1);
            }
            return _fieldNameLookup.GetOrdinal(value);
        }

        /// <summary>
        /// Uses the lookup's IndexOf. Unlike GetOrdinal, it builds the lookup without checking that
        /// a descriptor exists.
        /// </summary>
        internal int GetOrdinalNoThrow(string value)
        {
            if (_fieldNameLookup == null)
                _fieldNameLookup = new FieldNameLookup(this, -1);
            return _fieldNameLookup.IndexOf(value);
        }

        /// <remarks>
        /// IDataRecord.GetValue
        /// </remarks>
        public object GetValue(int i)
        {
            // Takes the connection latch when latching is on and a connection exists. It then
            // needs a current row and an in-range ordinal, and returns the wrapper's value.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890100u, 11u, 0, i);
            bool bLocked = false;
            try
            {
                if (_bUseLatch)
                {
                    if (Connection != null)
                    {
                        // The latch call may throw. bLocked is set only after it succeeds, so
                        // finally never releases a latch that was not taken.
                        Connection.GetLatchIfConfigured("DB2DataReader._getValue");    // possible exception here.
                        bLocked = true;
                    }

                }
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();

                    return m_dataWrappers[i].GetValue();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                // The release runs in finally whether the value was returned or an exception was
                // thrown.
                if (Connection != null)
                {
                    if (bLocked)
                        Connection.ReleaseLatchIfConfigured("DB2DataReader._getValue");
                }
                if (bTrace)
                    DB2Trace.PDExit(446890100u, 0, tid);
            }
        }
        
        /// <summary>
        /// Stores a value into the current row's wrapper for a later update. A column that fails
        /// IsColumnUpdatable throws ColumnNotUpdatable with the column's name.
        /// </summary>
        internal void SetValue(int i, object value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890749u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetValue(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890749u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetValues
        /// </remarks>
        public int GetValues(object[] values)
        {
            // Copies up to the smaller of the array length and the output column count, and
            // returns how many were copied. For example, a 3-slot array on a 5-column row fills
            // slots 0 to 2 and returns 3.
            if (_isRead)
            {
                int copyLength = Math.Min(values.Length, m_outputDD.numVals);
                for (int i = 0; i < copyLength; i++)
                    values[i] = m_dataWrappers[i].GetValue();
                return copyLength;
            }
            else
                throw ADP.DataReaderNoData();
        }

        // DB2Value
        public object GetDB2Value(int i)
        {
            // LOB and XML results are registered by ordinal so the next Read can mark them out of
            // scope.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446890712u);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    object result = m_dataWrappers[i].GetDB2Value();
                    if (result is DB2Clob || result is DB2Blob || result is DB2Xml)
                        AddDb2LobObjectToList(i, result);
                    return result;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890712u, 0, tid);
            }
        }
        /// <summary>
        /// Equivalant to IDataReader.GetValues
        /// </summary>
        public int GetDB2Values(object[] values)
        {
            // Same copy rule as GetValues, but each entry holds the provider-specific value.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446890713u);
            try
            {
                if (_isRead)
                {
                    int copyLength = Math.Min(values.Length, m_outputDD.numVals);
                    for (int i = 0; i < copyLength; i++)
                        values[i] = m_dataWrappers[i].GetDB2Value();
                    return copyLength;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890713u, 0, tid);
            }
        }

        /// <summary>
        /// Equivalant to IDataReaderSetValues
        /// </summary>
        internal void SetValues(Object[] values)
        {
            // Null entries and non-updatable columns are skipped without error. For example,
            // values {5, null, "x"} with column 2 read-only writes only column 0.
            if (_isRead)
            {
                int copyLength = Math.Min(values.Length, m_outputDD.numVals);
                for (int i = 0; i < copyLength; i++)
                    if (values[i] != null && IsColumnUpdatable(i))
                        m_dataWrappers[i].SetValue(values[i]);
            }
            else
                throw ADP.DataReaderNoData();
        }

        /// <remarks>
        /// IDataRecord.IsDBNull
        /// </remarks>
        public bool IsDBNull(int i)
        {
            // Needs a current row and an in-range ordinal. Several typed getters call it, so it
            // also supplies their range check.
            if (_isRead)
            {
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();
                return m_dataWrappers[i].DBNull;
            }
            else
                throw ADP.DataReaderNoData();
        }

        /// <summary>
        /// When there is no current row or the column is not updatable, the combined condition
        /// reports DataReaderNoData.
        /// </summary>
        internal void SetNull(int i)
        {
            if (_isRead 
                && IsColumnUpdatable(i)
                )
                if (IsColumnUpdatable(i))
                    m_dataWrappers[i].DBNull = true;
                else
                    throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
            else
                throw ADP.DataReaderNoData();
        }

        /// <summary>
        /// Check if the column has been set to its Default value. Used to check if an IdentityColumn
        /// or a non-identity column has been explicitly set with IdentityInsert OFF.
        /// </summary>
        internal bool IsSetAsDefault(int i)
        {
            // Needs a current row. The wrapper reports whether the column was set to its default
            // value.
            if (_isRead)
                return m_dataWrappers[i].IsSetAsDefault();
            else
                throw ADP.DataReaderNoData();
        }

        /// <summary>
        /// Needs a current row and an updatable column. A DB2_390 server must report major version
        /// 9 or later; other server types are not version-checked. For example, a DB2_390 server at
        /// version 8 throws InvalidOperation("SetDefault").
        /// </summary>
        internal void SetDefault(int i) 
        {
            if ( _isRead ) 
                if ( IsColumnUpdatable(i) )
                {
                    DB2Connection conn = _cmdWrapper._connection;
                    if (conn.eServerType != DB2ServerTypes.DB2_390 || conn.ServerMajorVersion >= 9)
                        m_dataWrappers[i].SetDefault();
                    else
                        throw ADP.InvalidOperation("SetDefault");
                }
                else
                    throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);

            else
                throw ADP.DataReaderNoData();
        } // SetDefault

        /// <remarks>
        /// IDataRecord.GetByte
        /// </remarks>
        public byte GetByte(int i)
        {
            // Unconditionally throws InvalidCast after tracing. GetBoolean, GetGuid and the
            // matching internal setters behave the same way.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890149u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890149u, 0, tid);
            throw ADP.InvalidCast();
        }
        
        internal void SetByte(int i, byte value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890717u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890717u, 0, tid);
            throw ADP.InvalidCast();
        }

        /// <remarks>
        /// IDataRecord.GetChar
        /// </remarks>
        public char GetChar(int i)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890148u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890148u, 0, tid);
            
            // Tracing exits before the body runs. When the reader is not caching, the wrapper's
            // force-cache flag is set before its character value is read.
            if (_isRead)
            {
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();
                if (!CacheData)
                    m_dataWrappers[i].m_forceCacheData = true;
                return m_dataWrappers[i].GetCharValue();
            }
            else
                throw ADP.DataReaderNoData();
        }
        
        /// <summary>
        /// Needs a current row and an updatable column. The wrapper's checked setter validates the
        /// value.
        /// </summary>
        internal void SetChar(int i, char value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890719u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetCharValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890719u, 0, tid);
            }
        }
        /// <remarks>
        /// IDataRecord.GetInt16
        /// </remarks>
        public short GetInt16(int i)
        {
            // Same shape as the other numeric getters: current row, ordinal range, then the
            // wrapper's Int16Value. The trace exit in finally runs on both return and throw.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890136u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].Int16Value;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890136u, 0, tid);
            }
        }
        
        /// <summary>
        /// The setters all share this shape: current row, then IsColumnUpdatable, then the
        /// wrapper's checked setter for the type. The exceptions are DataReaderNoData and
        /// ColumnNotUpdatable.
        /// </summary>
        internal void SetInt16(int i, short value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890742u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt16ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890742u, 0, tid);
            }
        }

        // DB2Int16
        public DB2Int16 GetDB2Int16(int i)
        {
            // A null column yields DB2Int16.Null only when its wrapper type is Int16. Any other
            // wrapper type throws InvalidCast. A non-null value is wrapped from Int16Value, so the
            // wrapper decides what conversions it allows.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890619u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.Int16)
                            return DB2Int16.Null;
                        else
                            throw ADP.InvalidCast();
                    return new DB2Int16(m_dataWrappers[i].Int16Value);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890619u, 0, tid);
            }
        }

        internal void SetDB2Int16(int i, DB2Int16 value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890726u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2Int16ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890726u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetInt32
        /// </remarks>
        public int GetInt32(int i)
        {
            // Returns the wrapper's Int32Value after the row and range checks.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890137u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].Int32Value;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890137u, 0, tid);
            }
        }
        
        internal void SetInt32(int i, int value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890743u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt32ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890743u, 0, tid);
            }
        }

        // DB2Int32
        public DB2Int32 GetDB2Int32(int i)
        {
            // A null yields DB2Int32.Null only for an Int32 wrapper. For example, a null column
            // with an Int64 wrapper throws InvalidCast here, while GetDB2Int64 would return
            // DB2Int64.Null.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890620u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.Int32)
                            return DB2Int32.Null;
                        else
                            throw ADP.InvalidCast();
                    return new DB2Int32(m_dataWrappers[i].Int32Value);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890620u, 0, tid);
            }
        }
        
        internal void SetDB2Int32(int i, DB2Int32 value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890727u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2Int32ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890727u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetInt64
        /// </remarks>
        public long GetInt64(int i)
        {
            // Returns the wrapper's Int64Value after the row and range checks.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890138u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].Int64Value;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890138u, 0, tid);
            }
        }
        
        internal void SetInt64(int i, long value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890744u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt64ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890744u, 0, tid);
            }
        }

        // DB2Int64
        public DB2Int64 GetDB2Int64(int i)
        {
            // A null yields DB2Int64.Null only for an Int64 wrapper; other wrapper types throw
            // InvalidCast.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890621u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.Int64)
                            return DB2Int64.Null;
                        else
                            throw ADP.InvalidCast();
                    return new DB2Int64(m_dataWrappers[i].Int64Value);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890621u, 0, tid);
            }
        }
        
        internal void SetDB2Int64(int i, DB2Int64 value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890728u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2Int64ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890728u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetBoolean
        /// </remarks>
        public bool GetBoolean(int i)
        {
            // Unconditionally throws InvalidCast after tracing.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890147u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890147u, 0, tid);
            throw ADP.InvalidCast();
        }
        
        internal void SetBoolean(int i, bool value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890716u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890716u, 0, tid);
            throw ADP.InvalidCast();
        }

        
        /// <remarks>
        /// IDataRecord.GetFloat
        /// </remarks>
        public float GetFloat(int i)
        {
            // Returns the wrapper's SingleValue after the row and range checks.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890139u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].SingleValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890139u, 0, tid);
            }
        }
        
        internal void SetFloat(int i, float value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890740u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetSingleValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890740u, 0, tid);
            }
        }

        // DB2Real
        public DB2Real GetDB2Real(int i)
        {
            // Both null and non-null values require a Single wrapper. Any other wrapper type
            // throws InvalidCast, unlike GetFloat, which reads SingleValue without a type check.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890622u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.Single)
                            return DB2Real.Null;
                        else
                            throw ADP.InvalidCast();
                    if (m_dataWrappers[i].DWType == DWTypes.Single)
                        return new DB2Real(m_dataWrappers[i].SingleValue);
                    throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890622u, 0, tid);
            }
        }
        
        internal void SetDB2Real(int i, DB2Real value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890729u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2RealValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890729u, 0, tid);
            }
        }

        // DB2Real370
        public DB2Real370 GetDB2Real370(int i)
        {
            // There is no explicit range check, but IsDBNull performs one before the wrapper is
            // indexed. A null yields DB2Real370.Null only for a DB2Real370 wrapper.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891076u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DB2Real370)
                            return DB2Real370.Null;
                        else
                            throw ADP.InvalidCast();
                    return m_dataWrappers[i].DB2Real370Value;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446891076u, 0, tid);
            }
        }
        
        internal void SetDB2Real370(int i, DB2Real370 value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891077u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2Real370ValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446891077u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetDate
        /// </remarks>
        public DateTime GetDate(int i)
        {
            // Only DateTime wrappers are accepted. Any other type throws InvalidCast, whereas
            // GetDateTime reads DateTimeValue without checking the type.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890142u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                        return m_dataWrappers[i].DateTimeValue;
                    else
                        throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890142u, 0, tid);
            }
        }
        
        /// <summary>
        /// Beyond the usual setter checks, the wrapper must be of DateTime type or InvalidCast is
        /// thrown.
        /// </summary>
        internal void SetDate(int i, DateTime value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890735u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                            m_dataWrappers[i].SetDateTimeValueChecked(value);
                        else
                            throw ADP.InvalidCast();
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890735u, 0, tid);
            }
        }

        // DB2Date
        public DB2Date GetDB2Date(int i)
        {
            // A null yields DB2Date.Null only for a DateTime wrapper. A non-null value comes from
            // the wrapper's DB2DateValue.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890625u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                            return DB2Date.Null;
                        else
                            throw ADP.InvalidCast();
                    return m_dataWrappers[i].DB2DateValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890625u, 0, tid);
            }
        }
        
        internal void SetDB2Date(int i, DB2Date value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890723u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2DateValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890723u, 0, tid);
            }
        }

        /// <summary>
        /// Returns the wrapper's DateTimeValue after the row and range checks, with no wrapper-type
        /// check.
        /// </summary>
        public DateTime GetDateTime(int i)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890144u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].DateTimeValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890144u, 0, tid);
            }
        }

        internal void SetDateTime(int i, DateTime value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890736u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDateTimeValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890736u, 0, tid);
            }
        }

        // DB2TimeStamp
        public DB2TimeStamp GetDB2TimeStamp(int i)
        {
            // A null yields DB2TimeStamp.Null only for a DB2TimeStamp wrapper; other types throw
            // InvalidCast.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890627u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp)
                            return DB2TimeStamp.Null;
                        else
                            throw ADP.InvalidCast();
                    return m_dataWrappers[i].DB2TimeStampValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890627u, 0, tid);
            }
        }
        
        internal void SetDB2TimeStamp(int i, DB2TimeStamp value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890722u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2TimeStampValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890722u, 0, tid);
            }
        }
        
        /// <remarks>
        /// IDataRecord.GetDecimal
        /// </remarks>
        public decimal GetDecimal(int i)
        {
            // Reads through the wrapper's DB2Decimal value and returns its ValueApproximate
            // property.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890141u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].DB2DecimalValue.ValueApproximate;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890141u, 0, tid);
            }
        }
        
        internal void SetDecimal(int i, decimal value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890737u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDecimalValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890737u, 0, tid);
            }
        }

        // DB2Decimal
        public DB2Decimal GetDB2Decimal(int i)
        {
            // A null yields DB2Decimal.Null only for a DB2Decimal wrapper. A non-null value is
            // returned as the wrapper holds it.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890624u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal)
                            return DB2Decimal.Null;
                        else
                            throw ADP.InvalidCast();
                    return m_dataWrappers[i].DB2DecimalValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890624u, 0, tid);
            }
        }
        
        internal void SetDB2Decimal(int i, DB2Decimal value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890724u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2DecimalValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890724u, 0, tid);
            }
        }

        // DB2DecimalFloat
        public DB2DecimalFloat GetDB2DecimalFloat(int i)
        {
            // The range failure here comes from ADP.IndexOutOfRange(i) instead of a bare
            // IndexOutOfRangeException. A null yields DB2DecimalFloat.Null only for a
            // DB2DecimalFloat wrapper.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891194u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw ADP.IndexOutOfRange(i);
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat)
                            return DB2DecimalFloat.Null;
                        else
                            throw ADP.InvalidCast();
                    return m_dataWrappers[i].DB2DecimalFloatValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446891194u, 0, tid);
            }
        }

        internal void SetDB2DecimalFloat(int i, DB2DecimalFloat value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891195u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2DecimalFloatValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446891195u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetDouble
        /// </remarks>
        public double GetDouble(int i)
        {
            // Returns the wrapper's DoubleValue after the row and range checks.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890140u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].DoubleValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890140u, 0, tid);
            }
        }
        
        internal void SetDouble(int i, double value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890739u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDoubleValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890739u, 0, tid);
            }
        }

        // DB2Double
        public DB2Double GetDB2Double(int i)
        {
            // A null yields DB2Double.Null for Double or DB2DecimalFloat wrappers. A non-null
            // value is built from DoubleValue.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890623u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.Double || m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat)
                            return DB2Double.Null;
                        else
                            throw ADP.InvalidCast();
                    return new DB2Double(m_dataWrappers[i].DoubleValue);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890623u, 0, tid);
            }
        }
        
        internal void SetDB2Double(int i, DB2Double value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890725u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2DoubleValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890725u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetGuid
        /// </remarks>
        public Guid GetGuid(int i)
        {
            // Unconditionally throws InvalidCast after tracing.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890145u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890145u, 0, tid);
            throw ADP.InvalidCast();
        }
        
        internal void SetGuid(int i, Guid value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890741u, 11u, 0, i);
            if (bTrace)
                DB2Trace.PDExit(446890741u, 0, tid);
            throw ADP.InvalidCast();
        }

        /// <remarks>
        /// IDataRecord.GetString
        /// </remarks>
        public string GetString(int i)
        {
            // XML columns are read as a whole document through DB2Xml.GetString. For other columns
            // the wrapper is forced to cache for this one call, and the flag is cleared
            // afterwards. The connection latch is held throughout when latching is on.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890146u, 11u, 0, i);
            bool bLocked = false;
            try
            {
                if (_bUseLatch)
                {
                    if (Connection != null)
                    {
                        Connection.GetLatchIfConfigured("DB2DataReader.GetString");    // possible exception here.
                        bLocked = true;
                    }

                }
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    string retStr = null;
                    if (m_dataWrappers[i].DWType == DWTypes.XmlBytes || m_dataWrappers[i].DWType == DWTypes.XmlStream)
                        retStr = m_dataWrappers[i].DB2XmlValue().GetString();
	                else
	                {
                        if (!CacheData)
                            m_dataWrappers[i].m_forceCacheData = true;
                        retStr = m_dataWrappers[i].GetStringValue();
                        m_dataWrappers[i].m_forceCacheData = false;
                    }
                    return retStr;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (Connection != null)
                {
                    if (bLocked)
                        Connection.ReleaseLatchIfConfigured("DB2DataReader.GetString");
                }
                if (bTrace)
                    DB2Trace.PDExit(446890146u, 0, tid);
            }
        }
        
        // DB2String
        public DB2String GetDB2String(int i)
        {
            // Only non-LOB String wrappers are accepted, so CLOB and XML columns throw
            // InvalidCast. The text comes from GetString, which takes the latch itself.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890628u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (m_dataWrappers[i].DWType == DWTypes.String && !m_sqlddPrefOutput[i].IsLob)
                    {
                        if (IsDBNull(i))
                            return DB2String.Null;
                        else
                            return new DB2String(GetString(i));
                    }
                    else
                        throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890628u, 0, tid);
            }
        }
        
        internal void SetString(int i, string value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890746u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetStringValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890746u, 0, tid);
            }
        }
        
        /// <summary>
        /// LOB columns reject a DB2String with InvalidCast even when updatable.
        /// </summary>
        internal void SetDB2String(int i, DB2String value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890730u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        if (!m_sqlddPrefOutput[i].IsLob)
                            m_dataWrappers[i].SetDB2StringValueChecked(value);
                        else
                            throw ADP.InvalidCast();
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890730u, 0, tid);
            }
        }

        /// <remarks>
        /// IDataRecord.GetTime
        /// </remarks>
        public TimeSpan GetTime(int i)
        {
            // Returns the wrapper's TimeSpanValue. GetTimeSpan does the same.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890143u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].TimeSpanValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890143u, 0, tid);
            }
        }
        
        internal void SetTime(int i, TimeSpan value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890747u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetTimeSpanValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890747u, 0, tid);
            }
        }

        // DB2Time
        public DB2Time GetDB2Time(int i)
        {
            // A null yields DB2Time.Null only for a TimeSpan wrapper. A non-null value is built
            // from TimeSpanValue.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890626u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (IsDBNull(i))
                        if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                            return DB2Time.Null;
                        else
                            throw ADP.InvalidCast();
                    return new DB2Time(m_dataWrappers[i].TimeSpanValue);
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890626u, 0, tid);
            }
        }
        
        internal void SetDB2Time(int i, DB2Time value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890731u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2TimeValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890731u, 0, tid);
            }
        }
        
        // TimeSpan
        public TimeSpan GetTimeSpan(int i)
        {
            // Same as GetTime, traced under its own entry.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890174u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    return m_dataWrappers[i].TimeSpanValue;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890174u, 0, tid);
            }
        }
        
        internal void SetTimeSpan(int i, TimeSpan value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890748u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetTimeSpanValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890748u, 0, tid);
            }
        }

        /// <summary>
        /// Checks run in order: open, row present, not null, dataIndex at most int.MaxValue, then
        /// non-negative bufferIndex and length, then ordinal range. Only after these is the latch
        /// taken.
        /// </summary>
        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890151u, 5u, 0, "i = " + i + 
                        "; dataIndex = " + dataIndex + "; buffer = " + buffer + "; bufferIndex = " + bufferIndex + "; length = " + length);
            bool bLocked = false;
            try
            {
                if (IsClosed)
                    throw ADP.DataReaderNoData();
                if (!_isRead)
                    throw ADP.DataReaderNoData();
                if (IsDBNull(i))
                    throw ADP.InvalidCast();
                if (dataIndex > int.MaxValue)
                    throw ADP.InvalidSourceBufferIndex(0, dataIndex);
                if (bufferIndex < 0)
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                if (length < 0)
                    throw ADP.ArgumentOutOfRange("length");
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();

                if (_bUseLatch)
                {
                    if (Connection != null)
                    {
                        Connection.GetLatchIfConfigured("DB2DataReader.GetBytes");    // possible exception here.
                        bLocked = true;
                    }
                }
                // Binary, byte and row-id columns are read through a DB2Blob, and XML through a
                // DB2Xml. Without SequentialAccess the whole value is requested into the cache at
                // once.
                if (m_dataWrappers[i].DWType == DWTypes.BinaryStream || m_dataWrappers[i].DWType == DWTypes.Bytes
                    || m_dataWrappers[i].DWType == DWTypes.RowId)
                {
                    DB2Blob  lobValue = m_dataWrappers[i].DB2BlobValue();

                    if (!IsBehavior(CommandBehavior.SequentialAccess)) // get it in one shot
                        lobValue.RequestCacheData();
                    // A null buffer returns the total length, as IDataRecord callers expect. For
                    // example, a 10-byte value with buffer null returns 10, and length 0 returns 0
                    // without reading.
                    if (buffer == null)
                        return lobValue.Length;
                    if (length == 0)
                        return (long)0;
                    long retValue = lobValue.GetBytes(dataIndex, buffer, bufferIndex, length);
                    return retValue;
                }
                else if ((m_dataWrappers[i].DWType == DWTypes.XmlStream) || (m_dataWrappers[i].DWType == DWTypes.XmlBytes))
                {
                    DB2Xml lobValue = m_dataWrappers[i].DB2XmlValue();
                    if (!IsBehavior(CommandBehavior.SequentialAccess))
                        lobValue.RequestCacheData();
                    if (buffer == null)
                        return lobValue.Length;
                    if (length == 0)
                        return (long)0;
                    long retValue = lobValue.GetBytes(dataIndex, buffer, bufferIndex, length);
                    return retValue;
                }
                else  
                    throw ADP.InvalidCast();
            }
            finally
            {
                if (Connection != null)
                {
                    if (bLocked)
                        Connection.ReleaseLatchIfConfigured("DB2DataReader.GetBytes");
                }
                if (bTrace)
                    DB2Trace.PDExit(446890151u, 0, tid);
            }
        }

        // DB2Binary
        public DB2Binary GetDB2Binary(int i)
        {
            // Only non-LOB Bytes wrappers are accepted; a BLOB column throws InvalidCast, and
            // GetDB2Blob is the call for it.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890629u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (m_dataWrappers[i].DWType == DWTypes.Bytes && !m_sqlddPrefOutput[i].IsLob)
                    {
                        if (IsDBNull(i))
                            return DB2Binary.Null;
                        return new DB2Binary(m_dataWrappers[i].GetBytesValue());
                    }
                    else
                        throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890629u, 0, tid);
            }
        }

        //DB2RowId
        public DB2RowId GetDB2RowId(int i)
        {
            // Only RowId wrappers are accepted. A null yields DB2RowId.Null, otherwise the value
            // is built from the wrapper's bytes.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891084u, 11u, 0, i);
            try
            {
                if (_isRead)
                {
                    if (m_dataWrappers[i].DWType == DWTypes.RowId)
                    {
                        if (IsDBNull(i)) return DB2RowId.Null;
                        return new DB2RowId(m_dataWrappers[i].GetBytesValue());
                    }
                    else throw ADP.InvalidCast();
                }
                else throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace) DB2Trace.PDExit(446891084u, 0, tid);
            }
        }

        /// <summary>
        /// LOB columns reject a byte array with InvalidCast even when updatable.
        /// </summary>
        internal void SetBytes(int i, byte[] value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890718u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        if (!m_sqlddPrefOutput[i].IsLob)
                            m_dataWrappers[i].SetBytesValueChecked(value);
                        else
                            throw ADP.InvalidCast();
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890718u, 0, tid);
            }
        }

        internal void SetDB2Binary(int i, DB2Binary value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890721u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        if (!m_sqlddPrefOutput[i].IsLob)
                            m_dataWrappers[i].SetDB2BinaryValueChecked(value);
                        else
                            throw ADP.InvalidCast();
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890721u, 0, tid);
            }
        }

        internal void SetDB2RowId(int i, DB2RowId value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891085u, 11u, 0, i);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDB2RowIdValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446891085u, 0, tid);
            }
        }

        /// <summary>
        /// Validation order matches GetBytes. Character streams and string columns are read through
        /// a DB2Clob; every other type throws InvalidCast. A null buffer returns the total length
        /// in characters.
        /// </summary>
        public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890150u, 5u, 0, "i = " + i + 
                        "; dataIndex = " + dataIndex + "; buffer = " + buffer + "; bufferIndex = " + bufferIndex + "; length = " + length);
            bool bLocked = false;
            try
            {
                if (IsClosed)
                    throw ADP.DataReaderNoData();
                if (!_isRead)
                    throw ADP.DataReaderNoData();
                if (IsDBNull(i))
                    throw ADP.InvalidCast();
                if (dataIndex > int.MaxValue)
                    throw ADP.InvalidSourceBufferIndex(0, dataIndex);
                if (bufferIndex < 0)
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                if (length < 0)
                    throw ADP.ArgumentOutOfRange("length");
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();
                if (_bUseLatch)
                    if (Connection != null)
                    {
                        Connection.GetLatchIfConfigured("DB2DataReader.GetChars");    // possible exception here.
                        bLocked = true;
                    }

                if (m_dataWrappers[i].DWType == DWTypes.CharacterStream || m_dataWrappers[i].DWType == DWTypes.String)
                {
                    DB2Clob lobValue = m_dataWrappers[i].DB2ClobValue();

                    if (!IsBehavior(CommandBehavior.SequentialAccess)) // get it in one shot
                        lobValue.RequestCacheData();
                    if (buffer == null)
                        return lobValue.Length;
                    if (length == 0)
                        return (long)0;
                    long retValue = lobValue.GetChars(dataIndex, buffer, bufferIndex, length);
                    return retValue;
                }
                else
                    throw ADP.InvalidCast();
            }
            finally
            {
                if (Connection != null)
                {
                    if (bLocked)
                        Connection.ReleaseLatchIfConfigured("DB2DataReader.GetChars");
                }
                if (bTrace)
                    DB2Trace.PDExit(446890150u, 0, tid);
            }
        }

        /// <summary>
        /// Range-checks the column, then builds a normal reader that leaves this reader open when
        /// it finishes.
        /// </summary>
        public XmlReader GetXmlReader(int column)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890278u, 11u, 0, column);
            try
            {
                if (_isRead)
                {
                    if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    XmlReader val = GetXmlReader(column, false, false);
                    return val;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890278u, 0, tid);
            }
        }

        /// <summary>
        /// Needs a current row and an updatable column. The wrapper's checked setter takes the
        /// character array.
        /// </summary>
        internal void SetChars(int i, char[] value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890720u, 11u, 0, i);
            try
            {
                if (_isRead )
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetCharsValueChecked(value);
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890720u, 0, tid);
            }
        }

        // internal used when reading xss.
        internal XmlReader GetXmlSaxReader(int i)
        {
            // Uses the SAX path of GetXmlReader and leaves the data reader open.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446890365u);
            XmlReader val = GetXmlReader(i, true, false);
            if (bTrace)
                DB2Trace.PDExit(446890365u, 0, tid);
            return val;
        }

        /// <summary>
        /// The column must be non-null and of a type valid for an XML reader. Binary and XML
        /// columns are read as a byte stream; other columns through a DB2TextReader. bCloseDR is
        /// passed on, so the stream or text reader can close this reader when it finishes.
        /// </summary>
        internal XmlReader GetXmlReader(int column, bool bSax, bool bCloseDR)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446890438u);
            XmlReader val = null;
            if (_isClosed || !_isRead || IsDBNull(column))
                throw ADP.DataReaderNoData();
            if (!DB2DataDescriptor.DDTypeValidForXmlReader((DDTypes)sqlddDefOutput[column].DDtype))
                throw ADP.InvalidCast();

            if (GetFieldType(column) == typeof(byte[]) || GetDB2Type(column) == DB2Type.Xml)
            {
                // The bits set in tid only record the chosen branch for the exit trace.
                if (bTrace) tid |= 16ul;
                DB2Stream db2Stream = new DB2Stream(this, column, bCloseDR, m_dataWrappers[column].IsXml);
                val = new DB2XmlTextReader(db2Stream);
            }
            else
            {
                DB2TextReader textReader = new DB2TextReader(this, column, bCloseDR);
                if (!bSax) // normal 
                {
                    if (bTrace) tid |= 512ul;
                    val = new DB2XmlTextReader(textReader);
                }
                else
                {
                    if (bTrace) tid |= 16384ul;
                } // SAX - GetXss
            }
            if (bTrace)
                DB2Trace.PDExit(446890438u, 0, tid);
            return val;
        }

        /// <summary>
        /// Needs an open reader with a current row. The stream reads column i from this reader and
        /// can close it when bCloseDR is set.
        /// </summary>
        internal Stream GetStream(int i, bool bCloseDR)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446890389u);
            try
            {
                if (IsClosed || !_isRead)
                    throw ADP.DataReaderNoData();

                DB2Stream db2Stream = new DB2Stream(this, i, bCloseDR, m_dataWrappers[i].IsXml);
                return db2Stream;
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890389u, 0, tid);
            }
        }

        /// <summary>
        /// Checks the row, the range and that the column type allows streaming, then returns a
        /// stream that leaves the reader open.
        /// </summary>
        public Stream GetStream(int column)
        {
            try
            {
                if (!_isRead)
                    throw ADP.DataReaderNoData();
                if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();
                if (!DB2DataDescriptor.DDTypeValidForStream((DDTypes)m_sqlddPrefOutput[column].DDtype))
                    throw ADP.InvalidCast();
                return GetStream(column, false);
            }
            finally
            {
            }
        }
        //DB2Xml
        public DB2Xml GetDB2Xml(int column)
        {
            // Null values are not registered, since there is nothing to mark out of scope. Others
            // are tracked so the next Read flags them.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890633u, 11u, 0, column);
            DB2Xml db2Xml;
            if (_isRead)
            {
                if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();

                db2Xml = m_dataWrappers[column].DB2XmlValue();
                if (!db2Xml.IsNull)
                    AddDb2LobObjectToList(column, db2Xml);
            }
            else
                throw ADP.DataReaderNoData();
            if (bTrace)
                DB2Trace.PDExit(446890633u, 0, tid);
            return db2Xml;            
        }

        /// <summary>
        /// Returns a DB2Xml whose data is requested to be cached.
        /// </summary>
        /// <remarks>
        /// This method should only be used in situations where the desire is 
        /// to make an immediate copy of all the data in a DB2Xml, such as  
        /// string s = db2xml.GetString();
        /// Any other use could result in memory crunch.
        /// </remarks>
        public DB2Xml GetDB2XmlForReturn(int column)
        {
            // Asks the object to cache all of its data before returning, then registers it like
            // GetDB2Xml does.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890633u, 11u, 0, column);
            DB2Xml db2Xml;
            if (_isRead)
            {
                if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                    throw new IndexOutOfRangeException();

                db2Xml = m_dataWrappers[column].DB2XmlValue();
                db2Xml.RequestCacheData();
                if (!db2Xml.IsNull)
                    AddDb2LobObjectToList(column, db2Xml);
            }
            else
                throw ADP.DataReaderNoData();
            if (bTrace)
                DB2Trace.PDExit(446891261u, 0, tid);
            return db2Xml;
        }

        /// <summary>
        /// Writes only when the output type code, with its nullable bit masked, is the XML code.
        /// For example, 115 &amp; 0xFFFE = 114, so a nullable XML column is written; any other type
        /// is skipped without error.
        /// </summary>
        internal void SetDB2Xml(int column, DB2Xml value)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890734u, 11u, 0, column);
            try
            {
                if (_isRead)
                    if (IsColumnUpdatable(column))
                    {
                        if ((m_outputDD[column].DDtype & 0xFFFE) == 114)   // xml type, nullable bit masked
                            m_dataWrappers[column].SetDB2XmlValueChecked(value);
                    }
                    else
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[column].Name);
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890734u, 0, tid);
            }
        }

        /// <summary>
        /// Requires the descriptor's LOB flag. A non-LOB binary column throws InvalidCast, and
        /// GetDB2Binary is the call for it.
        /// </summary>
        public DB2Blob GetDB2Blob(int i)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891204u, 11u, 0, i);
            DB2Blob retVal;
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (m_sqlddPrefOutput[i].IsLob)
                    {
                        retVal = m_dataWrappers[i].DB2BlobValue();
                        if (!retVal.IsNull)
                            AddDb2LobObjectToList(i, retVal);
                    }
                    else
                        throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally {
                if (bTrace)
                    DB2Trace.PDExit(446891204u, 0, tid);
            }
            return retVal;
        }

        // DB2Clob
        public DB2Clob GetDB2Clob(int i)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446891205u, 11u, 0, i);
            DB2Clob retVal;
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    if (m_sqlddPrefOutput[i].IsLob)
                    {
                        retVal = m_dataWrappers[i].DB2ClobValue();
                        if (!retVal.IsNull)
                            AddDb2LobObjectToList(i, retVal);
                    }
                    else
                        throw ADP.InvalidCast();
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally {
                if (bTrace)
                    DB2Trace.PDExit(446891205u, 0, tid);
            }
            return retVal;
        }

        /// <summary>
        /// Creates one command on the connection on first use. Later calls clear its text and
        /// parameters, so callers always get an empty command.
        /// </summary>
        internal DB2Command GetCachedXmlSchemaCommand()
        {
            if (_xmlSchemaCommand == null)
                _xmlSchemaCommand = Connection.CreateCommand();
            else
            {
                _xmlSchemaCommand.CommandText = string.Empty;
                _xmlSchemaCommand.Parameters.Clear();
            }
            return _xmlSchemaCommand;
        }

        // Xml
        public XmlSchemaCollection GetXmlSchemaCollection(int column)
        {
            // Range-checks, then looks up the column's xsrobjectid through a query and returns the
            // connection's schema collection for it.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890613u, 11u, 0, column);
            try
            {
                if (_isRead)
                {
                    if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    XmlSchemaCollection val = (XmlSchemaCollection)GetXmlSchemaSetOrCollection(column, false);
                    return val;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890613u, 0, tid);
            }
        }
        
        /// <summary>
        /// Passes the id straight through. An id of 0 or below yields null.
        /// </summary>
        public XmlSchemaCollection GetXmlSchemaCollection(long xsrObjectId)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890614u, 5u, 0, xsrObjectId.ToString());
            try
            {
                if (_isRead)
                {
                    XmlSchemaCollection val = (XmlSchemaCollection)GetXmlSchemaSetOrCollection(xsrObjectId, false);
                    return val;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890614u, 0, tid);
            }
        }
        
        /// <summary>
        /// A null id throws InvalidCast and an id of 0 yields null.
        /// </summary>
        public XmlSchemaCollection GetXmlSchemaCollection(DB2XsrObjectId xsrObjectId)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890615u, 5u, 0, xsrObjectId.Value.ToString());
            try
            {
                if (_isRead)
                {
                    XmlSchemaCollection val = (XmlSchemaCollection)GetXmlSchemaSetOrCollection(xsrObjectId, false);
                    return val;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890615u, 0, tid);
            }
        }

        // DB2XsrObjectId
        public DB2XsrObjectId GetDB2XsrObjectId(int column)
        {
            // A null Int64 column yields default(DB2XsrObjectId); a null of any other type throws
            // InvalidCast. A non-null value is read through GetInt64.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry1(446890616u, 11u, 0, column);
            try
            {
                if (_isRead)
                {
                    if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                        throw new IndexOutOfRangeException();
                    DB2XsrObjectId val;
                    if (IsDBNull(column))
                        if (m_dataWrappers[column].DWType == DWTypes.Int64)
                        {
                            if (bTrace) tid |= 512ul;
                            val = default(DB2XsrObjectId);
                        }
                        else
                            throw ADP.InvalidCast();
                    else
                    {
                        if (bTrace) tid |= 16384ul;
                        val = new DB2XsrObjectId(GetInt64(column));
                    }
                    return val;
                }
                else
                    throw ADP.DataReaderNoData();
            }
            finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446890616u, 0, tid);
            }
        }

        /// <summary>
        /// Not supported on DB2_390 servers. The lookup command is built from the column's name,
        /// and the scalar it returns is the schema id. A DBNull result throws InvalidCast;
        /// otherwise the id is cast to long and passed to the connection.
        /// </summary>
        private Object GetXmlSchemaSetOrCollection(int col, bool bSchemaSet)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry2(446825094u, 11u, 0, col, 32u, 0, bSchemaSet);
            if (Connection.eServerType != DB2ServerTypes.DB2_390)
            {

                if (_xmlSchemaCommandBuilder == null)
                    _xmlSchemaCommandBuilder = new CommandBuilder();
                DB2Command xsrObjectIdCommand = _xmlSchemaCommandBuilder.BuildXsrObjectIdCommand(this.sqlddDefColInfo[col].Name, this);
                if (bTrace)
                    DB2Trace.PDData1(446825094u, 100u, 5u, 0, xsrObjectIdCommand.CommandText);
                Object tmp = xsrObjectIdCommand.ExecuteScalar();        // get xsrobjectid for column.
                if (!Convert.IsDBNull(tmp))
                    tmp = Connection.GetXmlSchemaSetOrCollection(null, null, (long)tmp, bSchemaSet); // get actuall xmlschemacollection if not null
                else
                    throw ADP.InvalidCast();
                if (bTrace)
                    DB2Trace.PDExit(446825094u, 0, tid);
                return tmp;
            }
            else throw ADP.NotSupported();
        }

        /// <summary>
        /// Not supported on DB2_390 servers. Non-positive ids yield null without a server call.
        /// </summary>
        private Object GetXmlSchemaSetOrCollection(long id, bool bSchemaSet)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry2(446825095u, 5u, 0, id.ToString(), 32u, 0, bSchemaSet);
            if (Connection.eServerType != DB2ServerTypes.DB2_390)
            {
                Object tmp = null;
                if (id > 0)
                    tmp = Connection.GetXmlSchemaSetOrCollection(null, null, id, bSchemaSet);
                if (bTrace)
                    DB2Trace.PDExit(446825095u, 0, tid);
                return tmp;
            }
            else throw ADP.NotSupported();
        }

        /// <summary>
        /// Not supported on DB2_390 servers. A null id throws InvalidCast, 0 yields null, and any
        /// other value is passed to the connection.
        /// </summary>
        private Object GetXmlSchemaSetOrCollection(DB2XsrObjectId xsrObjectId, bool bSchemaSet)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry2(446825096u, 5u, 0, xsrObjectId.Value.ToString(), 32u, 0, bSchemaSet);
            if (Connection.eServerType != DB2ServerTypes.DB2_390)
            {
                Object tmp = null;
                if (xsrObjectId.IsNull)
                    throw ADP.InvalidCast();
                else if (xsrObjectId.Value == 0)
                    tmp = null;
                else
                    tmp = Connection.GetXmlSchemaSetOrCollection(null, null, xsrObjectId.Value, bSchemaSet);
                if (bTrace)
                    DB2Trace.PDExit(446825096u, 0, tid);
                return tmp;
            }
            else throw ADP.NotSupported();
        }

        /// <summary>
        /// CLI column numbers are 1-based, hence iColumn + 1. The numeric attribute comes back in
        /// iRetVal. On failure the error is raised only for the THROW handler; otherwise -1 is
        /// returned.
        /// </summary>
        private int GetColAttribute(int iColumn, DB232.SQL_DESC v3FieldId, DB232.SQL_COLUMN v2FieldId, DB232.HANDLER handler)
        {
	        short fHandlePtr;
	        IntPtr iRetVal = IntPtr.Zero;

            DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLColAttributeW(_stmt, (short)(iColumn + 1), (short)v3FieldId, _buffer.Ptr, (short)_buffer.Length, out fHandlePtr, out iRetVal);
	        if (retcode != DB232.RETCODE.SUCCESS)
	        {
		        if (handler == DB232.HANDLER.THROW)
			        Connection.HandleError(_stmt, DB232.SQL_HANDLE.STMT, retcode);

		        return -1;
	        }

            GC.KeepAlive(this);
            return (int)iRetVal.ToInt64();
        }

        /// <summary>
        /// The buffer is zeroed first so a stale string is never read. A canceling command yields
        /// an empty string. A failure or zero length yields null unless the handler throws. The
        /// byte length is halved for UTF-16; for example, 10 bytes become 5 characters.
        /// </summary>
        private string GetColAttributeStr(int i, DB232.SQL_DESC v3FieldId, DB232.SQL_COLUMN v2FieldId, DB232.HANDLER handler)
        {
	        DB232.RETCODE retcode;
	        short cbLengthPtr = 0;
	        IntPtr pNumAttrib = IntPtr.Zero;
	        Marshal.WriteInt16(_buffer.Ptr, (short)0);

            /* Fix for Defect 113862. Should return Empty string if SQLCancel has been 
                called despite the SQLColAttributeW returning success. */
            if (null != command && command.Canceling)
                return "";

            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLColAttributeW(_stmt, (short)(i+1), (short)v3FieldId, _buffer.Ptr, (short) _buffer.Length, out cbLengthPtr, out pNumAttrib);

            if ((DB232.RETCODE.SUCCESS != retcode)||(cbLengthPtr == 0))
			{
				if (handler == DB232.HANDLER.THROW)
					Connection.HandleError(_stmt, DB232.SQL_HANDLE.STMT, retcode);

				GC.KeepAlive(this);
				return null;
			}

            string result = Marshal.PtrToStringUni(_buffer.Ptr, cbLengthPtr/2);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <remarks>
        /// IDataReader.Read
        /// </remarks>
        public bool Read()
        {
            // Takes the latch when configured, then returns false without fetching when the
            // command is canceling, no results remain, the behaviour is SchemaOnly, or the result
            // returns no rows.
            bool bTrace = DB2Trace.IsTraceOn();
	        if (bTrace)
                DB2Trace.PDEntry(446824554u);
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            ulong tid = 0;
            bool bLocked = false;
            try
            {
                
                if (_bUseLatch)
                {
                    if (Connection != null)
                    {
                        Connection.GetLatchIfConfigured("DB2DataReader.Read");    // possible exception here.
                        bLocked = true;
                    }

                }
	            if (IsClosed)
		            throw DataReaderClosed("Read");
    
                // If command is canceling, dont do the fetch as SQLCancel could have been called. 
                if ((null != command && command.Canceling) || (_noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult))
		            return false;
                
                // With SingleRow behaviour, a second Read after a successful one returns false.
                if (IsBehavior(CommandBehavior.SingleRow) && _isRead)
                    return false;

                try 
                {
                    // Objects handed out for the previous row are flagged before the wrappers are
                    // overwritten.
                    MarkLobObjectsOutOfScope();
                    // either semantic will do good, since for read-only read to m_hasRows will be false,
                    // branch exists for optmization
                    if (m_cursorType == DB2CursorType.ForwardOnly ) 
                    {
                        // The first forward-only Read fetches a block, copies its first row, and
                        // records m_hasRows, so a later HasRows does not fetch.
                        if (-1 == m_hasRows)
                        {
                            if (m_dataBuffer.Fetch())
                                _isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                            m_hasRows = _isRead ? 1 : 0;
                        }
                        else if (m_bFirstRowRetrieved) { 
                            _isRead = true;
                            m_bFirstRowRetrieved = false;
                        }
                        else if (_isRead) // see if there is anything left to read
                            _isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                    } // end fwd cursor
                    else
                    {
                        // For scrollable cursors, Read continues only from a position set by
                        // Fetch, HasRows or FetchPage. With _isRead false and no pending row it
                        // does nothing and returns false.
                        if (!m_bFirstRowRetrieved)
                        {
                            if (_isRead)
                                if (m_dataBuffer.EndOfRowset())
                                {
                                    _isRead = m_dataBuffer.FetchNext();
                                    if (_isRead)
                                        _isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                                }
                                else    // get up the current row but do not go to the next 
                                    _isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                        }
                        else
                        {
                            // there was a successful fetch done somewhere ahead. eg: hasrows
                            m_bFirstRowRetrieved = false;
                            _isRead = true;
                        }
                    } // end static cursor
                }// try 
                catch (Exception e) 
                {
                    // DB2Exception is rethrown unchanged. Other exceptions are passed to
                    // HandleUnknownErrors.
                    if (e is DB2Exception)
			            throw e; // no need to wrap DB2Exceptions in another to ourselves
                    else
                        DB2ConnPool.HandleUnknownErrors("DB2DataReader.Read()",  e, true);        
                }
                
                GC.KeepAlive(this);
                return _isRead;
            }
	        finally
            {
                // The result is traced in finally, so early returns and exceptions are logged too.
                DB2Trace.FncData(106, 900, _isRead);
                if (Connection != null)
                {
                    if (bLocked)
                        Connection.ReleaseLatchIfConfigured("DB2DataReader.Read");
                }
                if (bTrace)
                    DB2Trace.PDExit(446824554u, (int)retcode, tid);
            }
        }

        /// <summary>
        /// Reads the key flag from the preferred column-info descriptor, which throws
        /// DataReaderNoData when none exists.
        /// </summary>
        internal bool HasKeys
        {
            get { return (sqlddDefColInfo.HasKeys);}
        }

        /// <summary>
        /// Computed once when the descriptor has keys. It becomes 1 only if every key column can be
        /// used in a WHERE clause. For example, with three columns where column 0 is a key that
        /// cannot be used, it becomes 0. Without descriptor keys it stays -1 and returns false. It
        /// indexes metadata, so metadata must be built.
        /// </summary>
        internal bool HasKeysForValuesConcurrency
        {
            get
            {
                if (-1 == m_hasKeysForValuesConcurrency)
                {
                    if (sqlddDefColInfo.HasKeys)
                    {
                        m_hasKeysForValuesConcurrency = 1;
                        for (int i = FieldCount -1; i >= 0; i--)
                            if (metadata[i].isKeyColumn && !metadata[i].ColumnCanBeUsedInWhereClause)
                            { // null column is not acceptable for 'where' so fall back
                              // semantic for nulls on server should be just like for 
                              // null parameter values - no match
                                m_hasKeysForValuesConcurrency = 0;
                                break;
                            } // look for nulls
                    } // if haskeys
                } // if not determined
                return (1 == m_hasKeysForValuesConcurrency);
            } // get
        } // HasKeys

        /// <summary>
        /// Positions a scrollable cursor and copies the row into the wrappers. isDeleted reports
        /// whether the row it stopped on is flagged deleted. It keeps Read's early exits for
        /// canceling, no results, SchemaOnly, non-row results and SingleRow.
        /// </summary>
        internal bool Fetch(FetchDirection direction, long offset, out bool isDeleted)
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry2(446825175u, 5u, 0, direction.ToString(), 5u, 0, offset.ToString());
            isDeleted = false;
            try
            {
                
	            if (IsClosed)
		            throw DataReaderClosed("Read");
    
                // If command is canceling, dont do the fetch as SQLCancel could have been called. 
                if ((null != command && command.Canceling) || (_noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult))
		            return false;
                
                if (IsBehavior(CommandBehavior.SingleRow) && _isRead)
                    return false;
                
                switch (direction)
                {
                    case FetchDirection.First:
                        _isRead = m_dataBuffer.FetchScroll(FetchType.First, 0, 1);
                        break;
                    case FetchDirection.Last:
                        _isRead = m_dataBuffer.FetchScroll(FetchType.Last, 0, 1);
                        break;
                    case FetchDirection.Next:
                        _isRead = m_dataBuffer.FetchNext();
                        break;
                    case FetchDirection.Previous:
                        _isRead = m_dataBuffer.FetchPrevious();
                        break;
                    case FetchDirection.Relative:
                        _isRead = m_dataBuffer.FetchRelative(offset);
                        break;
                    case FetchDirection.Absolute:
                        // The caller's 1-based absolute position is passed as offset - 1; for
                        // example, Fetch(Absolute, 1) asks the buffer for position 0.
                        _isRead = m_dataBuffer.FetchScroll(FetchType.Absolute, offset - 1, 1);
                        break;
                }
                // HasRows is not obtained via Read here, so mark it.
                if (m_hasRows == -1 && _isRead)
                        m_hasRows = 1;

                DB2DataDescriptor sqldd;
                while (_isRead)
                {
                    // Rows inserted into a keyset cursor are described by a separate descriptor.
                    if (!m_dataBuffer.IsAddedRow)  // normal/deleted rows
                        sqldd = m_dataBuffer.m_outputDD;
					else                               // keyset inserted rows
                        sqldd = m_dataBuffer.InsertedRowsDD;
                    // The flag is cleared before each copy so it reflects only the row just read.
                    m_dataBuffer.IsDeletedRow = false;
                    _isRead = m_dataBuffer.GetRowData(m_dataWrappers, sqldd);
                    isDeleted = m_dataBuffer.IsDeletedRow;
                    if (!isDeleted)
                    {
                        // For values based concurrency control.
                        // 1. See if the datawrappers need to be set to null
                        //    we cannot clone or resetup the dataWrappers in the
                        //    case of where the refresh mode is set to alwaysRetriveFromServer
                        //    so we need to set the data wrapper to null wherever appropriate
                        // 2. We actually null the data wrappers here.
                        //    we inherit the columns that where previously 
                        //    keys. those that are keys afresh need metadata
                        //    and the same has been made into a parameter
                        //    for the command.
                        m_dataWrappers.InitForResultSet(m_cursorType);
                        break;
                    }
                    else // row deleted
                    {
                        // When skipping deleted rows, the cursor moves on in the direction of
                        // travel. For example, Absolute with a negative offset moves backwards,
                        // Last and Previous move backwards, and the rest move forwards. Without
                        // skipping, the loop stops on the deleted row with isDeleted true.
                        if ( m_skipDeleted )
                        switch (direction)
                        {
                        case FetchDirection.First:
                        case FetchDirection.Next:
                        case FetchDirection.Relative:
                            _isRead = m_dataBuffer.FetchNext();
                            break;
                        case FetchDirection.Absolute:
                            if ( offset >= 0 )
                                _isRead = m_dataBuffer.FetchNext();
                            else
                                _isRead = m_dataBuffer.FetchPrevious();
                            break;
                        case FetchDirection.Last:
                        case FetchDirection.Previous:
                            _isRead = m_dataBuffer.FetchPrevious();
                            break;
                        } // switch
                        else
                            break;
                    } // if not deleted
                } // while CC

                if (bTrace)
                    DB2Trace.PDData1(446825175u, 100u, 32u, 0, isDeleted);
                GC.KeepAlive(this);
                return _isRead;
            }
	        finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446825175u, (int)retcode, tid);
            }
        }

        /// <summary>
        /// Each column counts its descriptor length plus 3. For example, columns of lengths 4 and
        /// 10 give 7 + 13 = 20. The output descriptor is preferred, falling back to column info.
        /// </summary>
        internal int GuessRowSize()
        {
            DB2DataDescriptor sqldd = null;
            uint rowSize = 0;
            if (m_outputDD != null)
                sqldd = m_outputDD;
            else
                sqldd = m_colInfoDD;
            if (sqldd != null)
            {
                int numCols = sqldd.numVals;
                // ddLen + length + null.
                for (int i = 0; i < numCols; i++)
                    rowSize += sqldd[i].DDlen + 3;
            }
            return (int)rowSize;
        }

        /// <summary>
        /// Scrollable cursors fetch a page of rows starting at startRow. Forward-only cursors skip
        /// startRow rows instead. After success the first row sits in the wrappers with
        /// m_bFirstRowRetrieved set and _isRead false, so the next Read delivers it.
        /// </summary>
        internal bool FetchPage(int startRow, int numRows)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry2(446825515u, 11u, 0, startRow, 11u, 0, numRows);
            bool success;
            if (m_cursorType != DB2CursorType.ForwardOnly)
            {
                if (numRows == 0)
                {
                    // With no row count given, the page is sized to about 32767 bytes. For
                    // example, a 20-byte row gives 32767 / 20 = 1638 rows. A row wider than 32767
                    // gives 0, which becomes 1.
                    numRows = 32767/GuessRowSize();
                    if (numRows == 0)
                        numRows = 1;
                }
                if (numRows > 32767)
                    numRows = 32767;
                success = m_dataBuffer.FetchPage(startRow, numRows);
            }
            else
                success = m_dataBuffer.SkipRowData(startRow);
            if (success)
            {
                m_bFirstRowRetrieved = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                _isRead = false;
            }
            // m_hasRows comes from the copied-row flag. HasRows then answers from the cache, and
            // the return value says whether the page had a row.
            m_hasRows = m_bFirstRowRetrieved ? 1 : 0;

            if (bTrace)
                DB2Trace.PDExit1(446825515u, 0, tid, 11u, 0, m_hasRows);
            return m_hasRows > 0;
        }

        /// <summary>
        /// Called for the first result set. Wrappers are sized to the field count. A result with no
        /// columns is skipped by NextResult, which searches for the first row-returning result.
        /// </summary>
        internal void FirstResult()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824549u);
            int fieldCount = FieldCount;    // first check if more descriptors are available
            m_dataWrappers.Length = fieldCount;
            if (0 == fieldCount)
                // if not, this is not a row-returning resultset
                NextResult();               // NextResult setups row-returnning resultset
            else
                _isRowReturningResult = true;
            if (bTrace)
                DB2Trace.PDExit(446824549u, 0, tid);
        }

        /// <remarks>
        /// IDataReader.NextResult
        /// </remarks>
        public bool NextResult()
        {
            // Moves to the next row-returning result. Per-result caches are cleared, the native
            // layer is asked for further results, and descriptors, cursor type, updatability and
            // affected-row counts are taken from it. It returns false at NO_DATA or when
            // canceling.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824550u);
            int iRecords = 0;
            int numParams = 0;
            int paramToFill = -1;
            int fieldCount = 0;
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            try 
            {
                // Reset first, so even an early return leaves HasRows to recompute.
                m_hasRows = -1; // reset it
                if (IsClosed)
                    throw DataReaderClosed("NextResult");
                // If command is canceling, dont do the MoreResults as SQLCancel could have been called. 
                if (null != command && command.Canceling)
                    return false;
                if (_noMoreResults)
		            return false;

                // Everything tied to the previous result is dropped, and outstanding LOB objects
                // are flagged out of scope.
                _isRead = false;
                _fieldNameLookup = null;
                metadata = null;
                schemaTable = null;
                FreeLobObjectsList();
                m_dataWrappers.DisposeLob();

                // With SingleResult, every remaining result is consumed without reading metadata.
                // The loop ends only on a code other than success, so this branch yields no new
                // result: it returns false at NO_DATA, or reports the error code.
                if (IsBehavior(CommandBehavior.SingleResult))
                {
                    // Optimized for the iDataReader path: do not query for metadata.
                    int iResultSetsReturned = 0;
                    do
                    {
                        retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResults(_stmt);
                        if (retcode == DB232.RETCODE.SUCCESS)
                            ++iResultSetsReturned;
                        else if (retcode == DB232.RETCODE.SQL_NEED_DATA)
                        {
                            // SQL_NEED_DATA means input parameters must be streamed. After
                            // streaming, the code is treated as success so the loop continues.
                            command.StreamInputParameters(commandBehavior, true, 
                                false, ref paramToFill, ref numParams, ref iRecords);
                            retcode = DB232.RETCODE.SUCCESS;
                        }
                    } while (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO);

                    // Only set the Prepared flags if there were previous result sets.
                    if (iResultSetsReturned > 0)
                        command.Prepared = false;
                }
                else
                { 
                    // Set initially to NULL since a resultset may not have been produced by
                    // SQLMoreResults.
                    SetDataDescriptors(IntPtr.Zero, IntPtr.Zero); // SqlD == NULL
                    // The native call reports the cursor type in numParams, flags in iRecords, and
                    // an affected-row count in paramToFill. Results with no columns are passed
                    // over, and their counts are added to RecordsAffected.
                    do
                    {
                    // loop behavior is set based on the settings prior to build the descriptors
                    retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResultsADONET(_stmt,
                        (int)commandBehavior, m_iMaxRows, 
                        out paramToFill, out numParams, 
                        out iRecords);
                        if (retcode == DB232.RETCODE.SQL_NEED_DATA)
                        {
                            command.StreamInputParameters(commandBehavior, true, 
                                false, ref paramToFill, ref numParams, ref iRecords);
                            retcode = DB232.RETCODE.SUCCESS;
                        }

                        if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                        {
                            // Proactively set the Prepared flag.  The current architecture
                            // blindly sets it for any Immediate command type, but this
                            // has prepared stmt handles for it (and DESIRE does not use
                            // it to generate another result set), so we need to set it
                            // here whenever a result set is being produced.  It will 
                            // eventually be set back to true when non-preferred server
                            // behavior occurs in ExecuteStmt.
                            command.Prepared = false;
                            // Each successful result reloads descriptors and wrappers and hands
                            // the column info to the command.
                            SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);
                            command.ReaderColumnDDInfo = ColumnDDInfo;
                            
                            fieldCount = FieldCount;
                            m_dataWrappers.Length = fieldCount;
                            m_cursorType = (DB2CursorType) numParams;
                            // Bit 2 of the flags marks an updatable cursor; for example, 3 & 2 = 2
                            // sets m_updatable.
                            if ( (iRecords & 2) == 2 )   // updatable cursor
                                m_updatable = true;
                            else
                                m_updatable = false;
                            if (paramToFill >= 0)
                                UpdateRecordsAffected(paramToFill);
                        } // if success
                        // Check for empty result sets to prevent causing a break out
                        // of the do loop.
                        if (fieldCount != 0) 
                            _isRowReturningResult = true;
                        else
                            _isRowReturningResult = false;

                    }// outer loop
                    while (!_isRowReturningResult && 
                            (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO));
                }

                // NO_DATA means every result is consumed. Later NextResult, Read and
                // GetSchemaTable calls return early.
                if (retcode == DB232.RETCODE.NO_DATA)
                {
                    _noMoreResults = true;
                    GC.KeepAlive(this);
                    return false;
                }
                
                m_abortOnOptValueChg = false; // regular case.
                // The buffer is reset for the cursor type this result reported, using the same
                // rule as the constructor.
                m_dataBuffer.Reset(m_cursorType != DB2CursorType.ForwardOnly,
                    m_cursorType == DB2CursorType.Keyset ? m_skipDeleted : false);

                // Other failing codes go to HandleError, except during disposal.
                if (DB232.RETCODE.SUCCESS != retcode && !_isDisposing)
                    Connection.HandleError(_stmt, DB232.SQL_HANDLE.STMT, retcode);
                m_bFirstRowRetrieved = false;
                GC.KeepAlive(this);
            }
	        finally
            {
                if (bTrace)
                    DB2Trace.PDExit(446824550u, (int)retcode, tid);
            }
            // True only when a new result was reached with success or success-with-info.
            return (DB232.RETCODE.SUCCESS == retcode || DB232.RETCODE.SUCCESS_WITH_INFO == retcode);
        }

        /// <summary>
        /// Internal accessor used when we need to skip the rowset fetching for DB2Command.TableDirect only.
        /// </summary>
        internal bool QuerySchemaForKeyInfo
        {
            get { return m_bQrySchemaForKeyInfo; }
            set { m_bQrySchemaForKeyInfo = value; }
        }

        /// <summary>
        /// Built on first access, so consumers get metadata for the current result set.
        /// </summary>
        internal MetaData[] MetaData
        {
            get { if (null == metadata) BuildMetaDataInfo(); return metadata; }
        }

        /// <summary>
        /// This is only used to map from a remote data reader back to the DB2Command object.
        /// </summary>
        internal DB2DataDescriptor ColumnDDInfo
        {
            // Returns the raw column-info descriptor with no fallback; it may be null.
            get { return m_colInfoDD; }
        }

        /// <remarks>
        /// Builds basic metadata for a result set.
        /// </remarks>
        internal unsafe void BuildMetaDataInfo()
        {
            // Builds one MetaData per column from the preferred column-info descriptor. Under
            // KeyInfo, base schema, table and column names come from the descriptor or from column
            // attributes. If the descriptor marks no key, the catalog queries are run for each
            // base table, or for the table named in the command text.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824552u);
            // Throws DataReaderNoData when no descriptor exists.
            DB2DataDescriptor sqldd = this.sqlddDefColInfo;
            int j = (int) sqldd.numVals;
                
            // set up the metadata as we read data
            MetaData[] metaDataInfo = new MetaData[j];

            Hashtable baseTableInfo;
            bool needKeyInfo = IsBehavior(CommandBehavior.KeyInfo);
            bool foundkey = false;

            if (needKeyInfo)
                baseTableInfo = new Hashtable();
            else
                baseTableInfo = null;

            for (int i = 0; i < j; i++)
            {
                DDEntry dde = sqldd[i];
                DDTypeInfo ddTypeInfo = DB2DataDescriptor.GetDDTypeInfo(dde.DDtype);
                MetaData targetMetaData = new MetaData();
                targetMetaData.ordinal = i;
                targetMetaData.typemap = TypeMap.FromDDType((DDTypes)dde.DDtype, dde.DDlen);
                //dbg586644: XML DDLen is 0, so it blows up when calling isLong on the same column.  Setting size to MAX for xml
                if (!dde.IsXml)
                    targetMetaData.size = (int)dde.DDlen;
                else
                    targetMetaData.size = Int32.MaxValue;

                // String columns report their length as precision and a scale of 0.
                if (ddTypeInfo.DataType == typeof(string))
                {
                    targetMetaData.precision = (short)dde.DDlen;
                    targetMetaData.scale  = 0;
                }
                else if (ddTypeInfo.DB2Type == DB2Type.Decimal)
                { // DDlen's top 2 bytes have precision and scale
#pragma warning disable 618
                    uint ddLen = dde.DDlen;
#pragma warning restore 618
                    unsafe
                    {
                        byte* pddLen = (byte*)&ddLen;
                        targetMetaData.precision = *(pddLen+2);
                        targetMetaData.scale = *(pddLen+3);
                    }
                }
                else if (ddTypeInfo.DB2Type == DB2Type.DecimalFloat) 
                    targetMetaData.precision = ((dde.DDlen == 8) ? 16 : (short)34);
                else
                {
                    targetMetaData.precision = ddTypeInfo.Precision;
                    targetMetaData.scale = ddTypeInfo.Scale;
                }
                // GeneratedColumn above 0 makes the column read-only, and above 1 also
                // auto-increment. For example, 1 gives read-only only, while 2 gives both.
                targetMetaData.isAutoIncrement = dde.GeneratedColumn > 1; // identity vs db2_generated
                targetMetaData.isReadOnly      = dde.GeneratedColumn > 0;
                // The low bit of the type code marks a nullable column.
                if ((dde.DDtype & 0x1) != 0)
                    targetMetaData.isNullable = true;
                else
                    targetMetaData.isNullable = false;
                targetMetaData.isLong = ddTypeInfo.IsLong();
                targetMetaData.isIdentity = dde.IsIdentityColumn;
                /*Moving the below call as base info is not needed for IsLong. So fixes V8. Defect 109803.*/
                if (IsBehavior(CommandBehavior.KeyInfo))
                {   
                    // Base names come from the descriptor when it names a base table. Otherwise
                    // column attributes are queried with IGNORE, so a failed query leaves the name
                    // null instead of throwing.
                    if (null != dde.BaseTableOrProcName)
                    {
                        // get schemaName, catalogName, baseTableName, baseColumnName
                        targetMetaData.baseSchemaName = dde.Schema;
                        targetMetaData.baseCatalogName = dde.Catalog;
                        targetMetaData.baseColumnName = dde.BaseColumnName;
                        targetMetaData.baseTableName = dde.BaseTableOrProcName;

                        if (dde.KeyMember)
                        {   // Key col
                            foundkey = true;
                            targetMetaData.isKeyColumn = true;
                            targetMetaData.isUnique = true;
                        }
                    }
                    else
                    {
                        // Fix to fail gracefully: Defect 91413 (view in set-op (i.e. union)). 
                        // When colattrib calls fail make it pseduo failure.
                        targetMetaData.baseSchemaName = GetColAttributeStr(i,DB232.SQL_DESC.COLUMN_OWNER_NAME, DB232.SQL_COLUMN.OWNER_NAME, DB232.HANDLER.IGNORE);
                        targetMetaData.baseCatalogName = GetColAttributeStr(i,DB232.SQL_DESC.COLUMN_CATALOG_NAME, (DB232.SQL_COLUMN)(-1), DB232.HANDLER.IGNORE);
                        targetMetaData.baseTableName = GetColAttributeStr(i,DB232.SQL_DESC.BASE_TABLE_NAME, DB232.SQL_COLUMN.TABLE_NAME, DB232.HANDLER.IGNORE);
                        targetMetaData.baseColumnName = GetColAttributeStr(i,DB232.SQL_DESC.BASE_COLUMN_NAME, DB232.SQL_COLUMN.NAME, DB232.HANDLER.IGNORE);
                    }
                    //Treat " as a special char for quoted identifiers
                    if (null != targetMetaData.baseColumnName && targetMetaData.baseColumnName[0] == '\"' && 
                        targetMetaData.baseColumnName[targetMetaData.baseColumnName.Length-1] == '\"')
                        targetMetaData.baseColumnName = targetMetaData.baseColumnName.Substring(1,targetMetaData.baseColumnName.Length-2);
                    if (null != targetMetaData.baseTableName)
                    {
                        //Treat '"' as a special char for quoted identifiers
                        if (targetMetaData.baseTableName[0] == '\"' && 
                            targetMetaData.baseTableName[targetMetaData.baseTableName.Length-1] == '\"')
                            targetMetaData.baseTableName = targetMetaData.baseTableName.Substring(1,targetMetaData.baseTableName.Length-2);
                        // Base tables are keyed by schema-qualified name and keep the first
                        // ordinal seen, so each table is queried once.
                        string tabName = targetMetaData.baseSchemaName + "." + targetMetaData.baseTableName;
                        if (!baseTableInfo.Contains(tabName))
                            baseTableInfo.Add(tabName, i);
                    }
                } // keyinfo
                metaDataInfo[i] = targetMetaData;
            } // for each column

            metadata = metaDataInfo;
            // The catalog is consulted only when the descriptor marked no key column and the
            // feature switch allows it.
            if (IsBehavior(CommandBehavior.KeyInfo) && !foundkey && m_bQrySchemaForKeyInfo)
            {
                if (baseTableInfo != null && baseTableInfo.Count > 0)
                {
                        foreach (DictionaryEntry item in baseTableInfo) 
                            RetrieveKeyInfo(needKeyInfo, metaDataInfo[(int)item.Value].baseSchemaName,
                                metaDataInfo[(int)item.Value].baseTableName);
                } // in case only expressions are in select list.
                else
                {
                    // When no column names a base table, the table is taken from the command text
                    // and assigned to every column without one.
                    string tableName = GetTableNameFromCommandText();
                    if (tableName != null && !(tableName == string.Empty))
                    {
                        if (bTrace)
                            DB2Trace.PDData1(446824552u, 200u, 5u, 0, tableName);
                        SetBaseTableNames(tableName);
                        RetrieveKeyInfo(needKeyInfo, null, tableName);
                    }
                }
            } // remaining column info       
            if (bTrace)
                DB2Trace.PDExit(446824552u, 0, tid);
        }

        /// <remarks>
        /// Initializes a new, empty schema table.
        /// </remarks>
        private DataTable NewSchemaTable()
        {
            // The columns follow the standard schema table layout. MinimumCapacity is the field
            // count, which is one row per column.
            DataTable schemaTable = new DataTable("SchemaTable");
            schemaTable.MinimumCapacity = this.FieldCount;

            DataColumnCollection columns = schemaTable.Columns;
            columns.Add(new DataColumn(SchemaTableColumn.ColumnName, typeof(string)));
            columns.Add(new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int)));
            columns.Add(new DataColumn(SchemaTableColumn.ColumnSize, typeof(int)));
            columns.Add(new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short)));
            columns.Add(new DataColumn(SchemaTableColumn.NumericScale, typeof(short)));
            columns.Add(new DataColumn(SchemaTableColumn.DataType, typeof(object)));
            columns.Add(new DataColumn(SchemaTableColumn.ProviderType, typeof(int)));
            columns.Add(new DataColumn(SchemaTableColumn.IsLong, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableColumn.IsUnique, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableColumn.IsKey, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool)));
            columns.Add(new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string)));
            columns.Add(new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string)));
            columns.Add(new DataColumn(SchemaTableColumn.BaseTableName, typeof(string)));
            columns.Add(new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string)));

            return schemaTable;
        }

        /// <summary>
        /// Returns a System.Data.DataTable that describes the column metadata of the IDataReader.
        /// </summary>
        /// <returns>A System.Data.DataTable that describes the column metadata</returns>
        public DataTable GetSchemaTable()
        {
            // Returns null when no results remain or the result has no columns. The table is built
            // once per result set from metadata and cached. Each row is accepted, so rows report
            // Unchanged.
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824696u);
            if (IsClosed)
                throw DataReaderClosed("GetSchemaTable");
	        if (_noMoreResults)
		        return null;
            DB2DataDescriptor outputDD = m_sqlddPrefOutput;
            if ((null == outputDD) || (0 == outputDD.numVals))
                return null;
	        if (null != schemaTable)
		        return schemaTable;

            DataTable schema = NewSchemaTable();

            if (null == metadata)
                BuildMetaDataInfo();

	        DataColumn columns_ColumnName = schema.Columns[SchemaTableColumn.ColumnName];
	        DataColumn columns_ColumnOrdinal = schema.Columns[SchemaTableColumn.ColumnOrdinal];
	        DataColumn columns_ColumnSize = schema.Columns[SchemaTableColumn.ColumnSize];
	        DataColumn columns_NumericPrecision = schema.Columns[SchemaTableColumn.NumericPrecision];
	        DataColumn columns_NumericScale = schema.Columns[SchemaTableColumn.NumericScale];
	        DataColumn columns_DataType = schema.Columns[SchemaTableColumn.DataType];
	        DataColumn columns_ProviderType = schema.Columns[SchemaTableColumn.ProviderType];
	        DataColumn columns_IsLong = schema.Columns[SchemaTableColumn.IsLong];
	        DataColumn columns_AllowDBNull = schema.Columns[SchemaTableColumn.AllowDBNull];
	        DataColumn columns_IsReadOnly = schema.Columns[SchemaTableOptionalColumn.IsReadOnly];
	        DataColumn columns_RowVersion = schema.Columns[SchemaTableOptionalColumn.IsRowVersion];
	        DataColumn columns_IsUnique = schema.Columns[SchemaTableColumn.IsUnique];
	        DataColumn columns_IsKeyColumn = schema.Columns[SchemaTableColumn.IsKey];
            DataColumn columns_IsAutoIncrement = schema.Columns[SchemaTableOptionalColumn.IsAutoIncrement];
	        DataColumn columns_BaseSchemaName = schema.Columns[SchemaTableColumn.BaseSchemaName];
	        DataColumn columns_BaseCatalogName = schema.Columns[SchemaTableOptionalColumn.BaseCatalogName];
	        DataColumn columns_BaseTableName = schema.Columns[SchemaTableColumn.BaseTableName];
	        DataColumn columns_BaseColumnName = schema.Columns[SchemaTableColumn.BaseColumnName];

            int numCols = this.FieldCount;
            if (bTrace)
                DB2Trace.PDData1(446824696u, 10u, 11u, 0, (object)numCols);
            for (int i = 0; i < numCols; ++i)
            {
                DataRow row = schema.NewRow();
                MetaData metaData = metadata[i];

                row[columns_ColumnName] = this.GetName(i);
                row[columns_ColumnOrdinal] = i;
                row[columns_ColumnSize] = metaData.size;
                row[columns_NumericPrecision] = metaData.precision;
                row[columns_NumericScale] = metaData.scale;
                row[columns_DataType] = metaData.typemap._type;
                row[columns_ProviderType] = metaData.typemap._db2Type;
                row[columns_IsLong] = metaData.isLong;
                row[columns_AllowDBNull] = metaData.isNullable;
                row[columns_IsReadOnly] = metaData.isReadOnly;
                row[columns_RowVersion] = metaData.isRowVersion;
                row[columns_IsUnique] = metaData.isUnique;
                row[columns_IsKeyColumn] = metaData.isKeyColumn;
                row[columns_IsAutoIncrement] = metaData.isAutoIncrement;
                row[columns_BaseSchemaName] = metaData.baseSchemaName;
                row[columns_BaseCatalogName] = metaData.baseCatalogName;
                row[columns_BaseTableName] = metaData.baseTableName;
                row[columns_BaseColumnName] = metaData.baseColumnName;

                schema.Rows.Add(row);
                row.AcceptChanges();
            }

            schemaTable = schema;
            if (bTrace)
                DB2Trace.PDExit(446824696u, 0, tid);
            return schema;
        }

        /// <summary>
        /// Runs catalog queries on the key-info handle. Primary keys mark key, unique and
        /// non-nullable columns. If no key column matches, unique indexes are tried. Row-version
        /// columns are then marked, whether or not key info was requested.
        /// </summary>
        internal void RetrieveKeyInfo(bool needkeyinfo, string schemaName, string tableName)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong tid = 0;
            if (bTrace)
                DB2Trace.PDEntry(446824551u);
            DB232.RETCODE retcode;
            string tmp_colName;
            int colPos;
            int colCount = 0;
            int bptr = 0;

        	if (_keyinfostmt == IntPtr.Zero)
        		return;

            IntPtr uzzPtr = _buffer.Ptr;
            // Buffer layout: the first 256 bytes hold the fetched name and the 4-byte length
            // follows at offset 256.
            IntPtr ncharlengthPtr = ADP.IntPtrOffset(_buffer.Ptr, 256);

            if (needkeyinfo)
            {
            	retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLPrimaryKeysW(_keyinfostmt,null, 0, 
                    schemaName, DB232.SQL_NTS, 
                    tableName, DB232.SQL_NTS);

                if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                {
                    bool bPrimaryKeyInfoValid = false;
                    Marshal.WriteInt16(uzzPtr, (short)0);
                    // Column 4 of the primary-key result set is the column name.
                    retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 4, -8 /* SQL_C_WCHAR */, uzzPtr, 256, ncharlengthPtr);
                    while (0 == UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt))
                    {
                        bptr = Marshal.ReadInt32(ncharlengthPtr);
                        tmp_colName = Marshal.PtrToStringUni(uzzPtr, bptr/2);
                        colPos = -1;
                        try
                        {
                            // Lookup failures are swallowed and leave colPos at -1.
                            colPos = GetOrdinalFromBaseColName(tmp_colName, tableName);
                        }
						catch
						{
						}
                        // A matched key column is marked key, unique and non-nullable, and missing
                        // base names are filled in.
                        if (colPos != -1)
                        {
                            ++colCount;
                            MetaData metaD = metadata[colPos];
                            metaD.isKeyColumn = true;
                            metaD.isUnique = true;
                            metaD.isNullable = false;
                            if (metaD.baseTableName == null)
                                metaD.baseTableName = tableName;
                            if (metaD.baseColumnName == null)
                                metaD.baseColumnName = tmp_colName;
                        }
                        else
                        {
                            // A key column absent from the result ends the scan and clears
                            // isKeyColumn on every column.
                            bPrimaryKeyInfoValid = true;
                            break;
                        }
                    }
                    if (bPrimaryKeyInfoValid)
                        foreach (MetaData metaD in metadata)
                            metaD.isKeyColumn = false;
                    UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2 /* SQL_UNBIND */);
                }
                // No key column matched, so the open result is closed and a unique index is tried
                // instead.
                if (colCount == 0)
                {
                    UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt); // close result
                    // try alternative
                    RetrieveKeyInfoFromStatistics(schemaName, tableName);
                }
                UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt); // close result
            }

            // Add row version keyinfo
            retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSpecialColumnsW(_keyinfostmt,2 /* SQL_ROWVER */, null, 0, schemaName, DB232.SQL_NTS, tableName, DB232.SQL_NTS, 2 /* SQL_SCOPE_SESSION */ , 0);
            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
            {
                Marshal.WriteInt16(uzzPtr, (short)0);
                retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 2, -8 /* SQL_C_WCHAR */, uzzPtr, 256, ncharlengthPtr);
                while (0 == UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt))
                {
                    bptr = Marshal.ReadInt32(ncharlengthPtr);
                    tmp_colName = Marshal.PtrToStringUni(uzzPtr, bptr/2);

                    colPos = -1;
                    try{
							// Matched by base column name only, since no table name is passed
							// here.
							colPos = GetOrdinalFromBaseColName(tmp_colName);
					}
					catch{}
                    if(colPos != -1)
                    {
                        metadata[colPos].isRowVersion = true;
                        if (metadata[colPos].baseColumnName == null)
                            metadata[colPos].baseColumnName = tmp_colName;
                    }
                }
                UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2 /* SQL_UNBIND */);
                retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt); // close result
            }

            GC.KeepAlive(this);
            if (bTrace)
                DB2Trace.PDExit(446824551u, 0, tid);
        }

        /// <summary>
        /// Picks, from the unique indexes, the one with the fewest columns whose columns all appear
        /// in the result, up to 16 columns each. Its columns are marked as keys. Rows arrive
        /// grouped by index, with ordinal positions counting up from 1.
        /// </summary>
        internal void RetrieveKeyInfoFromStatistics(string schemaName, string tableName)
        {
            DB232.RETCODE retcode;

            string tmp_indexname = string.Empty; 
            string tmp_colName = string.Empty;
            string indexname = string.Empty; 

            int[] index_keys = new int[16];
            int[] new_index_keys = new int[16];

            int num_index_cols = 0;
            int new_num_index_cols = 0;
            bool valid_index = false;
           
            int colPos;
            int seqpos, icolumn, ltmpcolname;

            retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLStatisticsW(
                _keyinfostmt, null, 0, schemaName, DB232.SQL_NTS, tableName, DB232.SQL_NTS,
                0 /* SQL_INDEX_UNIQUE */ , 1 /* SQL_QUICK */ );

	        if (retcode != DB232.RETCODE.SUCCESS)
	        {
                // If the first query fails, it is retried with the unqualified table name; for
                // example, SCHEMA.T1 becomes T1. A name without a dot yields null, so no retry
                // happens.
                tableName = GetTableNameFromQualifiedName(tableName);
                if (null != tableName)
                    retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLStatisticsW(
                        _keyinfostmt, null, 0, schemaName, DB232.SQL_NTS, tableName, DB232.SQL_NTS,
                        0 /* SQL_INDEX_UNIQUE */ , 1 /* SQL_QUICK */ );
		        if (retcode != DB232.RETCODE.SUCCESS)
		        {
			        GC.KeepAlive(this);
			        return;
		        }
	        }
            // Buffer layout: column name at 0, index name at 256, ordinal at 512, then length
            // indicators at 520, 528 and 536.
            IntPtr uzzPtr = _buffer.Ptr;
            IntPtr indexNamePtr = ADP.IntPtrOffset(_buffer.Ptr, 256);
            IntPtr seqPosPtr = ADP.IntPtrOffset(_buffer.Ptr, 512);
            IntPtr indexLengthPtr = ADP.IntPtrOffset(_buffer.Ptr, 520);
            IntPtr seqPosLengthPtr = ADP.IntPtrOffset(_buffer.Ptr, 528);
            IntPtr columnIndex = ADP.IntPtrOffset(_buffer.Ptr, 536);
            int indexLength = 0;

            Marshal.WriteInt16(indexNamePtr, (short)0);

            // Result columns 6, 8 and 9 are the index name, the ordinal position and the column
            // name.
            retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 6, -8 /* SQL_C_WCHAR */, indexNamePtr, 256, indexLengthPtr);
            retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 8, -15 /* SQL_C_SSHORT */, seqPosPtr, 4, seqPosLengthPtr);
            //
            // Zero this out before binding because if late binding needs to occur, and
            // cfg parm is 'set latebinding = trunc', this needs to be 0 for late binding
            // to truly occur and a truncation error does not occur
            //
            Marshal.WriteInt16(seqPosPtr, (short)0);
            retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 9, -8 /* SQL_C_WCHAR */, uzzPtr, 256, columnIndex);

            while (UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt) == 0)
            {
                indexLength = Marshal.ReadInt32(indexLengthPtr);
                // Rows with a null index name are skipped.
                if (indexLength == DB232.SQL_NULL_DATA)
                    continue;
	            
                icolumn = Marshal.ReadInt32(columnIndex);
                tmp_colName = Marshal.PtrToStringUni(uzzPtr, icolumn/2);
                indexname = Marshal.PtrToStringUni(indexNamePtr, indexLength/2);
                seqpos = Marshal.ReadInt16(seqPosPtr);

                // A row continuing the current index adds its column. valid_index is set when a
                // column cannot be matched or the index passes 16 columns, and such an index is
                // not chosen.
                if (SameIndexColumn(tmp_indexname, indexname, seqpos, num_index_cols))
                {
                    if (valid_index)
                        continue;
                    ltmpcolname = -1;
                    try {
                            ltmpcolname = GetOrdinalFromBaseColName(tmp_colName, tableName);
					} 
					catch {}
                    if (ltmpcolname == -1)
                        valid_index = true;
                    else
                    {
                        if (num_index_cols < 16)
                        {
                            index_keys[num_index_cols++] = ltmpcolname;
                        }
                        else
                        {
                            valid_index = true;
                        }
                    }
                    continue;
                }
                // A new index begins, so the previous one is kept if it was usable and has fewer
                // columns than the best so far. For example, after a usable 2-column index, a
                // usable 1-column index replaces it.
                if (!valid_index && num_index_cols != 0)
                {
                    if (new_num_index_cols == 0 || new_num_index_cols > num_index_cols)
                    {
                        new_num_index_cols = num_index_cols;
                        
                        for (int i = 0; i < num_index_cols; i++)
                        {
                            new_index_keys[i] = index_keys[i];
                        }
                    }
                }
                num_index_cols = 0;
                tmp_indexname = indexname;
                valid_index = false;
                ltmpcolname = -1;
                try {
                        ltmpcolname = GetOrdinalFromBaseColName(tmp_colName, tableName);
				}
				catch {}
                if (ltmpcolname == -1)
                    valid_index = true;
                else
                    index_keys[num_index_cols++] = ltmpcolname;
            }

            // The last index is weighed the same way, since no following row triggered the check.
            if (!valid_index && num_index_cols != 0)
            {
                if (new_num_index_cols == 0 || new_num_index_cols > num_index_cols)
                {
                    new_num_index_cols = num_index_cols;
                   
                    for (int i = 0; i < num_index_cols; i++)
                    {
                        new_index_keys[i] = index_keys[i];
                    }
                }
            }

            // Columns of the chosen index become keys when the column is non-nullable or the index
            // has several columns. They are also marked unique only when the index has a single
            // column.
            if (new_num_index_cols != 0)
            {
                for (seqpos = 0; seqpos < new_num_index_cols; ++seqpos)
                {
                    colPos = new_index_keys[seqpos];
                    MetaData metaD = metadata[colPos];
                    if (!metaD.isNullable || new_num_index_cols > 1)
                        metaD.isKeyColumn = true;
                    if (new_num_index_cols == 1)
                        metaD.isUnique = true;
                    if (metaD.baseTableName == null)
                        metaD.baseTableName = tableName;
                    if (metaD.baseColumnName == null)
                        metaD.baseColumnName = tmp_colName;
                }
            }
            UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2 /* SQL_UNBIND */);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns true when the row belongs to the index being collected and is its next column.
        /// For example, current IX1 with 2 columns and a row for IX1 at ordinal 3 gives true. An
        /// empty current name gives false.
        /// </summary>
        internal bool SameIndexColumn(string currentindexname, string indexname, int ordinal, int ncols)
        {
        	if (currentindexname == string.Empty)
        		return false;
            if (currentindexname == indexname && ordinal == ncols + 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Matches on base column name alone, in any table.
        /// </summary>
        internal int GetOrdinalFromBaseColName(string columnname)
        {
            return GetOrdinalFromBaseColName(columnname, string.Empty);
        }

        /// <summary>
        /// An empty name gives -1. Otherwise the first column with the same base column name, and
        /// the same base table when one is given, is returned. If none matches, it falls back to
        /// GetOrdinal on result column names, which may throw, so callers wrap it in try/catch.
        /// </summary>
        internal int GetOrdinalFromBaseColName(string columnname, string tableName)
        {
        	if (columnname == string.Empty)
				return -1;
	        if (metadata != null)
	        {
                int j = FieldCount;
		        for(int i=0; i < j; ++i)
			        if (metadata[i].baseColumnName != null && columnname == metadata[i].baseColumnName)
       			        if (tableName != string.Empty)
					    {
					        if (tableName == metadata[i].baseTableName)
					            return i;
					    }
					    else
					        return i;
	        }

            return GetOrdinal(columnname);
        }

        /// <summary>
        /// A TableDirect command returns its text unchanged, and an empty command text returns
        /// null. Otherwise the table name is the token after FROM, after INTO for INSERT, or after
        /// UPDATE. A quoted or escape-clause name keeps its case; an unquoted name is uppercased,
        /// so t1 becomes T1. Null means no name was found.
        /// </summary>
        internal string GetTableNameFromCommandText()
        {
        	if (command == null)
        		return null;
        	else if (command.CommandType == CommandType.TableDirect)
        		return command.CommandText;
            string currentCommandText = command.CommandText;
			
			if( currentCommandText == string.Empty )
				return null;
			
			string tableName;

            CStringTokenizer tokenList = new CStringTokenizer();
            tokenList.Statement = currentCommandText;

	        int from;

	        if (tokenList.StartsWith("select", true)) 
		        from = tokenList.FindTokenIndex("from", true);
	        else {
		        from = tokenList.FindTokenIndex("select", true);
		        if (from != -1) 
			        from = tokenList.FindTokenIndex("from", true);
		        else if (tokenList.StartsWith("insert", true)) 
			        from = tokenList.FindTokenIndex("into", true);
		        else if (tokenList.StartsWith("update", true)) 
			        from = tokenList.CurrentPosition;
		        else if (tokenList.StartsWith("delete", true)) 
			        from=tokenList.FindTokenIndex("from", true);
		        else 
			        from = -1;
	        }
	        if (from == -1)
		        return null;

            bool caseSensitive = true;
	        tableName = tokenList.NextToken();

            // For an escape clause such as {oj ...}, the brace and the oj keyword are skipped.
            if (tableName == "{")	// escape clause, e.g. {oj ...}
            {
                tableName = tokenList.NextToken();
                if (tableName == "oj")
                    tableName = tokenList.NextToken();
                caseSensitive = false;
            }
	        // A quoted identifier is rebuilt from the tokens up to the closing quote.
	        if (tableName == "\"")
	        {	// quoted identifier
	            string nexttoken;
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
		        nexttoken = tokenList.NextToken();
		        while( nexttoken != null && nexttoken != "\"")
		        {
			        builder.Append(nexttoken);
			        nexttoken = tokenList.NextToken();
		        }
		        tableName = builder.ToString();
		        caseSensitive = false;
	        }
	        if( caseSensitive )
		        tableName = tableName.ToUpper();
	        return tableName.ToString();
        }

        /// <summary>
        /// Only columns without a base table name are filled in, so names from the descriptor are
        /// kept.
        /// </summary>
        internal void SetBaseTableNames(string tabname)
        {
            int j = metadata.Length;
	        for (int i = 0; i < j; ++i)
	            if (metadata[i].baseTableName == null)
                    metadata[i].baseTableName = tabname;	        
        }

        /// <summary>
        /// If metadata is missing, KeyInfo is added to the behaviour for the rest of the reader and
        /// metadata is built, so base names are filled in. Metadata built earlier without KeyInfo
        /// is reused as is.
        /// </summary>
        internal string GetBaseTableName(int ordinal)
        {
            if (null == metadata)
            {
	            commandBehavior |= System.Data.CommandBehavior.KeyInfo;
                BuildMetaDataInfo();
            }
	        if (null != metadata)
	            return metadata[ordinal].baseTableName;
	        else
	            return null;
        }

        /// <summary>
        /// Builds the name with both parts in double quotes. For example, schema S and table T give
        /// "S"."T", and with no schema only "T".
        /// </summary>
        internal string GetQuotedQualifiedBaseTableName(int ordinal)
        {
            if (null == metadata)
            {
	            commandBehavior |= System.Data.CommandBehavior.KeyInfo;
                BuildMetaDataInfo();
            }
	        if (null != metadata)
            {
                string schemaPart;
	            if (null != metadata[ordinal].baseSchemaName && metadata[ordinal].baseSchemaName.Length != 0)
                    schemaPart = string.Format("\"{0}\".", metadata[ordinal].baseSchemaName);
                else
                    schemaPart = string.Empty;
	            return string.Format("{0}\"{1}\"", schemaPart, metadata[ordinal].baseTableName);
            }
	        else
	            return null;
        }

        /// <summary>
        /// Returns the part after the last dot; for example, A.B.C gives C. An empty or unqualified
        /// name gives null.
        /// </summary>
        internal string GetTableNameFromQualifiedName(string QualifiedName)
        {
            if (null == QualifiedName || QualifiedName.Length == 0)
                return null;
            int p = QualifiedName.LastIndexOf('.');
            if (p != -1 && p < QualifiedName.Length)
                return QualifiedName.Remove(0, p + 1);
            return null;
        }
        #endregion
    } // DB2DataReader
} // IBM.Data.DB2
