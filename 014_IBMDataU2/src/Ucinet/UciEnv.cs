/*
 * Keeps track of connections to U2 database servers and lists the databases on a host.
 * CreateConnection parses a connection string, builds and connects a UciConnection, and adds it to
 * a linked list. Close later walks that list, disconnects the entries that are still connected,
 * and empties it. EnumerateU2DBs is static and needs no instance: for each database kind it opens
 * one short-lived connection and calls XTOOLSUB twice. It splits the returned string on the
 * connection's field and value marks and merges the rows of both lookups into one DataTable. The
 * finalizer only traces, so Close must be called explicitly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using IBM.Data.U2.Unirpc;
namespace IBM.Data.U2.Ucinet {

    public sealed class UciEnv : UniRoot
    {
        /// <summary>
        /// Holds the connections created by CreateConnection, in creation order; Close and
        /// CloseAllDisposedConnection walk this list and then empty it.
        /// </summary>
        private UciConnectionCollection m_UciConnections;
        private UciErrorCollection m_Error = null;
        public UciEnv()
            : base()
        {
            UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv()");
            // Init runs before any other member, so CreateConnection can append to the connection
            // list without a null check.
            Init();
            UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv()");
        }
        /// <summary>
        /// Does not disconnect tracked connections, which is left to Close. An
        /// ObjectDisposedException raised while tracing is swallowed so the finalizer itself does
        /// not throw.
        /// </summary>
        ~UciEnv()
        {
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "~UciEnv()");
                UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "~UciEnv()");
            }
            catch (System.ObjectDisposedException)
            {
            }
        }

        /* This method enumerates U2 databases  */
        public static DataTable EnumerateU2DBs(string pServer,
            string port,
            string pUserid,
            string pPassword)
        {
            // Lists both database kinds on one host and returns one table. If only one lookup
            // throws, the other's rows are still returned; if both throw, the error is rethrown.
            UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::EnumerateU2DBs()");
            // Starts with no columns; Merge adds the schema of the first table merged into it, so
            // the result ends up with the six string columns the helpers define.
            DataTable u2dbstable = new DataTable("DB2DataSources");

            // Both lookups run in turn and each opens and drops its own connection, so a server
            // is listed only if it accepts the given user and password.
            DataTable uvDBs = null;
            DataTable udDBs = null;
            try
            {
                uvDBs = EnumUVDBs(pServer, port, pUserid, pPassword);
            }
            catch (Exception)
            {
            }
            try
            {
                udDBs = EnumUDDBs(pServer, port, pUserid, pPassword);
            }
            catch (Exception)
            {
                // The Unidata failure is rethrown only when the UniVerse lookup also failed; the
                // UniVerse exception is dropped, so the caller sees only the second one.
                if (uvDBs == null)
                    throw;
            }

            // merge the datatables
            if (uvDBs != null)
                u2dbstable.Merge(uvDBs);
            // No primary key is set, so Merge appends rows from both lookups as they are, even
            // when the same name comes back from both.
            if (udDBs != null)
                u2dbstable.Merge(udDBs);
            UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::EnumerateU2DBs()");
            return u2dbstable;
        }

        /* This method enumerates universe databases */
        /* Connect to the uv account and call XTOOLSUB */
        private static DataTable EnumUVDBs(string pServerName, string port,
            string pUser,
            string pPassword)
        {

            /* create u2 datasources table */
            DataTable u2dbstable = new DataTable("DB2DataSources");
            string dict_items = string.Empty;
            UciConnection uciConn = null;
            UciStatement uciStmt = null;
            UciStatement uciStmt2 = null;
            string errorMsg;

            try
            {
                /* get a connection for uv */
                uciConn = new UciConnection(U2DatabaseType.Universe);
                // Logs into the fixed "uv" account with the caller's credentials; the list is read
                // from there.
                uciConn.AccountName = "uv";
                uciConn.HostName = pServerName;
                uciConn.UserName = pUser;
                uciConn.Password = pPassword;
                // An empty port or "50000" leaves the connection's port unchanged. Any other value
                // must parse as Int32, otherwise FormatException goes to the catch block and is
                // rethrown.
                if (!String.IsNullOrEmpty(port) && port != "50000") /* 50000 is standard port */
                    uciConn.UniRPCConnection.Port = Int32.Parse(port);
                // Pooling is switched off for this short-lived connection, which the finally block
                // disconnects if it is still connected.
                uciConn.UniRPCConnection.IsPooling = false;
                uciConn.Connect();

                //Create a Uci Command for calling Storeprocs.
                uciStmt = new UciStatement(uciConn);
                UciParamCollection uciParams = null;
                // The UniVerse call uses a leading asterisk, while the Unidata helper calls the
                // plain name. All four arguments are in/out ANSI strings of size 255, bound by
                // position 0 to 3.
                string callSubRoutine = "CALL *XTOOLSUB(?,?,?,?)";


                // The first argument is "0" in this call and "1" in the second call; the other
                // three start empty.
                UciParameter uciParam1 = new UciParameter(0, "@arg1", ParameterDirection.InputOutput, DbType.AnsiString, "0", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam1);


                UciParameter uciParam2 = new UciParameter(1, "@arg2", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam2);


                UciParameter uciParam3 = new UciParameter(2, "@arg3", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam3);


                UciParameter uciParam4 = new UciParameter(3, "@arg4", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam4);


                uciStmt.ExecuteDirect(callSubRoutine);
                uciParams = uciStmt.GetUciParameterCollection();
                // Output from this first call is not read. Its parameters are cleared and the
                // statement closed before a new statement makes the second call on the same
                // connection.
                uciParams.Clear();
                uciStmt.Close();

                uciStmt2 = new UciStatement(uciConn);

                uciParam1 = new UciParameter(0, "@arg1", ParameterDirection.InputOutput, DbType.AnsiString, "1", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam1);


                uciParam2 = new UciParameter(1, "@arg2", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam2);


                uciParam3 = new UciParameter(2, "@arg3", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam3);


                uciParam4 = new UciParameter(3, "@arg4", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam4);


                uciStmt2.ExecuteDirect(callSubRoutine);
                uciParams = uciStmt2.GetUciParameterCollection();

                // The database list is taken from the output of the third argument (index 2) of
                // the second call.
                dict_items = (string)uciParams[2].GetUciParamValue();
                uciStmt2.Close();

                // FieldMark is one byte in the system default code page. Converting it to UTF-16
                // gives a one-character string that String.Split can use as a separator.
                byte[] fmUnicodebytes = Encoding.Convert(Encoding.Default, Encoding.Unicode, new byte[] { uciConn.FieldMark });
                string fmStr = Encoding.Unicode.GetString(fmUnicodebytes);

                // Each segment between field marks is one database record.
                string[] dbrecords = dict_items.Split(new string[] { fmStr }, StringSplitOptions.None);

                //Create columns and rows
                DataColumnCollection dbcolumns = u2dbstable.Columns;

                // Both helpers use the same column names and types, so EnumerateU2DBs can merge
                // their tables row for row.
                dbcolumns.Add(new DataColumn("DatabaseAlias", typeof(string)));
                dbcolumns.Add(new DataColumn("DatabaseName", typeof(string)));
                dbcolumns.Add(new DataColumn("ServerName", typeof(string)));
                dbcolumns.Add(new DataColumn("ServiceName", typeof(string)));
                dbcolumns.Add(new DataColumn("InstanceName", typeof(string)));
                dbcolumns.Add(new DataColumn("DatabaseLocation", typeof(string)));
                //fill the row
                foreach (object db in dbrecords)
                {
                    byte[] vmUnicodebytes = Encoding.Convert(Encoding.Default, Encoding.Unicode, new byte[] { uciConn.ValueMark });
                    string vmStr = Encoding.Unicode.GetString(vmUnicodebytes);

                    // Example: the record "SALES<VM>/u2/sales" splits into "SALES" and
                    // "/u2/sales". Index 0 fills both alias and name, index 1 the location, and
                    // later values are not used.
                    string[] dbname = ((string)(db)).Split(new string[] { vmStr }, StringSplitOptions.None);


                    DataRow r = u2dbstable.NewRow();

                    r["DatabaseAlias"] = dbname[0];
                    r["DatabaseName"] = dbname[0];
                    // Server and instance both take the host name passed in; ServiceName is the
                    // connection's actual port as text.
                    r["ServerName"] = pServerName;
                    r["ServiceName"] = Convert.ToString(uciConn.UniRPCConnection.Port);
                    r["InstanceName"] = pServerName;
                    r["DatabaseLocation"] = dbname[1];
                    u2dbstable.Rows.Add(r);
                }
                // Commits the added rows so the table reaches the caller with no pending changes.
                u2dbstable.AcceptChanges();
            }
            catch (Exception e)
            {
                // Failures are logged at error level and rethrown; EnumerateU2DBs decides whether
                // they reach its caller.
                errorMsg = e.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), errorMsg);
                throw e;
            }
            finally
            {
                // Runs on success and on failure, so a connection that did get connected is
                // dropped before the method returns or throws.
                if (uciConn != null && uciConn.IsConnected)
                    uciConn.DisconnectServer();
            }
            return u2dbstable;
        }

        /* This method enumerates Unidata dbs  and return a datatable */
        /* Connect to the demo account and call XTOOLSUB */
        private static DataTable EnumUDDBs(string pServerName, string port,
            string pUser,
            string pPassword)
        {

            /* create u2 datasources table */
            DataTable u2dbstable = new DataTable("DB2DataSources");
            string dict_items = string.Empty;
            UciConnection uciConn = null;
            UciStatement uciStmt = null;
            UciStatement uciStmt2 = null;
            string errorMsg;

            try
            {
                /* get a connection for demo */
                uciConn = new UciConnection(U2DatabaseType.Unidata);
                // Same flow as EnumUVDBs, but with a Unidata connection logged into the fixed
                // "demo" account.
                uciConn.AccountName = "demo";
                uciConn.HostName = pServerName;
                uciConn.UserName = pUser;
                uciConn.Password = pPassword;
                if (!String.IsNullOrEmpty(port) && port != "50000") /* 50000 is standard port */
                    uciConn.UniRPCConnection.Port = Int32.Parse(port);
                uciConn.UniRPCConnection.IsPooling = false;
                uciConn.Connect();

                //Create a Uci Command for calling Storeprocs.
                uciStmt = new UciStatement(uciConn);
                UciParamCollection uciParams = null;
                // Called without the asterisk used on UniVerse.
                string callSubRoutine = "CALL XTOOLSUB(?,?,?,?)";


                UciParameter uciParam1 = new UciParameter(0, "@arg1", ParameterDirection.InputOutput, DbType.AnsiString, "0", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam1);


                UciParameter uciParam2 = new UciParameter(1, "@arg2", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam2);


                UciParameter uciParam3 = new UciParameter(2, "@arg3", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam3);


                UciParameter uciParam4 = new UciParameter(3, "@arg4", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt.GetUciParameterCollection().Add(uciParam4);


                uciStmt.ExecuteDirect(callSubRoutine);
                uciParams = uciStmt.GetUciParameterCollection();
                uciParams.Clear();
                uciStmt.Close();

                uciStmt2 = new UciStatement(uciConn);

                uciParam1 = new UciParameter(0, "@arg1", ParameterDirection.InputOutput, DbType.AnsiString, "1", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam1);


                uciParam2 = new UciParameter(1, "@arg2", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam2);


                uciParam3 = new UciParameter(2, "@arg3", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam3);


                uciParam4 = new UciParameter(3, "@arg4", ParameterDirection.InputOutput, DbType.AnsiString, "", 255);
                uciStmt2.GetUciParameterCollection().Add(uciParam4);


                uciStmt2.ExecuteDirect(callSubRoutine);
                uciParams = uciStmt2.GetUciParameterCollection();

                // As on UniVerse, the list comes from the third argument of the second call.
                dict_items = (string)uciParams[2].GetUciParamValue();

                uciStmt2.Close();

                byte[] fmUnicodebytes = Encoding.Convert(Encoding.Default, Encoding.Unicode, new byte[] { uciConn.FieldMark });
                string fmStr = Encoding.Unicode.GetString(fmUnicodebytes);

                string[] dbrecords = dict_items.Split(new string[] { fmStr }, StringSplitOptions.None);

                //Create columns and rows
                DataColumnCollection dbcolumns = u2dbstable.Columns;

                dbcolumns.Add(new DataColumn("DatabaseAlias", typeof(string)));
                dbcolumns.Add(new DataColumn("DatabaseName", typeof(string)));
                dbcolumns.Add(new DataColumn("ServerName", typeof(string)));
                dbcolumns.Add(new DataColumn("ServiceName", typeof(string)));
                dbcolumns.Add(new DataColumn("InstanceName", typeof(string)));
                dbcolumns.Add(new DataColumn("DatabaseLocation", typeof(string)));
                //fill the row
                foreach (object db in dbrecords)
                {
                    byte[] vmUnicodebytes = Encoding.Convert(Encoding.Default, Encoding.Unicode, new byte[] { uciConn.ValueMark });
                    string vmStr = Encoding.Unicode.GetString(vmUnicodebytes);

                    string[] dbname = ((string)(db)).Split(new string[] { vmStr }, StringSplitOptions.None);


                    DataRow r = u2dbstable.NewRow();

                    r["DatabaseAlias"] = dbname[0];
                    r["DatabaseName"] = dbname[0];
                    r["ServerName"] = pServerName;
                    r["ServiceName"] = Convert.ToString(uciConn.UniRPCConnection.Port);
                    r["InstanceName"] = pServerName;
                    r["DatabaseLocation"] = dbname[1];
                    u2dbstable.Rows.Add(r);
                }
                u2dbstable.AcceptChanges();
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), errorMsg);
                throw e;
            }
            finally
            {
                if (uciConn != null && uciConn.IsConnected)
                    uciConn.DisconnectServer();
            }
            return u2dbstable;
        }

        /// <summary>
        /// Each collection is created only when missing, so calling this again keeps the
        /// connections already tracked.
        /// </summary>
        private void Init()
        {
            if (m_UciConnections == null)
                m_UciConnections = new UciConnectionCollection();
            if (m_Error == null)
                m_Error = new UciErrorCollection();
        }

        /// <summary>
        /// Parses the connection string, connects, and registers the connection only after Connect
        /// succeeds, so failed attempts are never tracked. servertype, hostname, uid and database
        /// are required; if one is missing, the builder's indexer throws ArgumentException, which
        /// is not caught here. Example:
        /// "servertype=universe;hostname=h1;uid=u;database=acct;Port=31438" gives a UniVerse
        /// connection to account acct on port 31438 with timeout 300.
        /// </summary>
        public UciConnection CreateConnection(string pConnectString)
        {
            string version;
            string host;
            string uid;
            string pwd;
            String t;
            String p;
            string dbName;
            U2DatabaseType u2DbType;
            bool isPooling;
            UciException uciEx;
            string errorMsg;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "CreateConnection()");
                DbConnectionStringBuilder connStrBuilder = new DbConnectionStringBuilder();
                connStrBuilder.ConnectionString = pConnectString;
                version = (string)connStrBuilder["servertype"];
                // Upper-casing makes the server type match case-insensitive. Any value other than
                // UNIVERSE or UNIDATA raises a UciException, which passes through the catch blocks
                // unchanged.
                string u2Type = version.ToUpper();
                host = (string)connStrBuilder["hostname"];
                uid = (string)connStrBuilder["uid"];
                // Optional keys start as empty strings; a missing pwd connects with an empty
                // password.
                pwd = string.Empty;
                if (connStrBuilder.ContainsKey("pwd"))
                {
                    pwd = (string)connStrBuilder["pwd"];
                }
                t = string.Empty;
                if (connStrBuilder.ContainsKey("ConnectTimeout"))
                {
                    t = (string)connStrBuilder["ConnectTimeout"];
                }
                p = string.Empty;
                if (connStrBuilder.ContainsKey("Port"))
                {
                    p = (string)connStrBuilder["Port"];
                }
                dbName = (string)connStrBuilder["database"];
                if (u2Type == "UNIVERSE")
                {
                    u2DbType = U2DatabaseType.Universe;
                }
                else if (u2Type == "UNIDATA")
                {
                    u2DbType = U2DatabaseType.Unidata;
                }
                else
                {
                    uciEx = new UciException("Invalid U2 Database Type (UNIVERSE or UNIDATA allowed");
                    throw uciEx;
                }

                isPooling = false;
                if (connStrBuilder.ContainsKey("Pooling"))
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; other text
                    // throws FormatException.
                    isPooling = Convert.ToBoolean((string)connStrBuilder["Pooling"]);
                }
                UciConnection retval = new UciConnection(u2DbType);
                retval.AccountName = dbName;
                retval.HostName = host;
                retval.UserName = uid;
                retval.Password = pwd;
                // A missing or empty ConnectTimeout becomes 300; a non-numeric value makes
                // Int32.Parse throw FormatException.
                if (String.IsNullOrEmpty(t))
                {
                    t = "300";
                }
                retval.ConnectionTimeout = (int)Int32.Parse(t);
                // Same port rule as the enumeration helpers: empty or "50000" leaves the
                // connection's port unchanged.
                if (!String.IsNullOrEmpty(p) && p != "50000") /* 50000 is standard port */
                {
                    retval.UniRPCConnection.Port = Int32.Parse(p);
                }
                retval.UniRPCConnection.IsPooling = isPooling;

                retval.Connect();
                LinkedListNode<UciConnection> lNode = new LinkedListNode<UciConnection>(retval);
                // Added at the end, so Close disconnects connections in the order they were
                // created.
                m_UciConnections.AddLast(lNode);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciConnection:" + retval.ToString());
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "Total Connections:" + m_UciConnections.Count);
                UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "CreateConnection()");
                return retval;
            }
            catch (UniRPCConnectionException uniEx)
            {
                 // RPC connection and packet failures are rethrown as UciException. The message
                 // starts with GenericErrorMessage, the inner exception's message is appended
                 // after " Inner Exception:", and the original exception is kept as
                 // InnerException.
                 errorMsg = GenericErrorMessage + uniEx.Message;
                if (uniEx.InnerException != null)
                {
                     errorMsg = errorMsg + " Inner Exception:" + uniEx.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), errorMsg);
                throw new UciException(errorMsg, (Exception)uniEx);
            }
            catch (UniRPCPacketException uniEx)
            {
                 errorMsg = GenericErrorMessage + uniEx.Message;
                if (uniEx.InnerException != null)
                {
                     errorMsg = errorMsg + " Inner Exception:" + uniEx.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), errorMsg);
                throw new UciException(errorMsg, (Exception)uniEx);
            }
        } // CreateConnection()

        /// <summary>
        /// Disconnects each tracked connection that is still connected. Errors are logged, not
        /// thrown, and the list is emptied in finally, so later CreateConnection calls start a new
        /// list.
        /// </summary>
        public void Close()
        {
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::Close()");
                foreach (UciConnection uciConn in m_UciConnections)
                {
                    if (uciConn.IsConnected)
                    {
                        UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::Close() before calling DisconnectServer() :" + uciConn.ToString());
                        uciConn.DisconnectServer();
                        UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::Close() after calling DisconnectServer() :" + uciConn.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), "UciEnv::Close() : " + ex.Message);
            }
            finally
            {
                m_UciConnections.Clear();
                UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::Close()");
            }
        } // Close()

        /// <summary>
        /// For each connection flagged IsDisposed, closes its statements before disconnecting it.
        /// The whole list is then emptied in finally, so afterwards the environment tracks no
        /// connection at all.
        /// </summary>
        private void CloseAllDisposedConnection()
        {
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::CloseAllDisposedConnection()");
                foreach (UciConnection uciConn in m_UciConnections)
                {
                    if (uciConn.IsDisposed)
                    {
                        uciConn.CloseAllStatements();
                        uciConn.DisconnectServer();
                    }
                }
            }
            catch (Exception ex)
            {
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), "UciEnv::CloseAllDisposedConnection() : " + ex.Message);
            }
            finally
            {
                m_UciConnections.Clear();
                UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciEnv::CloseAllDisposedConnection()");
            }
        } // CloseAllDisposedConnection()
    } // class UciEnv
} //namespace IBM.Data.U2.Ucinet
