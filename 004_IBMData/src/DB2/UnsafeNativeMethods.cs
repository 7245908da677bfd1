/*
 * Locates the DB2 client library db2app.dll, loads it by full path, and declares the native entry
 * points the provider calls in it and in db2sys.dll and db2locale.dll. DB2Interop.Init finds the
 * install root from the registry when the assembly location contains /GAC/, or else from the
 * folder above bin in the assembly's own path. It then queries the loaded library for an integer
 * mask that decides bDB2ctc. The DB232 imports name db2app.dll without a path, so when Init runs
 * first they bind to the copy it loaded. DB2Sys and DB2Locale read bDB2ctc on every call to pick
 * which library serves the request.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.DB2 
{
	/// <summary>
	/// With this attribute the runtime skips its unmanaged-code permission stack walk on each call
	/// through these imports, which matters here because every data access crosses into native
	/// code.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal sealed class UnsafeNativeMethods
	{
		#region DB2Interop

		/// <summary>
		/// Holds the static state that Init computes (bDB2ctc, iMask, szLoadedDB2Path); every other
		/// class in this file either reads it or depends on the library Init loads.
		/// </summary>
		internal sealed class DB2Interop
		{

			/// <summary>
			/// Win32 loader call: returns the module handle, or IntPtr.Zero on failure, which Init
			/// turns into error code 3.
			/// </summary>
			[DllImport("kernel32.dll")]
			private static extern IntPtr LoadLibraryEx(string lpFileName, 
				IntPtr hFile, uint dwFlags); 

			/// <summary>
			/// Makes Windows resolve the DLLs that db2app.dll depends on starting from db2app.dll's
			/// own folder, so they come from the same install as db2app.dll.
			/// </summary>
			private const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;    

			/// <summary>
			/// Function id under which every trace record written by Init is filed; the other three
			/// constants tag the kind of value each trace record carries.
			/// </summary>
			private const uint TRC_FUNC_WRAP_INIT = 446825618u;
			private const uint TRC_STRING_DATA = 5u;
			private const uint TRC_INT_DATA = 11u;
			private const uint TRC_OUTPUT_SEQUENCE = 32u;

			/// <summary>
			/// Read by DB2Sys and DB2Locale on every call; it keeps its false initializer until
			/// Init runs, so calls made earlier go to the db2sys.dll and db2locale.dll imports.
			/// </summary>
			internal static bool bDB2ctc = false;
			/// <summary>
			/// Filled by the native SQLGetInfo call in Init and then narrowed by bit masks; after
			/// Init it holds the final flags.
			/// </summary>
			internal static int iMask = 0;
			/// <summary>
			/// Install root without the trailing bin folder, and with clidriver appended when CTC
			/// is forced.
			/// </summary>
			internal static string szLoadedDB2Path = null;

			/// <summary>
			/// Throws ADP.InitializationFailed with a distinct code (1 to 7) at each failing step.
			/// A throw leaves bDB2ctc and iMask partly updated, and szLoadedDB2Path is set only
			/// once the path is resolved.
			/// </summary>
			internal static unsafe void Init()
			{
				// This local shadows the static field of the same name, so assignments below touch
				// only the local until the path is published explicitly.
				string szLoadedDB2Path = null;
				global::IBM.Data.DB2.DB232.RETCODE rc = global::IBM.Data.DB2.DB232.RETCODE.SUCCESS;
				Int16 p = 0;
				bool bPath = false;

				// Read once, so every trace call in this method follows the same decision even if
				// tracing is switched on or off while it runs.
				bool bTrace = DB2Trace.IsTraceOn();
				UInt64 PDBeginTime = 0;
				if (bTrace)
					DB2Trace.PDEntry(TRC_FUNC_WRAP_INIT);

				//bDB2ctc should be false
				bDB2ctc = false;

				// Only consulted when DB2ConnPool._szCodebase is null; a non-null _szCodebase
				// replaces the assembly's own location as the starting path.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				string szLocation; 
				// The value is a URI (CodeBase form), which is why the non-GAC branch converts it
				// with Uri.LocalPath before cutting it.
				if (DB2ConnPool._szCodebase == null)
					szLocation =  assembly.CodeBase;
				else
					szLocation = DB2ConnPool._szCodebase;

				// Trace point 10 records the raw location before the GAC test.
				if (bTrace)						
					DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 10,
							TRC_STRING_DATA,
							0,szLocation);

				// For GAC use DB2 install path. For non-GAC use codebase
				// if codebase has "\GAC\" the assembly is picked from GAC.
				if (szLocation.ToUpper().IndexOf("/GAC/") != -1 )
				{
					// assembly is picked from GAC
					string szRegPath = "SOFTWARE\\IBM\\DB2\\InstalledCopies";
					// Registry value name under InstalledCopies; its data names the installed copy
					// whose key holds the path.
					string szInstallationKey = "9.1.4.DEF.1";

					if (bTrace)						
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 19,
							TRC_STRING_DATA,
							0,szInstallationKey);

					// Error code 7 follows when the value is missing or empty, since no copy key
					// can be built from it.
					string szCopyNum = DB2Resource.GetRegistryValue(szRegPath, szInstallationKey);
					if (szCopyNum == null || szCopyNum.Length <= 0)
						throw ADP.InitializationFailed(
							7,
							szInstallationKey, szRegPath);

					if (bTrace)						
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 20,
							TRC_STRING_DATA,
							0,szCopyNum);

					// Builds the copy's own key, InstalledCopies\<copy>, where "DB2 Path Name" is
					// stored.
					szRegPath = szRegPath + "\\"+ szCopyNum;
					szLoadedDB2Path = DB2Resource.GetRegistryValue(
						szRegPath, "DB2 Path Name");

					if (bTrace)						
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 30,
							TRC_STRING_DATA,
							0,szLoadedDB2Path);
				}
				else
				{//non GAC
					
					// Full Client or Ctc
					
					szLocation = new Uri(szLocation).LocalPath;

					// Trace point 40 records the local file path after URI conversion.
					if (bTrace)
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 40,
							TRC_STRING_DATA, 0,
							szLocation);

					// Remembers that the root came from the assembly's own path; this later clears
					// the 2 bit of iMask.
					bPath = true;
					// Example: a LocalPath of C:\SQLLIB\BIN\IBM.Data.DB2.dll gives IndexOf of
					// \bin\ = 9, so the root becomes C:\SQLLIB.
					szLoadedDB2Path = szLocation;
					
					// Anything of 12 characters or fewer is rejected with code 1 before the bin
					// search runs.
					if (szLoadedDB2Path.Length <= 12) // "C:\SQLLIB\BIN\" = 13
						throw ADP.InitializationFailed(
						1,
						szLoadedDB2Path,"");
						
					// Cuts the path just before the first "\bin\" (any case; "/bin/" where the
					// separator is a slash), so the install root is the folder above bin. A location
					// with no bin folder makes IndexOf return -1 and Substring throws.
					szLoadedDB2Path = szLoadedDB2Path.Substring(0, szLoadedDB2Path.IndexOf(System.IO.Path.DirectorySeparatorChar + "bin" + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
				}
				// For forced CTC
				if (DB2ConnPool._bForceCTC)
				{
					// With the root C:\SQLLIB this gives C:\SQLLIB\clidriver, and the library is
					// then looked for at C:\SQLLIB\clidriver\bin\db2app.dll.
					szLoadedDB2Path = szLoadedDB2Path + System.IO.Path.DirectorySeparatorChar + "clidriver";
					// Setting the flag here makes the later mask check throw code 6 if the library
					// loaded from clidriver reports a mask of 15.
					bDB2ctc = true;				
				}
				
				// Publishes the root (without bin) to the static field; the qualified name is
				// needed because the local shadows it.
				UnsafeNativeMethods.DB2Interop.szLoadedDB2Path = szLoadedDB2Path;
				// From here on the local holds the bin folder, not the root.
				szLoadedDB2Path = szLoadedDB2Path + System.IO.Path.DirectorySeparatorChar + "bin";

				// Full path is needed: LoadLibraryEx below loads exactly this file rather than one
				// found by the default DLL search.
				string szLibrary = (szLoadedDB2Path + System.IO.Path.DirectorySeparatorChar + "db2app.dll");

				if (bTrace)
					DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 50,
							TRC_STRING_DATA,
							0,szLibrary);

				// Error code 2: checking first separates a missing file from a file that exists
				// but fails to load (code 3).
				if (!System.IO.File.Exists(szLibrary))
					throw ADP.InitializationFailed(
					2,szLibrary,"");

				// Load the db2app.dll from appropriate path determined above 
				// For Full Client and GAC this is always the correct path to be 
				// loading
				// For Ctc this is the path to be loaded only if codebase has unc path
				// if codebase has LocalPath then we can just new DllImport("db2app.dll")
				// and that will perfectly load db2app.dll from DB2 install path
				IntPtr pdb2app = LoadLibraryEx(szLibrary, IntPtr.Zero,
					LOAD_WITH_ALTERED_SEARCH_PATH);

				// Error code 3: the file exists but Windows could not load it or one of its
				// dependencies.
				if (pdb2app == IntPtr.Zero)
					throw ADP.InitializationFailed(
						3,szLibrary,"");

				// Allocated before the try so that the finally frees it on every exit, including
				// the throws for codes 4, 5 and 6.
				GCHandle handle1 = GCHandle.Alloc(iMask, GCHandleType.Pinned);
				// Queries info type 2569 with a null connection handle straight into
				// DB2Interop.iMask. This is the first call through a DB232 import, so it runs
				// against the db2app.dll just loaded.
				try
				{
					//Check if the db2app.dll is appropriate according to the install path
					rc = (global::IBM.Data.DB2.DB232.RETCODE) DB232.SQLGetInfo(IntPtr.Zero,
						2569,
						ref DB2Interop.iMask, 4, out p);
								

					if (bTrace)
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 55,
							TRC_INT_DATA,
							0,rc);

					// Error code 4 carries the RETCODE name so the failing return is visible in
					// the message.
					if (rc != global::IBM.Data.DB2.DB232.RETCODE.SUCCESS)
						throw ADP.InitializationFailed(
							4,szLibrary,
							rc.ToString());

					// The call must report exactly 4 bytes, the size of the Int32 buffer; any
					// other length gives code 5 with the reported count.
					if (p != 4)
						throw ADP.InitializationFailed(5, szLibrary, p.ToString());

					if (bTrace)
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 60,
							TRC_INT_DATA,
							0, DB2Interop.iMask);

					// Only the exact value 15 (all four low bits set) leaves bDB2ctc unchanged;
					// any other value, such as 11 or 7, switches to the CTC path.
					if (DB2Interop.iMask != 15)
					{  // 00001111
						bDB2ctc = true;
					}
					else
					{
						// Reached with a mask of 15. bDB2ctc can only be true here if _bForceCTC
						// set it, so a forced CTC load that reports 15 fails with code 6.
						if (bDB2ctc)
						{
							throw ADP.InitializationFailed(
								6,szLibrary,"");
						}
					}
				}
				finally
				{
					// Releases the GCHandle on every path out of the try.
					handle1.Free();
				}

				// Skip if Ctc
				if (!bDB2ctc)
				{
					// Stays false unless the default installed copy is found and nmpCurrentInstall
					// returns 0 for it.
					bool bFullClient = false;
					// Same registry root as the GAC branch; here the default (unnamed) value is
					// read to find the default copy.
					string szRegPath = "SOFTWARE\\IBM\\DB2\\InstalledCopies";

					if (bTrace)
						DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 97,
							TRC_STRING_DATA,
							0,szRegPath);

					// Retrieve the Default Entry
					string szDefEntry = DB2Resource.GetRegistryValue(szRegPath, "");

					// A missing or empty default entry skips the comparison, so bFullClient stays
					// false and the 4 bit is cleared.
					if (szDefEntry != null && szDefEntry.Length > 0)
					{
						if (bTrace)
							DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 98,
								TRC_STRING_DATA,
								0, szDefEntry);

						// Asks the loaded library about the default copy name; 0 is taken as a
						// match.
						int lCmp = DB232.nmpCurrentInstall(szDefEntry);

						if (bTrace)
							DB2Trace.PDData1(TRC_FUNC_WRAP_INIT, 99,
								TRC_INT_DATA,
								0, lCmp);

						if (lCmp == 0)
						{
							bFullClient = true;
						}
					}

					// Clears the 4 bit. Example: 15 & 0xFFFB = 11.
					if (!bFullClient)
						iMask = iMask & 0xFFFB;
				}//if (!bDB2ctc)
				// Clears the 2 bit whenever the root came from the assembly path. Continuing the
				// example: 11 & 0xFFFD = 9. This runs for CTC as well.
				if (bPath)
					iMask = iMask & 0xFFFD;

				// Exit trace records the final bDB2ctc and iMask together.
				if (bTrace)
					DB2Trace.PDExit2(TRC_FUNC_WRAP_INIT, 0,
							PDBeginTime,
							TRC_OUTPUT_SEQUENCE,
							0,bDB2ctc,
							TRC_INT_DATA,
							0,DB2Interop.iMask);

			} // Init()
		} // End

		#endregion DB2Interop

		#region DB2InteropCTC

		/// <summary>
		/// The CTC variants of the two helper functions: both are resolved from db2app.dll, using
		/// Cdecl rather than the StdCall used by the DB232 imports.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class DB2InteropCTC
		{

			/// <summary>
			/// Same signature as DB2InteropAPP.sqlocpcv; DB2Sys chooses between the two, so callers
			/// do not pick one directly.
			/// </summary>
			[DllImport("db2app.dll", EntryPoint = "sqlocpcv", CallingConvention = CallingConvention.Cdecl)]
			internal static extern unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue);

			/// <summary>
			/// Returns an unmanaged pointer; its lifetime belongs to the native library and is not
			/// freed from here.
			/// </summary>
			[DllImport("db2app.dll", EntryPoint = "sqloGetNormalizedLangFromLangId", CallingConvention = CallingConvention.Cdecl)]
			internal static extern System.IntPtr
				sqloGetNormalizedLangFromLangId(short lcid);
		}

		#endregion DB2InteropCTC

		#region DB2InteropAPP

		/// <summary>
		/// The non-CTC variants: the same two functions taken from db2sys.dll and db2locale.dll
		/// instead of db2app.dll.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class DB2InteropAPP
		{
			/// <summary>
			/// Used when bDB2ctc is false, which includes any call made before Init has run.
			/// </summary>
			[DllImport("db2sys.dll", EntryPoint = "sqlocpcv", CallingConvention = CallingConvention.Cdecl)]
			internal static extern unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue);

			/// <summary>
			/// Counterpart of the CTC import above; DB2Locale dispatches between them.
			/// </summary>
			[DllImport("db2locale.dll", EntryPoint = "sqloGetNormalizedLangFromLangId", CallingConvention = CallingConvention.Cdecl)]
			internal static extern System.IntPtr
				sqloGetNormalizedLangFromLangId(short lcid);
		}

		#endregion DB2InteropAPP

		#region DB232

		/// <summary>
		/// Direct imports from db2app.dll. Most return the CLI return code as a short, which
		/// callers cast to DB232.RETCODE the way Init does.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class DB232
		{
			#region DB2SQL

			/// <summary>
			/// StdCall here, unlike the Cdecl conversion helpers; each import's convention has to
			/// match its native export or the stack is left unbalanced.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCancel(IntPtr StatementHandle);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCloseCursor(IntPtr StatementHandle);

			/// <summary>
			/// The W entry points take wide strings; Value is a raw pointer, so the caller owns the
			/// buffer and passes its byte length in StringLength.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLSetConnectAttrW(IntPtr ConnectionHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 StringLength);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetConnectAttrW(IntPtr ConnectionHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 BufferLength,
				out Int32 StringLength);

			/// <summary>
			/// The Int32-by-ref overload Init uses: cbInfoValueMax must be 4 to match the Int32,
			/// and pcbInfoValue returns the bytes written.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfo(IntPtr hdbc,
				Int16 fInfoType,
				ref Int32 rgbInfoValue,
				Int16 cbInfoValueMax,
				out Int16 pcbInfoValue);

			/// <summary>
			/// Pointer-buffer form for string or variable-size info; the caller allocates
			/// rgbInfoValue.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfoW(IntPtr hdbc,
				Int16 fInfoType,
				IntPtr rgbInfoValue,
				Int16 cbInfoValueMax,
				out Int16 pcbInfoValue);

			/// <summary>
			/// Overload that passes the last argument by value as an Int32 instead of receiving a
			/// length back.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfoW(IntPtr hdbc,
				Int16 fInfoType,
				IntPtr rgbInfoValue,
				Int16 cbInfoValueMax,
				[In] Int32 pcbInfoValue);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLDisconnect(IntPtr ConnectionHandle);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeStmt(IntPtr StatementHandle,
				Int16 Option);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeHandle(Int16 HandleType, IntPtr StatementHandle);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLRowCount(IntPtr StatementHandle, out Int32 RowCount);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetData(IntPtr StatementHandle,
				Int16 ColumnNumber, Int16 TargetType, IntPtr TargetValue,
				Int32 BufferLength, out Int32 StrLen_or_Ind);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLBindCol(IntPtr StatementHandle, Int16 ColumnNumber,
				Int16 TargetType, IntPtr TargetValue, Int32 BufferLength, IntPtr StrLen_or_Ind);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFetch(IntPtr StatementHandle);

			/// <summary>
			/// CharacterAttribute receives string attributes into a caller buffer, while
			/// NumericAttribute receives numeric ones; which one is filled depends on
			/// FieldIdentifier.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLColAttributeW(
				IntPtr StatementHandle, //  SQLHSTMT      StatementHandle,   
				Int16 ColumnNumber, //  SQLUSMALLINT  ColumnNumber,      
				Int16 FieldIdentifier, //  SQLUSMALLINT  FieldIdentifier,   
				IntPtr CharacterAttribute, //  SQLCHAR        *CharacterAttribute,
				Int16 BufferLength, //  SQLSMALLINT   BufferLength,      
				out Int16 StringLength, //  SQLSMALLINT   *StringLength,     
				out IntPtr NumericAttribute);//  SQLLEN        *NumericAttribute); 

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetStmtAttrW(IntPtr StatementHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 BufferLength,
				out Int32 StringLength);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLMoreResults(IntPtr StatementHandle);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLEndTran(
				Int16 HandleType, //  SQLSMALLINT   HandleType,   
				IntPtr Handle, //  SQLHANDLE     Handle,       
				Int16 CompletionType ); //  SQLSMALLINT   CompletionType

			#endregion DB2SQL

			#region Catalog APIs

			/// <summary>
			/// Catalog calls marshal each name as a UTF-16 pointer and pass its length separately
			/// in the following Int16.
			/// </summary>
			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLPrimaryKeysW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string TableName,
				Int16 NameLen3);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLProcedureColumnsW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string ProcName,
				Int16 NameLen3,
				[In, MarshalAs(UnmanagedType.LPWStr)] string ColumnName,
				Int16 NameLen4);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLStatisticsW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string TableName,
				Int16 NameLen3,
				Int16 Unique,
				Int16 Reserved);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLSpecialColumnsW(IntPtr StatementHandle,
				Int16 IdentifierType,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string TableName,
				Int16 NameLen3,
				Int16 Scope,
				Int16 Nullable);
			#endregion Catalog APIs

			#region Execution APIs

			/// <summary>
			/// Fills phDbc with the new connection handle and pXADone; pSetiInfo is a raw pointer,
			/// so the caller keeps the structure fixed during the call.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLConnectADONET(IntPtr hEnv, out IntPtr phDbc,
				DB2NmpSetiInfo* pSetiInfo, 
				out IntPtr pXADone, ref DB2SQLConnectADONETParams pParams );

			/// <summary>
			/// Produces the environment handle and the memory pool later passed to nmpAllocMem;
			/// pSizes is passed by reference so native code can read and update it.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLInitializeADONET(out IntPtr phEnv, out IntPtr pMemPool,
				[In, MarshalAs(UnmanagedType.LPWStr)] string wszInfo, int iInfoLen,
				ref DB2ConnPool.DB2SQLInitializeADONETParams pSizes);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLExecuteADONET(IntPtr hStmt, out Int32 iRowsAffected);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLExecDirectADONET(DB2ExecDirectParameters* pParam);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLMoreResultsADONET(IntPtr hStmt, int bfCommandBehavior, 
				int iMaxRows, out int iRowsAffected, out int pCursorType, out int pbfOutFlags);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLPrepareADONET(IntPtr hStmt, 
				[In, MarshalAs(UnmanagedType.LPWStr)] string StatementText,
				int bfCommandBehavior, int commandTimeoutValue );
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetDataDescriptorADONET(IntPtr hStmt, out IntPtr pOutputDD, out IntPtr pColInfoDD);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLLatchStmtAndGetDDsADONET(IntPtr hStmt, int flags,
				out IntPtr pStmtInfo, out IntPtr pOutputDD, out IntPtr pColInfoDD,
				out IntPtr pParamInfoDD, out IntPtr ppszCursorName);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLUnlatchStmtADONET(IntPtr pStmtInfo);

			/// <summary>
			/// Returns pointers into native buffers (data buffer, conversion block, scratch space);
			/// they are read in place rather than copied into managed memory by this declaration.
			/// </summary>
			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLFetchADONET(IntPtr hStmt,
				out CLI_GETDATAINFO * pGetDataInfo, out CLIENT_LOCATOR_INFO * pLocatorInfo, out CLI_COLUMNMASK * pGetDataColMask,
				out db2UCDataInfoList* pDataInfoList, out Sqlocvcbx* pConvCB,
				out byte* pScratchBuffer, out byte* pBigScratchBuffer,
				out int iDataBufferSize, out byte* pDataBuffer, int iBlockForNRows);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFetchLobsADONET(IntPtr hStmt, uint uiRowSetEXTDTAs);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLGetNextDataBufferADONET(IntPtr hStmt,
				int siRowsetSize, out int iDataBufferSize,
				out byte* pDataBuffer, uint uiRowSetEXTDTAs);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLParseSqlcaADONET(IntPtr hStmt,
				ref int iDataBufferSize, ref byte* pDataBuffer, uint uiRowSetEXTDTAs, int IsEOF);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLAllocStmtADONET(IntPtr hDbc, int fInternal,
				out IntPtr hStmt, out int pbfFlags);

			/// <summary>
			/// Takes the pool pointer and writes the allocated block into pBuffer by reference; the
			/// int result is the native status.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern void nmpFreeMem(IntPtr pBuffer);

			// 009's callers also pass their source position; the native allocator takes none.
			internal static int nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer, string szFile, uint uiLine) => nmpAllocMem(pPool, iSize, ref pBuffer);
			/// <summary>
			/// Like the allocation overload above, this drops szFile and uiLine and calls the
			/// single-argument import.
			/// </summary>
			internal static void nmpFreeMem(IntPtr pBuffer, string szFile, uint uiLine) => nmpFreeMem(pBuffer);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern void nmp_md_DumpMsg(string pszMsg);

			/// <summary>
			/// szDBName uses default string marshaling (ANSI, since no CharSet is given); message
			/// and state buffers are supplied by the caller as raw pointers.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpCreateDB( 
				string szDBName,
				IntPtr pszMessage,
				IntPtr pszState,
				out int nativeerr);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpDropDB( 
				string szDBName,
				IntPtr pszMessage,
				IntPtr pszState,
				out int nativeerr);

			/// <summary>
			/// Strings here are ANSI-marshaled with explicit lengths beside them; SQLDropDb below
			/// follows the same pattern.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCreateDb(IntPtr hDbc, string szDBName, Int32 iDBName,
				string szCodeSet, Int32 iCodeSet, string szMode, Int32 iMode);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLDropDb(IntPtr hDbc, string szDBName, Int32 iDBName);

			/// <summary>
			/// Called by Init with the registry default copy name; a return of 0 marks the loaded
			/// library as that copy, and the name is passed as an ANSI string.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpCurrentInstall(string szCurrentInstall);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 nmpSetSetiInfo(IntPtr hDbc, DB2NmpSetiInfo* pSetiInfo);

			/// <summary>
			/// Caller-allocated szState and MessageText buffers; BufferLength limits the message
			/// and TextLength reports its full length.
			/// </summary>
			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLGetDiagRecADONET(
				Int16 HandleType,
				IntPtr Handle,
				Int16 RecNumber,
				IntPtr szState,
				out Int32 NativeError,
				IntPtr MessageText,
				Int16 BufferLength,
				out Int16 TextLength,
				out Int32 RowNumber);

			/// <summary>
			/// Takes a pointer to a parameter block, so the caller fills it and keeps it fixed
			/// while the call runs; the other ...Parameters* imports here work the same way.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLFetchScrollADONET(DB2FetchScrollParameters* pParam);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLGetWorkingDataSetADONET(DB2GetWorkingDataSetParameters* pParam);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLGetFlowDDsADONET(IntPtr hStmt, DDValue* pFlowDDs);


			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLDeleteWcoADONET(DB2DeleteWcoParameters* pParam);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLExecResultSetADONET(
				DB2ExecResultSetParameters* pParam);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLStopBulkCopyADONET(IntPtr hStmt,
				Int32 iCommandTimeout, Int32 bWantCommit);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLBulkCopyOneRowADONET(DB2BulkCopyOneRowParameters* pParam);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLBulkCopyFirstRowADONET(DB2BulkCopyFirstRowParameters* pParam);

			// Entry points that 009's classes call (diagnostics, negotiated levels, db2dsdriver.cfg
			// attributes and the monitoring timers); parameters as the callers pass them.
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetDiagFieldW(short HandleType, IntPtr Handle, short RecNumber,
				short DiagIdentifier, IntPtr DiagInfo, int BufferLength, out int StringLength);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short GetNegotiatedSQLAMADONET(IntPtr hdbc, out int iSQLAM);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short GetGatewayVersionADONET(IntPtr hdbc, IntPtr pBuffer, int iBufferLen);

			/// <summary>
			/// Names are sent as ANSI strings (LPStr) and results come back in the params structure
			/// passed by reference.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetConnAttribsADONET(IntPtr hEnv, [MarshalAs(UnmanagedType.LPStr)] string szDbName,
				[MarshalAs(UnmanagedType.LPStr)] string szHost, [MarshalAs(UnmanagedType.LPStr)] string szPort,
				ref ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams pParams);

			/// <summary>
			/// Takes the same structure type by reference that SQLGetConnAttribsADONET fills.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeConnAttribsADONET(ref ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams pParams);

			/// <summary>
			/// Returns a token and status through out parameters; pPreConnData is passed by
			/// reference.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCDoPreConnectADONET(IntPtr hEnv, short bValidateEIForTestconn, short bDoConnect,
				out int token, out short status, ref DB2CscPreConnDataADONET pPreConnData);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCDoPostConnectADONET(IntPtr hdbc, IntPtr pProfile,
				[MarshalAs(UnmanagedType.LPStr)] string szDataSource, short bValidateEIForTestconn, short bDoConnect,
				out short status, out int isControllerSpecified, out int token, ref DB2CscPostConnDataADONET pPostConnData,
				[MarshalAs(UnmanagedType.LPStr)] string szPushDownErrors);

			/// <summary>
			/// Start and end timer calls each report a status through an out short, beside the
			/// short return value.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCStartTxnTimerADONET(IntPtr hdbc, out short status);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCEndTxnTimerADONET(IntPtr hdbc, out short status);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCStartStmtTimerADONET(IntPtr hStmt, short bApplStart, int iReserved, out short status);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short CSCEndStmtTimerADONET(IntPtr hStmt, short bApplEnd, int incrementRowCount,
				int iReserved, out short status);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern void CSCSendLogStatisticsADONET();

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern void CSCBeginValidateInfoADONET(IntPtr hEnv, IntPtr pBuffer, int iBufferLen);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern void CSCEndValidateInfoADONET(IntPtr hdbc, short bDoConnect, short connectStatus,
				IntPtr pBuffer, int iBufferLen);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLPutData(IntPtr hStmt,
				IntPtr rgbValue,
				Int32 cbValue);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLParamData(IntPtr hStmt, out IntPtr rgbValue);

			[DllImport("db2app.dll",  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLParamDataADONET(IntPtr hStmt, 
				out IntPtr rgbValue, out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

			/// <summary>
			/// Returns native arrays of record pointers plus their counts;
			/// SQLEnumerateCleanupADONET takes the same three pointer sets.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLEnumerateLocalCatalogADONET(
				out IntPtr* ppDbRecord, out Int32 iDbRecordCount, out IntPtr* ppNodeRecord,
				out Int32 iNodeRecordCount, out IntPtr* ppInstInfo);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLEnumerateCleanupADONET(IntPtr* pDbRecords,
				IntPtr* pNodeRecords, IntPtr* pInstInfo);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLClearDataInfoListADONET(IntPtr hStmt);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLStopTraceADONET();

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLValidateAllMemADONET(string msg);

			/// <summary>
			/// Creates a pool that SQLFreeMemPoolADONET takes back as a plain pointer.
			/// </summary>
			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLAllocMemPoolADONET(out IntPtr ppMemPool);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeMemPoolADONET(IntPtr ppMemPool);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetCurrentFunctionPathADONET(IntPtr hStmt, out IntPtr ppCurrentFunctionPath);

			[DllImport("db2app.dll", CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeLOBLocatorsADONET(IntPtr hStmt);

			#endregion Execution APIs

		}

		#endregion DB232

		#region DB2Sys

		/// <summary>
		/// Dispatch wrapper: a single entry point for string conversion that routes by
		/// DB2Interop.bDB2ctc.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class DB2Sys
		{
			/// <summary>
			/// Passes every argument through unchanged, so the result and any native writes through
			/// the pointers come straight from the chosen library.
			/// </summary>
			internal static unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue)
			{
				// Read on each call rather than cached, so the route follows bDB2ctc even if Init
				// sets it after earlier calls went to db2sys.dll.
				if (!DB2Interop.bDB2ctc)
					return DB2InteropAPP.sqlocpcv(ppucInput, uInputLen, uSourceCP,
						uTargetCP, uConvMethod, pConvCB, pfSubstitue);
				else
					return DB2InteropCTC.sqlocpcv(ppucInput, uInputLen, uSourceCP,
						uTargetCP, uConvMethod, pConvCB, pfSubstitue);
			}
		}

		#endregion DB2Sys

		#region DB2Locale
		/// <summary>
		/// Dispatch wrapper for the language lookup, routed the same way as DB2Sys.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class DB2Locale
		{
			/// <summary>
			/// Returns the native pointer as is; the caller reads it and does not free it through
			/// this class.
			/// </summary>
			internal static IntPtr
				sqloGetNormalizedLangFromLangId(short lcid)
			{
				// false selects db2locale.dll and true selects db2app.dll, matching the split in
				// DB2Sys.
				if (!DB2Interop.bDB2ctc)
					return DB2InteropAPP.sqloGetNormalizedLangFromLangId(lcid);
				else
					return DB2InteropCTC.sqloGetNormalizedLangFromLangId(lcid);
			}
		}

		#endregion DB2Locale
	}
}
