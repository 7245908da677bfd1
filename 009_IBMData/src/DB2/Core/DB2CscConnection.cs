/*
 * Reports the lifecycle of a DB2Connection to a native monitoring layer through
 * UnsafeNativeMethods.DB232 calls. DoPreConnProcessing runs while cscConnInfo.token is still -1.
 * It sends password-stripped connection properties and empty native buffers, then copies back the
 * profile, target database, host, port and pushdown string. DoPostConnProcessing must follow it,
 * because it reuses the profile pointer and dsnName left in cscPreConnData. The native calls write
 * cscConnInfo.status, which IsMonitoringEnabled reads together with static flags on DB2ConnPool.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  [SecuritySafeCritical]
  class DB2CscConnection
  {
    internal DB2Connection conn;
    /// <summary>
    /// Password-stripped concatenation of the caller's connection string and the dsdriver string;
    /// null until first built, then reused by DoPreConnProcessing and rebuilt by
    /// DoPostConnProcessing.
    /// </summary>
    private string connectionProperties=null;
    private string connectionIdentifier=null;
    internal DB2CscConnInfo cscConnInfo;
    internal DB2CscPreConnDataADONET cscPreConnData;
    internal DB2CscPostConnDataADONET cscPostConnData;


    internal DB2CscConnection(DB2Connection _conn)
    {
      conn = _conn;
      cscConnInfo.status = 0;
      // A token of -1 is the exact value DoPreConnProcessing checks, so pre-connect work runs only
      // until the native call writes a different token.
      cscConnInfo.token = -1;
    }

    internal void DoPreConnProcessing(string connectionStr)
    {
      DB232.RETCODE            rc = DB232.RETCODE.SUCCESS;
      CNativeBuffer            profileName;
      CNativeBuffer            databaseName;  // DBNAME
      CNativeBuffer            host;          // HOSTNAME
      CNativeBuffer            pushdownPropStr;
 
      // Output buffers sized 128, 255, 255 and 1024 that the native call fills; each pointer is
      // sent with its length cast to short.
      profileName = new CNativeBuffer(128);
      databaseName = new CNativeBuffer(255);
      host = new CNativeBuffer(255);
      pushdownPropStr = new CNativeBuffer(1024);
 
      if(cscConnInfo.token == -1) 
      {
        // Built only on the first call, so a later call with a different connectionStr still sends
        // the cached text.
        if (connectionProperties == null)
        {
          connectionProperties = DB2Connection.RemoveConnectionStringPassword(connectionStr, true);
          connectionProperties += DB2Connection.RemoveConnectionStringPassword(conn.dsdriverConnString.ToString(), true);
        }
        cscPreConnData.dataSourceCSCProperties = connectionProperties;

        if (connectionIdentifier == null)
        {
          // The builder normalises the combined string. The identifier, like
          // connectionProperties, is password-stripped here.
          DB2ConnectionStringBuilder bldr = new DB2ConnectionStringBuilder(DB2Connection.RemoveConnectionStringPassword(connectionStr, true) + DB2Connection.RemoveConnectionStringPassword(conn.dsdriverConnString.ToString(), true));
          connectionIdentifier = bldr.ConnectionString;
        }
        cscPreConnData.connectionIdetifier = connectionIdentifier;
        cscPreConnData.profileName = profileName.Ptr;
        cscPreConnData.profileNameLen = (short)profileName.Length;
        cscPreConnData.targetDb = databaseName.Ptr;
        cscPreConnData.targetDbLen = (short)databaseName.Length;
        cscPreConnData.targetHost = host.Ptr;
        cscPreConnData.targetHostLen = (short)host.Length;
        cscPreConnData.propPushDownStr = pushdownPropStr.Ptr;
        cscPreConnData.propPushDownStrlen = (short)pushdownPropStr.Length;
        
        IntPtr hEnv = DB2ConnPool._hEnv;

        // Each flag is 1 only when cscValidateEIInfo is set and its matching bool is true; a null
        // cscValidateEIInfo sends 0 for both.
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCDoPreConnectADONET(	hEnv, 
                                                                              conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bValidateEIForTestconn ? (short)1 : (short)0, 
                                                                              conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bDoConnect ? (short)1 : (short)0,
                                                                              out cscConnInfo.token, 
                                                                              out cscConnInfo.status, 
                                                                              ref cscPreConnData);
        if (rc != DB232.RETCODE.SUCCESS)
        {
          // The native side sets throwError, which picks whether the failure goes to HandleError
          // or to HandleErrorNoThrow.
          if(cscPreConnData.throwError == 1)
            conn.HandleError(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc);
          else
            conn.HandleErrorNoThrow(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc);
        }
        // Read back even after a failure that was not thrown, so these fields then hold whatever
        // the native call left in the buffers.
        cscConnInfo.profileName = Marshal.PtrToStringAnsi(profileName.Ptr);
        cscConnInfo.targetDb = Marshal.PtrToStringAnsi(databaseName.Ptr);   
        cscConnInfo.targetHost = Marshal.PtrToStringAnsi(host.Ptr);
        cscConnInfo.targetPort = cscPreConnData.targetPort;
        cscConnInfo.pushDownStr = Marshal.PtrToStringAnsi(pushdownPropStr.Ptr);
      }
    }  
    
    internal void DoPostConnProcessing()
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      int isControllerSpecified = DB2ConnPool._bCscIsOPMEIControllerSpecified ? 1 : 0;

      cscPostConnData.databaseProductName = conn.ServerType;
      cscPostConnData.databaseProductVersion = conn.ServerVersion;
      cscPostConnData.driverName = "IBM.Data.DB2.dll";
      cscPostConnData.driverVer = "11.1.3030.4";
      // Rebuilt on every call from the connection's own string, replacing any values cached during
      // pre-connect.
      connectionProperties = DB2Connection.RemoveConnectionStringPassword(conn.connectionString, true);
      connectionProperties += DB2Connection.RemoveConnectionStringPassword(conn.dsdriverConnString.ToString(), true);
      cscPostConnData.connectionProperties = connectionProperties;
      DB2ConnectionStringBuilder bldr = new DB2ConnectionStringBuilder(conn.ConnectionString + conn.dsdriverConnString.ToString());
      connectionIdentifier = bldr.ConnectionString;
      cscPostConnData.connectionIdetifier = connectionIdentifier;
      cscPostConnData.partialRuntimeProperties = ".NET CLR version " + System.Environment.Version.ToString();
      // The profile pointer comes from DoPreConnProcessing, so that method must have run on this
      // instance before this call.
      IntPtr            phdbc = conn._dbcWrapper._dbc;
      IntPtr            pcProfile = cscPreConnData.profileName;
      string            pszDataSource = cscPreConnData.dsnName;

      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCDoPostConnectADONET(	
              phdbc, 
              pcProfile, 
              pszDataSource,
              conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bValidateEIForTestconn ? (short)1 : (short)0, 
              conn.cscValidateEIInfo != null && conn.cscValidateEIInfo.bDoConnect ? (short)1 : (short)0,
              out cscConnInfo.status, 
              out isControllerSpecified, 
              out cscConnInfo.token,
              ref cscPostConnData,
              cscConnInfo.pushDownErrorsStr);

      // Stored in a static, so the native answer changes IsMonitoringEnabled for every instance;
      // it is saved before rc is checked.
      DB2ConnPool._bCscIsOPMEIControllerSpecified = isControllerSpecified == 1 ? true : false;

      if (rc != DB232.RETCODE.SUCCESS)
        conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
    }

    internal bool IsMonitoringEnabled
    {
      get
      {
        // Pushdown enabled means monitoring is on; otherwise, with a controller, any status but -1
        // counts, and without one only status 1 does. Example: status 0 gives true with a
        // controller and false without.
        if (DB2ConnPool._bCscIsPushDownEnabled)
          return true;
        else
          return DB2ConnPool._bCscIsOPMEIControllerSpecified ? (cscConnInfo.status != (short)-1) : (cscConnInfo.status == 1);
      }
    }

    internal void StartTxnTimer()
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      // The status goes into the cscConn held by the connection's wrapper, not through this
      // instance's own field.
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCStartTxnTimerADONET(conn._dbcWrapper._dbc, out conn._dbcWrapper.cscConn.cscConnInfo.status);
      if (rc != DB232.RETCODE.SUCCESS)
        conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
    }
    internal void EndTxnTimer()
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndTxnTimerADONET(conn._dbcWrapper._dbc, out conn._dbcWrapper.cscConn.cscConnInfo.status);
      if (rc != DB232.RETCODE.SUCCESS)
        conn.HandleError(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
    }
    
    internal static void SendLogStatistics()
    {
      // Static and tied to no connection; the native return code is discarded.
      UnsafeNativeMethods.DB232.CSCSendLogStatisticsADONET();
    }
  } 
}
