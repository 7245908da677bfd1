using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Text;

namespace IBM.Data.DB2
{
  /// <summary>
  /// DB2ConnPool statics read by the other DB2ConnPool files and by DB2Connection, DB2DataAdapter,
  /// DB2CscConnection and DB2ParameterCollection. Twins: 006 IfxConnPool.ConnectionString/.Helpers/.Debugging.cs; the pd* trace
  /// helpers follow DBCWrapper's (s1..s4 are unsigned here because the callers pass 0U).
  /// </summary>
  public sealed partial class DB2ConnPool
  {
    internal static Exception _mInitException = null;
    private static char[] InvalidConnStrChars = new char[] { '\'', '"', '=', ';', '(', ')', '+', '|', ' ' };
    private static char[] NonPrintableNonSpaceChars = new char[] { '\b', '\a', '\0', '\n' };
    private static char[] QuoteChars = new char[] { '\'', '"' };
    private static char[] ValidConnStrTrailChars = new char[] { ']', '\\', '|', ':', '?', ' ', '\0', '/', '>', '.', '<', ',' };
    internal static short _iIsCalledbyTools = -1;
    internal static string _ToolsDeriveResultSetsMethodName = "DeriveResultSets";
    internal static object _ToolsProviderFactoryObject;
    internal static Type _ToolsProviderFactoryType;
    internal static DB2_DRIVER_TYPE _eProviderType = DB2_DRIVER_TYPE.SQL_CLI_DRIVER_TYPE_UNDEFINED;
    // Set from the native initialization parameters in GetDB2ConnPool.
    internal static bool IsCscInitialized = false;
    internal static bool _bCscIsOPMEIControllerSpecified = false;
    internal static bool _bCscIsPushDownEnabled = false;
    // Set by a finalizer (DBCWrapper) so that pool locks are not taken on the finalizer thread.
    internal static bool _bFinalizer = false;
    internal static string _LastDebugStringSentToServer = string.Empty;
    internal static string m_DB2SourceDir = "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2\\";

    // The DES encryption of one password value: "${a}", the length byte, two 0x6? bytes per
    // encrypted byte, ";" (the form ReplaceConnStrPwd substitutes); DecryptString reverses it.
    // No password (null) and the empty trusted password ("") stay as they are: ReplaceConnectionStringParms
    // passes both and later tests them against null and "".
    internal static string EncryptString(string value)
    {
      if (string.IsNullOrEmpty(value))
        return value;
      pdFncEntry(1369);
      string providedString = null;
      string pwd = value;
      int nLen = pwd.Length;
      if (nLen > 0)
      {
        if ((pwd.StartsWith("\"") && pwd.EndsWith("\"")) || (pwd.StartsWith("'") && pwd.EndsWith("'")))
        {
          pwd = pwd.Substring(1, nLen - 2);
          nLen -= 2;
        }
        byte[] inBuf = Encoding.ASCII.GetBytes(pwd);
        byte[] outBuf = null;
        _mCryptoMutex.WaitOne();
        try
        {
          MemoryStream memstream = new MemoryStream();
          CryptoStream cstream = new CryptoStream(memstream, _DesEncrypt, CryptoStreamMode.Write);
          cstream.Write(inBuf, 0, nLen);
          cstream.FlushFinalBlock();
          outBuf = memstream.ToArray();
          nLen = outBuf.Length;
        }
        finally
        {
          _mCryptoMutex.ReleaseMutex();
        }
        byte[] outAsciibuf = new byte[nLen * 2 + 1];
        outAsciibuf[0] = (byte)nLen;
        for (int i = 0; i < nLen; i++)
        {
          outAsciibuf[i * 2 + 1] = (byte)((outBuf[i] & 0xf) | 0x60);
          outAsciibuf[i * 2 + 2] = (byte)(((outBuf[i] & 0xf0) >> 4) | 0x60);
        }
        providedString = "${a}" + Encoding.ASCII.GetString(outAsciibuf) + ";";
      }
      pdFncExit(1369);
      return providedString;
    }

