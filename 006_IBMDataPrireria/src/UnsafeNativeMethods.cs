/*
 * Declares the provider's native entry points and the startup step that decides which native
 * library they reach. IfxInterop.Init derives an install root from the assembly location or a pool
 * codebase override, loads the call-level library from that root's bin folder by full path, checks
 * it through Ifx32.SQLGetInfo, and records in static fields whether the client is CTC, its driver
 * type and the loaded paths. Ifx32 binds its functions by library name alone, so they reach the
 * copy Init loaded. IfxSys and IfxLocale read bIfxctc on each call and forward to the
 * IfxInteropCTC or IfxInteropAPP import of the same name.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using db2UCDataInfoList = IBM.Data.DB2.db2UCDataInfoList;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Native entry points of the Prireria provider, in the libraries that ExternDll names.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal sealed class UnsafeNativeMethods
	{
		#region IfxInterop

		/// <summary>
		/// Finds and loads the call-level library and classifies the client as full or CTC. Throws
		/// an initialization failure with codes 1 to 6 when the path, library or feature check is
		/// unusable.
		/// </summary>
		internal sealed class IfxInterop
		{
			/// <summary>
			/// Win32 loader call; a return of IntPtr.Zero means the load failed, and hFile must be
			/// IntPtr.Zero, which is what Init passes.
			/// </summary>
			[DllImport(ExternDll.Kernel)]
			private static extern IntPtr LoadLibraryEx(string lpFileName,
				IntPtr hFile, uint dwFlags);

			/// <summary>
			/// With this Win32 flag, the loader searches for the library's own dependencies
			/// starting in the library's folder rather than the application folder, so a client in
			/// any install root can find its companion modules.
			/// </summary>
			private const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;

			/// <summary>
			/// Function id passed as the first argument to every IfxTrace call in Init, tying
			/// entry, data and exit records together.
			/// </summary>
			private const uint TRC_FUNC_WRAP_INIT = 446825618u;
			/// <summary>
			/// Data-kind code sent with string payloads, the resolved location and the library
			/// path.
			/// </summary>
			private const uint TRC_STRING_DATA = 5u;
			/// <summary>
			/// Data-kind code sent with integer payloads, the SQLGetInfo return code and the final
			/// mask.
			/// </summary>
			private const uint TRC_INT_DATA = 11u;
			/// <summary>
			/// Data-kind code that PDExit2 takes before its pair of output values.
			/// </summary>
			private const uint TRC_OUTPUT_SEQUENCE = 32u;

			/// <summary>
			/// True when the loaded client is the CTC driver. IfxSys reads it on each call to pick
			/// which library to route to, so Init must run before it.
			/// </summary>
			internal static bool bIfxctc = false;
			/// <summary>
			/// Filled by SQLGetInfo through a ref in Init and then ANDed with 0xFFFD, so a full
			/// value of 15 is stored as 13, 7 as 5, and any bits above the low 16 are dropped.
			/// </summary>
			internal static int iMask = 0;
			/// <summary>
			/// IfxConnPool.Ifx_DRIVER_TYPE of the loaded client: 1 runtime client, 2 CLI driver.
			/// </summary>
			internal static int iDriverType = 0;
			/// <summary>
			/// The install root of the loaded client, without the trailing bin folder.
			/// </summary>
			internal static string szLoadedIfxPath = null;
			/// <summary>
			/// The full path of the call-level library that Init loaded.
			/// </summary>
			internal static string szLoadedIfxAPP = null;

			/// <summary>
			/// Runs the steps in a fixed order: resolve location, trim to install root, optional
			/// clidriver step, publish the root, check and load the library, query and test the
			/// mask, set the driver type. A throw partway leaves the statics as set so far; for
			/// example a failure with code 2 after forced CTC leaves bIfxctc true and
			/// szLoadedIfxPath already published, while szLoadedIfxAPP is still unchanged.
			/// </summary>
			internal static unsafe void Init()
			{
				// This local shadows the static field of the same name; it carries the working
				// path through trimming and the bin append, and only the install root is copied to
				// the static.
				string szLoadedIfxPath = null;
				// Starts as SUCCESS and is overwritten by the SQLGetInfo result before it is
				// tested.
				global::IBM.Data.Prireria.Ifx32.RETCODE rc = global::IBM.Data.Prireria.Ifx32.RETCODE.SUCCESS;
				// Receives the byte length SQLGetInfo reports for the mask, checked against 4
				// further down.
				Int16 p = 0;

				// Sampled once, so every trace call in this run follows the trace state at entry.
				bool bTrace = IfxTrace.IsTraceOn();
				// Stays 0 here; it is only handed to PDExit2 as the begin time.
				UInt64 PDBeginTime = 0;
				if (bTrace)
					IfxTrace.PDEntry(TRC_FUNC_WRAP_INIT);

				// Cleared so a repeated Init decides CTC afresh from the force flag and the mask
				// instead of keeping an earlier result.
				bIfxctc = false;

				// Used only for its CodeBase, and only when no pool codebase override is set.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				// Holds a URI first and then, after conversion, a local file path.
				string szLocation;
				// An explicitly set codebase in the pool overrides the executing assembly's own
				// location.
				if (IfxConnPool._szCodebase == null)
					szLocation = assembly.CodeBase;
				else
					szLocation = IfxConnPool._szCodebase;

				// The library is looked for below the folder the assembly was loaded from.
				szLocation = new Uri(szLocation).LocalPath;
				// Trace point 40 records the local path before the length check, so a rejected
				// path still shows up in the trace.
				if (bTrace)
					IfxTrace.PDData1(TRC_FUNC_WRAP_INIT, 40, TRC_STRING_DATA, 0, szLocation);

				// Example: "C:\sw\bin\x.dll" has 15 characters, passes the length check, and
				// IndexOf finds the bin separator at 5, so the root is "C:\sw". A path with no bin
				// separator gives -1 from IndexOf, which makes Substring throw
				// ArgumentOutOfRangeException.
				szLoadedIfxPath = szLocation;
				// Paths of 12 characters or fewer cannot hold a drive, install folder and bin
				// folder, so they fail before the bin search runs.
				if (szLoadedIfxPath.Length <= 12)
					throw ADP.InitializationFailed(1, szLoadedIfxPath, "");

				// Cuts the path just before the first "\bin\" (any case; "/bin/" where the separator
				// is a slash), so the install root is the folder above bin.
				szLoadedIfxPath = szLoadedIfxPath.Substring(0, szLoadedIfxPath.IndexOf(System.IO.Path.DirectorySeparatorChar + "bin" + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));

				// For forced CTC
				if (IfxConnPool._bForceCTC)
				{
					// With the example root this becomes "C:\sw\clidriver", so the library is then
					// looked for in "C:\sw\clidriver\bin".
					szLoadedIfxPath = szLoadedIfxPath + System.IO.Path.DirectorySeparatorChar + "clidriver";
					// Setting the flag before the mask check is what lets a full mask be caught as
					// a conflict with forced CTC.
					bIfxctc = true;
				}

				// Qualified because the local shadows this field; the published root has no bin
				// folder but does include clidriver when CTC is forced.
				UnsafeNativeMethods.IfxInterop.szLoadedIfxPath = szLoadedIfxPath;
				// From here the local names the bin folder, for example "C:\sw\bin".
				szLoadedIfxPath = szLoadedIfxPath + System.IO.Path.DirectorySeparatorChar + "bin";

				// The candidate library is the bin folder joined with the ExternDll.IfxAPP file
				// name.
				string szLibrary = (szLoadedIfxPath + System.IO.Path.DirectorySeparatorChar + ExternDll.IfxAPP);

				// Trace point 50 records the exact file about to be checked and loaded.
				if (bTrace)
					IfxTrace.PDData1(TRC_FUNC_WRAP_INIT, 50, TRC_STRING_DATA, 0, szLibrary);

				// A missing library is reported with its full path before any load is tried.
				if (!System.IO.File.Exists(szLibrary))
					throw ADP.InitializationFailed(2, szLibrary, "");

				// Loading by full path here, before any Ifx32 call, is what makes the later
				// name-only imports resolve to this copy instead of one found on the search path.
				IntPtr pifxapp = LoadLibraryEx(szLibrary, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);

				// Code 3 covers a file that exists but that the loader refused, as distinct from
				// code 2 for a missing file.
				if (pifxapp == IntPtr.Zero)
					throw ADP.InitializationFailed(3, szLibrary, "");
				// Set only after a successful load, so it never names a file that failed to load.
				UnsafeNativeMethods.IfxInterop.szLoadedIfxAPP = szLibrary;

				// Check if the loaded library is appropriate according to the install path
				rc = (global::IBM.Data.Prireria.Ifx32.RETCODE)Ifx32.SQLGetInfo(IntPtr.Zero, 2569, ref IfxInterop.iMask, 4, out p);

				// Trace point 55 records the return code before it is tested, so failing codes are
				// traced as well.
				if (bTrace)
					IfxTrace.PDData1(TRC_FUNC_WRAP_INIT, 55, TRC_INT_DATA, 0, rc);

				// Code 4 carries the return code's enum name in its message.
				if (rc != global::IBM.Data.Prireria.Ifx32.RETCODE.SUCCESS)
					throw ADP.InitializationFailed(4, szLibrary, rc.ToString());

				// The returned length must be exactly 4, the size of the Int32 being filled.
				if (p != 4)
					throw ADP.InitializationFailed(5, szLibrary, p.ToString());

				// Any mask other than 15 (all four low bits set) marks the loaded library as the
				// CTC driver, even when CTC was not forced.
				if (IfxInterop.iMask != 15)
				{
					// Example: a mask of 7 or 13 sets CTC here even without forcing, while 15
					// keeps whatever the force step chose.
					bIfxctc = true;
				}
				else if (bIfxctc)
				{
					// A full mask of 15 together with forced CTC means the clidriver folder held a
					// library reporting a full client, so startup fails.
					throw ADP.InitializationFailed(6, szLibrary, "");
				}

				// A library located through the assembly codebase has bit 1 (value 2) cleared.
				iMask = iMask & 0xFFFD;
				// Derived from the final bIfxctc: CTC gives the CLI driver type and a full client
				// gives the runtime client type.
				iDriverType = bIfxctc ? (int)IfxConnPool.Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_CLI_DRIVER
					: (int)IfxConnPool.Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT;

				// Exit trace records the final CTC flag and the mask after bit 1 was cleared.
				if (bTrace)
					IfxTrace.PDExit2(TRC_FUNC_WRAP_INIT, 0, PDBeginTime, TRC_OUTPUT_SEQUENCE, 0, bIfxctc,
						TRC_INT_DATA, 0, IfxInterop.iMask);
			}
		}

		#endregion IfxInterop

		#region IfxInteropCTC

		/// <summary>
		/// Entry points for the CTC driver, where both conversion and locale functions come from
		/// the call-level library.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class IfxInteropCTC
		{

			/// <summary>
			/// Cdecl, unlike the StdCall imports in Ifx32; its signature must match the
			/// IfxInteropAPP import exactly, because IfxSys forwards the same arguments to either
			/// one.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, EntryPoint = "sqlocpcv", CallingConvention = CallingConvention.Cdecl)]
			internal static extern unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue);

			/// <summary>
			/// Returns a raw native pointer; reading it as text or anything else is left to the
			/// caller.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, EntryPoint = "sqloGetNormalizedLangFromLangId", CallingConvention = CallingConvention.Cdecl)]
			internal static extern System.IntPtr
				sqloGetNormalizedLangFromLangId(short lcid);
		}

		#endregion IfxInteropCTC

		#region IfxInteropAPP

		/// <summary>
		/// Entry points for a full client, where the same functions come from the system and locale libraries.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class IfxInteropAPP
		{
			/// <summary>
			/// Same signature as the CTC import but bound to ExternDll.IfxSys; DllImport resolves
			/// it on first call, so that library is only needed when routing selects this branch.
			/// </summary>
			[DllImport(ExternDll.IfxSys, EntryPoint = "sqlocpcv", CallingConvention = CallingConvention.Cdecl)]
			internal static extern unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue);

			/// <summary>
			/// Bound to ExternDll.IfxLocale and, like the conversion import, only resolved when a
			/// full client is in use.
			/// </summary>
			[DllImport(ExternDll.IfxLocale, EntryPoint = "sqloGetNormalizedLangFromLangId", CallingConvention = CallingConvention.Cdecl)]
			internal static extern System.IntPtr
				sqloGetNormalizedLangFromLangId(short lcid);
		}

		#endregion IfxInteropAPP

		#region Ifx32

		/// <summary>
		/// Call-level entry points in the call-level library, bound to whatever module of that name is already
		/// loaded in the process.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class Ifx32
		{
			#region IfxSQL

			/// <summary>
			/// Like every import in Ifx32, returns a short result code that callers compare with
			/// the RETCODE values.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCancel(IntPtr StatementHandle);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCloseCursor(IntPtr StatementHandle);

			/// <summary>
			/// Value is passed as an IntPtr, so the caller supplies either an integer cast to a
			/// pointer or a pointer to a buffer, with StringLength describing it.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLSetConnectAttrW(IntPtr ConnectionHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 StringLength);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetConnectAttrW(IntPtr ConnectionHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 BufferLength,
				out Int32 StringLength);

			/// <summary>
			/// Integer overload: the ref Int32 receives the value directly, so cbInfoValueMax
			/// should be 4, as Init passes it.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfo(IntPtr hdbc,
				Int16 fInfoType,
				ref Int32 rgbInfoValue,
				Int16 cbInfoValueMax,
				out Int16 pcbInfoValue);

			/// <summary>
			/// Buffer overload for results that are not a single integer; the caller owns the
			/// buffer and reads the reported length from pcbInfoValue.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfoW(IntPtr hdbc,
				Int16 fInfoType,
				IntPtr rgbInfoValue,
				Int16 cbInfoValueMax,
				out Int16 pcbInfoValue);

			/// <summary>
			/// This overload passes the length as a plain input value, so the driver cannot return
			/// a length through it, unlike the out overload above.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetInfoW(IntPtr hdbc,
				Int16 fInfoType,
				IntPtr rgbInfoValue,
				Int16 cbInfoValueMax,
				[In] Int32 pcbInfoValue);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLDisconnect(IntPtr ConnectionHandle);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeStmt(IntPtr StatementHandle,
				Int16 Option);

			/// <summary>
			/// The kind of handle being released is given by HandleType, whatever the second
			/// parameter is named.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeHandle(Int16 HandleType, IntPtr StatementHandle);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLRowCount(IntPtr StatementHandle, out Int32 RowCount);

			/// <summary>
			/// StrLen_or_Ind returns the length of available data or an indicator, which callers
			/// must read before trusting TargetValue.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetData(IntPtr StatementHandle,
				Int16 ColumnNumber, Int16 TargetType, IntPtr TargetValue,
				Int32 BufferLength, out Int32 StrLen_or_Ind);

			/// <summary>
			/// Under ODBC deferred-binding rules, TargetValue and StrLen_or_Ind stay in use after
			/// this call returns, so the memory behind them must stay valid and fixed until the
			/// column is unbound or the statement freed.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLBindCol(IntPtr StatementHandle, Int16 ColumnNumber,
				Int16 TargetType, IntPtr TargetValue, Int32 BufferLength, IntPtr StrLen_or_Ind);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFetch(IntPtr StatementHandle);

			/// <summary>
			/// NumericAttribute is an IntPtr so it matches the pointer-sized SQLLEN on both 32-bit
			/// and 64-bit processes.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLColAttributeW(
				IntPtr StatementHandle, //  SQLHSTMT      StatementHandle,   
				Int16 ColumnNumber, //  SQLUSMALLINT  ColumnNumber,      
				Int16 FieldIdentifier, //  SQLUSMALLINT  FieldIdentifier,   
				IntPtr CharacterAttribute, //  SQLCHAR        *CharacterAttribute,
				Int16 BufferLength, //  SQLSMALLINT   BufferLength,      
				out Int16 StringLength, //  SQLSMALLINT   *StringLength,     
				out IntPtr NumericAttribute);//  SQLLEN        *NumericAttribute); 

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetStmtAttrW(IntPtr StatementHandle,
				Int32 Attribute,
				IntPtr Value,
				Int32 BufferLength,
				out Int32 StringLength);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLMoreResults(IntPtr StatementHandle);

			/// <summary>
			/// Commits or rolls back for the handle given, according to CompletionType.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLEndTran(
				Int16 HandleType, //  SQLSMALLINT   HandleType,   
				IntPtr Handle, //  SQLHANDLE     Handle,       
				Int16 CompletionType ); //  SQLSMALLINT   CompletionType

			#endregion IfxSQL

			#region Catalog APIs

			/// <summary>
			/// The names are marshalled as UTF-16 strings, and each length argument accompanies the
			/// string before it.
			/// </summary>
			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLPrimaryKeysW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string TableName,
				Int16 NameLen3);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLProcedureColumnsW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string ProcName,
				Int16 NameLen3,
				[In, MarshalAs(UnmanagedType.LPWStr)] string ColumnName,
				Int16 NameLen4);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLStatisticsW(IntPtr StatementHandle,
				[In, MarshalAs(UnmanagedType.LPWStr)] string CatalogName,
				Int16 NameLen1,
				[In, MarshalAs(UnmanagedType.LPWStr)] string SchemaName,
				Int16 NameLen2,
				[In, MarshalAs(UnmanagedType.LPWStr)] string TableName,
				Int16 NameLen3,
				Int16 Unique,
				Int16 Reserved);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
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
			/// Takes the seti info as a raw pointer, so callers need an unsafe context and memory
			/// that stays fixed for the call; the parameter struct is passed by ref and may be
			/// written back.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLConnectADONET(IntPtr hEnv, out IntPtr phDbc,
				IfxNmpSetiInfo* pSetiInfo, 
				out IntPtr pXADone, ref IfxSQLConnectADONETParams pParams );

			/// <summary>
			/// Returns both the environment handle and a memory pool handle through out parameters;
			/// the sizes struct is passed by ref.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLInitializeADONET(out IntPtr phEnv, out IntPtr pMemPool,
				[In, MarshalAs(UnmanagedType.LPWStr)] string wszInfo, int iInfoLen,
				ref IfxConnPool.IfxSQLInitializeADONETParams pSizes);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLExecuteADONET(IntPtr hStmt, out Int32 iRowsAffected);

			/// <summary>
			/// All inputs travel in one parameter struct passed by pointer, the same pattern as the
			/// fetch-scroll, working-set, delete and bulk-copy calls below.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLExecDirectADONET(IfxExecDirectParameters* pParam);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLMoreResultsADONET(IntPtr hStmt, int bfCommandBehavior, 
				int iMaxRows, out int iRowsAffected, out int pCursorType, out int pbfOutFlags);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLPrepareADONET(IntPtr hStmt, 
				[In, MarshalAs(UnmanagedType.LPWStr)] string StatementText,
				int bfCommandBehavior, int commandTimeoutValue );
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetDataDescriptorADONET(IntPtr hStmt, out IntPtr pOutputDD, out IntPtr pColInfoDD);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLLatchStmtAndGetDDsADONET(IntPtr hStmt, int flags,
				out IntPtr pStmtInfo, out IntPtr pOutputDD, out IntPtr pColInfoDD,
				out IntPtr pParamInfoDD, out IntPtr ppszCursorName);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLUnlatchStmtADONET(IntPtr pStmtInfo);

			/// <summary>
			/// Every out pointer refers to memory on the native side; the managed code only reads
			/// through them and does not free them.
			/// </summary>
			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLFetchADONET(IntPtr hStmt,
				out CLI_GETDATAINFO * pGetDataInfo, out CLIENT_LOCATOR_INFO * pLocatorInfo, out CLI_COLUMNMASK * pGetDataColMask,
				out db2UCDataInfoList* pDataInfoList, out Sqlocvcbx* pConvCB,
				out byte* pScratchBuffer, out byte* pBigScratchBuffer,
				out int iDataBufferSize, out byte* pDataBuffer, int iBlockForNRows);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFetchLobsADONET(IntPtr hStmt, uint uiRowSetEXTDTAs);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLGetNextDataBufferADONET(IntPtr hStmt,
				int siRowsetSize, out int iDataBufferSize,
				out byte* pDataBuffer, uint uiRowSetEXTDTAs);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe short SQLParseSqlcaADONET(IntPtr hStmt,
				ref int iDataBufferSize, ref byte* pDataBuffer, uint uiRowSetEXTDTAs, int IsEOF);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLAllocStmtADONET(IntPtr hDbc, int fInternal,
				out IntPtr hStmt, out int pbfFlags);

			/// <summary>
			/// The buffer pointer is passed by ref so the native side can store the address of the
			/// allocated block in it.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern void nmpFreeMem(IntPtr pBuffer);

			/// <summary>
			/// No CharSet is given, so this string and those in nmpCreateDB, nmpDropDB,
			/// nmpCurrentInstall, SQLValidateAllMemADONET, SQLCreateDb, SQLDropDb, SQLCreatePkg and
			/// SQLGetConnAttribsADONET use DllImport's default ANSI marshalling, unlike the UTF-16
			/// catalog calls.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern void nmp_md_DumpMsg(string pszMsg);

			/// <summary>
			/// Message and state are caller-supplied buffers passed as IntPtr; the native error
			/// code comes back through the out parameter.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpCreateDB( 
				string szDBName,
				IntPtr pszMessage,
				IntPtr pszState,
				out int nativeerr);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpDropDB( 
				string szDBName,
				IntPtr pszMessage,
				IntPtr pszState,
				out int nativeerr);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern int nmpCurrentInstall(string szCurrentInstall);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 nmpSetSetiInfo(IntPtr hDbc, IfxNmpSetiInfo* pSetiInfo);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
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

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLFetchScrollADONET(IfxFetchScrollParameters* pParam);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLGetWorkingDataSetADONET(IfxGetWorkingDataSetParameters* pParam);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLGetFlowDDsADONET(IntPtr hStmt, DDValue* pFlowDDs);


			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLDeleteWcoADONET(IfxDeleteWcoParameters* pParam);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLExecResultSetADONET(
				IfxExecResultSetParameters* pParam);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLStopBulkCopyADONET(IntPtr hStmt,
				Int32 iCommandTimeout, Int32 bWantCommit);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLBulkCopyOneRowADONET(IfxBulkCopyOneRowParameters* pParam);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLBulkCopyFirstRowADONET(IfxBulkCopyFirstRowParameters* pParam);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLPutData(IntPtr hStmt,
				IntPtr rgbValue,
				Int32 cbValue);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLParamData(IntPtr hStmt, out IntPtr rgbValue);

			[DllImport(ExternDll.IfxAPP,  CallingConvention = CallingConvention.StdCall)]
			internal static extern Int16 SQLParamDataADONET(IntPtr hStmt, 
				out IntPtr rgbValue, out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

			/// <summary>
			/// Hands back three arrays of native pointers plus the two record counts; the pointer
			/// kinds match what SQLEnumerateCleanupADONET accepts.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLEnumerateLocalCatalogADONET(
				out IntPtr* ppDbRecord, out Int32 iDbRecordCount, out IntPtr* ppNodeRecord,
				out Int32 iNodeRecordCount, out IntPtr* ppInstInfo);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern unsafe Int16 SQLEnumerateCleanupADONET(IntPtr* pDbRecords,
				IntPtr* pNodeRecords, IntPtr* pInstInfo);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLClearDataInfoListADONET(IntPtr hStmt);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLStopTraceADONET();

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLValidateAllMemADONET(string msg);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLAllocMemPoolADONET(out IntPtr ppMemPool);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeMemPoolADONET(IntPtr ppMemPool);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetCurrentFunctionPathADONET(IntPtr hStmt, out IntPtr ppCurrentFunctionPath);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLFreeLOBLocatorsADONET(IntPtr hStmt);

			#endregion Execution APIs

			#region Diagnostics, database, package and configuration APIs

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetDiagFieldW(Int16 HandleType, IntPtr Handle,
				Int16 RecNumber, Int16 DiagIdentifier, IntPtr DiagInfo,
				Int32 BufferLength, out Int32 StringLength);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCreateDb(IntPtr hDbc, string szDBName, Int32 iDBName,
				string szCodeSet, Int32 iCodeSet, string szMode, Int32 iMode);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLDropDb(IntPtr hDbc, string szDBName, Int32 iDBName);

			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLCreatePkg(IntPtr hDbc, string szFileName, Int32 iFileName,
				string szOptions, Int32 iOptions);

			/// <summary>
			/// Connection settings are returned through the by-ref parameter struct, not through
			/// the short result code.
			/// </summary>
			[DllImport(ExternDll.IfxAPP, CallingConvention = CallingConvention.StdCall)]
			internal static extern short SQLGetConnAttribsADONET(IntPtr hEnv, string szDBName,
				string szServer, string szPort, ref ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams pParams);

			#endregion


		}

		#endregion Ifx32

		#region IfxSys

		/// <summary>
		/// Has the same signature as both conversion imports, so callers use this one and never
		/// choose a library themselves.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class IfxSys
		{
			/// <summary>
			/// Routes code page conversion by bIfxctc. Calling it before Init leaves the flag
			/// false, so the full client library is used.
			/// </summary>
			internal static unsafe int sqlocpcv(byte** ppucInput, uint uInputLen,
				uint uSourceCP, uint uTargetCP, uint uConvMethod,
				Sqlocvcbx* pConvCB, uint* pfSubstitue)
			{
				// The flag is read on each call rather than once, so every conversion follows the
				// classification of the most recent Init.
				if (!IfxInterop.bIfxctc)
					return IfxInteropAPP.sqlocpcv(ppucInput, uInputLen, uSourceCP,
						uTargetCP, uConvMethod, pConvCB, pfSubstitue);
				else
					return IfxInteropCTC.sqlocpcv(ppucInput, uInputLen, uSourceCP,
						uTargetCP, uConvMethod, pConvCB, pfSubstitue);
			}
		}

		#endregion IfxSys

		#region IfxLocale
		/// <summary>
		/// Wrapper for the locale lookup that routes through bIfxctc the same way IfxSys does.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		internal sealed class IfxLocale
		{
			/// <summary>
			/// Routes the locale lookup by bIfxctc in the same way as the conversion call.
			/// </summary>
			internal static IntPtr
				sqloGetNormalizedLangFromLangId(short lcid)
			{
				// Before Init runs the flag is false, so this lookup goes to the IfxLocale
				// library.
				if (!IfxInterop.bIfxctc)
					return IfxInteropAPP.sqloGetNormalizedLangFromLangId(lcid);
				else
					return IfxInteropCTC.sqloGetNormalizedLangFromLangId(lcid);
			}
		}

		#endregion IfxLocale
	}
}
