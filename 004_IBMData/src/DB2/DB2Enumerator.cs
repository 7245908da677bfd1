using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;


namespace IBM.Data.DB2
{
    /// 
    /// <c>DB2Enumerator</c> provides the DB2 directory discovery and enumeration
    /// 
    public sealed class DB2Enumerator
    {
        /// <summary>This class wraps an instance</summary>
        public class DB2EnumInstance
        {
            /// <summary>Instance info to hide from user</summary>
            internal string szInstanceName, szHost, szService;
            /// <summary>Get the instance name</summary>
            public String InstanceName
            {
                get { return szInstanceName; }
            }
            /// <summary>Get the server name</summary>
            public String Server
            {
                get { return szHost + ":" + szService; }
            }

        };

        /// <summary>This class wraps a database</summary>
        public class DB2EnumDatabase
        {
            /// <summary>Database info to hide from user</summary>
            internal string szDatabase, szServer, szInstanceName, szHost, szService;
            /// <summary>Get the database name</summary>
            public String Database
            {
                get { return szDatabase; }
            }
            /// <summary>Get the server</summary>
            public String Server
            {
                get { return szServer; }
            }
            /// <summary>Get the instance name</summary>
            public String InstanceName
            {
                get { return szInstanceName; }
            }

            /// <summary>Get the host name</summary>
            public String ServerName
            {
                get { return szHost; }
            }

            /// <summary>Get the service name</summary>
            public String ServiceName
            {
                get { return szService; }
            }
        };


        /// <summary>
        /// SQL alias size
        /// </summary>
        internal const int SQL_ALIAS_SZ = 8;

        private const int FUNC_ENUM_INSTANCES = 142;
        private const int FUNC_ENUM_DBS_W_ARGS = 143;
        private const int FUNC_ENUM_DBS_WITHOUT_PDZ = 144;
        private const int FUNC_DISCOVER_INIT = 145;
        private const int FUNC_ENUM_DBS = 168;
        private const uint PD_ENUMERATE_DBS = 446825704u;

        /// <summary>
        ///  Enumerates the aliases of the local database directory.
        /// </summary>
        /// <param name="hStmt">Parm: [in] 0 for interactive, non-zero could be SQLHSTMT</param>
        /// <param name="pStmtInfo">Parm: [in] pointer to a structure called SQLFNS_STMTINFO</param>
        /// <param name="pBuffer">Return strings from ENUM_DIR_EXIT into buffer</param>
        /// <param name="pLength">Parm: [in/out] Input length fo buffer, returned length of strings in buffer</param>
        /// <param name="pEntries">Parm: [out] Number of system entries</param>
        /// <param name="pMaxRows">Parm: [in/out] Input maximum rows to return, returned rows in directory (maybe more than <c>pLength</c>)</param>
        /// <returns>SQL code</returns>
        [DllImport("ibmdadb2.dll")]
        internal static extern Int32 OnpEnumDir(
            Int32 hStmt,
            IntPtr pStmtInfo,
            IntPtr pBuffer,
            ref Int32 pLength,
            out Int32 pEntries,
            ref Int32 pMaxRows
        );

        /// <summary>
        ///  Initializes discovery.
        /// </summary>
        /// <param name="pLogError">Generate error or not</param>
        /// <returns>SQL code</returns>
        [DllImport("ibmdadb2.dll")]
        internal static extern Int32 Onp_DiscoverInit(
            Int32 pLogError
        );

