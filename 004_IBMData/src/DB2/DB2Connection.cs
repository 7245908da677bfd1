/*
 * Implements the DB2 ADO.NET connection. It validates and stores a connection string, gets a
 * native connection handle from a process-wide pool on Open, and gives it back on Close. It keeps
 * a ConnectionState flag set that commands mark while they are executing and fetching. The current
 * transaction, the commands and the chaining command are tracked through weak references and a
 * growable slot array, and DisposeClose takes them down in a fixed order before the handle goes
 * back to the pool. Native return codes pass through GetInfo, GetConnectAttr and the HandleError
 * family, which raise InfoMessage events or exceptions and close the connection once it is found
 * dead. On top of the open handle sit statement chaining, distributed enlistment, isolation
 * levels, client information, schema collections, XML schema and DTD registry calls, and a mutex
 * latch that callers take and release in pairs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.EnterpriseServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2Types;
using System.Collections.Generic;
using System.Reflection;

namespace IBM.Data.DB2
{
  [
     DefaultEvent("InfoMessage")
  ]
  public sealed partial class DB2Connection : Component, ICloneable, IDbConnection
  {
    /// <summary>
    /// Shared permission object. ChangeDatabase and Open demand it before any native connection
    /// work starts.
    /// </summary>
    internal static readonly DB2Permission DB2Permission = new DB2Permission();
    /// <summary>
    /// Raw connection text as given to the setter, or as copied by Clone, SetConnectionString and
    /// ChangeDatabase. After an Open whose settings ask for an encrypted password, this field holds
    /// the encrypted form and _bEncrypted is true. Readers that need plain text must therefore go
    /// through the ConnectionString getter.
    /// </summary>
    private string connectionString = null;
    internal int _iServerCP = 0;
    internal DB2ErrorCollection m_errors = null;
    internal bool _connectionIsDead = false;
    private string m_szServerType = null;
    private DB2ServerTypes m_eServerType = DB2ServerTypes.DB2_UNKNOWN;
    private string m_szServerVersion = String.Empty;
    /// <summary>
    /// Holds ConnectionState flags. Besides Open it can carry the Executing and Fetching bits set
    /// by SetStateExecuting and SetStateFetchingTrue. The public State property masks these bits
    /// off, but code that compares this field directly, such as CheckState, sees them.
    /// </summary>
    private ConnectionState state = 0;
    /// <summary>
    /// When true, the ConnectionString getter strips the password. Open sets it when the parsed
    /// settings do not persist the password. The setter clears it again unless hidePasswordAlways
    /// was set through HidePassword.
    /// </summary>
    private bool hidePassword = false;
    private bool hidePasswordAlways = false;

    private StateChangeEventHandler stateChangeEventHandler;
    internal DB2InfoMessageEventHandler infoMessageEventHandler;
    private DB2Context.DB2ContextInternal contextInternal;
    /// <summary>
    /// The value -1 is IsolationLevel.Unspecified and means "not set". BeginTransactionObject skips
    /// SetIsolationLevel for it, and SetIsolationLevel never sends it to the driver.
    /// _current_isolevel records the level last applied on the handle and returns to -1 whenever a
    /// set does not succeed.
    /// </summary>
    internal IsolationLevel _default_isolevel = (IsolationLevel)(-1);
    internal IsolationLevel _current_isolevel = (IsolationLevel)(-1);
    internal bool _bIsEnlistedInDTC = false;
    internal bool _bUseLocalTransaction = false;
    /// <summary>
    /// Weak reference to the connection's active DB2Transaction, so an abandoned transaction object
    /// can be collected. Once its target is gone, BeginTransactionObject, ChangeDatabase,
    /// SetStateExecuting and DisposeClose detect it and roll the native transaction back through
    /// RollbackDeadTransaction.
    /// </summary>
    internal WeakReference weakTransaction = null;
    internal DB2NmpSetiInfo _SetiInfoStruct = new DB2NmpSetiInfo();
    internal string _ClientUser = String.Empty;
    internal string _ClientWorkStation = String.Empty;
    internal string _ClientAccountingInformation = String.Empty;
    internal string _ClientApplicationInformation = String.Empty;
    /// <summary>
    /// Created by the first BeginChain and reused for every BEGIN COMPOUND and END COMPOUND
    /// statement on this connection.
    /// </summary>
    private DB2Command _cmdChain = null;
    internal bool _bChainStarted = false;
    /// <summary>
    /// _iChainRequestCount counts requests that CheckChain sees inside the open chain.
    /// _iChainRequestsCompleteCount counts UpdateChain calls. BeginChain zeroes both counters when
    /// it opens a chain.
    /// </summary>
    internal int _iChainRequestCount = 0;
    internal int _iChainRequestsCompleteCount = 0;
    internal DB2DataAdapter m_updatebatchda = null;
    internal int _iRecordsAffected = 0;
    internal bool _bLockedbyUpdateBatch = false;
    /// <summary>
    /// When CheckChain's count reaches this value, the chain is ended and a new one begun, so the
    /// counter cannot run past Int32.MaxValue.
    /// </summary>
    private readonly int _iChainRequestMax = Int32.MaxValue - 1;
    internal Exception _chainExceptionRoot = null;
    internal DB2ConnPool.DB2ConnSettings _connSettings = new DB2ConnPool.DB2ConnSettings();
    /// <summary>
    /// Bit masks of SQL_CVT values. testedSQLTypes marks the types already asked of the driver, and
    /// supportedSQLTypes marks those it reported as convertible. The ConnectionString setter resets
    /// both.
    /// </summary>
    internal int supportedSQLTypes = 0;
    internal int testedSQLTypes = 0;
    /// <summary>
    /// Starts true. Setting CacheData, DecimalFloatRoundingMode or any client information property
    /// clears it. After that, EnlistDistributedTransaction2 no longer replaces the pooled
    /// connection with another one already in the same distributed transaction.
    /// </summary>
    internal bool canChangeConnUnderCovers = true;
    /// <summary>
    /// Weak slots for commands on this connection. AddCommand fills them from index 0 with no gaps,
    /// so every loop over the array stops at the first null slot.
    /// </summary>
    private WeakReference[] weakCommandCache;
    internal bool _bCleaningUpOnError = false;
    internal bool _bDebug = false;
    internal bool _bError = false;
    internal bool _bNullConnect = false;
    private DB2Command _xmlSchemaCommand = null;
    internal bool _bEncrypted = false;
    internal string _UserId = null;
    internal bool _bCacheData = false;
    /// <summary>
    /// A 1024-byte native buffer allocated by Open and freed by DisposeClose. GetInfo,
    /// GetConnectAttr, ConnectionIsAlive, TestTypeSupport and InternalProperty2 all read results
    /// through it, so they need it allocated.
    /// </summary>
    private CNativeBuffer _buffer = null;
    internal CNativeBuffer _convBuffer = null;
    internal DBCWrapper _dbcWrapper = null;
    private DB2MetaDataFactory _metaData = null;
    internal IntPtr _pMemPool = IntPtr.Zero;
    /// <summary>
    /// Per-connection latch used by GetLatch, ReleaseLatch and their conditional forms. It is
    /// created unowned.
    /// </summary>
    internal Mutex _mutex = null;
    internal bool _bThreadAborted = false;
    internal byte[] _ARMCorrelator = null;

    /// <summary>
    /// A single pool shared by every connection in the process. ResetConnPoolRef sets it to null,
    /// and each constructor creates a new pool when it finds null.
    /// </summary>
    private static DB2ConnPool g_ConnPool = new DB2ConnPool();

    /// <summary>
    /// Creates the native wrapper, copies its memory pool pointer, creates the latch and clears the
    /// client information bitmask. No connection string is set, so Open throws until one is
    /// assigned.
    /// </summary>
    public DB2Connection()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890013u);
      if (g_ConnPool == null)
      {
        if (bTrace)
          DB2Trace.PDData1(446824477u, 10u, 5u, 0, "PROBE ONLY");
        g_ConnPool = new DB2ConnPool();
      }

      _dbcWrapper = new DBCWrapper();
      _pMemPool = _dbcWrapper._pool;
      _mutex = new Mutex();
      _SetiInfoStruct.bitMask = 0;
      if (bTrace)
        DB2Trace.PDExit(446890013u, 0, apiCookie);
    }

    /// <summary>
    /// Does the same setup as the default constructor. A null or empty string skips the setter and
    /// leaves connectionString null. Any other value goes through the setter's length check and
    /// parsing.
    /// </summary>
    public DB2Connection(string connectionString)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890014u);
      if (g_ConnPool == null)
      {
        if (bTrace)
          DB2Trace.PDData1(446824478u, 10u, 5u, 0, "PROBE ONLY");
        g_ConnPool = new DB2ConnPool();
      }

      _dbcWrapper = new DBCWrapper();
      _pMemPool = _dbcWrapper._pool;
      _mutex = new Mutex();
      _SetiInfoStruct.bitMask = 0;
      if (null != connectionString && String.Empty != connectionString)
        this.ConnectionString = connectionString;
      if (bTrace)
        DB2Trace.PDExit(446890014u, 0, apiCookie);
    }

    /// <summary>
    /// Only writes trace records and releases nothing. Dispose suppresses this finalizer, and
    /// native release happens through Close and Dispose.
    /// </summary>
    ~DB2Connection()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890111u);
      if (bTrace)
        DB2Trace.PDExit(446890111u, 0, apiCookie);
    }

    /// <summary>
    /// Write-only property. It stores the byte array and, when a native handle exists, sends it as
    /// a binary connection attribute. A null value sends a zero pointer and zero length. With no
    /// handle, the bytes are only kept in _ARMCorrelator.
    /// </summary>
    public byte[] ARMCorrelator
    {
      set
      {
        if ((null == value && _ARMCorrelator != null) || (value != _ARMCorrelator))
        {
          DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
          this._ARMCorrelator = value;
          if (IntPtr.Zero != _dbcWrapper._dbc)
          {
            if (_ARMCorrelator == null)
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 2554, IntPtr.Zero, 0);
            else
            {
              unsafe
              {
                // fixed pins the array so the native call sees a stable address. The array's byte
                // count is passed as the length.
                fixed (byte* param = &_ARMCorrelator[0])
                {
                  rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, 2554, new IntPtr(param), _ARMCorrelator.Length);
                }
              }
            }

            // Any code other than SUCCESS goes to HandleError. For SUCCESS_WITH_INFO that only
            // raises InfoMessage, while error codes throw.
            if (rc != DB232.RETCODE.SUCCESS)
              HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
          }
        }
      }
    }

    /// <summary>
    /// Reads back the attribute written by the ARMCorrelator setter into a new 256-byte native
    /// buffer. It returns as many bytes as the driver reports, with a negative length treated as 0.
    /// With no native handle it returns null.
    /// </summary>
    public byte[] InternalOperation2()
    {
      if (IntPtr.Zero != _dbcWrapper._dbc)
      {
        CNativeBuffer buffer = new CNativeBuffer(256);
        int len = 0;
        UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc, 2554, buffer.Ptr, 256, out len);
        return (byte[])buffer.MarshalToManaged(DB232.SQL_C.BINARY, Math.Max(len, 0));
      }
      else
        return null;
    }

    /// <summary>
    /// Public connection text. The getter hides or decrypts the password as the flags require. The
    /// setter validates the text, parses it into _connSettings and resets caches that depend on the
    /// target server.
    /// </summary>
    [
       Editor(
          "IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditor, db2vcmui, Version =9.0.0.1, Culture=neutral, PublicKeyToken=d774f781c8d0f367",
          typeof(System.Drawing.Design.UITypeEditor)),
       RefreshProperties(RefreshProperties.All),
       DB2Description("DB2Connection_ConnectionString"),
       DB2Category("DataCategory_Data"),
       DefaultValue(""),
       RecommendedAsConfigurable(true)
    ]
    public string ConnectionString
    {
      // Returns an empty string when nothing is stored. With hidePassword set, it returns the text
      // with the password removed. Otherwise it decrypts the text when Open stored it encrypted.
      // The trace record always gets the password-stripped form.
      get
      {
        String conStr = String.Empty;
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446890015u);
        if (null != connectionString)
        {
          if (hidePassword)
          {
            conStr = RemoveConnectionStringPassword(connectionString, false);
          }
          else
          {
            if (_bEncrypted)
              conStr = DB2ConnPool.DecryptConnectionStringPassword(connectionString);
            else
              conStr = this.connectionString;
          }
        }
        if (bTrace)
          DB2Trace.PDExit1(446890015u, 0, apiCookie,
              446693377u, 0, RemoveConnectionStringPassword(conStr, false));
        return conStr;
      }
      set
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry1(446890016u, 5u, 0, RemoveConnectionStringPassword(value, false));

        // State masks off the Executing and Fetching bits, so this throws whenever the Open bit is
        // set.
        if (State != ConnectionState.Closed)
          throw ADP.OpenConnectionPropertySet("ConnectionString", State);

        // Only text containing a character other than ';' or space is length-checked and parsed.
        // For example, " ; " is stored unparsed and leaves _connSettings untouched.
        if (ConnectionStringContainsKeyword(value))
        {
          if (1024 < value.Length)
            throw ODC.ConnectionStringTooLong();

          DB2ConnPool.DB2ConnSettingsInternal settingsInternalTemp = new DB2ConnPool.DB2ConnSettingsInternal();
          // Parsing writes into _connSettings through the ref. The internal settings object is
          // only a scratch target and is dropped. The user id is then copied out of the parsed
          // settings.
          DB2ConnPool.ReplaceConnectionStringParms(value, ref _connSettings, ref settingsInternalTemp);
          _UserId = _connSettings.userid;
        }

        // The raw value is stored, not the normalized text that ReplaceConnectionStringParms
        // returns.
        connectionString = value;
        if (!hidePasswordAlways)
          hidePassword = false;
        // The new text is plain, so the getter must not try to decrypt it.
        _bEncrypted = false;

        // The new string may point at another server, so cached type-conversion answers are
        // dropped and TestTypeSupport asks the driver again.
        supportedSQLTypes = 0;
        testedSQLTypes = 0;

        if (bTrace)
          DB2Trace.PDExit(446890016u, 0, apiCookie);
      }
    }

    /// <summary>
    /// Returns true at the first character that is neither ';' nor a space. For example, "a" gives
    /// true, while ";; ;" gives false, as do null and the empty string. A tab counts as content.
    /// </summary>
    private Boolean ConnectionStringContainsKeyword(string constr)
    {
      if (null == constr || constr == String.Empty)
        return false;

      char[] chars = constr.ToCharArray();
      for (int i = 0; i < chars.Length; ++i)
        if (chars[i] != ';' && chars[i] != ' ')
          return true;
      return false;
    }

    /// <summary>
    /// Copies conn1's stored text straight into the field and bypasses the setter. There is no
    /// closed-state check, no length check and no parsing. _connSettings, _bEncrypted and the type
    /// caches keep their current values. conn1 must not be null.
    /// </summary>
    public void SetConnectionString(DB2Connection conn1)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824678u);
      connectionString = conn1.connectionString;
      DB2Trace.FncDataPW(230, 10, connectionString);
      if (bTrace)
        DB2Trace.PDExit(446824678u, 0, apiCookie);
    }

    /// <summary>
    /// Parses the stored text again, updating _connSettings, and returns the normalized text from
    /// ReplaceConnectionStringParms. The password is stripped when hidePassword is set. Text
    /// without content is returned as stored, which can be null.
    /// </summary>
    public string InternalOperation1()
    {
      string ret;
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824672u);

      if (ConnectionStringContainsKeyword(connectionString))
      {
        DB2ConnPool.DB2ConnSettingsInternal settingsInternalTemp = new DB2ConnPool.DB2ConnSettingsInternal();
        String szConStr = DB2ConnPool.ReplaceConnectionStringParms(connectionString, ref _connSettings, ref settingsInternalTemp);

        if (hidePassword)
        {
          ret = RemoveConnectionStringPassword(szConStr, false);
        }
        else
        {
          ret = szConStr;
        }
      }
      else
      {
        ret = connectionString;
      }
      if (bTrace)
        DB2Trace.PDExit(446824672u, 0, apiCookie);
      return ret;
    }

    /// <summary>
    /// Sets both flags only when the parsed settings do not persist the password. Because the
    /// setter never clears hidePasswordAlways, strings assigned later are hidden as well.
    /// </summary>
    public void HidePassword()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446824900u);
      hidePassword = !_connSettings._bPersist;
      hidePasswordAlways = !_connSettings._bPersist;
      if (bTrace)
        DB2Trace.PDData1(446824900u, 10u, 32u, 0, (object)hidePassword);
      if (bTrace)
        DB2Trace.PDExit(446824900u, 0, apiCookie);
    }

    /// <summary>
    /// Exposes the native handle, which is IntPtr.Zero while no native connection exists.
    /// </summary>
    public IntPtr InternalConnectionHandle
    {
      get { return _dbcWrapper._dbc; }
    }

    /// <summary>
    /// Compares native handles, so two connections that both lack a handle compare as the same.
    /// otherConn must not be null.
    /// </summary>
    internal Boolean IsSameConnection(DB2Connection otherConn)
    {
      return ((IntPtr)(otherConn._dbcWrapper._dbc) == _dbcWrapper._dbc);
    }

    /// <summary>
    /// With a handle, it queries the isolation attribute and returns the name of one of four
    /// levels; any other native value throws. Without a handle, it returns the name of
    /// _current_isolevel, which is "Unspecified" while that field still holds -1.
    /// </summary>
    public string InternalProperty1
    {
      get
      {
        // check the connection is open it could be closed, it won't have a handle
        if (IntPtr.Zero != InternalConnectionHandle)
        {
          IsolationLevel levelRet;
          DB232.SQL_ISOLATION isonum = (DB232.SQL_ISOLATION)(this.GetConnectAttr(DB232.SQL_ATTR.TXN_ISOLATION, DB232.HANDLER.THROW));
          switch (isonum)
          {
            case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
              levelRet = IsolationLevel.ReadUncommitted;
              break;
            case DB232.SQL_ISOLATION.READ_COMMITTED:
              levelRet = IsolationLevel.ReadCommitted;
              break;
            case DB232.SQL_ISOLATION.REPEATABLE_READ:
              levelRet = IsolationLevel.RepeatableRead;
              break;
            case DB232.SQL_ISOLATION.SERIALIZABLE:
              levelRet = IsolationLevel.Serializable;
              break;
            default:
              throw ODC.UnsupportedIsolationLevel(isonum);
          }
          return levelRet.ToString();
        }
        else
          return _current_isolevel.ToString();
      }
    }

    /// <summary>
    /// Created on first use and kept for the life of the object. DisposeClose does not clear it, so
    /// it survives close and reopen.
    /// </summary>
    private DB2MetaDataFactory MetaDataFactory
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446891049u);
        if (_metaData == null)
        {
          if (bTrace)
            apiCookie |= 1ul;
          _metaData = new DB2MetaDataFactory(this);
        }
        if (bTrace)
          DB2Trace.PDExit(446891049u, 0, apiCookie);
        return _metaData;
      }
    }

    /// <summary>
    /// Returns an empty string unless the raw state is exactly Open, a handle exists and _buffer is
    /// allocated, so it is also empty while executing or fetching. The driver reports a byte
    /// length, which is halved into UTF-16 characters; 20 bytes give 10 characters. A failed call
    /// yields an empty string.
    /// </summary>
    public string InternalProperty2
    {
      get
      {
        String strRetVal = String.Empty;
        Int32 nLen = 0;
        if (ConnectionState.Open != state || IntPtr.Zero == _dbcWrapper._dbc || null == _buffer)
          return strRetVal;

        DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                    2556,
                    _buffer.Ptr, _buffer.Length, out nLen);

        if (DB232.RETCODE.SUCCESS == rc ||
          DB232.RETCODE.SUCCESS_WITH_INFO == rc)
          strRetVal = Marshal.PtrToStringUni(_buffer.Ptr, nLen / 2);
        return strRetVal;
      }
    }

    /// <summary>
    /// Empty until GetSchema has created the metadata factory. After that it reports the factory's
    /// schema procedure options.
    /// </summary>
    public string InternalProperty3
    {
      get
      {
        return null != _metaData ? _metaData.SchemaProcOptions : String.Empty;
      }
    }

    /// <summary>
    /// Only stores the _bDebug flag, with trace records around the get and set.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public bool DebugOn
    {
      get
      {
        DB2Trace.ApiEntry(195);
        DB2Trace.ApiRetcode(195, _bDebug);
        return _bDebug;
      }
      set
      {
        DB2Trace.ApiRetcode(196);
        DB2Trace.ApiData(196, 10, value);
        _bDebug = value;
        DB2Trace.ApiRetcode(196);
      }
    }

    /// <summary>
    /// Stored in _connSettings, which Open hands to the pool. The setter accepts 0 through
    /// Int16.MaxValue, which is 32767, and refuses any change while the connection is open.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       DB2Description("DB2Connection_ConnectionTimeout"),
       DefaultValue(0)
    ]
    public int ConnectionTimeout
    {
      get
      {
        DB2Trace.ApiEntry(33);
        DB2Trace.ApiRetcode(33);
        return _connSettings._iConnectionTimeout;
      }
      set
      {
        DB2Trace.ApiEntry(34);

        if (value < 0 || value > Int16.MaxValue)
          throw ODC.InvalidArgument();

        if (IsOpen)
          throw ODC.CantSetPropertyOnOpenConnection();

        _connSettings._iConnectionTimeout = value;
        DB2Trace.ApiRetcode(34);
      }
    }

    /// <summary>
    /// Returns an empty string when closed. Otherwise it asks the driver on every call, without
    /// caching. GetInfo's byte count is halved into UTF-16 characters read from _buffer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DB2Description("DB2Connection_Database")]
    public String Database
    {
      get
      {
        string database = String.Empty;
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446890019u);
        if (IsOpen)
        {
          int length = this.GetInfo(DB232.SQL_INFO.DATABASE_NAME);
          database = Marshal.PtrToStringUni(_buffer.Ptr, length / 2);
        }
        if (bTrace)
          DB2Trace.PDExit(446890019u, 0, apiCookie);
        return database;
      }
    }

    /// <summary>
    /// Tests only the Open bit of State, so it is true while a command is executing or fetching.
    /// </summary>
    public bool IsOpen
    {
      get
      {
        bool answer = ((ConnectionState.Open & this.State) == ConnectionState.Open);
        DB2Trace.ApiEntry(91);
        DB2Trace.ApiRetcode(91, answer);
        return answer;
      }
    }

    /// <summary>
    /// The setter stores the flag and clears canChangeConnUnderCovers even when the value does not
    /// change.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public bool CacheData
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446891220u);
        if (bTrace)
          DB2Trace.PDExit(446891220u, 0, apiCookie);
        return _bCacheData;
      }
      set
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry1(446891221u, 32u, 0, (object)value);
        _bCacheData = value;
        canChangeConnUnderCovers = false;
        if (bTrace)
          DB2Trace.PDExit(446891221u, 0, apiCookie);
      }
    }

    /// <summary>
    /// Goes to the driver while a handle exists. With no handle it reports HalfEven.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public DB2RoundingMode DecimalFloatRoundingMode
    {
      get
      {
        if (InternalConnectionHandle != IntPtr.Zero)
        {
          // Passes HANDLER.THROW, so a failing attribute read throws through HandleError instead
          // of returning -1.
          DB2RoundingMode drm = (DB2RoundingMode)(GetConnectAttr(DB232.SQL_ATTR.DECFLOAT_ROUNDING_MODE, DB232.HANDLER.THROW));
          return drm;
        }
        else
          return DB2RoundingMode.HalfEven;
      }
      set
      {
        // With a handle, only defined enum values are accepted; others throw ArgumentOutOfRange.
        // An exception from the native call goes to HandleUnknownErrors, and a thread abort is
        // also flagged on the wrapper. Without a handle, HalfEven is accepted silently and any
        // other value throws InvalidHandle.
        if (_dbcWrapper._dbc != IntPtr.Zero)
          if (Enum.IsDefined(typeof(DB2RoundingMode), value))
          {
            try
            {
              DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                          2565, (IntPtr)(int)value, -6);
            }
            catch (Exception e)
            {
              if (e is System.Threading.ThreadAbortException && _dbcWrapper != null)
                _dbcWrapper._bThreadAborted = true;
              DB2ConnPool.HandleUnknownErrors("SetConnectAttr:  " + value.ToString(), e, true);
            }
          }
          else
            throw ADP.ArgumentOutOfRange("DecimalFloatRoundingMode");
        else if (DB2RoundingMode.HalfEven != value)
          throw ODC.InvalidHandle();
        // Reached only when nothing above threw. It then stops distributed enlistment from
        // swapping the pooled connection.
        canChangeConnUnderCovers = false;
      }
    }

    /// <summary>
    /// Gets the string containing version of the DB2 server to which the client is connected.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       DB2Description("DB2Connection_ServerVersion"),
       Browsable(false)
    ]
    public String ServerVersion
    {
      // Throws when closed. The version is fetched from the driver once per open, and DisposeClose
      // resets the cache to empty so the next open asks again.
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446890076u);
        if (!IsOpen)
          throw ADP.ClosedConnectionError();
        if (m_szServerVersion == String.Empty)
        {
          int length = this.GetInfo(DB232.SQL_INFO.DBMS_VER);
          m_szServerVersion = Marshal.PtrToStringUni(_buffer.Ptr, length / 2);
        }
        if (bTrace)
          DB2Trace.PDExit1(446890076u, 0, apiCookie,
                          5u, 0, m_szServerVersion);

        return m_szServerVersion;
      }
    }

    /// <summary>
    /// Gets the string containing the type of the DB2 server to which the client is connected.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       DB2Description("DB2Connection_ServerType"),
       Browsable(false)
    ]
    public string ServerType
    {
      // Throws when closed. Open sets the value from the pool's server type string, and
      // DisposeClose resets it to null.
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446890083u);
        if (!IsOpen)
          throw ADP.ClosedConnectionError();
        if (bTrace)
          DB2Trace.PDExit1(446890083u, 0, apiCookie,
              5u, 0, m_szServerType);
        return m_szServerType;
      }
    }

    /// <summary>
    ///  Gets the major version number of the server, extracted from the server version number.
    /// </summary>
    public int ServerMajorVersion
    {
      // Takes fixed character positions from ServerVersion and does not split on separators. For a
      // version such as "09.07.0002", positions 0-1, 3-4, 6-7 and 8-9 give 9, 7, 0 and 2 for the
      // four properties. A shorter string throws ArgumentOutOfRangeException, and non-digits throw
      // FormatException.
      get
      {
        int majorVersion;
        majorVersion = Convert.ToInt32(this.ServerVersion.Substring(0, 2));
        return majorVersion;
      }
    }
    /// <summary>
    ///  Gets the minor version number of the server, extracted from the server version number.
    /// </summary>
    public int ServerMinorVersion
    {
      // Characters 3 and 4 of ServerVersion, parsed as an integer.
      get
      {
        int minorVersion;
        minorVersion = Convert.ToInt32(this.ServerVersion.Substring(3, 2));
        return minorVersion;
      }
    }

    /// <summary>
    ///  Gets the build version number of the server, extracted from the server version number.
    /// </summary>
    public int ServerBuildVersion
    {
      // Characters 6 and 7 of ServerVersion, parsed as an integer.
      get
      {
        int buildVersion;
        buildVersion = Convert.ToInt32(this.ServerVersion.Substring(6, 2));
        return buildVersion;
      }
    }

    /// <summary>
    ///  Gets the revision version number of the server, extracted from the server version number.
    /// </summary>
    public int ServerRevisionVersion
    {
      // Characters 8 and 9 of ServerVersion, parsed as an integer.
      get
      {
        int rvnVersion;
        rvnVersion = Convert.ToInt32(this.ServerVersion.Substring(8, 2));
        return rvnVersion;
      }
    }

    /// <summary>
    /// Gets the string being used as UserID for the current connection
    /// </summary>
    internal string UserId { get { return _UserId; } }

    /// <summary>
    /// Flag value derived from the server type string in Open. It is DB2_UNKNOWN after
    /// DisposeClose.
    /// </summary>
    internal DB2ServerTypes eServerType { get { return m_eServerType; } }

    /// <summary>
    /// The special register that XML schema and DTD lookups use when the caller gives no schema.
    /// Connections to z/OS servers use CURRENT SQLID, and all others use CURRENT SCHEMA.
    /// </summary>
    private string CurrentSchemaSqlString
    {
      get
      {
        if ((m_eServerType & DB2ServerTypes.DB2_390) != DB2ServerTypes.DB2_390)
          return "CURRENT SCHEMA";
        else
          return "CURRENT SQLID";
      }
    }

    /// <summary>
    /// The getter returns the stored string. The setter forwards a changed value through
    /// SetiInfoSet with the matching bit, and clears canChangeConnUnderCovers even when the value
    /// is unchanged. DisposeClose empties this value when any client information bit is set.
    /// </summary>
    [
       DefaultValue(""),
       DB2Description("DB2Connection_ClientUser"),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
       Browsable(true)
    ]
    public string ClientUser
    {
      get
      {
        String strRetVal = String.Empty;
        DB2Trace.ApiEntry(420);
        strRetVal = _ClientUser;
        DB2Trace.ApiRetcode(420);
        return strRetVal;
      }
      set
      {
        try
        {
          DB2Trace.ApiEntry(421);
          if (value != _ClientUser)
          {
            _ClientUser = value;
            SetiInfoSet(DB232.SQL_ATTR.INFO_USERID,
                  _ClientUser,
                  DB2NmpSetiInfoSettings.CLIENTUSER);
          }
          canChangeConnUnderCovers = false;
        }
        finally
        {
          DB2Trace.ApiRetcode(421);
        }
      }
    }

    /// <summary>
    /// Same pattern as ClientUser, using the workstation attribute and the WRKSTNNAME bit.
    /// </summary>
    [
       DefaultValue(""),
       DB2Description("DB2Connection_ClientWorkStation"),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
       Browsable(true)
    ]
    public string ClientWorkStation
    {
      get
      {
        String strRetVal = String.Empty;
        DB2Trace.ApiEntry(422);
        strRetVal = _ClientWorkStation;
        DB2Trace.ApiRetcode(422);

        return strRetVal;
      }
      set
      {
        try
        {
          DB2Trace.ApiEntry(423);
          if (_ClientWorkStation != value)
          {
            _ClientWorkStation = value;
            SetiInfoSet(DB232.SQL_ATTR.INFO_WRKSTNNAME,
                          _ClientWorkStation,
                          DB2NmpSetiInfoSettings.WRKSTNNAME);
          }
          canChangeConnUnderCovers = false;
        }
        finally
        {
          DB2Trace.ApiRetcode(423);
        }
      }
    }

    /// <summary>
    /// Same pattern as ClientUser, using the accounting attribute and the ACCTSTR bit.
    /// </summary>
    [
       DefaultValue(""),
       DB2Description("DB2Connection_ClientAccountingInformation"),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
       Browsable(true)
    ]
    public string ClientAccountingInformation
    {
      get
      {
        String strRetVal = String.Empty;
        DB2Trace.ApiEntry(426);
        strRetVal = _ClientAccountingInformation;
        DB2Trace.ApiRetcode(426);

        return strRetVal;
      }
      set
      {
        try
        {
          DB2Trace.ApiEntry(427);
          if (_ClientAccountingInformation != value)
          {
            _ClientAccountingInformation = value;
            SetiInfoSet(DB232.SQL_ATTR.INFO_ACCTSTR,
                          _ClientAccountingInformation,
                          DB2NmpSetiInfoSettings.ACCTSTR);
          }
          canChangeConnUnderCovers = false;
        }
        finally
        {
          DB2Trace.ApiRetcode(427);
        }
      }
    }

    /// <summary>
    /// Same pattern as ClientUser, using the application name attribute and the APPLNAME bit.
    /// </summary>
    [
       DefaultValue(""),
       DB2Description("DB2Connection_ClientApplicationInformation"),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
       Browsable(true)
    ]
    public string ClientApplicationInformation
    {
      get
      {
        String strRetVal = String.Empty;
        DB2Trace.ApiEntry(424);
        strRetVal = _ClientApplicationInformation;
        DB2Trace.ApiRetcode(424);

        return strRetVal;
      }
      set
      {
        try
        {
          DB2Trace.ApiEntry(425);
          if (_ClientApplicationInformation != value)
          {
            _ClientApplicationInformation = value;
            SetiInfoSet(DB232.SQL_ATTR.INFO_APPLNAME,
                          _ClientApplicationInformation,
                          DB2NmpSetiInfoSettings.APPLNAME);
          }
          canChangeConnUnderCovers = false;
        }
        finally
        {
          DB2Trace.ApiRetcode(425);
        }
      }
    }

    /// <summary>
    /// Returns only Open or Closed, because the Executing and Fetching bits are masked off. For
    /// example, a raw state of Open|Fetching (1|8) reports Open (1).
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       DB2Description("DbConnection_State"),
       Browsable(false)
    ]
    public ConnectionState State
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry(446890021u);
        DB2Trace.ApiData(37, 10, ConnectionState.Open & state);
        if (bTrace)
          DB2Trace.PDExit(446890021u, 0, apiCookie);
        return ConnectionState.Open & state;
      }
    }

    /// <summary>
    /// HandleErrorNoThrow and HandleErrorStatic raise this for SUCCESS_WITH_INFO results, and only
    /// when a handler is attached. OnInfoMessage swallows exceptions thrown by subscribers.
    /// </summary>
    [
       DB2Description("DbConnection_InfoMessage"),
       DB2Category("DataCategory_InfoMessage")
    ]
    public event DB2InfoMessageEventHandler InfoMessage
    {
      add { infoMessageEventHandler += value; }
      remove { infoMessageEventHandler -= value; }
    }

    /// <summary>
    /// False once ConnectionIsAlive has seen the native dead indicator. Open resets it to true.
    /// </summary>
    internal Boolean IsAlive
    {
      get { return !_connectionIsDead; }
    }

    /// <summary>
    /// Stores the flag only, with trace records around the set.
    /// </summary>
    [
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public Boolean UseLocalTransaction
    {
      get { return _bUseLocalTransaction; }
      set
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong apiCookie = 0;
        if (bTrace)
          DB2Trace.PDEntry1(446891142u, 32u, 0, (object)value);
        _bUseLocalTransaction = value;
        if (bTrace)
          DB2Trace.PDExit(446891142u, 0, apiCookie);
      }
    }

    /// <summary>
    /// Raised by Close when an open connection closes, and by Open after a successful open.
    /// ChangeDatabase's internal close raises nothing, but its reopen does.
    /// </summary>
    [
       DB2Description("DbConnection_StateChange"),
       DB2Category("DataCategory_StateChange")
    ]
    public event StateChangeEventHandler StateChange
    {
      add { stateChangeEventHandler += value; }
      remove { stateChangeEventHandler -= value; }
    }

    /// <summary>
    /// True between a successful BeginChain and the next EndChain.
    /// </summary>
    public bool Chaining
    {
      get { return _bChainStarted; }
    }

    /// <summary>
    /// Opens a non-atomic compound block so that the statements that follow are sent as one chain.
    /// Calls while a chain is already open are ignored. Connections to z/OS over XA return without
    /// chaining.
    /// </summary>
    public void BeginChain()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890594u);

      try
      {
        // Chaining is not supported by the XA Prepare/Start flows on zos
        if (((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390) &&
          this._dbcWrapper._pConnPool.IsXAConnection(this._dbcWrapper._pConn))
        {
          // Returning here leaves _bChainStarted false, so the statements that follow run one by
          // one.
          if (bTrace)
            apiCookie |= 512ul;
          return;
        }

        // A connection held by an update batch refuses manual chaining.
        if (_bLockedbyUpdateBatch)
        {
          if (bTrace)
            apiCookie |= 16384ul;
          throw ADP.ConnectionBusyWithUpdateBatch("BeginChain");
        }

        // ignore chain request after the first until End Chain
        if (_bChainStarted)
        {
          if (bTrace)
            apiCookie |= 524288ul;
          return;
        }

        // Uses IsOpen rather than CheckState, so a chain can start while the Executing or Fetching
        // bits are set.
        if (!IsOpen)
          throw ADP.OpenConnectionRequired("BeginChain", this.state);

        if (null == _cmdChain)
          _cmdChain = CreateCommand();

        // The target may already be collected, in which case the chain command runs without a
        // transaction.
        if (null != weakTransaction)
        {
          if (bTrace)
            apiCookie |= 16777216ul;
          _cmdChain.Transaction = (DB2Transaction)(weakTransaction.Target);
        }

        // The flags and counters are set only after this statement succeeds, so a failure leaves
        // no chain marked open.
        _cmdChain.CommandText = "BEGIN COMPOUND NOT ATOMIC STATIC";
        _cmdChain.ExecuteNonQuery();

        _bChainStarted = true;
        _iChainRequestCount = 0;
        _iChainRequestsCompleteCount = 0;
      }
      finally
      {
        if (bTrace)
          DB2Trace.PDExit(446890594u, 0, apiCookie);
      }
    }

    /// <summary>
    /// Counts one request toward the open chain. When the count reaches _iChainRequestMax, it ends
    /// the chain and begins a new one. BeginChain is called whether or not EndChain threw, and only
    /// the first such failure is kept in _chainExceptionRoot.
    /// </summary>
    internal void CheckChain()
    {
      if (!_bChainStarted)
        return;  // no chain started!
      _iChainRequestCount++;
      if (_iChainRequestCount >= _iChainRequestMax)
      {
        try
        {
          EndChain();
        }
        catch (Exception ex)
        {
          if (null == _chainExceptionRoot)
            _chainExceptionRoot = ex;
        }
        BeginChain();
      }
    }

    /// <summary>
    /// Closes the compound block. It records rows affected from the chain command and collects its
    /// SUCCESS_WITH_INFO diagnostics into m_errors. If no chain is open it does nothing, and it
    /// throws while an update batch holds the connection.
    /// </summary>
    public void EndChain()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890595u);

      if (_bLockedbyUpdateBatch)
      {
        if (bTrace)
          apiCookie |= 1ul;
        throw ADP.ConnectionBusyWithUpdateBatch("EndChain");
      }

      if (!_bChainStarted || null == _cmdChain)
      {
        if (bTrace)
          apiCookie |= 512ul;
      }
      else
      {
        if (bTrace)
          apiCookie |= 524288ul;

        // The flags are cleared before END COMPOUND runs, so a failing execute still leaves the
        // connection out of chain mode.
        _bChainStarted = false;
        _iChainRequestCount = 0;

        // Placeholder that the finally block overwrites with the command's row count.
        _iRecordsAffected = -1;

        if (bTrace)
          DB2Trace.PDData1(446890595u, 10u, 11u, 0, (object)_iChainRequestsCompleteCount);

        _cmdChain.CommandText = "END COMPOUND";
        try
        {
          _cmdChain.ExecuteNonQuery();
        }

        finally
        {
          // Runs even when the execute throws, so the row count and diagnostics reflect whatever
          // the command recorded.
          _iRecordsAffected = _cmdChain.m_iRowsAffected;
          if (bTrace)
            DB2Trace.PDData1(446890595u, 50u, 11u, 0, (object)_iRecordsAffected);

          // We need to check the diagnostics if reason is positive 00000+000
          // For example you execute an insert tatement that fills the transaction log and will commit after every 5 statements. the first four statements
          // succeed but the fifth receives warning while committing. If the chain is not finished, you will see the warning.
          // Otherwise, you will not see any errors/ warnings
          m_errors = new DB2ErrorCollection();
          // Any previous m_errors is replaced on each chain end. Only SUCCESS_WITH_INFO records
          // from the statement handle are gathered.
          IntPtr hStmt = _cmdChain.GetStatementHandle();
          m_errors = DB232.GetDiagErrors(hStmt, DB232.SQL_HANDLE.STMT, DB232.RETCODE.SUCCESS_WITH_INFO, m_errors);

        }
      }
      if (bTrace)
        DB2Trace.PDExit(446890595u, 0, apiCookie);
    }

    /// <summary>
    /// Used by batched updates. It opens a chain if none is open, counts one completed row, and
    /// ends the chain when the count equals updateBatchSize. With a size of 3, the third call ends
    /// the chain, and the fourth call opens a new one whose count restarts at 1. An EndChain
    /// failure is stored, replacing any earlier one.
    /// </summary>
    internal void UpdateChain(int updateBatchSize)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry1(446825536u, 11u, 0, (object)updateBatchSize);

      if (!_bChainStarted)
      {
        if (bTrace)
          apiCookie |= 1ul;
        BeginChain();
      }

      _iChainRequestsCompleteCount++;
      if (_iChainRequestsCompleteCount == updateBatchSize)
      {
        try
        {
          if (bTrace)
            apiCookie |= 2ul;
          EndChain();
        }
        catch (Exception ex)
        {
          _chainExceptionRoot = ex;
        }
      }
      if (bTrace)
        DB2Trace.PDExit(446825536u, 0, apiCookie);
    }

    /// <summary>
    /// Uses _default_isolevel, which starts at -1 (Unspecified), so by default no isolation level
    /// is applied.
    /// </summary>
    public DB2Transaction BeginTransaction()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890023u);
      DB2Transaction retVal = BeginTransaction(_default_isolevel);
      if (bTrace)
        DB2Trace.PDExit(446890023u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Explicit IDbConnection form that returns the same DB2Transaction.
    /// </summary>
    IDbTransaction IDbConnection.BeginTransaction()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890024u);
      IDbTransaction retVal = this.BeginTransaction();
      if (bTrace)
        DB2Trace.PDExit(446890024u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Casts the object built by BeginTransactionObject.
    /// </summary>
    public DB2Transaction BeginTransaction(IsolationLevel isolevel)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry1(446890025u, 5u, 0, (object)isolevel);
      DB2Transaction retVal = (DB2Transaction)this.BeginTransactionObject(isolevel);
      if (bTrace)
        DB2Trace.PDExit(446890025u, 0, apiCookie);
      return retVal;
    }
    /// <summary>
    /// Explicit IDbConnection form with an isolation level.
    /// </summary>
    IDbTransaction IDbConnection.BeginTransaction(IsolationLevel isolevel)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry1(446890026u, 5u, 0, (object)isolevel);
      IDbTransaction retVal = this.BeginTransaction(isolevel);
      if (bTrace)
        DB2Trace.PDExit(446890026u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// The order matters. It checks the state, rolls back a collected transaction, refuses a live
    /// one, applies the isolation level, and only then begins the new transaction and tracks it
    /// weakly.
    /// </summary>
    internal Object BeginTransactionObject(IsolationLevel isolevel)
    {
      DB2Trace.FncEntry(93);

      // Requires the raw state to be exactly Open, so this throws while a reader is fetching or a
      // command is executing.
      CheckState("BeginTransaction");

      // There is a transaction but it has disappeared due
      // to being rolled back
      if (null != weakTransaction && !(weakTransaction.IsAlive))
        RollbackDeadTransaction();

      // A transaction object that is still reachable blocks a second one.
      if (null != weakTransaction && weakTransaction.IsAlive)
        throw ADP.ParallelTransactionsNotSupported(this);

      // The level is set before the transaction begins, so it applies to it. A failure throws
      // before any transaction object exists.
      if ((int)IsolationLevel.Unspecified != (int)isolevel)
        SetIsolationLevel(isolevel);

      DB2Transaction newTrans = new DB2Transaction(this);
      newTrans.BeginTransaction();
      // Marks the wrapper as in a transaction. EnlistDistributedTransaction2 refuses to enlist
      // while this is set.
      _dbcWrapper._isInTransaction = true;
      weakTransaction = new WeakReference(newTrans);
      DB2Trace.FncRetcode(93, 0);
      return newTrans;

    }

    /// <summary>
    /// Switches databases by closing the native connection and reopening with the database name
    /// substituted in the stored text. If the reopen fails, it restores the old text, reopens and
    /// rethrows the first failure.
    /// </summary>
    public void ChangeDatabase(string value)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry1(446890027u, 5u, 0, value);
      if (!IsOpen)
      {
        throw ADP.OpenConnectionRequired("ChangeDatabase", this.state);
      }

      if (value == null || value.Trim().Length == 0)
        throw ADP.EmptyDatabaseName();
      DB2Permission.Demand();

      // There is a transaction but it has disappeared due
      // to being rolled back
      if (null != weakTransaction && !(weakTransaction.IsAlive))
        RollbackDeadTransaction();

      // Database name taken from the parsed settings, which is the text the Replace below searches
      // for.
      string originalDB = _connSettings.database_ori;

      // Uses DisposeClose instead of Close, so no StateChange event fires for the close, while
      // Open raises one for the reopen.
      DisposeClose();

      string oldConnectionString = this.connectionString;
      // String.Replace is case-sensitive and substitutes every occurrence of the old name in the
      // stored text.
      this.connectionString = this.connectionString.Replace(originalDB, value);
      DB2Trace.FncData(43, 20, RemoveConnectionStringPassword(this.connectionString, false));

      //------------------------------------------------------------
      // Open a new connection with the new database
      //------------------------------------------------------------

      try
      {
        this.Open();
      }
      catch (Exception ex)
      {
        // If this reopen also throws, its exception propagates instead of the original one.
        this.connectionString = oldConnectionString;
        this.Open();
        throw (ex);
      }
      if (bTrace)
        DB2Trace.PDExit(446890027u, 0, apiCookie);
    }

    /// <summary>
    /// Compares the raw state, so any Executing or Fetching bit makes the check fail.
    /// </summary>
    internal void CheckState(string method)
    {
      if (ConnectionState.Open != state)
      {
        throw ADP.OpenConnectionRequired(method, this.state);
      }
    }

    /// <summary>
    /// Builds a new closed connection and copies fields directly, without going through the setter.
    /// Only the timeout is copied from the parsed settings. If the source holds encrypted text, the
    /// clone receives it with _bEncrypted set, so its getter decrypts.
    /// </summary>
    object ICloneable.Clone()
    {
      DB2Trace.ApiEntry(94);
      DB2Connection clone = new DB2Connection();
      clone.connectionString = connectionString;
      clone._connSettings._iConnectionTimeout = _connSettings._iConnectionTimeout;
      clone.supportedSQLTypes = supportedSQLTypes;
      clone.testedSQLTypes = testedSQLTypes;
      clone.hidePassword = hidePassword;
      clone.hidePasswordAlways = hidePasswordAlways;
      clone._connectionIsDead = _connectionIsDead;
      clone._bEncrypted = this._bEncrypted;
      DB2Trace.ApiRetcode(94, 0);
      return clone;
    }

    /// <summary>
    /// Holds the latch for the whole close. It does nothing when already closed. The StateChange
    /// event is raised inside the latch, and a handler exception still releases the latch through
    /// finally.
    /// </summary>
    public void Close()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890029u);
      // Prevent modifying _mutex while it is waiting
      GetLatch("DB2Connection.Close");
      try
      {
        if (state != ConnectionState.Closed)
        {
          DisposeClose();
          OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }
      }
      finally
      {
        ReleaseLatch("DB2Connection.Close");
      }
      if (bTrace)
        DB2Trace.PDExit(446890029u, 0, apiCookie);
    }

    /// <summary>
    /// Stores a weak reference in the first null or dead slot. The first call creates 10 slots.
    /// When all are live, the array grows by 10, so an eleventh live command lands at index 10 of a
    /// 20-slot array. Filling the lowest free index keeps the non-null slots contiguous.
    /// </summary>
    internal void AddCommand(DB2Command value)
    {
      if (weakCommandCache == null)
      {
        weakCommandCache = new WeakReference[10];
        weakCommandCache[0] = new WeakReference(value);
      }
      else
      {
        int count = weakCommandCache.Length;
        for (int i = 0; i < count; ++i)
        {
          WeakReference weakCmd = weakCommandCache[i];
          if (null == weakCmd)
          {
            weakCommandCache[i] = new WeakReference(value);
            return;
          }
          else
          {
            if (!weakCmd.IsAlive)
            {
              // A dead slot keeps its WeakReference and gets a new target, so no new slot object
              // is created.
              weakCmd.Target = value;
              return;
            }
          }
        }
        WeakReference[] weakCommandCacheNew = new WeakReference[count + 10];
        for (int i = 0; i < count; ++i)
          weakCommandCacheNew[i] = weakCommandCache[i];
        weakCommandCacheNew[count] = new WeakReference(value);
        weakCommandCache = weakCommandCacheNew;
      }
    }

    /// <summary>
    /// Clears the matching slot's target and keeps the slot object, so the contiguous prefix stays
    /// intact and AddCommand later reuses it as a dead slot. The search ends at the first null
    /// slot.
    /// </summary>
    internal void RemoveCommand(DB2Command value)
    {
      if (null != weakCommandCache)
      {
        int count = weakCommandCache.Length;
        for (int i = 0; i < count; ++i)
        {
          WeakReference weakCommand = weakCommandCache[i];
          if (null != weakCommand)
          {
            if (Object.ReferenceEquals(value, (DB2Command)weakCommand.Target))
            {
              weakCommand.Target = null;
              break;
            }
          }
          else
          {
            break;
          }
        }
      }
    }

    /// <summary>
    /// The wrapper rolls back the native transaction of a collected DB2Transaction, and the weak
    /// reference is then dropped.
    /// </summary>
    private void RollbackDeadTransaction()
    {
      _dbcWrapper.RollbackDeadTransaction();
      weakTransaction = null;
    }

    /// <summary>
    /// Asks each live command to recover from the connection, stopping at the first one that
    /// reports failure. Only if all succeed are the Executing and Fetching bits cleared. For
    /// example, Open|Fetching (9) &amp; Open (1) gives Open. With no commands registered, the state
    /// stays unchanged.
    /// </summary>
    private void CommandRecover()
    {
      if (null != weakCommandCache)
      {
        bool goodState = true;
        int count = weakCommandCache.Length;
        for (int i = 0; i < count; ++i)
        {
          WeakReference weakCommand = weakCommandCache[i];
          if (null != weakCommand)
          {
            object obj = weakCommand.Target;
            if (null != obj)
            {
              DB2Command cmd = (DB2Command)obj;
              if (weakCommand.IsAlive)
              {
                goodState = cmd.RecoverFromConnection();
                if (!goodState)
                {
                  break;
                }
              }
            }
          }
          else
          {
            break;
          }
        }
        if (goodState)
          state &= ConnectionState.Open;
      }
    }

    /// <summary>
    /// Returns false when the connection is already known dead, is closed or has no handle.
    /// Otherwise it reads an integer attribute into _buffer, and a value of 1 marks the connection
    /// dead and errored.
    /// </summary>
    private Boolean ConnectionIsAlive()
    {
      DB232.RETCODE rc;
      int returnLength = 0;
      int iValue;
      Boolean bRetVal = false;

      DB2Trace.ApiEntry(109);
      if (!_connectionIsDead && state != ConnectionState.Closed && IntPtr.Zero != _dbcWrapper._dbc)
      {
        bRetVal = true;
        rc = (DB232.RETCODE)(UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
              1209, _buffer.Ptr,
              _buffer.Length, out returnLength));
        // If the query itself fails, the result stays true.
        if (DB232.RETCODE.SUCCESS == rc || rc == DB232.RETCODE.SUCCESS_WITH_INFO)
        {
          iValue = Marshal.ReadInt32(_buffer.Ptr);
          if (1 == iValue)
          {
            _bError = true;
            _connectionIsDead = true;
            bRetVal = false;
          }
        }
      }
      DB2Trace.ApiRetcode(109, bRetVal);
      return bRetVal;
    }

    /// <summary>
    /// Builds an empty-text command bound to this connection.
    /// </summary>
    public DB2Command CreateCommand()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890030u);
      DB2Command command = new DB2Command(string.Empty, this);
      if (bTrace)
        DB2Trace.PDExit(446890030u, 0, apiCookie);
      return command;
    }

    /// <summary>
    /// Explicit IDbConnection form of CreateCommand.
    /// </summary>
    IDbCommand IDbConnection.CreateCommand()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;

      if (bTrace)
        DB2Trace.PDEntry(446890031u);
      IDbCommand command = this.CreateCommand();
      if (bTrace)
        DB2Trace.PDExit(446890031u, 0, apiCookie);
      return command;
    }

    /// <summary>
    /// When disposing, closes the connection, drops the text and frees both native buffers, then
    /// disposes the base component.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (DB2Trace.IsTraceOn())
      {
        DB2Trace.ApiEntry(48);
        DB2Trace.ApiData(48, 10, disposing);
      }

      if (disposing)
      {
        // release mananged objects
        try
        {
          // Exceptions from closing and freeing are swallowed so base.Dispose and SuppressFinalize
          // still run.
          Close();
          connectionString = null;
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
      DB2Trace.ApiRetcode(48, 0);
    }

    /// <summary>
    /// Teardown order: end the chain while the handle is valid, dispose or roll back the
    /// transaction, close the live commands and the XML schema command, then restore
    /// _default_isolevel. The restore happens only when the default is a real level and the
    /// connection is alive. After that it hands client information bits to the pooled wrapper,
    /// returns the handle, frees the buffers, resets server info and marks the state Closed. Error
    /// handling comes last.
    /// </summary>
    internal void DisposeClose()
    {
      DB2Trace.FncEntry(89);

      // Must run before the handle is released, because END COMPOUND executes on it.
      if (_bChainStarted)
        EndChain();

      // A reachable transaction is disposed; a collected one is rolled back natively.
      if (null != weakTransaction)
      {
        IDisposable transaction = (IDisposable)(weakTransaction.Target);
        if (null != transaction && weakTransaction.IsAlive)
          transaction.Dispose();
        else
          if (!(weakTransaction.IsAlive))
            RollbackDeadTransaction();
      }

      // reset all of the weak reference Command objects to closed too
      if (null != weakCommandCache)
      {
        int count = weakCommandCache.Length;
        for (int i = 0; i < count; ++i)
        {
          WeakReference weakCommand = weakCommandCache[i];
          if (null != weakCommand)
          {
            DB2Command cmd = (DB2Command)(weakCommand.Target);
            if (null != cmd && weakCommand.IsAlive)
            {
              // On a dead connection, commands are marked as cancelling before they are closed.
              if (!IsAlive)
                cmd.Canceling = true;
              cmd.CloseFromConnection();
            }
          }
          else
          {
            break;
          }
        }
      }
      // If the _xmlSchemaCommand is still referenced, the resource will not be released until
      // finalizer clean it when program exits. Close the command referenced by _xmlSchemaCommand to release it
      if (_xmlSchemaCommand != null)
      {
        // The same dead-connection marking applies to the XML schema command.
        if (!IsAlive)
          _xmlSchemaCommand.Canceling = true;
        _xmlSchemaCommand.CloseFromConnection();
      }

      //Restore isolation level
      if (_current_isolevel != _default_isolevel && IsAlive)
        SetIsolationLevel(_default_isolevel);

      // When any client information bit was set, the cached strings are emptied and the bitmask is
      // copied to the pooled wrapper.
      if (this._SetiInfoStruct.bitMask != 0)
      {
        _ClientUser = String.Empty;
        _ClientWorkStation = String.Empty;
        _ClientAccountingInformation = String.Empty;
        _ClientApplicationInformation = String.Empty;

        if (this._dbcWrapper._pConn != null)
          ((DB2ConnPool.DB2ConnWrapper)(this._dbcWrapper._pConn))._SetiInfoBitMask = this._SetiInfoStruct.bitMask;
      }

      // Returns the handle to the pool, passing _bError along. The return code is checked only
      // after local cleanup.
      DB232.RETCODE rc = this._dbcWrapper.CloseAndRelease(_bError);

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

      // Server details are cleared so the next Open reads them again.
      m_szServerType = null;
      m_eServerType = DB2ServerTypes.DB2_UNKNOWN;
      m_szServerVersion = String.Empty;
      // Closed is set before HandleError, so an exception still leaves the object closed. A Close
      // reached from inside error handling then finds nothing to do.
      state = ConnectionState.Closed;

      if (rc != DB232.RETCODE.SUCCESS)
        HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
      DB2Trace.FncRetcode(89, (int)rc);
    }

    /// <summary>
    /// Reads an integer connection attribute through _buffer. A native exception goes to
    /// HandleUnknownErrors and counts as ERROR. With no handle, the result is INVALID_HANDLE. Any
    /// code other than SUCCESS returns -1, and with HANDLER.THROW it first goes to HandleError,
    /// which throws for errors.
    /// </summary>
    internal int GetConnectAttr(DB232.SQL_ATTR attribute, DB232.HANDLER handler)
    {
      DB232.RETCODE rc;
      int returnLength = 0;

      if (_dbcWrapper._dbc != IntPtr.Zero)
      {
        try
        {
          rc = (DB232.RETCODE)(UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
              (int)attribute, _buffer.Ptr,
              _buffer.Length, out returnLength));
        }
        catch (Exception e)
        {
          // A thread abort is also recorded on the wrapper.
          if (e is System.Threading.ThreadAbortException && _dbcWrapper != null)
            _dbcWrapper._bThreadAborted = true;
          DB2ConnPool.HandleUnknownErrors("GetConnectAttr:  " + attribute.ToString(), e, true);
          rc = DB232.RETCODE.ERROR;
        }
      }
      else
        rc = DB232.RETCODE.INVALID_HANDLE;

      if (rc != DB232.RETCODE.SUCCESS)
      {
        if (handler == DB232.HANDLER.THROW)
          HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
        return -1;
      }

      // The first four bytes of _buffer hold the attribute's value.
      return Marshal.ReadInt32(_buffer.Ptr);
    }

    /// <summary>
    /// Fills _buffer with an info value and returns the byte length the driver wrote, which callers
    /// halve for UTF-16 text. Non-success codes go to HandleError, so SUCCESS_WITH_INFO still
    /// returns its length. A missing handle throws.
    /// </summary>
    internal int GetInfo(DB232.SQL_INFO info)
    {
      DB2Trace.FncEntry(391);
      DB232.RETCODE rc;
      Int16 returnLength = 0;

      if (IntPtr.Zero != _dbcWrapper._dbc)
      {
        DB2Trace.FncData(391, 10, _dbcWrapper._dbc);
        rc = (DB232.RETCODE)(UnsafeNativeMethods.DB232.SQLGetInfoW(_dbcWrapper._dbc,
              (Int16)info,
              _buffer.Ptr,
              (Int16)_buffer.Length, out returnLength));
        DB2Trace.FncData(391, 100, rc);
      }
      else
      {
        rc = DB232.RETCODE.INVALID_HANDLE;
      }

      if (rc != DB232.RETCODE.SUCCESS)
        HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);

      DB2Trace.FncRetcode(391, (int)returnLength);
      return returnLength;
    }

    /// <summary>
    /// Same as the four-argument form, with markForCleanup set to true.
    /// </summary>
    internal Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode)
    {
      try
      {
        DB2Trace.FncEntry(150);
        return HandleErrorNoThrow(hHandle, hType, retcode, true);
      }
      finally
      {
        DB2Trace.FncRetcode(150, 0);
      }
    }

    /// <summary>
    /// Turns a return code into an exception without throwing it. SUCCESS gives null.
    /// SUCCESS_WITH_INFO raises InfoMessage when there are subscribers and gives null.
    /// INVALID_HANDLE gives an exception with no diagnostics. Every other code reads the
    /// diagnostics, builds a DB2Exception, and closes the connection when it is found dead.
    /// </summary>
    internal Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode, Boolean markForCleanup)
    {
      try
      {
        DB2Trace.FncEntry(150);
        switch (retcode)
        {
          case DB232.RETCODE.SUCCESS:
            break;
          case DB232.RETCODE.SUCCESS_WITH_INFO:
            if (null != infoMessageEventHandler)
            {
              DB2ErrorCollection ecoll = DB232.GetDiagErrors(hHandle, hType, retcode);
              this.OnInfoMessage(new DB2InfoMessageEventArgs(ecoll));
            }
            break;
          case DB232.RETCODE.INVALID_HANDLE:
            return ODC.InvalidHandle();
          default:
            DB2ErrorCollection errors = DB232.GetDiagErrors(hHandle, hType, retcode);

            Exception exception;
            int nativeError = 0;
            string errorMessage = null;
            System.Collections.IEnumerator er = errors.GetEnumerator();
            // Each record overwrites the previous values, so the checks below use the last
            // diagnostic record.
            while (er.MoveNext())
            {
              DB2Error err = (DB2Error)er.Current;
              errorMessage = err.Message;
              nativeError = err.NativeError;
            }

            //-1224 SQL1224N  The database manager is not able to accept new requests,
            //or you have issued a request to a database that is no longer available.
            //-1226 CLI0157E	Connection is dead
            if (-1224 == nativeError || -1226 == nativeError)
              _bError = true;

            // Check if it is the "51030" error code for versions that don't support it (< 8.1.4)
            if (-998 == nativeError && errorMessage != null && (errorMessage.IndexOf("\"15\"") != -1))
            {
              // This condition both marks the connection errored and selects the
              // not-in-transaction exception type.
              _bError = true;
              exception = new DB2NotInTransactionException(errors, retcode);
            }
            else
              exception = new DB2Exception(errors, retcode);

            // Cleanup runs only when the connection is dead and no cleanup is already under way.
            if (!ConnectionIsAlive() && !_bCleaningUpOnError)
            {
              if (markForCleanup)
                _bError = true;
              // Set before Close, so an error raised while closing does not start another close.
              _bCleaningUpOnError = true;
              Close();
            }
            return exception;
        }
        return null;
      }
      finally
      {
        DB2Trace.FncRetcode(150, 0);
      }
    }

    /// <summary>
    /// Static form for callers that may have no connection. The steps match HandleErrorNoThrow, but
    /// there is no check for the -1224 and -1226 codes, and _bError is always set before the close.
    /// </summary>
    internal static Exception HandleErrorStatic(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode, DB2Connection pConn)
    {
      try
      {
        DB2Trace.FncEntry(250);
        switch (retcode)
        {
          case DB232.RETCODE.SUCCESS:
            break;
          case DB232.RETCODE.SUCCESS_WITH_INFO:
            if ((null != pConn) && (null != pConn.infoMessageEventHandler))
            {
              DB2ErrorCollection ecoll = DB232.GetDiagErrors(hHandle, hType, retcode);
              pConn.OnInfoMessage(new DB2InfoMessageEventArgs(ecoll));
            }
            break;
          case DB232.RETCODE.INVALID_HANDLE:
            return ODC.InvalidHandle();
          default:
            DB2ErrorCollection errors = DB232.GetDiagErrors(hHandle, hType, retcode);
            Exception exception;
            int nativeError = 0;
            string errorMessage = null;

            System.Collections.IEnumerator er = errors.GetEnumerator();

            while (er.MoveNext())
            {
              DB2Error err = (DB2Error)er.Current;
              errorMessage = err.Message;
              nativeError = err.NativeError;
            }

            // Check if it is the "51030" error code for versions that don't support it (< 8.1.4)
            if (-998 == nativeError && errorMessage != null && (errorMessage.IndexOf("\"15\"") != -1))
            {
              if (null != pConn)
                pConn._bError = true;
              exception = new DB2NotInTransactionException(errors, retcode);
            }
            else
              exception = new DB2Exception(errors, retcode);

            if ((null != pConn) && !pConn.ConnectionIsAlive() && !pConn._bCleaningUpOnError)
            {
              pConn._bError = true;
              pConn._bCleaningUpOnError = true;
              pConn.Close();
            }
            return exception;
        }
        return null;
      }
      finally
      {
        DB2Trace.FncRetcode(250, 0);
      }
    }

    /// <summary>
    /// Throws whatever HandleErrorNoThrow returns. For SUCCESS and SUCCESS_WITH_INFO it returns
    /// normally.
    /// </summary>
    internal void HandleError(IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode)
    {
      DB2Trace.FncEntry(151);
      Exception exception = this.HandleErrorNoThrow(hHandle, hType, retcode);

      if (null != exception)
      {
        DB2Trace.FncRetcode(151, 1);
        throw exception;
      }

      DB2Trace.FncRetcode(151, 0);
    }

    /// <summary>
    /// Passes through to the native wrapper.
    /// </summary>
    internal bool InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
    {
      return _dbcWrapper.InsertStmtListLink(pNewItem, ref pListLock);
    }

    /// <summary>
    /// Exceptions from subscribers are traced and swallowed, so a handler cannot break the
    /// operation that raised the message.
    /// </summary>
    internal void OnInfoMessage(DB2InfoMessageEventArgs args)
    {
      if (null != infoMessageEventHandler)
      {
        try
        {
          infoMessageEventHandler(this, args);
        }
        catch (Exception e)
        {
          ADP.TraceException(e);
        }
      }
    }

    /// <summary>
    /// Handler exceptions propagate to the caller of Open or Close.
    /// </summary>
    private void OnStateChange(StateChangeEventArgs scevent)
    {
      if (null != stateChangeEventHandler)
      {
        stateChangeEventHandler(this, scevent);
      }
    }

    /// <summary>
    /// Validates the state and text, demands permission, gets a handle from the shared pool, and
    /// derives the server type. It raises StateChange only after the connection is open.
    /// </summary>
    public void Open()
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890028u);

      // A connection whose Open bit is set, executing or not, cannot be opened again.
      if (State != ConnectionState.Closed)
        throw ADP.ConnectionAlreadyOpen(State);

      if (ADP.IsEmpty(this.connectionString))
        throw ADP.NoConnectionString();

      // The length is checked again because Clone, SetConnectionString and ChangeDatabase can set
      // the field without going through the setter.
      if (this.connectionString.Length > 1024)
        throw ODC.ConnectionStringTooLong();

      DB2Permission.Demand();


      // Allocated once and reused across reopens until DisposeClose frees it.
      if (null == _buffer)
        _buffer = new CNativeBuffer(1024);

      // Take a reference to the global connection pool 
      if (null == _dbcWrapper._pConnPool)
      {
        // The wrapper takes its pool reference once, and GetDB2ConnPool is called only then.
        _dbcWrapper._pConnPool = g_ConnPool;
        g_ConnPool.GetDB2ConnPool();
      }

      if (!(IsOpen))
      {
        // A reopen starts out treating the connection as alive.
        _connectionIsDead = false;

        // The password is encrypted only once. _bEncrypted tells the getter to decrypt, and this
        // check skips encryption on later opens.
        if (!_bEncrypted && _connSettings._bConnStrPwdEncrypt)
        {
          connectionString = DB2ConnPool.EncryptConnectionStringPassword(connectionString);
          _bEncrypted = true;
        }

        // The pool returns the native handle and fills both _connSettings and the wrapper's pooled
        // connection through ref.
        _dbcWrapper._dbc = _dbcWrapper._pConnPool.Open(this, connectionString, ref _connSettings, ref _dbcWrapper._pConn);
        _dbcWrapper._isOpen = true;

        // After the open, the getter hides the password unless the settings persist it.
        if (!_connSettings._bPersist)
          hidePassword = true;

        _iServerCP = _connSettings._iServerCP;

        _dbcWrapper._bThreadAborted = _bThreadAborted;

        // The state becomes Open before the list-lock and server-type steps run.
        state = ConnectionState.Open;

        if (IntPtr.Zero != _dbcWrapper._pListLock)
        {
          DB2Trace.FncData(44, 88, _dbcWrapper._pListLock);

          IntPtr spinLock = _dbcWrapper._pListLock;
          // This takes a spin flag at offset 8 of the native list-lock block. The compare-exchange
          // only sets it when it is zero, so the loop waits until the flag is held before the write
          // at offset 16 and the release in finally. The trace call only records that the flag was acquired.
          while (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(spinLock, 8), (IntPtr)1, IntPtr.Zero) != IntPtr.Zero)
            Thread.Sleep(0);
          DB2Trace.FncData(44, 89);

          try
          {
            Marshal.WriteIntPtr(_dbcWrapper._pListLock, 16, (IntPtr)0);
          }
          finally
          {
            Marshal.WriteIntPtr(spinLock, 8, IntPtr.Zero);
          }
        }

        // Maps the pool's server type string. "DB2" becomes DB2_390, "AS" becomes DB2_400,
        // "SQLDS/VM" becomes DB2_VM and "SQLDS/VSE" becomes DB2_VSE. Any other string, such as
        // null, becomes DB2_UW.
        DB2ConnPool.DB2ConnWrapper pConn = (DB2ConnPool.DB2ConnWrapper)(_dbcWrapper._pConn);
        m_szServerType = pConn._pPool._szServerType;
        if (m_szServerType == "DB2")
          m_eServerType = DB2ServerTypes.DB2_390;
        else
          if (m_szServerType == "AS")
            m_eServerType = DB2ServerTypes.DB2_400;
          else
            if (m_szServerType == "SQLDS/VM")
              m_eServerType = DB2ServerTypes.DB2_VM;
            else
              if (m_szServerType == "SQLDS/VSE")
                m_eServerType = DB2ServerTypes.DB2_VSE;
              else
                m_eServerType = DB2ServerTypes.DB2_UW;

        //----------------------------------------------------------------
        // Roll back on disconnect to release locks when connecting to
        // VM or VSE because the default is NOT ATOMIC allows flows to
        // exit the SQLDB2 command without comiting or rolling back the
        // transaction, which could result in a lock held indefinitely.
        //----------------------------------------------------------------
        if ((m_eServerType & DB2ServerTypes.DB2_VM_VSE) == DB2ServerTypes.DB2_VM_VSE)
        {
          DB2ConnPool.DB2ConnWrapper ivVMVSEPConn = (DB2ConnPool.DB2ConnWrapper)(_dbcWrapper._pConn);
          ivVMVSEPConn._bRollbackOnDisconnect = true;
        }

        // Runs with the new handle and the text as stored, which may be in encrypted form.
        DB2ConnPool.HandleDebuggerSupportAfterOpen(_dbcWrapper._dbc, connectionString);

      }
      // The event argument reports a change from Closed to Open.
      if (null != this.stateChangeEventHandler)
        OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
      if (bTrace)
        DB2Trace.PDExit(446890028u, 0, apiCookie);
    }

    /// <summary>
    /// Opens with a fixed text and marks the connection as a null connect. AddRsRef and DelRsRef
    /// then forward data readers to the given context.
    /// </summary>
    internal void OpenNull(DB2Context.DB2ContextInternal context)
    {
      DB2Trace.FncEntry(229);
      _bNullConnect = true;
      contextInternal = context;
      this.connectionString = "DATABASE=NULLCONNECT;UID=STP;POOLING=FALSE"; // XA tracking doesn't apply to NullConnect
      this.Open();
      DB2Trace.FncRetcode(229, 0);
    }

    /// <summary>
    /// Public entry that forwards the COM transaction to EnlistDistributedTransaction2.
    /// </summary>
    public void EnlistDistributedTransaction(ITransaction iTxn)
    {
      EnlistDistributedTransaction2(iTxn);
    }

    /// <summary>
    /// Enlists the open connection in a distributed transaction. It refuses a second enlistment, a
    /// local transaction or a connection that is not XA. Where allowed, it reuses a pooled
    /// connection already in the same transaction. Otherwise it hands the transaction's IUnknown to
    /// the driver and records the transaction id on the wrapper.
    /// </summary>
    private void EnlistDistributedTransaction2(object iTxn)
    {
      DB232.RETCODE rc;
      DB2ConnPool.DB2ConnWrapper pConn = null;
      DB2ConnPool.DB2ConnPoolWrapper pPool = null;
      Guid xID = Guid.Empty;
      object vTxn = iTxn;

      DB2Trace.FncEntry(387);

      if (_bIsEnlistedInDTC)
        throw ADP.Reenlist();

      CheckState("EnlistDistributedTransaction");


      // Both cases throw a DB2Exception with state 58005 and native code -998.
      if (this._dbcWrapper._isInTransaction ||
          !(this._dbcWrapper._pConnPool.IsXAConnection(this._dbcWrapper._pConn)))
      {
        int nativeError = -998; // From 8.2.
        string strErrorText = "58005";

        DB2ErrorCollection ecoll = new DB2ErrorCollection();

        ecoll.Add(new DB2Error(Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction"), strErrorText, nativeError));
        throw new DB2Exception(ecoll, DB232.RETCODE.ERROR);
      }

      // The id comes from the COM+ context when the argument is an ITransaction; otherwise it
      // stays Guid.Empty.
      if (iTxn is ITransaction)
        xID = System.EnterpriseServices.ContextUtil.TransactionId;

      if (null == weakCommandCache && canChangeConnUnderCovers)
      {
        // Reuse is tried only when no command has been created on this connection and no
        // per-connection setting has cleared canChangeConnUnderCovers.
        pPool = ((DB2ConnPool.DB2ConnWrapper)(this._dbcWrapper._pConn))._pPool;
        pPool.LockPool();
        try
        {
          pPool.FindConnWrapperWithSameXID(xID, ref pConn);
        }
        catch (Exception ex)
        {
          throw ex;
        }
        finally
        {
          pPool.UnlockPool();
        }

        if (null != pConn)
        {
          // The current pooled connection goes back to the pool, and the found one is marked in
          // use and takes over the wrapper and the native handle. The native enlist below is
          // skipped.
          this._dbcWrapper._pConnPool.Close(_dbcWrapper._pConn, _bError);
          pPool.LockPool();
          try
          {
            pPool.UpdatePool(pConn);
          }
          catch (Exception ex)
          {
            throw ex;
          }
          finally
          {
            pPool.UnlockPool();
          }
          pConn._bInuse = true;
          this._dbcWrapper._pConn = pConn;
          this._dbcWrapper._dbc = pConn._hDbc;
          goto End;
        }
      }

      IntPtr pUnknown = IntPtr.Zero;
      try
      {
        // The IUnknown reference taken here is released in finally on every path.
        pUnknown = Marshal.GetIUnknownForObject(vTxn);
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(this._dbcWrapper._dbc,
                  1207,
                  pUnknown, 0);

        if (rc != DB232.RETCODE.SUCCESS)
        {
          HandleError(this._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
        }

        // Set only after the driver accepted the transaction; a failure throws from HandleError
        // first.
        _bIsEnlistedInDTC = true;
        ((DB2ConnPool.DB2ConnWrapper)(this._dbcWrapper._pConn))._xID = xID;
      }
      catch (Exception ex)
      {
        throw ADP.TraceException(ex);
      }
      finally
      {
        if (pUnknown != IntPtr.Zero)
        {
          Marshal.Release(pUnknown);
        }
      }

    End:
      DB2Trace.FncRetcode(387, 0);
    }

    /// <summary>
    /// Returns true only for a null connect, in which case the reader is registered with the
    /// context.
    /// </summary>
    internal Boolean AddRsRef(DB2DataReader dr)
    {
      DB2Trace.FncEntry(253);
      if (_bNullConnect)
        contextInternal.AddResult(dr);
      DB2Trace.FncRetcode(253);
      return _bNullConnect;
    }

    /// <summary>
    /// Unregisters the reader from the context only for a null connect.
    /// </summary>
    internal void DelRsRef(DB2DataReader dr)
    {
      DB2Trace.FncEntry(254);
      if (_bNullConnect)
        contextInternal.DelResult(dr);
      DB2Trace.FncRetcode(254);
    }

    /// <summary>
    /// Frees the shared pool's connections. It uses g_ConnPool as it stands, which must not be null
    /// here.
    /// </summary>
    public static void ReleaseObjectPool()
    {
      DB2Trace.ApiEntry(90);
      g_ConnPool.FreeDB2ConnPool();
      DB2Trace.ApiRetcode(90, 0);
    }

    /// <summary>
    /// Drops the shared pool reference. The next constructor call creates a new pool.
    /// </summary>
    internal static void ResetConnPoolRef()
    {
      DB2Trace.ApiEntry(419);
      g_ConnPool = null;
      DB2Trace.ApiRetcode(419);
    }

    /// <summary>
    /// Checks the command's transaction against the connection's, then sets the Executing bit. A
    /// collected connection transaction is rolled back first. A null transaction while one is
    /// tracked throws. A transaction whose connection field is set but does not match throws. A
    /// transaction with no connection is treated as none and returned as null. A matching
    /// transaction is returned unchanged.
    /// </summary>
    internal DB2Transaction SetStateExecuting(string method, DB2Transaction transaction)
    {
      if (null != weakTransaction)
      {
        DB2Transaction connectionTransaction = (DB2Transaction)weakTransaction.Target;
        if (transaction != connectionTransaction)
        {
          if (null == connectionTransaction)
          {
            this.RollbackDeadTransaction();
          }

          if (null == transaction)
          {
            throw ADP.TransactionRequired();
          }

          if (null != transaction.connection)
          {
            throw ADP.TransactionConnectionMismatch();
          }
          transaction = null;
        }
      }
      else if (null != transaction)
      {
        if (null != transaction.connection)
        {
          throw ADP.TransactionConnectionMismatch();
        }
        transaction = null;
      }

      // Leftover Executing or Fetching bits are cleared through CommandRecover. The call throws
      // only when the Open bit is missing.
      if (ConnectionState.Open != state)
      {
        CommandRecover();
        if (!IsOpen)
          throw ADP.OpenConnectionRequired(method, this.state);
      }
      // Commands clear this bit through SetStateExecutingFalse or SetStateFetchingTrue.
      state |= ConnectionState.Executing;

      return transaction;
    }

    internal void SetStateExecutingFalse()
    {
      // Clears only the Executing bit and leaves Open and Fetching as they were.
      state &= ~ConnectionState.Executing;
    }

    internal void SetStateFetchingTrue()
    {
      // Moves from executing to fetching in one assignment. For example, Open|Executing (5)
      // becomes Open|Fetching (9).
      state = (state | ConnectionState.Fetching) & ~ConnectionState.Executing;
    }

    internal void SetStateFetchingFalse()
    {
      // Clears only the Fetching bit.
      state &= ~ConnectionState.Fetching;
    }

    /// <summary>
    /// Marks one of four types as both tested and supported without asking the driver. Other types
    /// are ignored.
    /// </summary>
    internal void SetSupportedType(DB232.SQL_TYPE sqltype)
    {
      DB232.SQL_CVT mask; // SQL_DRIVER_CONVERT_XXXX <ODBC3.x>
      switch (sqltype)
      {
        case DB232.SQL_TYPE.NUMERIC:
          mask = DB232.SQL_CVT.NUMERIC;
          break;
        case DB232.SQL_TYPE.WCHAR:
          mask = DB232.SQL_CVT.WCHAR;
          break;
        case DB232.SQL_TYPE.WVARCHAR:
          mask = DB232.SQL_CVT.WVARCHAR;
          break;
        case DB232.SQL_TYPE.WLONGVARCHAR:
          mask = DB232.SQL_CVT.WLONGVARCHAR;
          break;
        default:
          return;
      }
      testedSQLTypes |= (int)mask;
      supportedSQLTypes |= (int)mask;
    }

    /// <summary>
    /// Asks the driver once per type for its conversion bitmask, keeps only the bit for that type,
    /// and caches the answer in the two masks. Later calls answer from the cache. Types outside the
    /// four handled cases return false. The query needs _buffer, so the connection must be open.
    /// </summary>
    internal Boolean TestTypeSupport(DB232.SQL_TYPE sqltype)
    {
      DB232.SQL_CONVERT info; // SQL_DRIVER_CONVERT_INFO
      DB232.SQL_CVT mask; // SQL_DRIVER_CONVERT_XXXX <ODBC3.x>

      switch (sqltype)
      {
        case DB232.SQL_TYPE.NUMERIC:
          info = DB232.SQL_CONVERT.NUMERIC;
          mask = DB232.SQL_CVT.NUMERIC;
          break;
        case DB232.SQL_TYPE.WCHAR:
          info = DB232.SQL_CONVERT.CHAR;
          mask = DB232.SQL_CVT.WCHAR;
          break;
        case DB232.SQL_TYPE.WVARCHAR:
          info = DB232.SQL_CONVERT.VARCHAR;
          mask = DB232.SQL_CVT.WVARCHAR;
          break;
        case DB232.SQL_TYPE.WLONGVARCHAR:
          info = DB232.SQL_CONVERT.LONGVARCHAR;
          mask = DB232.SQL_CVT.WLONGVARCHAR;
          break;
        default:
          return false;
      }

      if (0 == (testedSQLTypes & (int)mask))
      {
        UnsafeNativeMethods.DB232.SQLGetInfoW(_dbcWrapper._dbc, (Int16)info, _buffer.Ptr, (Int16)_buffer.Length, 0);
        int value = Marshal.ReadInt32(_buffer.Ptr);

        // For example, a returned bitmask without the WCHAR bit adds nothing to supportedSQLTypes,
        // but WCHAR is still marked tested, so later calls return false without a native call.
        value &= (int)mask;
        testedSQLTypes |= (int)mask;
        supportedSQLTypes |= value;
      }

      return (0 != (this.supportedSQLTypes & (int)mask));
    }

    /// <summary>
    /// With bMask true, both password forms are replaced by the given masking text. With false they
    /// are replaced by an empty string, which is the mode every caller in this class uses.
    /// </summary>
    internal static string RemoveConnectionStringPassword(string value, bool bMask)
    {
      string cipherPassword = "********";
      if (bMask)
      {
        value = DB2ConnPool.ReplaceConnStrPwd(value, "${a}" + cipherPassword);
        value = DB2ConnPool.ReplaceConnStrPassword(value, "${a}" + cipherPassword);
      }
      else
      {
        value = DB2ConnPool.ReplaceConnStrPwd(value, "");
        value = DB2ConnPool.ReplaceConnStrPassword(value, "");
      }

      return value;
    }

    /// <summary>
    /// Applies the level to this connection's own handle.
    /// </summary>
    internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel)
    {
      return SetIsolationLevel(isolevel, IntPtr.Zero);
    }
    /// <summary>
    /// Maps an ADO.NET level to the native value and sets it on hDbc, or on this connection's
    /// handle when hDbc is zero. Nothing is sent when the level equals the one last applied or is
    /// -1 (Unspecified). Chaos and any unlisted level throw.
    /// </summary>
    internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel, IntPtr hDbc)
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      try
      {
        DB2Trace.FncEntry(436);

        IntPtr hDbc1 = IntPtr.Zero == hDbc ? _dbcWrapper._dbc : hDbc;

        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncData(436, 5, "Desired Isolevel=" + isolevel.ToString());
          DB2Trace.FncData(436, 6, "Current Isolevel=" + _current_isolevel.ToString());
          DB2Trace.FncData(436, 7, hDbc1);
        }

        //Handle the default cases
        if ((int)_current_isolevel == -1 && (int)isolevel == -1)
          isolevel = _default_isolevel;

        // For example, with _current_isolevel at -1 and _default_isolevel at -1, a request for -1
        // stays -1 and nothing is sent. A request for Serializable is sent and recorded.
        if (isolevel != _current_isolevel &&
           (int)isolevel != -1)
        {
          DB232.SQL_ISOLATION iso;
          switch (isolevel)
          {
            case IsolationLevel.ReadUncommitted:
              iso = DB232.SQL_ISOLATION.READ_UNCOMMITTED;
              break;
            case IsolationLevel.ReadCommitted:
              iso = DB232.SQL_ISOLATION.READ_COMMITTED;
              break;
            case IsolationLevel.RepeatableRead:
              // VM and VSE servers reject RepeatableRead before any native call.
              if ((m_eServerType & DB2ServerTypes.DB2_VM_VSE) == DB2ServerTypes.DB2_VM_VSE)
                throw ODC.UnsupportedIsolationLevel(isolevel);
              iso = DB232.SQL_ISOLATION.REPEATABLE_READ;
              break;
            case IsolationLevel.Serializable:
              iso = DB232.SQL_ISOLATION.SERIALIZABLE;
              break;
            case IsolationLevel.Chaos:
            default:
              throw ODC.UnsupportedIsolationLevel(isolevel);
          }
          // The level travels by value in the pointer argument.
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(hDbc1,
                      108, (IntPtr)(Int32)iso, -6);

          if (rc != DB232.RETCODE.SUCCESS)
          {
            // Any code other than SUCCESS forgets the current level, so the next request is sent
            // again. SUCCESS_WITH_INFO returns without throwing after InfoMessage.
            _current_isolevel = (IsolationLevel)(-1);
            HandleError(hDbc1, DB232.SQL_HANDLE.DBC, rc);
          }
          else
          {
            _current_isolevel = isolevel;
          }
        }
        return rc;
      }
      finally
      {
        DB2Trace.FncData(436, 200, "Current Isolevel=" + _current_isolevel.ToString());
        DB2Trace.FncRetcode(436);
      }
    }

    //---------------------------------------------------------------------
    // Interface IDbConnection/IdbConnectionBind for Schema Collections
    //---------------------------------------------------------------------

    public DataTable GetSchema()
    {
      // With no collection name, returns the MetaDataCollections listing.
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890525u);
      DataTable myDataTable = this.GetSchema("MetaDataCollections", null);
      if (bTrace)
        DB2Trace.PDExit(446890525u, 0, apiCookie);
      return myDataTable;
    }

    /// <summary>
    /// Restrictions default to null.
    /// </summary>
    public DataTable GetSchema(string collectionName)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry1(446890529u, 5u, 0, collectionName);
      DataTable myDataTable = this.GetSchema(collectionName, null);
      if (bTrace)
        DB2Trace.PDExit(446890529u, 0, apiCookie);
      return myDataTable;
    }


    /// <summary>
    /// Delegates to the lazily created metadata factory.
    /// </summary>
    public DataTable GetSchema(string collectionName, string[] restrictionValues)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry2(446890530u, 5u, 0, collectionName, 5u, 0
          , DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
      DataTable myDataTable;
      myDataTable = MetaDataFactory.GetSchema(collectionName, restrictionValues);

      if (bTrace)
        DB2Trace.PDExit(446890530u, 0, apiCookie);
      return myDataTable;
    }

    //-------------------------------------------------------------
    // XMLSCHEMA Public APIs
    //-------------------------------------------------------------
    internal DB2Command InternalXmlSchemaCommand
    {
      // One command is reused for all XML schema and DTD work. Each access clears its text and
      // parameters, so a caller must finish with it before the next access. DisposeClose closes
      // it.
      get
      {
        if (null == _xmlSchemaCommand)
          _xmlSchemaCommand = new DB2Command(String.Empty, this);
        else
        {
          _xmlSchemaCommand.CommandText = String.Empty;
          _xmlSchemaCommand.Parameters.Clear();
        }
        return _xmlSchemaCommand;
      }
    }

    /// <summary>
    /// URL overload without property documents. It funnels into the object-array form.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                  string[] schemaLocations,
                                  string[] docUrls)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, docUrls, (string[])null, null, false);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Casts the string arrays to object arrays so the private method can pick the reader kind from
    /// the first element.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                      string[] schemaLocations,
                                      string[] docUrls, string[] docPropertyUrls,
                                      string schemaPropertyUrl, bool isUsedForDecomposition)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, (object[])docUrls,
                                            (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Stream overload without property documents.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                    string[] schemaLocations,
                                    Stream[] docUrls)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, docUrls, (Stream[])null, null, false);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Stream overload with property documents.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                      string[] schemaLocations,
                                      Stream[] docUrls, Stream[] docPropertyUrls,
                                      string schemaPropertyUrl, bool isUsedForDecomposition)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, (object[])docUrls,
                                            (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// XmlReader overload without property documents.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                    string[] schemaLocations,
                                    XmlReader[] docUrls)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, docUrls, (XmlReader[])null, null, false);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// XmlReader overload with property documents.
    /// </summary>
    public string RegisterXmlSchema(string schema, string name,
                                      string[] schemaLocations,
                                      XmlReader[] docUrls, XmlReader[] docPropertyUrls,
                                      string schemaPropertyUrl, bool isUsedForDecomposition)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890600u);
      string retVal = this.RegisterXmlSchema(schema, name, schemaLocations, (object[])docUrls,
                                            (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
      if (bTrace)
        DB2Trace.PDExit(446890600u, 0, apiCookie);
      return retVal;
    }

    /// <summary>
    /// Registers a schema with one or more documents inside its own local transaction. XSR_REGISTER
    /// takes the first document, XSR_ADDSCHEMADOC each further one, and XSR_COMPLETE finishes the
    /// registration. With three documents, that is one register call, add calls for indexes 1 and
    /// 2, then complete. It commits only if every call succeeded; otherwise it rolls back and
    /// rethrows the first failure.
    /// </summary>
    private string RegisterXmlSchema(string schema, string name,
                                      string[] schemaLocations,
                                      Object[] docUrls, Object[] docPropertyUrls,
                                      string schemaPropertyUrl, bool isUsedForDecomposition)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry7(446890599u, 5u, 0, schema, 5u, 0, name,
                                                          5u, 0, DB2ConnPool.DumpObjectArrayAsString(schemaLocations),
                                                          5u, 0, DB2ConnPool.DumpObjectArrayAsString(docUrls), 5u, 0, DB2ConnPool.DumpObjectArrayAsString(docPropertyUrls), 5u, 0, schemaPropertyUrl, 32u, 0, (object)isUsedForDecomposition);
      bool markedAsError = false;
      int count = 0;
      Exception exception = null;
      String resultName = String.Empty;

      if (null == name)
        throw ADP.ArgumentNull("Name");
      if (null == docUrls || 0 == docUrls.Length)
        throw ADP.ArgumentNull("docUrls");

      // now that the checks have been completed, we'll start the procedure CALL
      count = docUrls.Length; // provide user multiple schemas and doc pairs

      // The shared command comes back with its parameters cleared, so the five added here are its
      // only ones.
      DB2Command userCommand = this.InternalXmlSchemaCommand;
      userCommand.CommandText = "CALL SYSPROC.XSR_REGISTER(?,?,?,?,?)";

      DB2Parameter paramSchema = userCommand.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
      DB2Parameter paramName = userCommand.Parameters.Add("NAME", DB2Type.VarChar, 128);
      DB2Parameter paramSchemaLoc = userCommand.Parameters.Add("SCHEMALOC", DB2Type.VarChar, 1000);
      DB2Parameter paramContent = userCommand.Parameters.Add("CONTENT", DB2Type.Blob);
      DB2Parameter paramDocProps = userCommand.Parameters.Add("DOCPROPERTY", DB2Type.Blob);

      paramSchema.Value = schema;
      paramName.Value = name;
      // Input-output, so the name the server assigns can be read back after the calls.
      paramName.Direction = ParameterDirection.InputOutput;

      if (null != schemaLocations && 0 < schemaLocations.Length)
        paramSchemaLoc.Value = schemaLocations[0];
      else
        paramSchemaLoc.Value = null;

      // The first document's type decides how every document and property document is read. A
      // string is a URL for XmlTextReader, a Stream is read by XmlTextReader, and anything else is
      // cast to XmlReader.
      int docsType = (((docUrls[0] is string) || (docUrls[0].GetType() == typeof(System.String))) ? 1 : ((((docUrls[0] is Stream) || (docUrls[0].GetType() == typeof(System.IO.Stream)))) ? 2 : 3));
      if (docsType == 1)
        paramContent.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((string)(docUrls[0])));
      else if (docsType == 2)
        paramContent.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((Stream)(docUrls[0])));
      else
        paramContent.Value = this.ConvertXmlReaderToBytes((System.Xml.XmlReader)(docUrls[0]));

      // A property document is sent only when one exists at the same index; otherwise the
      // parameter is null.
      if (docPropertyUrls != null && docPropertyUrls.Length > 0 && docPropertyUrls[0] != null)
        if (docsType == 1)
          paramDocProps.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((string)(docPropertyUrls[0])));
        else if (docsType == 2)
          paramDocProps.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((Stream)(docPropertyUrls[0])));
        else
          paramDocProps.Value = this.ConvertXmlReaderToBytes((System.Xml.XmlReader)(docPropertyUrls[0]));
      else
        paramDocProps.Value = null;

      // Begins after all first-document conversions, so a parse error throws before any
      // transaction starts. It throws if another transaction is already live on this connection.
      DB2Transaction userTrans = this.BeginTransaction();
      userCommand.Transaction = userTrans;

      try
      {
        userCommand.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        markedAsError = true;
        exception = e;
      }

      // The same parameter objects are added back after Clear, so their values carry over and are
      // overwritten per index.
      if (false == markedAsError && 1 < count)
      {
        userCommand.CommandText = "CALL SYSPROC.XSR_ADDSCHEMADOC(?,?,?,?,?)";
        userCommand.Parameters.Clear();
        userCommand.Parameters.Add(paramSchema);
        userCommand.Parameters.Add(paramName);
        userCommand.Parameters.Add(paramSchemaLoc);
        userCommand.Parameters.Add(paramContent);
        userCommand.Parameters.Add(paramDocProps);

        for (int i = 1; i < count; ++i)
        {
          try
          {
            // Each document uses the schema location at its own index, or null past the end of
            // that array.
            if (null != schemaLocations && schemaLocations.Length > i)
              paramSchemaLoc.Value = schemaLocations[i];
            else
              paramSchemaLoc.Value = null;

            if (docsType == 1)
              paramContent.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((string)(docUrls[i])));
            else if (docsType == 2)
              paramContent.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((Stream)(docUrls[i])));
            else
              paramContent.Value = this.ConvertXmlReaderToBytes((System.Xml.XmlReader)(docUrls[i]));

            if (docPropertyUrls != null && docPropertyUrls.Length > i && docPropertyUrls[i] != null)
              if (docsType == 1)
                paramDocProps.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((string)(docPropertyUrls[i])));
              else if (docsType == 2)
                paramDocProps.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader((Stream)(docPropertyUrls[i])));
              else
                paramDocProps.Value = this.ConvertXmlReaderToBytes((System.Xml.XmlReader)(docPropertyUrls[i]));
            else
              paramDocProps.Value = null;

            userCommand.ExecuteNonQuery();
          }
          catch (Exception e)
          {
            markedAsError = true;
            exception = e;
            break;
          }
        }
      }

      // The schema property document is always read as a URL, whatever the document type.
      if (false == markedAsError)
      {
        userCommand.CommandText = "CALL SYSPROC.XSR_COMPLETE(?,?,?,?)";
        userCommand.Parameters.Clear();
        userCommand.Parameters.Add(paramSchema);
        userCommand.Parameters.Add(paramName);
        DB2Parameter paramSchemaProps = userCommand.Parameters.Add("SCHEMAPROPERTIES", DB2Type.Blob);

        if (null != schemaPropertyUrl && 0 < schemaPropertyUrl.Length)
          paramSchemaProps.Value = this.ConvertXmlReaderToBytes(new System.Xml.XmlTextReader(schemaPropertyUrl));
        else
          paramSchemaProps.Value = DBNull.Value;

        DB2Parameter paramIsForDecomposition = userCommand.Parameters.Add("USEDFORDECOMPOSITION", DB2Type.Integer);

        if (isUsedForDecomposition)
          paramIsForDecomposition.Value = 1;
        else
          paramIsForDecomposition.Value = 0;

        try
        {
          userCommand.ExecuteNonQuery();
        }
        catch (Exception e)
        {
          exception = e;
          markedAsError = true;
        }
      }

      // Rollback runs for every failure path, and the stored exception is rethrown afterwards.
      if (false == markedAsError)
      {
        if (bTrace)
          apiCookie |= 134217728ul;
        userTrans.Commit();
      }
      else
      {
        userTrans.Rollback();
        if (null != exception)
          throw exception;
      }

      // Reads the name from the input-output parameter; a non-string value gives null.
      resultName = paramName.Value as String;

      if (bTrace)
        DB2Trace.PDExit1(446890599u, 0, apiCookie, 5u, 0, resultName);
      return resultName;
    }

    /// <summary>
    /// Requires the raw state to be exactly Open, then builds an XmlSchemaCollection from the
    /// stored components.
    /// </summary>
    public XmlSchemaCollection GetXmlSchemaCollection(string schema, string name)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry2(446890602u, 5u, 0, schema, 5u, 0, name);
      this.CheckState("GetXmlSchemaCollection");
      XmlSchemaCollection tempXmlSchemaCollection = (XmlSchemaCollection)this.GetXmlSchemaSetOrCollection(schema, name, 0, false);
      if (bTrace)
        DB2Trace.PDExit(446890602u, 0, apiCookie);
      return tempXmlSchemaCollection;
    }

    /// <summary>
    /// Loads the registered components either by object id, when schema and name are both null, or
    /// by name and schema. z/OS servers use the sysibm catalog and other servers use syscat. Only
    /// hierarchy rows of type P or D are read. Primary documents are added first, then any
    /// component without a target namespace, then any not yet consumed. When no row matches, it
    /// returns null.
    /// </summary>
    internal object GetXmlSchemaSetOrCollection(String schema, String name, long iObjectId, bool bSchemaSet)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry4(446825067u, 5u, 0, schema, 5u, 0, name, 5u, 0, iObjectId.ToString(), 32u, 0, (object)bSchemaSet);
      DB2Command newCommand;
      StringBuilder query;
      if (null == schema && null == name)
      {
        // An id below 1 returns null without querying.
        if (1 > iObjectId)
          return null;

        newCommand = this.InternalXmlSchemaCommand;
        if ((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390)
          newCommand.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h WHERE o.xsrobjectid = h.xsrobjectid AND c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?";
        else
          newCommand.CommandText = "SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c  WHERE c.objectid = h.objectid AND  c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectid = ?";

        newCommand.Parameters.Add("OBJECTID", (object)iObjectId);
        if (bTrace)
          DB2Trace.PDData1(446825067u, 10u, 5u, 0, newCommand.CommandText);
      }
      else
      {
        if (null == name)
          throw ADP.ArgumentNull("name");

        newCommand = this.InternalXmlSchemaCommand;
        query = new StringBuilder();
        newCommand.Parameters.Add("NAME", (object)name);

        if ((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390)
        {
          query.Append("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid, c.component, h.htype FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h WHERE o.xsrobjectid = h.xsrobjectid AND c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND ");

          // An empty schema on z/OS means the SYSXSR schema.
          if (null == schema || 0 == schema.Length)
          {
            query.Append("o.xsrobjectschema = 'SYSXSR'");
            if (bTrace)
              apiCookie |= 512ul;
          }
          else
          {
            query.Append("o.xsrobjectschema = ?");
            newCommand.Parameters.Add("RSCHEMA", (object)schema);
          }

        }
        else
        {
          query.Append("SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c WHERE c.objectid = h.objectid AND c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectname = ? AND ");

          // An empty schema elsewhere means the current schema special register.
          if (null == schema || 0 == schema.Length)
          {
            query.Append("c.objectschema = " + this.CurrentSchemaSqlString);
            if (bTrace)
              apiCookie |= 512ul;
          }
          else
          {
            query.Append("c.objectschema = ?");
            newCommand.Parameters.Add("RSCHEMA", (object)schema);
          }
        }

        newCommand.CommandText = query.ToString();
        if (bTrace)
          DB2Trace.PDData1(446825067u, 20u, 5u, 0, newCommand.CommandText);

      }

      ArrayList components = new ArrayList();
      using (DB2DataReader dataReader = newCommand.ExecuteReader())
      {
        while (dataReader.Read())
        {
          Byte[] bytes = null;
          // A first call with a null buffer returns the component's length. A zero length leaves
          // bytes null.
          long sizeOfValue = dataReader.GetBytes(6, 0, null, 0, 0);
          if (0 < sizeOfValue)
          {
            bytes = new byte[sizeOfValue];
            dataReader.GetBytes(6, 0, bytes, 0, (int)sizeOfValue);
          }
          // The id columns are read as Int32 on z/OS and as Int64 elsewhere. Null namespace and
          // location become empty strings.
          DB2XsrComponent tComp = new DB2XsrComponent(((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390) ?
                                    dataReader.GetInt32(0) : dataReader.GetInt64(0),
                                    dataReader.GetString(1), dataReader.GetString(2),
                                    dataReader.IsDBNull(3) ? String.Empty : dataReader.GetString(3),
                                    dataReader.IsDBNull(4) ? String.Empty : dataReader.GetString(4),
                                    ((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390) ?
                                    dataReader.GetInt32(5) : dataReader.GetInt64(5), bytes, dataReader.GetString(7));
          components.Add(tComp);
        }
        dataReader.Close();
      }

      if (DB2Trace.IsTraceOn())
      {
        StringBuilder sbTrace = new StringBuilder();
        sbTrace.Append("Component count = " + components.Count + ".");
        foreach (DB2XsrComponent tComp in components)
          sbTrace.Append(tComp.ToString() + System.Environment.NewLine);

        if (bTrace)
          DB2Trace.PDData1(446825067u, 100u, 5u, 0, (sbTrace.ToString()));
      }

      object retSchemaSetOrCollection = null;
      DB2Resolver resolver;

      // The resolver receives every component so schema includes and imports can be served from
      // the loaded rows instead of fetched elsewhere.
      if (components.Count > 0)
      {
        resolver = new DB2Resolver(components);
        if (!bSchemaSet)
          retSchemaSetOrCollection = new XmlSchemaCollection();

        foreach (DB2XsrComponent comp in components)
        {
          if (bTrace)
            apiCookie |= 524288ul;
          if (!comp.IsPrimaryDoc())
          {
            if (bTrace)
              apiCookie |= 2097152ul;
            continue;
          }
          AddXsrComponent(retSchemaSetOrCollection, comp, bSchemaSet, resolver);
        }

        // A component with no target namespace is added here even if the first pass already added
        // it. Other components are added only if still unconsumed.
        foreach (DB2XsrComponent comp in components)
        {
          if (bTrace)
            apiCookie |= 536870912ul;
          if (null == comp._targetNamespace || String.Empty == comp._targetNamespace)
          {
            if (bTrace)
              apiCookie |= 1ul;
            AddXsrComponent(retSchemaSetOrCollection, comp, bSchemaSet, resolver);
          }
          if (!comp._bConsumed)
          {
            if (bTrace)
              apiCookie |= 2ul;
            AddXsrComponent(retSchemaSetOrCollection, comp, bSchemaSet, resolver);
          }
        }

      }
      if (bTrace)
        DB2Trace.PDExit(446825067u, 0, apiCookie);
      return retSchemaSetOrCollection;
    }

    /// <summary>
    /// Records the component on the resolver, then adds it to the collection under its target
    /// namespace. An empty namespace becomes null, so the collection takes the namespace from the
    /// schema itself. The component is always marked consumed, including when the result is a
    /// schema set and nothing is added here.
    /// </summary>
    private void AddXsrComponent(object schemaSetOrCol, DB2XsrComponent xsrComponent, bool bSchemaSet, DB2Resolver resolver)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825483u);
      resolver._currentComponent = xsrComponent;
      string tns = null;
      if (null != xsrComponent._targetNamespace && string.Empty != xsrComponent._targetNamespace)
        tns = xsrComponent._targetNamespace;
      if (bTrace)
        DB2Trace.PDData3(446825483u, 10u, 5u, 0, tns,
                                                                        5u, 0, xsrComponent._componentId.ToString(),
                                                                        5u, 0, xsrComponent._schemaLocation);
      if (!bSchemaSet)
        ((XmlSchemaCollection)(schemaSetOrCol)).Add(tns, new XmlTextReader(xsrComponent.ComponentAsStream), resolver);
      xsrComponent._bConsumed = true;
      if (bTrace)
        DB2Trace.PDExit(446825483u, 0, apiCookie);
    }

    /// <summary>
    /// Stores a DTD through XSR_DTD and returns the name the server assigned. z/OS servers throw
    /// NotSupported. A null dtdContent throws ArgumentNull.
    /// </summary>
    public string RegisterDTD(string schema, string name,
                              string systemId,
                              string publicId,
                              string dtdContent)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry5(446890604u, 5u, 0, schema, 5u, 0, name,
                                  5u, 0, systemId, 5u, 0, publicId, 5u, 0, dtdContent);
      if (DB2ServerTypes.DB2_390 != (m_eServerType & DB2ServerTypes.DB2_390))
      {
        if (null == dtdContent)
          throw ADP.ArgumentNull("dtdContent");

        DB2Command registerOneDocCommand = this.InternalXmlSchemaCommand;
        registerOneDocCommand.CommandText = "CALL SYSPROC.XSR_DTD(?,?,?,?,?)";

        DB2Parameter paramSchema = registerOneDocCommand.Parameters.Add("RSCHEMA", DB2Type.VarChar);
        DB2Parameter paramName = registerOneDocCommand.Parameters.Add("NAME", DB2Type.VarChar, 128);
        DB2Parameter paramSystemId = registerOneDocCommand.Parameters.Add("SYSTEMID", DB2Type.VarChar);
        DB2Parameter paramPublicId = registerOneDocCommand.Parameters.Add("PUBLICID", DB2Type.VarChar);
        DB2Parameter paramContent = registerOneDocCommand.Parameters.Add("CONTENT", DB2Type.Blob);

        paramSchema.Value = schema;
        paramName.Value = name;
        paramName.Direction = ParameterDirection.InputOutput;
        paramSystemId.Value = systemId;
        paramPublicId.Value = publicId;

        byte[] byteContent = null;
        if (null != dtdContent && 0 < dtdContent.Length)
        {
          // Text starting with a byte order mark character is encoded as little-endian UTF-16, so
          // U+FEFF yields bytes FF FE at the start, which GetDTD recognizes. Other text, including
          // an empty string, is encoded as UTF-8.
          if (0xFEFF == dtdContent[0] || 0xFFFE == dtdContent[0])
          { // 0xFEFF, 0xFFFE is unicode byte order
            byteContent = System.Text.Encoding.Unicode.GetBytes(dtdContent);
            goto SETVALUE;
          }
        }
        // By default, assuming UTF-8
        byteContent = System.Text.Encoding.UTF8.GetBytes(dtdContent);

      SETVALUE:
        paramContent.Value = byteContent;
        paramContent.DB2Type = DB2Type.Blob;
        registerOneDocCommand.ExecuteNonQuery();
        string retValue = paramName.Value as String;

        if (bTrace)
          DB2Trace.PDExit1(446890604u, 0, apiCookie, 5u, 0, retValue);
        return retValue;
      }
      else
        throw ADP.NotSupported();
    }

    /// <summary>
    /// Reads the stored DTD bytes for a name and schema and decodes them by their leading bytes. An
    /// empty schema means the current schema register. z/OS servers throw NotSupported. When no row
    /// or only empty content is found, it returns an empty string.
    /// </summary>
    public string GetDTD(string schema, string name)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry2(446890605u, 5u, 0, schema, 5u, 0, name);
      if (DB2ServerTypes.DB2_390 != (m_eServerType & DB2ServerTypes.DB2_390))
      {
        if (null == name)
          throw ADP.ArgumentNull("name");

        DB2Command getXsrComps = this.InternalXmlSchemaCommand;
        StringBuilder query = new StringBuilder();
        query.Append("SELECT component FROM syscat.xsrobjectcomponents c WHERE c.objectname = ? AND ");
        getXsrComps.Parameters.Add("NAME", (object)name);

        if (null == schema || 0 == schema.Length)
          query.Append("c.objectschema = " + this.CurrentSchemaSqlString);
        else
        {
          query.Append("c.objectschema = ?");
          getXsrComps.Parameters.Add("RSCHEMA", (object)schema);
        }

        getXsrComps.CommandText = query.ToString();
        if (bTrace)
          DB2Trace.PDData1(446825069u, 10u, 5u, 0, getXsrComps.CommandText);
        byte[] returnBytes = null;
        String retString = String.Empty;

        DB2DataReader dataReader = getXsrComps.ExecuteReader(CommandBehavior.SingleRow);
        try
        {
          while (dataReader.Read())
          {
            long sizeOfValue = dataReader.GetBytes(0, 0, null, 0, 0);
            if (1 > sizeOfValue)
              continue;

            returnBytes = new byte[sizeOfValue];
            dataReader.GetBytes(0, 0, returnBytes, 0, (int)sizeOfValue);
            // FF FE decodes as little-endian UTF-16 and FE FF as big-endian UTF-16; anything else
            // is treated as UTF-8. The mark bytes decode to a leading U+FEFF character that stays
            // in the returned string.
            if (2 <= sizeOfValue && 0xFF == returnBytes[0] && 0xFE == returnBytes[1])
            {
              // unicode encoding
              if (bTrace)
                apiCookie |= 524288ul;
              retString = System.Text.Encoding.Unicode.GetString(returnBytes);
            }
            else
              if (2 <= sizeOfValue && 0xFE == returnBytes[0] && 0xFF == returnBytes[1])
            {
              // unicode big endian encoding
              if (bTrace)
                apiCookie |= 1048576ul;
              retString = System.Text.Encoding.BigEndianUnicode.GetString(returnBytes);
            }
            else
            {
              // by default, guessing UTF-8;
              if (bTrace)
                apiCookie |= 2097152ul;
              retString = System.Text.Encoding.UTF8.GetString(returnBytes);
            }
          }
        }
        finally
        {
          dataReader.Close();
        }
        if (bTrace)
          DB2Trace.PDExit1(446890605u, 0, apiCookie,
                                    5u, 0, retString);
        return retString;
      }
      else
        throw ADP.NotSupported();
    }

    /// <summary>
    /// DTDs are removed the same way as schemas, except that z/OS servers throw NotSupported.
    /// </summary>
    public void DropDTD(string schema, string name)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446890606u);
      if (DB2ServerTypes.DB2_390 != (m_eServerType & DB2ServerTypes.DB2_390))
      {
        this.DropXmlSchema(schema, name);
        if (bTrace)
          DB2Trace.PDExit(446890606u, 0, apiCookie);
      }
      else
        throw ADP.NotSupported();
    }

    /// <summary>
    /// Removes a registered object. z/OS servers use XSR_REMOVE with bound parameters. Other
    /// servers run DROP XSROBJECT with quoted identifiers, qualified by schema only when one is
    /// given.
    /// </summary>
    public void DropXmlSchema(string schema, string name)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry2(446890607u, 5u, 0, schema, 5u, 0, name);

      if (null == name)
        throw ADP.ArgumentNull("name");

      DB2Command nameDropCommand = this.InternalXmlSchemaCommand;

      if ((m_eServerType & DB2ServerTypes.DB2_390) == DB2ServerTypes.DB2_390)
      {
        nameDropCommand.CommandText = "CALL SYSPROC.XSR_REMOVE(?,?)";
        nameDropCommand.Parameters.Clear();

        DB2Parameter paramSchema = nameDropCommand.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
        DB2Parameter paramName = nameDropCommand.Parameters.Add("NAME", DB2Type.VarChar, 128);

        paramSchema.Value = schema;
        paramName.Value = name;
      }
      else
        if (null == schema || 0 == schema.Length)
        nameDropCommand.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(name);
      else
        nameDropCommand.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(schema) + '.' + QuoteXsrIdentifier(name);

      nameDropCommand.ExecuteNonQuery();
      if (bTrace)
        DB2Trace.PDExit(446890607u, 0, apiCookie);
    }

    /// <summary>
    /// Trims the identifier and keeps it as given when it is already quoted and every inner quote
    /// is doubled. Otherwise it upper-cases the identifier, doubles its quotes and wraps it. For
    /// example, ab becomes "AB", "Ab" stays "Ab", and "a"b" becomes """A""B""".
    /// </summary>
    private static string QuoteXsrIdentifier(string identifier)
    {
      string id = identifier.Trim();
      if (id.Length > 1 && id[0] == '"' && id[id.Length - 1] == '"')
      {
        string inner = id.Substring(1, id.Length - 2);
        if (inner.Replace("\"\"", String.Empty).IndexOf('"') < 0)
          return id;
      }
      // ordinary identifiers are folded to upper case by the server
      return "\"" + id.ToUpperInvariant().Replace("\"", "\"\"") + "\"";
    }

    //-------------------------------------------------------------
    // XmlSchema XmlTextReader utility
    //-------------------------------------------------------------
    private Byte[] ConvertXmlReaderToBytes(System.Xml.XmlReader xmlReader)
    {
      // Parsing the whole document into XmlDocument rejects malformed XML before anything is sent.
      // The saved form, not the original bytes, is what goes to the server.
      XmlDocument myDoc = new XmlDocument();
      myDoc.Load(xmlReader);
      // save the url to a memory stream
      MemoryStream returnValue = new MemoryStream();
      myDoc.Save(returnValue);

      // GetBuffer returns the whole underlying array, so capacity is cut to the length to return
      // exactly the document's bytes.
      if (0 < returnValue.Length && returnValue.Capacity > returnValue.Length)
        returnValue.Capacity = (int)returnValue.Length;
      // if the capacity is not larger than the length, an exception will be thrown
      return returnValue.GetBuffer();
    }

    /// <summary>
    /// True when either the connection settings or the environment setting asks for a positive
    /// static latch.
    /// </summary>
    internal bool UseLatch
    {
      get
      {
        if (_connSettings._iStaticLatch > 0 || DB2ConnPool._iStaticLatchEnvVar > 0)
          return true;
        else
          return false;
      }
    }

    /// <summary>
    /// Takes the mutex only when latching is configured or an update batch holds the connection.
    /// The matching release must see the same condition; otherwise the mutex is released without
    /// having been taken, or never released.
    /// </summary>
    internal void GetLatchIfConfigured(String callerMsg)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825714u);

      if (UseLatch || _bLockedbyUpdateBatch)
      {
        if (bTrace)
          DB2Trace.PDData1(446825714u, 10u, 5u, 0, callerMsg);
        _mutex.WaitOne();
      }
      if (bTrace)
        DB2Trace.PDExit(446825714u, 0, apiCookie);
    }

    /// <summary>
    /// Always takes the mutex. Mutex is reentrant for its owning thread, so a nested Close on the
    /// same thread does not block.
    /// </summary>
    internal void GetLatch(String callerMsg)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825599u);
      if (bTrace)
        DB2Trace.PDData1(446825599u, 10u, 5u, 0, callerMsg);
      _mutex.WaitOne();
      if (bTrace)
        DB2Trace.PDExit(446825599u, 0, apiCookie);
    }

    /// <summary>
    /// Releases only under the same condition GetLatchIfConfigured used, and must run on the thread
    /// that took the mutex.
    /// </summary>
    internal void ReleaseLatchIfConfigured(String callerMsg)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825715u);
      if (UseLatch || _bLockedbyUpdateBatch)
      {
        if (bTrace)
          DB2Trace.PDData1(446825715u, 10u, 5u, 0, callerMsg);
        _mutex.ReleaseMutex();
      }
      if (bTrace)
        DB2Trace.PDExit(446825715u, 0, apiCookie);
    }

    /// <summary>
    /// Always releases the mutex, so it must follow a GetLatch on the same thread.
    /// </summary>
    internal void ReleaseLatch(String callerMsg)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong apiCookie = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825600u);
      if (bTrace)
        DB2Trace.PDData1(446825600u, 10u, 5u, 0, callerMsg);
      _mutex.ReleaseMutex();
      if (bTrace)
        DB2Trace.PDExit(446825600u, 0, apiCookie);
    }

  }
}
