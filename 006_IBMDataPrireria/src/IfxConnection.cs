/*
 * Serves as the ADO.NET connection. The connection string is parsed into _connSettings by
 * IfxConnPool, Open borrows a native connection handle (_dbcWrapper._dbc) from the shared static
 * pool, and Close hands it back through DisposeClose. Commands register in a weak-reference cache
 * and the current transaction is held through a weak reference, so DisposeClose can end a compound
 * chain, close every live command, dispose the transaction and reset the isolation level before
 * the release. Native return codes go through HandleErrorNoThrow, which raises InfoMessage for
 * success-with-info, turns errors into exceptions and closes the connection itself when the driver
 * reports the link dead. U2 servers take a separate path through _mUciConnectionWrapper for the
 * database name, server version and isolation level. The static pd* helpers pack a function number
 * into a trace id for IfxTrace.
 */
using System;
using System.Collections;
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

namespace IBM.Data.Prireria
{
    [DefaultEvent("InfoMessage")]
    public sealed class IfxConnection : DbConnection, ICloneable, IDbConnection, IDisposable
    {
        /// <summary>
        /// One pool shared by every IfxConnection. ResetConnPoolRef can set it to null, and each
        /// constructor then builds a new one. Open hands the current pool to a wrapper only when
        /// that wrapper has none yet, so a wrapper keeps the pool it was first given.
        /// </summary>
        private static IfxConnPool g_ConnPool = new IfxConnPool();
        // Demanded by IfxCommand before it executes.
        internal static readonly IfxPermission IfxPermission = new IfxPermission();
        /// <summary>
        /// Field values that ECF_ID_PACK packs into trace ids. Category 3 goes with the public
        /// entry points (pdApi*, through NMP_API_ID) and category 2 with the internal functions
        /// (pdFnc*, through NMP_FNC_ID). PROD_ID and SQLT_NMP fill the product and component fields
        /// of both.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2u;

        internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;

        internal static uint PROD_ID = 3u;

        internal static uint SQLT_NMP = 84u;

        /// <summary>
        /// Type tags passed to IfxTrace beside each traced value. The code tags enums, delegates
        /// and other objects with PD_TYPE_STRING as well as real strings, and native handles with
        /// PD_TYPE_PTR.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34u;

        internal static uint PD_TYPE_STRING = 6u;

        internal static uint PD_TYPE_SINT = 13u;

        internal static uint PD_TYPE_PTR = 1u;

        /// <summary>
        /// Tag for traced connection strings. Every call in this class that uses it first runs the
        /// value through RemoveConnectionStringPassword.
        /// </summary>
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923u;

        /// <summary>
        /// The text last given to ConnectionString. After an Open with _connSettings._bPersist
        /// false, it is the same text with its password masked. Open checks only this string for
        /// emptiness and length, while the pool opens from normalizedConnStr.
        /// </summary>
        internal string connectionString;

        /// <summary>
        /// The form built by IfxConnPool.ReplaceConnectionStringParms. It is at most 1024
        /// characters and is passed by ref to the pool's Open, which may rewrite it. ChangeDatabase
        /// replaces the upper-case form of the original database name in it.
        /// </summary>
        private string normalizedConnStr;

        /// <summary>
        /// Holds the Open bit together with Executing. SetStateExecuting sets Executing, and
        /// SetStateExecutingFalse or CommandRecover clears it. The public State masks out
        /// everything but Open. CheckState compares the whole value, so it refuses a connection
        /// that is executing.
        /// </summary>
        internal ConnectionState state;

        /// <summary>
        /// Set by Open when the password is not to persist, and the ConnectionString getter then
        /// strips the password from what it returns. Setting ConnectionString clears it again
        /// unless hidePasswordAlways is set.
        /// </summary>
        private bool hidePassword;

        private bool hidePasswordAlways;

        internal bool _isConnFromPool;

        /// <summary>
        /// True after a successful enlistment with a non-null transaction, and false after one with
        /// null. While it is true, enlisting again with a non-null transaction returns at once if
        /// that transaction equals Transaction.Current, and throws ADP.Reenlist otherwise.
        /// </summary>
        internal bool _bIsEnlistedInDTC;

        /// <summary>
        /// Copied from _connSettings._iServerCP at each Open.
        /// </summary>
        internal int _iServerCP;

        /// <summary>
        /// Bits for the client-information attributes that SetiInfoSet could not send because no
        /// handle existed. DisposeClose copies a nonzero mask to the pooled connection wrapper as
        /// _SetiInfoBitMask.
        /// </summary>
        internal IfxNmpSetiInfo _SetiInfoStruct;

        /// <summary>
        /// The command that BeginChain creates on first use and reuses for both BEGIN COMPOUND and
        /// END COMPOUND, so both chain statements run on one statement handle. EndChain reads its
        /// diagnostics from that handle.
        /// </summary>
        private IfxCommand _cmdChain;

        internal bool _bChainStarted;

        /// <summary>
        /// Requests counted by CheckChain since the chain began. Reaching _iChainRequestMax ends
        /// the chain and starts it again, and both BeginChain and EndChain zero the count.
        /// </summary>
        internal int _iChainRequestCount;

        /// <summary>
        /// BeginChain zeroes it, and EndChain traces it before END COMPOUND runs.
        /// </summary>
        internal int _iChainRequestsCompleteCount;

        /// <summary>
        /// Replaced by EndChain with the diagnostic records left on the chain statement handle. It
        /// is filled even when END COMPOUND throws.
        /// </summary>
        internal IfxErrorCollection m_errors;

        internal IfxDataAdapter m_updatebatchda;

        /// <summary>
        /// Rows affected reported for END COMPOUND. It holds -1 while the statement runs and then
        /// the chain command's m_iRowsAffected, which is set in a finally so it is filled even when
        /// the statement throws.
        /// </summary>
        internal int _iRecordsAffected;

        /// <summary>
        /// While true, BeginChain and EndChain throw ConnectionBusyWithUpdateBatch. The
        /// ...IfConfigured latch methods also take and release the mutex even when UseLatch is
        /// false.
        /// </summary>
        internal bool _bLockedbyUpdateBatch;

        /// <summary>
        /// The first exception from an EndChain that CheckChain runs by itself. Later ones are
        /// dropped while this is set, and CheckChain does not throw them.
        /// </summary>
        internal Exception _chainExceptionRoot;

        /// <summary>
        /// Both values are zeroed whenever ConnectionString is set, and both are copied by Clone.
        /// </summary>
        internal int supportedSQLTypes;

        internal int testedSQLTypes;

        /// <summary>
        /// Set just before an error-driven Close, so errors raised while closing do not start
        /// another close; Open clears it. Close also checks it to decide whether a failed
        /// DisposeClose still raises StateChange before rethrowing.
        /// </summary>
        internal bool _bCleaningUpOnError;

        /// <summary>
        /// Marks the native handle as failed. It is passed to CloseAndRelease and stops
        /// DisposeClose from resetting the isolation level. It is set when the driver reports the
        /// link dead, for native errors -1224, -1226 and the -998 case, and when closing a command
        /// or the transaction throws. Open clears it.
        /// </summary>
        internal bool _bError;

        /// <summary>
        /// Set with native error -1224 and passed to the pool with the handle on release. An
        /// error-driven close clears it afterwards.
        /// </summary>
        internal bool _bFlushPool;

        /// <summary>
        /// Set by OpenNull. AddRsRef and DelRsRef then forward readers to the context given there.
        /// </summary>
        internal bool _bNullConnect;

        internal string _UserId;

        internal bool _bCacheData;

        private StateChangeEventHandler stateChangeEventHandler;

        internal IfxInfoMessageEventHandler infoMessageEventHandler;

        private IfxContext.IfxContextInternal contextInternal;

        internal WeakReference weakTransaction;

        /// <summary>
        /// Weak references to the commands created on this connection, grown ten slots at a time by
        /// AddCommand. Slots are filled from the front and are never reset to null; only their
        /// Target is cleared. So null entries form the tail, and every loop over the array stops at
        /// the first null. A null array means no command has been added yet.
        /// </summary>
        private WeakReference[] weakCommandCache;

        internal DBCWrapper _dbcWrapper;

        /// <summary>
        /// Native scratch buffer of size 1024, created by Open and freed by DisposeClose. GetInfo,
        /// GetConnectAttr, ConnectionIsAlive and the client-information getters write into it, so
        /// they rely on it being allocated.
        /// </summary>
        private CNativeBuffer _buffer;

        internal CNativeBuffer _convBuffer;

        /// <summary>
        /// The connection latch. Close always takes it, while other callers take it through
        /// GetLatchIfConfigured only when UseLatch or _bLockedbyUpdateBatch is true. A Mutex is
        /// owned by the thread that took it, so every take must be released on that same thread.
        /// </summary>
        internal Mutex _mutex;

        internal bool _bThreadAborted;

        private IfxCommand _xmlSchemaCommand;

        private IfxMetaDataFactory _metaData;

        private bool _bAttach;

        internal byte[] _ARMCorrelator;

        internal bool _bPopulatingPool;

        internal bool _bPopulatingXAPool;

        /// <summary>
        /// Command timeout that EndChain gives to END COMPOUND.
        /// </summary>
        internal int _iBatchCommandTimeout = 60;

        /// <summary>
        /// The level that BeginTransaction falls back to, that DisposeClose restores, and that an
        /// Unspecified request maps to when nothing is set yet.
        /// </summary>
        internal IsolationLevel _default_isolevel = IsolationLevel.Unspecified;

        /// <summary>
        /// The level last sent to the handle. It is set back to Unspecified when sending fails, so
        /// the next request is sent again.
        /// </summary>
        internal IsolationLevel _current_isolevel = IsolationLevel.Unspecified;

        internal string _ClientUser = string.Empty;

        internal string _ClientWorkStation = string.Empty;

        internal string _ClientAccountingInformation = string.Empty;

        internal string _ClientApplicationInformation = string.Empty;