        /// <summary>
        ///  Discovers the DB2 systems visible to the client.
        /// </summary>
        /// <param name="hWnd">Parent window handle in Windows</param>
        /// <param name="pStmtInfo">Parm: [in] pointer to a structure called SQLFNS_STMTINFO</param>
        /// <param name="pbFound">Parm: [out] Found it?</param>
        /// <param name="pLogError">Generate error or not</param>
        /// <param name="pMaxRows">Parm: [in/out] Input maximum rows to return, returned rows in directory (maybe more than <c>pLength</c>)</param>
        /// <param name="pErrorMsgRet">Returned error message</param>
        /// <param name="pErrorExplainRet">Returned error explaination</param>
        /// <param name="pHaveExplain">Has error expalaination</param>
        /// <param name="pBuffer">Return strings from ENUM_DIR_EXIT into buffer</param>
        /// <param name="pLength">Parm: [in/out] Input length fo buffer, returned length of strings in buffer</param>
        /// <param name="pEntries">Parm: [out] Number of system entries</param>
        /// <returns>SQL code</returns>
        [DllImport("ibmdadb2.dll")]
        internal static extern Int32 Onp_DiscoverSystems(
            Int32 hWnd,
            IntPtr pStmtInfo,
            out Int32 pbFound,
            Int32 pLogError,
            IntPtr pMaxRows,
            IntPtr pErrorMsgRet,
            IntPtr pErrorExplainRet,
            IntPtr pHaveExplain,
            IntPtr pBuffer,
            ref Int32 pLength,
            out Int32 pEntries
        );

        /// <summary>
        ///  Discovers the databases on the given server.
        /// </summary>
        /// <param name="hWnd">Parent window handle in Windows</param>
        /// <param name="pStmtInfo">Parm: [in] pointer to a structure called SQLFNS_STMTINFO</param>
        /// <param name="pServer">Host:Service</param>
        /// <param name="iServerLen">strlen of the above</param>
        /// <param name="pbFound">Parm: [out] Found it?</param>
        /// <param name="bLogError">Generate error or not</param>
        /// <param name="pMaxRows">Parm: [in/out] Input maximum rows to return, returned rows in directory (maybe more than <c>pLength</c>)</param>
        /// <param name="pErrorMsgRet">Returned error message</param>
        /// <param name="pErrorExplainRet">Returned error explaination</param>
        /// <param name="pHaveExplain">Has error expalaination</param>
        /// <param name="pBuffer">Return strings from ENUM_DIR_EXIT into buffer</param>
        /// <param name="pLength">Parm: [in/out] Input length fo buffer, returned length of strings in buffer</param>
        /// <param name="pEntries">Parm: [out] Number of system entries</param>
        /// <returns>SQL code</returns>
        [DllImport("ibmdadb2.dll")]
        internal static extern Int32 Onp_DiscoverDatabases(
            Int32 hWnd,
            IntPtr pStmtInfo,
            [In(), MarshalAs(UnmanagedType.LPWStr)] string pServer,
            Int32 iServerLen,
            out Int32 pbFound,
            Int32 bLogError,
            IntPtr pMaxRows,
            IntPtr pErrorMsgRet,
            IntPtr pErrorExplainRet,
            IntPtr pHaveExplain,
            IntPtr pBuffer,
            ref Int32 pLength,
            out Int32 pEntries
        );

        /// <summary>
        /// Locally catalogued databases
        /// Call the public version
        /// </summary>
        /// <returns></returns>
        public static ArrayList EnumerateDBs()
        {
            // The public overload always sets up the environment first.
            return EnumerateDBs(true);
        }

