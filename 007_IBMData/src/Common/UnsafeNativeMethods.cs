/*
 * Declares static extern entry points into the DB2 native client libraries, grouped by DLL in
 * nested sealed classes: DB232 covers db2cli.dll (standard CLI/ODBC Unicode calls plus
 * DB2-specific ADONET calls) and db2app.dll, while DB2Sys covers db2sys.dll. Each method hands
 * back the native status unchanged, so callers must check the short return code (0 success, 1
 * success with info, 100 no data, negative for errors) and read details with SQLGetDiagRecW.
 * Handles travel as IntPtr: an environment handle leads to connection handles, then statement
 * handles, and teardown runs in the reverse order. SuppressUnmanagedCodeSecurity removes the
 * per-call security stack walk.
 */
using System;
using System.Data.OleDb;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace IBM.Data.Common
{
    // Helpful Links
    //
    // http://support.microsoft.com/default.aspx?scid=kb;en-us;196240
    // http://samples.gotdotnet.com/quickstart/howto/default.aspx?url=
    //                                          /quickstart/howto/doc/pinvoke/default.aspx
    // http://samples.gotdotnet.com/quickstart/howto/default.aspx?url=
    //                                          /quickstart/howto/doc/pinvoke/attributes.aspx
    // http://docs.sun.com/source/806-3682/vvmCallsToDLL.html#wp65779
    //
    // The purpose of this class is to encapsulate the IBM.Data.DB2.dll managed wrapper
    // around the C API calls and shed the need to use suppress unmanaged attributes throughout.
    // This should help with garbage collection and other system log/error reporing.
    //
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    internal sealed class UnsafeNativeMethods
    {
        /// <summary>
        /// Holds the db2cli.dll and db2app.dll imports; every db2cli.dll call here uses StdCall,
        /// and any W suffix marks the UTF-16 variant, whose lengths count characters rather than
        /// bytes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal sealed class DB232
        {
            //<summary>
            // Allocates an environment, connection or statement handle.
            //</summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLAllocHandle(short  HandleType, IntPtr InputHandle,out  IntPtr OutputHandle);

            /// <summary>
            /// Stops processing on the statement, and can be issued from another thread while that
            /// statement is still executing.
            /// </summary>
            [DllImport("db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLCancel(IntPtr StatementHandle);

            /// <summary>
            /// Closes the open cursor and discards pending results; unlike SQLFreeStmt with option
            /// 0, it reports an error (SQLSTATE 24000) when no cursor is open.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLCloseCursor(IntPtr StatementHandle);

            /// <summary>
            /// Value carries either the integer attribute value itself or a pointer to a buffer,
            /// depending on the attribute; environment attributes such as the ODBC version must be
            /// set before any connection handle is allocated from this environment.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLSetEnvAttr(IntPtr EnvironmentHandle,int Attribute,IntPtr Value, int StringLength);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLSetConnectAttrW(IntPtr ConnectionHandle,int Attribute, IntPtr Value, int StringLength);

            /// <summary>
            /// Value must point at caller-allocated unmanaged memory of BufferLength size;
            /// StringLength reports the full length, which can exceed BufferLength when the result
            /// was truncated.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetConnectAttrW(
                IntPtr ConnectionHandle,
                int Attribute,
                IntPtr Value,
                int BufferLength,
                out int StringLength);  

            /// <summary>
            /// The caller allocates rgbInfoValue with cbInfoValueMax bytes; pcbInfoValue returns
            /// the length available, so truncation can be detected and the call retried with a
            /// larger buffer.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetInfoW(
                IntPtr hdbc,
                short fInfoType,
                IntPtr rgbInfoValue,
                short cbInfoValueMax,
                out short pcbInfoValue);

            /// <summary>
            /// Overload that passes the last argument as a plain Int32 value rather than an out
            /// parameter, so no length comes back to managed code.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetInfoW(
                IntPtr hdbc,
                short fInfoType,
                IntPtr rgbInfoValue,
                short cbInfoValueMax,
                Int32 pcbInfoValue);

            /// <summary>
            /// Produces a result set of type descriptions on the statement handle; rows are read
            /// with SQLFetch and SQLGetData, and the cursor must be closed before the handle is
            /// reused.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetTypeInfoW(
                IntPtr StatementHandle,
                short TargetType);

            /// <summary>
            /// cbConnectionstring is the length in characters, or -3 for a null-terminated string;
            /// with fDriverCompletion 0 no dialog is shown, so IntPtr.Zero is acceptable for hwnd.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLDriverConnectW(
                IntPtr hdbc, 
                IntPtr hwnd,
                [In, MarshalAs(UnmanagedType.LPWStr)]String connectionstring,
                short cbConnectionstring,
                IntPtr connectionstringout,
                short cbConnectionstringoutMax,
                out short cbConnectionstringout,
                short fDriverCompletion);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLFreeEnv(IntPtr EnvironmentHandle);

            /// <summary>
            /// Must come before SQLFreeConnect on the same handle; freeing a still-connected handle
            /// fails with a function sequence error.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLDisconnect(IntPtr ConnectionHandle);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLFreeConnect(IntPtr ConnectionHandle);

            /// <summary>
            /// Prepares and runs the text in one call; TextLength counts UTF-16 characters, or is
            /// -3 for a null-terminated string.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLExecDirectW(
                IntPtr StatementHandle,
                [In, MarshalAs(UnmanagedType.LPWStr)]String StatementText,
                int TextLength);

            /// <summary>
            /// Preparing once lets SQLExecute run the statement repeatedly, with parameters rebound
            /// between runs.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLPrepareW(
                IntPtr StatementHandle, 
                [In, MarshalAs(UnmanagedType.LPWStr)]String StatementText,
                int TextLength);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLExecute(IntPtr StatementHandle);

            /// <summary>
            /// Option selects the action: 0 closes the cursor, 1 drops the handle, 2 unbinds
            /// columns, 3 resets parameters.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLFreeStmt(IntPtr StatementHandle, short Option);

            /// <summary>
            /// HandleType states what kind of handle is released (1 environment, 2 connection, 3
            /// statement, 4 descriptor), whatever the parameter name suggests; child handles must
            /// be freed before their parent.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLFreeHandle(short HandleType, IntPtr StatementHandle);

            /// <summary>
            /// A count of 0 means the statement produced no result set, as with an INSERT.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLNumResultCols(IntPtr StatementHandle, out short ColumnCount);

            /// <summary>
            /// RowCount is IntPtr because the native length type is pointer-sized, 64 bits in a
            /// 64-bit process; reading it as int would drop the upper half.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLRowCount(
                IntPtr StatementHandle,
                out IntPtr RowCount);

            /// <summary>
            /// Reads one column of the current row; for long data, repeated calls return successive
            /// chunks. For a 10,000-byte binary column and a 4,096-byte buffer, the first call
            /// returns 1 with indicator 10000, the second returns 1 with 5904, and the third
            /// returns 0 with 1808. An indicator of -1 means NULL.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetData(
                IntPtr StatementHandle,
                short ColumnNumber,
                short TargetType,
                IntPtr TargetValue,
                IntPtr BufferLength,
                out IntPtr StrLen_or_Ind);

            /// <summary>
            /// Binding is deferred: the driver reads rgbValue and StrLen_or_Ind at execute time,
            /// not during this call, so both must point at unmanaged or pinned memory that stays
            /// valid until execution.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLBindParameter(
                IntPtr StatementHandle,
                short ParameterNumber,
                short ParamDirection,
                short SQLCType,
                short SQLType,
                IntPtr cbColDef,
                IntPtr ibScale,
                IntPtr rgbValue,
                IntPtr BufferLength,
                IntPtr StrLen_or_Ind);

            /// <summary>
            /// The driver writes into TargetValue and StrLen_or_Ind on every SQLFetch, so these
            /// buffers must stay valid until the column is unbound or the statement is freed.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLBindCol(
                IntPtr StatementHandle,
                short ColumnNumber,
                short TargetType,
                IntPtr TargetValue,
                IntPtr BufferLength,
                IntPtr StrLen_or_Ind);   

            /// <summary>
            /// Advances the cursor and fills any bound columns; returns 100 once no rows remain.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLFetch(IntPtr StatementHandle);

            /// <summary>
            /// Character results land in CharacterAttribute and numeric ones in the pointer-sized
            /// NumericAttribute.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLColAttributeW(
                IntPtr  StatementHandle,
                short ColumnNumber,
                short FieldIdentifier,
                IntPtr CharacterAttribute,
                short BufferLength,
                out short StringLength,
                out IntPtr NumericAttribute);

            /// <summary>
            /// Older ODBC 2.x entry point, declared here with the same managed signature as
            /// SQLColAttributeW.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLColAttributesW(
                IntPtr  StatementHandle,
                short ColumnNumber,
                short FieldIdentifier,
                IntPtr CharacterAttribute,
                short BufferLength,
                out short StringLength,
                out IntPtr NumericAttribute);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLSetDescFieldW(
                IntPtr  StatementHandle,
                short ColumnNumber,
                short FieldIdentifier,
                IntPtr CharacterAttribute,
                short BufferLength);

            /// <summary>
            /// RecNumber is 1-based for column or parameter records; record 0 is the header or
            /// bookmark record.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetDescFieldW(
                IntPtr  StatementHandle,
                short RecNumber,
                short FieldIdentifier,
                IntPtr ValuePointer,
                short BufferLength,
                out int StringLength);

            /// <summary>
            /// Value follows the same integer-or-pointer convention as SQLSetEnvAttr.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLSetStmtAttrW(
                IntPtr StatementHandle,
                int Attribute,
                IntPtr Value,
                int StringLength);     

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetStmtAttrW(
                IntPtr StatementHandle,
                int Attribute,
                IntPtr Value,
                int BufferLength,
                out int StringLength);     

            /// <summary>
            /// Moves to the next result set of a batch or procedure call; returns 100 when none
            /// remain.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLMoreResults(
                IntPtr StatementHandle);       

            /// <summary>
            /// RecNumber starts at 1; szState must hold six UTF-16 characters, the five-character
            /// SQLSTATE plus a terminator. The call returns 100 once RecNumber passes the last
            /// record, which ends a loop over all messages.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetDiagRecW(
                short HandleType,
                IntPtr Handle,
                short RecNumber,
                IntPtr szState,
                out int NativeError,
                IntPtr MessageText,
                short BufferLength,
                out short TextLength);

            /// <summary>
            /// CompletionType 0 commits and 1 rolls back; with a connection handle, only that
            /// connection's transaction ends.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLEndTran(
                short HandleType,
                IntPtr Handle,
                short CompletionType);

            /// <summary>
            /// Catalog calls like this one produce a result set on the statement handle; a null
            /// name string is marshalled as a null pointer, and a length of -3 lets the driver find
            /// the terminator.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLPrimaryKeysW(
                IntPtr StatementHandle,
                [In, MarshalAs(UnmanagedType.LPWStr)]String CatalogName,
                short NameLen1, 
                [In, MarshalAs(UnmanagedType.LPWStr)]String SchemaName,
                short NameLen2,
                [In, MarshalAs(UnmanagedType.LPWStr)]String TableName,
                short NameLen3);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLProcedureColumnsW(
                IntPtr StatementHandle,
                [In, MarshalAs(UnmanagedType.LPWStr)]String CatalogName,
                short NameLen1, 
                [In, MarshalAs(UnmanagedType.LPWStr)]String SchemaName,
                short NameLen2,
                [In, MarshalAs(UnmanagedType.LPWStr)]String ProcName,
                short NameLen3,
                [In, MarshalAs(UnmanagedType.LPWStr)]String ColumnName,
                short NameLen4);

            /// <summary>
            /// Unique 0 limits the result to unique indexes and 1 returns all; Reserved 0 allows
            /// cached cardinality, while 1 asks for current values.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLStatisticsW(
                IntPtr StatementHandle,
                [In, MarshalAs(UnmanagedType.LPWStr)]String CatalogName,
                short NameLen1,
                [In, MarshalAs(UnmanagedType.LPWStr)]String SchemaName,
                short NameLen2,
                [In, MarshalAs(UnmanagedType.LPWStr)]String TableName,
                short NameLen3,
                short Unique,
                short Reserved
                );

            /// <summary>
            /// IdentifierType 1 requests the best row identifier, and 2 requests columns updated
            /// automatically whenever any value in the row changes.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLSpecialColumnsW(
                IntPtr StatementHandle,
                short IdentifierType,
                [In, MarshalAs(UnmanagedType.LPWStr)]String CatalogName,
                short NameLen1, 
                [In, MarshalAs(UnmanagedType.LPWStr)]String SchemaName,
                short NameLen2,
                [In, MarshalAs(UnmanagedType.LPWStr)]String TableName,
                short NameLen3, 
                short Scope,
                short Nullable
                );

            /// <summary>
            /// DB2-specific call outside the CLI standard; it writes a new connection handle to
            /// phDbc for the given environment and connection string.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLConnectADONET(
                IntPtr hEnv,
                [Out]out IntPtr phDbc,
                [In, MarshalAs(UnmanagedType.LPWStr)]String wszConnStrIn);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLInitializeADONET(
                [Out]out IntPtr phEnv);

            /// <summary>
            /// Returns the rows affected and two native pointers through out parameters; their
            /// layout is defined by the native library.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern unsafe short SQLExecuteADONET(
                IntPtr hStmt,
                [Out]out Int32 iRowsAffected,
                [Out]out IntPtr pOutputDD,
                [Out]out IntPtr pColInfoDD);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLExecDirectADONET(
                IntPtr hStmt,
                [In, MarshalAs(UnmanagedType.LPWStr)]String StatementText,
                int iTextLength,
                [Out]out Int32 iRowsAffected,
                [Out]out IntPtr pOutputDD,
                [Out]out IntPtr pColInfoDD);            

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLMoreResultsADONET(
                IntPtr hStmt,
                int bfCommandBehavior,
                [Out]out Int32 iRowsAffected,
                [Out]out IntPtr pOutputDD,
                [Out]out IntPtr pColInfoDD);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLPrepareADONET(
                IntPtr hStmt,
                [In, MarshalAs(UnmanagedType.LPWStr)]String StatementText,
                int iTextLength,
                int bfCommandBehavior,
                [Out]out IntPtr pSqldd);

            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern short SQLGetDataDescriptorADONET(
                IntPtr hStmt,
                [Out]out IntPtr pOutputDD,
                [Out]out IntPtr pColInfoDD);

            /// <summary>
            /// Returns raw pointers into native memory, so callers need an unsafe context and read
            /// the data in place; piDataBufferSize gives the number of valid bytes at pDataBuffer.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern unsafe short SQLGetFirstDataBufferADONET(
                IntPtr hStmt,
                [Out]out IBM.Data.DB2.Sqlocvcbx* pConvCB,
                [Out]out Byte* pScratchBuffer,
                [Out]out Byte* pBigScratchBuffer,
                [Out]out Int32 piDataBufferSize,
                [Out]out Byte* pDataBuffer);

            /// <summary>
            /// Returns only a new size and data pointer; the conversion block and scratch pointers
            /// come solely from SQLGetFirstDataBufferADONET.
            /// </summary>
            [DllImport(@"db2cli.dll",CallingConvention=CallingConvention.StdCall)]
            internal static extern unsafe short SQLGetNextDataBufferADONET(
                IntPtr hStmt,
                [Out]out Int32 piDataBufferSize,
                [Out]out Byte* pDataBuffer);

            /// <summary>
            /// These db2app.dll imports set no CallingConvention, so the platform default, StdCall
            /// on Windows, applies; the buffer address comes back through the ref parameter and the
            /// Int32 result carries the status.
            /// </summary>
            [DllImport(@"db2app.dll")]
            internal static extern Int32 nmpAllocMem(
                IntPtr pPool,
                Int32  iSize,
                ref IntPtr pBuffer);

            [DllImport(@"db2app.dll")]
            internal static extern void nmpFreeMem(IntPtr pBuffer);

            /// <summary>
            /// The string is marshalled with DllImport's default ANSI character set, so characters
            /// outside the current code page may be replaced.
            /// </summary>
            [DllImport(@"db2app.dll")]
            internal static extern void nmp_md_DumpMsg(String pszMsg);
        }

        /// <summary>
        /// Kept separate because db2sys.dll is called with Cdecl, where the caller pops the
        /// arguments; declaring the wrong convention unbalances the stack.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal sealed class DB2Sys
        {
            /// <summary>
            /// Byte** passes the address of the caller's input pointer, so the callee can change
            /// where that pointer points; every pointer argument must refer to fixed or unmanaged
            /// memory for the duration of the call.
            /// </summary>
            [DllImport(@"db2sys.dll", CallingConvention=CallingConvention.Cdecl)]
            unsafe internal static extern int sqlocpcv(
                Byte** ppucInput,
                UInt32 uInputLen,
                UInt32 uSourceCP,
                UInt32 uTargetCP,
                UInt32 uConvMethod,
                IBM.Data.DB2.Sqlocvcbx* pConvCB,
                UInt32* pfSubstitue);
        }
    }
}
