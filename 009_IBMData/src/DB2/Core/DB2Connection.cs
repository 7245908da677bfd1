/*
 * Wraps a native DB2 CLI connection handle in an ADO.NET DbConnection. The caller sets
 * ConnectionString, which is checked and normalized. Open then borrows a handle from the static
 * connection pool and keeps it in the DBCWrapper. After that, properties read and write driver
 * attributes through one shared native buffer. Failing native calls are passed to HandleError,
 * which builds the exception and closes the connection when the driver reports it dead. One
 * transaction and the registered commands are tracked through weak references, and Close tears
 * them down before the handle goes back to the pool. Statement chaining, XML schema repository
 * calls and trace-id helpers all use the same handle.
 */
using IBM.Data.DB2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Transactions;
using IsolationLevel = System.Data.IsolationLevel;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    /// <summary>
    /// The handle wrapper, buffers, flags and latch mutex below belong to each instance.
    /// g_ConnPool, DB2Permission and the numeric trace constants are static and shared by every
    /// instance in the process.
    /// </summary>
    [DefaultEvent("InfoMessage")]
    public sealed class DB2Connection : DbConnection, ICloneable, IDbConnection, IDisposable
    {
        /// <summary>
        /// Shared by all instances. The constructors build a new one when ResetConnPoolRef has
        /// cleared it. Open hands it to this instance's wrapper the first time that wrapper has no
        /// pool, and calls GetDB2ConnPool at that moment.
        /// </summary>
        private static DB2ConnPool g_ConnPool = new DB2ConnPool();
        internal static readonly DB2Permission DB2Permission = new DB2Permission();
        /// <summary>
        /// PROD_DB2, SQLT_NMP and the two ECF_ID_CAT values are the product, component and category
        /// that ECF_ID_PACK packs into trace ids. The *_SHIFT fields hold 16, 19 and 27, the same
        /// shift amounts ECF_ID_PACK writes as literals.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2u;

        internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;

        internal static uint PROD_DB2 = 3u;

        internal static uint SQLT_NMP = 84u;

        internal static uint ECF_ID_CAT_SHIFT = 16u;

        internal static uint ECF_ID_COMP_SHIFT = 19u;

        internal static uint ECF_ID_PROD_SHIFT = 27u;

        /// <summary>
        /// The PD_TYPE_* values tag the type of each value passed to the DB2Trace calls. For
        /// example, PD_TYPE_BOOL goes with flags and PD_TYPE_HEXDUMP with the byte array in the
        /// ARMCorrelator setter.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34u;

        internal static uint PD_TYPE_STRING = 6u;

        internal static uint PD_TYPE_SINT = 13u;

        internal static uint PD_TYPE_UINT = 3u;

        internal static uint PD_TYPE_PTR = 1u;

        internal static uint PD_TYPE_HEXDUMP = 4u;

        internal static uint PD_TYPE_DECIMAL = 35u;

        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923u;

        /// <summary>
        /// The caller's string, which can later differ from what was assigned. Open strips or masks
        /// its password when the settings do not persist it, HidePassword may strip it, and
        /// ChangeDatabase rewrites the database name inside it.
        /// </summary>
        internal string connectionString;

        /// <summary>
        /// Normalized form built by DB2ConnPool.ReplaceConnectionStringParms. This string, not
        /// connectionString, is passed by reference to the pool's Open. The setter rejects it when
        /// it exceeds 1024 characters.
        /// </summary>
        private string normalizedConnStr;

        internal StringBuilder dsdriverConnString;

        internal ConnectionState state;

        /// <summary>
        /// While true, ConnectionString and InternalOperation1 return the string with its password
        /// removed.
        /// </summary>
        private bool hidePassword;

        /// <summary>
        /// Set by HidePassword. While true, a newly assigned ConnectionString does not clear
        /// hidePassword.
        /// </summary>
        private bool hidePasswordAlways;

        internal bool _isConnFromPool;

        /// <summary>
        /// Set by EnlistDistributedTransaction2 when a non-null transaction is enlisted and cleared
        /// when null is enlisted. While it is true, enlisting any transaction other than
        /// Transaction.Current throws.
        /// </summary>
        internal bool _bIsEnlistedInDTC;

        internal bool _bUseLocalTransaction;

        internal int _iServerCP;

        /// <summary>
        /// Collects DB2NmpSetiInfoSettings bits for client-information values assigned while no
        /// native handle exists. DisposeClose copies a nonzero mask onto the pooled connection
        /// wrapper.
        /// </summary>
        internal DB2NmpSetiInfo _SetiInfoStruct;

        /// <summary>
        /// Created on the first BeginChain and reused for every BEGIN COMPOUND and END COMPOUND
        /// sent on this connection.
        /// </summary>
        private DB2Command _cmdChain;

        /// <summary>
        /// True between a BeginChain that executed BEGIN COMPOUND and the next EndChain. CheckChain
        /// and UpdateChain test it to decide whether to count or to start a chain.
        /// </summary>
        internal bool _bChainStarted;

        /// <summary>
        /// Statements counted by CheckChain inside the current chain. It is compared against
        /// _iChainRequestMax.
        /// </summary>
        internal int _iChainRequestCount;

        /// <summary>
        /// Requests counted by UpdateChain. When it equals the update batch size, UpdateChain ends
        /// the chain. BeginChain resets it to 0.
        /// </summary>
        internal int _iChainRequestsCompleteCount;

        /// <summary>
        /// Diagnostics read from the chain command's statement handle after END COMPOUND, whether
        /// that statement succeeded or threw.
        /// </summary>
        internal DB2ErrorCollection m_errors;

        internal DB2DataAdapter m_updatebatchda;

        /// <summary>
        /// EndChain copies this from the chain command in a finally block, so it is updated even
        /// when END COMPOUND throws.
        /// </summary>
        internal int _iRecordsAffected;

        internal int _iBatchStatements;

        /// <summary>
        /// While true, BeginChain and EndChain throw, and the conditional latch methods take the
        /// mutex.
        /// </summary>
        internal bool _bLockedbyUpdateBatch;

        /// <summary>
        /// Holds a failure from an EndChain that CheckChain or UpdateChain started. CheckChain
        /// keeps the first one, and UpdateChain overwrites it. Neither path throws the stored
        /// exception.
        /// </summary>
        internal Exception _chainExceptionRoot;

        internal bool _bIsoLevelInDSDriver;

        /// <summary>
        /// Both are reset to 0 whenever ConnectionString is assigned, and Clone copies them.
        /// </summary>
        internal int supportedSQLTypes;

        internal int testedSQLTypes;

        /// <summary>
        /// Set before HandleErrorNoThrow closes a dead connection. A failure raised during that
        /// Close therefore does not start a second close. Open clears it.
        /// </summary>
        internal bool _bCleaningUpOnError;

        internal bool _bDebug;

        /// <summary>
        /// Passed to CloseAndRelease when the handle goes back to the pool. Native errors -1224 and
        /// -1226 set it, as do a connection found dead and the -998 case. Open clears it.
        /// </summary>
        internal bool _bError;

        /// <summary>
        /// Set by native error -1224 and passed to CloseAndRelease. HandleErrorNoThrow clears it
        /// after its own Close has used it.
        /// </summary>
        internal bool _bFlushPool;

        /// <summary>
        /// Set by OpenNull. While it is true, AddRsRef and DelRsRef forward data readers to
        /// contextInternal.
        /// </summary>
        internal bool _bNullConnect;

        /// <summary>
        /// Copied from the parsed settings whenever a ConnectionString with content is assigned.
        /// The UserId property returns it.
        /// </summary>
        internal string _UserId;

        internal bool _bCacheData;

        internal bool _bExprNameAsEmptyStr;

        private StateChangeEventHandler stateChangeEventHandler;

        internal DB2InfoMessageEventHandler infoMessageEventHandler;

        private DB2Context.DB2ContextInternal contextInternal;

        /// <summary>
        /// Weak reference to the single active transaction. A reference whose target was collected
        /// means a transaction was dropped without commit or rollback. BeginTransactionObject,
        /// ChangeDatabase, DisposeClose and SetStateExecuting then call RollbackDeadTransaction.
        /// </summary>
        internal WeakReference weakTransaction;

        /// <summary>
        /// Weak references to commands registered through AddCommand. Slots fill from the front and
        /// are never set back to null, so loops that stop at the first null slot have already seen
        /// every registered command.
        /// </summary>
        private WeakReference[] weakCommandCache;

        /// <summary>
        /// Holds the native connection handle (_dbc), the pool and pooled wrapper, transaction
        /// state, and cached server facts such as version, type and feature bits.
        /// </summary>
        internal DBCWrapper _dbcWrapper;

        /// <summary>
        /// Native buffer of size 1024, created by Open and freed by DisposeClose. GetConnectAttr,
        /// GetInfo and several property getters write into it, so they need an open connection.
        /// String results are UTF-16 and are read with half the returned byte count as the
        /// character count.
        /// </summary>
        private CNativeBuffer _buffer;

        internal CNativeBuffer _convBuffer;

        /// <summary>
        /// Per-instance mutex. Close always takes it through GetLatch, and GetLatchIfConfigured
        /// takes it only when a static latch is configured or an update batch holds the connection.
        /// </summary>
        internal Mutex _mutex;

        internal bool _bThreadAborted;

        /// <summary>
        /// Single command reused by the XML schema repository methods. InternalXmlSchemaCommand
        /// clears its text and parameters on each fetch, and DisposeClose closes it.
        /// </summary>
        private DB2Command _xmlSchemaCommand;

        /// <summary>
        /// Created on first use through MetaDataFactory and kept across close and reopen.
        /// </summary>
        private DB2MetaDataFactory _metaData;

        private bool _bAttach;

        /// <summary>
        /// Last value given to ARMCorrelator. It is kept even while no handle exists.
        /// </summary>
        internal byte[] _ARMCorrelator;

        internal bool _bPopulatingPool;

        internal bool _bPopulatingXAPool;

        private bool _bResultSetAsReturnValue;

        internal bool _bSystemNaming;

        internal string _test_override_prdid;

        private bool _bEnableExtendedIndicators;

        internal DB2CscValidateEIInfo cscValidateEIInfo;

        internal bool _cacheUsrliblSet;

        internal bool _clearUsrliblCache;

        internal bool _bCacheDataExceptionAsNull;

        internal bool _bExtendedTableInfo;

        private bool IDS_ANSIFlag;

        private bool cached_ANSIFlag;

        /// <summary>
        /// DisposeClose restores this level, and BeginTransaction uses it when the settings name no
        /// level.
        /// </summary>
        internal IsolationLevel _default_isolevel = IsolationLevel.Unspecified;

        /// <summary>
        /// Last level SetIsolationLevel applied successfully. It becomes Unspecified after a failed
        /// attempt, so the next request is sent to the driver.
        /// </summary>
        internal IsolationLevel _current_isolevel = IsolationLevel.Unspecified;

        /// <summary>
        /// Client information values. Empty means not set on this instance, and the matching getter
        /// then asks the driver instead, except for program name and program id.
        /// </summary>
        internal string _ClientUser = string.Empty;

        internal string _ClientWorkStation = string.Empty;

        internal string _ClientAccountingInformation = string.Empty;

        internal string _ClientApplicationInformation = string.Empty;

        internal string _ClientProgramName = string.Empty;

        internal string _ClientProgramID = string.Empty;

        internal string _ClientCorrelationToken = string.Empty;

        /// <summary>
        /// CommandTimeout applied to END COMPOUND by EndChain. BatchCommandTimeout rejects negative
        /// values.
        /// </summary>
        internal int _iBatchCommandTimeout = 60;

        /// <summary>
        /// When CheckChain's count reaches int.MaxValue - 1, it ends the chain and opens a new one.
        /// </summary>
        private readonly int _iChainRequestMax = int.MaxValue - 1;

        internal DB2ConnPool.DB2ConnSettings _connSettings = new DB2ConnPool.DB2ConnSettings();

        internal DB2ConnPool.DB2ConnSettingsInternal _settingsInternal = new DB2ConnPool.DB2ConnSettingsInternal();

        /// <summary>
        /// Starts true. Setters of per-connection options clear it, among them CacheData,
        /// ParameterStreaming, the client information properties and DecimalFloatRoundingMode.
        /// While it is still true and no command is registered, EnlistDistributedTransaction2 may
        /// swap the pooled physical connection for one already enlisted in the same distributed
        /// transaction.
        /// </summary>
        internal bool canChangeConnUnderCovers = true;

        /// <summary>
        /// True until Open succeeds, and true again once ConnectionIsAlive finds the driver
        /// reporting the connection dead. IsAlive returns the negation.
        /// </summary>
        internal bool _connectionIsDead = true;

        internal bool _bParamStreaming = true;

        internal IntPtr _pMemPool = IntPtr.Zero;

        /// <summary>
        /// Assigned on Open from GetVsToolsFilter at design time, or from ParseInternalProperty9
        /// when that setting is present. Otherwise it keeps its previous value.
        /// </summary>
        internal InternalStruct6 VsToolsFilter = InternalStruct6.GetNew();

        internal bool _bRetryParameterBindingOnError = true;

        internal bool _cacheUsrlibl = true;

        public DB2Connection()
        {
            // The pool is rebuilt here as well as being attached in Open, because ResetConnPoolRef
            // can null the static field between instances. The CSC connection object is created
            // only when DB2ConnPool reports CSC initialized, and later code checks it for null.
            pdApiEntry(29u);
            if (g_ConnPool == null)
            {
                pdApiData(29u, 10u);
                g_ConnPool = new DB2ConnPool();
            }

            _dbcWrapper = new DBCWrapper();
            _pMemPool = _dbcWrapper._pool;
            _mutex = new Mutex();
            _SetiInfoStruct.bitMask = 0;
            if (DB2ConnPool.IsCscInitialized)
            {
                _dbcWrapper.cscConn = new DB2CscConnection(this);
            }

            pdApiExit(29u);
        }

        public DB2Connection(string connectionString)
        {
            // The connection string is masked before it reaches the trace, so no password is
            // written there.
            pdApiEntry1(30u, PD_TYPE_NMP_CONNECTIONSTRING, 0, RemoveConnectionStringPassword(connectionString, bMask: true));
            if (g_ConnPool == null)
            {
                pdApiData(30u, 10u);
                g_ConnPool = new DB2ConnPool();
            }

            _dbcWrapper = new DBCWrapper();
            _pMemPool = _dbcWrapper._pool;
            _mutex = new Mutex();
            _SetiInfoStruct.bitMask = 0;
            if (DB2ConnPool.IsCscInitialized)
            {
                _dbcWrapper.cscConn = new DB2CscConnection(this);
            }

            // A null or empty string leaves connectionString unset. Only a string with content
            // runs the setter, with its parsing and wrapper initialization.
            if (!string.IsNullOrEmpty(connectionString))
            {
                ConnectionString = connectionString;
            }
            else if (_bAttach)
            {
                ConnectionString = connectionString;
            }

            pdApiExitRC(30u, 0);
        }

        public unsafe byte[] ARMCorrelator
        {
            [SecuritySafeCritical]
            set
            {
                pdApiEntry1(1558u, PD_TYPE_HEXDUMP, 0, value);
                // The test compares references. A different array with equal contents is still
                // sent to the driver, while assigning the same array instance again does nothing.
                if ((value == null && _ARMCorrelator != null) || value != _ARMCorrelator)
                {
                    DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
                    // The value is stored before the native call, so a connection without a handle
                    // keeps it. Only an existing handle receives the attribute.
                    _ARMCorrelator = value;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        if (_ARMCorrelator == null)
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 2554, IntPtr.Zero, 0);
                        }
                        else
                        {
                            // The array is pinned so the driver gets a stable pointer for the
                            // duration of the call. An empty array throws IndexOutOfRangeException
                            // here because element 0 is addressed.
                            fixed (byte* ptr = &_ARMCorrelator[0])
                            {
                                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 2554, (IntPtr)ptr, _ARMCorrelator.Length);
                            }
                        }

                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                        }
                    }
                }

                pdApiExit(1558u);
            }
        }

        [SecuritySafeCritical]
        public byte[] InternalOperation2()
        {
            if (_dbcWrapper._dbc != IntPtr.Zero)
            {
                CNativeBuffer cNativeBuffer = new CNativeBuffer(256);
                int outputLength = 0;
                UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 2554, cNativeBuffer.Ptr, 256, out outputLength);
                return (byte[])cNativeBuffer.MarshalToManaged(DB232.SQL_C.BINARY, Math.Max(outputLength, 0));
            }

            return null;
        }

        [SecuritySafeCritical]
        public bool InternalOperation3()
        {
            CNativeBuffer cNativeBuffer = new CNativeBuffer(4);
            int outputLength = 0;
            UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 2561, cNativeBuffer.Ptr, 4, out outputLength);
            return (int)cNativeBuffer.MarshalToManaged(DB232.SQL_C.SLONG, Math.Max(outputLength, 0)) != 0;
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get
            {
                // DbProviderFactories.GetFactory(DbConnection) reaches DB2Factory.Instance through
                // this property.
                return DB2Factory.Instance;
            }
        }

        [DB2Category("DataCategory_Data")]
        [DefaultValue("")]
        [SettingsBindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DB2Description("DB2Connection_ConnectionString")]
        public override string ConnectionString
        {
            get
            {
                // A null string reads as empty. With hidePassword set, the password is removed
                // entirely rather than masked before the string is returned.
                string result = string.Empty;
                pdApiEntry(31u);
                if (connectionString != null)
                {
                    if (hidePassword)
                    {
                        result = RemoveConnectionStringPassword(connectionString, bMask: false);
                    }
                    else
                    {
                        result = connectionString;
                    }
                }

                pdApiExit1(31u, 0, PD_TYPE_NMP_CONNECTIONSTRING, 0, RemoveConnectionStringPassword(result, bMask: false));
                return result;
            }
            set
            {
                // Null is treated as empty, so the parsing and tracing below never see null.
                if (value == null)
                {
                    value = string.Empty;
                }

                pdApiEntry1(32u, PD_TYPE_STRING, 0, RemoveConnectionStringPassword(value, bMask: false));
                // State exposes only the Open bit, so any open connection refuses a new string,
                // whether or not it is executing.
                if (ConnectionState.Closed != State)
                {
                    throw ADP.OpenConnectionPropertySet("ConnectionString", State);
                }

                // A string made only of ';' and spaces counts as empty. It skips parsing, leaves
                // normalizedConnStr and _UserId as they were, and is still stored as
                // connectionString.
                if (ConnectionStringContainsKeyword(value))
                {
                    // Parses the string into _connSettings and _settingsInternal and returns the
                    // normalized form. The 1024-character limit applies to that form, not to the
                    // caller's string.
                    normalizedConnStr = DB2ConnPool.ReplaceConnectionStringParms(this, value, ref _connSettings, ref _settingsInternal, _bAttach, pushDownStrAppended: false);
                    if (normalizedConnStr.Length > 1024)
                    {
                        throw ODC.ConnectionStringTooLong();
                    }

                    // The wrapper is initialized only when pool initialization recorded no
                    // exception.
                    if (DB2ConnPool._mInitException == null)
                    {
                        _dbcWrapper.InitDBCWrapper();
                    }

                    // With push-down enabled, the CSC object pre-processes the caller's string.
                    // Normalization is then redone on that string with its push-down text appended
                    // after ';', and the result replaces the first normalized form.
                    if (DB2ConnPool._bCscIsPushDownEnabled)
                    {
                        _dbcWrapper.cscConn.DoPreConnProcessing(value);
                        normalizedConnStr = DB2ConnPool.ReplaceConnectionStringParms(this, value + ";" + _dbcWrapper.cscConn.cscConnInfo.pushDownStr, ref _connSettings, ref _settingsInternal, _bAttach, pushDownStrAppended: true);
                    }

                    _UserId = _connSettings.userid;
                }

                connectionString = value;
                // A newly assigned string is returned unmasked again, unless HidePassword was
                // called earlier and made hiding permanent.
                if (!hidePasswordAlways)
                {
                    hidePassword = false;
                }

                // Cached SQL type support belongs to the previous string, so it is reset.
                supportedSQLTypes = 0;
                testedSQLTypes = 0;
                pdApiExit(32u);
            }
        }

        public bool IsConnectionFromPool
        {
            get
            {
                pdApiEntry(1762u);
                pdApiExit1(1762u, 0, PD_TYPE_BOOL, 0, _isConnFromPool);
                return _isConnFromPool;
            }
        }

        /// <summary>
        /// Returns true when any character is neither ';' nor a space. "DATABASE=X" gives true and
        /// "; ;" gives false. For null or empty input the answer is _bAttach, so attach mode lets
        /// an empty string through parsing.
        /// </summary>
        private bool ConnectionStringContainsKeyword(string constr)
        {
            if (string.IsNullOrEmpty(constr))
            {
                if (_bAttach)
                {
                    return true;
                }

                return false;
            }

            char[] array = constr.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != ';' && array[i] != ' ')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the raw and normalized strings without parsing them. _connSettings,
        /// _settingsInternal and _UserId on this instance are left as they were.
        /// </summary>
        public void SetConnectionString(DB2Connection conn1)
        {
            pdApiEntry1(234u, PD_TYPE_STRING, 0, conn1);
            connectionString = conn1.connectionString;
            normalizedConnStr = conn1.normalizedConnStr;
            pdApiData1(234u, 10u, PD_TYPE_STRING, 0, RemoveConnectionStringPassword(connectionString, bMask: true));
            pdApiExit(234u);
        }

        internal bool ServerSupports(DB2ServerFeatures eFeature)
        {
            // Tests bit eFeature of the wrapper's feature mask. A feature value of 5 tests mask &
            // 32. The shift is done on a long, so bits up to 63 can be tested.
            return ((long)_dbcWrapper.ServerSupportBitMask1 & (1L << (int)eFeature)) == (1L << (int)eFeature);
        }

        internal static bool ServerSupports(ulong bitmask, DB2ServerFeatures eFeature)
        {
            // Same bit test against a mask supplied by the caller instead of the wrapper's.
            return ((long)bitmask & (1L << (int)eFeature)) == (1L << (int)eFeature);
        }

        public bool InternalOperation13(int iFeature)
        {
            // Same test as ServerSupports, taking a raw bit number instead of a DB2ServerFeatures
            // value.
            return ((long)_dbcWrapper.ServerSupportBitMask1 & (1L << iFeature)) == (1L << iFeature);
        }

        public string InternalOperation1()
        {
            // When the caller's string has content, this returns the normalized string, with its
            // password stripped if hidePassword is set. Otherwise it returns the raw string, which
            // may be null or contain only separators.
            pdFncEntry(228u);
            string result;
            if (ConnectionStringContainsKeyword(connectionString))
            {
                if (hidePassword)
                {
                    result = RemoveConnectionStringPassword(normalizedConnStr, bMask: false);
                }
                else
                {
                    result = normalizedConnStr;
                }
            }
            else
            {
                result = connectionString;
            }

            pdFncExit(228u);
            return result;
        }

        public void HidePassword()
        {
            // When the settings say the password is not persisted, both flags are set and the
            // password is removed from connectionString now. When it is persisted, both flags are
            // cleared, so this call also undoes earlier hiding.
            pdApiEntry(457u);
            hidePassword = !_connSettings._bPersist;
            hidePasswordAlways = !_connSettings._bPersist;
            if (!_connSettings._bPersist)
            {
                connectionString = RemoveConnectionStringPassword(connectionString, bMask: false);
            }

            pdApiData1(457u, 10u, PD_TYPE_BOOL, 0, hidePassword);
            pdApiExit(457u);
        }

        /// <summary>
        /// Raw native handle, zero while closed. InternalProperty5 returns the same value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntPtr InternalConnectionHandle => _dbcWrapper._dbc;

        internal bool IsSameConnection(DB2Connection otherConn)
        {
            // Compares native handles only, so two connections that both have zero handles also
            // compare equal.
            return otherConn._dbcWrapper._dbc == _dbcWrapper._dbc;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty1
        {
            get
            {
                // With a handle, the driver's isolation level is read and mapped to
                // IsolationLevel, and a driver value outside the five mapped ones throws. A
                // mismatch with _current_isolevel is only traced, not corrected. Without a handle,
                // the tracked level is reported.
                if (InternalConnectionHandle != IntPtr.Zero)
                {
                    IsolationLevel isolationLevel;
                    DB232.SQL_ISOLATION sqlIsolation = (DB232.SQL_ISOLATION)GetConnectAttr(DB232.SQL_ATTR.TXN_ISOLATION, DB232.HANDLER.THROW);
                    switch (sqlIsolation)
                    {
                        case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
                            isolationLevel = IsolationLevel.ReadUncommitted;
                            break;
                        case DB232.SQL_ISOLATION.READ_COMMITTED:
                            isolationLevel = IsolationLevel.ReadCommitted;
                            break;
                        case DB232.SQL_ISOLATION.REPEATABLE_READ:
                            isolationLevel = IsolationLevel.RepeatableRead;
                            break;
                        case DB232.SQL_ISOLATION.SERIALIZABLE:
                            isolationLevel = IsolationLevel.Serializable;
                            break;
                        case DB232.SQL_ISOLATION.NOCOMMIT:
                            isolationLevel = IsolationLevel.Chaos;
                            break;
                        default:
                            throw ODC.UnsupportedIsolationLevel(sqlIsolation);
                    }

                    if (isolationLevel != _current_isolevel)
                    {
                        ADP.TraceException(new Exception("  cli_isolevel = " + isolationLevel.ToString() + "  current_isolevel = " + _current_isolevel.ToString()));
                    }

                    return isolationLevel.ToString();
                }

                return _current_isolevel.ToString();
            }
        }

        private DB2MetaDataFactory MetaDataFactory
        {
            get
            {
                // Created on first access and then reused by GetSchema and the option-string
                // properties.
                pdFncEntry(1072u);
                if (_metaData == null)
                {
                    pdTraceCodePath(1u);
                    _metaData = new DB2MetaDataFactory(this);
                }

                pdFncExit(1072u);
                return _metaData;
            }
        }

        /// <summary>
        /// Attach and InternalProperty4 both read and write _bAttach. While it is set, an empty
        /// connection string passes the keyword check and the emptiness check in Open.
        /// </summary>
        internal bool Attach
        {
            get
            {
                return _bAttach;
            }
            set
            {
                _bAttach = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InternalProperty4
        {
            get
            {
                return _bAttach;
            }
            set
            {
                _bAttach = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty2
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                int outputLength = 0;
                // Returns empty unless the connection is open with a handle and buffer. For a
                // DB2_390 server at major version 8, it returns the pool's last recorded debug
                // string instead of querying the driver.
                if (ConnectionState.Open != state || _dbcWrapper._dbc == IntPtr.Zero || _buffer == null)
                {
                    return result;
                }

                if (ConnectionState.Open == state && eServerType == DB2ServerTypes.DB2_390 && ServerMajorVersion == 8)
                {
                    return DB2ConnPool._LastDebugStringSentToServer;
                }

                // The attribute is UTF-16 text and outputLength counts bytes, hence the division
                // by 2. A failed read returns empty without raising.
                DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 2556, _buffer.Ptr, _buffer.Length, out outputLength);
                if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                {
                    result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                }

                return result;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty3
        {
            get
            {
                // Reads the factory's option string only if the factory already exists.
                // InternalProperty7 creates the factory first.
                if (_metaData != null)
                {
                    return _metaData.SchemaProcOptions;
                }

                return string.Empty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty7
        {
            get
            {
                // Unlike InternalProperty3, this creates the metadata factory when needed, so it
                // returns the factory's option string unless construction throws.
                if (_metaData == null)
                {
                    _metaData = MetaDataFactory;
                }

                if (_metaData != null)
                {
                    return _metaData.SchemaProcOptions;
                }

                return string.Empty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty8
        {
            get
            {
                // Same pattern as InternalProperty7, returning the USRLIBL option string.
                if (_metaData == null)
                {
                    _metaData = MetaDataFactory;
                }

                if (_metaData != null)
                {
                    return _metaData.UsrLiblProcOptions;
                }

                return string.Empty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntPtr InternalProperty5 => _dbcWrapper._dbc;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty6
        {
            // Write-only. The value is stored in _test_override_prdid for other code to read.
            set
            {
                _test_override_prdid = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DebugOn
        {
            get
            {
                pdApiEntry(199u);
                pdApiExit1(199u, 0, PD_TYPE_BOOL, 0, _bDebug);
                return _bDebug;
            }
            set
            {
                pdApiEntry1(200u, PD_TYPE_BOOL, 0, value);
                _bDebug = value;
                pdApiExit(200u);
            }
        }

        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DB2Description("DB2Connection_ConnectionTimeout")]
        public override int ConnectionTimeout
        {
            get
            {
                // Comes from the parsed settings, so it reflects the last connection string
                // assigned with content, not a value read from the driver.
                pdApiEntry(33u);
                pdApiExit1(33u, 0, PD_TYPE_SINT, 0, _connSettings._iConnectionTimeout);
                return _connSettings._iConnectionTimeout;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DB2Description("DB2Connection_Database")]
        public override string Database
        {
            [SecuritySafeCritical]
            get
            {
                pdApiEntry(35u);
                string text = string.Empty;
                // Empty while closed. Otherwise the driver is asked on every call, and the byte
                // length GetInfo returns is halved to get the character count.
                if (IsOpen)
                {
                    int info = GetInfo(DB232.SQL_INFO.DATABASE_NAME);
                    text = Marshal.PtrToStringUni(_buffer.Ptr, info / 2);
                }

                pdApiExit1(35u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
        }

        public bool IsOpen
        {
            get
            {
                pdApiEntry(91u);
                // Tests bit 1 of State. Because State is already masked to the Open bit, this
                // equals State == Open.
                bool flag = 1 == ((int)State & 1);
                pdApiExit1(91u, 0, PD_TYPE_BOOL, 0, flag);
                return flag;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CacheData
        {
            get
            {
                pdApiEntry(1243u);
                pdApiExit1(1243u, 0, PD_TYPE_BOOL, 0, _bCacheData);
                return _bCacheData;
            }
            set
            {
                pdApiEntry1(1244u, PD_TYPE_BOOL, 0, value);
                _bCacheData = value;
                // Setting the value, even to the current one, clears canChangeConnUnderCovers,
                // which blocks the pooled-connection swap in EnlistDistributedTransaction2.
                canChangeConnUnderCovers = false;
                pdApiExit(1244u);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ExpressionColumnNameAsEmptyString
        {
            get
            {
                pdApiEntry(1417u);
                pdApiExit1(1417u, 0, PD_TYPE_BOOL, 0, _bExprNameAsEmptyStr);
                return _bExprNameAsEmptyStr;
            }
            set
            {
                pdApiEntry1(1418u, PD_TYPE_BOOL, 0, value);
                _bExprNameAsEmptyStr = value;
                canChangeConnUnderCovers = false;
                pdApiExit(1418u);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ParameterStreaming
        {
            get
            {
                pdApiEntry(1419u);
                pdApiExit1(1419u, 0, PD_TYPE_BOOL, 0, _bParamStreaming);
                return _bParamStreaming;
            }
            set
            {
                pdApiEntry1(1420u, PD_TYPE_BOOL, 0, value);
                _bParamStreaming = value;
                canChangeConnUnderCovers = false;
                pdApiExit(1420u);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DB2RoundingMode DecimalFloatRoundingMode
        {
            get
            {
                pdApiEntry(1215u);
                DB2RoundingMode result;
                // Without a handle the getter reports HalfEven without asking the driver. With
                // one, a failed read throws through GetConnectAttr.
                if (InternalConnectionHandle != IntPtr.Zero)
                {
                    result = (DB2RoundingMode)GetConnectAttr(DB232.SQL_ATTR.DECFLOAT_ROUNDING_MODE, DB232.HANDLER.THROW);
                }
                else
                {
                    result = DB2RoundingMode.HalfEven;
                }

                pdApiExit1(1215u, 0, PD_TYPE_STRING, 0, result);
                return result;
            }
            [SecuritySafeCritical]
            set
            {
                pdApiEntry1(1216u, PD_TYPE_STRING, 0, value);
                if (_dbcWrapper._dbc != IntPtr.Zero)
                {
                    DB232.RETCODE retcode = DB232.RETCODE.ERROR;
                    // Values outside DB2RoundingMode are rejected before the driver sees them.
                    if (Enum.IsDefined(typeof(DB2RoundingMode), value))
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 2565, (IntPtr)(int)value, -6);
                        }
                        catch (Exception ex)
                        {
                            // A thread abort during the native call is recorded on the wrapper.
                            // HandleUnknownErrors then handles the exception, and retcode stays
                            // ERROR, so HandleError runs next.
                            if (ex is ThreadAbortException && _dbcWrapper != null)
                            {
                                _dbcWrapper._bThreadAborted = true;
                            }

                            DB2ConnPool.HandleUnknownErrors("SetConnectAttr:  " + value.ToString(), ex, true);
                        }

                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                        }
                    }
                    else
                    {
                        throw ADP.ArgumentOutOfRange("DecimalFloatRoundingMode");
                    }
                }
                else if (value != 0)
                {
                    throw ODC.InvalidHandle();
                }

                // Reached only when no exception was thrown, so a rejected value leaves the flag
                // as it was.
                canChangeConnUnderCovers = false;
                pdApiExit(1216u);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DB2Description("DB2Connection_ServerVersion")]
        public override string ServerVersion
        {
            [SecuritySafeCritical]
            get
            {
                pdApiEntry(92u);
                // Requires an open connection. The version text is fetched once and cached in the
                // wrapper, and the Server*Version properties parse that cached text.
                if (!IsOpen)
                {
                    throw ADP.ClosedConnectionError();
                }

                if (_dbcWrapper.ServerVersion.Length == 0)
                {
                    int info = GetInfo(DB232.SQL_INFO.DBMS_VER);
                    _dbcWrapper.ServerVersion = Marshal.PtrToStringUni(_buffer.Ptr, info / 2);
                }

                pdApiExit1(92u, 0, PD_TYPE_STRING, 0, _dbcWrapper.ServerVersion);
                return _dbcWrapper.ServerVersion;
            }
        }

        [Browsable(false)]
        [DB2Description("DB2Connection_ServerFunctionalLevel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ServerFunctionalLevel
        {
            [SecuritySafeCritical]
            get
            {
                // Not cached: every read queries the driver.
                pdApiEntry(1847u);
                if (!IsOpen)
                {
                    throw ADP.ClosedConnectionError();
                }

                int info = GetInfo(DB232.SQL_INFO.DBMS_FUNCTIONLVL);
                string text = Marshal.PtrToStringUni(_buffer.Ptr, info / 2);
                pdApiExit1(1847u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DB2Description("DB2Connection_ServerType")]
        public string ServerType
        {
            get
            {
                pdApiEntry(99u);
                if (!IsOpen)
                {
                    throw ADP.ClosedConnectionError();
                }

                pdApiExit1(99u, 0, PD_TYPE_STRING, 0, _dbcWrapper.ServerType);
                return _dbcWrapper.ServerType;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("This property is depreciated and may be removed in future releases.")]
        public X509Certificate ClientCertificate
        {
            get
            {
                // Obsolete: always returns null, and the setter ignores its value.
                return null;
            }
            set
            {
            }
        }

        public int ServerMajorVersion
        {
            get
            {
                pdApiEntry(1559u);
                // Takes characters 0 to 1 of ServerVersion. For "10.05.0007" the major is 10; the
                // minor (3 to 4) gives 5, the build (6 to 7) gives 0 and the revision (8 to 9)
                // gives 7. A shorter or non-numeric string makes Substring or int.Parse throw, and
                // a closed connection throws from ServerVersion.
                int num = int.Parse(ServerVersion.Substring(0, 2));
                pdApiExit1(1559u, 0, PD_TYPE_SINT, 0, num);
                return num;
            }
        }

        public int ServerMinorVersion
        {
            get
            {
                pdApiEntry(1560u);
                int num = int.Parse(ServerVersion.Substring(3, 2));
                pdApiExit1(1560u, 0, PD_TYPE_SINT, 0, num);
                return num;
            }
        }

        public int ServerBuildVersion
        {
            get
            {
                pdApiEntry(1561u);
                int num = int.Parse(ServerVersion.Substring(6, 2));
                pdApiExit1(1561u, 0, PD_TYPE_SINT, 0, num);
                return num;
            }
        }

        public int ServerRevisionVersion
        {
            get
            {
                pdApiEntry(1562u);
                int num = int.Parse(ServerVersion.Substring(8, 2));
                pdApiExit1(1562u, 0, PD_TYPE_SINT, 0, num);
                return num;
            }
        }

        public override string DataSource
        {
            get
            {
                // Returns the database name from Database, so it is empty while closed.
                pdApiEntry(36u);
                string text = Database;
                pdApiExit1(36u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
        }

        public string UserId
        {
            get
            {
                pdApiEntry(1563u);
                pdApiExit1(1563u, 0, PD_TYPE_STRING, 0, _UserId);
                return _UserId;
            }
        }

        internal DB2ServerTypes eServerType
        {
            get
            {
                // A missing wrapper reports DB2_UNKNOWN instead of throwing.
                if (_dbcWrapper != null)
                {
                    return _dbcWrapper.eServerType;
                }

                return DB2ServerTypes.DB2_UNKNOWN;
            }
        }

        private string CurrentSchemaSqlString
        {
            get
            {
                // SQL special register used in catalog queries when no schema is given: CURRENT
                // SQLID on DB2_390 and CURRENT SCHEMA on other servers.
                if (eServerType != DB2ServerTypes.DB2_390)
                {
                    return "CURRENT SCHEMA";
                }

                return "CURRENT SQLID";
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientUser")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientUser
        {
            get
            {
                pdApiEntry(424u);
                string internalClientUser = InternalClientUser;
                pdApiExit1(424u, 0, PD_TYPE_STRING, 0, internalClientUser);
                return internalClientUser;
            }
            set
            {
                pdApiEntry1(425u, PD_TYPE_STRING, 0, value);
                // The finally keeps the trace entry and exit paired when the internal setter
                // throws through HandleError.
                try
                {
                    InternalClientUser = value;
                }
                finally
                {
                    pdApiExit(425u);
                }
            }
        }

        internal string InternalClientUser
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                // A value set on this instance wins. Otherwise the driver is asked, and a missing
                // handle, a non-success code or any exception yields empty instead of an error.
                if (_ClientUser.Length > 0)
                {
                    result = _ClientUser;
                }
                else
                {
                    DB232.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 1281, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                            }
                        }
                        catch (Exception value)
                        {
                            ADP.TraceException(value);
                        }
                    }
                }

                return result;
            }
            set
            {
                // Only a changed value is sent. With a handle, SetiInfoSet passes it to the driver
                // at once, and errors throw. Without one, it records the value's bit in
                // _SetiInfoStruct. canChangeConnUnderCovers is cleared either way.
                if (value != _ClientUser)
                {
                    _ClientUser = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_USERID, _ClientUser, DB2NmpSetiInfoSettings.CLIENTUSER);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientWorkStation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientWorkStation
        {
            get
            {
                pdApiEntry(426u);
                string internalClientWorkStation = InternalClientWorkStation;
                pdApiExit1(426u, 0, PD_TYPE_STRING, 0, internalClientWorkStation);
                return internalClientWorkStation;
            }
            set
            {
                pdApiEntry1(427u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientWorkStation = value;
                }
                finally
                {
                    pdApiExit(427u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientWorkStation
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                // Same pattern as InternalClientUser, using the workstation attribute and bit.
                if (_ClientWorkStation.Length > 0)
                {
                    result = _ClientWorkStation;
                }
                else
                {
                    DB232.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 1282, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                            }
                        }
                        catch (Exception value)
                        {
                            ADP.TraceException(value);
                        }
                    }
                }

                return result;
            }
            set
            {
                if (_ClientWorkStation != value)
                {
                    _ClientWorkStation = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_WRKSTNNAME, _ClientWorkStation, DB2NmpSetiInfoSettings.WRKSTNNAME);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientAccountingInformation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientAccountingInformation
        {
            get
            {
                pdApiEntry(430u);
                string internalClientAccountingInformation = InternalClientAccountingInformation;
                pdApiExit1(430u, 0, PD_TYPE_STRING, 0, internalClientAccountingInformation);
                return internalClientAccountingInformation;
            }
            set
            {
                pdApiEntry1(431u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientAccountingInformation = value;
                }
                finally
                {
                    pdApiExit(431u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientAccountingInformation
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                // Same pattern as InternalClientUser, using the accounting attribute and bit.
                if (_ClientAccountingInformation.Length > 0)
                {
                    result = _ClientAccountingInformation;
                }
                else
                {
                    DB232.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 1284, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                            }
                        }
                        catch (Exception value)
                        {
                            ADP.TraceException(value);
                        }
                    }
                }

                return result;
            }
            set
            {
                if (_ClientAccountingInformation != value)
                {
                    _ClientAccountingInformation = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_ACCTSTR, _ClientAccountingInformation, DB2NmpSetiInfoSettings.ACCTSTR);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientApplicationInformation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientApplicationInformation
        {
            get
            {
                pdApiEntry(428u);
                string internalClientApplicationInformation = InternalClientApplicationInformation;
                pdApiExit1(428u, 0, PD_TYPE_STRING, 0, internalClientApplicationInformation);
                return internalClientApplicationInformation;
            }
            set
            {
                pdApiEntry1(429u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientApplicationInformation = value;
                }
                finally
                {
                    pdApiExit(429u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientApplicationInformation
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                // Same pattern as InternalClientUser, using the application-name attribute and
                // bit.
                if (_ClientApplicationInformation.Length > 0)
                {
                    result = _ClientApplicationInformation;
                }
                else
                {
                    DB232.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 1283, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                            }
                        }
                        catch (Exception value)
                        {
                            ADP.TraceException(value);
                        }
                    }
                }

                return result;
            }
            set
            {
                if (_ClientApplicationInformation != value)
                {
                    _ClientApplicationInformation = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_APPLNAME, _ClientApplicationInformation, DB2NmpSetiInfoSettings.APPLNAME);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientProgramName")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientProgramName
        {
            get
            {
                pdApiEntry(1405u);
                string internalClientProgramName = InternalClientProgramName;
                pdApiExit1(1405u, 0, PD_TYPE_STRING, 0, internalClientProgramName);
                return internalClientProgramName;
            }
            set
            {
                pdApiEntry1(1406u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientProgramName = value;
                }
                finally
                {
                    pdApiExit(1406u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientProgramName
        {
            get
            {
                // Returns only the value set on this instance and never queries the driver, unlike
                // most client fields.
                return _ClientProgramName;
            }
            set
            {
                if (_ClientProgramName != value)
                {
                    _ClientProgramName = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_PROGRAMNAME, _ClientProgramName, DB2NmpSetiInfoSettings.PRGNAME);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientProgramID")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientProgramID
        {
            get
            {
                pdApiEntry(432u);
                string text = string.Empty;
                text = InternalClientProgramID;
                pdApiExit1(432u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
            set
            {
                pdApiEntry1(433u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientProgramID = value;
                }
                finally
                {
                    pdApiExit(433u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientProgramID
        {
            get
            {
                // Like InternalClientProgramName, this returns only the locally set value.
                return _ClientProgramID;
            }
            set
            {
                if (_ClientProgramID != value)
                {
                    _ClientProgramID = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_PROGRAMID, _ClientProgramID, DB2NmpSetiInfoSettings.PRGID);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [DB2Description("DB2Connection_ClientCorrelationToken")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientCorrelationToken
        {
            get
            {
                pdApiEntry(1822u);
                string internalClientCorrelationToken = InternalClientCorrelationToken;
                pdApiExit1(1822u, 0, PD_TYPE_STRING, 0, internalClientCorrelationToken);
                return internalClientCorrelationToken;
            }
            set
            {
                pdApiEntry1(1821u, PD_TYPE_STRING, 0, value);
                try
                {
                    InternalClientCorrelationToken = value;
                }
                finally
                {
                    pdApiExit(1821u);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientCorrelationToken
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                // Same pattern as InternalClientUser, using the correlation-token attribute and
                // bit.
                if (_ClientCorrelationToken.Length > 0)
                {
                    result = _ClientCorrelationToken;
                }
                else
                {
                    DB232.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 3024, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                result = Marshal.PtrToStringUni(_buffer.Ptr, outputLength / 2);
                            }
                        }
                        catch (Exception value)
                        {
                            ADP.TraceException(value);
                        }
                    }
                }

                return result;
            }
            set
            {
                if (_ClientCorrelationToken != value)
                {
                    _ClientCorrelationToken = value;
                    SetiInfoSet(DB232.SQL_ATTR.INFO_CORRTOKEN, _ClientCorrelationToken, DB2NmpSetiInfoSettings.CLIENT_CORR_TOKEN);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DB2Description("DbConnection_State")]
        public override ConnectionState State
        {
            get
            {
                // The internal state can also carry Executing and Fetching bits. These are masked
                // off, so callers see only Open or Closed.
                pdApiEntry(37u);
                pdApiExit1(37u, 0, PD_TYPE_STRING, 0, (ConnectionState.Open & state));
                return ConnectionState.Open & state;
            }
        }

        [DB2Category("DataCategory_InfoMessage")]
        [DB2Description("DbConnection_InfoMessage")]
        public event DB2InfoMessageEventHandler InfoMessage
        {
            add
            {
                pdApiEntry1(1564u, PD_TYPE_STRING, 0, value);
                infoMessageEventHandler = (DB2InfoMessageEventHandler)Delegate.Combine(infoMessageEventHandler, value);
                pdApiExit(1564u);
            }
            remove
            {
                pdApiEntry1(1565u, PD_TYPE_STRING, 0, value);
                infoMessageEventHandler = (DB2InfoMessageEventHandler)Delegate.Remove(infoMessageEventHandler, value);
                pdApiExit(1565u);
            }
        }

        internal bool IsAlive
        {
            get
            {
                // False before the first Open and after ConnectionIsAlive finds the connection
                // dead.
                return !_connectionIsDead;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseLocalTransaction
        {
            get
            {
                pdApiEntry(1165u);
                pdApiExit1(1165u, 0, PD_TYPE_BOOL, 0, _bUseLocalTransaction);
                return _bUseLocalTransaction;
            }
            set
            {
                pdApiEntry1(1566u, PD_TYPE_BOOL, 0, value);
                _bUseLocalTransaction = value;
                pdApiExit(1566u);
            }
        }

        [DB2Category("DataCategory_StateChange")]
        [DB2Description("DbConnection_StateChange")]
        public override event StateChangeEventHandler StateChange
        {
            add
            {
                pdApiEntry1(1567u, PD_TYPE_STRING, 0, value);
                stateChangeEventHandler = (StateChangeEventHandler)Delegate.Combine(stateChangeEventHandler, value);
                pdApiExit(1567u);
            }
            remove
            {
                pdApiEntry1(1568u, PD_TYPE_STRING, 0, value);
                stateChangeEventHandler = (StateChangeEventHandler)Delegate.Remove(stateChangeEventHandler, value);
                pdApiExit(1568u);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ResultSetAsReturnValue
        {
            get
            {
                pdApiEntry(1412u);
                pdApiExit1(1412u, 0, PD_TYPE_BOOL, 0, _bResultSetAsReturnValue);
                return _bResultSetAsReturnValue;
            }
            set
            {
                pdApiEntry1(1413u, PD_TYPE_BOOL, 0, value);
                // The server capability is checked only on an open connection. A value set while
                // closed is kept without any check.
                if (value && IsOpen && !this.ServerSupports(DB2ServerFeatures.RESULTSET_AS_RETURNVALUE))
                {
                    throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
                }

                _bResultSetAsReturnValue = value;
                canChangeConnUnderCovers = false;
                pdApiExit(1413u);
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SystemNaming
        {
            get
            {
                pdApiEntry(1810u);
                pdApiExit1(1810u, 0, PD_TYPE_BOOL, 0, _bSystemNaming);
                return _bSystemNaming;
            }
            [SecuritySafeCritical]
            set
            {
                pdApiEntry1(1811u, PD_TYPE_BOOL, 0, value);
                // Only a change reaches the driver. While there is no handle, only the field
                // changes.
                if (_bSystemNaming != value)
                {
                    _bSystemNaming = value;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        // The flag is passed as the integer 1 or 0 in the pointer argument.
                        DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 3017, (IntPtr)(_bSystemNaming ? 1 : 0), -6);
                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                        }
                    }
                }

                pdApiExit(1811u);
            }
        }

        [DefaultValue(60)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DB2Description("DB2Connection_BatchCommandTimeout")]
        public int BatchCommandTimeout
        {
            get
            {
                pdApiEntry(1827u);
                pdApiExit1(1827u, 0, PD_TYPE_SINT, 0, _iBatchCommandTimeout);
                return _iBatchCommandTimeout;
            }
            set
            {
                pdApiEntry1(1828u, PD_TYPE_SINT, 0, value);
                // Zero is accepted; only negative values throw.
                if (value < 0)
                {
                    throw ODC.InvalidArgument();
                }

                _iBatchCommandTimeout = value;
                pdApiExit(1828u);
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool RetryParameterBindingOnError
        {
            get
            {
                pdApiEntry(1514u);
                pdApiExit1(1514u, 0, PD_TYPE_BOOL, 0, _bRetryParameterBindingOnError);
                return _bRetryParameterBindingOnError;
            }
            [SecuritySafeCritical]
            set
            {
                pdApiEntry1(1515u, PD_TYPE_BOOL, 0, value);
                if (_bRetryParameterBindingOnError != value)
                {
                    _bRetryParameterBindingOnError = value;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 3010, (IntPtr)(_bRetryParameterBindingOnError ? 1 : 0), -6);
                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                        }
                    }
                }

                pdApiExit(1515u);
            }
        }

        public bool Chaining
        {
            get
            {
                pdApiEntry(619u);
                pdApiExit1(619u, 0, PD_TYPE_BOOL, 0, _bChainStarted);
                return _bChainStarted;
            }
        }

        public void BeginChain()
        {
            pdApiEntry(617u);
            try
            {
                // An update batch holding the connection blocks chaining in both directions.
                if (_bLockedbyUpdateBatch)
                {
                    pdTraceCodePath(15u);
                    throw ADP.ConnectionBusyWithUpdateBatch("BeginChain");
                }

                if (!IsOpen)
                {
                    throw ADP.OpenConnectionRequired("BeginChain", state);
                }

                // Without server support, or when a chain is already open, the call returns
                // without error. Chaining then keeps its current value.
                if (!this.ServerSupports(DB2ServerFeatures.CHAINING))
                {
                    pdTraceCodePath(10u);
                    return;
                }

                if (_bChainStarted)
                {
                    pdTraceCodePath(20u);
                    return;
                }

                if (_cmdChain == null)
                {
                    _cmdChain = CreateCommand();
                }

                // The chain command joins the tracked transaction. If that transaction was
                // collected, Target is null and the command runs without one.
                if (weakTransaction != null)
                {
                    pdTraceCodePath(25u);
                    _cmdChain.Transaction = (DB2Transaction)weakTransaction.Target;
                }

                _cmdChain.CommandText = "BEGIN COMPOUND NOT ATOMIC STATIC";
                _cmdChain.ExecuteNonQuery();
                // _bChainStarted is traced after execution, and a false value is traced as an
                // exception. It is then set to true regardless.
                pdApiData1(617u, 30u, PD_TYPE_BOOL, 0, _bChainStarted);
                if (!_bChainStarted)
                {
                    ADP.TraceException(new Exception("Chain started not set from CLI"));
                }

                _bChainStarted = true;
                // Both counters restart for the new chain, which UpdateChain relies on to detect a
                // full batch.
                _iChainRequestCount = 0;
                _iChainRequestsCompleteCount = 0;
            }
            finally
            {
                pdApiExit(617u);
            }
        }

        internal void CheckChain()
        {
            // Outside a chain nothing is counted.
            if (!_bChainStarted)
            {
                return;
            }

            // Each call counts one statement. At _iChainRequestMax the chain is ended and a new
            // one begun.
            _iChainRequestCount++;
            if (_iChainRequestCount >= _iChainRequestMax)
            {
                // An EndChain failure is stored only if none is stored yet, and it is not thrown.
                // A BeginChain failure does propagate.
                try
                {
                    EndChain();
                }
                catch (Exception chainExceptionRoot)
                {
                    if (_chainExceptionRoot == null)
                    {
                        _chainExceptionRoot = chainExceptionRoot;
                    }
                }

                BeginChain();
            }
        }

        public void EndChain()
        {
            pdApiEntry(618u);
            if (_bLockedbyUpdateBatch)
            {
                pdTraceCodePath(1u);
                throw ADP.ConnectionBusyWithUpdateBatch("EndChain");
            }

            // Without an open chain or chain command, EndChain only traces.
            if (!_bChainStarted || _cmdChain == null)
            {
                pdTraceCodePath(10u);
            }
            else
            {
                pdTraceCodePath(20u);
                // The flag is cleared before END COMPOUND runs, so a failing execution still
                // leaves the connection out of chaining mode.
                _bChainStarted = false;
                _iChainRequestCount = 0;
                _iRecordsAffected = -1;
                pdApiData1(618u, 10u, PD_TYPE_SINT, 0, _iChainRequestsCompleteCount);
                _cmdChain.CommandText = "END COMPOUND";
                _cmdChain.CommandTimeout = _iBatchCommandTimeout;
                try
                {
                    _cmdChain.ExecuteNonQuery();
                }
                finally
                {
                    // Rows affected and diagnostics are gathered in finally, so they reflect the
                    // chain statement even when END COMPOUND throws. Diagnostics are requested as
                    // SUCCESS_WITH_INFO.
                    _iRecordsAffected = _cmdChain.m_iRowsAffected;
                    pdApiData1(618u, 50u, PD_TYPE_SINT, 0, _iRecordsAffected);
                    m_errors = new DB2ErrorCollection();
                    IntPtr statementHandle = _cmdChain.GetStatementHandle();
                    m_errors = DB232.GetDiagErrors(statementHandle, DB232.SQL_HANDLE.STMT, DB232.RETCODE.SUCCESS_WITH_INFO, m_errors);
                }
            }

            pdApiExit(618u);
        }

        internal void UpdateChain(int updateBatchSize)
        {
            pdFncEntry1(1095u, PD_TYPE_SINT, 0, updateBatchSize);
            // A chain is started when none is open.
            if (!_bChainStarted)
            {
                pdTraceCodePath(1u);
                BeginChain();
            }

            // With updateBatchSize 3, the third call ends the chain. A fourth call finds no chain,
            // and BeginChain resets the count to 0 before it is incremented to 1. An EndChain
            // failure replaces any stored one and is not thrown.
            _iChainRequestsCompleteCount++;
            if (_iChainRequestsCompleteCount == updateBatchSize)
            {
                try
                {
                    pdTraceCodePath(2u);
                    EndChain();
                }
                catch (Exception ex)
                {
                    _chainExceptionRoot = ex;
                }
            }

            pdFncExit(1095u);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolevel)
        {
            // DbConnection.BeginTransaction routes here, so the base API goes through the same
            // isolation and parallel-transaction checks.
            pdFncEntry1(548u, PD_TYPE_STRING, 0, isolevel);
            DbTransaction result = BeginTransaction(isolevel);
            pdFncExit1(548u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        public new DB2Transaction BeginTransaction()
        {
            pdApiEntry(39u);
            // An isolation level set in the connection settings (neither 0 nor Unspecified) wins over the default level.
            DB2Transaction result = BeginTransaction((_settingsInternal._iIsoLevel != 0 && _settingsInternal._iIsoLevel != IsolationLevel.Unspecified) ? _settingsInternal._iIsoLevel : _default_isolevel);
            pdApiExit1(39u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        IDbTransaction IDbConnection.BeginTransaction()
        {
            pdApiEntry(40u);
            IDbTransaction result = BeginTransaction();
            pdApiExit1(40u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        public new DB2Transaction BeginTransaction(IsolationLevel isolevel)
        {
            pdApiEntry1(41u, PD_TYPE_STRING, 0, isolevel);
            DB2Transaction transaction = (DB2Transaction)BeginTransactionObject(isolevel);
            pdApiExit1(41u, 0, PD_TYPE_STRING, 0, transaction);
            return transaction;
        }

        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel isolevel)
        {
            pdApiEntry1(42u, PD_TYPE_STRING, 0, isolevel);
            IDbTransaction result = BeginTransaction(isolevel);
            pdApiExit1(42u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        internal object BeginTransactionObject(IsolationLevel isolevel)
        {
            pdFncEntry(93u);
            // CheckState compares the raw state field, so a connection that is open but marked
            // Executing is refused as well.
            CheckState("BeginTransaction");
            // A collected transaction is rolled back and forgotten first, so it does not count as
            // a parallel transaction.
            if (weakTransaction != null && !weakTransaction.IsAlive)
            {
                RollbackDeadTransaction();
            }

            if (weakTransaction != null && weakTransaction.IsAlive)
            {
                throw ADP.ParallelTransactionsNotSupported(this);
            }

            // Unspecified leaves the current isolation level as it is.
            if (isolevel != IsolationLevel.Unspecified)
            {
                SetIsolationLevel(isolevel);
            }

            // The isolation level is set before the transaction begins. The weak reference lets a
            // transaction the caller drops be detected later.
            DB2Transaction transaction = new DB2Transaction(this);
            transaction.BeginTransaction();
            _dbcWrapper._isInTransaction = true;
            weakTransaction = new WeakReference(transaction);
            pdFncExit(93u);
            return transaction;
        }

        [SecuritySafeCritical]
        public override void ChangeDatabase(string value)
        {
            pdApiEntry1(43u, PD_TYPE_STRING, 0, value);
            if (!IsOpen)
            {
                throw ADP.OpenConnectionRequired("ChangeDatabase", state);
            }

            if (value == null || value.Trim().Length == 0)
            {
                throw ADP.EmptyDatabaseName();
            }

            if (weakTransaction != null && !weakTransaction.IsAlive)
            {
                RollbackDeadTransaction();
            }

            // database_ori is the name parsed from the settings. Every occurrence of it in the raw
            // string is replaced, as is every occurrence of its upper-cased form in the normalized
            // string.
            string database_ori = _connSettings.database_ori;
            // The full close runs first: the chain is ended, the transaction disposed and the
            // commands closed. No StateChange event is raised for this close, while the following
            // Open raises Closed to Open when a handler exists.
            DisposeClose();
            string text = connectionString;
            string text2 = normalizedConnStr;
            connectionString = connectionString.Replace(database_ori, value);
            normalizedConnStr = normalizedConnStr.Replace(database_ori.ToUpperInvariant(), value.ToUpperInvariant());
            pdApiData1(43u, 20u, PD_TYPE_STRING, 0, RemoveConnectionStringPassword(connectionString, bMask: true));
            try
            {
                Open();
            }
            catch (Exception ex)
            {
                // On failure both strings are restored and the old database reopened, then the
                // first exception is rethrown. If that reopen fails, its exception propagates
                // instead and the connection stays closed.
                connectionString = text;
                normalizedConnStr = text2;
                Open();
                throw ex;
            }

            pdApiExit(43u);
        }

        internal void CheckState(string method)
        {
            if (ConnectionState.Open != state)
            {
                throw ADP.OpenConnectionRequired(method, state);
            }
        }

        object ICloneable.Clone()
        {
            // Copies the connection strings, parsed settings, SQL type caches, password flags,
            // _connectionIsDead and ResultSetAsReturnValue into a new closed instance, then
            // initializes its wrapper. The handle, transaction, commands and client information
            // are not copied, so the clone needs its own Open.
            pdApiEntry(94u);
            DB2Connection clone = new DB2Connection();
            clone.connectionString = connectionString;
            clone.normalizedConnStr = normalizedConnStr;
            _connSettings.Copy(clone._connSettings);
            _settingsInternal.Copy(clone._settingsInternal);
            clone.supportedSQLTypes = supportedSQLTypes;
            clone.testedSQLTypes = testedSQLTypes;
            clone.hidePassword = hidePassword;
            clone.hidePasswordAlways = hidePasswordAlways;
            clone._connectionIsDead = _connectionIsDead;
            clone._dbcWrapper.InitDBCWrapper();
            clone._bResultSetAsReturnValue = _bResultSetAsReturnValue;
            pdApiExit(94u);
            return clone;
        }

        public override void Close()
        {
            pdApiEntry(45u);
            GetLatch("DB2Connection.Close");
            try
            {
                // A nonzero state means open, possibly with Executing or Fetching set. A closed
                // connection returns without raising StateChange.
                if ((int)state != 0)
                {
                    DisposeClose();
                    OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
                }
            }
            finally
            {
                ReleaseLatch("DB2Connection.Close");
            }

            pdApiExit(45u);
        }

        internal void AddCommand(DB2Command value)
        {
            // The first command creates a 10-slot array.
            if (weakCommandCache == null)
            {
                weakCommandCache = new WeakReference[10];
                weakCommandCache[0] = new WeakReference(value);
                return;
            }

            // The first empty slot, or the first slot whose command was collected, is reused.
            int num = weakCommandCache.Length;
            for (int i = 0; i < num; i++)
            {
                WeakReference weakReference = weakCommandCache[i];
                if (weakReference == null)
                {
                    weakCommandCache[i] = new WeakReference(value);
                    return;
                }

                if (!weakReference.IsAlive)
                {
                    weakReference.Target = value;
                    return;
                }
            }

            // When every slot is live, the array grows by 10. With 10 live commands, the eleventh
            // lands at index 10 of a new 20-slot array.
            WeakReference[] array = new WeakReference[num + 10];
            for (int j = 0; j < num; j++)
            {
                array[j] = weakCommandCache[j];
            }

            array[num] = new WeakReference(value);
            weakCommandCache = array;
        }

        internal void RemoveCommand(DB2Command value)
        {
            // The slot's target is cleared, not the slot itself, so AddCommand can reuse it.
            // Stopping at the first null slot is enough because slots fill from the front.
            if (weakCommandCache != null)
            {
                int num = weakCommandCache.Length;
                for (int i = 0; i < num; i++)
                {
                    WeakReference weakReference = weakCommandCache[i];
                    if (weakReference == null)
                    {
                        break;
                    }

                    if (value == (DB2Command)weakReference.Target)
                    {
                        weakReference.Target = null;
                        break;
                    }
                }
            }
        }

        private void RollbackDeadTransaction()
        {
            // Called without a tracked transaction, this only traces, then still asks the wrapper
            // to roll back.
            if (weakTransaction == null)
            {
                ADP.TraceException(new Exception("Odbc.DB2Connection:: RollbackDeadTransaction called when weakTransaction null"));
            }

            _dbcWrapper.RollbackDeadTransaction();
            weakTransaction = null;
        }

        private void CommandRecover()
        {
            if (weakCommandCache == null)
            {
                return;
            }

            // Each live command is asked to recover, stopping at the first that cannot. Only when
            // all succeed is state reduced to its Open bit, which clears Executing and Fetching.
            bool flag = true;
            int num = weakCommandCache.Length;
            for (int i = 0; i < num; i++)
            {
                WeakReference weakReference = weakCommandCache[i];
                if (weakReference == null)
                {
                    break;
                }

                DB2Command command = (DB2Command)weakReference.Target;
                if (command != null && weakReference.IsAlive)
                {
                    flag = command.RecoverFromConnection();
                    if (!flag)
                    {
                        break;
                    }
                }
            }

            if (flag)
            {
                state &= ConnectionState.Open;
            }
        }

        [SecuritySafeCritical]
        private bool ConnectionIsAlive()
        {
            pdFncEntry(111u);
            // A connection already marked dead, a closed state or a zero handle reports false
            // without any driver call.
            if (_connectionIsDead || state == ConnectionState.Closed || _dbcWrapper._dbc == IntPtr.Zero)
            {
                pdFncExit1(111u, 0, PD_TYPE_BOOL, 0, false);
                return false;
            }

            int outputLength = 0;
            // A four-byte attribute is read. A successful read of 1 marks the connection dead and
            // errored, while a failed read counts as alive.
            DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 1209, _buffer.Ptr, _buffer.Length, out outputLength);
            if ((retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO) && Marshal.ReadInt32(_buffer.Ptr) == 1)
            {
                _bError = true;
                _connectionIsDead = true;
                pdFncExit1(111u, 0, PD_TYPE_BOOL, 0, false);
                return false;
            }

            pdFncExit1(111u, 0, PD_TYPE_BOOL, 0, true);
            return true;
        }

        protected override DbCommand CreateDbCommand()
        {
            pdFncEntry(549u);
            // Both factory methods give a command with empty text bound to this connection.
            DbCommand dbCommand = new DB2Command(string.Empty, this);
            pdFncExit1(549u, 0, PD_TYPE_STRING, 0, dbCommand);
            return dbCommand;
        }

        public new DB2Command CreateCommand()
        {
            pdApiEntry(46u);
            DB2Command command = new DB2Command(string.Empty, this);
            pdApiExit1(46u, 0, PD_TYPE_STRING, 0, command);
            return command;
        }

        IDbCommand IDbConnection.CreateCommand()
        {
            pdApiEntry(47u);
            IDbCommand result = CreateCommand();
            pdApiExit1(47u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            pdApiEntry1(48u, PD_TYPE_BOOL, 0, disposing);
            if (disposing)
            {
                // Exceptions from Close or from freeing the buffers are swallowed, so this part
                // never throws. The strings are cleared, so Open afterwards needs a new
                // ConnectionString.
                try
                {
                    Close();
                    connectionString = null;
                    normalizedConnStr = null;
                    if (_buffer != null)
                    {
                        _buffer.Dispose();
                        _buffer = null;
                    }

                    if (_convBuffer != null)
                    {
                        _convBuffer.Dispose();
                        _convBuffer = null;
                    }
                }
                catch
                {
                }
            }

            // SuppressFinalize runs on both dispose paths.
            base.Dispose(disposing);
            GC.SuppressFinalize(this);
            pdApiExit(48u);
        }

        internal void DisposeClose()
        {
            pdFncEntry(89u);
            // An open chain is ended first, while the handle is still held. Its failure propagates
            // and stops the rest of the close.
            if (_bChainStarted)
            {
                EndChain();
            }

            // A live transaction is disposed, and a collected one is rolled back through the
            // wrapper.
            if (weakTransaction != null)
            {
                IDisposable transaction = (IDisposable)weakTransaction.Target;
                if (transaction != null && weakTransaction.IsAlive)
                {
                    transaction.Dispose();
                }
                else if (!weakTransaction.IsAlive)
                {
                    RollbackDeadTransaction();
                }
            }

            // Each live command is closed. On a dead connection it is first marked canceling.
            if (weakCommandCache != null)
            {
                int num = weakCommandCache.Length;
                for (int i = 0; i < num; i++)
                {
                    WeakReference weakReference = weakCommandCache[i];
                    if (weakReference == null)
                    {
                        break;
                    }

                    DB2Command command = (DB2Command)weakReference.Target;
                    if (command != null && weakReference.IsAlive)
                    {
                        if (!IsAlive)
                        {
                            command.Canceling = true;
                        }

                        command.CloseFromConnection();
                    }
                }
            }

            // The shared XML schema command is closed the same way as the registered commands.
            if (_xmlSchemaCommand != null)
            {
                if (!IsAlive)
                {
                    _xmlSchemaCommand.Canceling = true;
                }

                _xmlSchemaCommand.CloseFromConnection();
            }

            // The isolation level is put back to the default before the handle returns to the
            // pool. This is skipped when the connection is dead or marked errored.
            if (_current_isolevel != _default_isolevel && IsAlive && !_bError)
            {
                SetIsolationLevel(_default_isolevel);
            }

            // Client-information bits recorded while there was no handle travel with the pooled
            // wrapper.
            if (_SetiInfoStruct.bitMask != 0 && _dbcWrapper._pConn != null)
            {
                ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._SetiInfoBitMask = _SetiInfoStruct.bitMask;
            }

            // The handle goes back with the error and flush flags.
            DB232.RETCODE retcode = _dbcWrapper.CloseAndRelease(_bError, _bFlushPool);
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }

            if (_convBuffer != null)
            {
                _convBuffer.Dispose();
                _convBuffer = null;
            }

            // Reset so the ANSI check runs again after the next Open, which may reach another
            // database.
            cached_ANSIFlag = false;
            // State becomes Closed before any error is raised, so the instance ends closed even
            // when CloseAndRelease failed.
            state = ConnectionState.Closed;
            if (retcode != 0)
            {
                HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
            }

            pdFncExitRC(89u, (int)retcode);
        }

        [SecuritySafeCritical]
        internal int GetConnectAttr(DB232.SQL_ATTR attribute, DB232.HANDLER handler)
        {
            DB232.RETCODE retcode;
            // A zero handle gives INVALID_HANDLE without a driver call. A thrown native call is
            // handed to HandleUnknownErrors and becomes ERROR.
            if (_dbcWrapper._dbc != IntPtr.Zero)
            {
                int outputLength = 0;
                try
                {
                    retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)attribute, _buffer.Ptr, _buffer.Length, out outputLength);
                }
                catch (Exception ex)
                {
                    if (ex is ThreadAbortException && _dbcWrapper != null)
                    {
                        _dbcWrapper._bThreadAborted = true;
                    }

                    DB2ConnPool.HandleUnknownErrors("GetConnectAttr:  " + attribute.ToString(), ex, true);
                    retcode = DB232.RETCODE.ERROR;
                }
            }
            else
            {
                retcode = DB232.RETCODE.INVALID_HANDLE;
            }

            // On failure, HANDLER.THROW raises through HandleError. Otherwise -1 is returned,
            // which callers cannot tell apart from a stored -1. On success the first four bytes of
            // _buffer are the value.
            if (retcode != 0)
            {
                if (handler == DB232.HANDLER.THROW)
                {
                    HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                }

                return -1;
            }

            return Marshal.ReadInt32(_buffer.Ptr);
        }

        [SecuritySafeCritical]
        internal int GetInfo(DB232.SQL_INFO info)
        {
            pdFncEntry(395u);
            DB232.RETCODE retcode;
            short outputLength = 0;
            // The return value is the byte length the driver wrote into _buffer, not the value
            // itself. Callers read the buffer afterwards.
            if (_dbcWrapper._dbc != IntPtr.Zero)
            {
                pdFncData1(395u, 10u, PD_TYPE_PTR, 0, _dbcWrapper._dbc);
                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetInfoW(_dbcWrapper._dbc, (short)info, _buffer.Ptr, (short)_buffer.Length, out outputLength);
                pdFncData1(395u, 100u, PD_TYPE_SINT, 0, retcode);
            }
            else
            {
                retcode = DB232.RETCODE.INVALID_HANDLE;
            }

            // Any code other than SUCCESS goes to HandleError. That includes SUCCESS_WITH_INFO,
            // which only raises InfoMessage and does not throw.
            if (retcode != 0)
            {
                HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
            }

            pdFncExit1(395u, 0, PD_TYPE_SINT, 0, outputLength);
            return outputLength;
        }

        internal Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode)
        {
            pdFncEntry(153u);
            try
            {
                // This overload marks a dead connection as errored before cleanup.
                return HandleErrorNoThrow(hHandle, hType, retcode, markForCleanup: true);
            }
            finally
            {
                pdFncExit(153u);
            }
        }

        internal Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode, bool markForCleanup)
        {
            pdFncEntry(153u);
            try
            {
                // SUCCESS gives null. SUCCESS_WITH_INFO raises InfoMessage when a handler exists
                // and gives null. INVALID_HANDLE gives a new exception without diagnostics. Any
                // other code reads the diagnostics.
                switch (retcode)
                {
                    case DB232.RETCODE.SUCCESS_WITH_INFO:
                        if (infoMessageEventHandler == null)
                        {
                            break;
                        }

                        OnInfoMessage(new DB2InfoMessageEventArgs(DB232.GetDiagErrors(hHandle, hType, retcode)));
                        break;
                    case DB232.RETCODE.SUCCESS:
                        break;
                    case DB232.RETCODE.INVALID_HANDLE:
                        return ODC.InvalidHandle();
                    default:
                        {
                            DB2ErrorCollection diagErrors = DB232.GetDiagErrors(hHandle, hType, retcode);
                            int num = 0;
                            string text = null;
                            bool flag = false;
                            // Only the last diagnostic record's message and native error are kept
                            // for the tests below.
                            foreach (DB2Error item in diagErrors)
                            {
                                text = item.Message;
                                num = item.NativeError;
                            }

                            // -1224 and -1226 mark the connection errored for its return to the
                            // pool. -1224 also requests a pool flush.
                            if (num == -1224 || num == -1226)
                            {
                                _bError = true;
                                if (num == -1224)
                                {
                                    _bFlushPool = true;
                                }
                            }

                            Exception result;
                            // Native -998 with "15" in quotes in the message becomes
                            // DB2NotInTransactionException. -713 whose message mentions DECFLOAT
                            // becomes DB2RoundingModeException. Both tests depend on the message
                            // text.
                            if (num == -998 && text != null && text.IndexOf("\"15\"") != -1)
                            {
                                _bError = true;
                                result = new DB2NotInTransactionException(diagErrors, retcode);
                            }
                            else if (num == -713 && text != null && text.IndexOf("DECFLOAT") != -1)
                            {
                                result = new DB2RoundingModeException(diagErrors, retcode);
                            }
                            else
                            {
                                // On a trusted connection, the listed native errors, or a message
                                // containing =HY009, close the connection at once. The flag then
                                // skips the dead-connection close below. -1531 also skips it,
                                // without closing.
                                if (_connSettings._bTrusted && (num == -20361 || num == -30082 || num == -1046 || num == -567 || (text != null && text.IndexOf("=HY009") != -1)))
                                {
                                    Close();
                                    result = new DB2Exception(diagErrors, retcode);
                                    flag = true;
                                }
                                else if (num == -1531)
                                {
                                    result = new DB2Exception(diagErrors, retcode);
                                    flag = true;
                                }
                                else
                                {
                                    result = new DB2Exception(diagErrors, retcode);
                                }
                            }

                            // For the remaining errors, the driver is asked whether the connection
                            // died. If it did, the connection is closed once; _bCleaningUpOnError
                            // stops the HandleError calls reached from inside that Close from
                            // closing again. _bFlushPool is cleared after Close has used it.
                            if (!ConnectionIsAlive() && !_bCleaningUpOnError && !flag)
                            {
                                if (markForCleanup)
                                {
                                    _bError = true;
                                }

                                // Set before Close, because DisposeClose can report errors back
                                // into this method.
                                _bCleaningUpOnError = true;
                                Close();
                                _bFlushPool = false;
                            }

                            return result;
                        }
                }

                return null;
            }
            finally
            {
                pdFncExit(153u);
            }
        }

        internal static Exception HandleErrorStatic(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode, DB2Connection pConn)
        {
            pdFncEntry(254u);
            try
            {
                // Same mapping for callers that may have no connection. With pConn null, no event,
                // flag or cleanup applies. The -713, trusted-connection and -1531 cases are
                // absent, and a dead connection is always marked errored.
                switch (retcode)
                {
                    case DB232.RETCODE.SUCCESS_WITH_INFO:
                        if (pConn == null || pConn.infoMessageEventHandler == null)
                        {
                            break;
                        }

                        pConn.OnInfoMessage(new DB2InfoMessageEventArgs(DB232.GetDiagErrors(hHandle, hType, retcode)));
                        break;
                    case DB232.RETCODE.SUCCESS:
                        break;
                    case DB232.RETCODE.INVALID_HANDLE:
                        return ODC.InvalidHandle();
                    default:
                        {
                            DB2ErrorCollection diagErrors = DB232.GetDiagErrors(hHandle, hType, retcode);
                            int num = 0;
                            string text = null;
                            foreach (DB2Error item in diagErrors)
                            {
                                text = item.Message;
                                num = item.NativeError;
                            }

                            Exception result;
                            if (num == -998 && text != null && text.IndexOf("\"15\"") != -1)
                            {
                                if (pConn != null)
                                {
                                    pConn._bError = true;
                                }

                                result = new DB2NotInTransactionException(diagErrors, retcode);
                            }
                            else
                            {
                                result = new DB2Exception(diagErrors, retcode);
                            }

                            // A dead connection is closed once, guarded by the same cleanup flag
                            // as the instance method.
                            if (pConn != null && !pConn.ConnectionIsAlive() && !pConn._bCleaningUpOnError)
                            {
                                pConn._bError = true;
                                pConn._bCleaningUpOnError = true;
                                pConn.Close();
                            }

                            return result;
                        }
                }

                return null;
            }
            finally
            {
                pdFncExit(254u);
            }
        }

        internal void HandleError(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode)
        {
            pdFncEntry(154u);
            // Converts the return code, then throws any resulting exception. SUCCESS and
            // SUCCESS_WITH_INFO return normally.
            Exception ex = HandleErrorNoThrow(hHandle, hType, retcode);
            if (ex != null)
            {
                pdFncExitRC(154u, 1);
                throw ex;
            }

            pdFncExit(154u);
        }

        internal bool InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
        {
            // Delegates to the wrapper, which owns the native statement list.
            return _dbcWrapper.InsertStmtListLink(pNewItem, ref pListLock);
        }

        internal void OnInfoMessage(DB2InfoMessageEventArgs args)
        {
            // A throwing handler is traced and swallowed, so InfoMessage never breaks the native
            // call path that raised it.
            if (infoMessageEventHandler != null)
            {
                try
                {
                    infoMessageEventHandler(this, args);
                }
                catch (Exception value)
                {
                    ADP.TraceException(value);
                }
            }
        }

        protected override void OnStateChange(StateChangeEventArgs scevent)
        {
            stateChangeEventHandler?.Invoke(this, scevent);
        }

        [SecuritySafeCritical]
        public override void Open()
        {
            pdApiEntry(44u);
            // Only a fully closed connection can open. Any state with the Open bit set throws.
            if (ConnectionState.Closed != State)
            {
                throw ADP.ConnectionAlreadyOpen(State);
            }

            // Attach mode accepts an empty string. The 1024 check here applies to the raw string.
            if (ADP.IsEmpty(connectionString) && !_bAttach)
            {
                throw ADP.NoConnectionString();
            }

            if (connectionString.Length > 1024)
            {
                throw ODC.ConnectionStringTooLong();
            }

            // The buffer is allocated once per open cycle, and DisposeClose frees it.
            if (_buffer == null)
            {
                _buffer = new CNativeBuffer(1024);
            }

            // The first Open on this wrapper attaches the shared pool.
            if (_dbcWrapper._pConnPool == null)
            {
                _dbcWrapper._pConnPool = g_ConnPool;
                g_ConnPool.GetDB2ConnPool();
            }

            if (!IsOpen)
            {
                // The pool may rewrite normalizedConnStr and _connSettings through the references,
                // and it sets _pConn to the pooled wrapper the handle came from. If it throws,
                // state stays Closed. The dead, cleanup and error flags are cleared only after it
                // succeeds.
                _dbcWrapper._dbc = _dbcWrapper._pConnPool.Open(this, ref normalizedConnStr, ref _connSettings, ref _dbcWrapper._pConn);
                _connectionIsDead = false;
                _bCleaningUpOnError = false;
                _bError = false;
                _dbcWrapper._isOpen = true;
                // Unless the settings persist the password, it is masked in connectionString from
                // now on, and ConnectionString returns the string stripped.
                if (!_connSettings._bPersist)
                {
                    hidePassword = true;
                    connectionString = RemoveConnectionStringPassword(connectionString, bMask: true);
                }

                _iServerCP = _connSettings._iServerCP;
                _dbcWrapper._bThreadAborted = _bThreadAborted;
                state = ConnectionState.Open;
                // At design time the filter comes from the already masked connection string.
                if (DB2ConnPool.InDesignTime)
                {
                    VsToolsFilter = DB2ConnPool.GetVsToolsFilter(ConnectionString);
                }
                else if (!string.IsNullOrEmpty(_connSettings._szInternalProperty9))
                {
                    VsToolsFilter = DB2ConnPool.ParseInternalProperty9(_connSettings._szInternalProperty9);
                }

                // When the pooled connection carries a statement-list lock, the pointer-sized word
                // at offset 16 is cleared while that lock is held.
                if (_dbcWrapper._pListLock != IntPtr.Zero)
                {
                    pdApiData1(44u, 88u, PD_TYPE_PTR, 0, _dbcWrapper._pListLock);
                    IntPtr pListLock = _dbcWrapper._pListLock;
                    // This compare-exchange flips the word at offset 8 of the list lock from 0 to
                    // 1, waiting while another thread holds it, and traces once it is held. The
                    // finally below writes that word back to zero whether or not the write at
                    // offset 16 throws.
                    while (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(pListLock, 8), (IntPtr)1, IntPtr.Zero) != IntPtr.Zero)
                    {
                        Thread.Sleep(0);
                    }

                    pdApiData(44u, 89u);

                    try
                    {
                        Marshal.WriteIntPtr(_dbcWrapper._pListLock, 16, (IntPtr)0);
                    }
                    finally
                    {
                        Marshal.WriteIntPtr(pListLock, 8, IntPtr.Zero);
                    }
                }

                _ = (DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn;
                // For DB2_VM_VSE servers, the pooled wrapper is flagged to roll back on
                // disconnect.
                if (eServerType == DB2ServerTypes.DB2_VM_VSE)
                {
                    ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._bRollbackOnDisconnect = true;
                }

                DB2ConnPool.HandleDebuggerSupportAfterOpen(_dbcWrapper._dbc, connectionString);
            }

            // Reading ServerVersion caches it in the wrapper. It throws if GetInfo fails, by which
            // point state is already Open.
            _ = ServerVersion;
            if (stateChangeEventHandler != null)
            {
                OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
            }

            try
            {
                // When the settings ask for it, the rounding mode is forced to HalfEven. That
                // setter also clears canChangeConnUnderCovers, and a failure propagates with the
                // connection left open.
                if (_connSettings._bEnsureDefaultDFRM)
                {
                    DecimalFloatRoundingMode = DB2RoundingMode.HalfEven;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            try
            {
                // A pooled connection rebinds the existing CSC object to this instance. A new
                // connection runs post-connect processing and drops the object when its token is
                // -1. Failures here are traced and swallowed, so Open still succeeds.
                if (DB2ConnPool.IsCscInitialized && _dbcWrapper != null && _dbcWrapper.cscConn != null)
                {
                    if (_isConnFromPool)
                    {
                        _dbcWrapper.cscConn.conn = this;
                    }
                    else
                    {
                        _dbcWrapper.cscConn.DoPostConnProcessing();
                        if (_dbcWrapper.cscConn.cscConnInfo.token == -1)
                        {
                            _dbcWrapper.cscConn.conn = null;
                            _dbcWrapper.cscConn = null;
                        }
                    }
                }
            }
            catch (Exception value)
            {
                pdApiData1(44u, 21u, PD_TYPE_STRING, 0, "Monitoring exception");
                ADP.TraceException(value);
            }

            pdApiExit(44u);
        }

        internal void OpenNull(DB2Context.DB2ContextInternal context)
        {
            pdFncEntry(233u);
            // The null-connect flag must be set before Open so readers created afterwards are
            // forwarded to the context. The fixed string disables pooling.
            _bNullConnect = true;
            contextInternal = context;
            ConnectionString = "DATABASE=NULLCONNECT;UID=STP;POOLING=FALSE";
            Open();
            pdFncExit(233u);
        }

        public override void EnlistTransaction(Transaction txn)
        {
            // Both public entry points share EnlistDistributedTransaction2.
            EnlistDistributedTransaction2(txn);
        }

        public void EnlistDistributedTransaction(Transaction iTxn)
        {
            EnlistDistributedTransaction2(iTxn);
        }

        [SecuritySafeCritical]
        private void EnlistDistributedTransaction2(object iTxn)
        {
            pdApiEntry1(391u, PD_TYPE_STRING, 0, iTxn);
            DB232.RETCODE retcode;
            DB2ConnPool.DB2ConnWrapper source = null;
            DB2ConnPool.DB2ConnPoolWrapper pPool = null;
            Guid empty = Guid.Empty;
            IntPtr intPtr = (IntPtr)0;
            object obj = iTxn;
            // Re-enlisting in Transaction.Current returns without work, and any other transaction
            // throws while enlisted. A null transaction skips this test and goes on to detach.
            if (_bIsEnlistedInDTC && iTxn != null)
            {
                if (IsEnlistedTransaction(obj))
                {
                    return;
                }

                throw ADP.Reenlist();
            }

            CheckState("EnlistDistributedTransaction");
            // A local transaction in progress, or a pooled connection that is not XA, is rejected
            // with a DB2Exception carrying native error -998 and SQLSTATE 58005.
            if (_dbcWrapper._isInTransaction || !DB2ConnPool.IsXAConnection(_dbcWrapper._pConn))
            {
                int nativeError = -998;
                string sqlState = "58005";
                string message = Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction");
                throw new DB2Exception(new DB2ErrorCollection
                {
                    new DB2Error(message, sqlState, nativeError)
                }, DB232.RETCODE.ERROR);
            }

            // obj becomes the DTC transaction object and empty holds the distributed identifier.
            // Both stay as they were for a null transaction.
            if (iTxn != null)
            {
                obj = TransactionInterop.GetDtcTransaction((Transaction)iTxn);
                empty = ((Transaction)iTxn).TransactionInformation.DistributedIdentifier;
            }

            // A swap is tried only when no command was ever registered and no per-connection
            // option changed. Under the pool lock, another pooled wrapper carrying the same
            // transaction id is looked up.
            if (weakCommandCache == null && canChangeConnUnderCovers)
            {
                pPool = ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._pPool;
                pPool.LockPool();
                try
                {
                    pPool.FindConnWrapperWithSameXID(empty, (DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn, ref source);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    pPool.UnlockPool();
                }

                // When one is found, this wrapper goes back to the pool and the found one, marked
                // in use, supplies this instance's handle, so the work shares one physical
                // connection. The driver attribute is not set on this path.
                if (source != null)
                {
                    _dbcWrapper._pConnPool.Close(_dbcWrapper._pConn, _bError, _bFlushPool);
                    pPool.LockPool();
                    try
                    {
                        pPool.UpdatePool(source);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        pPool.UnlockPool();
                    }

                    source._bInuse = true;
                    _dbcWrapper._pConn = source;
                    _dbcWrapper._dbc = source._hDbc;
                    pdApiExit(391u);
                    return;
                }
            }

            try
            {
                // Otherwise the transaction's IUnknown is passed to the driver. A null transaction
                // passes zero and clears the enlisted flag.
                if (obj != null)
                {
                    intPtr = Marshal.GetIUnknownForObject(obj);
                }

                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 1207, intPtr, 0);
                if (retcode != 0)
                {
                    HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                }

                if (obj != null)
                {
                    _bIsEnlistedInDTC = true;
                }
                else
                {
                    _bIsEnlistedInDTC = false;
                }

                // The pooled wrapper records the transaction id, which later swaps look up.
                if (empty != Guid.Empty)
                {
                    ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._xID = empty;
                }
            }
            catch (Exception innerException)
            {
                // Every failure, including those thrown by HandleError, is rethrown through
                // ADP.TraceException.
                throw ADP.TraceException(innerException);
            }
            finally
            {
                // The COM reference taken by GetIUnknownForObject is released on every path. A
                // negative count is only traced.
                if (intPtr != (IntPtr)0)
                {
                    int num = Marshal.Release(intPtr);
                    pdApiData1(391u, 10u, PD_TYPE_SINT, 0, num);
                    if (num < 0)
                    {
                        ADP.TraceException(new Exception("DB2Connection.EnlistDistributedTransaction - Marshal.Release returned refCount of " + num + " (it must be 0 or greater!)"));
                    }
                }
            }

            pdApiExit(391u);
        }

        private bool IsEnlistedTransaction(object txnObj)
        {
            // Compares with Transaction.Current, not with the transaction enlisted earlier.
            return Transaction.Current.Equals(txnObj);
        }

        internal bool AddRsRef(DB2DataReader dr)
        {
            pdFncEntry(257u);
            // The return value tells the caller whether the reader was handed to the context.
            if (_bNullConnect)
            {
                contextInternal.AddResult(dr);
            }

            pdFncExit(257u);
            return _bNullConnect;
        }

        internal void DelRsRef(DB2DataReader dr)
        {
            pdFncEntry(258u);
            if (_bNullConnect)
            {
                contextInternal.DelResult(dr);
            }

            pdFncExit(258u);
        }

        public static void ReleaseObjectPool()
        {
            pdApiEntry(90u);
            // Frees the pool through DB2ConnPool.
            DB2ConnPool.FreeDB2ConnPool();
            pdApiExit(90u);
        }

        internal static void ResetConnPoolRef()
        {
            pdFncEntry(423u);
            // The next constructor creates a new pool. Instances whose wrapper already holds a
            // pool keep using it.
            g_ConnPool = null;
            pdFncExit(423u);
        }

        internal DB2Transaction SetStateExecuting(string method, DB2Transaction transaction)
        {
            // With a tracked transaction, a command must pass that same transaction. Passing null
            // throws TransactionRequired, and passing one still bound to a connection throws a
            // mismatch. One whose connection is null is treated as none, and null is returned. A
            // collected tracked transaction is rolled back first.
            if (weakTransaction != null)
            {
                DB2Transaction currentTransaction = (DB2Transaction)weakTransaction.Target;

                if (transaction != currentTransaction)
                {
                    if (currentTransaction == null)
                    {
                        RollbackDeadTransaction();
                    }

                    if (transaction == null)
                    {
                        throw ADP.TransactionRequired();
                    }

                    if (transaction.connection != null)
                    {
                        throw ADP.TransactionConnectionMismatch();
                    }

                    transaction = null;
                }
            }
            else if (transaction != null)
            {
                if (transaction.connection != null)
                {
                    throw ADP.TransactionConnectionMismatch();
                }

                transaction = null;
            }

            // A connection left Executing or Fetching by an earlier command is recovered first. It
            // throws only when the Open bit is missing, that is, when the connection is closed.
            if (ConnectionState.Open != state)
            {
                CommandRecover();
                if (!IsOpen)
                {
                    throw ADP.OpenConnectionRequired(method, state);
                }
            }

            // Executing is kept as a separate bit. SetStateExecutingFalse clears it, and the
            // public State hides it.
            state |= ConnectionState.Executing;
            return transaction;
        }

        internal void SetStateExecutingFalse()
        {
            // These clear single bits without touching Open.
            state &= ~ConnectionState.Executing;
        }

        internal void SetStateFetchingFalse()
        {
            state &= ~ConnectionState.Fetching;
        }

        internal static string RemoveConnectionStringPassword(string value, bool bMask)
        {
            // With bMask, the helpers' matches are replaced by "${a}" followed by eight asterisks.
            // Without it, they are replaced by an empty string. Both helpers run in turn, and null
            // is returned unchanged.
            string sourceStr = "********";
            if (value != null)
            {
                if (bMask)
                {
                    value = DB2ConnPool.ReplaceConnStrPwd(value, "${a}" + sourceStr);
                    value = DB2ConnPool.ReplaceConnStrPassword(value, "${a}" + sourceStr);
                }
                else
                {
                    value = DB2ConnPool.ReplaceConnStrPwd(value, "");
                    value = DB2ConnPool.ReplaceConnStrPassword(value, "");
                }
            }

            return value;
        }

        public string InternalOperation12()
        {
            // Returns the masked connection string, unlike ConnectionString, which strips.
            return RemoveConnectionStringPassword(connectionString, bMask: true);
        }

        internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel)
        {
            // Applies the level on this connection's own handle.
            return SetIsolationLevel(isolevel, IntPtr.Zero);
        }

        [SecuritySafeCritical]
        internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel, IntPtr hDbc)
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            pdFncEntry(440u);
            try
            {
                // A caller may pass another handle. The tracked level and the error path still
                // refer to this connection's handle.
                IntPtr value = ((hDbc == IntPtr.Zero) ? _dbcWrapper._dbc : hDbc);
                pdFncData3(440u, 10u, PD_TYPE_STRING, 0, "Desired Isolevel=" + isolevel.ToString(), PD_TYPE_STRING, 0, "Current Isolevel=" + _current_isolevel.ToString(), PD_TYPE_PTR, 0, value);
                // When both the current and the requested level are Unspecified, the default is
                // applied. Any other Unspecified request is skipped by the next check.
                if (_current_isolevel == IsolationLevel.Unspecified && isolevel == IsolationLevel.Unspecified)
                {
                    isolevel = _default_isolevel;
                }

                // A request equal to the tracked level makes no driver call. With ReadCommitted
                // tracked, asking for ReadCommitted returns SUCCESS at once. After a failure the
                // tracked level is Unspecified, so the next request is sent.
                if (isolevel != _current_isolevel && isolevel != IsolationLevel.Unspecified)
                {
                    DB232.SQL_ISOLATION sqlIsolation;
                    switch (isolevel)
                    {
                        case IsolationLevel.ReadUncommitted:
                            sqlIsolation = DB232.SQL_ISOLATION.READ_UNCOMMITTED;
                            break;
                        case IsolationLevel.ReadCommitted:
                            sqlIsolation = DB232.SQL_ISOLATION.READ_COMMITTED;
                            break;
                        case IsolationLevel.RepeatableRead:
                            // VM/VSE servers reject RepeatableRead before the driver is called.
                            if (eServerType == DB2ServerTypes.DB2_VM_VSE)
                            {
                                throw ODC.UnsupportedIsolationLevel(isolevel);
                            }

                            sqlIsolation = DB232.SQL_ISOLATION.REPEATABLE_READ;
                            break;
                        case IsolationLevel.Serializable:
                            sqlIsolation = DB232.SQL_ISOLATION.SERIALIZABLE;
                            break;
                        case IsolationLevel.Chaos:
                            // Chaos is accepted only for DB2_400 or server type 0.
                            if (eServerType != DB2ServerTypes.DB2_400 && eServerType != 0)
                            {
                                throw ODC.UnsupportedIsolationLevel(isolevel);
                            }

                            sqlIsolation = DB232.SQL_ISOLATION.NOCOMMIT;
                            break;
                        default:
                            throw ODC.UnsupportedIsolationLevel(isolevel);
                    }

                    // The isolation value is passed as an integer in the pointer argument.
                    retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(value, 108, (IntPtr)(int)sqlIsolation, -6);
                    if (retcode != 0)
                    {
                        // The tracked level is reset before HandleError may throw, so a failed
                        // change is never remembered as applied.
                        _current_isolevel = IsolationLevel.Unspecified;
                        HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                    }
                    else
                    {
                        _current_isolevel = isolevel;
                    }
                }

                return retcode;
            }
            finally
            {
                pdFncData1(440u, 200u, PD_TYPE_STRING, 0, "Current Isolevel=" + _current_isolevel.ToString());
                pdFncExit(440u);
            }
        }

        [SecuritySafeCritical]
        internal unsafe DB232.RETCODE SetiInfoSet(DB232.SQL_ATTR attr, string str, DB2NmpSetiInfoSettings bitmask)
        {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            pdFncEntry3(434u, PD_TYPE_STRING, 0, attr, PD_TYPE_STRING, 0, str, PD_TYPE_STRING, 0, bitmask);
            try
            {
                // An empty or null value is sent as a single space.
                if (str == null || str.Length == 0)
                {
                    str = " ";
                }

                if (_dbcWrapper._dbc != IntPtr.Zero)
                {
                    // The string is pinned and its length given in bytes, two per UTF-16
                    // character. "PAYROLL" is sent with length 14.
                    fixed (char* ptr = str)
                    {
                        IntPtr value = (IntPtr)ptr;
                        int num = str.Length;
                        retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, (int)attr, value, num * 2);
                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                        }
                    }
                }
                else
                {
                    // Without a handle the value is not sent; only its bit is recorded in
                    // _SetiInfoStruct.
                    _SetiInfoStruct.bitMask |= (int)bitmask;
                }
            }
            finally
            {
                pdFncExitRC(434u, (int)retcode);
            }

            return retcode;
        }

        public override DataTable GetSchema()
        {
            pdApiEntry(546u);
            // With no collection named, the MetaDataCollections list is returned.
            DataTable schema = GetSchema(DB2MetaDataCollectionNames.MetaDataCollections, null);
            pdApiExit1(546u, 0, PD_TYPE_STRING, 0, schema);
            return schema;
        }

        public override DataTable GetSchema(string collectionName)
        {
            pdApiEntry1(550u, PD_TYPE_STRING, 0, collectionName);
            DataTable schema = GetSchema(collectionName, null);
            pdApiExit1(550u, 0, PD_TYPE_STRING, 0, schema);
            return schema;
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            pdApiEntry2(551u, PD_TYPE_STRING, 0, collectionName, PD_TYPE_STRING, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
            // Creates the metadata factory on first use. Null restrictions are passed through as
            // is.
            DataTable schema = MetaDataFactory.GetSchema(collectionName, restrictionValues);
            pdApiExit1(551u, 0, PD_TYPE_STRING, 0, schema);
            return schema;
        }

        internal DB2Command InternalXmlSchemaCommand
        {
            get
            {
                // One command per connection. Each fetch clears its text and parameters, so a
                // caller must finish with it before the next fetch.
                if (_xmlSchemaCommand == null)
                {
                    _xmlSchemaCommand = new DB2Command(string.Empty, this);
                }
                else
                {
                    _xmlSchemaCommand.CommandText = string.Empty;
                    _xmlSchemaCommand.Parameters.Clear();
                }

                return _xmlSchemaCommand;
            }
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, string[] docUrls)
        {
            // The public overloads take string URIs, Streams or XmlReaders. All funnel into the
            // private object[] version, with no property documents and decomposition off by
            // default.
            return RegisterXmlSchema(schema, name, schemaLocations, docUrls, (string[])null, (string)null, false);
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, string[] docUrls, string[] docPropertyUrls, string schemaPropertyUrl, bool isUsedForDecomposition)
        {
            object[] documents = docUrls;
            object[] properties = docPropertyUrls;
            return RegisterXmlSchema(schema, name, schemaLocations, documents, properties, schemaPropertyUrl, isUsedForDecomposition);
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, Stream[] docUrls)
        {
            return RegisterXmlSchema(schema, name, schemaLocations, docUrls, (Stream[])null, (string)null, false);
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, Stream[] docUrls, Stream[] docPropertyUrls, string schemaPropertyUrl, bool isUsedForDecomposition)
        {
            object[] documents = docUrls;
            object[] properties = docPropertyUrls;
            return RegisterXmlSchema(schema, name, schemaLocations, documents, properties, schemaPropertyUrl, isUsedForDecomposition);
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, XmlReader[] docUrls)
        {
            return RegisterXmlSchema(schema, name, schemaLocations, docUrls, (XmlReader[])null, (string)null, false);
        }

        public string RegisterXmlSchema(string schema, string name, string[] schemaLocations, XmlReader[] docUrls, XmlReader[] docPropertyUrls, string schemaPropertyUrl, bool isUsedForDecomposition)
        {
            object[] documents = docUrls;
            object[] properties = docPropertyUrls;
            return RegisterXmlSchema(schema, name, schemaLocations, documents, properties, schemaPropertyUrl, isUsedForDecomposition);
        }

        private string RegisterXmlSchema(string schema, string name, string[] schemaLocations, object[] docUrls, object[] docPropertyUrls, string schemaPropertyUrl, bool isUsedForDecomposition)
        {
            pdApiEntry7(622u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name, PD_TYPE_STRING, 0, DB2ConnPool.DumpObjectArrayAsString(schemaLocations), PD_TYPE_STRING, 0, DB2ConnPool.DumpObjectArrayAsString(docUrls), PD_TYPE_STRING, 0, DB2ConnPool.DumpObjectArrayAsString(docPropertyUrls), PD_TYPE_STRING, 0, schemaPropertyUrl, PD_TYPE_BOOL, 0, isUsedForDecomposition);
            bool flag = false;
            int num = 0;
            Exception ex = null;
            string text = string.Empty;
            // Requires an exactly Open state, XML support on the server, a non-null name and at
            // least one document.
            CheckState("RegisterXmlSchema");
            if (!this.ServerSupports(DB2ServerFeatures.XML))
            {
                throw ADP.NotSupported();
            }

            if (name == null)
            {
                throw ADP.ArgumentNull("Name");
            }

            if (docUrls == null || docUrls.Length == 0)
            {
                throw ADP.ArgumentNull("docUrls");
            }

            num = docUrls.Length;
            DB2Command command = InternalXmlSchemaCommand;
            // The first document goes through XSR_REGISTER, with VarChar(128) schema and name,
            // VarChar(1000) location, and Blob content and properties.
            command.CommandText = "CALL SYSPROC.XSR_REGISTER(?,?,?,?,?)";
            DB2Parameter schemaParam = command.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
            DB2Parameter nameParam = command.Parameters.Add("NAME", DB2Type.VarChar, 128);
            DB2Parameter locationParam = command.Parameters.Add("SCHEMALOC", DB2Type.VarChar, 1000);
            DB2Parameter contentParam = command.Parameters.Add("CONTENT", DB2Type.Blob);
            DB2Parameter propertyParam = command.Parameters.Add("DOCPROPERTY", DB2Type.Blob);
            schemaParam.Value = schema;
            nameParam.Value = name;
            // The name is InputOutput except on DB2_400, and the returned name is read from this
            // parameter at the end.
            if (eServerType != DB2ServerTypes.DB2_400)
            {
                nameParam.Direction = ParameterDirection.InputOutput;
            }

            if (schemaLocations != null && schemaLocations.Length != 0)
            {
                locationParam.Value = schemaLocations[0];
            }
            else
            {
                locationParam.Value = null;
            }

            // The public overloads pass arrays of one element type, so the first element decides
            // the kind for all: 1 for string URIs, 2 for Streams, 3 for XmlReaders. A null first
            // element throws NullReferenceException.
            int docKind = ((docUrls[0] is string || docUrls[0].GetType() == typeof(string)) ? 1 : ((docUrls[0] is Stream || docUrls[0].GetType() == typeof(Stream)) ? 2 : 3));
            if (docKind == 1)
            {
                // Each document is loaded into an XmlDocument and re-serialized to bytes before it
                // is sent.
                contentParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docUrls[0]));
            }
            else if (docKind == 2)
            {
                contentParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docUrls[0]));
            }
            else
            {
                contentParam.Value = ConvertXmlReaderToBytes((XmlReader)docUrls[0]);
            }

            // The property document is optional per document, and a missing one is sent as null.
            if (docPropertyUrls != null && docPropertyUrls.Length != 0 && docPropertyUrls[0] != null)
            {
                if (docKind == 1)
                {
                    propertyParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docPropertyUrls[0]));
                }
                else if (docKind == 2)
                {
                    propertyParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docPropertyUrls[0]));
                }
                else
                {
                    propertyParam.Value = ConvertXmlReaderToBytes((XmlReader)docPropertyUrls[0]);
                }
            }
            else
            {
                propertyParam.Value = null;
            }

            // All procedure calls share one new transaction. BeginTransaction throws if a
            // transaction is already active, and conversion errors on the first document occur
            // before it starts.
            DB2Transaction transaction = BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex2)
            {
                flag = true;
                ex = ex2;
            }

            // The remaining documents go through XSR_ADDSCHEMADOC with the same parameter objects
            // added again. A location or property missing for index i is sent as null, and the
            // first failure stops the loop.
            if (!flag && num > 1)
            {
                command.CommandText = "CALL SYSPROC.XSR_ADDSCHEMADOC(?,?,?,?,?)";
                command.Parameters.Clear();
                command.Parameters.Add(schemaParam);
                command.Parameters.Add(nameParam);
                command.Parameters.Add(locationParam);
                command.Parameters.Add(contentParam);
                command.Parameters.Add(propertyParam);
                // Index 0 was already registered above, so the loop starts at 1.
                for (int i = 1; i < num; i++)
                {
                    try
                    {
                        if (schemaLocations != null && schemaLocations.Length > i)
                        {
                            locationParam.Value = schemaLocations[i];
                        }
                        else
                        {
                            locationParam.Value = null;
                        }

                        if (docKind == 1)
                        {
                            contentParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docUrls[i]));
                        }
                        else if (docKind == 2)
                        {
                            contentParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docUrls[i]));
                        }
                        else
                        {
                            contentParam.Value = ConvertXmlReaderToBytes((XmlReader)docUrls[i]);
                        }

                        if (docPropertyUrls != null && docPropertyUrls.Length > i && docPropertyUrls[i] != null)
                        {
                            if (docKind == 1)
                            {
                                propertyParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docPropertyUrls[i]));
                            }
                            else if (docKind == 2)
                            {
                                propertyParam.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docPropertyUrls[i]));
                            }
                            else
                            {
                                propertyParam.Value = ConvertXmlReaderToBytes((XmlReader)docPropertyUrls[i]);
                            }
                        }
                        else
                        {
                            propertyParam.Value = null;
                        }

                        command.ExecuteNonQuery();
                        continue;
                    }
                    catch (Exception ex3)
                    {
                        flag = true;
                        ex = ex3;
                        break;
                    }
                }
            }

            // XSR_COMPLETE finishes the registration. It sends a schema-properties Blob, or DBNull
            // when no URI is given, and 1 or 0 for decomposition.
            if (!flag)
            {
                command.CommandText = "CALL SYSPROC.XSR_COMPLETE(?,?,?,?)";
                command.Parameters.Clear();
                command.Parameters.Add(schemaParam);
                command.Parameters.Add(nameParam);
                DB2Parameter schemaPropertiesParam = command.Parameters.Add("SCHEMAPROPERTIES", DB2Type.Blob);
                if (schemaPropertyUrl != null && schemaPropertyUrl.Length > 0)
                {
                    schemaPropertiesParam.Value = ConvertXmlReaderToBytes(XmlReader.Create(schemaPropertyUrl));
                }
                else
                {
                    schemaPropertiesParam.Value = DBNull.Value;
                }

                DB2Parameter decompositionParam = command.Parameters.Add("USEDFORDECOMPOSITION", DB2Type.Integer);
                if (isUsedForDecomposition)
                {
                    decompositionParam.Value = 1;
                }
                else
                {
                    decompositionParam.Value = 0;
                }

                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex4)
                {
                    ex = ex4;
                    flag = true;
                }
            }

            // Commits only if every step succeeded. Otherwise it rolls back and rethrows the
            // captured exception.
            if (!flag)
            {
                pdTraceCodePath(60u);
                transaction.Commit();
            }
            else
            {
                transaction.Rollback();
                if (ex != null)
                {
                    throw ex;
                }
            }

            // The result is the name parameter's value after the calls, as a string, or null when
            // it is not one.
            text = nameParam.Value as string;
            pdApiExit1(622u, 0, PD_TYPE_STRING, 0, text);
            return text;
        }

        public XmlSchemaSet GetXmlSchemaSet(string schema, string name)
        {
            pdApiEntry2(624u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name);
            // Schema sets can be fetched only by schema and name here; the object-id path is
            // reached by other callers.
            XmlSchemaSet xmlSchemaSet = null;
            CheckState("GetXmlSchemaSet");
            if (this.ServerSupports(DB2ServerFeatures.XML))
            {
                xmlSchemaSet = (XmlSchemaSet)GetXmlSchemaSetOrCollection(schema, name, 0L, bSchemaSet: true);
            }
            else
            {
                throw ADP.NotSupported();
            }

            pdApiExit1(624u, 0, PD_TYPE_STRING, 0, xmlSchemaSet);
            return xmlSchemaSet;
        }

        internal object GetXmlSchemaSetOrCollection(string schema, string name, long iObjectId, bool bSchemaSet)
        {
            pdFncEntry4(626u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name, PD_TYPE_STRING, 0, iObjectId.ToString(), PD_TYPE_BOOL, 0, bSchemaSet);
            DB2Command command;
            // With neither schema nor name, the lookup is by object id, and an id below 1 returns
            // null at once.
            if (schema == null && name == null)
            {
                if (iObjectId < 1)
                {
                    return null;
                }

                command = InternalXmlSchemaCommand;
                // The catalog query depends on the server type. DB2_390 resolves namespace and
                // location through sysxmlstrings subqueries.
                if (eServerType == DB2ServerTypes.DB2_390)
                {
                    command.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjecthierarchies h, sysibm.xsrobjectcomponents c, sysibm.xsrobjects o  WHERE o.xsrobjectid = h.xsrobjectid AND  c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?";
                }
                else if (eServerType == DB2ServerTypes.DB2_400)
                {
                    command.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, c.TARGETNAMESPACE, c.SCHEMALOCATION, c.xsrcomponentid, c.component, h.htype FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o  WHERE o.xsrobjectid = h.xsrobjectid AND  c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?";
                }
                else
                {
                    command.CommandText = "SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c  WHERE c.objectid = h.objectid AND  c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectid = ?";
                }

                command.Parameters.Add("OBJECTID", iObjectId);
                pdFncData1(626u, 10u, PD_TYPE_STRING, 0, command.CommandText);
            }
            else
            {
                // A name is required when a schema is given.
                if (name == null)
                {
                    throw ADP.ArgumentNull("name");
                }

                command = InternalXmlSchemaCommand;
                StringBuilder stringBuilder = new StringBuilder();
                // Parameters bind by position, so NAME is added before the optional RSCHEMA to
                // match the order of the ? markers.
                command.Parameters.Add("NAME", name);
                // On DB2_390 a missing schema defaults to 'SYSXSR'. The other servers use the
                // CURRENT SCHEMA register.
                if (eServerType == DB2ServerTypes.DB2_390)
                {
                    stringBuilder.Append("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h WHERE o.xsrobjectid = h.xsrobjectid AND c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND ");
                    if (schema == null || schema.Length == 0)
                    {
                        stringBuilder.Append("o.xsrobjectschema = 'SYSXSR'");
                        pdTraceCodePath(8u);
                    }
                    else
                    {
                        stringBuilder.Append("o.xsrobjectschema = ?");
                        command.Parameters.Add("RSCHEMA", schema);
                    }
                }
                else if (eServerType == DB2ServerTypes.DB2_400)
                {
                    stringBuilder.Append("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, c.TARGETNAMESPACE, c.SCHEMALOCATION, c.xsrcomponentid, c.component, h.htype FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o  WHERE o.xsrobjectid = h.xsrobjectid AND  c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND ");
                    if (schema == null || schema.Length == 0)
                    {
                        stringBuilder.Append("o.xsrobjectschema = ");
                        stringBuilder.Append(CurrentSchemaSqlString);
                        pdTraceCodePath(9u);
                    }
                    else
                    {
                        stringBuilder.Append("o.xsrobjectschema = ?");
                        command.Parameters.Add("RSCHEMA", schema);
                    }
                }
                else
                {
                    stringBuilder.Append("SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c WHERE c.objectid = h.objectid AND c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectname = ? AND ");
                    if (schema == null || schema.Length == 0)
                    {
                        stringBuilder.Append("c.objectschema = ");
                        stringBuilder.Append(CurrentSchemaSqlString);
                        pdTraceCodePath(10u);
                    }
                    else
                    {
                        stringBuilder.Append("c.objectschema = ?");
                        command.Parameters.Add("RSCHEMA", schema);
                    }
                }

                command.CommandText = stringBuilder.ToString();
                pdFncData1(626u, 20u, PD_TYPE_STRING, 0, command.CommandText);
            }

            List<DB2XsrComponent> list = new List<DB2XsrComponent>();
            using (DB2DataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    byte[] array = null;
                    // Column 6's length is probed with a null buffer, then read in full. An empty
                    // component leaves the array null.
                    long bytes = reader.GetBytes(6, 0L, null, 0, 0);
                    if (bytes > 0)
                    {
                        array = new byte[bytes];
                        reader.GetBytes(6, 0L, array, 0, (int)bytes);
                    }

                    // Ids are Int32 on DB2_390 and Int64 elsewhere. A null namespace or location
                    // becomes empty.
                    DB2XsrComponent item = new DB2XsrComponent((eServerType != DB2ServerTypes.DB2_390) ? reader.GetInt64(0) : reader.GetInt32(0), reader.GetString(1), reader.GetString(2), (!reader.IsDBNull(3)) ? reader.GetString(3) : string.Empty, (!reader.IsDBNull(4)) ? reader.GetString(4) : string.Empty, (eServerType != DB2ServerTypes.DB2_390) ? reader.GetInt64(5) : reader.GetInt32(5), array, reader.GetString(7));
                    list.Add(item);
                }

                reader.Close();
            }

            if (DB2Trace.IsTraceOn())
            {
                StringBuilder traceText = new StringBuilder();
                traceText.Append(string.Concat("Component count = ", list.Count, "."));
                foreach (DB2XsrComponent item2 in list)
                {
                    traceText.Append(item2.ToString() + Environment.NewLine);
                }

                pdFncData1(626u, 100u, PD_TYPE_STRING, 0, traceText.ToString());
            }

            object schemaSetOrCol = null;
            // A result object exists only when bSchemaSet is true. The resolver is attached so
            // XmlSchemaSet can resolve references between the retrieved components.
            if (list.Count > 0)
            {
                DB2Resolver resolver = new DB2Resolver(list);
                if (bSchemaSet)
                {
                    schemaSetOrCol = new XmlSchemaSet();
                    ((XmlSchemaSet)schemaSetOrCol).XmlResolver = resolver;
                }

                pdFncData1(626u, 105u, PD_TYPE_PTR, 0, schemaSetOrCol);
                if (schemaSetOrCol == null)
                {
                    ADP.TraceException(new Exception("No schemaSetOrCol object created"));
                }
                else
                {
                    // Primary documents are added first.
                    foreach (DB2XsrComponent item3 in list)
                    {
                        pdTraceCodePath(20u);
                        if (!item3.IsPrimaryDoc())
                        {
                            pdTraceCodePath(22u);
                            continue;
                        }

                        AddXsrComponent(schemaSetOrCol, item3, bSchemaSet, resolver);
                    }

                    // A second pass adds components with no target namespace and any not yet
                    // added. AddXsrComponent marks each added component consumed.
                    foreach (DB2XsrComponent item4 in list)
                    {
                        pdTraceCodePath(30u);
                        if (item4._targetNamespace == null || item4._targetNamespace.Length == 0)
                        {
                            pdTraceCodePath(33u);
                            AddXsrComponent(schemaSetOrCol, item4, bSchemaSet, resolver);
                        }

                        if (!item4._bConsumed)
                        {
                            pdTraceCodePath(34u);
                            AddXsrComponent(schemaSetOrCol, item4, bSchemaSet, resolver);
                        }
                    }
                }
            }

            pdFncExit1(626u, 0, PD_TYPE_STRING, 0, schemaSetOrCol);
            return schemaSetOrCol;
        }

        private static void AddXsrComponent(object schemaSetOrCol, DB2XsrComponent xsrComponent, bool bSchemaSet, DB2Resolver resolver)
        {
            pdFncEntry(1042u);
            pdFncData1(1042u, 5u, PD_TYPE_PTR, 0, schemaSetOrCol);
            if (schemaSetOrCol == null)
            {
                ADP.TraceException(new Exception("schemaSetOrColl == null"));
            }

            // The resolver's current component is set before Add, so any resolution during this
            // Add sees it.
            resolver._currentComponent = xsrComponent;
            string text = null;
            // An empty namespace is passed as null, which makes XmlSchemaSet take the namespace
            // from the schema itself.
            if (!string.IsNullOrEmpty(xsrComponent._targetNamespace))
            {
                text = xsrComponent._targetNamespace;
            }

            pdFncData3(1042u, 10u, PD_TYPE_STRING, 0, text, PD_TYPE_STRING, 0, xsrComponent._componentId.ToString(), PD_TYPE_STRING, 0, xsrComponent._schemaLocation);
            if (bSchemaSet && schemaSetOrCol != null)
            {
                ((XmlSchemaSet)schemaSetOrCol).Add(text, XmlReader.Create(xsrComponent.ComponentAsStream));
            }

            // Marked even when no set exists, so the second pass in the caller skips it.
            xsrComponent._bConsumed = true;
            pdFncExit(1042u);
        }

        public string RegisterDTD(string schema, string name, string systemId, string publicId, string dtdContent)
        {
            pdApiEntry5(627u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name, PD_TYPE_STRING, 0, systemId, PD_TYPE_STRING, 0, publicId, PD_TYPE_STRING, 0, dtdContent);
            CheckState("RegisterDTD");
            if (this.ServerSupports(DB2ServerFeatures.XML))
            {
                // Only DB2_UW at version 9.5 or later qualifies: 9.7 and 10.1 pass, 9.1 fails.
                if (eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 5)))
                {
                    if (dtdContent == null)
                    {
                        throw ADP.ArgumentNull("dtdContent");
                    }

                    DB2Command command = InternalXmlSchemaCommand;
                    command.CommandText = "CALL SYSPROC.XSR_DTD(?,?,?,?,?)";
                    DB2Parameter schemaParam = command.Parameters.Add("RSCHEMA", DB2Type.VarChar);
                    DB2Parameter nameParam = command.Parameters.Add("NAME", DB2Type.VarChar, 128);
                    DB2Parameter systemIdParam = command.Parameters.Add("SYSTEMID", DB2Type.VarChar);
                    DB2Parameter publicIdParam = command.Parameters.Add("PUBLICID", DB2Type.VarChar);
                    DB2Parameter contentParam = command.Parameters.Add("CONTENT", DB2Type.Blob);
                    schemaParam.Value = schema;
                    nameParam.Value = name;
                    // The server can return the name it used, which is read after execution.
                    nameParam.Direction = ParameterDirection.InputOutput;
                    systemIdParam.Value = systemId;
                    publicIdParam.Value = publicId;
                    byte[] value = null;
                    if (dtdContent != null && dtdContent.Length > 0 && (dtdContent[0] == '\ufffe' || dtdContent[0] == '\ufeff'))
                    {
                        value = Encoding.Unicode.GetBytes(dtdContent);
                    }
                    else
                    {
                        value = Encoding.UTF8.GetBytes(dtdContent);
                    }

                    contentParam.Value = value;
                    contentParam.DB2Type = DB2Type.Blob;
                    command.ExecuteNonQuery();
                    string text = nameParam.Value as string;
                    pdApiExit1(627u, 0, PD_TYPE_STRING, 0, text);
                    return text;
                }

                // A server with XML support that fails the version check exits with trace code -1.
                // A server without XML support exits with -2. Both throw NotSupported.
                pdApiExitRC(627u, -1);
                throw ADP.NotSupported();
            }

            pdApiExitRC(627u, -2);
            throw ADP.NotSupported();
        }

        public string GetDTD(string schema, string name)
        {
            pdApiEntry2(628u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name);
            CheckState("GetDTD");
            if (this.ServerSupports(DB2ServerFeatures.XML) && eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 5)))
            {
                if (name == null)
                {
                    throw ADP.ArgumentNull("name");
                }

                DB2Command command = InternalXmlSchemaCommand;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("SELECT component FROM syscat.xsrobjectcomponents c WHERE c.objectname = ? AND ");
                command.Parameters.Add("NAME", name);
                // An empty schema uses CURRENT SCHEMA, since this path runs only on DB2_UW.
                if (schema == null || schema.Length == 0)
                {
                    stringBuilder.Append("c.objectschema = " + CurrentSchemaSqlString);
                }
                else
                {
                    stringBuilder.Append("c.objectschema = ?");
                    command.Parameters.Add("RSCHEMA", schema);
                }

                command.CommandText = stringBuilder.ToString();
                pdApiData1(628u, 10u, PD_TYPE_STRING, 0, command.CommandText);
                byte[] array = null;
                string result = string.Empty;
                // The reader is limited to a single row, and only the component of the row read is
                // decoded.
                using (DB2DataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                {
                    while (reader.Read())
                    {
                        pdApiData1(628u, 15u, PD_TYPE_BOOL, 0, reader.IsDBNull(0));
                        if (reader.IsDBNull(0))
                        {
                            ADP.TraceException(new Exception("component cannot be null!"));
                        }

                        // A null or empty component leaves the result empty.
                        long bytes = reader.GetBytes(0, 0L, null, 0, 0);
                        if (bytes >= 1)
                        {
                            array = new byte[bytes];
                            reader.GetBytes(0, 0L, array, 0, (int)bytes);
                            // Bytes FF FE select Encoding.Unicode, FE FF select BigEndianUnicode,
                            // and anything else UTF-8. GetString keeps the byte-order character at
                            // the front of the returned string.
                            if (bytes >= 2 && array[0] == byte.MaxValue && array[1] == 254)
                            {
                                pdTraceCodePath(20u);
                                result = Encoding.Unicode.GetString(array);
                            }
                            else if (bytes >= 2 && array[0] == 254 && array[1] == byte.MaxValue)
                            {
                                pdTraceCodePath(21u);
                                result = Encoding.BigEndianUnicode.GetString(array);
                            }
                            else
                            {
                                pdTraceCodePath(22u);
                                result = Encoding.UTF8.GetString(array);
                            }
                        }
                    }
                }

                pdApiExit1(628u, 0, PD_TYPE_STRING, 0, result);
                return result;
            }

            pdApiExit(628u);
            throw ADP.NotSupported();
        }

        public void DropDTD(string schema, string name)
        {
            pdApiEntry2(629u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name);
            CheckState("DropDTD");
            // Uses the same server and version test as GetDTD, then drops the DTD as an XSR
            // object.
            if (this.ServerSupports(DB2ServerFeatures.XML) && eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 5)))
            {
                DropXmlSchema(schema, name);
                pdApiExit(629u);
                return;
            }

            pdApiExit(629u);
            throw ADP.NotSupported();
        }

        public void DropXmlSchema(string schema, string name)
        {
            pdApiEntry2(630u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name);
            CheckState("DropXmlSchema");
            if (this.ServerSupports(DB2ServerFeatures.XML))
            {
                if (name == null)
                {
                    throw ADP.ArgumentNull("name");
                }

                DB2Command command = InternalXmlSchemaCommand;
                // Servers other than DB2_UW use XSR_REMOVE with bound parameters.
                if (eServerType != DB2ServerTypes.DB2_UW)
                {
                    command.CommandText = "CALL SYSPROC.XSR_REMOVE(?,?)";
                    command.Parameters.Clear();
                    DB2Parameter schemaParam = command.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
                    DB2Parameter nameParam = command.Parameters.Add("NAME", DB2Type.VarChar, 128);
                    schemaParam.Value = schema;
                    nameParam.Value = name;
                }
                else if (schema == null || schema.Length == 0)
                {
                    // DB2_UW builds DROP XSROBJECT text. With no schema the name stays
                    // unqualified, and the identifiers are quoted by QuoteXsrIdentifier.
                    command.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(name);
                }
                else
                {
                    command.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(schema) + "." + QuoteXsrIdentifier(name);
                }

                command.ExecuteNonQuery();
            }
            else
            {
                throw ADP.NotSupported();
            }

            pdApiExit(630u);
        }

        private static string QuoteXsrIdentifier(string identifier)
        {
            // An identifier already in double quotes, whose inner quotes all come in pairs, is
            // returned unchanged. "A""B" passes this test.
            if (identifier.Length > 1 && identifier[0] == '"' && identifier[identifier.Length - 1] == '"' && identifier.Substring(1, identifier.Length - 2).Replace("\"\"", string.Empty).IndexOf('"') == -1)
            {
                return identifier;
            }

            // Letters, digits and _ $ # @ are left unquoted: MY_DOC stays as it is. Anything else
            // is wrapped in quotes with inner quotes doubled, so my"doc becomes "my""doc". An
            // empty identifier is returned empty.
            foreach (char c in identifier)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '#' && c != '@')
                {
                    return "\"" + identifier.Replace("\"", "\"\"") + "\"";
                }
            }

            return identifier;
        }

        private static byte[] ConvertXmlReaderToBytes(XmlReader xmlReader)
        {
            // Loading into an XmlDocument checks that the input is well-formed before anything is
            // sent.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlReader);
            MemoryStream memoryStream = new MemoryStream();
            xmlDocument.Save(memoryStream);
            // GetBuffer returns the whole internal array, so the capacity is shrunk to the written
            // length first. This keeps trailing unused bytes out of the result.
            if (memoryStream.Length > 0 && memoryStream.Capacity > memoryStream.Length)
            {
                memoryStream.Capacity = (int)memoryStream.Length;
            }

            return memoryStream.GetBuffer();
        }

        internal bool UseLatch
        {
            get
            {
                // A latch configured per connection or through the environment setting held by
                // DB2ConnPool switches it on.
                if (_connSettings._iStaticLatch > 0 || DB2ConnPool._iStaticLatchEnvVar > 0)
                {
                    return true;
                }

                return false;
            }
        }

        internal void GetLatchIfConfigured(string callerMsg)
        {
            pdFncEntry(1273u);
            // The release method tests the same condition again, so it must not change between the
            // two calls. A Mutex can only be released by the thread that acquired it.
            if (UseLatch || _bLockedbyUpdateBatch)
            {
                pdFncData1(1273u, 10u, PD_TYPE_STRING, 0, callerMsg);
                _mutex.WaitOne();
            }

            pdFncExit(1273u);
        }

        internal void GetLatch(string callerMsg)
        {
            pdFncEntry1(1158u, PD_TYPE_STRING, 0, callerMsg);
            // Unconditional pair, used by Close.
            _mutex.WaitOne();
            pdFncExit(1158u);
        }

        internal void ReleaseLatchIfConfigured(string callerMsg)
        {
            pdFncEntry(1274u);
            if (UseLatch || _bLockedbyUpdateBatch)
            {
                pdFncData1(1274u, 10u, PD_TYPE_STRING, 0, callerMsg);
                _mutex.ReleaseMutex();
            }

            pdFncExit(1274u);
        }

        internal void ReleaseLatch(string callerMsg)
        {
            pdFncEntry1(1159u, PD_TYPE_STRING, 0, callerMsg);
            _mutex.ReleaseMutex();
            pdFncExit(1159u);
        }

        public InternalStruct1 InternalOperation4(DB2Command cmd)
        {
            // InternalOperation4 to InternalOperation8 read sysplex diagnostic fields from the
            // command's statement handle and parse them into structures. InternalOperation15 and
            // InternalOperation16 return the statistics text unparsed.
            IntPtr statementHandle = cmd.GetStatementHandle();
            return InternalStruct1.Parse((string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX));
        }

        public InternalStruct2 InternalOperation5(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return InternalStruct2.Parse((string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX));
        }

        public InternalStruct3[] InternalOperation6(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return InternalStruct3.Parse((string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST, DB232.SQL_DIAG.CLIENT_SYSPLEX));
        }

        public InternalStruct4[] InternalOperation7(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return InternalStruct4.Parse((string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL, DB232.SQL_DIAG.CLIENT_SYSPLEX));
        }

        public InternalStruct5 InternalOperation8(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return InternalStruct5.Parse((string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT, DB232.SQL_DIAG.CLIENT_SYSPLEX));
        }

        public string InternalOperation15(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
        }

        public string InternalOperation16(DB2Command cmd)
        {
            IntPtr statementHandle = cmd.GetStatementHandle();
            return (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, statementHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
        }

        public sqlca GetCAInfo()
        {
            // Reads the SQLCA diagnostic field from the connection handle.
            IntPtr dbc = _dbcWrapper._dbc;
            return (sqlca)DB232.GetDiagField(this, DB232.SQL_HANDLE.DBC, dbc, default(DB232.SQL_DIAG), DB232.SQL_DIAG.SQL_DIAG_SQLCA);
        }

        public bool EnableExtendedIndicators
        {
            get
            {
                pdApiEntry(1443u);
                pdApiExit1(1443u, 0, PD_TYPE_BOOL, 0, _bEnableExtendedIndicators);
                return _bEnableExtendedIndicators;
            }
            set
            {
                pdApiEntry1(1444u, PD_TYPE_BOOL, 0, value);
                DB2Resources resources = new DB2Resources();
                // Allowed when the server type is 0 or the server reports the feature. The value
                // false is always rejected.
                if (eServerType == 0 || this.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
                {
                    if (!value)
                    {
                        throw ADP.Argument(resources.GetString("ExtendedIndicators_WrongValue"));
                    }

                    // A prepared command that has not set its own extended-indicator option blocks
                    // the change.
                    if (weakCommandCache != null)
                    {
                        WeakReference[] array = weakCommandCache;
                        foreach (WeakReference weakReference in array)
                        {
                            if (weakReference != null && weakReference.Target != null && ((DB2Command)weakReference.Target).Prepared && !((DB2Command)weakReference.Target).EnableExtendedIndicatorsSet)
                            {
                                throw ADP.InvalidOperation(resources.GetString("DB2Connection_ExtendedIndicators_Prepared"));
                            }
                        }
                    }

                    _bEnableExtendedIndicators = value;
                }
                else
                {
                    throw ADP.TraceException(new NotSupportedException(resources.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
                }

                pdApiExit(1444u);
            }
        }

        /// <summary>
        /// Taken from the parsed settings, not queried from the server.
        /// </summary>
        internal string CurrentSchema => _connSettings._szCurrentSchema;

        internal bool isANSI_IDS()
        {
            // The answer is cached until DisposeClose resets the cache.
            if (!cached_ANSIFlag)
            {
                if (!IsOpen)
                {
                    return false;
                }

                // Servers other than IDS are cached as non-ANSI without a query.
                if (eServerType != DB2ServerTypes.DB2_IDS)
                {
                    IDS_ANSIFlag = false;
                    cached_ANSIFlag = true;
                    return IDS_ANSIFlag;
                }

                // The name is lowercased before it is compared in the catalog query. A closed
                // connection or an empty name returns false without caching.
                string text = Database.ToLowerInvariant();
                if (text == null || text.Length == 0)
                {
                    return false;
                }

                // No matching row caches false. Any exception from the query also caches false.
                try
                {
                    DB2Command command = CreateCommand();
                    command.CommandText = "select is_ansi from sysmaster:prireria.sysdatabases where name = ?";
                    command.Parameters.Add("NAME", text);
                    DB2DataReader reader = command.ExecuteReader();
                    if (reader.Read())
                    {
                        IDS_ANSIFlag = ((reader.GetInt32(0) != 0) ? true : false);
                        cached_ANSIFlag = true;
                    }

                    reader.Close();
                    if (!cached_ANSIFlag)
                    {
                        IDS_ANSIFlag = false;
                        cached_ANSIFlag = true;
                    }
                }
                catch (Exception)
                {
                    IDS_ANSIFlag = false;
                    cached_ANSIFlag = true;
                }
            }

            return IDS_ANSIFlag;
        }

        public bool InternalOperation9()
        {
            return isANSI_IDS();
        }

        [SecuritySafeCritical]
        public bool InternalOperation10()
        {
            // Derives a level from the server type and version, then compares it with the level
            // negotiated with the driver.
            bool result = false;
            int num = -1;
            int result2 = -1;
            CNativeBuffer cNativeBuffer = new CNativeBuffer(9);
            if (!IsOpen)
            {
                throw ADP.InvalidOperation();
            }

            // A DB2_UW 9.7 server gets level 10. When the negotiated level is 9, the method
            // returns true. A server matching no branch keeps -1 and yields false.
            if ((eServerType == DB2ServerTypes.DB2_390 && ServerMajorVersion >= 10 && ServerVersion.EndsWith("0005")) || (eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 7))))
            {
                num = 10;
            }
            else if ((eServerType == DB2ServerTypes.DB2_UW && ServerMajorVersion == 9 && ServerMinorVersion == 5) || (eServerType == DB2ServerTypes.DB2_400 && ServerMajorVersion >= 6) || eServerType == DB2ServerTypes.DB2_IDS)
            {
                num = 9;
            }
            else if ((eServerType == DB2ServerTypes.DB2_390 && ((ServerMajorVersion == 9 && ServerVersion.EndsWith("0005")) || (ServerMajorVersion >= 10 && ServerVersion.EndsWith("0002")))) || (eServerType == DB2ServerTypes.DB2_UW && ServerMajorVersion == 9 && ServerMinorVersion == 1))
            {
                num = 8;
            }
            else if ((eServerType == DB2ServerTypes.DB2_390 && ((ServerMajorVersion == 8) || (ServerMajorVersion >= 9 && ServerVersion.EndsWith("0000")))) || (eServerType == DB2ServerTypes.DB2_400 && ServerMajorVersion == 5))
            {
                num = 7;
            }

            // Both native calls must succeed, or InvalidOperationException is thrown.
            if (UnsafeNativeMethods.DB232.GetNegotiatedSQLAMADONET(_dbcWrapper._dbc, out result2) != 0)
            {
                throw ADP.InvalidOperation();
            }

            if (UnsafeNativeMethods.DB232.GetGatewayVersionADONET(_dbcWrapper._dbc, cNativeBuffer.Ptr, cNativeBuffer.Length) != 0)
            {
                throw ADP.InvalidOperation();
            }

            // The result is true only when the derived level exceeds the negotiated one.
            if (cNativeBuffer.Ptr != IntPtr.Zero && num > result2)
            {
                result = true;
            }

            return result;
        }

        [SecuritySafeCritical]
        public string InternalOperation14()
        {
            // The integer attribute is returned as a decimal string, and a failed read throws.
            return Convert.ToString(GetConnectAttr(DB232.SQL_ATTR.FET_BUF_SIZE, DB232.HANDLER.THROW));
        }

        [SecuritySafeCritical]
        public string InternalOperation11()
        {
            // A nine-byte native buffer receives the version. It is read as a NUL-terminated ANSI
            // string and requires an open connection.
            CNativeBuffer cNativeBuffer = new CNativeBuffer(9);
            string result = null;
            if (!IsOpen)
            {
                throw ADP.InvalidOperation();
            }

            if (UnsafeNativeMethods.DB232.GetGatewayVersionADONET(_dbcWrapper._dbc, cNativeBuffer.Ptr, cNativeBuffer.Length) != 0)
            {
                throw ADP.InvalidOperation();
            }

            if (cNativeBuffer.Ptr != IntPtr.Zero)
            {
                result = Marshal.PtrToStringAnsi(cNativeBuffer.Ptr);
            }

            return result;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CacheUSRLIBLValue
        {
            get
            {
                pdApiEntry(1784u);
                bool flag = true;
                // With a pooled connection attached, the value lives on the wrapper. Otherwise the
                // local field is used.
                flag = ((_dbcWrapper == null || _dbcWrapper._pConn == null) ? _cacheUsrlibl : _dbcWrapper.CacheUSRLIBLValue);
                pdApiExit1(1784u, 0, PD_TYPE_BOOL, 0, flag);
                return flag;
            }
            set
            {
                pdApiEntry1(1785u, PD_TYPE_BOOL, 0, value);
                // Without a pooled connection, the value and the fact that it was set are kept
                // locally.
                if (_dbcWrapper != null && _dbcWrapper._pConn != null)
                {
                    _dbcWrapper.CacheUSRLIBLValue = value;
                }
                else
                {
                    _cacheUsrlibl = value;
                    _cacheUsrliblSet = true;
                }

                pdApiExit(1785u);
            }
        }

        public void ClearUSRLIBLCache()
        {
            pdApiEntry(1786u);
            // With a pooled connection the cache is emptied now. Otherwise only a request flag is
            // set.
            if (_dbcWrapper != null && _dbcWrapper._pConn != null)
            {
                _dbcWrapper.USRLIBLCache = string.Empty;
            }
            else
            {
                _clearUsrliblCache = true;
            }

            pdApiExit(1786u);
        }

        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            // func fills the low 16 bits, cat starts at bit 16, comp at bit 19 and prod at bit 27.
            // NMP_API_ID(44) packs 3 << 27, 84 << 19, 3 << 16 and 44 into 446890028.
            return func | (cat << 16) | (comp << 19) | (prod << 27);
        }

        internal static uint NMP_API_ID(uint fnc)
        {
            // Ids for public entry points use the external-API category, 3.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        internal static uint NMP_FNC_ID(uint fnc)
        {
            // Ids for internal functions use the internal-API category, 2.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        internal static void pdApiEntry(uint fnc)
        {
            // Each pdApi helper forwards its arguments to DB2Trace under the packed external-API
            // id.
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        internal static void pdApiExit(uint fnc)
        {
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, 0uL);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, 0uL);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, 0uL, t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, 0uL, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, 0uL, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncEntry(uint fnc)
        {
            // Each pdFnc helper forwards to DB2Trace under the packed internal-API id.
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, 0uL);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, 0uL);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, 0uL, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, 0uL, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, 0uL, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData(uint fnc, uint probe)
        {
            // A bare probe is traced with the marker text "PROBE ONLY". pdApiData sends an empty
            // string instead.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            // Uses the external-API id, unlike the other pdFnc helpers.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        /// <summary>
        /// The body is empty, so code-path markers throughout the class cost only the call.
        /// </summary>
        internal static void pdTraceCodePath(uint nbit)
        {
        }
    }
}