        /// <summary>
        /// Locally catalogued databases
        /// </summary>
        /// <returns>An array of database aliases</returns>
        internal static ArrayList EnumerateDBs(bool bNeedEnvInit)
        {
            ArrayList arr = new ArrayList();

            CNativeBuffer ptrBuf;
            // One fixed 1 KB buffer; aliases are packed at 8 bytes each, so at most 128 fit.
            Int32 iBufLen = 1024;
            Int32 iRowsFetched = 0;
            Int32 i = 0;
            Int32 iMaxRows = Int32.MaxValue;

            if (bNeedEnvInit)
            {
                DB2ConnPool connpool = new DB2ConnPool();	// just to init environment
            }
            DB2Trace.FncEntry(FUNC_ENUM_DBS);
            if ((DB2ConnPool._eProviderFunction & DB2ConnPool.DB2_PROV_FUNC.ENUMERATION) != 0)
            {
                ptrBuf = new CNativeBuffer(iBufLen);
                DB2Enumerator.OnpEnumDir(0, IntPtr.Zero, ptrBuf.Ptr, ref iBufLen, out iRowsFetched, ref iMaxRows);
                DB2Trace.FncData(FUNC_ENUM_DBS, 10, iRowsFetched);

                String alias;
                // Aliases are read without trimming, so any padding stays in the returned strings.
                while (iRowsFetched > 0)
                {
                    alias = Marshal.PtrToStringAnsi(ptrBuf.Ptr + i, SQL_ALIAS_SZ);
                    DB2Trace.FncData(FUNC_ENUM_DBS, 20, alias);
                    arr.Add(alias);

                    iRowsFetched--;
                    i += SQL_ALIAS_SZ;
                }
                ptrBuf.Dispose();
            }
            else
                DB2Trace.FncData(FUNC_ENUM_DBS, 6);
            DB2Trace.FncRetcode(FUNC_ENUM_DBS);
            return arr;
        }


