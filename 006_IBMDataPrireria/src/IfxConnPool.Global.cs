/*
 * Static helpers of the connection pool class: native memory-block checks and a trace dump of the
 * pool's linked lists, wrappers around the connection-string regexes, isolation-level conversion,
 * and administrative tasks that open a non-pooled connection to bind a package file or to create
 * or drop a database through native calls. It also carries a remote-debugger handshake.
 * SetRemoteDebugInfo publishes debug info in a named shared-memory section and creates named
 * events. WaitRemoteConnectionString later waits on the post event and reads a connection string
 * from a second named section. The public InternalOperationN methods forward to these helpers or
 * set static flags.
 */
namespace IBM.Data.Prireria
{
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Text;
using System.Threading;
using System.Security;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

	public sealed partial class IfxConnPool     {

		  /// <summary>
		  /// Checks a native block by reading the 16-byte header just before the pointer: an int
		  /// size at offset -16 and a four-byte signature at offset -12. A failed check builds a
		  /// message with time, process, thread, domain and stack, and passes it to
		  /// HandleUnknownErrors together with bThrow. The method returns false on any failure.
		  /// </summary>
		  internal static unsafe bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg, bool bThrow) {

			IfxTrace.FncEntry(108);
			IfxTrace.FncData(108, 999);
			bool bRet = true;

			// A zero pointer returns false at once and is not reported through
			// HandleUnknownErrors.
			if(IntPtr.Zero==pMemBlock) {
				IfxTrace.FncData(108, 900);
				IfxTrace.FncRetcode(108,0);
				return false;
			}

			byte* pBegin = (byte*)(IntPtr)pMemBlock;
			// The header starts 16 bytes before the usable block, and its first int holds the
			// recorded size.
			byte* phead  = pBegin-16;
			int iSize= *(int*)phead;
			int iPlusSize = allocatedSize+16;
			// The size check runs only when allocatedSize exceeds 1. It accepts either the raw
			// size or the size plus the 16-byte header, e.g. allocatedSize 100 passes when the
			// header holds 100 or 116.
			if(1<allocatedSize 
		       && iSize!=allocatedSize
		       && iSize!=iPlusSize) {
			  // msg is a local copy, so the appended mismatch text only reaches the report built
			  // below.
			  msg += "  Size mismatch. Expected=" + iPlusSize + "  Actual=" + iSize;
			  bRet = false;
			}
		
			// check the memory block header
			phead += 4;
			// After stepping past the size int, the next four bytes must match this fixed
			// signature in this order.
			if(0xE0!=*phead || 0xAF!=*(phead+1) || 0x2c!=*(phead+2) || 0xDB!=*(phead+3)) {
			  bRet = false;
			}
			
			if(false==bRet) {
			   string emsg = "ValidateMemBlock detected an invalid block - " + pMemBlock + ": " + msg
				             + ": " + DateTime.Now + " PID=" + Process.GetCurrentProcess().Id + " TID=" 
							 + Thread.CurrentThread.ManagedThreadId + " DOM=" + AppDomain.CurrentDomain
							 + " STACK=" + Environment.StackTrace;
			   HandleUnknownErrors(emsg, new Exception(emsg), bThrow);
			}
		
		
		    IfxTrace.FncRetcode(108,0);
			return bRet;
		}
		
		/// <summary>
		/// This overload always asks HandleUnknownErrors to throw on a bad block.
		/// </summary>
		internal static bool ValidateMemBlock(IntPtr pMemBlock, int allocatedSize, string msg) {
		   return ValidateMemBlock(pMemBlock, allocatedSize, msg, true);
		
		}
		
		/// <summary>
		/// Always writes a trace line stamped with time, process, thread and domain. The native
		/// check of all driver memory runs only when doit is true.
		/// </summary>
		internal static void md_ValidateAll(string msg, bool doit){
			string TMSG = DateTime.Now + " PID=" + Process.GetCurrentProcess().Id + " TID=" 
							 + Thread.CurrentThread.ManagedThreadId + " DOM=" + AppDomain.CurrentDomain
							 + " : " + msg;
			IfxTrace.FncData(108, 10, TMSG);
			if(doit)UnsafeNativeMethods.Ifx32.SQLValidateAllMemADONET(TMSG);
		}

		/// <summary>
		/// Passes doit false, so this overload only traces.
		/// </summary>
		internal static void md_ValidateAll(string msg){
		   md_ValidateAll(msg, false);
		}
		
		/// <summary>
		/// Dumps every field of every pool and connection, with no buffer for XA ids.
		/// </summary>
		public static void InternalOperation3() {
			DumpPoolE();
		}
		
		/// <summary>
		/// A non-null traceList limits the dump to the field names it contains.
		/// </summary>
		public static void InternalOperation3(ArrayList traceList) {
			DumpPool(null, traceList);
		}
		    