        /// <summary>
        /// int.MaxValue - 1 (2147483646). CheckChain restarts the chain when the request count
        /// reaches it, so the count never passes int.MaxValue.
        /// </summary>
        private readonly int _iChainRequestMax = int.MaxValue - 1;

        /// <summary>
        /// Filled by ReplaceConnectionStringParms when ConnectionString is set and passed by ref to
        /// the pool's Open. Clone copies this object and _settingsInternal.
        /// </summary>
        internal IfxConnPool.IfxConnSettings _connSettings = new IfxConnPool.IfxConnSettings();

        internal IfxConnPool.IfxConnSettingsInternal _settingsInternal = new IfxConnPool.IfxConnSettingsInternal();

        /// <summary>
        /// Cleared by setting CacheData, DecimalFloatRoundingMode or any client-information
        /// property. Enlistment may move this object onto another pooled handle only while this is
        /// true and no command has been added.
        /// </summary>
        internal bool canChangeConnUnderCovers = true;

        /// <summary>
        /// True until Open succeeds. ConnectionIsAlive sets it again when the driver reports the
        /// link dead, and IsAlive returns its inverse.
        /// </summary>
        internal bool _connectionIsDead = true;

        internal bool _bParamStreaming = true;

        /// <summary>
        /// Copied from the wrapper's _pool by each constructor.
        /// </summary>
        internal IntPtr _pMemPool = IntPtr.Zero;

        /// <summary>
        /// Builds a closed connection with its own DBCWrapper and latch. No native handle is taken
        /// until Open.
        /// </summary>
        public IfxConnection()
        {
            pdApiEntry(29u);
            if (g_ConnPool == null)
            {
                pdApiData(29u, 10u);
                g_ConnPool = new IfxConnPool();
            }

            _dbcWrapper = new DBCWrapper();
            _pMemPool = _dbcWrapper._pool;
            _mutex = new Mutex();
            _SetiInfoStruct.bitMask = 0;

            pdApiExit(29u);
        }