        /// <summary>
        /// Locally catalogued databases
        /// </summary>
        /// <returns>An array of type DB2EnumDatabase</returns>
        public static ArrayList EnumerateV9DBs()
        {
			// Both versions share one parser; the version string only has to match the registry
			// "Version" value.
			return EnumerateV8DBs(true, "9",null);
        }
        public static ArrayList EnumerateV9DBs(string szProfPath)
        {
            return EnumerateV8DBs(true, "9", szProfPath);
        }
        /// <summary>
        /// Locally catalogued databases
        /// </summary>
        /// <returns>An array of type DB2EnumDatabase</returns>
        public static ArrayList EnumerateV8DBs()
        {
            return EnumerateV8DBs(true, "8",null);
        }
        public static ArrayList EnumerateV8DBs(string szProfPath)
        {
            return EnumerateV8DBs(true, "8", szProfPath);
        }
        /// <summary>
        /// V8 Databases
        /// </summary>
        /// <param name="bNeedEnvInit">To initialize the environment once, set <c>TRUE</c>, to skip, set <c>FALSE</c></param>
        /// <returns>An array of <c>DB2EnumDatabase</c></returns>
        internal static ArrayList EnumerateV8DBs(bool bNeedEnvInit, String szVersion, string szProfPath)
        {
	    ArrayList arr = new ArrayList();

            if(bNeedEnvInit)
            {
                DB2ConnPool connpool = new DB2ConnPool();	// just to init environment
            }
			bool PDTraceOn = DB2Trace.IsTraceOn();
            ulong PDTransactionId = 0;
            if (PDTraceOn)
                DB2Trace.PDEntry(PD_ENUMERATE_DBS);

			

			// First find out about the legacy v8 path
			String strKey = "SOFTWARE\\IBM\\DB2\\CurrentVersion";
			String strSubKey = DB2Resource.GetRegistryValue(strKey,"Version");
			if(PDTraceOn)
				DB2Trace.PDData1(PD_ENUMERATE_DBS,20u,5u,0,strSubKey);
            // Nothing is listed unless the installed version matches szVersion exactly; the result
            // is then an empty list.
            if(strSubKey != null && strSubKey.Equals(szVersion))
            {
				// IF V8 Product is installed
                //Find out about the local host name. WIll be used as the host name for
                //the local databases
                String szHostname = Dns.GetHostName();

                // Find out about Profile names
                String[] szProfileNames = null;
                if (szProfPath == null)
                {
                    strKey = "SOFTWARE\\IBM\\DB2\\PROFILES";
                    szProfileNames = DB2Resource.GetRegistryKeys(strKey);
                }
                else
                {
                    // With an explicit profile path, one empty profile name stands in for the
                    // registry loop, so paths are built from szProfPath alone.
                    szProfileNames = new String[1]{""};
                }
				if(PDTraceOn)
					DB2Trace.PDData1(PD_ENUMERATE_DBS,25u,11u,0,szProfileNames.Length);
				// Process profile names
                for(int profNum=0; profNum < szProfileNames.Length; profNum++)
                {
                    String szService = "";        
                    String dbSysFile = "";      
                    String strbasepath = "";      
            					
					if(PDTraceOn)
						DB2Trace.PDData1(PD_ENUMERATE_DBS,30u,5u,0,szProfileNames[profNum]);
                    if (szProfPath == null)
                    {
                        strKey = "SOFTWARE\\IBM\\DB2\\PROFILES\\"+szProfileNames[profNum];
                        if(PDTraceOn)
                            DB2Trace.PDData1(PD_ENUMERATE_DBS,35u,5u,0,strKey);
                        // If DB2INSTPROF is missing, the concatenation gives a path starting with
                        // "\", and the File.Exists checks below simply fail.
                        strbasepath = DB2Resource.GetRegistryValue(strKey,"DB2INSTPROF") + "\\";
                        dbSysFile = strbasepath + szProfileNames[profNum] + "\\db2systm";
                    }
                    else
                    {
                        dbSysFile = szProfPath + "\\db2systm";
                        strbasepath = szProfPath;
                    }
                    
                    if(PDTraceOn)
                        DB2Trace.PDData1(PD_ENUMERATE_DBS,36u,5u,0,dbSysFile);
                    if (File.Exists(dbSysFile))
                    {
                        if(PDTraceOn)
                    	    DB2Trace.PDData1(PD_ENUMERATE_DBS,37u,5u,0,dbSysFile);
                        FileStream db2System = File.Open(dbSysFile, FileMode.Open, FileAccess.Read);
                        Byte[] sysBuff = new Byte[4096];
                        db2System.Read(sysBuff, 0, sysBuff.Length);
                        // The service name is read from offset 100 and runs up to 14 bytes or the
                        // first NUL. NUL bytes at 100 and 106 give a 6-byte name.
                        if(sysBuff[100] != 0)
                        {
                            int size = 14;
                            for (int i = 1; i < 14; i++)
                            {
                                if (sysBuff[100 + i] == 0)
                                {
                                    size = i;
                                    break;
                                }
                            }
                            if(PDTraceOn)
                              DB2Trace.PDData1(PD_ENUMERATE_DBS,39u,11u,0,size);
                            szService = System.Text.Encoding.ASCII.GetString(sysBuff, 100, size);
                        }
                        else
                        {
                            // When the field at offset 100 is empty, the default service "50000"
                            // is used.
                            szService = "50000";	// this happens in v9 profile
                        }
                        if(PDTraceOn)
                              DB2Trace.PDData1(PD_ENUMERATE_DBS,38u,5u,0,szService);
                        db2System.Close();
                    }

                    // With an explicit path, the profile name is empty, so this gives szProfPath +
                    // "\SQLDBDIR\SQLDBDIR".
                    String sqlDbDir;
                    sqlDbDir = strbasepath + szProfileNames[profNum] + "\\SQLDBDIR\\SQLDBDIR"; 
            		if(PDTraceOn)
                        DB2Trace.PDData1(PD_ENUMERATE_DBS,40u,5u,0,sqlDbDir);
                    
                    if (File.Exists(sqlDbDir))
                    {
                        if(PDTraceOn)
                        	DB2Trace.PDData1(PD_ENUMERATE_DBS,50u,5u,0,sqlDbDir);

                        FileStream dbDirFile = File.Open(sqlDbDir, FileMode.Open, FileAccess.Read);
                        Byte[] sqlDbBuff = new Byte[32];
						dbDirFile.Read(sqlDbBuff, 0, sqlDbBuff.Length);
                        // The entry count is a little-endian 16-bit value at bytes 20 and 21.
                        // Bytes 0x03 and 0x01 give 3 + 256 = 259.
                        int numDbs = sqlDbBuff[20] + sqlDbBuff[21] * 256;
                        if(PDTraceOn)
                        	DB2Trace.PDData1(PD_ENUMERATE_DBS,61u,11u,0,numDbs);

                        int fileeOffset = 176;
                        // The 32-byte header read plus this 176-byte skip puts the first entry at
                        // offset 208; each entry is then read as a 1300-byte block.
                        dbDirFile.Seek(fileeOffset, SeekOrigin.Current);
                        Byte[] dbDirBuff = new Byte[1300];
                        for (int i = 0; i < numDbs; i++)
                        {
                            dbDirFile.Read(dbDirBuff, 0, dbDirBuff.Length);
                            // The first 8 bytes of an entry are the alias, kept with its padding.
                            String dbLocalAlias = System.Text.Encoding.ASCII.GetString(dbDirBuff, 0, SQL_ALIAS_SZ);
                            // Save the information in DB2EnumDatabase and pack it into return parameter list
                            if(PDTraceOn)
                                DB2Trace.PDData1(PD_ENUMERATE_DBS,70u,5u,0,dbLocalAlias);
                            DB2EnumDatabase eleEnum = new DB2EnumDatabase();

                            eleEnum.szHost = szHostname;
                            eleEnum.szService = szService;
                            eleEnum.szDatabase = dbLocalAlias;
                            eleEnum.szInstanceName = szProfileNames[profNum];
                            eleEnum.szServer = eleEnum.szHost + ":" + eleEnum.szService;
                            arr.Add(eleEnum);

                        }
                        dbDirFile.Close();
                    }
                }                    
            }
            if (PDTraceOn)
                DB2Trace.PDExit(PD_ENUMERATE_DBS, 0, PDTransactionId);
            return arr;
        }              

