using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Argument block of SQLExecDirectADONET. The layout is sequential and mapped to the native
  /// declaration, so fields keep their order and width; cursorType is an int for a fixed width,
  /// and iRowsAffected is filled in by the native side.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal unsafe struct DB2ExecDirectParameters
  {
    internal int iSize;
    internal IntPtr hStmt;
    internal char* pszStatementText;
    internal int iNumParams;
    internal DB2ParamInfo* pParamInfo;
    internal int bfCommandBehavior;
    internal int cursorType;
    internal int bfCmdProperties;
    internal int commandTimeoutValue;
    internal int iMaxRows;
    internal int iRowsAffected;
    internal int bfFlags;
  }
}
