/*
 * Wraps the native statement timer calls for one DB2Command. It records on the command whether a
 * timer is running and writes the returned status into the connection's monitoring state.
 */
using System;
using System.Security;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  [SecuritySafeCritical]
  class DB2CscStmt
  {
    DB2Command cmd;

    internal DB2CscStmt(DB2Command _cmd)
    {
      cmd = _cmd;
    }

    internal void StartTimer(bool bApplStart)
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;

      // The timer-running flag on the command is set only when the native call succeeds.
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCStartStmtTimerADONET(cmd._cmdWrapper._stmt, (short)(bApplStart == true ? 1 : 0), 0, 
        out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);

      if (rc != DB232.RETCODE.SUCCESS)
        cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, rc);
      else
        cmd.cscIsStartTimerCalled = true;
    }
    
    internal void EndTimer(bool bAppEnd)
    {
      EndTimer(bAppEnd, 0);
    }

    internal void EndTimer(bool              bApplEnd, 
                           int               incrementRowCount)
    {
      // Returns without any native call if a handle or wrapper in the chain is missing or
      // monitoring is off.
      if (cmd == null || cmd._cmdWrapper == null || cmd._cmdWrapper._stmt == IntPtr.Zero || cmd._connection == null ||
          cmd._connection._dbcWrapper == null || cmd._connection._dbcWrapper._pConn == null ||
          cmd._connection._dbcWrapper.cscConn == null || cmd._connection._dbcWrapper.cscConn.IsMonitoringEnabled == false)
        return;

      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
        
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndStmtTimerADONET(cmd._cmdWrapper._stmt, (short)(bApplEnd == true ? 1 : 0), 
        incrementRowCount, 0, out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);

      if (rc != DB232.RETCODE.SUCCESS)
        cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, rc);
      else
        cmd.cscIsStartTimerCalled = false;

      // On application end, with no Transaction and a non-XA connection, the transaction timer is
      // also closed here; its errors are reported against the statement handle.
      if (bApplEnd && cmd.Transaction == null && DB2ConnPool.IsXAConnection(cmd._connection._dbcWrapper._pConn) == false)
      {
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndTxnTimerADONET(cmd._connection._dbcWrapper._dbc, out cmd._connection._dbcWrapper.cscConn.cscConnInfo.status);
        if (rc != DB232.RETCODE.SUCCESS)
          cmd._connection.HandleError(cmd._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, rc);
      }
    }
  }
}