        /// <summary>
        /// Databases on the specified DB2 instance, need not be local
        /// </summary>
        /// <param name="szServer">A string of the format HOST:SERVICE,INSTANCE </param>
        /// <returns>An array of type DB2EnumDatabase</returns>
        public static ArrayList EnumerateDBs(String szServer)
        {
            DB2Trace.FncEntry(FUNC_ENUM_DBS_W_ARGS);
            DB2EnumInstance instance = new DB2EnumInstance();
            DB2Trace.FncData(FUNC_ENUM_DBS_W_ARGS, 10, szServer);

            // Input form is HOST:SERVICE,INSTANCE. "h:60000,inst" gives instance "inst", host "h",
            // service "60000".
            int index = szServer.IndexOf(',');
            if (index != -1)
            {
                instance.szInstanceName = szServer.Substring(index + 1);
                szServer = szServer.Substring(0, index);
            }
            else
                instance.szInstanceName = szServer.Split(':')[0];
            DB2Trace.FncData(FUNC_ENUM_DBS_W_ARGS, 22, instance.szInstanceName);

            index = szServer.IndexOf(':');

            if (index != -1)
            {
                instance.szHost = szServer.Substring(0, index);
                instance.szService = szServer.Substring(index + 1);
            }
            else  
            {
                instance.szHost = szServer;
                // Without ":SERVICE", the service defaults to "50000".
                instance.szService = "50000";	// default
            }

            DB2Trace.FncData(FUNC_ENUM_DBS_W_ARGS, 20, instance.szHost);
            DB2Trace.FncData(FUNC_ENUM_DBS_W_ARGS, 21, instance.szService);
            ArrayList	arr = EnumerateDBs(instance, true);
            DB2Trace.FncRetcode(FUNC_ENUM_DBS_W_ARGS);
            return arr;
        }

        /// <summary>
        /// Databases on the specified DB2 instance, need not be local
        /// </summary>
        /// <param name="instance">A DB2EnumInstance</param>
        /// <returns>An array of DB2EnumDatabase</returns>
        public static ArrayList EnumerateDBs(DB2EnumInstance instance)
        {
            return EnumerateDBs(instance, false);
        }


