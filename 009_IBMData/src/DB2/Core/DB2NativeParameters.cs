using System;

namespace IBM.Data.DB2
{
  // Parameter blocks passed by pointer to the call-level interface; the native side reads them in
  // this field order (twins: 006 IfxDeleteWcoParameters, IfxExecResultSetParameters,
  // IfxBulkCopyFirstRowParameters, IfxBulkCopyOneRowParameters). iSize holds sizeof the struct.
  internal unsafe struct DB2DeleteWcoParameters
  {
    internal int iSize;
    internal byte fRebuildStmt;
    internal int iCommandTimeout;
    internal IntPtr hStmt;
    internal IntPtr hRow;
  }

  internal unsafe struct DB2ExecResultSetParameters
  {
    internal int iSize;
    internal short sStmtType;
    internal int iCommandTimeout;
    internal int iNumParams;
    internal int iRowsAffected;
    internal int bfCommandBehavior;
    internal IntPtr hStmt;
    internal IntPtr hRow;
    internal char* pszSqlStrIn;
    internal DB2ParamInfo* rgParamInfo;
  }

  internal unsafe struct DB2BulkCopyFirstRowParameters
  {
    internal int iSize;
    internal int bDisableTimeout;
    internal int iOrgCommandTimeout;
    internal int iNumParams;
    internal IntPtr hStmt;
    internal char* pInsertStmt;
    internal DB2ParamInfo* prgParamInfo;
  }

  internal unsafe struct DB2BulkCopyOneRowParameters
  {
    internal int iSize;
    internal int iNumParams;
    internal IntPtr hStmt;
    internal DB2ParamInfo* prgParamInfo;
  }
}
