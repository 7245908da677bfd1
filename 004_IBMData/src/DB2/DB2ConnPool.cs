using System;
using System.Data.Common;
using System.Diagnostics;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Principal;
using System.Security.Cryptography;
using System.IO;
using System.EnterpriseServices;
using System.Data;
using System.Security;
using System.Security.Permissions;
using System.Net;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  public sealed partial class DB2ConnPool
  {
    static Regex _parserConnectionString  = null;
    static Regex _parserConnectionStringPwd  = null;
    static Regex _parserConnectionStringPassword  = null;
    static Regex _parserXmlDeclStripEncodingAttrib = null;
    static Regex _parserXmlDeclStripAllEncodingAttrib = null;

    #region Fields

    internal static DB2_PROV_FUNC _eProviderFunction = DB2_PROV_FUNC.BADINIT;
    internal static string _szCodebase = null;
    internal static int _iQuoteBehavior = 0;
    internal static bool _bForceCTC = false;
    internal static DB2NMPEventLogger _eventLog = null;
    internal static IntPtr _hEnv = IntPtr.Zero;
    internal static IntPtr _hEnvMemPool = IntPtr.Zero;
    internal static bool _bPooling = true;
    internal static bool _bPoolingMax = true;
    static bool _bPerfCounters = false;
    static bool _bPoolDump = false;
    static bool _bPoolDumpReal = false;
    static bool _bPoolMemDump = false;
    internal static bool _bPoolingDisable = false;
    static bool _bPoolingNoClose = false;
    static bool _bPoolingNoXA = false;
    static bool _bPoolSVT_T3 = false;
    static bool _bDebugEnabled = false;
    internal static int _iStaticLatchEnvVar = 0;
    static int _iRefcount = 0;
    static int _iConnections = 0;
    static int _iPooledConnections = 0;
    static int _iPools = 0;
    static int _iPeakPooled = 0;
    static DB2ConnPoolWrapper _pFirstPool = null;
    static Mutex _mEntirePool = null;
    static Mutex _mCryptoMutex = null;
    static System.Threading.Timer _mCloseTimer = null;
    static CheckCloseState _mTimerState = null;
    static TimerCallback _mTimerDelegate = null;
    static byte[] _Key = new byte[32];

    private static byte[] _IV = new byte[8] {0x0C, 0xF0, 0xC1, 0x26, 0xC1, 0x02, 0x3A, 0x13};

    private static DES _des = null;
    // A transform for each use: under Mono one can't be used twice (CanReuseTransform is false).
    internal static ICryptoTransform _DesEncrypt { get { return _des.CreateEncryptor(); } }
    internal static ICryptoTransform _DesDecrypt { get { return _des.CreateDecryptor(); } }
    internal static bool _bTimerNotNeeded = false;
    private static IntPtr _DebuggerSupportDebugStrMemory = IntPtr.Zero;
    private static IntPtr _DebuggerSupportConnectMemory = IntPtr.Zero;
    private static bool _DebuggerSupportActivated = false;
    private static int _DebuggerSupportGeneratedId = 0;
    private static Mutex _DebuggerSupportGeneratedIdMutex = null;
    private static string _DebuggerSupportHostName = string.Empty;
    private static int _DebuggerSupportProcessId = 0;
    private static string _DebuggerSupportInputInfo = string.Empty;
    private static bool _DebuggerSupportValueSentToServer = false;
    private const int iDefaultLifetimeXA = 60;
    private const int iLifetimeInfinite = -2;
    private const int iTimerCheckTime = 1000;
    internal static readonly string INVARIANT = "IBM.Data.DB2";
    internal static readonly int _IntKeyWordNotSet = -99999;
    private const string _szDebugEvent = "DB2DEBUGEVENT1";
    private const string _szDebugPost  = "DB2DEBUGEVENT2";
    private const string _szDebugFile  = "DB2DEBUGFILE1";
    private const string _szDebugFPost = "DB2DEBUGFILE2";

    private const string _szDebugEventBaseline = "DB2NMPDEBUGEVENTBASELINE";
    private const string _szDebugFileBaseline  = "DB2NMPDEBUGFILEBASELINE";

    // Performance counters
    private static PerformanceCounter perfCounterPooledAndNonPooledConnections = null;
    private static PerformanceCounter perfCounterPooledConnections = null;
    private static PerformanceCounter perfCounterNumberOfPools = null;
    private static PerformanceCounter perfCounterMaxPooledConnections = null;
    private static PerformanceCounter perfCounterTotalFailedConnects = null;
    private static PerformanceCounter perfCounterTotalFailedCommands = null;

    internal CNativeBuffer _buffer;

    //Regex constants
    const string regexConnectionString = @"[\s;]*(?<key>([^=\s]|\s+[^=\s]|\s+==|==)+)\s*=(?!=)\s*(?<value>((^"".*"")|(""([^""]|"""")*"")|('([^']|'')*')|({([^{]|{})*})|((?![""'])([^\s;]|\s+[^\s;])*(?<![""']))))[\s;]*";
    //match any pwd keyword first 3 characters p-w-d in case insensitive case
    const string regexConnectionStringPwd = @"(?in:(?<a>\s*pwd\s*=)(?<b>[^;]*);?)";
    //match any password keyword first 6 characters p-a-s-s-w-o-r-d in case insensitive case
    const string regexConnectionStringPassword = @"(?in:(?<a>\s*password\s*=)(?<b>[^;]*);?)";

    //Regex constants
    const string regexXmlDeclStripEncodingAttrib = @"(?<before><?xml\s*.*)(?<enc>encoding\s*=\s*(?<q>['""]{0,1})utf-8\k<q>)(?<after>.*?>.*)";
    const string regexXmlDeclStripAllEncodingAttrib = @"(?<before><\?xml\s*.*)(?<enc>encoding\s*=\s*(?<q>['""]{0,1}).*\k<q>)(?<after>.*?>.*)";

    #endregion Fields

    #region CheckCloseState
    internal sealed class CheckCloseState
    {
      public CNativeBuffer _buffer;
    }
    #endregion CheckCloseState

    #region DB2ConnSettingsInternal

    internal sealed class DB2ConnSettingsInternal
    {
      internal int _iMinPoolSize;
      internal int _iMaxPoolSize;
      internal int _iLifetime;
      internal int _iPooling;
      internal IsolationLevel _iIsoLevel;
      internal bool _bReset;
      internal bool _bSkipEnlist;
      internal bool _bIsoLevelFromTransaction, _bpqCaptureOn, _bDisableCursorHold, _bCommitOnEOF, _bCommtOnEOFSet;
      internal string _szStatementConcentrator;
      internal int _iBlockForNRows;

      internal void Copy(DB2ConnSettingsInternal copyTo)
      {
        copyTo._iMinPoolSize = _iMinPoolSize; copyTo._iMaxPoolSize = _iMaxPoolSize; copyTo._iLifetime = _iLifetime;
        copyTo._iPooling = _iPooling; copyTo._iIsoLevel = _iIsoLevel; copyTo._bReset = _bReset; copyTo._bSkipEnlist = _bSkipEnlist;
        copyTo._bIsoLevelFromTransaction = _bIsoLevelFromTransaction; copyTo._bpqCaptureOn = _bpqCaptureOn;
        copyTo._bDisableCursorHold = _bDisableCursorHold; copyTo._bCommitOnEOF = _bCommitOnEOF; copyTo._bCommtOnEOFSet = _bCommtOnEOFSet;
        copyTo._szStatementConcentrator = _szStatementConcentrator; copyTo._iBlockForNRows = _iBlockForNRows;
      }

      internal DB2ConnSettingsInternal()
      {
        _iMinPoolSize  = -1;
        _iMaxPoolSize  = -1;
        _iLifetime     = -1;
        _iPooling      = -1;
        _bReset        = false;
        _bSkipEnlist   = false;
        _iIsoLevel     = unchecked( (IsolationLevel) (-1) );
      }
    }
    #endregion DB2ConnSettingsInternal

    #region DB2ConnSettings

    internal sealed partial class DB2ConnSettings
    {
      internal int _iConnectionTimeout;
      internal int _iServerCP;
      internal int _iQueryTimeout;
      internal string database;
      internal string database_ori;
      internal string userid;
      internal bool _bPersist;
      internal bool _bConnStrPwdEncrypt;
      internal bool _bconStrHasUID;
      internal int _iStaticLatch;
      internal bool _bNamedParameters;
      internal string _kwCLISchema;
      internal string _kwSysSchema;
      internal string _kwDBName;
      internal string _kwTableType;
      internal string _kwSchemaList;
      internal int _kwConvertToLong;
      internal int _kwGraphic;
      internal int _kwMapDate;
      internal int _kwMapTime;
      internal int _kwMapTimeStamp;
      // read by 009's DB2Connection and DB2ConnPool (connection string keywords)
      internal bool _bTrusted, _bDelimIdent, _bEnsureDefaultDFRM, _bHostVarParameters, _bRetrieveXmlInBinaryFormat, _bSkipSynonymProcessing, _bEnableEFCaseSensitivity;
      internal int _iConnectNodeNumber, _kwDB2Explain = -1;
      internal string _kwSessionTimeZone = string.Empty, _kwCurrentSQLID = string.Empty, _kwLibraryList, servertype, _szInternalProperty9;
      internal string _szPwd, _szTrustedUid = "", _szTrustedPwd = "", _szTrustedUrn = "", _szTargetPrincipal, _szCurrentSchema, _szCurrentPackageSet;
      internal string _szFetchBufferSize, _szCurrentFunctionPath, _szExtendedTableInfo, _szSSLServerCertificate, _szDb2dumpSQLCodes, _szDb2DumpSQLCodesInterval;
      internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.None;

      internal DB2ConnSettings()
      {
        _iConnectionTimeout  = 0;
        _iQueryTimeout       = -1;
        _bPersist            = false;
        _bConnStrPwdEncrypt  = true;
        _bconStrHasUID       = false;
        _iStaticLatch        = 0;
        _bNamedParameters    = true;
        _kwCLISchema         = null;
        _kwSysSchema         = null;
        _kwDBName            = null;
        _kwTableType         = null;
        _kwSchemaList        = null;
        _kwConvertToLong     = _IntKeyWordNotSet;
        _kwGraphic           = _IntKeyWordNotSet;
        _kwMapDate           = _IntKeyWordNotSet;
        _kwMapTime           = _IntKeyWordNotSet;
        _kwMapTimeStamp      = _IntKeyWordNotSet;
      }
    }
    #endregion DB2ConnSettings

    #region DB2NMPEventLogger

    internal sealed class DB2NMPEventLogger
    {
      #region Constructor
      public DB2NMPEventLogger() : this( "IBM DB2 .NET Data Provider" )  { }
      #endregion

      #region Fields
      private EventLog eventLog = null;
      #endregion

      #region Constructor
      public DB2NMPEventLogger( string logName )
      {
        if (!EventLog.SourceExists( logName ))
        {
          EventLog.CreateEventSource( logName, "Application" );
        }

        if (eventLog == null)
        {
          eventLog = new EventLog();

          eventLog.Source = logName;
        }

      }
      #endregion

      #region Methods

      public void WriteEntry( string msg, EventLogEntryType type )
      {
        try
        {
          eventLog.WriteEntry( msg, type );
        }
        catch
        {}
      }

      public void WriteEntry( string msg )
      {
        try
        {
          eventLog.WriteEntry( msg, EventLogEntryType.Information );
        }
        catch
        {}
      }

      #endregion Methods

    }
    #endregion DB2NMPEventLogger

#if false // DB2ConnWrapper, DB2ConnPoolWrapper, DB2SQLInitializeADONETParams, DB2_PROV_FUNC: built from 009 DB2/Core/DB2ConnPool.Wrappers.cs
    #region DB2ConnWrapper

    internal sealed partial class DB2ConnWrapper
    {
      internal IntPtr _hDbc = IntPtr.Zero;
      internal IntPtr _ppXADone = IntPtr.Zero;
      internal int _iLifetime;
      internal int _iCloseTimeLeft;
      internal bool _bInuse;
      internal bool _bFreeOnClose;
      internal bool _bNullConnect = false;
      internal bool _bXA;
      internal Guid _xID;
      internal bool _bRollbackOnDisconnect = false;
      internal DB2ConnPoolWrapper _pPool;
      internal DB2ConnWrapper _pNextConn;
      internal DB2ConnWrapper _pPrevConn;
      internal int _SetiInfoBitMask = 0;

      #region constructor / finalize

      internal DB2ConnWrapper( DB2ConnPoolWrapper pPool, bool bXA )
      {
        DB2Trace.FncEntry( 121 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnWrapper::DB2ConnWrapper" */ );

        _pPool = pPool;
        _bXA   = bXA;

        _bNullConnect = false;

        DB2Trace.FncRetcode( 121 );
      }

      ~DB2ConnWrapper()
      {
        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 122 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnWrapper::~DB2ConnWrapper" */ );
          DB2Trace.FncData( 122, 10, _hDbc );
        }

        if (_hDbc != IntPtr.Zero) Close( true );

        _pPool = null;

        DB2Trace.FncRetcode( 122 );
      }

      internal void Close( bool bDisposing )
      {
        DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
        Exception errException = null;

        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 125 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnWrapper::Close" */ );
          DB2Trace.FncData( 125, 888 );
          DB2Trace.FncData( 125, _hDbc.ToInt32()  );
        }

        try
        {
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLDisconnect( _hDbc );

          // An error on the SQLDisconnect does not stop the SQLFreeHandle below.
        }
        catch(Exception e)
        {
          DB2ConnPool.HandleUnknownErrors("SQLDisconnect (hDbc=" + _hDbc.ToInt32() + ")", e, true );
        }
        if (((int)rc) != (int) DB232.RETCODE.SUCCESS)
          errException = DB2Connection.HandleErrorStatic( _hDbc, DB232.SQL_HANDLE.DBC, rc, null );

        try
        {
            rc = ( DB232.RETCODE ) UnsafeNativeMethods.DB232.SQLFreeHandle ((ushort) DB232.SQL_HANDLE.DBC, _hDbc );

          if (((int)rc) != (int) DB232.RETCODE.SUCCESS)
            errException = DB2Connection.HandleErrorStatic( _hDbc, DB232.SQL_HANDLE.DBC, rc, null );
        }
        catch(Exception e)
        {
          DB2ConnPool.HandleUnknownErrors("SQLFreeHandle (hDbc=" + _hDbc.ToInt32() + ")", e, true );
        }

        if (!bDisposing)
        {
          if (DB2ConnPool._bPerfCounters)
          {
            Interlocked.Decrement( ref _iConnections );
            DB2ConnPool.perfCounterPooledAndNonPooledConnections.RawValue = _iConnections;
          }
        }

        _hDbc = IntPtr.Zero;

        DB2Trace.FncRetcode( 125 );

        if (!bDisposing)
        {
          if (errException != null)
            throw errException;
        }
      }
      #endregion constructor / finalize

      internal unsafe void CheckXACallbackFlag()
      {
        try
        {
          DB2Trace.FncEntry( 451 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnWrapper::CheckXACallbackFlag" */ );

          if (_ppXADone != IntPtr.Zero)
          {
            byte b = *(byte*)_ppXADone;

            if (DB2Trace.IsTraceOn())
            {
              DB2Trace.FncData( 451, 10, _hDbc );
              DB2Trace.FncData( 451, 11, (int)b );
            }

            if (b != 0)
            {
              _xID = Guid.Empty;
              *((sbyte*)_ppXADone) = 0;
            }
          }
        }
        finally
        {
          DB2Trace.FncRetcode( 451 );
        }
      }

      internal void MarshalConnectionParams(ref DB2SQLConnectADONETParams conParams, DB2Connection connection)
      {
        MarshalConnParamAnsi(ref conParams.pszDBMS,     ref _pPool._szServerType,           "DBMS_NAME");
        MarshalConnParamAnsi(ref conParams.pCLISchema,  ref connection._connSettings._kwCLISchema, "CLISCHEMA");
        MarshalConnParamAnsi(ref conParams.pSchemaList, ref connection._connSettings._kwSchemaList, "SCHEMALIST");
        MarshalConnParamAnsi(ref conParams.pDbName,     ref connection._connSettings._kwDbName,     "DBNAME");
        MarshalConnParamAnsi(ref conParams.pSysSchema,  ref connection._connSettings._kwSysSchema,  "SYSSCHEMA");
        MarshalConnParamAnsi(ref conParams.pTableType,  ref connection._connSettings._kwTableType,  "TABLETYPE");

        MarshalConnParamInt32(ref conParams.iGraphic,       ref connection._connSettings._kwGraphic,       "GRAPHIC");
        MarshalConnParamInt32(ref conParams.iConvertToLong, ref connection._connSettings._kwConvertToLong, "CONVERTTOLONG");
        MarshalConnParamInt32(ref conParams.iMapDate,       ref connection._connSettings._kwMapDate,       "MAPDATE");
        MarshalConnParamInt32(ref conParams.iMapTime,       ref connection._connSettings._kwMapTime,       "MAPTIME");
        MarshalConnParamInt32(ref conParams.iMapTimeStamp,  ref connection._connSettings._kwMapTimeStamp,  "MAPTIMESTAMP");
      }

      private void MarshalConnParamInt32(ref int connectReturnedValue, ref int targetManagedLocation, string paramName)
      {
        bool isTraceOn = DB2Trace.IsTraceOn();
        ulong pdcodePos = 0;
        if (isTraceOn) DB2Trace.PDEntry1(446825518u, 0x005, 0, (object)paramName);

        if (connectReturnedValue != DB2ConnPool._IntKeyWordNotSet)
        {
            if (targetManagedLocation != DB2ConnPool._IntKeyWordNotSet)
                targetManagedLocation = connectReturnedValue;
        }

        if (isTraceOn) DB2Trace.PDExit1(446825518u, 0, pdcodePos, 0xB, 0, targetManagedLocation);
      }

      private void MarshalConnParamAnsi(ref IntPtr keywordPtr, ref string targetManagedLocation, string paramName)
      {
        bool isTraceOn = DB2Trace.IsTraceOn();
        ulong pdcodePos = 0;
        if (isTraceOn) DB2Trace.PDEntry1(446825519u, 0x005, 0, (object)paramName);

        if (keywordPtr != IntPtr.Zero && targetManagedLocation == null)
        {
          string s = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(keywordPtr);

          if (s.Trim().Length > 0)
          {
            if (isTraceOn) DB2Trace.PDData1(446825519u, 10, 0x005, 0, (object) s);
            targetManagedLocation = s;
          }
        }
        if (isTraceOn) DB2Trace.PDExit(446825519u, 0, pdcodePos);
      }
    }
    #endregion DB2ConnWrapper

    #region DB2ConnPoolWrapper

    internal sealed class DB2ConnPoolWrapper
    {
      internal string _szConnectionString;
      internal string _userIdFromOs;
      internal int _iPoolConns;
      internal int _iFreeConns;
      internal int _iMaxPoolSize;
      internal int _iMinPoolSize;
      internal bool _bXA;
      internal bool _bconStrHasUID;
      internal IsolationLevel _default_isolevel = unchecked( (IsolationLevel) (-1) );
      internal DB2ConnWrapper _pFirstConn;
      internal DB2ConnWrapper _pLastConn;
      internal DB2ConnPoolWrapper _pNextPool;
      internal Mutex _mPool = null;
      internal WeakReference _wrPool = null;
      internal string _szServerType;

      #region constructor / finalize

      internal DB2ConnPoolWrapper( string szConnectionString, DB2ConnPoolWrapper pNextPool )
      {
        DB2Trace.FncEntry( 123 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::DB2ConnPoolWrapper" */ );

        _mPool = new Mutex();
        _wrPool = new WeakReference( _mPool );

        _szConnectionString = szConnectionString;
        _userIdFromOs  = null;
        _iPoolConns    = 0;
        _iFreeConns    = 0;
        _bXA           = false;
        _bconStrHasUID = false;
        _iMinPoolSize  = 0;
        _iMaxPoolSize  = 0;
        _pFirstConn    = null;
        _pLastConn     = null;
        _pNextPool     = pNextPool;
        _szServerType  = null;

        DB2Trace.FncRetcode( 123 );
      }

      ~DB2ConnPoolWrapper()
      {
        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 124 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::~DB2ConnPoolWrapper" */ );
          DB2Trace.FncData( 124, 10, _szConnectionString );
        }

        for( DB2ConnWrapper c = _pFirstConn;
            c != null;
            c = c._pNextConn )
        {
          DB2Trace.FncData( 124, 15, c._hDbc );

          c._pPool = null;
        }

        _mPool  = null;
        _wrPool = null;

        DB2Trace.FncRetcode( 124 );
      }
      #endregion constructor / finalize

      internal void UpdatePool( DB2ConnWrapper pConn )
      {
        bool isTraceOn = DB2Trace.IsTraceOn();
        ulong pdcodePos = 0;
        if (isTraceOn) DB2Trace.PDEntry(446825792u);

        _iFreeConns--;

        if( pConn._pNextConn != null )
        {
          DB2Trace.FncData( 1344 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::UpdatePool :" */, 104, pConn._hDbc );
          DB2Trace.FncData( 1344 /*TRC_DB2NMP */, 105, _pFirstConn._hDbc, _pLastConn._hDbc );

          if( pConn == _pFirstConn )
          {
            _pFirstConn = pConn._pNextConn;
            _pFirstConn._pPrevConn = null;
          }
          else
          {
            pConn._pPrevConn._pNextConn = pConn._pNextConn;
            pConn._pNextConn._pPrevConn = pConn._pPrevConn;
          }

          _pLastConn._pNextConn = pConn;
          pConn._pPrevConn = _pLastConn;
          pConn._pNextConn = null;

          _pLastConn = pConn;
        }

        if (DB2ConnPool._bPerfCounters)
        {
          Interlocked.Decrement( ref _iPooledConnections );
          DB2ConnPool.perfCounterPooledConnections.RawValue = _iPooledConnections;
        }

        if (isTraceOn) DB2Trace.PDExit(446825792u, 0, pdcodePos);
      }

      internal void FindConnWrapperWithSameXID(Guid xID, ref DB2ConnWrapper pConn )
      {
        bool isTraceOn = DB2Trace.IsTraceOn();
        ulong pdcodePos = 0;
        if (isTraceOn) DB2Trace.PDEntry(446825790u);

        DB2ConnWrapper pCurr = null;
        if (!DB2ConnPool._bPoolingNoXA)
        {
            if (isTraceOn) pdcodePos |= 0x1UL;
            pCurr = _pFirstConn;

            for (int i = 0; i < _iFreeConns; i++)
            {
                pCurr.CheckXACallbackFlag();

                if (pCurr._xID == xID)
                {
                    if (isTraceOn) pdcodePos |= 0x2UL;
                    pConn = pCurr;

                    break;
                }

                pCurr = pCurr._pNextConn;
            }
        }

        if (isTraceOn) DB2Trace.PDExit(446825790u, 0, pdcodePos);
      }

      internal void FindConnWrapperWithEmptyXID( ref DB2ConnWrapper pConn )
      {
        bool isTraceOn = DB2Trace.IsTraceOn();
        ulong pdcodePos = 0;
        if (isTraceOn) DB2Trace.PDEntry(446825791u);

        DB2ConnWrapper pCurr  = null;
        if (!DB2ConnPool._bPoolingNoXA)
        {
            if (isTraceOn) pdcodePos |= 0x1UL;
            pCurr = _pFirstConn;

            for (int i = 0; i < _iFreeConns; i++)
            {
                if (pCurr._xID == Guid.Empty)
                {
                    if (isTraceOn) pdcodePos |= 0x2UL;
                    pConn = pCurr;

                    break;
                }

                pCurr = pCurr._pNextConn;
            }
        }

        if (isTraceOn) DB2Trace.PDExit(446825791u, 0, pdcodePos);
      }

      #region Lock and unlock the pool

      internal void LockPool()
      {
        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 237 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::LockPool" */ );
          DB2Trace.FncDataPW( 237, 10, _szConnectionString );
        }

        _mPool.WaitOne();

        DB2Trace.FncRetcode( 237 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::LockPool" */ );
      }

      internal bool LockPool( TimeSpan WaitTime )
      {
        bool lockAcquired = false;

        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 237 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::LockPool" */ );
          DB2Trace.FncDataPW( 237, 10, _szConnectionString );
        }

        try
        {
          if (_mPool.WaitOne( WaitTime, false )) lockAcquired = true;
        }
        catch (AbandonedMutexException)
        {
          lockAcquired = true;
        }
        catch (Exception)
        {}

        DB2Trace.FncRetcode( 237 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::LockPool" */ );

        return lockAcquired;
      }

      internal void UnlockPool()
      {
        if (DB2Trace.IsTraceOn())
        {
          DB2Trace.FncEntry( 238 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::UnlockPool" */ );
          DB2Trace.FncDataPW( 238, 10, _szConnectionString );
        }

        _mPool.ReleaseMutex();

        DB2Trace.FncRetcode( 238 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnPoolWrapper::UnlockPool" */ );
      }

      #endregion Lock and unlock the pool
    }
    #endregion DB2ConnPoolWrapper

    #region Structs

    internal struct DB2SQLInitializeADONETParams
    {
      internal int iSize;
      internal int iSizeSqlocvcbx;
      internal int iSizeCSM_LOBPOSN;
      internal int iSizeCLI_FetchInfo;
      internal int iSizeDB2FetchScrollParameters;
      internal int iSizeDB2GetWorkingDataSetParameters;
      internal int iSizeDDHeader;
      internal int iSizeDDValue;
      internal int iSizeDDExtHeader;
      internal int iSizedb2_cs_cdpg;
      internal int iSizedb2_mvs_cdpg;
      internal int iSizedb_cdpg;
      internal int iSizeCLI_GETDATAINFO;
      internal int iSizeCLI_LOCATOR_ELEMENT;
      internal int iSizeCLIENT_LOCATOR_INFO;
      internal int iSizeDB2ParamInfo;
      internal int iSizeDB2DeleteWcoParameters;
      internal int iSizeDB2ExecResultSetParameters;
      internal int iSizeDB2BulkCopyFirstRowParameters;
      internal int iSizeDB2BulkCopyOneRowParameters;
      internal int iSizeDB2ExecDirectParameters;
      internal int iSizeDB2NmpSetiInfo;
      internal int iSizeDB2SQLConnectADONETParams;
      internal int iSizedb2UCDataInfoList;
      internal int iMajorVersion;
      internal int iMinorVersion;
      internal int iFixPackNum;
      internal int iBuildDate;
    }

    #endregion Structs

    #region Enums

    public enum DB2_PROV_FUNC
    {
      NONE          = 0,
      ENUMERATION   = 1,
      DISCOVERY     = 2,
      CREATEDB      = 4,
      DIRECTCONNECT = 8,
      ALLDEFINED    = 15,
      BADINIT       = 1073741824
    }

    #endregion Enums
#endif

    #region Methods

    #region LogEntry
    internal static void LogEntry( string msg )
    {
      if (_eventLog != null)
      {
        try
        {
          _eventLog.WriteEntry( msg, EventLogEntryType.Information );
        }
        catch
        {}
      }
    }

    internal static void LogEntry( string msg, EventLogEntryType type )
    {
      if (_eventLog != null)
      {
        try
        {
          _eventLog.WriteEntry( msg, type );
        }
        catch
        {}
      }
    }
    #endregion LogEntry

    #region Ctors and Dtors

    public DB2ConnPool()
    {
      DB2Trace.FncEntry(82 );

      GetDB2ConnPool();

      DB2Trace.FncRetcode(82, 0);
    }

    ~DB2ConnPool ()
    {
      DB2Trace.FncEntry(83 );

      FreeDB2ConnPool();

      DB2Trace.FncRetcode(83, 0);
    }

    #endregion Ctors and Dtors

    #region GetDB2ConnPool
    internal IntPtr GetDB2ConnPool()
    {
      DB232.RETCODE rc  = DB232.RETCODE.SUCCESS;
      DB232.RETCODE rc2 = DB232.RETCODE.SUCCESS;

      DB2Trace.FncEntry(86 );

      if (_hEnv == IntPtr.Zero)
      {
        lock (this)
        {
          // Check again inside the lock, so that only the first of several
          // concurrent threads does the initialization.
          if (_hEnv == IntPtr.Zero)
          {
            DB2Trace.ConsoleTraceSetting  = GetEnvVarBool("DB2NMPTRACE",        false);
            if (DB2Trace.ConsoleTraceSetting) DB2StringBuilderTS.bTS = GetEnvVarBool("DB2NMPTRACETS",false);
            _bPoolingMax                  = GetEnvVarBool("DB2NMPPOOLINGMAX",   true);
            _bPoolDump                    = GetEnvVarBool("DB2NMPPOOLDUMP",     false);
            _bPoolDumpReal                = GetEnvVarBool("DB2NMPPOOLDUMPREAL", false);
            _bPoolMemDump                 = GetEnvVarBool("DB2NMPPOOLMEMDUMP",  false);
            _bPoolingNoClose              = GetEnvVarBool("DB2NMPPOOLNOCLOSE",  false);
            _bPoolingDisable              = GetEnvVarBool("DB2NMPPOOLOFF",      false);
            if (_bPoolingDisable) _bPooling = false;
            _bPoolingNoXA                 = GetEnvVarBool("DB2NMPPOOLINGNOXA",  false);
            _bPoolSVT_T3                  = GetEnvVarBool("DB2NMP_SVT_T3",      false);
            if (!_bForceCTC) _bForceCTC   = GetEnvVarBool("DB2NMPFORCECTC",     false);
            if (GetEnvVarBool("DB2NMP_STATIC_LATCH", false))
              _iStaticLatchEnvVar = 1;
            else
              _iStaticLatchEnvVar = GetEnvVarInt("DB2NMP_STATIC_LATCH", 0);
            bool testconStruct            = GetEnvVarBool("DB2NMPCHECKSTRUCTS", false);

            UnsafeNativeMethods.DB2Interop.Init();

            DB2SQLInitializeADONETParams iparams = new DB2SQLInitializeADONETParams();
            iparams.iSize = Marshal.SizeOf(typeof(DB2SQLInitializeADONETParams));
            iparams.iSizeSqlocvcbx = -1;

            if (UnsafeNativeMethods.DB2Interop.bDB2ctc)
                _eProviderFunction = DB2_PROV_FUNC.NONE;
            else
                _eProviderFunction = (DB2_PROV_FUNC) UnsafeNativeMethods.DB2Interop.iMask;

            DB2Trace.CheckDB2Trace();

            String iInitStr =
              " DateTime " + DateTime.Now +
              " Process " + Process.GetCurrentProcess().Id +
              " Thread " + AppDomain.GetCurrentThreadId() +
              " AppDomain " + AppDomain.CurrentDomain;

            DB2Trace.FncData(86, 5, _hEnv );

            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLInitializeADONET(out _hEnv, out _hEnvMemPool,
                                                             iInitStr, iInitStr.Length * 2, ref iparams);

            DB2Trace.FncData(86, 10, _hEnv );
            DB2Trace.FncData(86, 11, _hEnvMemPool );
            IsCscInitialized = iparams.isCscInitialized != 0;
            _bCscIsOPMEIControllerSpecified = iparams.isOPMEIControllerSpecified != 0;
            _bCscIsPushDownEnabled = iparams.isCscPushdownEnabled != 0;

            String msg = "";

            if (iparams.iSize != Marshal.SizeOf( typeof(DB2SQLInitializeADONETParams) ))
            {
              msg = iparams.iSize + ", " + Marshal.SizeOf( typeof(DB2SQLInitializeADONETParams) );
              throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                        "0",
                        msg);
            }
            else
            {
              if (iparams.iMajorVersion != 9 ||
                  iparams.iMinorVersion != 1 ||
                  iparams.iFixPackNum   != 4 )
              {
                int sqlcode = (int)IException.MSG.DB2_INITIALIZATION_FAILED + (int)DB232.RETCODE.ERROR;

                string actual =  iparams.iMajorVersion.ToString() + "." + iparams.iMinorVersion.ToString() + "." + iparams.iFixPackNum.ToString();
                string expected = "9" + "." + "1" + "." + "4";
                throw ADP.InitializationFailed( sqlcode, actual, expected );
              }

              if (iparams.iBuildDate != 20071029)
              {
                DB2Trace.FncData(86, 150, iparams.iBuildDate, 20071029);
              }
            }

            if (testconStruct && iparams.iSizeSqlocvcbx != -1)
            {
              if (iparams.iSizeSqlocvcbx != Marshal.SizeOf( typeof(Sqlocvcbx) ))
              {
                msg = iparams.iSizeSqlocvcbx + ", " + Marshal.SizeOf( typeof(Sqlocvcbx) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "1",
                          msg);
              }
              if (iparams.iSizeCSM_LOBPOSN != Marshal.SizeOf( typeof(CSM_LOBPOSN) ))
              {
                msg = iparams.iSizeCSM_LOBPOSN + ", " + Marshal.SizeOf( typeof(CSM_LOBPOSN) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "2",
                          msg);
              }

              if (iparams.iSizeCLI_FetchInfo != Marshal.SizeOf( typeof(CLI_FetchInfo) ))
              {
                msg = iparams.iSizeCLI_FetchInfo + ", " + Marshal.SizeOf( typeof(CLI_FetchInfo) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "3",
                          msg);
              }
              if (iparams.iSizeDB2FetchScrollParameters != Marshal.SizeOf( typeof(DB2FetchScrollParameters) ))
              {
                msg = iparams.iSizeDB2FetchScrollParameters + ", " + Marshal.SizeOf( typeof(DB2FetchScrollParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "4",
                          msg);
              }
              if (iparams.iSizeDB2GetWorkingDataSetParameters != Marshal.SizeOf( typeof(DB2GetWorkingDataSetParameters) ))
              {
                msg = iparams.iSizeDB2GetWorkingDataSetParameters + ", " + Marshal.SizeOf( typeof(DB2GetWorkingDataSetParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "5",
                          msg);
              }
              if (iparams.iSizeDDHeader != Marshal.SizeOf( typeof(DDHeader) ) + Marshal.SizeOf( typeof(DDValue) ))
              {
                msg = iparams.iSizeDDHeader + ", " + ( Marshal.SizeOf( typeof(DDHeader) ) + Marshal.SizeOf( typeof(DDValue) ) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "6",
                          msg);
              }
              if (iparams.iSizeDDValue != Marshal.SizeOf( typeof(DDValue) ))
              {
                msg = iparams.iSizeDDValue + ", " + Marshal.SizeOf( typeof(DDValue) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "7",
                          msg);
              }
              if (iparams.iSizeDDExtHeader != Marshal.SizeOf( typeof(DDExtHeader) ))
              {
                msg = iparams.iSizeDDExtHeader + ", " + Marshal.SizeOf( typeof(DDExtHeader) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "8",
                          msg);
              }
              if (iparams.iSizedb2_cs_cdpg != Marshal.SizeOf( typeof(db2_cs_cdpg) ))
              {
                msg = iparams.iSizedb2_cs_cdpg + ", " + Marshal.SizeOf( typeof(db2_cs_cdpg) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "9",
                          msg);
              }
              if (iparams.iSizedb2_mvs_cdpg != Marshal.SizeOf( typeof(db2_mvs_cdpg) ))
              {
                msg = iparams.iSizedb2_mvs_cdpg + ", " + Marshal.SizeOf( typeof(db2_mvs_cdpg) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "10",
                          msg);
              }
              if (iparams.iSizedb_cdpg != Marshal.SizeOf( typeof(db_cdpg) ))
              {
                msg = iparams.iSizedb_cdpg + ", " + Marshal.SizeOf( typeof(db_cdpg) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "11",
                          msg);
              }
              if (iparams.iSizeCLI_GETDATAINFO != Marshal.SizeOf( typeof(CLI_GETDATAINFO) ))
              {
                msg = iparams.iSizeCLI_GETDATAINFO + ", " + Marshal.SizeOf( typeof(CLI_GETDATAINFO) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "12",
                          msg);
              }
              if (iparams.iSizeCLI_LOCATOR_ELEMENT != Marshal.SizeOf( typeof(CLI_LOCATOR_ELEMENT) ))
              {
                msg = iparams.iSizeCLI_LOCATOR_ELEMENT + ", " + Marshal.SizeOf( typeof(CLI_LOCATOR_ELEMENT) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "13",
                          msg);
              }
              if (iparams.iSizeCLIENT_LOCATOR_INFO != Marshal.SizeOf( typeof(CLIENT_LOCATOR_INFO) ))
              {
                msg = iparams.iSizeCLIENT_LOCATOR_INFO + ", " + Marshal.SizeOf( typeof(CLIENT_LOCATOR_INFO) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "14",
                          msg);
              }
              if (iparams.iSizeDB2ParamInfo != Marshal.SizeOf( typeof(DB2ParamInfo) ))
              {
                msg = iparams.iSizeDB2ParamInfo + ", " + Marshal.SizeOf( typeof(DB2ParamInfo) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "15",
                          msg);
              }
              if (iparams.iSizeDB2DeleteWcoParameters != Marshal.SizeOf( typeof(DB2DeleteWcoParameters) ))
              {
                msg = iparams.iSizeDB2DeleteWcoParameters + ", " + Marshal.SizeOf( typeof(DB2DeleteWcoParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "16",
                          msg);
              }
              if (iparams.iSizeDB2ExecResultSetParameters != Marshal.SizeOf( typeof(DB2ExecResultSetParameters) ))
              {
                msg = iparams.iSizeDB2ExecResultSetParameters + ", " + Marshal.SizeOf( typeof(DB2ExecResultSetParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "17",
                          msg);
              }
              if (iparams.iSizeDB2BulkCopyFirstRowParameters != Marshal.SizeOf( typeof(DB2BulkCopyFirstRowParameters) ))
              {
                msg = iparams.iSizeDB2BulkCopyFirstRowParameters + ", " + Marshal.SizeOf( typeof(DB2BulkCopyFirstRowParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "18",
                          msg);
              }
              if (iparams.iSizeDB2BulkCopyOneRowParameters != Marshal.SizeOf( typeof(DB2BulkCopyOneRowParameters) ))
              {
                msg = iparams.iSizeDB2BulkCopyOneRowParameters + ", " + Marshal.SizeOf( typeof(DB2BulkCopyOneRowParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "19",
                          msg);
              }
              if (iparams.iSizeDB2ExecDirectParameters != Marshal.SizeOf( typeof(DB2ExecDirectParameters) ))
              {
                msg = iparams.iSizeDB2ExecDirectParameters + ", " + Marshal.SizeOf( typeof(DB2ExecDirectParameters) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "20",
                          msg);
              }
              if (iparams.iSizeDB2NmpSetiInfo != Marshal.SizeOf( typeof(DB2NmpSetiInfo) ))
              {
                msg = iparams.iSizeDB2NmpSetiInfo + ", " + Marshal.SizeOf( typeof(DB2NmpSetiInfo) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "21",
                          msg);
              }
              if (iparams.iSizeDB2SQLConnectADONETParams != Marshal.SizeOf( typeof(DB2SQLConnectADONETParams) ))
              {
                msg = iparams.iSizeDB2SQLConnectADONETParams + ", " + Marshal.SizeOf( typeof(DB2SQLConnectADONETParams) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "22",
                          msg);
              }
              if (iparams.iSizedb2UCDataInfoList != Marshal.SizeOf( typeof(db2UCDataInfoList) ))
              {
                msg = iparams.iSizedb2UCDataInfoList + ", " + Marshal.SizeOf( typeof(db2UCDataInfoList) );
                throw ADP.InitializationFailed( (int)IException.MSG.CLIENT_OBJ_ERROR + (int)DB232.RETCODE.ERROR,
                          "23",
                          msg);
              }
            }

            if (rc != DB232.RETCODE.SUCCESS)
              throw ODC.CantAllocateEnvironmentHandle(rc2);

            _iRefcount        = 0;
            _iConnections     = 0;
            _iPooledConnections = 0;
            _iPeakPooled      = 0;
            _iPools           = 0;
            _pFirstPool       = null;
            _mEntirePool      = new Mutex();
            _mCryptoMutex     = new Mutex();
            _buffer           = new CNativeBuffer(16);

            if (!_bTimerNotNeeded)
            {
              _mTimerState      = new CheckCloseState();
              _mTimerState._buffer = _buffer;
              _mTimerDelegate   = new TimerCallback(CheckClose);
              _mCloseTimer      = new System.Threading.Timer( _mTimerDelegate,
                                                               _mTimerState, // State Object for Delegate callback
                                                               iTimerCheckTime, //timer to fire up
                                                               iTimerCheckTime  //interval
                                                             );
            }
            _parserConnectionString        = new Regex(regexConnectionString, RegexOptions.ExplicitCapture);
            _parserConnectionStringPwd     = new Regex(regexConnectionStringPwd, RegexOptions.ExplicitCapture);
            _parserConnectionStringPassword = new Regex(regexConnectionStringPassword, RegexOptions.ExplicitCapture);

            // For the connection string password encription.

            _des = new DESCryptoServiceProvider();

            // _Key is 32 bytes long. Only the 8 bytes starting at offset 12 are used for encryption

            byte[] key = new byte[8];
            // An all-zero key is a weak DES key, which the Key setter rejects: one is drawn per process.
            RandomNumberGenerator.Create().GetBytes(_Key);
            Array.Copy( (Array) _Key, 12, (Array) key, 0, 8);
            _des.Key = key;
            _des.IV = _IV;

            // Performance Counters
            PerformanceCounterPermission perfCounterPermission = new PerformanceCounterPermission();
            perfCounterPermission.Assert();
            try
            {
              perfCounterPooledAndNonPooledConnections = new PerformanceCounter( ".NET CLR Data", "SqlClient: Current # pooled and nonpooled connections", "defaultdomain", false );
            }
            catch
            {
                DB2Trace.FncData(86, 77);
                _bPerfCounters = false;
            }

            if (_bPerfCounters)
            {
              perfCounterPooledConnections = new PerformanceCounter( ".NET CLR Data", "SqlClient: Current # pooled connections", "defaultdomain", false );
              perfCounterNumberOfPools = new PerformanceCounter( ".NET CLR Data", "SqlClient: Current # connection pools", "defaultdomain", false );
              perfCounterMaxPooledConnections = new PerformanceCounter( ".NET CLR Data", "SqlClient: Peak # pooled connections", "defaultdomain", false );
              perfCounterTotalFailedConnects = new PerformanceCounter( ".NET CLR Data", "SqlClient: Total # failed connects", "defaultdomain", false );
              perfCounterTotalFailedCommands = new PerformanceCounter( ".NET CLR Data", "SqlClient: Total # failed commands", "defaultdomain", false );

              perfCounterPooledAndNonPooledConnections.RawValue = 0;
              perfCounterPooledConnections.RawValue = 0;
              perfCounterNumberOfPools.RawValue = 0;
              perfCounterMaxPooledConnections.RawValue = 0;
              perfCounterTotalFailedConnects.RawValue = 0;
              perfCounterTotalFailedCommands.RawValue = 0;
            }
          }
        }
      }

      Interlocked.Increment( ref _iRefcount );

      DB2Trace.FncData(86, 254, _hEnv, _iRefcount );
      DB2Trace.FncRetcode(86, 0);

      return _hEnv;
    }
    #endregion GetDB2ConnPool

    #region FreeDB2ConnPool
    internal static void FreeDB2ConnPool()
    {
      DB2Trace.FncEntry(87 );

      if (Interlocked .Decrement(ref _iRefcount)  == 0)
      {
        if (_mCloseTimer != null)
        {
          _mCloseTimer.Dispose();
          _mCloseTimer = null;
          _mTimerState = null;
        }

        _parserConnectionString        = null;
        _parserConnectionStringPwd     = null;
        _parserConnectionStringPassword = null;

        _eventLog = null;
        if (_DebuggerSupportDebugStrMemory != IntPtr.Zero)
        {
          SafeNativeMethods.CloseHandle(_DebuggerSupportDebugStrMemory);
          _DebuggerSupportDebugStrMemory = IntPtr.Zero;
        }
        if (_DebuggerSupportConnectMemory != IntPtr.Zero)
        {
          SafeNativeMethods.CloseHandle(_DebuggerSupportConnectMemory);
          _DebuggerSupportConnectMemory = IntPtr.Zero;
        }

        if (perfCounterPooledAndNonPooledConnections != null)
        {
          perfCounterPooledAndNonPooledConnections.Close();
          perfCounterPooledAndNonPooledConnections = null;
        }

        if (perfCounterPooledConnections != null)
        {
          perfCounterPooledConnections.Close();
          perfCounterPooledConnections = null;
        }

        if (perfCounterNumberOfPools != null)
        {
          perfCounterNumberOfPools.Close();
          perfCounterNumberOfPools = null;
        }

        if (perfCounterMaxPooledConnections != null)
        {
          perfCounterMaxPooledConnections.Close();
          perfCounterMaxPooledConnections = null;
        }

        if (perfCounterTotalFailedConnects != null)
        {
          perfCounterTotalFailedConnects.Close();
          perfCounterTotalFailedConnects = null;
        }

        if (perfCounterTotalFailedCommands != null)
        {
          perfCounterTotalFailedCommands.Close();
          perfCounterTotalFailedCommands = null;
        }

        if (_hEnvMemPool != IntPtr.Zero)
            UnsafeNativeMethods.DB232.SQLFreeMemPoolADONET(_hEnvMemPool);

        _hEnvMemPool = IntPtr.Zero;

        DB2Trace.FncData(87, 10, _hEnv );
        UnsafeNativeMethods.DB232.SQLFreeHandle((short)DB232.SQL_HANDLE.ENV, _hEnv);

        if (_mEntirePool != null)
        {
          _mEntirePool.Close();
          _mEntirePool = null;
        }

        if (_mCryptoMutex != null)
        {
          _mCryptoMutex.Close();
          _mCryptoMutex = null;
        }

        if (_DebuggerSupportGeneratedIdMutex != null)
        {
          _DebuggerSupportGeneratedIdMutex.Close();
          _DebuggerSupportGeneratedIdMutex = null;
        }

        DB2Trace.CloseTraceConsole();
        _hEnv = IntPtr.Zero;

        // The environment handle is gone, so let DB2Connection reset its pool reference.
        DB2Connection.ResetConnPoolRef();
      }

      DB2Trace.FncData(87, 20, _iRefcount );
      DB2Trace.FncRetcode(87, 0);
    }
    #endregion FreeDB2ConnPool

    #region CheckInTransaction
    private void CheckInTransaction( DB2ConnSettingsInternal pSettingsInternal, ref bool bInTxn, ref object oTxn, ref Guid xID )
    {
      DB2Trace.FncEntry( 453 );

      bInTxn =  ContextUtil.IsInTransaction;

      DB2Trace.FncData( 453, 10, bInTxn );

      // If in a COM+ transaction and we have to enlist,
      // or if we have an SQL transaction and we are skipping that enlist
      if (bInTxn || pSettingsInternal._bSkipEnlist)
      {
        DB2Trace.FncData( 453, 20, pSettingsInternal._bSkipEnlist );

        if (!pSettingsInternal._bSkipEnlist)
        {
          try
          {
            oTxn  = ContextUtil.Transaction; // Get the transaction object of the COM+ context
            xID   = ContextUtil.TransactionId; // Get Guid XID of the distributed transaction

            DB2Trace.FncData( 453, 30, xID.ToString() );

            if ((oTxn != null) && DB2Trace.IsTraceOn())
            {
              IntPtr pITransaction = Marshal.GetIUnknownForObject(oTxn);

              DB2Trace.FncData( 453, 40, pITransaction );

              Marshal.Release(pITransaction);
            }
          }
          catch (Exception e)
          {
            throw ADP.TraceException( e );
          }
        }
        else
          bInTxn = true;  // enlistment is skipped with Enlist=false
      }
      else
      {
        if (pSettingsInternal._iIsoLevel != unchecked( (IsolationLevel) (-1) ))
        {
          DB2Trace.FncData( 453, 50, pSettingsInternal._iIsoLevel.ToString() /*"S" */ );
          throw ODC.InvalidArgument();
        }
      }

      DB2Trace.FncRetcode( 453, bInTxn);
    }
    #endregion CheckInTransaction

#if false // Open, IsXAConnection, RealClose, ReplaceConnectionStringParms: built from 009 DB2/Core/DB2ConnPool.cs, DB2ConnPool.ConnectionString.cs
    #region Open

        internal IntPtr Open(DB2Connection connection, string szConnectionStringIn, ref DB2ConnSettings ppSettings, ref object ppConn)
        {
            bool isTraceOn = DB2Trace.IsTraceOn();
            ulong pdcodePos = 0;
            if (isTraceOn) DB2Trace.PDEntry(446824532u);

            bool bInTxn = false;
            string szConnectionString;
            DB2ConnPoolWrapper pCurr;
            DB2ConnWrapper pConn  = null;
            DB2ConnSettingsInternal pSettingsInternal = new DB2ConnSettingsInternal();
            bool bXA    = false;
            bool bEnlist  = false;
            bool bFound   = false;
            Guid xID   = Guid.Empty;
            string osUID = null;
            object oTxn = null;
            DB232.RETCODE rc = DB232.RETCODE.SUCCESS;


            //Replace connection string values and parse the connection string extended keywords
            szConnectionString = ReplaceConnectionStringParms(szConnectionStringIn, ref ppSettings, ref pSettingsInternal );
            connection._UserId = ppSettings.userid;

            if (!connection._bNullConnect)
            {
                if (isTraceOn) pdcodePos |= 0x1UL;

                // COM+ services, distributed transactions
                CheckInTransaction( pSettingsInternal, ref bInTxn, ref oTxn, ref xID );              
            }
            _mEntirePool.WaitOne();

            //
            // If the connection string holds no UID, the current Windows user
            // is taken as the user id of the connection.
            //
            if (!ppSettings._bconStrHasUID)
            {
                if (isTraceOn) pdcodePos |= 0x4UL;

                SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
                sp.Assert();

                osUID = WindowsIdentity.GetCurrent().Name;
                DB2Trace.FncData( 84, 33, osUID);
                connection._UserId = osUID;
            }

            // Strip the domain part of the user id
            if (connection._UserId != null && connection._UserId.LastIndexOf('\\') != -1)
            {
                connection._UserId = connection._UserId.Substring(connection._UserId.LastIndexOf('\\') + 1);
                DB2Trace.FncData( 84, 34, connection._UserId);
            }

            pCurr = _pFirstPool;
            while (pCurr != null)
            {
                DB2Trace.FncDataPW( 84, 10, pCurr._szConnectionString );
                DB2Trace.FncData(   84, 11, pCurr._bXA );

                if (pCurr._szConnectionString == szConnectionString &&
                    pCurr._bXA == bXA)
                {
                    if (ppSettings._bconStrHasUID ||
                        (!pCurr._bconStrHasUID && osUID == pCurr._userIdFromOs))
                    {
                        if (isTraceOn) pdcodePos |= 0x40UL;
                        break;
                    }
                }

                pCurr = pCurr._pNextPool;
            }

            if (pCurr == null)
            {
                pCurr = new DB2ConnPoolWrapper(szConnectionString, _pFirstPool);

                // if XA mode is requested create a pool with the attribute _bXA = true
                // so that transactional connections only come from pools with _bXA = true and
                // non-transactional ones from pools with _bXA = false.
                if (bXA)
                {
                  if (isTraceOn) pdcodePos |= 0x400UL;
                  pCurr._bXA = true;
                }

                pCurr._bconStrHasUID = ppSettings._bconStrHasUID;

                // If the UID is not in the connection string, tie the pool to the OS user
                if (!pCurr._bconStrHasUID)
                {
                    if (isTraceOn) pdcodePos |= 0x1000UL;
                    pCurr._userIdFromOs = osUID;
                }

                _pFirstPool = pCurr;
                _iPools++;

                if (_bPerfCounters)
                {
                    if (isTraceOn) pdcodePos |= 0x4000UL;
                    perfCounterNumberOfPools.RawValue = _iPools;
                }

                DB2Trace.FncDataPW( 84, 20, szConnectionString );
            }

            pCurr.LockPool();
            _mEntirePool.ReleaseMutex();

            if (pSettingsInternal._iMinPoolSize != -1)
                pCurr._iMinPoolSize = pSettingsInternal._iMinPoolSize;

            if (pSettingsInternal._iMaxPoolSize != -1)
                pCurr._iMaxPoolSize = pSettingsInternal._iMaxPoolSize;

            if (pSettingsInternal._iPooling != -1 && !_bPoolingDisable)
              _bPooling = (pSettingsInternal._iPooling == ((int)OnOffTypes.ON)) ? true : false;

            DB2Trace.FncData( 84, 100, pCurr._iPoolConns, pCurr._iFreeConns );
            if (pCurr._iFreeConns > 0)
            {
              if (isTraceOn) pdcodePos |= 0x100000UL;
              pConn = pCurr._pFirstConn;

              if (bXA)
              {
                if (isTraceOn) pdcodePos |= 0x200000UL;

                if (!_bPoolingNoXA)
                {
                  if (isTraceOn) pdcodePos |= 0x400000UL;

                  for (int i = 0; (i < pCurr._iFreeConns) && !bFound; i++)
                  {
                    pConn.CheckXACallbackFlag();

                    if (pConn._xID == xID)
                      bFound = true;
                    else
                    {
                      DB2Trace.FncData( 84, 101, pConn._xID, _buffer );
                      pConn = pConn._pNextConn;
                    }
                  }

                  if (!bFound)
                  {
                    if (isTraceOn) pdcodePos |= 0x1000000UL;

                    pConn = pCurr._pFirstConn;
                    for (int i = 0; i < pCurr._iFreeConns; i++)
                    {
                      if (pConn._xID == Guid.Empty)
                      {
                        bFound = true;
                        break;
                      }

                      pConn = pConn._pNextConn;
                    }

                    if (xID != Guid.Empty)
                      bEnlist = true;
                  }

                  DB2Trace.FncData( 84, 103, bEnlist );
                }
              }
              else
                bFound = true;

              if (bFound)
                pCurr.UpdatePool(pConn);
            }

            if (!bFound)
            {
              if (isTraceOn) pdcodePos |= 0x40000000UL;

              if (_bPooling &&
                  pCurr._iMaxPoolSize != 0)
              {
                if (pCurr._iPoolConns >= pCurr._iMaxPoolSize)
                {
                  bool bHaveLock = false;

                  //  Wait for a conn to become available
                  DateTime end = DateTime.Now.AddSeconds( ppSettings._iConnectionTimeout );
                  while(true)
                  {
                    if( !(end.Subtract( DateTime.Now ).TotalMilliseconds > 0 ) )
                    {
                      DB2Trace.FncData( 84, 207, pCurr._iMaxPoolSize );
                      if( !bHaveLock )
                        pCurr.UnlockPool();
                      throw ADP.PoolFull();
                    }
                    if( bHaveLock  && !pCurr.LockPool( end.Subtract( DateTime.Now ) ) )
                      throw ADP.PoolFull(); // Its just like the old behaviour
                    if( pCurr._iPoolConns < pCurr._iMaxPoolSize || pCurr._iFreeConns > 0 )
                    {
                      if (pCurr._iFreeConns > 0)
                      {
                        if (isTraceOn) pdcodePos |= 0x2000000UL;
                        pConn = pCurr._pFirstConn;

                        if (bXA)
                        {
                          if (isTraceOn) pdcodePos |= 0x4000000UL;

                          if (!_bPoolingNoXA)
                          {
                            if (isTraceOn) pdcodePos |= 0x8000000UL;

                            for (int i = 0; (i < pCurr._iFreeConns) && !bFound; i++)
                            {
                              pConn.CheckXACallbackFlag();

                              if (pConn._xID == xID)
                                bFound = true;
                              else
                              {
                                DB2Trace.FncData( 84, 101, pConn._xID, _buffer );
                                pConn = pConn._pNextConn;
                              }
                            }

                            if (!bFound)
                            {
                              if (isTraceOn) pdcodePos |= 0x10000000UL;

                              pConn = pCurr._pFirstConn;
                              for (int i = 0; i < pCurr._iFreeConns; i++)
                              {
                                if (pConn._xID == Guid.Empty)
                                {
                                  bFound = true;
                                  break;
                                }

                                pConn = pConn._pNextConn;
                              }

                              if (xID != Guid.Empty)
                                bEnlist = true;
                            }

                            DB2Trace.FncData( 84, 103, bEnlist );
                          }
                        }
                        else
                          bFound = true;

                        if (bFound)
                          pCurr.UpdatePool(pConn);
                      }
                      break;
                    }
                    pCurr.UnlockPool();
                    bHaveLock = true;

                    Thread.Sleep(100);
                  }
                }
              }
            }

            if (!bFound)
            {
                bool isTraceDump = DB2Trace.IsTraceOn();
                try
                {
                    pConn = new DB2ConnWrapper(pCurr, bXA);
                } 
                catch (Exception e)
                {
                    pCurr.UnlockPool();
                    throw ADP.TraceException( e );
                }
                if( isTraceDump ) ValidatePool( pCurr, 900, 84 /*TRC_DB2ConnPool*/ );

                pCurr._iPoolConns++;

                pCurr.UnlockPool();

                try
                {
                    pConn.Open(szConnectionString, pSettingsInternal._iIsoLevel, ppSettings._iQueryTimeout, connection, ref ppSettings._iConnectionTimeout, ref ppSettings._iServerCP);
                }
                catch (Exception e) 
                {
                    pCurr.LockPool();
                    pCurr._iPoolConns--;
                    pCurr.UnlockPool();
                    throw e;
                }

                pCurr.LockPool();
                if( isTraceDump ) ValidatePool( pCurr, 910, 84 /*TRC_DB2ConnPool*/ );

                if (bXA &&
                    !pSettingsInternal._bSkipEnlist )
                  bEnlist = true;

                if (pCurr._pLastConn != null)
                  pCurr._pLastConn._pNextConn = pConn;

                pConn._pPrevConn  = pCurr._pLastConn;
                pConn._pNextConn  = null;
                pCurr._pLastConn  = pConn;

                if (pCurr._pFirstConn == null)
                {
                  if (isTraceOn) pdcodePos |= 0x4UL;

                  pCurr._pFirstConn = pConn;
                }

                if( isTraceDump ) ValidatePool( pCurr, 940, 84 /*TRC_DB2ConnPool*/ );

                if (_bPoolDumpReal)
                  DumpPool(_buffer);
            }

            pConn._bInuse = true;
            connection._dbcWrapper._pConn = this;

            pCurr.UnlockPool();

            if (bFound)
            {
              if (isTraceOn) pdcodePos |= 0x20000UL;

              // We can't do this while locking the mutex because every connect sets the
              //   isolation level, turning what used to be a single API call per connect
              //   into 3 inter-process communications per connect.
              connection._default_isolevel = pCurr._default_isolevel;

              if (pSettingsInternal._iIsoLevel != unchecked( (IsolationLevel) (-1) ))
              {
                if (isTraceOn) pdcodePos |= 0x40000UL;
                connection.SetIsolationLevel( pSettingsInternal._iIsoLevel, pConn._hDbc );
              }
              else
              {
                if (isTraceOn) pdcodePos |= 0x80000UL;
                connection._current_isolevel = connection._default_isolevel;
              }
            }

            pConn._bFreeOnClose = !_bPooling;
            pConn._iLifetime    = pSettingsInternal._iLifetime;

            if (bEnlist)
            {
              if (isTraceOn) pdcodePos |= 0x100UL;

              pConn._xID = xID;
              DB2Trace.FncData( 84, 159, pConn._xID, _buffer );

              rc = DB232.RETCODE.SUCCESS;
              System.IntPtr java_lang_Object_ptr = System.IntPtr.Zero;
              try
              {
                  java_lang_Object_ptr = Marshal.GetIUnknownForObject(oTxn);
                  rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc,
                                     (int)DB232.SQL_ATTR.ENLIST_IN_XA,
                                                   java_lang_Object_ptr, 0);
                  if (rc != DB232.RETCODE.SUCCESS)
                    connection.HandleError( pConn._hDbc, DB232.SQL_HANDLE.DBC, rc );

                connection._bIsEnlistedInDTC = true;

            }
            catch (Exception e)
            {
              throw ADP.TraceException(e);
            }
                finally
                {
                    DB2Trace.FncData( 84, 209, rc );
                    if (java_lang_Object_ptr != System.IntPtr.Zero)
                    {
                        int refCount = Marshal.Release (java_lang_Object_ptr);
                        if (refCount < 0)
                        {
                            string strMsg = "ConnPool.Open - Marshal.Release  returned refCount of " + refCount.ToString() + " (it must be 0 or greater!) ";
                            DB2ConnPool.LogEntry (strMsg, EventLogEntryType.Warning);
                        }
                    } // if
                } // finally

            }
            else if (bXA &&
                     pSettingsInternal._bSkipEnlist)
            {
              rc = DB232.RETCODE.SUCCESS;
              try
              {
                rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW( pConn._hDbc,
                                                       (int) DB232.SQL_ATTR.DISABLE_ALL_XA_SUPPORT,
                                                       IntPtr.Zero, 0);
                if (rc != DB232.RETCODE.SUCCESS)
                  connection.HandleError( pConn._hDbc, DB232.SQL_HANDLE.DBC, rc );
              }
              catch (Exception e)
              {
                throw ADP.TraceException(e);
              }
              finally
              {}
            }

            // Light cursors are not set for IDS and SQLDS servers.
            if (!(pCurr._szServerType.StartsWith("IDS") || pCurr._szServerType.StartsWith("SQLDS")))
            {
                rc = DB232.RETCODE.SUCCESS;
                try
                {
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc,
                         (int)DB232.SQL_ATTR.USE_LIGHT_CURSORS, IntPtr.Zero, 0);
                    if (rc != DB232.RETCODE.SUCCESS)
                      connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                }
                catch (Exception e)
                {
                    throw ADP.TraceException(e);
                }
            }

            if (_bPoolDump)
              DumpPool(_buffer);

            ppConn = pConn;

            if (isTraceOn) DB2Trace.PDExit1(446824532u, 0, pdcodePos, 0x1, 0, pConn._hDbc);
            return pConn._hDbc;
        }
        #endregion Open

        #region IsXAConnection()
        internal bool IsXAConnection( object pObject )
        {
          return ((DB2ConnWrapper)pObject)._bXA;
        }
        #endregion

    #region RealClose
    private static void RealClose(DB2ConnWrapper pConn, CNativeBuffer buffer )
    {
      DB2ConnPoolWrapper pCurr = pConn._pPool;

      DB2Trace.FncEntry(107);

      if (pCurr != null)
      {
        if( DB2Trace.IsTraceOn() ) ValidatePool( pCurr, 710, 107 /*TRC_DB2ConnPool*/ );

        if (pConn._pPrevConn != null)
          pConn._pPrevConn._pNextConn = pConn._pNextConn;
        else
          pCurr._pFirstConn = pConn._pNextConn;

        if (pConn._pNextConn != null)
          pConn._pNextConn._pPrevConn = pConn._pPrevConn;
        else
          pCurr._pLastConn = pConn._pPrevConn;

        pCurr._iPoolConns--;

        if( DB2Trace.IsTraceOn() ) ValidatePool( pCurr, 740, 107 /*TRC_DB2ConnPool*/ );

        pCurr.UnlockPool();
      }

      pConn.Close(false);

      if (_bPoolDumpReal && buffer != null)
        DumpPool( buffer );
      DB2Trace.FncRetcode(107, 0);
    }
    #endregion RealClose

    #region ReplaceConnectionStringParms
    internal static string ReplaceConnectionStringParms(string szValue, ref DB2ConnSettings pSettings, ref DB2ConnSettingsInternal pSettingsInternal)
    {
      StringBuilder szBuffer = new StringBuilder("");
      string szConnectionString = null;
      string szDatabaseValue = null;
      string szDatabaseValue_Ori = null;
      int iTemp;
      double dTimeOut;
      bool bDatabaseKeyFound = false;
      bool bhostNameKeyFound = false;
      char[] delimSpace = {'\'', '"', '=', ';', '(', ')', '+', '|', ' '};
      DB2ConnSettings localconnSetting = new DB2ConnSettings();
      DB2ConnSettingsInternal localconnSettingInternal = new DB2ConnSettingsInternal();

      DB2Trace.FncEntry(95 /*TRC_DB2Connection, TRC_INTLCODE, "DB2ConnPool:ReplaceConnectionStringParms" */ );
      DB2Trace.FncDataPW( 95, 10, szValue );

      int next_start = szValue.Length;
      Match m;
      for (m = MatchConnStr (szValue); (m != null) && (Match.Empty != m); m = NextMatchConnStr (m))
      {
        if (m.Success)
        {
          string keyname = m.Groups["key"].Value;
          string keylower = keyname.ToLower (DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          string value = m.Groups["value"].Value;
          DB2Trace.FncDataPW (95, 15, keylower, value);
          if (value.StartsWith ("'") && value.EndsWith ("'"))
          {
            if (keylower != "tabletype" && keylower != "schemalist")
              value = "\"" + value.Substring (1, value.Length - 2) + "\"";
            DB2Trace.FncDataPW (95, 16, keylower, value);
          }
          else if (m.Index != 0 && next_start == szValue.Length)
          {
            string intermediate = szValue.Substring (0, m.Index);
            if (intermediate.Trim() == "=")
            {
              DB2Trace.FncData (95, 31);
              throw ODC.InvalidArgument ();
            }
          } // end else if
          else
          {
            value = value.Trim ();
            if (value.StartsWith ("\"") && !(value.EndsWith ("\"")) || ((value.StartsWith ("'")) && (!(value.EndsWith ("'")))))
            {
              DB2Trace.FncData (95, 32);
              throw ODC.InvalidArgument ();
            }
            int nextIndex = m.Index + m.Length;
            if (szValue.Length > nextIndex)
              if ((!(value.StartsWith ("\"")) && szValue[nextIndex] == '"') || (!(value.StartsWith ("'")) && szValue[nextIndex] == '\''))
              {
                DB2Trace.FncData (95, 33);
                throw ODC.InvalidArgument ();
              }
          }
          String lwrVal = value.ToLower (DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.Database)
           {
             char[] control = { (char) 0x8, (char) 0x7, (char) 0x0, (char) 0xA };
             szDatabaseValue_Ori = value;
             value = value.ToUpper (DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
             if (((bDatabaseKeyFound) && value != szDatabaseValue && szDatabaseValue != ""
                   && value != "") ||
                  value.Trim () == "''" || value.Trim () == "\"\"" ||
                 value.IndexOfAny (control) == 0)
             {
                DB2Trace.FncData (95, 34);
                throw ODC.InvalidArgument ();
             }
             if (value.StartsWith ("\"") && value.EndsWith ("\""))
             {
                String valuex = value.Substring (1, value.Length - 2);
                if (valuex.Trim () == "")
                {
                    DB2Trace.FncData (95, 35);
                    throw ODC.InvalidArgument ();
                }
             } // end if
             else
             {
               if (value.IndexOfAny (new char[] { '\'', '"' }) != -1)
                {
                   DB2Trace.FncData (95, 36);
                   throw ODC.InvalidArgument ();
                }
             } // end else
             if (bhostNameKeyFound)
                szBuffer.Append ("database=" + value + ";");
             else
                szBuffer.Append ("dsn=" + value + ";");
             szDatabaseValue = value;
             bDatabaseKeyFound = true;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.UserID ||
              keylower == DB2ConnectionString.LowerCaseKEYWORDS.uid        ||
              keylower == DB2ConnectionString.LowerCaseKEYWORDS.User_ID    )
          {
            szBuffer.Append ("uid=" + value + ";");
            localconnSetting._bconStrHasUID = true;
            localconnSetting.userid = value;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.Password ||
                   keylower == DB2ConnectionString.LowerCaseKEYWORDS.pwd      )
          {
            szBuffer.Append ("pwd=" + value + ";");
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.Server)
          {
             if (value != "")
             {
                String value1 = value;
                if (bDatabaseKeyFound)
                    szBuffer.Replace ("dsn=", "Database=");
                if (value1.IndexOf (':') != -1)
                {
                   value1 = value1.Replace (":", ";port=");
                   value1 = value1.Replace (" ", "");
                }
                else
                   value1 = value1 + ";port=50000";
                szBuffer.Append ("protocol=tcpip;hostname=" + value1 + ";");
                bhostNameKeyFound = true;
             }
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.ConnectTimeout    ||
                    keylower == DB2ConnectionString.LowerCaseKEYWORDS.Connect_Timeout    ||
                    keylower == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout  ||
                    keylower == "timeout")
          {
             // Allow it to have an empty value.
             if (value != "")
             {
                try
                {
                   value = TrimQuotes( value );
                   dTimeOut   = Double.Parse(value);
                } catch (Exception)
                {
                    DB2Trace.FncData (95, 37);
                    throw ODC.InvalidArgument ();
                }

                if (dTimeOut < 0 || dTimeOut > 32767)
                {
                    DB2Trace.FncData (95, 38);
                    throw ODC.InvalidArgument ();
                }

                szBuffer.Append( "ConnectTimeout=" + dTimeOut + ";" );
                localconnSetting._iConnectionTimeout = (int) dTimeOut;
             }
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.QueryTimeout ||
                  keylower == DB2ConnectionString.LowerCaseKEYWORDS.Query_Timeout)
          {
             // Allow it to have an empty value.
             if (value != "")
             {
                try
                {
                   value = TrimQuotes( value );
                   iTemp   = int.Parse(value);
                }
                catch (Exception)
                {
                    DB2Trace.FncData (95, 39);
                    throw ODC.InvalidArgument ();
                }

                if (iTemp < 0)
                {
                    DB2Trace.FncData (95, 41);
                    throw ODC.InvalidArgument ();
                }

                szBuffer.Append("querytimeout=" + value + ";");
                localconnSetting._iQueryTimeout = iTemp;
             }
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionLifetime ||
                  "connect lifetime" == keylower) // Ambiguous keyword. "Lifetime" is left out.
          {
             if (value != "")
             {
                try
                {
                    iTemp = int.Parse( value );
                }
                catch (Exception)
                {
                    DB2Trace.FncData (95, 42);
                    throw ODC.InvalidArgument ();
                }

                // -1 means an infinite lifetime and is stored as iLifetimeInfinite (-2);
                // other negative values are invalid.
                if (iTemp < 0)
                {
                    if (iTemp == -1)
                        iTemp = -2;
                    else
                        throw ODC.InvalidArgument();
                } //fi

                localconnSettingInternal._iLifetime = iTemp;
             }
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.Pooling)
          {
            if ( "false" == lwrVal ||
                "no" == lwrVal)
              localconnSettingInternal._iPooling = (int)OnOffTypes.OFF;
            else
               localconnSettingInternal._iPooling = (int)OnOffTypes.ON;
            if (_bPoolingMax==false)
               szBuffer.Append(keyname + "=" + value + ";");
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize)
          {
            try
            {
                iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 43);
                throw ODC.InvalidArgument ();
            }

            if (iTemp < 0)
            {
                DB2Trace.FncData (95, 44);
                throw ODC.InvalidArgument ();
            }
            if (_bPoolingMax==false)
               szBuffer.Append(keyname + "=" + value + ";");
            localconnSettingInternal._iMinPoolSize = iTemp;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize)
          {
            try
            {
                iTemp = int.Parse( value );
            }
            catch (Exception)
            {
                DB2Trace.FncData (95, 45);
                throw ODC.InvalidArgument ();
            }

            if (iTemp < 0)
            {
                DB2Trace.FncData (95, 46);
                throw ODC.InvalidArgument ();
            }

            if (_bPoolingMax==false)
               szBuffer.Append(keyname + "=" + value + ";");
            localconnSettingInternal._iMaxPoolSize = iTemp;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionReset)
          {
             if ("true" == lwrVal ||
                 "yes" == lwrVal)
                localconnSettingInternal._bReset = true;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.Enlist)
          {
            if ("false" == lwrVal ||
                "no" == lwrVal)
               localconnSettingInternal._bSkipEnlist = true;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo ||
                   keylower == DB2ConnectionString.LowerCaseKEYWORDS.Persist_Security_Info)
          {
            lwrVal = TrimQuotes(lwrVal);

            if ("true" == lwrVal || "yes" == lwrVal)
                localconnSetting._bPersist = true;
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.ConnStrPwdEncrypt)
          {
            lwrVal = TrimQuotes(lwrVal);

            if ("false" == lwrVal || "no" == lwrVal)
                localconnSetting._bConnStrPwdEncrypt = false;
          }
          else
          if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel ||
              keylower == DB2ConnectionString.LowerCaseKEYWORDS.Isolation_Level)
          {
            if (lwrVal == "readcommitted")
              localconnSettingInternal._iIsoLevel = IsolationLevel.ReadCommitted;
            else
            if (lwrVal == "readuncommitted")
              localconnSettingInternal._iIsoLevel = IsolationLevel.ReadUncommitted;
            else
            if (lwrVal == "repeatableread")
              localconnSettingInternal._iIsoLevel = IsolationLevel.RepeatableRead;
            else
            if (lwrVal == "serializable")
              localconnSettingInternal._iIsoLevel = IsolationLevel.Serializable;
            else
            {
              DB2Trace.FncData( 95, 71, keylower, value );
              throw ODC.InvalidArgument ();
            }
          }
          else
          if ("window handle" == keylower ||
              "prompt" == keylower)
          {
            // Just ignore those keys.
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema || keylower == DB2ConnectionString.LowerCaseKEYWORDS.Current_Schema)
          {
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.StaticLatch == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 47);
                throw ODC.InvalidArgument ();
            }

            if (iTemp < 0)
            {
                DB2Trace.FncData (95, 48);
                throw ODC.InvalidArgument ();
            }
            localconnSetting._iStaticLatch = iTemp;
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.CLISchema == keylower)
          {
            localconnSetting._kwCLISchema = value;
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.SysSchema == keylower)
          {
            localconnSetting._kwSysSchema = value;
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.DBName == keylower)
          {
            localconnSetting._kwDbName = value;
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.TableType == keylower)
          {
            if (value.Trim ().StartsWith ("\"") == false)
               value = "\"" + value + "\"";
            localconnSetting._kwTableType = value;
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.SchemaList == keylower)
          {
            if (value.Trim().StartsWith("\"") == false)
               value = "\"" + value + "\"";
            localconnSetting._kwSchemaList = value;
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.ConvertToLong == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 49);
                throw ODC.InvalidArgument ();
            }

            if (iTemp >= 0 && iTemp <= 1)
            {
              localconnSetting._kwConvertToLong = iTemp;
            }
            else
            {
                DB2Trace.FncData (95, 51);
                throw ODC.InvalidArgument ();
            }
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.MapDate == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 52);
                throw ODC.InvalidArgument ();
            }

            if (iTemp >= 0 && iTemp <= 2)
            {
              localconnSetting._kwMapDate = iTemp;
              szBuffer.Append(keylower + "=" + value + ";");
            }
            else
            {
                DB2Trace.FncData (95, 53);
                throw ODC.InvalidArgument ();
            }
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTime == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 54);
                throw ODC.InvalidArgument ();
            }

            if (iTemp >= 0 && iTemp <= 2)
            {
              localconnSetting._kwMapTime = iTemp;
              szBuffer.Append(keylower + "=" + value + ";");
            }
            else
            {
                DB2Trace.FncData (95, 55);
                throw ODC.InvalidArgument ();
            }
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTimestamp == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 56);
                throw ODC.InvalidArgument ();
            }

            if (iTemp >= 0 && iTemp <= 2)
            {
              localconnSetting._kwMapTimeStamp = iTemp;
              szBuffer.Append(keylower + "=" + value + ";");
            }
            else
            {
                DB2Trace.FncData (95, 57);
                throw ODC.InvalidArgument ();
            }
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.Graphic == keylower)
          {
            try
            {
              iTemp = int.Parse( value );
            } catch (Exception)
            {
                DB2Trace.FncData (95, 58);
                throw ODC.InvalidArgument ();
            }

            if (iTemp >= 0 && iTemp <= 3)
            {
              localconnSetting._kwGraphic = iTemp;
              szBuffer.Append(keylower + "=" + value + ";");
            }
            else
            {
                DB2Trace.FncData (95, 59);
                throw ODC.InvalidArgument ();
            }
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.Authentication == keylower)
          {
            szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.Instance == keylower)
          {
             szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (DB2ConnectionString.LowerCaseKEYWORDS.Interrupt == keylower)
          {
             szBuffer.Append(keylower + "=" + value + ";");
          }
          else if (keylower == DB2ConnectionString.LowerCaseKEYWORDS.NamedParameters)
          {
            lwrVal = TrimQuotes(lwrVal);

            if ("false" == lwrVal || "no" == lwrVal)
              localconnSetting._bNamedParameters = false;
          }
          else
          {
            DB2Trace.FncData( 95, 17, keylower, value );
            throw ODC.InvalidArgument ();
          }
        } // end if
        else
        {
         DB2Trace.FncData (95, 28);
         throw ODC.InvalidArgument ();
        } // end else
        next_start = m.Index + m.Length;
      } // end for loop

      if( (bDatabaseKeyFound != true)||
          (szDatabaseValue == null)  ||
          szDatabaseValue.Trim() == "" )
      {
        DB2Trace.FncData( 95, 18 );
        throw ODC.InvalidArgument();
      }

      if (((_eProviderFunction & DB2_PROV_FUNC.DIRECTCONNECT) == 0) && bhostNameKeyFound != true)
      {
        DB2Trace.FncData( 95, 19 );
        throw ODC.InvalidArgument();
      }

      if (next_start < szValue.Length)
      {
        char[] delimCmmasSlash = { ']', '\\', '|', ':', '?', ' ', '\u0000', '/', '>', '.', '<', ',' };
        for (int i = next_start; i < szValue.Length; i++)
          if (((szValue[i]).ToString()).IndexOfAny(delimCmmasSlash) == -1)
          {
              DB2Trace.FncData (95, 61);
              throw ODC.InvalidArgument ();
          }
      }

      if (szDatabaseValue != null && (szDatabaseValue.IndexOfAny(delimSpace) != -1))
        DB2Trace.FncData( 95, 19, szDatabaseValue );

      localconnSetting.database      = szDatabaseValue;
      localconnSetting.database_ori  = szDatabaseValue_Ori;
      pSettings = localconnSetting;
      pSettingsInternal = localconnSettingInternal;
      szConnectionString = szBuffer.ToString();
      DB2Trace.FncDataPW( 95, 20, szConnectionString );
      DB2Trace.FncRetcode(95, 0);

      return szConnectionString;
    }
    #endregion ReplaceConnectionStringParms
#endif

    #region TrimQuotes
    internal static string TrimQuotes( string szValue )
    {
      string sValue = szValue;

      if (szValue == null)
        return szValue;

      if ((szValue.StartsWith("\"") && szValue.EndsWith("\"")) ||
          (szValue.StartsWith("'") && szValue.EndsWith("'")))
        sValue = szValue.Substring(1, szValue.Length - 2);

      return sValue;
    }
    #endregion TrimQuotes

    #region EncryptConnectionStringPassword
    static internal string EncryptConnectionStringPassword (string value)
    {
      DB2Trace.FncEntry (382);

      for (int ii = 0; ii < 2; ++ii)
      {
        Match m = null;

        if ( 0 == ii )
          m = MatchConnStrPwd (value);
        else
          m = MatchConnStrPassword (value);

        if ((m != null) && m.Success)
        {
          string password = m.Groups[ "b" ].Value;

          int oldpasswordlen = password.Length;

          DB2Trace.FncData (382, 11, oldpasswordlen);

          // Check if there is a password
          if (oldpasswordlen > 0)
          {
            // Strip the quotes off the password
            if ((password.Substring (0, 1) == "\"" && password.Substring (oldpasswordlen - 1, 1) == "\"")
              || (password.StartsWith ("'") && password.EndsWith ("'")))
            {
              password = password.Substring (1, oldpasswordlen - 2);
              oldpasswordlen = oldpasswordlen - 2;
            }

            // Put the password in an array of bytes
            byte[] pwd_byte = System.Text.Encoding.ASCII.GetBytes (password);

            _mCryptoMutex.WaitOne ();
            byte[] encrypted_bytes = null;

            // Encrypt the password
            try
            {
              MemoryStream m1 = new MemoryStream ();
              CryptoStream encStream = new CryptoStream (m1, DB2ConnPool._DesEncrypt, CryptoStreamMode.Write);
              encStream.Write (pwd_byte, 0, oldpasswordlen);
              encStream.FlushFinalBlock ();
              encrypted_bytes = m1.ToArray ();
              oldpasswordlen = encrypted_bytes.Length;
            }
            finally
            {
              _mCryptoMutex.ReleaseMutex ();
            }

            byte[] encryptpassword = new byte[oldpasswordlen * 2 + 1];

            // The first byte in encryptpassword is the length of the encrypted password,
            // so the decryption knows how many characters to read.
            encryptpassword[0] = Convert.ToByte (oldpasswordlen);

            for (int i = 0; i < oldpasswordlen; ++i)
            {
              // Each encrypted byte becomes two bytes in the range 0x60-0x6F, low
              // half first, so the result holds no ';' or '=' and stays a valid
              // connection string value.
              encryptpassword[i * 2 + 1] = Convert.ToByte ((encrypted_bytes[i] & 0x0F) | 0x60);
              encryptpassword[i * 2 + 2] = Convert.ToByte (((encrypted_bytes[i] & 0xF0) >> 4) | 0x60);
            }

            // Put the translated encrypted password back into a string.
            string encryptvalue = System.Text.Encoding.ASCII.GetString (encryptpassword);
            // "${a}" keeps the keyword part of the match.
            string encryptconnectionstring = "${a}" + encryptvalue + ";";

            // Put the encrypted the password back into the connection string.
            if (0 == ii)
              value = DB2ConnPool.ReplaceConnStrPwd (value, encryptconnectionstring);
            else
              value = DB2ConnPool.ReplaceConnStrPassword (value, encryptconnectionstring);
          }
        }
      }
      DB2Trace.FncRetcode (382);

      return value;
    } // end EncryptConnectionStringPassword
    #endregion EncryptConnectionStringPassword

    #region DecryptConnectionStringPassword
    static internal string DecryptConnectionStringPassword (string value)
    {
      DB2Trace.FncEntry (383);

      for (int ii = 0; ii < 2; ++ii)
      {
        Match m = null;

        if ( 0 == ii )
          m = MatchConnStrPwd (value);
        else
          m = MatchConnStrPassword (value);

        if ( null != m && m.Success )
        {
          string password = m.Groups[ "b" ].Value;
          byte[] encryptpassword_byte = System.Text.Encoding.ASCII.GetBytes (password);

          int passwordlen = password.Length;
          // Get the length of the encrypted password which is the first byte of the
          // encryptpassword string.  See how encryptpassword is created in
          // EncryptConnectionStringPassword
          if (passwordlen > 0)
          {
            passwordlen = encryptpassword_byte[0];
            password = password.Substring (1, 2 * passwordlen);
            encryptpassword_byte = System.Text.Encoding.ASCII.GetBytes (password);

            byte[] encrypted_bytes = new byte[passwordlen];

            for (int i = 0; i < passwordlen; ++i)
              encrypted_bytes[i] = Convert.ToByte ((encryptpassword_byte[i * 2] & 0x0F)
                | ((encryptpassword_byte[i * 2 + 1] & 0x0F) << 4));

            _mCryptoMutex.WaitOne ();
            byte[] pwd_byte = null;
            try
            {
              MemoryStream m1 = new MemoryStream ();
              CryptoStream encStream = new CryptoStream (m1, DB2ConnPool._DesDecrypt, CryptoStreamMode.Write);
              encStream.Write (encrypted_bytes, 0, passwordlen);
              encStream.FlushFinalBlock ();
              pwd_byte = m1.ToArray ();
              passwordlen = pwd_byte.Length;
            }
            finally
            {
              _mCryptoMutex.ReleaseMutex ();
            }

            string decryptpassword = System.Text.Encoding.ASCII.GetString (pwd_byte);
            string decryptconnectionstring = "${a}" + decryptpassword.Replace ("$", "$$") + ";";

            if (0 == ii)
              value = DB2ConnPool.ReplaceConnStrPwd (value, decryptconnectionstring);
            else
              value = DB2ConnPool.ReplaceConnStrPassword (value, decryptconnectionstring);
          }
        }
      }
      DB2Trace.FncRetcode (383);

      return value;
    }
    #endregion DecryptConnectionStringPassword

    #region EncryptDecryptValue
    static internal byte[] EncryptDecryptValue (bool bEncrypt, byte[] value)
    {
      _mCryptoMutex.WaitOne ();
      byte[] encdec_bytes = null;

      // Encrypt or decrypt the value
      try
      {
        MemoryStream m1 = new MemoryStream ();
        CryptoStream encStream;

        if (bEncrypt)
          encStream = new CryptoStream (m1, DB2ConnPool._DesEncrypt, CryptoStreamMode.Write);
        else
          encStream = new CryptoStream (m1, DB2ConnPool._DesDecrypt, CryptoStreamMode.Write);

        encStream.Write (value, 0, value.Length);
        encStream.FlushFinalBlock ();
        encdec_bytes = m1.ToArray ();
      }
      finally
      {
        _mCryptoMutex.ReleaseMutex ();
      }

      return encdec_bytes;
    } // end EncryptDecryptValue
    #endregion EncryptDecryptValue

    #region HexStringToByteArray
    static internal byte[] HexStringToByteArray (String sHexString)
    {
      byte[] res = new byte[sHexString.Length / 2];

      for (int i = 0; i < sHexString.Length; i += 2)
        res[i / 2] = byte.Parse (
          sHexString.Substring (i, 2),
          System.Globalization.NumberStyles.HexNumber
        );

      return res;
    }
    #endregion HexStringToByteArray

    #region ToHexString
    static internal string ToHexString (byte[] bytes)
    {
      char[] HexChars = "0123456789ABCDEF".ToCharArray ();

      char[] Chars = new char[bytes.Length * 2];

      for (int j = 0; j < bytes.Length; ++j)
      {
        int b = bytes[j];

        Chars[j * 2] = HexChars[b >> 4];
        Chars[j * 2 + 1] = HexChars[b & 0x0F];
      }
      return new string (Chars);
    }
    #endregion ToHexString

    #region ToByteArray
    static internal byte[] ToByteArray (IntPtr source, int length)
    {
      byte[] dest = new byte[length];

      Marshal.Copy (source, dest, 0, length);

      return dest;
    }
    #endregion ToByteArray

    #region GetEnvVarBool
    internal static bool GetEnvVarBool( string EnvVar, bool bDefault )
    {
      bool bResult = false;

      try
      {
        string sResult = Environment.GetEnvironmentVariable(EnvVar);

        try
        {
          if (sResult == null)
            bResult = bDefault;
          else
            bResult = Boolean.Parse(sResult);
        }
        catch (Exception)
        {
          try
          {
            bResult = ((OnOffTypes)System.Enum.Parse(
              typeof(OnOffTypes), sResult.ToUpper ( DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS) ) == OnOffTypes.ON);
          }
          catch (Exception)
          {
            try
            {
                bResult = (Int32.Parse(sResult) == 1);
            }
            catch
            {
                bResult = bDefault;
            }
          }
        }

      }
      catch (SecurityException)
      {
        bResult = bDefault;
      }

      return bResult;
    }
    #endregion GetEnvVarBool

    #region GetEnvVarInt
    internal static int GetEnvVarInt( string EnvVar, int iDefault )
    {
      int iResult = -1;

      try
      {
        string sResult = Environment.GetEnvironmentVariable(EnvVar);

        try
        {
            iResult = sResult != null ? Int32.Parse(sResult) : iDefault;
        }
        catch (Exception)
        {
            iResult = iDefault;
        }

      }
      catch (SecurityException)
      {
        iResult = iDefault;
      }

      return iResult;
    }
    #endregion GetEnvVarInt

    #region InternalOperation7
    public static string InternalOperation7() {return UnsafeNativeMethods.DB2Interop.szLoadedDB2Path;}
    #endregion InternalOperation7

    #region InternalOperation9
    public static string InternalOperation9() {return "20071029";}
    #endregion InternalOperation9

    #region InternalOperation10
    public static bool InternalOperation10() {return _bDebugEnabled;}
    #endregion InternalOperation10

    #region CheckClose
    private static void CheckClose(object state)
    {
      DB2ConnPoolWrapper pCurr  = _pFirstPool;
      DB2ConnPoolWrapper pNext;
      CheckCloseState tState = (CheckCloseState) state;

      if( DB2Trace.IsTraceOn() )
      {
        DB2Trace.FncEntry( 117 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnectionFactory::CheckClose" */ );
        DB2Trace.FncData( 117, 10, DateTime.Now.ToString() );
      }

      if (_bPoolingNoClose)
      {
        DB2Trace.FncData(117, 13);
        pCurr = null;
      }

      while( pCurr != null )
      {
        pCurr.LockPool();
        if( DB2Trace.IsTraceOn() )
        {
          DB2Trace.FncDataPW( 117, 20, "   " + pCurr._szConnectionString + ", xa: " +
                              pCurr._bXA + ", conns: " + pCurr._iPoolConns + ", free: " +
                              pCurr._iFreeConns );
          ValidatePool( pCurr, 25, 117 /*TRC_DB2ConnPool*/ );
        }
        else if( (pCurr._pFirstConn != null &&
                  pCurr._pFirstConn._pPrevConn != null)
                  ||
                  (pCurr._pLastConn != null &&
                   pCurr._pLastConn._pNextConn != null) )
        {
          DB2ErrorCollection errors = new DB2ErrorCollection();
          StringBuilder strBufMsg = new StringBuilder();

          strBufMsg.Append("ConnPool corrupted!");

          if (pCurr._pFirstConn != null &&
              pCurr._pFirstConn._pPrevConn != null)
          {
            strBufMsg.Append("pPool._pFirstConnection._pPrevConn is not null. ");
            strBufMsg.Append("  pFirst._pPrev.hDbc = " + pCurr._pFirstConn._pPrevConn._hDbc);
          }

          if (pCurr._pLastConn != null &&
              pCurr._pLastConn._pNextConn != null)
          {
            strBufMsg.Append("pPool._pLastConn._pNextConn is not null. ");
            strBufMsg.Append(" pLast._pNext.hDbc = " + pCurr._pLastConn._pNextConn._hDbc);
          }

          errors.Add(new DB2Error(strBufMsg.ToString(), "99999", -911));

          throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);
        }

        DB2ConnWrapper pConn = pCurr._pFirstConn;

        while( pConn != null )
        {
          if( DB2Trace.IsTraceOn() )
          {
            DB2Trace.FncData( 117, 30, "      dbc: " + pConn._hDbc + ", xa: " +
                                pConn._bXA + ", inuse: " + pConn._bInuse +
                                ", free on close: " + pConn._bFreeOnClose + ", lifetime: " +
                                pConn._iLifetime + ", " + pConn._iCloseTimeLeft );
            if (pConn._bXA)
              DB2Trace.FncData( 117, 31, pConn._xID, tState._buffer );
          }
          else if (pConn._pNextConn != null &&
                   pConn._pNextConn._pPrevConn != pConn)
          {
            DB2ErrorCollection errors = new DB2ErrorCollection();
            StringBuilder strBufMsg = new StringBuilder();

            strBufMsg.Append("ConnPool corrupted! Linkage error.");
            strBufMsg.Append("pConn is " + pConn._hDbc);
            strBufMsg.Append(" pNext.hDbc = " + pConn._pNextConn._hDbc);
            strBufMsg.Append(" pNext.pPrev.hDbc = " + pConn._pNextConn._pPrevConn._hDbc);

            errors.Add(new DB2Error(strBufMsg.ToString(), "99999", -911));

            throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);
          }

          DB2ConnWrapper pNxtConn = pConn._pNextConn;

          if (!pConn._bInuse && pConn._iCloseTimeLeft != iLifetimeInfinite)
          {
            pConn._iCloseTimeLeft--;

            if (pConn._iCloseTimeLeft <= 0)
            {
              if (_bPoolDump)
                DB2Trace.FncData_nc( 117, 130,
                                    "      dbc: " + pConn._hDbc + ", inuse: " +
                                    pConn._bInuse + ", free on close: " +
                                    pConn._bFreeOnClose + ", lifetime: " +
                                    pConn._iLifetime + ", " + pConn._iCloseTimeLeft );

              pCurr._iFreeConns--;
              RealClose(pConn, tState._buffer );

              pCurr.LockPool();
              pConn = null;
              continue;
            }
          }

          pConn = pNxtConn;
        }
        pNext = pCurr._pNextPool;
        pCurr.UnlockPool();
        pCurr = pNext;
      }

      DB2Trace.FncRetcode( 117 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnectionFactory::CheckClose" */ );
    }
    #endregion CheckClose

    #region InternalOperation1
    public static void InternalOperation1() {PurgePool();}
    #endregion InternalOperation1

    #region PurgePool
    internal static void PurgePool()
    {
      DB2Trace.FncEntry( 213 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnectionFactory::PurgePool" */ );

      DB2ConnPoolWrapper pCurr  = _pFirstPool;
      DB2ConnPoolWrapper pNext;

      while( pCurr != null )
      {
        if( DB2Trace.IsTraceOn() )
        {
          DB2Trace.FncDataPW( 213, 20, "   " + pCurr._szConnectionString + ", xa: " + pCurr._bXA +
                              ", conns: " + pCurr._iPoolConns + ", free: " + pCurr._iFreeConns );
        }

        pCurr.LockPool();

        DB2ConnWrapper pConn = pCurr._pFirstConn;

        while( pConn != null )
        {
          DB2Trace.FncData( 213, 30, "      dbc: " + pConn._hDbc + ", xa: " + pConn._bXA + ", inuse: " +
                              pConn._bInuse + ", free on close: " + pConn._bFreeOnClose +
                              ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft );

          DB2ConnWrapper pNxtConn = pConn._pNextConn;

          if (!pConn._bInuse)
          {
            pCurr._iFreeConns--;
            RealClose(pConn, null );

            pCurr.LockPool();
            pConn = pCurr._pFirstConn;
          }
          else
            pConn = pNxtConn;
        }
        pNext = pCurr._pNextPool;
        pCurr.UnlockPool();
        pCurr = pNext;
      }

      if (_mCloseTimer != null)
          _mCloseTimer.Change(0, iTimerCheckTime);

      DB2Trace.FncRetcode( 213 /*TRC_DB2ConnPool, TRC_INTLCODE, "DB2Connection::DB2ConnectionFactory::PurgePool" */ );
    }
    #endregion PurgePool

    #region InternalOperation2
    public static void InternalOperation2( bool bTrace )
    {
      DB2ConnPool.ToggleConsoleTrace( bTrace );
    }
    #endregion InternalOperation2

    #region ToggleConsoleTrace
    internal static void ToggleConsoleTrace( bool bTrace )
    {
      DB2Trace.ConsoleTraceSetting = bTrace;
    }
    #endregion ToggleConsoleTrace

    #region DumpMemDebugInfo
    internal static void DumpMemDebugInfo()
    {
      long lMemUsed;

      lMemUsed = GC.GetTotalMemory(true);
      UnsafeNativeMethods.DB232.nmp_md_DumpMsg("NMP Allocated Memory: " + lMemUsed);
    }
    #endregion DumpMemDebugInfo

    #region ValidatePool
    internal static void ValidatePool( DB2ConnPoolWrapper pPool, int probe, int trcID )
    {
      if( !DB2Trace.IsTraceOn() )
        return;

      System.Text.StringBuilder   strBufMsg = new System.Text.StringBuilder();
      bool bCorrupt = false;

      if( pPool != null )
      {
        DB2ConnWrapper pC1 = pPool._pFirstConn;
        DB2ConnWrapper pC2 = null;

        strBufMsg.Append( "POOL [" );
        strBufMsg.Append( pPool._szConnectionString );
        strBufMsg.Append( "] " );

        while( pC1 != null )
        {
          strBufMsg.Append( pC1._hDbc + "->" );
          pC2 = pC1;
          pC1 = pC1._pNextConn;

          if (pC1 != null && pC2 != pC1._pPrevConn)
          {
            bCorrupt = true;
            strBufMsg.Append("uh oh, prev ref does not match!");
            strBufMsg.Append("bad pC is " + pC1._hDbc);
            if (pC1._pPrevConn == null)
              strBufMsg.Append(" pC._pPrevConn is null");
            else
              strBufMsg.Append(" pC._pPrev.hdbc = " + pC1._pPrevConn._hDbc);
          }
        }

        strBufMsg.Append( "NULL" );

        if( pPool._pFirstConn != null && pPool._pFirstConn._pPrevConn != null )
        {
          strBufMsg.Append( " pPool.pFirstConn.pPrevConn = " + pPool._pFirstConn._pPrevConn._hDbc );
          bCorrupt = true;
        }

        if( pPool._pLastConn == null )
          strBufMsg.Append( "    pPool.pLastConn == NULL" );
        else
        {
          strBufMsg.Append( "    pPool.pLastConn = " + pPool._pLastConn._hDbc );
          if( pPool._pLastConn._pNextConn != null )
          {
            strBufMsg.Append( "  pConnLast._pNextConn == " + pPool._pLastConn._pNextConn._hDbc );
            bCorrupt = true;
          }
        }

        String s = strBufMsg.ToString();
        DB2Trace.FncData( trcID, probe, s );
        if( bCorrupt )
        {
          DB2Trace.FncData( trcID, 911, "ConnPool corrupted" );
          DB2ErrorCollection errors = new DB2ErrorCollection();
          errors.Add(new DB2Error("ConnPool.ValidatePool() - ConnPool Corrupted!", "99999", -911));
          if (_bPoolSVT_T3)
              Debugger.Break();
          throw new DB2Exception(errors, DB232.RETCODE.INVALID_HANDLE);
        }
      }
    }
    #endregion ValidatePool

    #region IsHdbcInAnyPool
    internal static bool IsHdbcInAnyPool( int dbc )
    {
      if( !DB2Trace.IsTraceOn() )
        return false;

      DB2ConnPoolWrapper pCurr  = _pFirstPool;
      System.Text.StringBuilder   strBufMsg = new System.Text.StringBuilder();
      bool bReturn = false;

      while( pCurr != null )
      {
        strBufMsg.Append( " POOL [" + pCurr._szConnectionString + "] , xa: " + pCurr._bXA +
                          ", conns: " + pCurr._iPoolConns + ", free: " + pCurr._iFreeConns );
        DB2ConnWrapper pConn = pCurr._pFirstConn;

        while( pConn != null )
        {
          strBufMsg.Append( "      dbc: " + pConn._hDbc + ", inuse: " + pConn._bInuse + ", xa: " +
                            pConn._bXA + ", free on close: " + pConn._bFreeOnClose +
                            ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft );

          if( pConn._hDbc.ToInt32() == dbc )
            bReturn = true;

          DB2ConnWrapper pTempConn = pConn ;

          // bump our ptr to the next conn
          pConn = pConn._pNextConn;

          if( pConn != null && pConn._pPrevConn != pTempConn )
          {
            string strMSJ = null;
            strMSJ = "FATAL! conn pool back chain linking error."   +
            "   I am " + pTempConn._hDbc.ToInt32() +
                "  and my next is " + pConn._hDbc.ToInt32()  +
                "  but my next's previous is " + pConn._pPrevConn._hDbc.ToInt32()   +
                "  He should be pointing back to me!";
            DB2Trace.FncData( 108, 977 , strMSJ);
            bReturn = true;   // pool corruption
          }

        } // end while (pConn != null)
        pCurr = pCurr._pNextPool;
      } // end while (pCurr!= null)
      DB2Trace.FncData( 107, 901, strBufMsg.ToString() );

      return bReturn;
    }
    #endregion IsHdbcInAnyPool

    #region HandleUnknownErrors
    internal static void HandleUnknownErrors( string strFncMsg, Exception exception, bool bThrow)
    {
      DB2Trace.FncEntry( 553 );

      if (exception is System.Web.HttpException ||
          exception is System.Threading.ThreadAbortException )
        throw ADP.TraceException(exception);

      try
      {
        int sqlcode         = -902;
        string sqlState     = "58005";

        string errmsg = "[IBM][DB2.NET] SQL0902 An unexpected exception has occurred in " +
                        " Process: " + Process.GetCurrentProcess().Id +
                        " Thread " + AppDomain.GetCurrentThreadId() +
                        " AppDomain: " + AppDomain.CurrentDomain + " Function: " +
                        strFncMsg + "\n CallStack: " + System.Environment.StackTrace +
                        " InnerException Message: " + exception.Message + " Check InnerException property for more detail.  SQLSTATE=" + sqlState;

        DB2ErrorCollection errors = new DB2ErrorCollection();
        errors.Add(new DB2Error(errmsg, sqlState, sqlcode));

        DB2Exception de = new DB2Exception(errors, DB232.RETCODE.ERROR, errmsg, exception);

        string de_string = de.ToString();
        LogEntry(de_string, EventLogEntryType.Error );

        try
        {
          String logfile = "db2net.p" + Process.GetCurrentProcess().Id + ".t" + System.Threading.Thread.CurrentThread.ToString();

          if (exception is System.Threading.ThreadAbortException)
             throw exception;
        }
        catch (Exception unknownError)
        {
          DB2Trace.FncData( 553, 911, unknownError.ToString() );
        }

        if( bThrow )
          throw de;

        DB2Trace.FncData( 553, 100, exception.ToString() );
      }
      finally
      {
        DB2Trace.FncRetcode( 553 );
      }
    }
    #endregion HandleUnknownErrors

    #region ValidateLinkList
    internal static void ValidateLinkList( IntPtr pStmtList, IntPtr pListLock, string msg )
    {
      DB2Trace.FncEntry( 108 );
      DB2Trace.FncData( 108, 998 );

      ValidateMemBlock(pStmtList, 24,"ValidateLinkList: "+msg+ " pStmtList");
      ValidateMemBlock(pListLock, 24,"ValidateLinkList: "+msg+ " pListLock");

      IntPtr firstLink = pStmtList == IntPtr.Zero ? IntPtr.Zero : Marshal.ReadIntPtr(pStmtList, 0);

      String msg2 = "pStmtList =" + ((pStmtList == IntPtr.Zero)?"null":pStmtList.ToString()) +
                       " pListLock =" + ((pListLock == IntPtr.Zero)?"null":pListLock.ToString()) +
                       " pFirstLink=" + ((firstLink == IntPtr.Zero)?"null":firstLink.ToString())
                       ;

      DB2Trace.FncData( 108, 500,(String)(msg + "\n" + msg2));

      bool corrupt = false;
      IntPtr pLink     = firstLink;
      IntPtr pPrevLink = pStmtList;
      int loopCount=0;
      while (pLink != IntPtr.Zero)
      {
        loopCount++;

        IntPtr pPrev = Marshal.ReadIntPtr(pLink, 8);
        IntPtr pNext = Marshal.ReadIntPtr(pLink, 0);
        IntPtr oValue= Marshal.ReadIntPtr(pLink, 16);

        msg2 = "[" + loopCount +
                       "]pLink=" + pLink +
                       " prev=" + pPrev +
                       " pNext=" + pNext +
                       " oValue=" + oValue +
                       " pLinkPrev=" + pPrevLink
                       ;
        DB2Trace.FncData( 108, 501,(String)(msg2));

        ValidateMemBlock(pPrev, -1,"pPrev: "+msg2);
        ValidateMemBlock(pNext, -1,"pNext: "+msg2);

        if (pPrev != pPrevLink)
          corrupt = true;

        pPrevLink = pLink;
        pLink = pNext;
      }

      if (corrupt == true)
      {
        String errmsg = "ValidateLinkList detected an error. Link is not linked correctly";
        DB2ConnPool.HandleUnknownErrors( errmsg, new Exception(errmsg), true );
      }

      DB2Trace.FncRetcode( 108, 0 );
    }
    #endregion ValidateLinkList

    #region ValidateMemBlock
    unsafe internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, String msg, bool bThrow)
    {
      DB2Trace.FncEntry( 108 );
      DB2Trace.FncData( 108, 999 );

      bool rc = true;
      if (pMemBlock == IntPtr.Zero)
      {
        DB2Trace.FncData( 108, 900 );
        DB2Trace.FncRetcode( 108, 0 );
        return false;
      }

      byte *pBlock     = (byte *)pMemBlock;
      byte *pHdr       = (byte *)(pBlock-16);
      Int32 recordedSize = *(Int32 *)(pHdr+0);

      /* skip the size and Magic fields when we add in the header area size */
      Int32 expectedSize = allocatedSize + (1 * sizeof(Int32)) + (3 * sizeof(Int32));

      if ((allocatedSize <= 1) ||
          (recordedSize == allocatedSize) ||
          (recordedSize == expectedSize) )
      {
        pHdr += sizeof(Int32);
        if (*(pHdr+0) == 0xe0   &&
            *(pHdr+1) == 0xaf   &&
            *(pHdr+2) == 0x2c   &&
            *(pHdr+3) == 0xdb)
        {
          // all is well
        }
        else
        {
          rc = false;
        }
      }
      else
      {
        msg = msg + "  Size mismatch. Expected=" + expectedSize + "  Actual=" + recordedSize;
        rc = false;
      }

      if (rc == false)
      {
        String errmsg = "ValidateMemBlock detected an invalid block - " +
                        pMemBlock + ": " + msg + ": " +
                        System.DateTime.Now +
                        " PID=" + Process.GetCurrentProcess().Id +
                        " TID=" + AppDomain.GetCurrentThreadId() +
                        " DOM=" + AppDomain.CurrentDomain +
                        " STACK=" + System.Environment.StackTrace
                        ;
        DB2ConnPool.HandleUnknownErrors(errmsg, new Exception(errmsg), bThrow);
      }

      DB2Trace.FncRetcode( 108, 0 );
      return rc;
    }

    internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, String msg)
    {
      return ValidateMemBlock(pMemBlock, allocatedSize, msg, true);
    }

    internal static void md_ValidateAll(String msg, bool doit)
    {
      msg =  System.DateTime.Now +
             " PID=" + Process.GetCurrentProcess().Id +
             " TID=" + AppDomain.GetCurrentThreadId() +
             " DOM=" + AppDomain.CurrentDomain +
             " : " + msg
             ;
      DB2Trace.FncData( 108, 10, msg);

      if (doit == true)
        UnsafeNativeMethods.DB232.SQLValidateAllMemADONET( msg );
    }

    internal static void md_ValidateAll(String msg)
    {
      md_ValidateAll(msg, false);
    }
    #endregion ValidateMemBlock

    #region InternalOperation3
    public static void InternalOperation3() {DumpPoolE();}
    #endregion InternalOperation3

    #region InternalOperation3 ArrayList
    public static void InternalOperation3( System.Collections.ArrayList traceList ) {DumpPool(null, traceList);}
    #endregion InternalOperation3

    #region InternalOperation4
    public static DB2Xml InternalOperation4( byte[] baXml ) {return new DB2Xml(baXml, true);}
    #endregion InternalOperation4

    #region InternalOperation5
    public static void InternalOperation5() { DB2ConnPool._bForceCTC = true; }
    #endregion InternalOperation5

    #region InternalOperation8
    public static void InternalOperation8() {DB2ConnPool._bPoolingNoXA = true;}
    #endregion InternalOperation8

    #region DumpPoolE
    internal static void DumpPoolE()
    {
      DB2ConnPool.DumpPool((CNativeBuffer)null);
    }
    #endregion DumpPoolE

    #region DumpPool
    internal static void DumpPool(CNativeBuffer buffer )
    {
      DB2ConnPool.DumpPool(buffer, null);
    }

    internal static void DumpPool(CNativeBuffer buffer, System.Collections.ArrayList traceList )
    {
        DB2ConnPoolWrapper pCurr  = _pFirstPool;
        System.Text.StringBuilder   msg = new System.Text.StringBuilder(200);
        DB2Trace.FncData_nc(108, 10, " POOL DUMP - pooling: " + _bPooling + ", disabled: " + _bPoolingDisable);

        while (pCurr != null)
        {
            msg.Length = 0;
            if(traceList==null || traceList.Contains("_szConnectionString"))
                msg.Append("\n\t_szConnectionString:" + pCurr._szConnectionString);
            if(traceList==null || traceList.Contains("_bXA"))
                msg.Append(          "\n\txa: " + pCurr._bXA);
            if(traceList==null || traceList.Contains("_iPoolConns"))
                msg.Append(          "\n\tconns: " + pCurr._iPoolConns);
            if(traceList==null || traceList.Contains("_iFreeConns"))
                msg.Append(          "\n\tfree: " + pCurr._iFreeConns);
            DB2Trace.FncData_nc(108, 20, msg.ToString() );

            DB2ConnWrapper pConn = pCurr._pFirstConn;

            while (pConn != null)
            {
                msg.Length = 0;
                if(traceList==null || traceList.Contains("_hdbc"))
                    msg.Append("\n\t\tdbc: " + pConn._hDbc);
                if(traceList==null || traceList.Contains("_bInuse"))
                    msg.Append(          "\n\t\tinuse: " + pConn._bInuse);
                if(traceList==null || traceList.Contains("_bXA"))
                    msg.Append(          "\n\t\txa: " + pConn._bXA);
                if(traceList==null || traceList.Contains("_xID"))
                    msg.Append(          "\n\t\txID: " + pConn._xID);
                if(traceList==null || traceList.Contains("_bFreeOnClose"))
                    msg.Append(          "\n\t\tfree on close: " + pConn._bFreeOnClose);
                if(traceList==null || traceList.Contains("_iLifetime"))
                    msg.Append(          "\n\t\tlifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
                DB2Trace.FncData_nc(108, 30, msg.ToString());

                if (pConn._bXA && buffer != null)
                  DB2Trace.FncData_nc(108, 31, pConn._xID, buffer );

                DB2ConnWrapper pTempConn = pConn;
                pConn = pConn._pNextConn;
                if (pConn != null && pConn._pPrevConn != pTempConn)
                  DB2Trace.FncData_nc(108, 99, "conn pool back chain linking error");
            } // end while (pConn != null)

            pCurr = pCurr._pNextPool;
        }
    }
    #endregion DumpPool

    #region CompareXInfo
    internal bool CompareXInfo(System.EnterpriseServices.XACTTRANSINFO xinfo1, System.EnterpriseServices.XACTTRANSINFO xinfo2)
    {
        bool rc = false;

        if (xinfo1.isoLevel == xinfo2.isoLevel)
        {
            rc = true;
            int len = xinfo1.uow.rgb.Length;
            for (int i = 0; i < len; i++)
            {
                if (xinfo1.uow.rgb[i] != xinfo2.uow.rgb[i])
                {
                    rc = false;
                    break;
                }
            }
        }
        return rc;
    }
    #endregion CompareXInfo

    #region MatchConnStr
    internal static Match MatchConnStr (string value)
    {
      lock (typeof (DB2ConnPool))
      {
        return _parserConnectionString.Match (value);
      } // lock
    } // MatchConnStr
    #endregion MatchConnStr

    #region MatchConnStrPwd
    internal static Match MatchConnStrPwd (string value)
    {
      lock (typeof (DB2ConnPool))
      {
        return _parserConnectionStringPwd.Match (value);
      } // lock
    }
    #endregion MatchConnStrPwd

    #region MatchConnStrPassword
    internal static Match MatchConnStrPassword (string value)
    {
      lock (typeof (DB2ConnPool))
      {
        return _parserConnectionStringPassword.Match (value);
      } // lock
    }
    #endregion MatchConnStrPassword

    #region NextMatchConnStr
    internal static Match NextMatchConnStr (Match match)
    {
      lock (typeof (DB2ConnPool))
      {
        return match.NextMatch ();
      } // lock
    }
    #endregion NextMatchConnStr

    #region ReplaceConnStrPwd
    internal static string ReplaceConnStrPwd (string value, string newvalue)
    {
      lock (typeof(DB2ConnPool))
      {
        return _parserConnectionStringPwd.Replace (value, newvalue);
      } // lock
    }
    #endregion ReplaceConnStrPwd

    #region ReplaceConnStrPassword
    internal static string ReplaceConnStrPassword (string value, string newvalue)
    {
      lock (typeof(DB2ConnPool))
      {
        return _parserConnectionStringPassword.Replace (value, newvalue);
      } // lock
    }
    #endregion ReplaceConnStrPassword

    #region CreateDatabase
    public static void CreateDatabase(String dbname)
    {
      DB2ConnPool conPool = new DB2ConnPool(); //Constructor increments reference count
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry(446890372u);
      try
      {
        if (((_eProviderFunction & DB2_PROV_FUNC.CREATEDB) != 0))
        {
          CNativeBuffer buffer    = new CNativeBuffer( 1024 );
          CNativeBuffer CodeBuffer= new CNativeBuffer( 12 );

          int retcode =0;

          int iRetVal = UnsafeNativeMethods.DB232.nmpCreateDB(dbname, buffer.Ptr, CodeBuffer.Ptr, out retcode);
          if(iRetVal != 0)
          {
              // We return error code as expected by user.
              DB2ErrorCollection errors = new DB2ErrorCollection();
              errors.Add(new DB2Error( (string)buffer.MarshalToManaged(DB232.SQL_C.CHAR, -3), (string)CodeBuffer.MarshalToManaged(DB232.SQL_C.CHAR, -3), retcode));
              throw new DB2Exception(errors, (DB232.RETCODE)retcode);
          }

        }
        else
        {
            if (isTraceOn) DB2Trace.PDData1(446824836u, 6, 5, 0, "PROBE ONLY");
            throw ADP.NotSupported();
        }
      }
      finally
      {
        if (isTraceOn) DB2Trace.PDExit(446890372u, 0, pdcodePos);
      }
    }
    #endregion CreateDatabase

    #region DropDatabase
    public static void DropDatabase(String dbname)
    {
      DB2ConnPool conPool = new DB2ConnPool(); //Constructor increments reference count
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry(446890373u);
      try
      {
        if (((_eProviderFunction & DB2_PROV_FUNC.CREATEDB) != 0))
        {
          CNativeBuffer buffer    = new CNativeBuffer( 1024 );
          CNativeBuffer CodeBuffer= new CNativeBuffer( 12 );

          int retcode =0;

          int iRetVal = UnsafeNativeMethods.DB232.nmpDropDB(dbname, buffer.Ptr, CodeBuffer.Ptr, out retcode);

          if(iRetVal != 0)
          {
              // Throw an exception that contains all the error info.
              DB2ErrorCollection errors = new DB2ErrorCollection();
              errors.Add(new DB2Error((string)buffer.MarshalToManaged(DB232.SQL_C.CHAR, -3), (string)CodeBuffer.MarshalToManaged(DB232.SQL_C.CHAR, -3), retcode));
              throw new DB2Exception(errors, (DB232.RETCODE)retcode);
          } // if (iRetVal != 0) ...
        }
        else
        {
            if (isTraceOn) DB2Trace.PDData1(446824837u, 6, 5, 0, "PROBE ONLY");
            throw ADP.NotSupported();
        }
      }
      finally
      {
        if (isTraceOn) DB2Trace.PDExit(446890373u, 0, pdcodePos);
      }
    }
    #endregion DropDatabase

    #region SetQuoteIgnore
    public static void SetQuoteIgnore (int iIgnore) {_iQuoteBehavior = iIgnore;}
    #endregion SetQuoteIgnore

    public static DB2_PROV_FUNC GetProvFunc() { return _eProviderFunction; }

    #region ConvertIsolevelCLI2NET
    internal static IsolationLevel ConvertIsolevelCLI2NET(int cliIsolevel )
    {
      DB232.SQL_ISOLATION cliIso = (DB232.SQL_ISOLATION)cliIsolevel;
      IsolationLevel netIso;

      switch( cliIso )
      {
        case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
          netIso = IsolationLevel.ReadUncommitted;
          break;

        case DB232.SQL_ISOLATION.READ_COMMITTED:
          netIso = IsolationLevel.ReadCommitted;
          break;

        case DB232.SQL_ISOLATION.REPEATABLE_READ:
          netIso = IsolationLevel.RepeatableRead;
          break;

        case DB232.SQL_ISOLATION.SERIALIZABLE:
          netIso = IsolationLevel.Serializable;
          break;

        default:
          throw ODC.UnsupportedIsolationLevel(cliIso);
      }

      return netIso;
    }
    #endregion ConvertIsolevelCLI2NET

    #region InternalOperation11
    public static int InternalOperation11( String debugInfo, int iCommandTimeout) {return SetRemoteDebugInfo( debugInfo, iCommandTimeout);}
    #endregion InternalOperation11

    #region InternalOperation12
    public static String InternalOperation12() {return _DebuggerSupportInputInfo;}
    #endregion InternalOperation12

    #region InternalOperation13
    public static String InternalOperation13() { return _DebuggerSupportHostName; }
    #endregion InternalOperation13

    #region InternalOperation14
    public static int InternalOperation14() {return _DebuggerSupportProcessId;}
    #endregion InternalOperation14

    #region InternalOperation15
    public static int InternalOperation15( ref String szConn) {return WaitRemoteConnectionString( ref szConn);}
    #endregion InternalOperation15

    #region InternalOperation20
    public static void InternalOperation20( String szCodebase) {_szCodebase = szCodebase;}
    #endregion InternalOperation20

    #region InternalOperation21
    public static string InternalOperation21()
    {
        UnsafeNativeMethods.DB2Interop.Init();
        return UnsafeNativeMethods.DB2Interop.szLoadedDB2Path;
    }
    #endregion InternalOperation21

    #region WaitRemoteConnectionString()
    internal static int WaitRemoteConnectionString( ref String szConn)
    {
      return -1;
    }
    #endregion

    #region SetRemoteDebugInfo()
    internal static int SetRemoteDebugInfo( String debugInfo, int iCommandTimeout)
    {
      return -1;
    }
    #endregion SetRemoteDebugInfo()

    #region SetDebugInfo
    public static void SetDebugInfo(String debugInfo)
    {
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry1(446825098u, 0x005, 0, (object)debugInfo);

      if (debugInfo == null)
      {
        _DebuggerSupportActivated = false;
        if (isTraceOn) pdcodePos |= 0x1UL;
      }
      else
      {
        if (!_DebuggerSupportActivated)
        {
          if (isTraceOn) pdcodePos |= 0x2UL;
          _DebuggerSupportGeneratedId = 0;
          if (debugInfo.IndexOf(",I") != -1)
          {
            int start = debugInfo.IndexOf(",I") + 2;
            int end   = debugInfo.IndexOf(",", start);
            if (isTraceOn) DB2Trace.PDData2(446825098u, 0x014, 0x00B, 0, (object)start, 0x00B, 0, (object)end);
            if (end == -1)
              end = debugInfo.Length;
            if ((end != -1) && (end > start))
            {
              _DebuggerSupportHostName = debugInfo.Substring(start, end - start);
              if ((debugInfo.Length > end) && (debugInfo.IndexOf(",P", end) != -1))
              {
                start = debugInfo.IndexOf(",P", end) + 2;
                end   = debugInfo.IndexOf(",", start);
                if (isTraceOn) DB2Trace.PDData2(446825098u, 0x01E, 0x00B, 0, (object)start, 0x00B, 0, (object)end);
                if (end == -1)
                  end = debugInfo.Length;
                if ((end != -1) && (end > start))
                {
                  String val = debugInfo.Substring(start, end - start);
                  _DebuggerSupportProcessId = Int32.Parse(val);
                  debugInfo = debugInfo.Replace(",P" + _DebuggerSupportProcessId, "");
                }
              }
              debugInfo = debugInfo.Replace(",I" + _DebuggerSupportHostName, "");
            }
          }
          if (_DebuggerSupportHostName == String.Empty)
          {
            if (isTraceOn) pdcodePos |= 0x4UL;
            try
            {
              _DebuggerSupportHostName = System.Net.Dns.GetHostName();
              _DebuggerSupportProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
            }
            catch( Exception e )
            {
              String msg = "DB2ConnPool.SetDebugInfo: Unable to get the  hostname and/or process id because " + e.ToString();
              if (isTraceOn) DB2Trace.PDData1(446825098u, 911, 0x005, 0, msg);
            }
          }
        }
        _DebuggerSupportInputInfo = debugInfo;
        _DebuggerSupportActivated = true;
      }
      if (isTraceOn) DB2Trace.PDExit(446825098u, 0, pdcodePos);
    }
    #endregion SetDebugInfo

    #region HandleDebuggerSupportAfterOpen
    internal static void HandleDebuggerSupportAfterOpen( IntPtr dbc, String connstr )
    {
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry(446825099u);

      if (_DebuggerSupportActivated)
      {
        if (isTraceOn) pdcodePos |= 0x1UL;
        uint tid = 0;
        try
        {
          tid = SafeNativeMethods.GetCurrentThreadId();
        }
        catch( Exception e )
        {
          String msg = "DB2ConnPool.HandleDebuggerSupportAfterOpen: Unable to get the  thread id because " + e.ToString();
          if (isTraceOn) DB2Trace.PDData1(446825099u, 0x032, 0x005, 0, msg);
        }
        if (_DebuggerSupportGeneratedIdMutex == null)
          _DebuggerSupportGeneratedIdMutex = new Mutex();
        _DebuggerSupportGeneratedIdMutex.WaitOne();
        _DebuggerSupportGeneratedId ++;
        StringBuilder tbuf = new StringBuilder();
        tbuf.Append(_DebuggerSupportInputInfo);
        tbuf.Append(",I" +  _DebuggerSupportHostName);
        tbuf.Append(",P" + _DebuggerSupportProcessId);
        tbuf.Append(",T" + tid);
        tbuf.Append(",C" + _DebuggerSupportGeneratedId);
        String dbgStr = tbuf.ToString();
        _DebuggerSupportGeneratedIdMutex.ReleaseMutex();
        if (isTraceOn) DB2Trace.PDData1(446825099u, 0x00A, 0x005, 0, dbgStr);
        SendDebugInfoToServer( dbc, dbgStr);
        _DebuggerSupportValueSentToServer = true;
      }
      else
      {
        if (_DebuggerSupportValueSentToServer)
        {
          SendDebugInfoToServer( dbc, String.Empty);
          _DebuggerSupportValueSentToServer = false;
        }
      }
      if (isTraceOn) DB2Trace.PDExit(446825099u, 0, pdcodePos);
    }
    #endregion HandleDebuggerSupportAfterOpen

    internal static String DumpObjectArrayAsString( object[] objArray )
    {
      StringBuilder sb = new StringBuilder();
      sb.Append( "{" );
      if ( objArray != null )
      {
        foreach ( Object ob in objArray )
        {
          sb.Append( "\'" + ( ob == null?"<NULL>":ob.ToString() ) + "\' " );
        }
      }
      sb.Append( "}" );
      return  sb.ToString();
    }

    internal static String DumpDataTableAsString( DataTable dataTable )
    {
      if ( dataTable == null )
        return "<NULL TABLE>";

      DataColumnCollection cols = dataTable.Columns;
      int cols_count = cols.Count;
      int rows_count = dataTable.Rows.Count;
      StringBuilder sb = new StringBuilder();

      sb.Append( "TableName=" + dataTable.TableName + ";" );
      sb.Append( "Columns=" + dataTable.Columns.Count + ";" );
      sb.Append( "Rows=" + dataTable.Rows.Count + ";" );

      short ii = 0;
      foreach ( DataColumn col in cols )
      {
        ii++;
        sb.Append( String.Format( "{0,3} {1,18} [{2}]", ii, col.ColumnName, col.DataType ) );
      }

      ii = 0;
      sb.Append( String.Format( "Primary Keys:" ) );
      foreach ( DataColumn pkCol in dataTable.PrimaryKey )
      {
        ii++;
        sb.Append( String.Format( "{0,3} {1,18} [{2}]", ii, pkCol.ColumnName, pkCol.DataType ) );
      }

      ii = 0;
      sb.Append( "Constraints:" );
      foreach ( Constraint cs in dataTable.Constraints )
      {
        ii++;
        sb.Append( String.Format( "  Constraint[{0}]: {1} ", ii, cs.ConstraintName ) );
        sb.Append( String.Format( "  Type: {0} ", cs.GetType().ToString() ) );

        if ( cs is UniqueConstraint )
          PrintUniqueConstraintProperties( cs, " ", ref sb );

        if ( cs is ForeignKeyConstraint )
          PrintForeigKeyConstraintProperties( cs, " ", ref sb );
      }

      ii = 0;
      sb.Append( String.Format  ( "Row information:" ) );
      foreach ( DataRow dataRow in dataTable.Rows )
      {
        ii++;
        sb.Append( String.Format( "Row #{0}", ii ) );
        int jj = 0;
        foreach ( DataColumn col in dataTable.Columns )
        {
          jj++;
          object obj = dataRow[col.ColumnName];
          if ( obj is byte[] )
          {
            obj = ToHexString( (byte[]) obj );
            obj = "0x" + ( string ) obj;
          }
          sb.Append( String.Format( "[{0}]{1}  ", jj, obj ) );
        }
        sb.Append( "\n" );
      }
      return sb.ToString();
    }

    private static void PrintUniqueConstraintProperties( Constraint cs, string lead, ref StringBuilder sb )
    {
      UniqueConstraint uiCs = ( UniqueConstraint ) cs;
      sb.Append( String.Format( " IsPrimaryKey: {0} ", uiCs.IsPrimaryKey ) );
      sb.Append( String.Format( "        Table: {0} ", uiCs.Table ) );
      DataColumn[] dataColumns = uiCs.Columns;
      for ( int i = 0; i < dataColumns.Length; i++ )
        sb.Append( String.Format( "{0} Column Name: {1}", lead, dataColumns[i].ColumnName ) );
    }

    private static void PrintForeigKeyConstraintProperties( Constraint cs, string lead, ref StringBuilder sb )
    {
      ForeignKeyConstraint uiCs = ( ForeignKeyConstraint ) cs;
      DataColumn[] dataColumns = uiCs.Columns;
      for ( int i = 0; i < dataColumns.Length; i++ )
        sb.Append( String.Format( "{0} Column Name: {1}", lead, dataColumns[i].ColumnName ) );
      sb.Append( "\n" );
      dataColumns = uiCs.RelatedColumns;
      for ( int i = 0; i < dataColumns.Length; i++ )
        sb.Append( String.Format( "{0} Related Column Name: {1} ", lead, dataColumns[i].ColumnName ) );
      sb.Append( "\n" );
    }

    internal static String StripUTF8EncAttribFromXmlDecl( String xmlDecl )
    {
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry1(446825530u, 0x005, 0, (object)xmlDecl);

      if (_parserXmlDeclStripEncodingAttrib == null)
        _parserXmlDeclStripEncodingAttrib = new Regex (regexXmlDeclStripEncodingAttrib, RegexOptions.IgnoreCase | RegexOptions.Compiled);

      String finalXmlDecl = _parserXmlDeclStripEncodingAttrib.Replace(xmlDecl, "${before}${after}");

      if (isTraceOn) DB2Trace.PDExit1(446825530u, 0, pdcodePos, 0x005, 0, finalXmlDecl);
      return finalXmlDecl;
    }

    internal static String StripAllEncAttribFromXmlDecl( String xmlDecl )
    {
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong pdcodePos = 0;
      if (isTraceOn) DB2Trace.PDEntry1(446825532u, 0x005, 0, (object)xmlDecl);

      if (_parserXmlDeclStripAllEncodingAttrib == null)
        _parserXmlDeclStripAllEncodingAttrib = new Regex (regexXmlDeclStripAllEncodingAttrib, RegexOptions.IgnoreCase | RegexOptions.Compiled);

      String finalXmlDecl = _parserXmlDeclStripAllEncodingAttrib.Replace(xmlDecl, "${before}${after}");

      if (isTraceOn) DB2Trace.PDExit1(446825532u, 0, pdcodePos, 0x005, 0, finalXmlDecl);
      return finalXmlDecl;
    }

#if false // built from 009 DB2/Core/DB2ConnPool.Wrappers.cs
    internal enum OnOffTypes { OFF = 0, ON = 1 }
#endif

    #endregion Methods
  }
} // end namespace IBM.Data.DB2