    internal static string DecryptString(string value)
    {
      pdFncEntry(1370);
      string newPwd = null;
      int pwdLen = value.Length;
      if (pwdLen > 0)
      {
        // skip the "${a}" prefix
        byte[] data = Encoding.ASCII.GetBytes(value.Substring(4));
        pwdLen = data[0];
        byte[] pwdArray = new byte[pwdLen];
        for (int i = 0; i < pwdLen; ++i)
          pwdArray[i] = (byte)((data[i * 2 + 1] & 0x0F) | ((data[i * 2 + 2] & 0x0F) << 4));
        byte[] resultArray = null;
        _mCryptoMutex.WaitOne();
        try
        {
          MemoryStream msDecrypt = new MemoryStream();
          CryptoStream decStream = new CryptoStream(msDecrypt, _DesDecrypt, CryptoStreamMode.Write);
          decStream.Write(pwdArray, 0, pwdLen);
          decStream.FlushFinalBlock();
          resultArray = msDecrypt.ToArray();
        }
        finally
        {
          _mCryptoMutex.ReleaseMutex();
        }
        newPwd = Encoding.ASCII.GetString(resultArray);
      }
      pdFncExit(1370);
      return newPwd;
    }

    // Design time: a tools provider factory was loaded (DB2DataAdapter then derives result sets
    // through it).
    internal static bool InDesignTime
    {
      get { return _iIsCalledbyTools == 1; }
    }

    // The tools pass their metadata filter with the connection, in its InternalProperty9 keyword.
    internal static InternalStruct6 GetVsToolsFilter(string connectionString)
    {
      return ParseInternalProperty9(new DB2ConnectionStringBuilder(connectionString).InternalProperty9);
    }

    // InternalProperty9 holds a metadata filter in the text form of InternalStruct6.ToString(): one
    // "Name = value" line per field, "<NULL>" for null. Fields it does not name keep GetNew's values.
    internal static InternalStruct6 ParseInternalProperty9(string value)
    {
      object filter = InternalStruct6.GetNew();
      foreach (string line in (value ?? string.Empty).Split('\n'))
      {
        int eq = line.IndexOf(" = ");
        System.Reflection.FieldInfo field = eq < 0 ? null : typeof(InternalStruct6).GetField(line.Substring(0, eq).Trim());
        if (field == null)
          continue;
        string text = line.Substring(eq + 3).TrimEnd('\r');
        field.SetValue(filter, field.FieldType == typeof(bool) ? (object)bool.Parse(text) : (text == "<NULL>" ? null : text));
      }
      return (InternalStruct6)filter;
    }

    // ValidatePool as DB2ConnPool.cs calls it (trace id as uint).
    internal static void ValidatePool(DB2ConnPoolWrapper pPool, int probe, uint trcID) { ValidatePool(pPool, probe, (int)trcID); }

    // Called by HandleDebuggerSupportAfterOpen: passes the debug string to the server as connection
    // attribute 2556 (SQL_NTS); an empty string clears it.
    internal static unsafe void SendDebugInfoToServer(IntPtr hdbc, string debugInfoStr)
    {
      pdFncEntry1(1375, PD_TYPE_STRING, 0, debugInfoStr);
      fixed (char* pStr = debugInfoStr)
      {
        DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(hdbc, 2556, (IntPtr)pStr, -3);
        pdFncData1(1375, 10, PD_TYPE_STRING, 0, rc.ToString());
      }
      pdFncExit(1375);
    }