		/// <summary>
		/// Builds an IfxXml over the given bytes and returns it.
		/// </summary>
		public static IfxXml InternalOperation4(byte[] baXml) {
			IfxXml xml = new IfxXml(baXml, true);
			return xml;
		}
		
		public static void InternalOperation5() {
			_bForceCTC=true;
		}
		
		public static void InternalOperation8(bool value) {
			_bPoolingNoXA = value;
		}
		
		internal static void DumpPoolE() {
			DumpPool(null);
		}
		
		internal static void DumpPool(CNativeBuffer buffer) {
			DumpPool(buffer, null);
		}
		
		/// <summary>
		/// Walks the pool list from _pFirstPool through _pNextPool and, for each pool, its
		/// connection list from _pFirstConn through _pNextConn. A null traceList emits every field.
		/// Otherwise a field is emitted only when its key string is in the list, e.g. a list
		/// holding only "_bXA" yields just the xa lines. The connection-handle key is matched as
		/// "_hdbc".
		/// </summary>
		internal static void DumpPool(CNativeBuffer buffer, ArrayList traceList) {
			IfxConnPoolWrapper poolWrapper = _pFirstPool;
			IfxConnWrapper connWrapper;
			IfxConnWrapper connWrapperPrev;
			StringBuilder sb = new StringBuilder(200);
			
			int traceScope = 108;
			int traceLevel = 10;
			
			IfxTrace.FncData_nc(traceScope, traceLevel, " POOL DUMP - pooling: " + _bPooling + ", disabled: " + _bPoolingDisable);
			while(null!=poolWrapper) {
			
			   // The builder is reused, so it is cleared before each pool and each connection.
			   sb.Length=0;
			   if (traceList==null || traceList.Contains("_szConnectionString")){
			   	// The password is stripped before the connection string goes to the trace.
			   	sb.Append("\n\t_szConnectionString:"+IfxConnection.RemoveConnectionStringPassword(poolWrapper._szConnectionString, true));
			   	}
			   if (traceList==null || traceList.Contains("_bXA"))
			   sb.Append("\n\txa: "+poolWrapper._bXA);
			   if (traceList==null || traceList.Contains("_iPoolConns"))   
			   sb.Append("\n\tconns: "+poolWrapper._iPoolConns) ;
			   if (traceList==null || traceList.Contains("_iFreeConns"))
			   sb.Append("\n\tfree: "+poolWrapper._iFreeConns);
			
			   IfxTrace.FncData_nc(108, 20, sb.ToString());
			
			   connWrapper = poolWrapper._pFirstConn;
			
			   while(connWrapper!=null) {
			   	  sb.Length=0;
			      if (traceList==null || traceList.Contains("_hdbc")){
			       sb.Append("\n\t\tdbc: "+connWrapper._hDbc);
			      }  
			      if (traceList==null || traceList.Contains("_bInuse"))
			      sb.Append("\n\t\tinuse: "+connWrapper._bInuse);
			      if (traceList==null || traceList.Contains("_bXA"))
			      sb.Append("\n\t\txa: "+connWrapper._bXA);
			      if (traceList==null || traceList.Contains("_xID"))
			      sb.Append("\n\t\txID: "+connWrapper._xID);
			      if (traceList==null || traceList.Contains("_bFreeOnClose"))
			      sb.Append("\n\t\tfree on close: "+connWrapper._bFreeOnClose);
			      if (traceList==null || traceList.Contains("_iLifetime"))	
			       sb.Append("\n\t\tlifetime: "+connWrapper._iLifetime+", "+connWrapper._iCloseTimeLeft);
			
			      IfxTrace.FncData_nc(108, 30, sb.ToString());
			
			      // An XA connection's transaction id is traced with the buffer only when a buffer
			      // was passed.
			      if(connWrapper._bXA && null!=buffer) {
			         IfxTrace.FncData_nc(108, 31, connWrapper._xID, buffer);
			      }
			      connWrapperPrev = connWrapper;
			      connWrapper = connWrapper._pNextConn;
			      // Checks that each next connection's back pointer names the one just visited. A
			      // mismatch is only traced, and the walk goes on.
			      if(null!=connWrapper) {
				     if (connWrapper._pPrevConn != connWrapperPrev)  {
				        IfxTrace.FncData_nc(108, 99, "conn pool back chain linking error");
					 }
			      }
			   }
			   
			   poolWrapper = poolWrapper._pNextPool;
			}
		}
		
		/// <summary>
		/// True only when the isolation levels match and every byte of x1's uow.rgb equals x2's
		/// byte at the same index. The loop length is taken from x1.
		/// </summary>
		internal static bool CompareXInfo(XACTTRANSINFO x1, XACTTRANSINFO x2) {
			
			bool bResult = false;
			   
			if(x1.isoLevel == x2.isoLevel) {
			   bResult = true;
			   for(int i=0, iUOW=x1.uow.rgb.Length; i<iUOW; i++) {
			      if(x1.uow.rgb[i] != x2.uow.rgb[i]) {
				     bResult = false;
					 break;
				  }
			   }
			}
			
			return bResult;
		}