        /// <summary>
        /// Traces the string with its password masked. A non-empty string then goes through the
        /// ConnectionString setter, which parses it.
        /// </summary>
        public IfxConnection(string connectionString)
        {
            pdApiEntry1(30u, PD_TYPE_NMP_CONNECTIONSTRING, 0, RemoveConnectionStringPassword(connectionString, bMask: true));
            if (g_ConnPool == null)
            {
                pdApiData(30u, 10u);
                g_ConnPool = new IfxConnPool();
            }

            _dbcWrapper = new DBCWrapper();
            _pMemPool = _dbcWrapper._pool;
            _mutex = new Mutex();
            _SetiInfoStruct.bitMask = 0;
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

        /// <summary>
        /// Returns the shared IfxFactory.Instance.
        /// </summary>
        protected override DbProviderFactory DbProviderFactory
        {
            get
            {
                return IfxFactory.Instance;
            }
        }

        [IfxCategory("DataCategory_Data")]
        [DefaultValue("")]
        [SettingsBindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [IfxDescription("IfxConnection_ConnectionString")]
        public override string ConnectionString
        {
            // Returns empty when nothing was set. Once Open has set hidePassword it returns the
            // password-stripped text, and the trace always gets the stripped form.
            get
            {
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
            // Only a closed connection takes a new string, and null becomes empty. Parsing, the
            // 1024-character check on the normalized form and wrapper initialisation run only when
            // the text holds a keyword. The raw text is stored either way, and both SQL type
            // counters are zeroed.
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                pdApiEntry1(32u, PD_TYPE_STRING, 0, RemoveConnectionStringPassword(value, bMask: false));
                if (ConnectionState.Closed != State)
                {
                    throw ADP.OpenConnectionPropertySet("ConnectionString", State);
                }

                // A string made only of ';' and spaces, such as "; ;", skips parsing. The previous
                // settings and normalized string stay in place while connectionString takes the
                // new text.
                if (ConnectionStringContainsKeyword(value))
                {
                    normalizedConnStr = IfxConnPool.ReplaceConnectionStringParms(this, value, ref _connSettings, ref _settingsInternal, _bAttach);
                    if (normalizedConnStr.Length > 1024)
                    {
                        throw ODC.ConnectionStringTooLong();
                    }

                    // The wrapper is initialised only when IfxConnPool._mInitException is null.
                    if (IfxConnPool._mInitException == null)
                    {
                        _dbcWrapper.InitDBCWrapper();
                    }

                    // UserId reports the parsed user until SwitchUser replaces it.
                    _UserId = _connSettings.userid;
                }

                connectionString = value;
                if (!hidePasswordAlways)
                {
                    hidePassword = false;
                }

                supportedSQLTypes = 0;
                testedSQLTypes = 0;
                pdApiExit(32u);
            }
        }

        /// <summary>
        /// True when any character is neither ';' nor a space. For example, "Database=x" returns
        /// true at its first character, while " ;;" returns false. An empty or null string counts
        /// only while attaching.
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
        /// Compares native handles rather than objects, so two IfxConnection objects holding the
        /// same handle count as the same connection.
        /// </summary>
        internal bool IsSameConnection(IfxConnection otherConn)
        {
            return otherConn._dbcWrapper._dbc == _dbcWrapper._dbc;
        }

        /// <summary>
        /// Created on first use and kept for the life of the connection.
        /// </summary>
        private IfxMetaDataFactory MetaDataFactory
        {
            get
            {
                pdFncEntry(1072u);
                if (_metaData == null)
                {
                    pdTraceCodePath(1u);
                    _metaData = new IfxMetaDataFactory(this);
                }

                pdFncExit(1072u);
                return _metaData;
            }
        }

        /// <summary>
        /// When true, an empty connection string is parsed by the ConnectionString setter and
        /// accepted by Open.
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

        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxDescription("IfxConnection_ConnectionTimeout")]
        public override int ConnectionTimeout
        {
            // Reads the parsed value from _connSettings and does not query the driver.
            get
            {
                pdApiEntry(33u);
                pdApiExit1(33u, 0, PD_TYPE_SINT, 0, _connSettings._iConnectionTimeout);
                return _connSettings._iConnectionTimeout;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxDescription("IfxConnection_Database")]
        public override string Database
        {
            // Empty when closed. On a U2 server the name is the client connection's AccountName.
            // Otherwise GetInfo fills _buffer and returns a byte count, which is halved to get
            // UTF-16 characters; for example, 12 bytes are read as 6 characters.
            [SecuritySafeCritical]
            get
            {
                pdApiEntry(35u);
                string text = string.Empty;
                if (IsOpen && _dbcWrapper._mUciConnectionWrapper != null)
                {
                    text = _dbcWrapper._mUciConnectionWrapper.AccountName;
                }
                else if (IsOpen)
                {
                    int info = GetInfo(Ifx32.SQL_INFO.DATABASE_NAME);
                    text = Marshal.PtrToStringUni(_buffer.Ptr, info / 2);
                }

                pdApiExit1(35u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
        }

        /// <summary>
        /// True while the Open bit is set, so a connection that is executing is still reported
        /// open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                pdApiEntry(91u);
                bool flag = 1 == ((int)State & 1);
                pdApiExit1(91u, 0, PD_TYPE_BOOL, 0, flag);
                return flag;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CacheData
        {
            // Stores the flag only. Setting it also clears canChangeConnUnderCovers, which keeps
            // enlistment from moving this object to another pooled handle.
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
                canChangeConnUnderCovers = false;
                pdApiExit(1244u);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IfxRoundingMode DecimalFloatRoundingMode
        {
            // Without a handle it reports HalfEven without asking the driver. With a handle it
            // reads the attribute, and a failure throws.
            get
            {
                pdApiEntry(1215u);
                IfxRoundingMode result;
                if (_dbcWrapper._dbc != IntPtr.Zero)
                {
                    result = (IfxRoundingMode)GetConnectAttr(Ifx32.SQL_ATTR.DECFLOAT_ROUNDING_MODE, Ifx32.HANDLER.THROW);
                }
                else
                {
                    result = IfxRoundingMode.HalfEven;
                }

                pdApiExit1(1215u, 0, PD_TYPE_STRING, 0, result);
                return result;
            }
            // Values not defined in IfxRoundingMode throw ArgumentOutOfRange. A native exception
            // goes to HandleUnknownErrors; if that returns, retcode stays ERROR so HandleError
            // still reports it. Without a handle only 0 is accepted, and it is not stored; any
            // other value throws InvalidHandle. Every accepted path clears
            // canChangeConnUnderCovers.
            [SecuritySafeCritical]
            set
            {
                pdApiEntry1(1216u, PD_TYPE_STRING, 0, value);
                if (_dbcWrapper._dbc != IntPtr.Zero)
                {
                    Ifx32.RETCODE retcode = Ifx32.RETCODE.ERROR;
                    if (Enum.IsDefined(typeof(IfxRoundingMode), value))
                    {
                        try
                        {
                            // The mode travels in the pointer argument itself as an integer-sized
                            // attribute, not as a pointer to storage.
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.DECFLOAT_ROUNDING_MODE, (IntPtr)(int)value, (int)Ifx32.SQL_IS.INTEGER);
                        }
                        catch (Exception ex)
                        {
                            if (ex is ThreadAbortException && _dbcWrapper != null)
                            {
                                _dbcWrapper._bThreadAborted = true;
                            }

                            IfxConnPool.HandleUnknownErrors("SetConnectAttr:  " + value.ToString(), ex, true);
                        }

                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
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

                canChangeConnUnderCovers = false;
                pdApiExit(1216u);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxDescription("IfxConnection_ServerVersion")]
        public override string ServerVersion
        {
            // Throws when closed. The first read fills the wrapper's cache from the U2 client
            // connection or from GetInfo. Open reads it once, so later calls return the cached
            // text.
            [SecuritySafeCritical]
            get
            {
                pdApiEntry(92u);
                if (!IsOpen)
                {
                    throw ADP.ClosedConnectionError();
                }

                if (_dbcWrapper.ServerVersion.Length == 0 && _dbcWrapper._mUciConnectionWrapper != null)
                {
                    _dbcWrapper.ServerVersion = _dbcWrapper._mUciConnectionWrapper.ServerVersion;
                }
                else if (_dbcWrapper.ServerVersion.Length == 0)
                {
                    int info = GetInfo(Ifx32.SQL_INFO.DBMS_VER);
                    _dbcWrapper.ServerVersion = Marshal.PtrToStringUni(_buffer.Ptr, info / 2);
                }

                pdApiExit1(92u, 0, PD_TYPE_STRING, 0, _dbcWrapper.ServerVersion);
                return _dbcWrapper.ServerVersion;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxDescription("IfxConnection_ServerType")]
        public string ServerType
        {
            // Throws when closed, and otherwise returns the wrapper's value as stored.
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

        /// <summary>
        /// Parses the first two characters of ServerVersion, so "11.70..." gives 11 and "09.07..."
        /// gives 9. A version shorter than two characters, or one whose first two characters are
        /// not a number, throws.
        /// </summary>
        public int ServerMajorVersion
        {
            get
            {
                pdApiEntry(1559u);
                int num = int.Parse(ServerVersion.Substring(0, 2));
                pdApiExit1(1559u, 0, PD_TYPE_SINT, 0, num);
                return num;
            }
        }

        /// <summary>
        /// Returns the same text as Database.
        /// </summary>
        public override string DataSource
        {
            get
            {
                pdApiEntry(36u);
                string text = Database;
                pdApiExit1(36u, 0, PD_TYPE_STRING, 0, text);
                return text;
            }
        }

        /// <summary>
        /// Taken from the parsed settings when ConnectionString is set. SwitchUser replaces it with
        /// the trusted-context user.
        /// </summary>
        public string UserId
        {
            get
            {
                pdApiEntry(1563u);
                pdApiExit1(1563u, 0, PD_TYPE_STRING, 0, _UserId);
                return _UserId;
            }
        }

        // The type last seen while a pooled connection was held; eServerType is Ifx_INV without one.
        internal IfxServerTypes cachedEServerType = IfxServerTypes.Ifx_UNKNOWN;

        /// <summary>
        /// Reads the wrapper's server type on every call, and copies any type other than Ifx_INV to
        /// cachedEServerType. The value returned is always the wrapper's, even Ifx_INV. Ifx_UNKNOWN
        /// is returned only when there is no wrapper.
        /// </summary>
        internal IfxServerTypes eServerType
        {
            get
            {
                if (_dbcWrapper != null)
                {
                    IfxServerTypes eType = _dbcWrapper.eServerType;
                    if (eType != IfxServerTypes.Ifx_INV)
                    {
                        cachedEServerType = eType;
                    }

                    return eType;
                }

                return IfxServerTypes.Ifx_UNKNOWN;
            }
        }

        private string CurrentSchemaSqlString
        {
            get
            {
                // Ifx_390 names the current schema with CURRENT SQLID, and every other server type
                // uses CURRENT SCHEMA. The result is spliced into SQL text.
                if (eServerType != IfxServerTypes.Ifx_390)
                {
                    return "CURRENT SCHEMA";
                }

                return "CURRENT SQLID";
            }
        }

        /// <summary>
        /// Public face of InternalClientUser. Setting it sends the value at once when a handle
        /// exists, and otherwise only records its bit in _SetiInfoStruct.
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [IfxDescription("IfxConnection_ClientUser")]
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

        /// <summary>
        /// A value set on this object wins. Otherwise the driver is asked for INFO_USERID through
        /// _buffer, and a failed call or a traced exception gives empty, as does having no handle.
        /// Setting an empty string therefore brings back the driver's value on the next read.
        /// </summary>
        internal string InternalClientUser
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                if (_ClientUser.Length > 0)
                {
                    result = _ClientUser;
                }
                else
                {
                    Ifx32.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.INFO_USERID, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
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
            // Only a changed value is passed to SetiInfoSet, which defers it into the bitmask when
            // there is no handle. Either way, enlistment can no longer move the connection to
            // another handle.
            set
            {
                if (value != _ClientUser)
                {
                    _ClientUser = value;
                    SetiInfoSet(Ifx32.SQL_ATTR.INFO_USERID, _ClientUser, IfxNmpSetiInfoSettings.CLIENTUSER);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [IfxDescription("IfxConnection_ClientWorkStation")]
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

        /// <summary>
        /// Works the same way as InternalClientUser, for INFO_WRKSTNNAME. A value set here wins;
        /// otherwise the driver is asked, and any failure or missing handle gives empty.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientWorkStation
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                if (_ClientWorkStation.Length > 0)
                {
                    result = _ClientWorkStation;
                }
                else
                {
                    Ifx32.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.INFO_WRKSTNNAME, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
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
            // Setting the stored value again sends nothing, but it still clears
            // canChangeConnUnderCovers.
            set
            {
                if (_ClientWorkStation != value)
                {
                    _ClientWorkStation = value;
                    SetiInfoSet(Ifx32.SQL_ATTR.INFO_WRKSTNNAME, _ClientWorkStation, IfxNmpSetiInfoSettings.WRKSTNNAME);
                }

                canChangeConnUnderCovers = false;
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [IfxDescription("IfxConnection_ClientApplicationInformation")]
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

        /// <summary>
        /// Works the same way as InternalClientUser, for INFO_APPLNAME. The text is read from
        /// _buffer as bytes halved to UTF-16 characters.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalClientApplicationInformation
        {
            [SecuritySafeCritical]
            get
            {
                string result = string.Empty;
                if (_ClientApplicationInformation.Length > 0)
                {
                    result = _ClientApplicationInformation;
                }
                else
                {
                    Ifx32.RETCODE retcode;
                    int outputLength = 0;
                    if (_dbcWrapper._dbc != IntPtr.Zero)
                    {
                        try
                        {
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.INFO_APPLNAME, _buffer.Ptr, _buffer.Length, out outputLength);
                            if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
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
            // Only a changed value reaches SetiInfoSet; the flag that blocks a handle swap is
            // cleared in every case.
            set
            {
                if (_ClientApplicationInformation != value)
                {
                    _ClientApplicationInformation = value;
                    SetiInfoSet(Ifx32.SQL_ATTR.INFO_APPLNAME, _ClientApplicationInformation, IfxNmpSetiInfoSettings.APPLNAME);
                }

                canChangeConnUnderCovers = false;
            }
        }

        /// <summary>
        /// Reports only the Open bit, so callers see Open or Closed and never Executing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IfxDescription("DbConnection_State")]
        public override ConnectionState State
        {
            get
            {
                pdApiEntry(37u);
                pdApiExit1(37u, 0, PD_TYPE_STRING, 0, (ConnectionState.Open & state));
                return ConnectionState.Open & state;
            }
        }

        /// <summary>
        /// HandleErrorNoThrow reads the diagnostic records for a success-with-info code only when a
        /// handler is attached here.
        /// </summary>
        [IfxCategory("DataCategory_InfoMessage")]
        [IfxDescription("DbConnection_InfoMessage")]
        public event IfxInfoMessageEventHandler InfoMessage
        {
            add
            {
                pdApiEntry1(1564u, PD_TYPE_STRING, 0, value);
                infoMessageEventHandler = (IfxInfoMessageEventHandler)Delegate.Combine(infoMessageEventHandler, value);
                pdApiExit(1564u);
            }
            remove
            {
                pdApiEntry1(1565u, PD_TYPE_STRING, 0, value);
                infoMessageEventHandler = (IfxInfoMessageEventHandler)Delegate.Remove(infoMessageEventHandler, value);
                pdApiExit(1565u);
            }
        }

        /// <summary>
        /// The inverse of _connectionIsDead. DisposeClose uses it to mark commands as canceling and
        /// to skip the isolation reset.
        /// </summary>
        internal bool IsAlive
        {
            get
            {
                return !_connectionIsDead;
            }
        }

        /// <summary>
        /// Open raises Closed to Open, and Close raises Open to Closed.
        /// </summary>
        [IfxCategory("DataCategory_StateChange")]
        [IfxDescription("DbConnection_StateChange")]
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

        public bool Chaining
        {
            get
            {
                pdApiEntry(619u);
                pdApiExit1(619u, 0, PD_TYPE_BOOL, 0, _bChainStarted);
                return _bChainStarted;
            }
        }

        /// <summary>
        /// Refused during an update batch or when closed, and a second call while a chain runs
        /// returns at once. The chain command joins the live transaction, if any, and runs BEGIN
        /// COMPOUND NOT ATOMIC STATIC. If _bChainStarted is still false when the statement returns,
        /// a trace exception is recorded. Once the statement succeeds the flag is set true and both
        /// counters are zeroed.
        /// </summary>
        public void BeginChain()
        {
            pdApiEntry(617u);
            try
            {
                if (_bLockedbyUpdateBatch)
                {
                    pdTraceCodePath(15u);
                    throw ADP.ConnectionBusyWithUpdateBatch("BeginChain");
                }

                if (!IsOpen)
                {
                    throw ADP.OpenConnectionRequired("BeginChain", state);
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

                if (weakTransaction != null)
                {
                    pdTraceCodePath(25u);
                    // A collected transaction leaves the chain command with none.
                    _cmdChain.Transaction = (IfxTransaction)weakTransaction.Target;
                }

                _cmdChain.CommandText = "BEGIN COMPOUND NOT ATOMIC STATIC";
                _cmdChain.ExecuteNonQuery();
                pdApiData1(617u, 30u, PD_TYPE_BOOL, 0, _bChainStarted);
                if (!_bChainStarted)
                {
                    ADP.TraceException(new Exception("Chain started not set from CLI"));
                }

                _bChainStarted = true;
                _iChainRequestCount = 0;
                _iChainRequestsCompleteCount = 0;
            }
            finally
            {
                pdApiExit(617u);
            }
        }

        /// <summary>
        /// Does nothing outside a chain. Each call counts one request. When the count reaches
        /// _iChainRequestMax (2147483646), the chain is ended and begun again; an error from ending
        /// it is kept in _chainExceptionRoot instead of thrown, while errors from BeginChain
        /// propagate.
        /// </summary>
        internal void CheckChain()
        {
            if (!_bChainStarted)
            {
                return;
            }

            _iChainRequestCount++;
            if (_iChainRequestCount >= _iChainRequestMax)
            {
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

        /// <summary>
        /// Refused during an update batch, and with no chain it only traces. The flag and counter
        /// are cleared before END COMPOUND runs, so the chain counts as ended even when the
        /// statement throws. DisposeClose then does not try it again.
        /// </summary>
        public void EndChain()
        {
            pdApiEntry(618u);
            if (_bLockedbyUpdateBatch)
            {
                pdTraceCodePath(1u);
                throw ADP.ConnectionBusyWithUpdateBatch("EndChain");
            }

            if (!_bChainStarted || _cmdChain == null)
            {
                pdTraceCodePath(10u);
            }
            else
            {
                pdTraceCodePath(20u);
                _bChainStarted = false;
                _iChainRequestCount = 0;
                _iRecordsAffected = -1;
                pdApiData1(618u, 10u, PD_TYPE_SINT, 0, _iChainRequestsCompleteCount);
                _cmdChain.CommandText = "END COMPOUND";
                // The batch timeout replaces whatever timeout the chain command had.
                _cmdChain.CommandTimeout = _iBatchCommandTimeout;
                try
                {
                    _cmdChain.ExecuteNonQuery();
                }
                finally
                {
                    // Runs even when END COMPOUND throws, so the rows affected and the diagnostics
                    // left on the chain statement handle are still kept on the connection.
                    _iRecordsAffected = _cmdChain.m_iRowsAffected;
                    pdApiData1(618u, 50u, PD_TYPE_SINT, 0, _iRecordsAffected);
                    m_errors = new IfxErrorCollection();
                    IntPtr statementHandle = _cmdChain.GetStatementHandle();
                    m_errors = Ifx32.GetDiagErrors(statementHandle, Ifx32.SQL_HANDLE.STMT, Ifx32.RETCODE.SUCCESS_WITH_INFO, m_errors);
                }
            }

            pdApiExit(618u);
        }

        /// <summary>
        /// Reached through DbConnection.BeginTransaction. Like every BeginTransaction form here, it
        /// ends in BeginTransactionObject.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolevel)
        {
            pdFncEntry1(548u, PD_TYPE_STRING, 0, isolevel);
            DbTransaction result = BeginTransaction(isolevel);
            pdFncExit1(548u, 0, PD_TYPE_STRING, 0, result);
            return result;
        }

        public new IfxTransaction BeginTransaction()
        {
            pdApiEntry(39u);
            // An isolation level given in the connection settings wins over the default level.
            IfxTransaction result = BeginTransaction((_settingsInternal._iIsoLevel != 0 && _settingsInternal._iIsoLevel != IsolationLevel.Unspecified) ? _settingsInternal._iIsoLevel : _default_isolevel);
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

        /// <summary>
        /// The level is passed on unchanged, so 0 leaves the handle's level as it is.
        /// </summary>
        public new IfxTransaction BeginTransaction(IsolationLevel isolevel)
        {
            pdApiEntry1(41u, PD_TYPE_STRING, 0, isolevel);
            IfxTransaction transaction = (IfxTransaction)BeginTransactionObject(isolevel);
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

        /// <summary>
        /// CheckState requires exactly Open, so a connection that is executing cannot begin a
        /// transaction. A transaction whose object was collected is rolled back first, and a live
        /// one throws because only one is allowed per connection. Level 0 leaves the isolation
        /// level alone. Any other level, Unspecified included, is applied before the transaction
        /// starts, on the native path or the U2 path.
        /// </summary>
        internal object BeginTransactionObject(IsolationLevel isolevel)
        {
            pdFncEntry(93u);
            CheckState("BeginTransaction");
            if (weakTransaction != null && !weakTransaction.IsAlive)
            {
                RollbackDeadTransaction();
            }

            if (weakTransaction != null && weakTransaction.IsAlive)
            {
                throw ADP.ParallelTransactionsNotSupported(this);
            }

            if (isolevel != 0)
            {
                if (!_connSettings._bIsU2ServerType)
                {
                    SetIsolationLevel(isolevel);
                }
                else
                {
                    SetIsolationLevelUci(isolevel, null);
                }
            }

            IfxTransaction transaction = new IfxTransaction(this);
            transaction.BeginTransaction();
            // Set after IfxTransaction.BeginTransaction succeeds. Enlisting in a distributed
            // transaction checks this flag.
            _dbcWrapper._isInTransaction = true;
            weakTransaction = new WeakReference(transaction);
            pdFncExit(93u);
            return transaction;
        }

        /// <summary>
        /// Works by closing and reopening. The original database name in connectionString, and its
        /// upper-case form in normalizedConnStr, are replaced with the new name before Open. For
        /// example, with database_ori "stores" and value "sales", "Database=stores;..." becomes
        /// "Database=sales;...". If that open fails, both strings are restored, the old database is
        /// reopened and the first error is rethrown.
        /// </summary>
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

            // A collected transaction is rolled back before the close, so DisposeClose does not
            // meet it.
            if (weakTransaction != null && !weakTransaction.IsAlive)
            {
                RollbackDeadTransaction();
            }

            string database_ori = _connSettings.database_ori;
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
                connectionString = text;
                normalizedConnStr = text2;
                Open();
                throw ex;
            }

            pdApiExit(43u);
        }

        /// <summary>
        /// Unlike IsOpen, this compares the whole state, so an executing connection fails the
        /// check.
        /// </summary>
        internal void CheckState(string method)
        {
            if (ConnectionState.Open != state)
            {
                throw ADP.OpenConnectionRequired(method, state);
            }
        }

        /// <summary>
        /// The clone gets the strings, both settings objects, the SQL type counters, the password
        /// flags and the dead flag. It does not get the handle, the commands or the transaction,
        /// and it starts closed with its own wrapper initialised.
        /// </summary>
        object ICloneable.Clone()
        {
            pdApiEntry(94u);
            IfxConnection clone = new IfxConnection();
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
            pdApiExit(94u);
            return clone;
        }

        /// <summary>
        /// Always takes the latch, and the finally releases it. A closed connection does nothing
        /// and raises no event. Otherwise DisposeClose runs, and StateChange reports Open to
        /// Closed.
        /// </summary>
        public override void Close()
        {
            pdApiEntry(45u);
            GetLatch("IfxConnection.Close");
            try
            {
                if ((int)state != 0)
                {
                    try
                    {
                        DisposeClose();
                    }
                    catch (IfxException) when (state == ConnectionState.Closed && !_bCleaningUpOnError)
                    {
                        // A step failed (a server gone) but the connection was released: listeners
                        // still see it closed. A close from HandleError's cleanup has told them.
                        OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
                        throw;
                    }

                    OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
                }
            }
            finally
            {
                ReleaseLatch("IfxConnection.Close");
            }

            pdApiExit(45u);
        }

        /// <summary>
        /// Puts the command in the first null slot or the first slot whose target was collected.
        /// With ten live commands in ten slots, the eleventh call copies them into a 20-slot array
        /// and stores the new command at index 10.
        /// </summary>
        internal void AddCommand(IfxCommand value)
        {
            if (weakCommandCache == null)
            {
                weakCommandCache = new WeakReference[10];
                weakCommandCache[0] = new WeakReference(value);
                return;
            }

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

            WeakReference[] array = new WeakReference[num + 10];
            for (int j = 0; j < num; j++)
            {
                array[j] = weakCommandCache[j];
            }

            array[num] = new WeakReference(value);
            weakCommandCache = array;
        }

        /// <summary>
        /// Clears the matching slot's Target but not the slot itself, so the entry can be reused
        /// and nulls stay only at the tail.
        /// </summary>
        internal void RemoveCommand(IfxCommand value)
        {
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

                    if (value == (IfxCommand)weakReference.Target)
                    {
                        weakReference.Target = null;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the transaction object behind weakTransaction was collected. The wrapper
        /// rolls back on the handle and the reference is dropped, so a new transaction can begin. A
        /// null reference is only traced before the rollback.
        /// </summary>
        private void RollbackDeadTransaction()
        {
            if (weakTransaction == null)
            {
                ADP.TraceException(new Exception("Odbc.IfxConnection:: RollbackDeadTransaction called when weakTransaction null"));
            }

            _dbcWrapper.RollbackDeadTransaction();
            weakTransaction = null;
        }

        /// <summary>
        /// Asks each live command to recover and stops at the first refusal. Only when all agree is
        /// the state cut back to its Open bit, which clears Executing; SetStateExecuting then
        /// checks IsOpen itself.
        /// </summary>
        private void CommandRecover()
        {
            if (weakCommandCache == null)
            {
                return;
            }

            bool flag = true;
            int num = weakCommandCache.Length;
            for (int i = 0; i < num; i++)
            {
                WeakReference weakReference = weakCommandCache[i];
                if (weakReference == null)
                {
                    break;
                }

                IfxCommand command = (IfxCommand)weakReference.Target;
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

        /// <summary>
        /// Returns false without asking the driver when the connection is already marked dead,
        /// closed, or has no handle. Otherwise the CONNECTION_DEAD attribute is read into _buffer,
        /// and a value of 1 marks the connection dead and failed. A failed query counts as alive.
        /// </summary>
        [SecuritySafeCritical]
        private bool ConnectionIsAlive()
        {
            pdFncEntry(111u);
            if (_connectionIsDead || state == ConnectionState.Closed || _dbcWrapper._dbc == IntPtr.Zero)
            {
                pdFncExit1(111u, 0, PD_TYPE_BOOL, 0, false);
                return false;
            }

            int outputLength = 0;
            Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.CONNECTION_DEAD, _buffer.Ptr, _buffer.Length, out outputLength);
            if ((retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO) && Marshal.ReadInt32(_buffer.Ptr) == 1)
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
            DbCommand dbCommand = new IfxCommand(string.Empty, this);
            pdFncExit1(549u, 0, PD_TYPE_STRING, 0, dbCommand);
            return dbCommand;
        }

        /// <summary>
        /// Each command starts with empty text and is bound to this connection.
        /// </summary>
        public new IfxCommand CreateCommand()
        {
            pdApiEntry(46u);
            IfxCommand command = new IfxCommand(string.Empty, this);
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

        /// <summary>
        /// Closes, then drops both strings and frees the buffers. Any exception from these steps is
        /// caught, so base.Dispose and SuppressFinalize still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            pdApiEntry1(48u, PD_TYPE_BOOL, 0, disposing);
            if (disposing)
            {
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

            base.Dispose(disposing);
            GC.SuppressFinalize(this);
            pdApiExit(48u);
        }

        internal void DisposeClose()
        {
            pdFncEntry(89u);
            // A step that fails (a server gone) is thrown only after the release, as failed, so
            // the connection still ends closed.
            IfxException error = null;
            // The order matters. The open chain is ended first, while the transaction and commands
            // it may use are still live. Then the commands are closed, so that no open reader keeps
            // the connection Executing, then the transaction is disposed (rolled back), then the
            // isolation level is reset, and only then is the handle released to the pool.
            if (_bChainStarted)
            {
                EndChain();
            }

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

                    IfxCommand command = (IfxCommand)weakReference.Target;
                    if (command != null && weakReference.IsAlive)
                    {
                        // On a dead connection, each command is marked as canceling before it is
                        // closed.
                        if (!IsAlive)
                        {
                            command.Canceling = true;
                        }

                        try
                        {
                            command.CloseFromConnection();
                        }
                        catch (IfxException e)
                        {
                            // Only the first close error is kept. The remaining commands are still
                            // closed, and _bError marks the handle as failed.
                            error = error ?? e;
                            _bError = true;
                        }
                    }
                }
            }

            if (_xmlSchemaCommand != null)
            {
                if (!IsAlive)
                {
                    _xmlSchemaCommand.Canceling = true;
                }

                _xmlSchemaCommand.CloseFromConnection();
            }

            if (weakTransaction != null)
            {
                // A live transaction is disposed, while one whose object was collected is rolled
                // back through the wrapper.
                IDisposable transaction = (IDisposable)weakTransaction.Target;
                if (transaction != null && weakTransaction.IsAlive)
                {
                    try
                    {
                        transaction.Dispose();
                    }
                    catch (IfxException e)
                    {
                        error = error ?? e;
                        _bError = true;
                    }
                }
                else if (!weakTransaction.IsAlive)
                {
                    RollbackDeadTransaction();
                }
            }

            // Skipped on a dead connection or after any error, when the handle goes back to the
            // pool marked as failed.
            if (_current_isolevel != _default_isolevel && IsAlive && !_bError)
            {
                if (!_connSettings._bIsU2ServerType)
                {
                    SetIsolationLevel(_default_isolevel);
                }
                else
                {
                    SetIsolationLevelUci(_default_isolevel, null);
                }
            }

            // Client information set while no handle existed is left on the pooled wrapper as a
            // bitmask.
            if (_SetiInfoStruct.bitMask != 0 && _dbcWrapper._pConn != null)
            {
                ((IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn)._SetiInfoBitMask = _SetiInfoStruct.bitMask;
            }

            // The state becomes Closed before the release, and the buffers are freed before
            // HandleError can throw. A failed release (a server gone) still leaves this object
            // closed and able to reopen.
            state = ConnectionState.Closed;
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
            try
            {
                // _bError and _bFlushPool tell the pool how to treat the handle being released.
                retcode = _dbcWrapper.CloseAndRelease(_bError, _bFlushPool);
            }
            catch (IfxException) when (error != null)
            {
                // The release fails too when the server has gone; the first error is thrown.
            }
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

            // Through HandleError, success-with-info only raises InfoMessage; any other nonzero
            // code throws.
            if (retcode != 0)
            {
                HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
            }

            // An error kept from closing a command or the transaction is thrown last, after the
            // handle is released.
            if (error != null)
            {
                throw error;
            }

            pdFncExitRC(89u, (int)retcode);
        }

        /// <summary>
        /// Reads an integer attribute into _buffer and returns its first 32 bits. A zero handle
        /// gives INVALID_HANDLE, and a native exception goes to HandleUnknownErrors and counts as
        /// ERROR. On any nonzero code, THROW sends it to HandleError, and -1 is returned if nothing
        /// was thrown. So success-with-info with THROW raises InfoMessage and still returns -1.
        /// </summary>
        [SecuritySafeCritical]
        internal int GetConnectAttr(Ifx32.SQL_ATTR attribute, Ifx32.HANDLER handler)
        {
            Ifx32.RETCODE retcode;
            if (_dbcWrapper._dbc != IntPtr.Zero)
            {
                int outputLength = 0;
                try
                {
                    retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int)attribute, _buffer.Ptr, _buffer.Length, out outputLength);
                }
                catch (Exception ex)
                {
                    if (ex is ThreadAbortException && _dbcWrapper != null)
                    {
                        _dbcWrapper._bThreadAborted = true;
                    }

                    IfxConnPool.HandleUnknownErrors("GetConnectAttr:  " + attribute.ToString(), ex, true);
                    retcode = Ifx32.RETCODE.ERROR;
                }
            }
            else
            {
                retcode = Ifx32.RETCODE.INVALID_HANDLE;
            }

            if (retcode != 0)
            {
                if (handler == Ifx32.HANDLER.THROW)
                {
                    HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                }

                return -1;
            }

            return Marshal.ReadInt32(_buffer.Ptr);
        }

        /// <summary>
        /// Returns the byte length the driver wrote into _buffer, and callers read the text from
        /// there; for example, a length of 20 becomes 10 UTF-16 characters. Any nonzero code goes
        /// to HandleError. Success-with-info therefore raises InfoMessage and still returns the
        /// length, while errors throw.
        /// </summary>
        [SecuritySafeCritical]
        internal int GetInfo(Ifx32.SQL_INFO info)
        {
            pdFncEntry(395u);
            Ifx32.RETCODE retcode;
            short outputLength = 0;
            if (_dbcWrapper._dbc != IntPtr.Zero)
            {
                pdFncData1(395u, 10u, PD_TYPE_PTR, 0, _dbcWrapper._dbc);
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetInfoW(_dbcWrapper._dbc, (short)info, _buffer.Ptr, (short)_buffer.Length, out outputLength);
                pdFncData1(395u, 100u, PD_TYPE_SINT, 0, retcode);
            }
            else
            {
                retcode = Ifx32.RETCODE.INVALID_HANDLE;
            }

            if (retcode != 0)
            {
                HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
            }

            pdFncExit1(395u, 0, PD_TYPE_SINT, 0, outputLength);
            return outputLength;
        }

        /// <summary>
        /// The usual entry point, with markForCleanup set to true.
        /// </summary>
        internal Exception HandleErrorNoThrow(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode)
        {
            pdFncEntry(153u);
            try
            {
                return HandleErrorNoThrow(hHandle, hType, retcode, markForCleanup: true);
            }
            finally
            {
                pdFncExit(153u);
            }
        }

        /// <summary>
        /// Turns a return code into the exception to throw, or null. Success returns null, and
        /// success-with-info also returns null after raising InfoMessage when a handler is
        /// attached. For errors every diagnostic record is read, and the message and native code of
        /// the last one choose the exception. For example, with records -20 and then -1224, -1224
        /// decides.
        /// </summary>
        internal Exception HandleErrorNoThrow(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode, bool markForCleanup)
        {
            pdFncEntry(153u);
            try
            {
                switch (retcode)
                {
                    case Ifx32.RETCODE.SUCCESS_WITH_INFO:
                        if (infoMessageEventHandler == null)
                        {
                            break;
                        }

                        OnInfoMessage(new IfxInfoMessageEventArgs(Ifx32.GetDiagErrors(hHandle, hType, retcode)));
                        break;
                    case Ifx32.RETCODE.SUCCESS:
                        break;
                    case Ifx32.RETCODE.INVALID_HANDLE:
                        return ODC.InvalidHandle();
                    default:
                        {
                            IfxErrorCollection diagErrors = Ifx32.GetDiagErrors(hHandle, hType, retcode);
                            int num = 0;
                            string text = null;
                            bool flag = false;
                            foreach (IfxError item in diagErrors)
                            {
                                text = item.Message;
                                num = item.NativeError;
                            }

                            // -1224 and -1226 mark the handle as failed, and -1224 also asks the
                            // pool to flush when the handle is released.
                            if (num == -1224 || num == -1226)
                            {
                                _bError = true;
                                if (num == -1224)
                                {
                                    _bFlushPool = true;
                                }
                            }

                            Exception result;
                            // Needs both the native code and the quoted token in the message
                            // before it is reported as IfxNotInTransactionException. _bError is
                            // set so the handle is released as failed.
                            if (num == -998 && text != null && text.IndexOf("\"15\"") != -1)
                            {
                                _bError = true;
                                result = new IfxNotInTransactionException(diagErrors, retcode);
                            }
                            else if (num == -713 && text != null && text.IndexOf("DECFLOAT") != -1)
                            {
                                // -713 with DECFLOAT in its message becomes
                                // IfxRoundingModeException.
                                result = new IfxRoundingModeException(diagErrors, retcode);
                            }
                            else
                            {
                                // On a trusted connection, these codes or a message containing
                                // =HY009 close the connection at once. The flag then keeps the
                                // dead-connection check below from closing it again.
                                if (_connSettings._bTrusted && (num == -20361 || num == -30082 || num == -1046 || num == -567 || (text != null && text.IndexOf("=HY009") != -1)))
                                {
                                    Close();
                                    result = new IfxException(diagErrors, retcode);
                                    flag = true;
                                }
                                else if (num == -1531)
                                {
                                    // -1531 also skips the dead-connection check below.
                                    result = new IfxException(diagErrors, retcode);
                                    flag = true;
                                }
                                else
                                {
                                    result = new IfxException(diagErrors, retcode);
                                }
                            }

                            // If the link is dead, the connection closes itself once.
                            // _bCleaningUpOnError blocks re-entry from errors raised while
                            // closing, and _bFlushPool is used by that close and then cleared.
                            // ConnectionIsAlive sets _bError itself when the driver reports the
                            // link dead, so markForCleanup matters only when the connection was
                            // already marked dead or has no handle.
                            if (!ConnectionIsAlive() && !_bCleaningUpOnError && !flag)
                            {
                                if (markForCleanup)
                                {
                                    _bError = true;
                                }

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

        /// <summary>
        /// A smaller form for callers that may have no connection: only the -998 case gets its own
        /// exception type. With pConn null there is no InfoMessage, no failure flag and no cleanup
        /// close.
        /// </summary>
        internal static Exception HandleErrorStatic(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode, IfxConnection pConn)
        {
            pdFncEntry(254u);
            try
            {
                switch (retcode)
                {
                    case Ifx32.RETCODE.SUCCESS_WITH_INFO:
                        if (pConn == null || pConn.infoMessageEventHandler == null)
                        {
                            break;
                        }

                        pConn.OnInfoMessage(new IfxInfoMessageEventArgs(Ifx32.GetDiagErrors(hHandle, hType, retcode)));
                        break;
                    case Ifx32.RETCODE.SUCCESS:
                        break;
                    case Ifx32.RETCODE.INVALID_HANDLE:
                        return ODC.InvalidHandle();
                    default:
                        {
                            IfxErrorCollection diagErrors = Ifx32.GetDiagErrors(hHandle, hType, retcode);
                            int num = 0;
                            string text = null;
                            foreach (IfxError item in diagErrors)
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

                                result = new IfxNotInTransactionException(diagErrors, retcode);
                            }
                            else
                            {
                                result = new IfxException(diagErrors, retcode);
                            }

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

        /// <summary>
        /// Throws whatever HandleErrorNoThrow returns, so success and success-with-info return
        /// normally.
        /// </summary>
        internal void HandleError(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode)
        {
            pdFncEntry(154u);
            Exception ex = HandleErrorNoThrow(hHandle, hType, retcode);
            if (ex != null)
            {
                pdFncExitRC(154u, 1);
                throw ex;
            }

            pdFncExit(154u);
        }

        /// <summary>
        /// Hands the new statement-list link to the wrapper, which owns the native statement list.
        /// </summary>
        internal bool InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
        {
            return _dbcWrapper.InsertStmtListLink(pNewItem, ref pListLock);
        }

        /// <summary>
        /// Exceptions from a handler are traced and dropped, so a listener cannot fail the native
        /// call that produced the message.
        /// </summary>
        internal void OnInfoMessage(IfxInfoMessageEventArgs args)
        {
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

        /// <summary>
        /// Only a closed connection opens, and a connection string is required unless attaching.
        /// The handle comes from the shared pool, which may rewrite the normalized string, the
        /// settings and the pool wrapper through its ref arguments. The failure and dead flags are
        /// reset, the password is masked unless it is to persist, and the server version is read
        /// once so it is cached.
        /// </summary>
        [SecuritySafeCritical]
        public override void Open()
        {
            pdApiEntry(44u);
            if (ConnectionState.Closed != State)
            {
                throw ADP.ConnectionAlreadyOpen(State);
            }

            if (ADP.IsEmpty(connectionString) && !_bAttach)
            {
                throw ADP.NoConnectionString();
            }

            if (connectionString.Length > 1024)
            {
                throw ODC.ConnectionStringTooLong();
            }

            // The buffer is created on the first open and again after DisposeClose has freed it.
            if (_buffer == null)
            {
                _buffer = new CNativeBuffer(1024);
            }

            // A wrapper keeps the first pool it is given; GetIfxConnPool runs only then.
            if (_dbcWrapper._pConnPool == null)
            {
                _dbcWrapper._pConnPool = g_ConnPool;
                g_ConnPool.GetIfxConnPool();
            }

            if (!IsOpen)
            {
                _dbcWrapper._dbc = _dbcWrapper._pConnPool.Open(this, ref normalizedConnStr, ref _connSettings, ref _dbcWrapper._pConn);
                _connectionIsDead = false;
                _bCleaningUpOnError = false;
                _bError = false;
                _dbcWrapper._isOpen = true;
                // After this, connectionString holds only the masked text, and the getter strips
                // the password because hidePassword is set.
                if (!_connSettings._bPersist)
                {
                    hidePassword = true;
                    connectionString = RemoveConnectionStringPassword(connectionString, bMask: true);
                }

                _iServerCP = _connSettings._iServerCP;
                _dbcWrapper._bThreadAborted = _bThreadAborted;
                // The state becomes Open before the list-lock step, the server version read and
                // the rounding-mode set, so a failure in any of those leaves the connection open.
                state = ConnectionState.Open;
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
                        // While the word at offset 8 is held, the pointer-sized word at offset 16
                        // of the list lock is cleared.
                        Marshal.WriteIntPtr(_dbcWrapper._pListLock, 16, (IntPtr)0);
                    }
                    finally
                    {
                        Marshal.WriteIntPtr(pListLock, 8, IntPtr.Zero);
                    }
                }

                _ = (IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn;
                // Ifx_VM_VSE handles are marked so a rollback happens on disconnect.
                if (eServerType == IfxServerTypes.Ifx_VM_VSE)
                {
                    ((IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn)._bRollbackOnDisconnect = true;
                }

                IfxConnPool.HandleDebuggerSupportAfterOpen(this);
            }

            // Reading ServerVersion caches it on the wrapper while _buffer exists.
            _ = ServerVersion;
            // StateChange reports Closed to Open only after the handle and the version are in
            // place.
            if (stateChangeEventHandler != null)
            {
                OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
            }

            try
            {
                // When the settings ask for it, the rounding mode is set to HalfEven on every
                // open. A failure propagates with the connection already open.
                if (_connSettings._bEnsureDefaultDFRM)
                {
                    DecimalFloatRoundingMode = IfxRoundingMode.HalfEven;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            pdApiExit(44u);
        }

        /// <summary>
        /// Opens a fixed, unpooled connection for the given context. Because _bNullConnect is set
        /// first, AddRsRef and DelRsRef report readers to that context.
        /// </summary>
        internal void OpenNull(IfxContext.IfxContextInternal context)
        {
            pdFncEntry(233u);
            _bNullConnect = true;
            contextInternal = context;
            ConnectionString = "DATABASE=NULLCONNECT;UID=STP;POOLING=FALSE";
            Open();
            pdFncExit(233u);
        }

        /// <summary>
        /// Forwards the System.Transactions transaction unchanged, where null unenlists.
        /// </summary>
        public override void EnlistTransaction(Transaction txn)
        {
            EnlistDistributedTransaction2(txn);
        }

        /// <summary>
        /// If already enlisted, a non-null transaction equal to Transaction.Current returns at
        /// once, any other throws Reenlist, and null passes on to unenlist. The connection must be
        /// exactly Open, have no local transaction and sit on an XA pooled connection; otherwise an
        /// IfxException with -998 and 58005 is thrown. The DTC form and distributed id are taken
        /// before any native call.
        /// </summary>
        [SecuritySafeCritical]
        private void EnlistDistributedTransaction2(object iTxn)
        {
            pdApiEntry1(391u, PD_TYPE_STRING, 0, iTxn);
            Ifx32.RETCODE retcode;
            IfxConnPool.IfxConnWrapper source = null;
            IfxConnPool.IfxConnPoolWrapper pPool = null;
            Guid empty = Guid.Empty;
            IntPtr intPtr = (IntPtr)0;
            object obj = iTxn;
            if (_bIsEnlistedInDTC && iTxn != null)
            {
                if (IsEnlistedTransaction(obj))
                {
                    return;
                }

                throw ADP.Reenlist();
            }

            CheckState("EnlistDistributedTransaction");
            if (_dbcWrapper._isInTransaction || !IfxConnPool.IsXAConnection(_dbcWrapper._pConn))
            {
                int nativeError = -998;
                string sqlState = "58005";
                string message = Res.GetString(ODC.GetCultureInfo(), "Ifx_NotInTransaction");
                throw new IfxException(new IfxErrorCollection
                {
                    new IfxError(message, sqlState, nativeError)
                }, Ifx32.RETCODE.ERROR);
            }

            if (iTxn != null)
            {
                obj = TransactionInterop.GetDtcTransaction((Transaction)iTxn);
                empty = ((Transaction)iTxn).TransactionInformation.DistributedIdentifier;
            }

            // Before any command has been added, and while handle swapping is allowed, the pool is
            // searched under its lock for a wrapper already carrying the same distributed id. If
            // one is found, this connection's handle goes back to the pool and the found one is
            // taken and marked in use, without setting the enlist attribute again.
            if (weakCommandCache == null && canChangeConnUnderCovers)
            {
                pPool = ((IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn)._pPool;
                pPool.LockPool();
                try
                {
                    pPool.FindConnWrapperWithSameXID(empty, (IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn, ref source);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    pPool.UnlockPool();
                }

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

            // Otherwise the transaction's IUnknown, or zero for null, is set as ENLIST_IN_DTC on
            // the handle, and a null transaction clears the enlisted flag. A non-empty distributed
            // id is recorded on the wrapper, where the search above looks for it.
            try
            {
                if (obj != null)
                {
                    intPtr = Marshal.GetIUnknownForObject(obj);
                }

                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (int)Ifx32.SQL_ATTR.ENLIST_IN_DTC, intPtr, 0);
                if (retcode != 0)
                {
                    HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                }

                if (obj != null)
                {
                    _bIsEnlistedInDTC = true;
                }
                else
                {
                    _bIsEnlistedInDTC = false;
                }

                if (empty != Guid.Empty)
                {
                    ((IfxConnPool.IfxConnWrapper)_dbcWrapper._pConn)._xID = empty;
                }
            }
            catch (Exception innerException)
            {
                throw ADP.TraceException(innerException);
            }
            finally
            {
                // The reference taken by GetIUnknownForObject is released in every case, and a
                // negative count is only traced.
                if (intPtr != (IntPtr)0)
                {
                    int num = Marshal.Release(intPtr);
                    pdApiData1(391u, 10u, PD_TYPE_SINT, 0, num);
                    if (num < 0)
                    {
                        ADP.TraceException(new Exception("IfxConnection.EnlistDistributedTransaction - Marshal.Release returned refCount of " + num + " (it must be 0 or greater!)"));
                    }
                }
            }

            pdApiExit(391u);
        }

        /// <summary>
        /// True when the given transaction equals the ambient Transaction.Current.
        /// </summary>
        private bool IsEnlistedTransaction(object txnObj)
        {
            return Transaction.Current.Equals(txnObj);
        }

        /// <summary>
        /// Returns _bNullConnect, so the caller learns whether the context took the reader.
        /// </summary>
        internal bool AddRsRef(IfxDataReader dr)
        {
            pdFncEntry(257u);
            if (_bNullConnect)
            {
                contextInternal.AddResult(dr);
            }

            pdFncExit(257u);
            return _bNullConnect;
        }

        internal void DelRsRef(IfxDataReader dr)
        {
            pdFncEntry(258u);
            if (_bNullConnect)
            {
                contextInternal.DelResult(dr);
            }

            pdFncExit(258u);
        }

        /// <summary>
        /// Drops the shared pool. The next constructor creates a new one, while wrappers already
        /// given the old pool keep it.
        /// </summary>
        internal static void ResetConnPoolRef()
        {
            pdFncEntry(423u);
            g_ConnPool = null;
            pdFncExit(423u);
        }

        /// <summary>
        /// Checks the command's transaction against the connection's, then marks the connection
        /// Executing. With a live transaction T, passing T returns T and passing null throws
        /// TransactionRequired. Passing another transaction throws TransactionConnectionMismatch if
        /// it still has a connection, and is otherwise treated as null. If T was collected it is
        /// rolled back first and the same rules apply, so null then still throws. With no
        /// transaction, a passed one is accepted, as null, only when its connection is null.
        /// </summary>
        internal IfxTransaction SetStateExecuting(string method, IfxTransaction transaction)
        {
            if (weakTransaction != null)
            {
                IfxTransaction currentTransaction = (IfxTransaction)weakTransaction.Target;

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

            // Outside plain Open, the commands are asked to recover; if the connection is still
            // not open afterwards, the call throws.
            if (ConnectionState.Open != state)
            {
                CommandRecover();
                if (!IsOpen)
                {
                    throw ADP.OpenConnectionRequired(method, state);
                }
            }

            state |= ConnectionState.Executing;
            return transaction;
        }

        /// <summary>
        /// Clears Executing and leaves the Open bit as it is.
        /// </summary>
        internal void SetStateExecutingFalse()
        {
            state &= ~ConnectionState.Executing;
        }

        /// <summary>
        /// With bMask, the replacement text is "${a}" followed by eight asterisks; otherwise it is
        /// empty. Both ReplaceConnStrPwd and ReplaceConnStrPassword run on the text, and null
        /// passes through unchanged.
        /// </summary>
        internal static string RemoveConnectionStringPassword(string value, bool bMask)
        {
            string sourceStr = "********";
            if (value != null)
            {
                if (bMask)
                {
                    value = IfxConnPool.ReplaceConnStrPwd(value, "${a}" + sourceStr, false);
                    value = IfxConnPool.ReplaceConnStrPassword(value, "${a}" + sourceStr, false);
                }
                else
                {
                    value = IfxConnPool.ReplaceConnStrPwd(value, "", false);
                    value = IfxConnPool.ReplaceConnStrPassword(value, "", false);
                }
            }

            return value;
        }

        /// <summary>
        /// Applies the level on this connection's own handle.
        /// </summary>
        internal Ifx32.RETCODE SetIsolationLevel(IsolationLevel isolevel)
        {
            return SetIsolationLevel(isolevel, IntPtr.Zero);
        }

        /// <summary>
        /// A non-zero hDbc is the handle the level is set on. An Unspecified request while nothing
        /// is set means the default level. Nothing is sent when the level equals the current one or
        /// is 0. Unspecified with a different current level, Chaos, Snapshot and any other unknown
        /// value throw UnsupportedIsolationLevel; for example, current ReadCommitted with a request
        /// of Unspecified throws.
        /// </summary>
        [SecuritySafeCritical]
        internal Ifx32.RETCODE SetIsolationLevel(IsolationLevel isolevel, IntPtr hDbc)
        {
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
            pdFncEntry(440u);
            try
            {
                IntPtr value = ((hDbc == IntPtr.Zero) ? _dbcWrapper._dbc : hDbc);
                pdFncData3(440u, 10u, PD_TYPE_STRING, 0, "Desired Isolevel=" + isolevel.ToString(), PD_TYPE_STRING, 0, "Current Isolevel=" + _current_isolevel.ToString(), PD_TYPE_PTR, 0, value);
                if (_current_isolevel == IsolationLevel.Unspecified && isolevel == IsolationLevel.Unspecified)
                {
                    isolevel = _default_isolevel;
                }

                if (isolevel != _current_isolevel && isolevel != 0)
                {
                    Ifx32.SQL_ISOLATION sqlIsolation;
                    switch (isolevel)
                    {
                        case IsolationLevel.ReadUncommitted:
                            sqlIsolation = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                            break;
                        case IsolationLevel.ReadCommitted:
                            sqlIsolation = Ifx32.SQL_ISOLATION.READ_COMMITTED;
                            break;
                        case IsolationLevel.RepeatableRead:
                            // RepeatableRead is refused for Ifx_VM_VSE before any call is made to
                            // the driver.
                            if (eServerType == IfxServerTypes.Ifx_VM_VSE)
                            {
                                throw ODC.UnsupportedIsolationLevel(isolevel);
                            }

                            sqlIsolation = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
                            break;
                        case IsolationLevel.Serializable:
                            sqlIsolation = Ifx32.SQL_ISOLATION.SERIALIZABLE;
                            break;
                        default:
                            throw ODC.UnsupportedIsolationLevel(isolevel);
                    }

                    retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(value, (int)Ifx32.SQL_ATTR.TXN_ISOLATION, (IntPtr)(int)sqlIsolation, (int)Ifx32.SQL_IS.INTEGER);
                    if (retcode != 0)
                    {
                        // A failed set leaves the current level unknown, so the next request is
                        // sent again.
                        _current_isolevel = IsolationLevel.Unspecified;
                        HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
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

        /// <summary>
        /// The U2 form of SetIsolationLevel: the level goes to the U2 client connection. The pool
        /// passes the connection it has just opened; null means this connection's own.
        /// </summary>
        internal void SetIsolationLevelUci(IsolationLevel isolevel, nmpU2Class.UciConnectionWrapper uciConnection)
        {
            pdFncEntry(440u);
            try
            {
                if (uciConnection == null)
                {
                    uciConnection = _dbcWrapper._mUciConnectionWrapper;
                }

                if (_current_isolevel == IsolationLevel.Unspecified && isolevel == IsolationLevel.Unspecified)
                {
                    isolevel = _default_isolevel;
                }

                if (isolevel != _current_isolevel && isolevel != 0)
                {
                    Ifx32.SQL_ISOLATION sqlIsolation;
                    switch (isolevel)
                    {
                        case IsolationLevel.ReadUncommitted:
                            sqlIsolation = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                            break;
                        case IsolationLevel.ReadCommitted:
                            sqlIsolation = Ifx32.SQL_ISOLATION.READ_COMMITTED;
                            break;
                        case IsolationLevel.RepeatableRead:
                            sqlIsolation = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
                            break;
                        case IsolationLevel.Serializable:
                            sqlIsolation = Ifx32.SQL_ISOLATION.SERIALIZABLE;
                            break;
                        default:
                            throw ODC.UnsupportedIsolationLevel(isolevel);
                    }

                    // The U2 path sets the level on the client connection with no return code to
                    // check, and accepts RepeatableRead for every server type.
                    uciConnection.ProcessIsolationLevel = sqlIsolation;
                    _current_isolevel = isolevel;
                }
            }
            finally
            {
                pdFncExit(440u);
            }
        }

        /// <summary>
        /// Null or empty becomes a single space before sending. With a handle, the attribute is set
        /// from the string's UTF-16 characters with a length in bytes; for example, "app" is 3
        /// characters and 6 bytes. Without a handle only the bit is recorded and SUCCESS is
        /// returned, while the text stays in the matching _Client* field.
        /// </summary>
        [SecuritySafeCritical]
        internal unsafe Ifx32.RETCODE SetiInfoSet(Ifx32.SQL_ATTR attr, string str, IfxNmpSetiInfoSettings bitmask)
        {
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
            pdFncEntry3(434u, PD_TYPE_STRING, 0, attr, PD_TYPE_STRING, 0, str, PD_TYPE_STRING, 0, bitmask);
            try
            {
                if (str == null || str.Length == 0)
                {
                    str = " ";
                }

                if (_dbcWrapper._dbc != IntPtr.Zero)
                {
                    fixed (char* ptr = str)
                    {
                        IntPtr value = (IntPtr)ptr;
                        int num = str.Length;
                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (int)attr, value, num * 2);
                        if (retcode != 0)
                        {
                            HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                        }
                    }
                }
                else
                {
                    _SetiInfoStruct.bitMask |= (int)bitmask;
                }
            }
            finally
            {
                pdFncExitRC(434u, (int)retcode);
            }

            return retcode;
        }

        /// <summary>
        /// Without a name it returns the list of metadata collections.
        /// </summary>
        public override DataTable GetSchema()
        {
            pdApiEntry(546u);
            DataTable schema = GetSchema(IfxMetaDataCollectionNames.MetaDataCollections, null);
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

        /// <summary>
        /// Every schema request goes through the IfxMetaDataFactory created on first use.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            pdApiEntry2(551u, PD_TYPE_STRING, 0, collectionName, PD_TYPE_STRING, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
            DataTable schema = MetaDataFactory.GetSchema(collectionName, restrictionValues);
            pdApiExit1(551u, 0, PD_TYPE_STRING, 0, schema);
            return schema;
        }

        /// <summary>
        /// One command kept for the XML schema lookups. Each get clears its text and parameters, so
        /// a lookup starts fresh. DisposeClose closes it along with the other commands.
        /// </summary>
        internal IfxCommand InternalXmlSchemaCommand
        {
            get
            {
                if (_xmlSchemaCommand == null)
                {
                    _xmlSchemaCommand = new IfxCommand(string.Empty, this);
                }
                else
                {
                    _xmlSchemaCommand.CommandText = string.Empty;
                    _xmlSchemaCommand.Parameters.Clear();
                }

                return _xmlSchemaCommand;
            }
        }

        /// <summary>
        /// Looks up XML schema repository components by object id when schema and name are both
        /// null, and by name and schema otherwise, with a catalog query chosen by server type. An
        /// id below 1 returns null without a query, and a schema with a null name throws
        /// ArgumentNull. Each row becomes an IfxXsrComponent. With bSchemaSet the components are
        /// loaded into an XmlSchemaSet whose resolver is an IfxResolver over the same list.
        /// </summary>
        internal object GetXmlSchemaSetOrCollection(string schema, string name, long iObjectId, bool bSchemaSet)
        {
            pdFncEntry4(626u, PD_TYPE_STRING, 0, schema, PD_TYPE_STRING, 0, name, PD_TYPE_STRING, 0, iObjectId.ToString(), PD_TYPE_BOOL, 0, bSchemaSet);
            IfxCommand command;
            if (schema == null && name == null)
            {
                if (iObjectId < 1)
                {
                    return null;
                }

                command = InternalXmlSchemaCommand;
                if (eServerType == IfxServerTypes.Ifx_390)
                {
                    command.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjecthierarchies h, sysibm.xsrobjectcomponents c, sysibm.xsrobjects o  WHERE o.xsrobjectid = h.xsrobjectid AND  c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?";
                }
                else if (eServerType == IfxServerTypes.Ifx_400)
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
                if (name == null)
                {
                    throw ADP.ArgumentNull("name");
                }

                command = InternalXmlSchemaCommand;
                StringBuilder stringBuilder = new StringBuilder();
                // NAME is added before any RSCHEMA because the markers are positional, and the
                // name marker comes first in every query text.
                command.Parameters.Add("NAME", name);
                if (eServerType == IfxServerTypes.Ifx_390)
                {
                    stringBuilder.Append("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h WHERE o.xsrobjectid = h.xsrobjectid AND c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND ");
                    if (schema == null || schema.Length == 0)
                    {
                        // On Ifx_390 an empty schema means SYSXSR. The other server types use the
                        // session's current schema.
                        stringBuilder.Append("o.xsrobjectschema = 'SYSXSR'");
                        pdTraceCodePath(8u);
                    }
                    else
                    {
                        stringBuilder.Append("o.xsrobjectschema = ?");
                        command.Parameters.Add("RSCHEMA", schema);
                    }
                }
                else if (eServerType == IfxServerTypes.Ifx_400)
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

            ArrayList list = new ArrayList();
            using (IfxDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    byte[] array = null;
                    // GetBytes with a null buffer returns the length of column 6, and a second
                    // call copies that many bytes. A zero length leaves the array null.
                    long bytes = reader.GetBytes(6, 0L, null, 0, 0);
                    if (bytes > 0)
                    {
                        array = new byte[bytes];
                        reader.GetBytes(6, 0L, array, 0, (int)bytes);
                    }

                    // Ifx_390 returns the object and component ids as 32-bit values. The other
                    // server types return 64-bit values.
                    IfxXsrComponent item = new IfxXsrComponent((eServerType != IfxServerTypes.Ifx_390) ? reader.GetInt64(0) : reader.GetInt32(0), reader.GetString(1), reader.GetString(2), (!reader.IsDBNull(3)) ? reader.GetString(3) : string.Empty, (!reader.IsDBNull(4)) ? reader.GetString(4) : string.Empty, (eServerType != IfxServerTypes.Ifx_390) ? reader.GetInt64(5) : reader.GetInt32(5), array, reader.GetString(7));
                    list.Add(item);
                }

                reader.Close();
            }

            if (IfxTrace.IsTraceOn())
            {
                StringBuilder traceText = new StringBuilder();
                traceText.Append(string.Concat("Component count = ", list.Count, "."));
                foreach (IfxXsrComponent item2 in list)
                {
                    traceText.Append(item2.ToString() + Environment.NewLine);
                }

                pdFncData1(626u, 100u, PD_TYPE_STRING, 0, traceText.ToString());
            }

            // Without bSchemaSet no object is created: a trace exception is recorded, and null is
            // returned even when rows were found.
            object schemaSetOrCol = null;
            if (list.Count > 0)
            {
                IfxResolver resolver = new IfxResolver(list);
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
                    // Primary documents go in first. The second pass adds every component with an
                    // empty target namespace, whether or not an earlier add consumed it, and then
                    // any other component not yet consumed.
                    foreach (IfxXsrComponent item3 in list)
                    {
                        pdTraceCodePath(20u);
                        if (!item3.IsPrimaryDoc())
                        {
                            pdTraceCodePath(22u);
                            continue;
                        }

                        AddXsrComponent(schemaSetOrCol, item3, bSchemaSet, resolver);
                    }

                    foreach (IfxXsrComponent item4 in list)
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

        /// <summary>
        /// Sets resolver._currentComponent to the component, then adds it to the set under its
        /// target namespace (null when empty), read through an XmlReader over the component's
        /// stream. The component is marked consumed even when nothing is added because bSchemaSet
        /// is false.
        /// </summary>
        private static void AddXsrComponent(object schemaSetOrCol, IfxXsrComponent xsrComponent, bool bSchemaSet, IfxResolver resolver)
        {
            pdFncEntry(1042u);
            pdFncData1(1042u, 5u, PD_TYPE_PTR, 0, schemaSetOrCol);
            if (schemaSetOrCol == null)
            {
                ADP.TraceException(new Exception("schemaSetOrColl == null"));
            }

            resolver._currentComponent = xsrComponent;
            string text = null;
            if (!string.IsNullOrEmpty(xsrComponent._targetNamespace))
            {
                text = xsrComponent._targetNamespace;
            }

            pdFncData3(1042u, 10u, PD_TYPE_STRING, 0, text, PD_TYPE_STRING, 0, xsrComponent._componentId.ToString(), PD_TYPE_STRING, 0, xsrComponent._schemaLocation);
            if (bSchemaSet && schemaSetOrCol != null)
            {
                ((XmlSchemaSet)schemaSetOrCol).Add(text, XmlReader.Create(xsrComponent.ComponentAsStream));
            }

            xsrComponent._bConsumed = true;
            pdFncExit(1042u);
        }

        /// <summary>
        /// True when the connection settings or the pool's environment setting give a static latch
        /// above 0.
        /// </summary>
        internal bool UseLatch
        {
            get
            {
                if (_connSettings._iStaticLatch > 0 || IfxConnPool._iStaticLatchEnvVar > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Takes the mutex only when latching is configured or an update batch holds the
        /// connection. ReleaseLatchIfConfigured tests the same condition, so the two stay paired
        /// only while that condition does not change between them.
        /// </summary>
        internal void GetLatchIfConfigured(string callerMsg)
        {
            pdFncEntry(1273u);
            if (UseLatch || _bLockedbyUpdateBatch)
            {
                pdFncData1(1273u, 10u, PD_TYPE_STRING, 0, callerMsg);
                _mutex.WaitOne();
            }

            pdFncExit(1273u);
        }

        /// <summary>
        /// Takes the mutex whatever the configuration. Close uses it, and ReleaseLatch must follow
        /// on the same thread.
        /// </summary>
        internal void GetLatch(string callerMsg)
        {
            pdFncEntry1(1158u, PD_TYPE_STRING, 0, callerMsg);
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

        /// <summary>
        /// Packs four fields into one id: func in bits 0-15, cat from bit 16, comp from bit 19 and
        /// prod from bit 27. The fields stay apart while func &lt; 65536, cat &lt; 8 and comp &lt;
        /// 256. For example, NMP_API_ID(44) = 44 | 3&lt;&lt;16 | 84&lt;&lt;19 | 3&lt;&lt;27 = 44 +
        /// 196608 + 44040192 + 402653184 = 446890028.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return func | (cat << 16) | (comp << 19) | (prod << 27);
        }

        /// <summary>
        /// Trace id for public API entry points, used by the pdApi* helpers.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Trace id for internal functions, used by the pdFnc* helpers. It differs from NMP_API_ID
        /// only in the category field.
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /// <summary>
        /// The pdApi* helpers trace public members and the pdFnc* helpers trace internal ones. Each
        /// one maps its number to a trace id and forwards to IfxTrace.
        /// </summary>
        internal static void pdApiEntry(uint fnc)
        {
            IfxTrace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            IfxTrace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit(uint fnc)
        {
            IfxTrace.PDExit(NMP_API_ID(fnc), 0, 0uL);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            IfxTrace.PDExit(NMP_API_ID(fnc), rc, 0uL);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            IfxTrace.PDExit1(NMP_API_ID(fnc), rc, 0uL, t1, s1, d1);
        }

        /// <summary>
        /// A probe without data, sent as an empty string tagged PD_TYPE_STRING.
        /// </summary>
        internal static void pdApiData(uint fnc, uint probe)
        {
            IfxTrace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            IfxTrace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncEntry(uint fnc)
        {
            IfxTrace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            IfxTrace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            IfxTrace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            IfxTrace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncExit(uint fnc)
        {
            IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, 0uL);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            IfxTrace.PDExit(NMP_FNC_ID(fnc), rc, 0uL);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            IfxTrace.PDExit1(NMP_FNC_ID(fnc), rc, 0uL, t1, s1, d1);
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            IfxTrace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            IfxTrace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }
    }
}