        /// <summary>
        /// Databases on the specified DB2 instance, need not be local
        /// </summary>
        /// <param name="instance">A DB2EnumInstance</param>
        /// <param name="bNeedEnvInit">To initialize the environment once, set <c>TRUE</c>, to skip, set <c>FALSE</c></param>
        /// <returns>An array of DB2EnumDatabase</returns>
        internal static ArrayList EnumerateDBs(DB2EnumInstance instance, bool bNeedEnvInit)
        {
            ArrayList arr = new ArrayList();

            CNativeBuffer ptrBuf;
            Int32 iBufLen = 1024;
            Int32 iRowsFetched = 0;
            Int32 i = 0;
            Int32 iMaxRows = 0;	// really does not matter for this function
            String info;
            String server;

            if (bNeedEnvInit)
            {
                DB2ConnPool connpool = new DB2ConnPool();	// just to init environment
            }

           DB2Trace.FncEntry(FUNC_ENUM_DBS_WITHOUT_PDZ);
            // When enumeration is off, the caller gets an empty list, not an error.
            if ((DB2ConnPool._eProviderFunction & DB2ConnPool.DB2_PROV_FUNC.ENUMERATION) == 0)
            {
                DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 6);
                DB2Trace.FncRetcode(FUNC_ENUM_DBS_WITHOUT_PDZ);
                return arr;
            }

            DB2EnumDatabase eleEnum;
            // Need some kind of connection handle
            DB2Enumerator.InitDiscover();
            ptrBuf = new CNativeBuffer(iBufLen);

            server = instance.szHost + ":" + instance.szService;
            DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 5, server);

