using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
/// <summary>
/// There is no StructLayout attribute, but C# structs default to sequential layout, so field order
/// still fixes the native offsets.
/// </summary>
internal unsafe struct IfxExecResultSetParameters
{
// Used for creating structure version. Set to the size of this structure
internal int iSize;
// SQL statement type
internal short sStmtType;
// Command timeout value: Number of seconds to wait for a SQL statement, 
// and hence the cursor, to time out after which the cursor returns back to the application.
// A value of zero means disable time-outs. 
internal int iCommandTimeout;
// Number of parameters in the parameter array pointed at by prgParamInfo
internal int iNumParams;
// Number of rows affected // Out
internal int iRowsAffected; 
// Statement handle
internal IntPtr hStmt;
// our internal handle to the result set returned by our smp routine.
internal IntPtr hRow;
// SQL string
internal char* pszSqlStrIn;
// Pointer to an array of ifxParamInfo records
internal IfxParamInfo *rgParamInfo;
}}