		/// <summary>
		/// These wrappers expose the class's prebuilt connection-string regexes. NextMatchConnStr
		/// continues from a match returned by any of them.
		/// </summary>
		internal static Match MatchConnStr(string value) 
		{
			return _parserConnectionString.Match(value);
		}

		internal static Match MatchConnStrPwd(string value) 
		{
			return _parserConnectionStringPwd.Match(value);
		}

		internal static Match MatchConnStrPassword(string value) 
		{
			return _parserConnectionStringPassword.Match(value);
		}

		internal static Match NextMatchConnStr(Match match) {
			return match.NextMatch();
		}

		/// <summary>
		/// onlyPwd picks _parserConnectionStringPwd, otherwise _parserConnectionStringPwd2. Every
		/// match is replaced with newvalue.
		/// </summary>
		internal static string ReplaceConnStrPwd(string value, string newvalue, bool onlyPwd) 
		{
			if (onlyPwd)
				return _parserConnectionStringPwd.Replace(value, newvalue);
			else
				return _parserConnectionStringPwd2.Replace(value, newvalue);
		}

		/// <summary>
		/// Same choice for the PASSWORD patterns: onlyPassword picks the first regex, otherwise the
		/// second.
		/// </summary>
		internal static string ReplaceConnStrPassword(string value, string newvalue, bool onlyPassword) 
		{
			if (onlyPassword)
				return _parserConnectionStringPassword.Replace(value, newvalue);
			else
				return _parserConnectionStringPassword2.Replace(value, newvalue);
		}

		public static void InternalOperation16(string strDBName, string strFile, string strServer, string strService, string strUID, string strPWD) {
			BindDatabase(strDBName, strFile, strServer, strService, strUID, strPWD);
		}
		