            // The result is a set of NUL-terminated "HOST:SERVICE:DATABASE" records packed into
            // the buffer; iBufLen comes back as the number of bytes used.
            DB2Enumerator.Onp_DiscoverDatabases(0, IntPtr.Zero, server, server.Length, out iMaxRows,
                                    0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ptrBuf.Ptr, ref iBufLen, out iRowsFetched /* in byte */);
            DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 10, iRowsFetched);
            DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 11, iBufLen);

            while (iRowsFetched > 0)
            {
                try
                {
                    // Reading starts at the current record with the remaining byte count, so the
                    // NUL search finds the end of this record.
                    info = Marshal.PtrToStringAnsi(ptrBuf.Ptr + i, iBufLen);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 20, info);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 21, info.Length);

                    int nullpos = info.IndexOf('\0');
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 29, nullpos);
                    eleEnum = new DB2EnumDatabase();
                    int colon1 = info.IndexOf(':');
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 22, colon1);
                    int colon2 = info.IndexOf(':', colon1 + 1);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 23, colon2);

                    eleEnum.szHost = info.Substring(0, colon1);
                    eleEnum.szService = info.Substring(colon1 + 1, colon2 - colon1 - 1);
                    eleEnum.szDatabase = info.Substring(colon2 + 1, nullpos - colon2 - 1);
                    eleEnum.szInstanceName = instance.szInstanceName;
                    eleEnum.szServer = eleEnum.szHost + ":" + eleEnum.szService;
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 31, eleEnum.szInstanceName);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 32, eleEnum.szHost);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 33, eleEnum.szService);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 34, eleEnum.szDatabase);
                    DB2Trace.FncData(FUNC_ENUM_DBS_WITHOUT_PDZ, 35, eleEnum.szServer);

                    arr.Add(eleEnum);
                    iRowsFetched--;
                    // Moves past the record and its NUL; iBufLen shrinks by the same amount so the
                    // next read stays inside the data.
                    i += nullpos + 1;
                    iBufLen -= nullpos + 1;
                }
                catch (Exception ex)
                {
                    ADP.TraceException(ex);
                    iRowsFetched = 0;
                }
            }
            DB2Trace.FncRetcode(FUNC_ENUM_DBS_WITHOUT_PDZ);
            ptrBuf.Dispose();
            return arr;
        }

        public static ArrayList EnumerateInstances()
        {
            return EnumerateInstances(true);
        }
        /// <summary>
        /// Does discovery and returns all instances that the client can see
        /// </summary>
        /// <param name="bNeedInitEnv">Whether or not to initialize the environment first</param>
        /// <returns>An array of DB2EnumInstance</returns>
        internal static ArrayList EnumerateInstances(bool bNeedInitEnv)
        {
            ArrayList arr = new ArrayList();

            CNativeBuffer ptrBuf;
            Int32 iBufLen = 1024;
            String instance;
            Int32 iFound = 0;
            Int32 iRowsFetched = 0;
            Int32 i = 0;

            if (bNeedInitEnv)
            {
                DB2ConnPool connpool = new DB2ConnPool();	// just to init environment
            }

           DB2Trace.FncEntry(FUNC_ENUM_INSTANCES);
           // Instance discovery depends on the DISCOVERY flag, not the ENUMERATION flag used for
           // database listing.
           if ((DB2ConnPool._eProviderFunction & DB2ConnPool.DB2_PROV_FUNC.DISCOVERY) == 0)
            {
                DB2Trace.FncData(FUNC_ENUM_INSTANCES, 6);
                DB2Trace.FncRetcode(FUNC_ENUM_INSTANCES);
                return arr;
            }

            DB2EnumInstance eleEnum;

            // Need some kind of connection handle
            DB2Enumerator.InitDiscover();
            ptrBuf = new CNativeBuffer(iBufLen);

            // Each record is "INSTANCE:HOST:SERVICE". "db2inst:srv:50000" gives instance
            // "db2inst", host "srv", service "50000".
            DB2Enumerator.Onp_DiscoverSystems(0, IntPtr.Zero, out iFound, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                                    ptrBuf.Ptr, ref iBufLen, out iRowsFetched);

            DB2Trace.FncData(FUNC_ENUM_INSTANCES, 10, iRowsFetched);
            DB2Trace.FncData(FUNC_ENUM_INSTANCES, 11, iBufLen);

            while (iRowsFetched > 0)
            {
                try
                {
                    instance = Marshal.PtrToStringAnsi(ptrBuf.Ptr + i, iBufLen);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 20, instance);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 21, instance.Length);
                    int nullpos = instance.IndexOf('\0');
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 29, nullpos);
                    eleEnum = new DB2EnumInstance();
                    int colon1 = instance.IndexOf(':');
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 22, colon1);
                    int colon2 = instance.IndexOf(':', colon1 + 1);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 23, colon2);
                    eleEnum.szInstanceName = instance.Substring(0, colon1);
                    eleEnum.szHost = instance.Substring(colon1 + 1, colon2 - colon1 - 1);
                    eleEnum.szService = instance.Substring(colon2 + 1, nullpos - colon2 - 1);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 31, eleEnum.szInstanceName);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 32, eleEnum.szHost);
                    DB2Trace.FncData(FUNC_ENUM_INSTANCES, 33, eleEnum.szService);
                    arr.Add(eleEnum);
                    i += nullpos + 1;
                    iBufLen -= nullpos + 1;
                    iRowsFetched--;
                }
                catch (Exception ex)
                {
                    ADP.TraceException(ex);
                    iRowsFetched = 0;
                }
            }
            DB2Trace.FncRetcode(FUNC_ENUM_INSTANCES);
            ptrBuf.Dispose();
            return arr;
        }

        /// <summary>
        /// Set once per process; there is no locking, so two threads racing here can both call
        /// Onp_DiscoverInit.
        /// </summary>
        private static bool bDiscoveryInitted = false;
        /// <summary>
        /// Initializes discovery
        /// </summary>
        private static void InitDiscover()
        {
            Int32 rc = 0;
            DB2Trace.FncEntry(FUNC_DISCOVER_INIT);

            // A failed init leaves the flag false, so the next call tries again.
            if (bDiscoveryInitted == false)
            {
                rc = DB2Enumerator.Onp_DiscoverInit(0);
                if (rc != 0)
                {
                    DB2Trace.FncData(FUNC_DISCOVER_INIT, 10, rc);
                    throw new NotSupportedException();
                }
            }
            bDiscoveryInitted = true;
            DB2Trace.FncRetcode(FUNC_DISCOVER_INIT);
        }
    }
}
