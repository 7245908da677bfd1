/*
 * Creates or drops a database through one non-pooled connection opened in attach mode, whose
 * connection handle is passed to the native create or drop call. An error from that call is turned
 * into an exception before the connection closes, and it is thrown afterwards.
 */
using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Creating and dropping a database on a server, as the EF provider's DB2ProviderServices asks.
  /// Twin: 006 IfxConnPool.Global.cs (CreateDatabase/DropDatabase): a connection attached to the
  /// server's instance (no database) has the call-level library create or drop it.
  /// </summary>
  public sealed partial class DB2ConnPool
  {
    internal static void CreateDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD, string strMode)
    {
      // A null name or mode is passed with length 0; lengths count characters.
      OnAttachedServer("Create Database", strServer, strService, strUID, strPWD, hDbc => UnsafeNativeMethods.DB232.SQLCreateDb(hDbc,
        strDBName, null == strDBName ? 0 : strDBName.Length, null, 0, strMode, null == strMode ? 0 : strMode.Length));
    }

    internal static void DropDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD)
    {
      OnAttachedServer("Drop Database", strServer, strService, strUID, strPWD, hDbc => UnsafeNativeMethods.DB232.SQLDropDb(hDbc,
        strDBName, null == strDBName ? 0 : strDBName.Length));
    }

    private static void OnAttachedServer(string strFncMsg, string strServer, string strService, string strUID, string strPWD, Func<IntPtr, short> work)
    {
      string strConnString = "POOLING=false;";
      // SERVER=host:service is added only when both parts are given; e.g. server "h", service "s"
      // and user "u" give "POOLING=false;SERVER=h:s;UID=u;".
      if (null != strServer && null != strService)
        strConnString = strConnString + "SERVER=" + strServer + ":" + strService + ";";
      if (null != strUID)
        strConnString = strConnString + "UID=" + strUID + ";";
      if (null != strPWD)
        strConnString = strConnString + "PWD=" + strPWD + ";";

      DB2Connection conn = new DB2Connection();
      conn.Attach = true;
      conn.ConnectionString = strConnString;
      conn.Open();

      // Starts as ERROR, so if work throws and HandleUnknownErrors returns, the failure is still
      // reported from the connection diagnostics.
      DB232.RETCODE retCode = DB232.RETCODE.ERROR;
      try
      {
        retCode = (DB232.RETCODE)work(conn._dbcWrapper._dbc);
      }
      catch (Exception e)
      {
        HandleUnknownErrors(strFncMsg, e, true);
      }
      Exception eConn = DB232.RETCODE.SUCCESS == retCode ? null : conn.HandleErrorNoThrow(conn._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retCode);
      conn.Close();
      if (null != eConn)
        throw eConn;
    }
  }
}