		/// <summary>
		/// Builds a POOLING=false connection string from the non-null arguments and opens a plain
		/// connection. It then calls SQLCreatePkg for the named file and turns a non-success return
		/// into an exception, closing the connection first. Example: server "h", service "s", uid
		/// "u", db "d" give "POOLING=false;SERVER=h:s;UID=u;DATABASE=d;".
		/// </summary>
		internal static void BindDatabase(string strDBName, string strFile, string strServer, string strService, string strUID, string strPWD) {
			IfxConnPool poolWrapper = new IfxConnPool();

			bool bTrace = IfxTrace.IsTraceOn();

			ulong ScopeID = 0;
			if (bTrace) {
				IfxTrace.PDEntry(446891350u);
			}

			try {
				string strConnString = "POOLING=false;" ;			
				
				// SERVER is added only when both server and service are given; either one alone is
				// dropped.
				if(null != strServer && null != strService) {
				   strConnString = strConnString + "SERVER=" + strServer + ":" + strService + ";";
				}     
						   
				if(null != strUID) {
				   strConnString = strConnString + "UID=" + strUID + ";";
				}

				if(null != strPWD) {
				   strConnString = strConnString + "PWD=" + strPWD + ";";
				}
				
				if(null != strDBName) {
				   strConnString = strConnString + "DATABASE=" + strDBName + ";";
				}
				
				IfxConnection conn = new IfxConnection();
				
				conn.ConnectionString = strConnString;
				conn.Open();
				
				// now go do the work (bind SPL) that we came here to do

		        Ifx32.RETCODE retCode = Ifx32.RETCODE.ERROR;

		        try
				{
				   // A null file goes to the native call as null with length 0.
				   int iFile=0;
				   if(null!=strFile)
				   {
				   	  // The file is resolved under the bnd folder of the loaded driver path, e.g.
				   	  // "x.bnd" becomes that path plus "\bnd\x.bnd". The length passed is that of
				   	  // the full path.
				   	  strFile=UnsafeNativeMethods.IfxInterop.szLoadedIfxPath + "\\bnd\\" + strFile;
					  iFile = strFile.Length;
				   }
			       retCode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLCreatePkg(conn._dbcWrapper._dbc,
					                                                                strFile, iFile, null, 0);		
				}
				catch(System.Exception e)
				{
				   // If HandleUnknownErrors returns instead of throwing, retCode is still ERROR,
				   // so the error path below runs.
				   HandleUnknownErrors("Create Package", e, true);
				}

				if(Ifx32.RETCODE.SUCCESS != retCode)
				{
				   // HandleErrorNoThrow returns the exception to raise, or null. With null the
				   // connection is closed normally below.
				   Exception eConn = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retCode);
					
				   if(null != eConn)
				   {
				      // The connection is closed before rethrowing so the native connection is not
				      // left open.
				      if(conn.IsOpen)
					  {
						 conn.Close();
					  }
					  throw eConn;
				   }
				}
				
				conn.Close();    
			}
			finally {
			   if (bTrace) {
				 // The exit trace sits in finally so it is written on both success and throw.
				 IfxTrace.PDExit(446891350u, 0, ScopeID);
			   }
			}
		}

		public static void InternalOperation17(string strDBName, string strServer, string strService, string strUID, string strPWD, string strMode) {
			CreateDatabase(strDBName, strServer, strService, strUID, strPWD, strMode);
		}
		
		/// <summary>
		/// Uses the same connection-string build as BindDatabase but without DATABASE. It first
		/// opens in Attach mode. If the server refuses with a message containing "function not
		/// supported by the server", it reopens against sysmaster; any other open error propagates.
		/// It then calls SQLCreateDb with the name and mode, and handles the return code as
		/// BindDatabase does.
		/// </summary>
		internal static void CreateDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD, string strMode) {
			IfxConnPool poolWrapper = new IfxConnPool();

			bool bTrace = IfxTrace.IsTraceOn();

			ulong ScopeID = 0;
			if (bTrace) {
				IfxTrace.PDEntry(446891351u);
			}
			
			try {
				string strConnString = "POOLING=false;" ;			
				
				if(null != strServer && null != strService) {
				   strConnString = strConnString + "SERVER=" + strServer + ":" + strService + ";";
				}     
						   
				if(null != strUID) {
				   strConnString = strConnString + "UID=" + strUID + ";";
				}

				if(null != strPWD) {
				   strConnString = strConnString + "PWD=" + strPWD + ";";
				}
				
				// attach to the server instance; fall back to 'sysmaster' if attaching is not supported
				bool bUseSysMaster = false;
				
				IfxConnection conn = new IfxConnection();
				conn.Attach = true; 
				conn.ConnectionString = strConnString;
				try {
					conn.Open();
				}
				catch(System.Exception eOpen)
				{
					// The fallback is chosen by a substring of the error text, so a differently
					// worded error propagates instead.
					if(eOpen.Message.IndexOf("function not supported by the server") != -1) {
						// The server may not be IDS or we may have an older IDS version
						bUseSysMaster = true;
					}
					else {
						throw eOpen;
					}
				}
				
				if(bUseSysMaster) {
					conn.Attach = false;
					// Prepending keeps the other keys, e.g.
					// "DATABASE=sysmaster;POOLING=false;UID=u;".
					strConnString = "DATABASE=sysmaster;" + strConnString;
					conn.ConnectionString = strConnString;
					conn.Open();
				}
				
				// now go do the work (create DB) that we came here to do
				
		        Ifx32.RETCODE retCode = Ifx32.RETCODE.ERROR;
		        try
				{
				   // A null name or mode is passed as null with length 0.
				   int iDBName=0, iMode=0;
				   if(null!=strDBName) {
				   	  iDBName=strDBName.Length;
				   }
				   if(null!=strMode) {
				   	  iMode=strMode.Length;
				   }
			       retCode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLCreateDb(conn._dbcWrapper._dbc, 
			                                                                     strDBName, iDBName, null,0, strMode, iMode);
				}
				catch(System.Exception e)
				{
				   HandleUnknownErrors("Create Database", e, true);
				}
				
				if(Ifx32.RETCODE.SUCCESS != retCode)
				{
				   Exception eConn = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retCode);
					
				   if(null != eConn)
				   {
				      if (conn.IsOpen)
					  {
						 conn.Close();
					  }
					  throw eConn;
				   }
				}
				
				conn.Close();    
			}
			finally {
			   if (bTrace) {
				 IfxTrace.PDExit(446891351u, 0, ScopeID);
			   }
			}
		}		
			
		public static void InternalOperation18(string strDBName, string strServer, string strService, string strUID, string strPWD) {
			DropDatabase(strDBName, strServer, strService, strUID, strPWD);
		}
		
		/// <summary>
		/// Follows CreateDatabase's attach-or-sysmaster connection sequence, then calls SQLDropDb
		/// with the database name and its length.
		/// </summary>
		internal static void DropDatabase(string strDBName, string strServer, string strService, string strUID, string strPWD) {
			IfxConnPool poolWrapper = new IfxConnPool();

			bool bTrace = IfxTrace.IsTraceOn();

			ulong ScopeID = 0;
			if (bTrace) {
				IfxTrace.PDEntry(446891352u);
			}

			try {
				string strConnString = "POOLING=false;" ;			
				
				if(null != strServer && null != strService) {
				   strConnString = strConnString + "SERVER=" + strServer + ":" + strService + ";";
				}     
						   
				if(null != strUID) {
				   strConnString = strConnString + "UID=" + strUID + ";";
				}

				if(null != strPWD) {
				   strConnString = strConnString + "PWD=" + strPWD + ";";
				}
				
				// attach to the server instance; fall back to 'sysmaster' if attaching is not supported
				bool bUseSysMaster = false;
				
				IfxConnection conn = new IfxConnection();
				conn.Attach = true; 
				conn.ConnectionString = strConnString;
				try {
					conn.Open();
				}
				catch(System.Exception eOpen)
				{
					if(eOpen.Message.IndexOf("function not supported by the server") != -1) {
						// The server may not be IDS or we may have an older IDS version
						bUseSysMaster = true;
					}
					else {
						throw eOpen;
					}
				}
				
				if(bUseSysMaster) {
					conn.Attach = false;
					strConnString = "DATABASE=sysmaster;" + strConnString;
					conn.ConnectionString = strConnString;
					conn.Open();
				}
				// now go do the work (drop DB) that we came here to do
				
		        Ifx32.RETCODE retCode = Ifx32.RETCODE.ERROR;
		        try
				{
				   // A null name is passed with length 0.
				   int iDBName=0;
				   if(null!=strDBName) {
				   	  iDBName=strDBName.Length;
				   }
			       retCode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLDropDb(conn._dbcWrapper._dbc, strDBName,  iDBName);
				}
				catch(System.Exception e)
				{
				   HandleUnknownErrors("Drop Database", e, true);
				}
				
				if(Ifx32.RETCODE.SUCCESS != retCode)
				{
				   Exception eConn = conn.HandleErrorNoThrow(conn._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retCode);
					
				   if(null != eConn)
				   {
				      if(conn.IsOpen)
					  {
						 conn.Close();
					  }
					  throw eConn;
				   }
				}
				
				conn.Close();    
			}
			finally {
			   if (bTrace) {
				 IfxTrace.PDExit(446891352u, 0, ScopeID);
			   }
			}
		}		
		
		/// <summary>
		/// Stores the flag in bForceInitFailed.
		/// </summary>
		public static void InternalOperation19(bool forceInitFailure) {
            bForceInitFailed = forceInitFailure;
		}
		
		/// <summary>
		/// Stores the value in _iQuoteBehavior as given.
		/// </summary>
		public static void SetQuoteIgnore(int iIgnore)
		{
			_iQuoteBehavior = iIgnore;
		}

		public static void SetDesignTimeOptions(string sToolsOptions)
		{
			
			bool bTrace = IfxTrace.IsTraceOn();

			ulong ScopeID = 0;
			if (bTrace) {
				IfxTrace.PDEntry(446891166u);
			}

			// The options are stored first, so the recheck below sees the new value.
			_ToolsOptions = sToolsOptions;
			// -1 makes IsCalledByTools recompute instead of reusing its cached answer.
			_iIsCalledbyTools = -1; //check again
			IsCalledByTools(); //this will set _iIsCalledbyTools
			_iStaticLatchEnvVar = 1;
			
			if (bTrace) {
				IfxTrace.PDExit(446891166u, 0, ScopeID);
			}
		}

		public static IFX_PROV_FUNC GetProvFunc()
		{
		   return _eProviderFunction;
		}
		
        /// <summary>
        /// Maps the four native isolation levels to their System.Data equivalents. Any other value
        /// throws ODC.UnsupportedIsolationLevel.
        /// </summary>
        internal static System.Data.IsolationLevel ConvertIsolevelCLI2NET(int cliIsolevel)
        { 
		   Ifx32.SQL_ISOLATION eIsoLevel = (Ifx32.SQL_ISOLATION) cliIsolevel ;
			
		   System.Data.IsolationLevel iLevel;
		
		   switch (eIsoLevel)
		   {   
			   case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
				   iLevel = System.Data.IsolationLevel.ReadUncommitted;
				   break;
			   case Ifx32.SQL_ISOLATION.READ_COMMITTED:
				   iLevel = System.Data.IsolationLevel.ReadCommitted;
				   break;
			   case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
				   iLevel = System.Data.IsolationLevel.RepeatableRead;
				   break;
			   case Ifx32.SQL_ISOLATION.SERIALIZABLE:
				   iLevel = System.Data.IsolationLevel.Serializable;
				   break;
			   default:
				   throw ODC.UnsupportedIsolationLevel(eIsoLevel);
		   }	
		   
		   return iLevel;
		}
		
		public static int InternalOperation11(string debugInfo, int iCommandTimeout) {
			return SetRemoteDebugInfo(debugInfo, iCommandTimeout);
		}
		/// <summary>
		/// Methods 12 to 14 return debugger-support fields as they stand.
		/// </summary>
		public static string InternalOperation12() {
			return _DebuggerSupportInputInfo;
		}
	    public static string InternalOperation13() {
			return _DebuggerSupportHostName;
		}
		public static int InternalOperation14() {
			return _DebuggerSupportProcessId;
		}
		public static int InternalOperation15(ref string szConn) {
			return WaitRemoteConnectionString(ref szConn);
		}
		public static void InternalOperation20(string szCodebase) {
            _szCodebase = szCodebase;
		}
		public static string InternalOperation21() {
			// Init runs first so that szLoadedIfxPath is filled before it is read.
			UnsafeNativeMethods.IfxInterop.Init();//Get the CLI dll full path for computing CLI host variables path
			return UnsafeNativeMethods.IfxInterop.szLoadedIfxPath;
		}
		
		public static string InternalOperation22() {
			// Same order as above, so szLoadedIfxPath is filled before szLoadedIfxAPP is read.
			UnsafeNativeMethods.IfxInterop.Init();//Get the CLI dll full path for computing CLI P application path
			return UnsafeNativeMethods.IfxInterop.szLoadedIfxAPP;
		}
		
		
        /// <summary>
        /// Returns -1 unless SetRemoteDebugInfo has marked the debug info as set. Otherwise it
        /// opens the named post event. If another party already holds the event, it waits up to 15
        /// seconds and, on a signal, reads a connection string from the _szDebugFPost mapping into
        /// szConn. Results: 0 string read, 1 view failed, 2 mapping not opened, 3 no event, 4
        /// timeout, 5 event newly created here.
        /// </summary>
        internal static int WaitRemoteConnectionString(ref string szConn) {
            EventWaitHandle rEvent = null;
		    int iResult = 0;
            bool bIsFirst;
		
            bool bTrace = IfxTrace.IsTraceOn();
            ulong ScopeID = 0;
            if (bTrace) {
               IfxTrace.PDEntry(446825796u);
            }
		    if(!_DebuggerRemoteDebugInfoSet) {
                iResult = -1;
                if (bTrace) {
                    IfxTrace.PDExit1(446825796u, 0, ScopeID, 13u, 0, iResult);
                }
                return iResult;
            }		
		
		    try {
                // The event security is built once from the SDDL string and shared with
                // SetRemoteDebugInfo.
                if (_DebuggerEventSecurity == null) {
					_DebuggerEventSecurity = new System.Security.AccessControl.EventWaitHandleSecurity();
	                _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);					        
                }
                rEvent = new EventWaitHandle(false /* not signaled state */, EventResetMode.AutoReset,
                                          _szDebugPost, out bIsFirst, _DebuggerEventSecurity);
                if (rEvent != null) {
                    IntPtr rData = IntPtr.Zero, pData = IntPtr.Zero;
                    try {
                        // bIsFirst false means the event already existed, created by another
                        // party.
                        if (!bIsFirst) {
                            if (bTrace) {
                                IfxTrace.PDData1(446825796u, 10u, 6u, 0, "PROBE ONLY");
                            }
                            bool bSignaled = rEvent.WaitOne(15000/* sleep */, false);
                            if (bSignaled) {
                                rData = SafeNativeMethods.OpenFileMapping(983045u, false, _szDebugFPost);
                                if (rData != IntPtr.Zero) {
                                    pData = SafeNativeMethods.MapViewOfFile(rData, 983045u, 0u, 0u, 0u);
                                    if (pData != IntPtr.Zero) {
                                        // The section holds a 4-byte length followed by the
                                        // characters, and the length counts characters.
                                        int len = System.Runtime.InteropServices.Marshal.ReadInt32(pData);
                                        // Lengths above 1024 are rejected, e.g. 1025 throws.
                                        if (len > 1024) {
                                            throw ADP.InitializationFailed(9, "Security violation: connection string lengh: " + len.ToString(), "max length: " + 1024.ToString());
                                        }
                                        IntPtr pBytes = new IntPtr(pData.ToInt64() + 4);
                                        szConn = System.Runtime.InteropServices.Marshal.PtrToStringAuto(pBytes, len);
                                    }
                                    else {
                                        IfxTrace.FncData(1348, 100);
                                        iResult = 1;
                                    }
                                }
                                else {
                                    IfxTrace.FncData(1348, 110);
                                    iResult = 2;
                                }
                            }
                            else {
                                if (bTrace)
                                {
                                    IfxTrace.PDData1(446825796u, 120u, 6u, 0, "PROBE ONLY");
                                }
                                // Probe Only
                                iResult = 4;
                            }
                        }
                        else {
                            // Debugger is not listening
                            iResult = 5;
                        }
                    }
                    finally {
                        // The view, mapping handle and event are released on every path, including
                        // a throw.
                        if (pData != IntPtr.Zero) {
                            SafeNativeMethods.UnmapViewOfFile(pData);
                        }
                        if (rData != IntPtr.Zero) {
                            SafeNativeMethods.CloseHandle(rData);
                        }
                        if (rEvent != null) {
                            rEvent.Close();
                            rEvent = null;
                        }
                    } // try finally
                }
                else {
                    iResult = 3;
                }
            }
            catch (Exception e) {
                IfxTrace.FncData(1348, 130);
                // Only an exception of exactly InvalidOperationException whose message contains
                // "Security violation" is rethrown. Any other exception is traced, and the current
                // iResult is returned.
                if (e.GetType() == typeof(System.InvalidOperationException)) {
                    int ret = e.Message.IndexOf("Security violation");
                    if (ret >= 0) {
                        throw;
                    }
                }
            }
            if (bTrace) {
                IfxTrace.PDExit1(446825796u, 0, ScopeID, 13u, 0, iResult);
            }
            return iResult;
        }	

		
        /// <summary>
        /// Writes the debug info into a 2048-byte paging-file mapping named _szDebugFile. The first
        /// call also creates the _szDebugFPost mapping and the post and remote named events.
        /// _DebuggerRemoteDebugInfoSet becomes true only when both events are newly created, and
        /// WaitRemoteConnectionString requires that. Results: 0 ok, 1 mapping not created, 2 view
        /// failed, 3 remote event existed, 4 post event existed, and on later calls 6 or 5 for a
        /// missing post or remote event.
        /// </summary>
        internal static unsafe int SetRemoteDebugInfo(string debugInfo, int iCommandTimeout) {
            IntPtr pData = IntPtr.Zero;
            int iResult = 0;
		    bool bAlreadyExists = false;
		
            bool fTraceON = IfxTrace.IsTraceOn();
            ulong ScopeID = 0;
            if (fTraceON) {
              IfxTrace.PDEntry1(446825746u, 6u, 0, debugInfo);
            }				
            char[] Bytes = debugInfo.ToCharArray();
            uint size = 2048u;
            // The header takes 8 bytes, so at most (2048-8)/2 = 1020 chars fit, and 1021 throws.
            if ((uint)Bytes.Length > (size - 8u) / sizeof(char)) {
                throw new ArgumentOutOfRangeException("debugInfo");
            }
            SafeNativeMethods.SECURITY_ATTRIBUTES sa = new SafeNativeMethods.SECURITY_ATTRIBUTES();
            sa.nLength = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES));
            sa.lpSecurityDescriptor = IntPtr.Zero;
            sa.bInheritHandle = 0;
                      
            try {
                // The SDDL string is set before it is converted. The descriptor produced by the
                // conversion is freed in finally.
                InitializeSecurityDescriptorSDDLForm();
				
				ulong Revision = 0;
                SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(_DebuggerSecurityDescriptorSddlForm, 1, out sa.lpSecurityDescriptor, out Revision);
                if (_DebuggerSupportDebugStrMemory == IntPtr.Zero) {
                    // A handle of -1 makes the mapping backed by the paging file rather than a
                    // disk file.
                    _DebuggerSupportDebugStrMemory = SafeNativeMethods.CreateFileMapping((IntPtr)(-1),
                                                                                        (IntPtr)(&sa), SafeNativeMethods.PageProtection.ReadWrite, 0u, size,
                                                                                        _szDebugFile);
					// A pre-existing object means another process created the name first. The
					// handle is cleared and closed before throwing, so a later call can try again.
					int myErr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (myErr == SafeNativeMethods.ERROR_ALREADY_EXISTS) {
                        IntPtr hForeign = _DebuggerSupportDebugStrMemory;
                        _DebuggerSupportDebugStrMemory = IntPtr.Zero;
                        SafeNativeMethods.CloseHandle(hForeign);
                        throw ADP.InitializationFailed(9, "Security violation: shared memory object already exists", "filemapping object: " + hForeign.ToString());
                    }
                }
                else {
                    // The mapping is already held from an earlier call, so only the data is
                    // rewritten and the event state is checked.
                    bAlreadyExists = true;
                }
                if (_DebuggerSupportDebugStrMemory != (IntPtr)(-1)
                            && _DebuggerSupportDebugStrMemory != IntPtr.Zero) {					
                    if (!bAlreadyExists) {
                        // -1 is treated as no handle. Any held handle is closed before the second
                        // mapping is created again.
                        if (_DebuggerSupportConnectMemory == (IntPtr)(-1) ||
                            _DebuggerSupportConnectMemory == IntPtr.Zero) {
                            _DebuggerSupportConnectMemory = IntPtr.Zero;
                        }
                        if (_DebuggerSupportConnectMemory != IntPtr.Zero) {
                            SafeNativeMethods.CloseHandle(_DebuggerSupportConnectMemory);
                            _DebuggerSupportConnectMemory = IntPtr.Zero;
                        }
                        _DebuggerSupportConnectMemory = SafeNativeMethods.CreateFileMapping((IntPtr)(-1),
                                                                                            (IntPtr)(&sa), SafeNativeMethods.PageProtection.ReadWrite, 0u, size,
                                                                                            _szDebugFPost);
						int myErr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        if (myErr == SafeNativeMethods.ERROR_ALREADY_EXISTS) {
                            throw ADP.InitializationFailed(9, "Security violation: shared memory object already exists", "filemapping object: " + _DebuggerSupportDebugStrMemory.ToString());
                        }
                    }

                    if (_DebuggerSupportConnectMemory == (IntPtr)(-1) ||
                        _DebuggerSupportConnectMemory == IntPtr.Zero) {
                        _DebuggerSupportConnectMemory = IntPtr.Zero;
                    }
                    // A writable view is mapped over the whole 2048 bytes.
                    pData = SafeNativeMethods.MapViewOfFile(_DebuggerSupportDebugStrMemory,
                                                            983071u, 0u, 0u, size);
                    if (pData != IntPtr.Zero) {
                        // Offset 0 holds the command timeout and offset 4 the char count.
                        System.Runtime.InteropServices.Marshal.WriteInt32(pData, iCommandTimeout);
						IntPtr pDataString = new IntPtr(pData.ToInt64() + 4);
						System.Runtime.InteropServices.Marshal.WriteInt32(pDataString, Bytes.Length);
						IntPtr pDataInput = new IntPtr(pData.ToInt64() + 8);//The first 8 bytes 4 bytes for integer and 4 bytes for length of debug info
                        System.Runtime.InteropServices.Marshal.Copy(Bytes, 0, pDataInput, Bytes.Length);
                        bool bIsFirst;
                        if (!bAlreadyExists) {
                            if (_DebuggerEventSecurity == null) {
								_DebuggerEventSecurity = new System.Security.AccessControl.EventWaitHandleSecurity();
	                            _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);					        
                            }
                            _DebuggerSupportConnEvent = new EventWaitHandle(false /* not signaled state */, EventResetMode.AutoReset,
                                                                            _szDebugPost, out bIsFirst, _DebuggerEventSecurity);
                            // Both events must be new for the setup to count; if either already
                            // existed, its reference is dropped and an error code is set.
                            if (bIsFirst) {
                                _DebuggerSupportRemoteEvent = new EventWaitHandle(false /* not signaled state */, EventResetMode.AutoReset,
                                                                                _szDebugEvent, out bIsFirst, _DebuggerEventSecurity);
                                if (!bIsFirst) {
                                    // undo the state
                                    iResult = 3;
                                    _DebuggerSupportRemoteEvent = null;
                                }
                                else {
                                    _DebuggerRemoteDebugInfoSet = true;
                                }
                            }
                            else {
                                iResult = 4;
                                _DebuggerSupportConnEvent = null;
                            }
                        }//First time creation of file maps
                        else {
                            // On reuse, a missing post event reports 6, a missing remote event
                            // reports 5, and otherwise the result stays 0.
                            if (_DebuggerSupportConnEvent == null) {
                                iResult = 6;
                            }
                            else {
                                if (_DebuggerSupportRemoteEvent == null) {
                                    iResult = 5;
                                }
                            }
                        }
                    }
                    else {
                        iResult = 2;
                    }
                }
                else {
                    _DebuggerSupportDebugStrMemory = IntPtr.Zero;
                    iResult = 1;
                }
            }
            catch (Exception e) {
                IfxTrace.FncData(86, 999);
                // Uses the same rethrow rule as WaitRemoteConnectionString. Other exceptions leave
                // iResult as set so far.
                if (e.GetType() == typeof(System.InvalidOperationException)) {
                    int ret = e.Message.IndexOf("Security violation");
                    if (ret >= 0) {
                        throw;
                    }
                }
            }
            finally {
                // Only the view is unmapped. The mapping and event handles stay in static fields
                // so other processes can open them by name.
                if (pData != IntPtr.Zero) {
                    SafeNativeMethods.UnmapViewOfFile(pData);
                }
                if (sa.lpSecurityDescriptor != IntPtr.Zero) {
                    SafeNativeMethods.LocalFree(sa.lpSecurityDescriptor);
                    sa.lpSecurityDescriptor = IntPtr.Zero;
                }
            } // try finally
            if (fTraceON) {
                IfxTrace.PDExit1(446825746u, 0, ScopeID, 13u, 0, iResult);
            }
            return iResult;
        }	
		
        // gets the System.Data.IsolationLevel given the CLI isolation level
        internal static System.Data.IsolationLevel ConvertIsolevelUCI2NET(int cliIsolevel)
        { 
            // Uses the same mapping as ConvertIsolevelCLI2NET, bracketed by entry and return
            // traces. An unsupported value throws before the return trace is written.
            IfxTrace.FncEntry(1310);
		   Ifx32.SQL_ISOLATION eIsoLevel = (Ifx32.SQL_ISOLATION) cliIsolevel ;
			
		   System.Data.IsolationLevel iLevel;
		
		   switch (eIsoLevel)
		   {   
			   case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
				   iLevel = System.Data.IsolationLevel.ReadUncommitted;
				   break;
			   case Ifx32.SQL_ISOLATION.READ_COMMITTED:
				   iLevel = System.Data.IsolationLevel.ReadCommitted;
				   break;
			   case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
				   iLevel = System.Data.IsolationLevel.RepeatableRead;
				   break;
			   case Ifx32.SQL_ISOLATION.SERIALIZABLE:
				   iLevel = System.Data.IsolationLevel.Serializable;
				   break;
			   default:
				   throw ODC.UnsupportedIsolationLevel(eIsoLevel);
		   }	
            IfxTrace.FncRetcode(1310);
		   return iLevel;
		}	
	}
}