    internal static void pdFncEntry(uint fnc) { DB2Trace.PDEntry(DB2Trace.NMP_FNC_ID(fnc)); }
    internal static void pdFncEntry1(uint fnc, uint t1, uint s1, object d1) { DB2Trace.PDEntry1(DB2Trace.NMP_FNC_ID(fnc), t1, (int)s1, d1); }
    internal static void pdFncExit(uint fnc) { DB2Trace.PDExit(DB2Trace.NMP_FNC_ID(fnc), 0, 0UL); }
    internal static void pdFncExit1(uint fnc, int rc, uint t1, uint s1, object d1) { DB2Trace.PDExit1(DB2Trace.NMP_FNC_ID(fnc), rc, 0UL, t1, (int)s1, d1); }
    internal static void pdFncData(uint fnc, uint probe) { DB2Trace.PDData1(DB2Trace.NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY"); }
    internal static void pdFncData1(uint fnc, uint probe, uint t1, uint s1, object d1) { DB2Trace.PDData1(DB2Trace.NMP_FNC_ID(fnc), probe, t1, (int)s1, d1); }
    internal static void pdFncData2(uint fnc, uint probe, uint t1, uint s1, object d1, uint t2, uint s2, object d2)
    { DB2Trace.PDData2(DB2Trace.NMP_FNC_ID(fnc), probe, t1, (int)s1, d1, t2, (int)s2, d2); }
    internal static void pdFncData3(uint fnc, uint probe, uint t1, uint s1, object d1, uint t2, uint s2, object d2, uint t3, uint s3, object d3)
    { DB2Trace.PDData3(DB2Trace.NMP_FNC_ID(fnc), probe, t1, (int)s1, d1, t2, (int)s2, d2, t3, (int)s3, d3); }
    internal static void pdFncData4(uint fnc, uint probe, uint t1, uint s1, object d1, uint t2, uint s2, object d2, uint t3, uint s3, object d3, uint t4, uint s4, object d4)
    { DB2Trace.PDData4(DB2Trace.NMP_FNC_ID(fnc), probe, t1, (int)s1, d1, t2, (int)s2, d2, t3, (int)s3, d3, t4, (int)s4, d4); }
    /// <summary>
    /// Code path markers are accepted and ignored.
    /// </summary>
    internal static void pdTraceCodePath(uint nbit) { }

    internal sealed partial class DB2ConnWrapper
    {
      /// <summary>
      /// Connects this wrapper (twin: 006 IfxConnPool.Wrappers.cs). SQLConnectADONET allocates _hDbc,
      /// with the connection's client information when it set any and without a connection string
      /// for a null connect; then the wrapper takes over what the server reports: code page,
      /// isolation level, connect timeout, product id and feature bits.
      /// </summary>
      internal unsafe void Open(string szConnectionString, IsolationLevel isolevel, DB2Connection connection, ref int connectionTimeout, ref int iServerCP)
      {
        DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
        bool auxTraceOn = DB2Trace.IsTraceOn();
        pdFncEntry(1414);
        DB2SQLConnectADONETParams connParams = new DB2SQLConnectADONETParams(true);
        CNativeBuffer correlator = null;
        if (connection._ARMCorrelator != null)
        {
          connParams.iARMCorrelatorLength = connection._ARMCorrelator.Length;
          // Only correlators of at most 255 bytes are copied into the 256-byte native buffer.
          if (connection._ARMCorrelator.Length <= 255)
          {
            correlator = new CNativeBuffer(256);
            correlator.MarshalToNative(connection._ARMCorrelator, DB232.SQL_C.BINARY, 0);
            connParams.pARMCorrelator = correlator.Ptr;
          }
        }
        connParams.iInXA = _bXA ? 1 : 0;
        if (connection._connSettings._bTrusted)
          connParams.iTrusted = 1;
        connParams.iDB2Explain = connection._connSettings._kwDB2Explain;
        // The server's product id comes back null-terminated in this buffer (see GetPrdID).
        byte[] baPRDID = new byte[11];
        string szTimeZone = connection._connSettings._kwSessionTimeZone;
        try
        {
          fixed (byte* pPRDID = baPRDID)
          fixed (char* pszConnString = szConnectionString, pszTimeZone = szTimeZone)
          {
            connParams.pszPRDID = pPRDID;
            if (!string.IsNullOrEmpty(szTimeZone))
              connParams.pszSessionTimeZone = pszTimeZone;
            DB2NmpSetiInfo setiInfoStruct = connection._SetiInfoStruct;
            if (connection._bNullConnect)
            {
              retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(_hEnv, out _hDbc, null, out _ppXADone, ref connParams);
            }
            else
            {
              connParams.bConnStrPwdEncrypt = (byte)(connection._connSettings._bConnStrPwdEncrypt ? 1 : 0);
              connParams.pszConnStrIn = pszConnString;
              if (setiInfoStruct.bitMask == 0)
              {
                retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(_hEnv, out _hDbc, null, out _ppXADone, ref connParams);
              }
              else
              {
                // A null client value is sent as a single space; lengths are in bytes of UTF-16.
                string clientUser = connection._ClientUser == null ? " " : connection._ClientUser;
                string workStation = connection._ClientWorkStation == null ? " " : connection._ClientWorkStation;
                string accountingInfo = connection._ClientAccountingInformation == null ? " " : connection._ClientAccountingInformation;
                string applicationInfo = connection._ClientApplicationInformation == null ? " " : connection._ClientApplicationInformation;
                string programName = connection._ClientProgramName == null ? " " : connection._ClientProgramName;
                string programId = connection._ClientProgramID == null ? " " : connection._ClientProgramID;
                setiInfoStruct.ClientUserLen = clientUser.Length * 2;
                setiInfoStruct.WkstnNameLen = workStation.Length * 2;
                setiInfoStruct.AccStrLen = accountingInfo.Length * 2;
                setiInfoStruct.ApplNameLen = applicationInfo.Length * 2;
                setiInfoStruct.PrgNameLen = programName.Length * 2;
                setiInfoStruct.PrgIdLen = programId.Length * 2;
                fixed (char* pClientUser = clientUser, pWorkStation = workStation, pAccountingInfo = accountingInfo, pApplicationInfo = applicationInfo, pProgramName = programName, pProgramId = programId)
                {
                  setiInfoStruct.ClientUser = (IntPtr)pClientUser;
                  setiInfoStruct.WkstnName = (IntPtr)pWorkStation;
                  setiInfoStruct.AccStr = (IntPtr)pAccountingInfo;
                  setiInfoStruct.ApplName = (IntPtr)pApplicationInfo;
                  setiInfoStruct.PrgName = (IntPtr)pProgramName;
                  setiInfoStruct.PrgId = (IntPtr)pProgramId;
                  retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(_hEnv, out _hDbc, &setiInfoStruct, out _ppXADone, ref connParams);
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          connection._bError = true;
          if (ex is ThreadAbortException)
            connection._bThreadAborted = true;
          HandleUnknownErrors("SQLConnect", ex, true);
        }
        // The correlator buffer is released after every connect path.
        if (correlator != null)
          correlator.Dispose();

        iServerCP = connParams.iServerCP;
        // Tracing is switched on when the driver asks for it and it was off before the connect.
        if (!auxTraceOn && connParams.iDB2Trace != 0)
          DB2Trace.SetDB2TraceOn();
        pdFncData2(1414, 117, PD_TYPE_PTR, 0, _hDbc, PD_TYPE_SINT, 0, connParams.iIsolationLevel);

        if (retcode != DB232.RETCODE.SUCCESS)
        {
          // A zero handle means no DBC was allocated, so diagnostics come from the environment.
          if (_hDbc == IntPtr.Zero)
          {
            pdFncData1(1414, 110, PD_TYPE_SINT, 0, (int)retcode);
            connection.HandleError(_hEnv, DB232.SQL_HANDLE.ENV, retcode);
          }
          else
          {
            pdFncData1(1414, 120, PD_TYPE_SINT, 0, (int)retcode);
            Exception e = connection.HandleErrorNoThrow(_hDbc, DB232.SQL_HANDLE.DBC, retcode);
            // SUCCESS_WITH_INFO keeps the handle; any other failure closes and frees it.
            if (retcode != DB232.RETCODE.SUCCESS_WITH_INFO)
            {
              connection.DisposeClose();
              UnsafeNativeMethods.DB232.SQLFreeHandle((short)DB232.SQL_HANDLE.DBC, _hDbc);
            }
            if (e != null)
            {
              _hDbc = IntPtr.Zero;
              throw e;
            }
          }
        }
        if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
        {
          // The pool default comes from the isolation level the server reports at connect time.
          _pPool._default_isolevel = ConvertIsolevelCLI2NET(connParams.iIsolationLevel);
          connection._default_isolevel = _pPool._default_isolevel;
          connection._current_isolevel = connection._default_isolevel;
          if (isolevel != IsolationLevel.Unspecified)
            connection.SetIsolationLevel(isolevel, _hDbc);
          MarshalConnectionParams(ref connParams, connection);
          connectionTimeout = connParams.iConnectTimeout;
          _ServerSupportBitMask1 = connParams.iServerSupportBitMask1;
          CheckServerModeMigration(GetPrdID(ref baPRDID, connection._test_override_prdid));
        }
        if (_bPerfCounters)
        {
          Interlocked.Increment(ref _iConnections);
          perfCounterPooledAndNonPooledConnections.RawValue = _iConnections;
        }
        pdFncExit(1414);
      }
    }

    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
  }
}
