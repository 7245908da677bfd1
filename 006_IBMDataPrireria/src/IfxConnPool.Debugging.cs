/*
 * Holds the connection pool's shared static state and the debugger-support path that sends a debug
 * string to the server. SetDebugInfo parses and stores the caller's string, then fills in the host
 * and process id. After each open, HandleDebuggerSupportAfterOpen adds host, process, thread and a
 * running counter, and hands the result to SendDebugInfoToServer, which picks a delivery route
 * from the server version and type. When _DebuggerSupportSendEvent is set, the same string is also
 * written to named shared memory and a named event is signalled. Diagnostic dump helpers,
 * XML-declaration regex helpers and the nested settings, state, logging and connection-wrapper
 * types sit beside this path.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.EnterpriseServices;
using System.Data;
using System.Threading;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Net;
using System.Security.AccessControl;

#pragma warning disable IDE1006 // Naming Styles
namespace IBM.Data.Prireria
{
    public sealed partial class IfxConnPool
    {
        /// <summary>
        /// Created on demand by ProcessInitException when it is still null.
        /// </summary>
        internal static nmpU2Class.UciEnvWrapper _mUciEnvWrapper = null;
        internal static System.Exception _mInitException = null;
        /// <summary>
        /// Holds quote, equals, semicolon, parenthesis, plus, pipe and space characters.
        /// </summary>
        private static char[] InvalidConnStrChars = new char[] { '\'', '"', '=', ';', '(', ')', '+', '|', ' ' };
        private static char[] NonPrintableNonSpaceChars = new char[] { '\b', '\a', '\0', '\n' };
        private static char[] QuoteChars = new char[] { '\'', '"' };
        private static char[] ValidConnStrTrailChars = new char[] { ']', '\\', '|', ':', '?', ' ', '\0', '/', '>', '.', '<', ',' };
        internal static short _iIsCalledbyTools = -1;
        private static string _ToolsOptionValues = string.Empty;
        private static string _ToolsVSProviderFactoryClassName = "IBM.Data.Tools.Provider.Common.VSProviderFactory";
        internal static string _ToolsDeriveResultSetsMethodName = "DeriveResultSets";
        internal static IFX_PROV_FUNC _eProviderFunction = IFX_PROV_FUNC.ALLDEFINED;
        internal static Ifx_DRIVER_TYPE _eProviderType = Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_TYPE_UNDEFINED;
        internal static bool bForceInitFailed = false;
        internal static IntPtr _hEnv = IntPtr.Zero;
        internal static IntPtr _hEnvMemPool = IntPtr.Zero;
        private static bool _bPooling = true;
        internal static bool _bPoolingMax = true;
        private static bool _bPerfCounters = false;
        private static bool _bPoolDump = false;
        private static bool _bPoolDumpReal = false;
        private static bool _bPoolMemDump = false;
        private static bool _bPoolingDisable = false;
        private static bool _bPoolingNoClose = false;
        private static bool _bPoolingNoXA = false;
        private static bool _bPoolSVT_T3 = false;
        private static bool _bDebugEnabled = false;
        internal static int _iStaticLatchEnvVar = 0;
        private static IfxConnPoolWrapper _pFirstPool = null;
        private static System.Threading.Mutex _mEntirePool = null;
        private static System.Threading.Mutex _mCryptoMutex = null;
        private static System.Threading.Timer _mCloseTimer = null;
        private static CheckCloseState _mTimerState = null;
        /// <summary>
        /// Fixed-size buffers: 32 bytes for _Key and 8 bytes for _IV.
        /// </summary>
        private static byte[] _Key = new byte[32];
        private static byte[] _IV = new byte[8];
        internal static bool _bTimerNotNeeded = false;
        /// <summary>
        /// Debugger-support state shared by the static methods below. SetDebugInfo writes the input
        /// string, host name, process id and activation flag. HandleDebuggerSupportAfterOpen reads
        /// them on every open, bumps _DebuggerSupportGeneratedId under its mutex, and records in
        /// _DebuggerSupportValueSentToServer whether a non-empty value reached the server.
        /// </summary>
        private static IntPtr _DebuggerSupportDebugStrMemory = IntPtr.Zero;
        private static IntPtr _DebuggerSupportConnectMemory = IntPtr.Zero;
        private static EventWaitHandle _DebuggerSupportRemoteEvent = null;
        private static EventWaitHandle _DebuggerSupportConnEvent = null;
        private static EventWaitHandleSecurity _DebuggerEventSecurity = null;
        private static string _DebuggerSecurityDescriptorSddlForm = null;
        private static bool _DebuggerSupportSendEvent = false;
        private static bool _DebuggerRemoteDebugInfoSet = false;
        private static bool _DebuggerSupportActivated = false;
        private static int _DebuggerSupportGeneratedId = 0;
        private static System.Threading.Mutex _DebuggerSupportGeneratedIdMutex = null;
        private static string _DebuggerSupportHostName = string.Empty;
        private static int _DebuggerSupportProcessId = 0;
        private static string _DebuggerSupportInputInfo = string.Empty;
        private static bool _DebuggerSupportValueSentToServer = false;
        internal static string _szCodebase = null;

        /// <summary>
        /// A null argument turns debugger support off but keeps the stored input, host and process
        /// id. A non-null argument is stored and turns support on. The ",I" host and ",P" number
        /// parsing, the counter reset and the DNS fallback run only while support is off; a second
        /// non-null call made while it is on stores the string as given.
        /// </summary>
        public static void SetDebugInfo(string debugInfo)
        {
            bool handlerTrace = IfxTrace.IsTraceOn();
            ulong retCode = 0;
            if (handlerTrace)
            {
                IfxTrace.PDEntry1(446825103u, 6u, 0, debugInfo);
            }
            // Only the activation flag changes here. A later open that finds support off sends an
            // empty string to clear any value already sent.
            if (debugInfo == null)
            {
                _DebuggerSupportActivated = false;
                retCode |= 0x01;
            }
            else
            {
                if (!_DebuggerSupportActivated)
                {
                    // Starting a new activation restarts the per-open counter, so the first open
                    // afterwards sends C1.
                    retCode |= 0x02;
                    //initialize variable
                    _DebuggerSupportGeneratedId = 0;
                    //check if HostName and Port are specified as Env Var
                    if (debugInfo.IndexOf(",I") != -1)
                    {
                        // Example "X,Ihost1,P42,Y": ",I" is at index 1, so the host starts at 3
                        // and ends at the next comma at 8, giving "host1". The ",P" search then
                        // begins at 8 and yields "42". The two Replace calls strip ",P42" and
                        // ",Ihost1", leaving "X,Y".
                        int hostNameBeg = debugInfo.IndexOf(",I") + 2;
                        int hostNameEnd = debugInfo.IndexOf(",", hostNameBeg);
                        if (handlerTrace)
                        {
                            IfxTrace.PDData2(446825103u, 20u, 13u, 0, hostNameBeg, 13u, 0, hostNameEnd);
                        }
                        // With no comma after the host, it runs to the end of the string.
                        if (hostNameEnd == -1)
                            hostNameEnd = debugInfo.Length;
                        if ((hostNameEnd != -1) && (hostNameEnd > hostNameBeg))
                        {
                            _DebuggerSupportHostName = debugInfo.Substring(hostNameBeg, hostNameEnd - hostNameBeg);
                            // The ",P" marker is searched only after the host, so a ",P" that
                            // comes before ",I" is not picked up.
                            if (debugInfo.Length > hostNameEnd && debugInfo.IndexOf(",P", hostNameEnd) != -1)
                            {
                                hostNameBeg = debugInfo.IndexOf(",P", hostNameEnd) + 2;
                                hostNameEnd = debugInfo.IndexOf(",", hostNameBeg);
                                if (handlerTrace)
                                {
                                    IfxTrace.PDData2(446825103u, 30u, 13u, 0, hostNameBeg, 13u, 0, hostNameEnd);
                                }
                                if (hostNameEnd == -1)
                                    hostNameEnd = debugInfo.Length;
                                if ((hostNameEnd != -1) && (hostNameEnd > hostNameBeg))
                                {
                                    string portStr = debugInfo.Substring(hostNameBeg, hostNameEnd - hostNameBeg);
                                    // The number after ",P" goes into the process id. int.Parse
                                    // throws on a non-numeric value, and nothing in this method
                                    // catches that.
                                    _DebuggerSupportProcessId = int.Parse(portStr);
                                    // The marker is removed by rebuilding it from the parsed
                                    // integer, so the text removed is ",P" followed by the number
                                    // in its default decimal form.
                                    debugInfo = debugInfo.Replace(",P" + _DebuggerSupportProcessId, "");
                                }
                            }

                            //cut the HostName and port from the debugString
                            debugInfo = debugInfo.Replace(",I" + _DebuggerSupportHostName, "");
                        }
                    }
                    //fill the hostname if emptystring
                    if (_DebuggerSupportHostName == string.Empty)
                    {
                        retCode |= 0x04;
                        try
                        {
                            // Dns.GetHostEntry with an empty name resolves the local machine; the
                            // loop then keeps the first IPv4 address found.
                            IPAddress[] addressList = Dns.GetHostEntry("").AddressList;

                            foreach (IPAddress ipAddr in addressList)
                            {
                                if (ipAddr.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString())
                                {
                                    _DebuggerSupportHostName = ipAddr.ToString();
                                    break; //take the first ip_v4 address
                                }
                            }

                            //get current processid
                            _DebuggerSupportProcessId = Process.GetCurrentProcess().Id;
                        }
                        catch (System.Exception hostNameEx)
                        {
                            string mess = "IfxConnPool.SetDebugInfo: Unable to get the  hostname and/or process id because " + hostNameEx.ToString();
                            if (handlerTrace)
                            {
                                IfxTrace.PDData1(446825103u, 911u, 6u, 0, mess);
                            }
                        }
                    }
                }

                _DebuggerSupportInputInfo = debugInfo;
                _DebuggerSupportActivated = true;

            }

            if (handlerTrace)
            {
                IfxTrace.PDExit(446825103u, 0, retCode);
            }
        }

        /// <summary>
        /// Called with a connection that is already open. If support is on, it builds the full
        /// debug string, sends it, and optionally publishes it to shared memory and signals an
        /// event. If support is off and a value was sent before, it sends an empty string once so
        /// the server-side value is cleared.
        /// </summary>
        internal static void HandleDebuggerSupportAfterOpen(IfxConnection conn)
        {
            bool handlerTrace = IfxTrace.IsTraceOn();
            ulong retCode = 0;
            if (handlerTrace)
            {
                IfxTrace.PDEntry(446825104u);
            }
            if (_DebuggerSupportActivated)
            {
                retCode |= 0x01;
                //the debuginfo is set send the value to the server
                //get the thread id via windows system call
                uint threadid = 0;
                try
                {
                    // A failing native call leaves the thread id at 0, and the string is still
                    // sent.
                    threadid = SafeNativeMethods.GetCurrentThreadId();
                }
                catch (System.Exception threadEx)
                {
                    string mess = "IfxConnPool.HandleDebuggerSupportAfterOpen: Unable to get the  thread id because " + threadEx.ToString();
                    if (handlerTrace)
                    {
                        IfxTrace.PDData1(446825104u, 50u, 6u, 0, mess);
                    }
                }

                //lock the variable against multiple access
                if (_DebuggerSupportGeneratedIdMutex == null)
                {
                    _DebuggerSupportGeneratedIdMutex = new System.Threading.Mutex();
                }
                _DebuggerSupportGeneratedIdMutex.WaitOne();

                //increment the value for this invocation
                _DebuggerSupportGeneratedId++;

                //append all information to complete the debuginfo string
                StringBuilder sb = new StringBuilder();
                // Example: input "X,Y", host "hostA", process 42, thread 7 and counter 3 give
                // "X,Y,IhostA,P42,T7,C3". SendDebugInfoToServer splits this same comma layout
                // again.
                sb.Append(_DebuggerSupportInputInfo);
                sb.Append(",I" + _DebuggerSupportHostName);
                sb.Append(",P" + _DebuggerSupportProcessId);
                sb.Append(",T" + threadid);
                sb.Append(",C" + _DebuggerSupportGeneratedId);

                string debugInfoStr = sb.ToString();
                _DebuggerSupportGeneratedIdMutex.ReleaseMutex();

                if (handlerTrace)
                {
                    IfxTrace.PDData1(446825104u, 10u, 6u, 0, debugInfoStr);
                }
                IfxConnPool.SendDebugInfoToServer(conn, debugInfoStr);
                // Recording the send is what makes the else branch clear the value after support
                // is later turned off.
                _DebuggerSupportValueSentToServer = true;

                if (_DebuggerSupportSendEvent)
                {
                    IntPtr memhandle = IntPtr.Zero;
                    IntPtr mappingHandle = IntPtr.Zero;
                    if (handlerTrace)
                    {
                        IfxTrace.PDData1(446825104u, 700u, 6u, 0, "PROBE ONLY");
                    }
                    //windows only shared memory and event handling
                    EventWaitHandle eventHandle = null;
                    try
                    {
                        // Shared-memory payload: the debug string, a space, then the connection
                        // string. It is written as an int32 character count followed by the
                        // characters.
                        char[] debugInfoCharTmp = (debugInfoStr + " " + conn.connectionString).ToCharArray();
                        // The mapping is opened, not created, so this only writes when another
                        // process has already created the mapping named by _szDebugFPost.
                        memhandle = SafeNativeMethods.OpenFileMapping(/* FILE_MAP_ALL_ACCESS */ 0xf001f, false, _szDebugFPost);
                        if (memhandle != IntPtr.Zero)
                        {
                            mappingHandle = SafeNativeMethods.MapViewOfFile(memhandle, /* FILE_MAP_ALL_ACCESS */ 0xf001f, 0, 0, (uint)(debugInfoCharTmp.Length * (uint)Marshal.SystemDefaultCharSize));
                            if (mappingHandle != IntPtr.Zero)
                            {
                                Marshal.WriteInt32(mappingHandle, debugInfoCharTmp.Length);
                                IntPtr result = IntPtr.Add(mappingHandle, sizeof(int));
                                Marshal.Copy(debugInfoCharTmp, 0, result, debugInfoCharTmp.Length);
                            }
                            else
                            {
                                if (handlerTrace)
                                {
                                    IfxTrace.PDData1(446825104u, 701u, 6u, 0, "PROBE ONLY");
                                }
                            }
                        }
                        else
                        {
                            if (handlerTrace)
                            {
                                IfxTrace.PDData1(446825104u, 702u, 6u, 0, "PROBE ONLY");
                            }
                        }

                        // The event security object is built once from the SDDL string in
                        // _DebuggerSecurityDescriptorSddlForm and reused for later events.
                        if (_DebuggerEventSecurity == null)
                        {
                            _DebuggerEventSecurity = new EventWaitHandleSecurity();
                            _DebuggerEventSecurity.SetSecurityDescriptorSddlForm(_DebuggerSecurityDescriptorSddlForm);
                        }
                        bool eventResult;
                        // Opens or creates the auto-reset event named by _szDebugPost; eventResult
                        // is true only when this call created it.
                        eventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, _szDebugPost, out eventResult, _DebuggerEventSecurity);

                        if (eventResult == true)
                        {
                            if (handlerTrace)
                            {
                                IfxTrace.PDData1(446825104u, 271u, 6u, 0, "PROBE ONLY");
                            }
                        }
                    }
                    catch
                    {
                        if (handlerTrace)
                        {
                            IfxTrace.PDData1(446825104u, 272u, 6u, 0, "PROBE ONLY");
                        }
                    }
                    finally
                    {
                        // Cleanup runs in reverse order of acquisition. The event is set only
                        // after the view is unmapped, so a waiter wakes once the data is written;
                        // it is signalled even when the mapping step failed.
                        if (mappingHandle != IntPtr.Zero)
                        {
                            SafeNativeMethods.UnmapViewOfFile(mappingHandle);
                        }
                        if (memhandle != IntPtr.Zero)
                        {
                            SafeNativeMethods.CloseHandle(memhandle);
                        }
                        if (eventHandle != null)
                        {
                            eventHandle.Set();
                            eventHandle.Close();
                            eventHandle = null;
                        }
                    }
                }
            }
            else
            {
                //reset values for subsequent IfxConnections
                if (_DebuggerSupportValueSentToServer)
                {
                    IfxConnPool.SendDebugInfoToServer(conn, string.Empty);
                    _DebuggerSupportValueSentToServer = false;

                }
            }
            if (handlerTrace)
            {
                IfxTrace.PDExit(446825104u, 0, retCode);
            }
        }

        /// <summary>
        /// Delivery depends on the server. For a version starting with "08", Ifx_390 gets client
        /// attributes and Ifx_UW gets a stored-procedure call, while other types in that version
        /// get nothing. Any other version gets a native connection attribute. An empty string is
        /// used to clear a value sent earlier.
        /// </summary>
        internal static void SendDebugInfoToServer(IfxConnection conn, string debugInfoStr)
        {
            // set connection attribute
            IntPtr hdbc = conn._dbcWrapper._dbc;
            bool handlerTrace = IfxTrace.IsTraceOn();
            ulong retCode = 0;
            if (handlerTrace)
            {
                IfxTrace.PDEntry2(446825105u, 13u, 0, hdbc.ToInt32(), 6u, 0, debugInfoStr);
            }

            if (conn.ServerVersion.StartsWith("08"))
            {
                if (conn.eServerType == IfxServerTypes.Ifx_390)
                {
                    string tempCS = string.Empty;
                    string tempSUSER = string.Empty;
                    string tempWSName = string.Empty;
                    string tempWSNetAdr = string.Empty;
                    string tempPID = string.Empty;

                    int start = 0;
                    int end = 0;

                    // Splits on commas; each token keeps its letter prefix. For
                    // "X,IhostA,P42,T7,C3", tempWSName is "IhostA", tempWSNetAdr is "P42" and
                    // tempCS is "C3". "X" and "T7" are ignored, and tempPID stays empty because
                    // there is no M token.
                    while (start < debugInfoStr.Length)
                    {
                        end = debugInfoStr.IndexOf(",", start);
                        if (end == -1)
                        {
                            end = debugInfoStr.Length;
                        }
                        if (end < start)
                            break;
                        switch (debugInfoStr[start])
                        {
                            case 'C':
                                tempCS = debugInfoStr.Substring(start, end - start);
                                break;
                            case 'L':
                                tempSUSER = debugInfoStr.Substring(start, end - start);
                                break;
                            case 'M':
                                tempPID = debugInfoStr.Substring(start, end - start);
                                break;
                            case 'P':
                                tempWSNetAdr = debugInfoStr.Substring(start, end - start);
                                break;
                            case 'I':
                                tempWSName = debugInfoStr.Substring(start, end - start);
                                break;
                            case 'J':
                                break;
                            case 'K':
                                break;
                            default:
                                break;
                        }
                        // Skips past the comma. A trailing comma leaves start at Length and ends
                        // the loop.
                        start = end;
                        start++;
                    }

                    // An empty string never enters the loop, so this branch resets the three
                    // attributes.
                    if (debugInfoStr == string.Empty)
                    {
                        //reset attributes
                        //reset the values to an empty string " " and not to null
                        //otherwise a Null Value Exception occurs on subsequent connects
                        conn.ClientApplicationInformation = " ";
                        conn.ClientWorkStation = " ";
                        conn.ClientUser = " ";
                    }
                    else
                    {
                        // Every "M" in the token becomes "M-", so "M123" becomes "M-123".
                        tempPID = tempPID.Replace("M", "M-");
                        //send processid and threadid as account name
                        conn.ClientApplicationInformation = "IfxDEBUG" + tempPID;
                        conn.ClientWorkStation = tempWSName;
                        // Continuing the example: ClientWorkStation is "IhostA", and ClientUser is
                        // "P42,C3," because the L token is missing.
                        conn.ClientUser = tempWSNetAdr + "," + tempCS + "," + tempSUSER;
                    }
                }
                else if (conn.eServerType == IfxServerTypes.Ifx_UW)
                {
                    // The input parameter carries the string; the integer output parameter is
                    // declared but not read afterwards. A failure is traced and swallowed, so the
                    // open still succeeds.
                    IfxCommand cmd = conn.CreateCommand();
                    cmd.CommandText = "CALL IfxDEBUG.PSMD_SET_DEBUGINFO(?, ?)";
                    cmd.Parameters.Add("debuginfo", (object)debugInfoStr);
                    cmd.Parameters.Add("rc", IfxType.Integer).Direction = ParameterDirection.Output;
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        ADP.TraceException(ex);
                    }
                }
            }
            else
            {
                // set connect attributes

                unsafe
                {
                    // Pinning the string gives a stable pointer to its UTF-16 characters, and
                    // SQL_NTS tells the driver the value is null-terminated. The return code is
                    // only traced, not checked.
                    fixed (char* refstr1 = debugInfoStr)
                    {
                        IntPtr strValAddr = (IntPtr)refstr1;
                        Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(hdbc, 2556, strValAddr, /* SQL_NTS */ -3);
                        if (handlerTrace)
                        {
                            IfxTrace.PDData1(446825105u, 10u, 6u, 0, rc.ToString());
                        }
                    }
                }
            }
            if (handlerTrace)
            {
                IfxTrace.PDExit(446825105u, 0, retCode);
            }
        }

        /// <summary>
        /// Formats each element as a quoted ToString value followed by a space, showing null
        /// elements as &lt;NULL&gt;. Example: {1, null, "a"} becomes "{'1' '&lt;NULL&gt;' 'a' }",
        /// and a null array becomes "{}".
        /// </summary>
        internal static string DumpObjectArrayAsString(object[] objArray)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");

            if (objArray != null)
            {
                foreach (Object obj in objArray)
                {
                    sb.Append("'" + (obj == null ? "<NULL>" : obj.ToString()) + "' ");
                }
            }
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Builds a single diagnostic string: the table header, the columns, primary keys and
        /// constraints, then each row's values. Only rows end in a newline; the other sections are
        /// joined with no separators. A null table returns "&lt;NULL TABLE&gt;".
        /// </summary>
        internal static string DumpDataTableAsString(DataTable dataTable)
        {
            // Variables
            DataColumnCollection columnCollection;
            int numberOfColumns;
            int numberOfRows;
            StringBuilder text = new StringBuilder();
            // Return value if DataTable is null
            if (dataTable == null)
            {
                return "<NULL TABLE>";
            }

            columnCollection = dataTable.Columns;
            numberOfColumns = columnCollection.Count;
            numberOfRows = dataTable.Rows.Count;

            // Print dataTable's generic information
            text.Append("TableName=" + dataTable.TableName + ";");
            text.Append("Columns=" + dataTable.Columns.Count + ";");
            text.Append("Rows=" + dataTable.Rows.Count + ";");

            // Print "Columns" property information
            short i = 0;
            foreach (DataColumn dataColumn in columnCollection)
            {
                i++;
                // Numbers are 1-based. The index is right-aligned to 3 characters and the column
                // name to 18, followed by the CLR type in brackets.
                text.Append(string.Format("{0,3} {1,18} [{2}]", i, dataColumn.ColumnName, dataColumn.DataType));
            }

            // Print "PrimaryKey" property information
            i = 0;
            text.Append(string.Format("Primary Keys:"));
            foreach (DataColumn dataColumn in dataTable.PrimaryKey)
            {
                i++;
                text.Append(string.Format("{0,3} {1,18} [{2}]", i, dataColumn.ColumnName, dataColumn.DataType));
            }

            // Print "Constrains" dataTales information
            i = 0;
            text.Append("Constraints:");
            foreach (Constraint constraint in dataTable.Constraints)
            {
                i++;
                text.Append(string.Format("  Constraint[{0}]: {1} ", i, constraint.ConstraintName));
                text.Append(string.Format("  Type: {0} ", constraint.GetType().ToString()));

                // Print "Constrain" UniqueConstraints information
                if (constraint is UniqueConstraint)
                {
                    PrintUniqueConstraintProperties(constraint, " ", ref text);
                }

                // Print "Constrain" ForeignKeyConstraints information
                if (constraint is ForeignKeyConstraint)
                {
                    PrintForeigKeyConstraintProperties(constraint, " ", ref text);
                }
            }

            // Print every row information & column values
            i = 0;
            text.Append(string.Format("Row information:"));
            foreach (DataRow row in dataTable.Rows)
            {
                i++;
                text.Append(string.Format("Row #{0}", i));
                int colIdx = 0;

                // Dump every column value (using DataColumnCollection information)
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    colIdx++;
                    // Each value is read by column name. A DBNull value formats as an empty string
                    // in the output.
                    Object value = row[dataColumn.ColumnName];

                    // Byte arrays are shown as "0x" followed by the text from ToHexString, rather
                    // than as the array type name.
                    if (value is byte[])
                    {
                        value = ToHexString((byte[])value);
                        value = "0x" + (string)value;
                    }

                    text.Append(string.Format("[{0}]{1}  ", colIdx, value));
                }
                text.Append("\n");
            }

            // Return output string
            return text.ToString();
        }

        /// <summary>
        /// Appends the primary-key flag, the table's ToString form and each constrained column
        /// name, each name prefixed by lead. The caller passes the cast-compatible constraint.
        /// </summary>
        private static void PrintUniqueConstraintProperties(Constraint cs, string lead, ref StringBuilder sb)
        {
            UniqueConstraint uniqueConstraint = (UniqueConstraint)cs;
            sb.Append(string.Format(" IsPrimaryKey: {0} ", uniqueConstraint.IsPrimaryKey));
            sb.Append(string.Format("        Table: {0} ", uniqueConstraint.Table));

            DataColumn[] columns = uniqueConstraint.Columns;
            for (int i = 0; i < columns.Length; i++)
            {
                sb.Append(string.Format("{0} Column Name: {1}", lead, columns[i].ColumnName));
            }
        }

        /// <summary>
        /// Appends the child column names and then the related parent column names, ending each
        /// list with a newline.
        /// </summary>
        private static void PrintForeigKeyConstraintProperties(Constraint cs, string lead, ref StringBuilder sb)
        {
            ForeignKeyConstraint foreignKeyConstraint = (ForeignKeyConstraint)cs;

            // Print column information
            DataColumn[] columns = foreignKeyConstraint.Columns;
            for (int i = 0; i < columns.Length; i++)
            {
                sb.Append(string.Format("{0} Column Name: {1}", lead, columns[i].ColumnName));
            }
            sb.Append("\n");

            // Print related column information
            columns = foreignKeyConstraint.RelatedColumns;
            for (int i = 0; i < columns.Length; i++)
            {
                sb.Append(string.Format("{0} Related Column Name: {1} ", lead, columns[i].ColumnName));
            }
            sb.Append("\n");
        }

        /// <summary>
        /// The regex is compiled once on first call and then reused. Replace keeps only the
        /// "before" and "after" named groups of each match, dropping the text between them; input
        /// that does not match is returned unchanged.
        /// </summary>
        internal static string StripUTF8EncAttribFromXmlDecl(string xmlDecl)
        {
            bool handlerTrace = IfxTrace.IsTraceOn();
            ulong retCode = 0;
            if (handlerTrace)
            {
                IfxTrace.PDEntry1(446825535u, 6u, 0, xmlDecl);
            }

            if (_parserXmlDeclStripEncodingAttrib == null)
            {
                _parserXmlDeclStripEncodingAttrib = new Regex(regexXmlDeclStripEncodingAttrib, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }

            string xmlDeclStripped = _parserXmlDeclStripEncodingAttrib.Replace(xmlDecl, "${before}${after}");

            if (handlerTrace)
            {
                IfxTrace.PDExit1(446825535u, 0, retCode, 6u, 0, xmlDeclStripped);
            }
            return xmlDeclStripped;
        }

        /// <summary>
        /// Works like StripUTF8EncAttribFromXmlDecl but with its own pattern and its own cached
        /// regex field.
        /// </summary>
        internal static string StripAllEncAttribFromXmlDecl(string xmlDecl)
        {
            bool handlerTrace = IfxTrace.IsTraceOn();
            ulong retCode = 0;
            if (handlerTrace)
            {
                IfxTrace.PDEntry1(446825537u, 6u, 0, xmlDecl);
            }

            if (_parserXmlDeclStripAllEncodingAttrib == null)
            {
                _parserXmlDeclStripAllEncodingAttrib = new Regex(regexXmlDeclStripAllEncodingAttrib, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }

            string xmlDeclStripped = _parserXmlDeclStripAllEncodingAttrib.Replace(xmlDecl, "${before}${after}");

            if (handlerTrace)
            {
                IfxTrace.PDExit1(446825537u, 0, retCode, 6u, 0, xmlDeclStripped);
            }

            return xmlDeclStripped;
        }

        /// <summary>
        /// Makes sure the shared _mUciEnvWrapper exists, creating it only when it is still null.
        /// </summary>
        private void ProcessInitException()
        {
            IfxTrace.FncEntry(1311);
            if (_mUciEnvWrapper == null)
            {
                _mUciEnvWrapper = new nmpU2Class.UciEnvWrapper();
            }
            IfxTrace.FncRetcode(1311);
        }

        /// <summary>
        /// Type of _mTimerState. It carries a native buffer alongside the pool's close timer.
        /// </summary>
        internal sealed class CheckCloseState
        {
            public CNativeBuffer _buffer;

            public CheckCloseState()
            {
            }
        }

        /// <summary>
        /// Per-connection pool settings. The int fields start at -1 and the isolation level starts
        /// as Unspecified, so they read as not set until a value is assigned.
        /// </summary>
        internal sealed class IfxConnSettingsInternal
        {
            internal int _iMinPoolSize;
            internal int _iMaxPoolSize;
            internal int _iLifetime;
            internal int _iPooling;
            internal IsolationLevel _iIsoLevel;
            internal bool _bIsoLevelFromTransaction;
            internal bool _bReset;
            internal bool _bSkipEnlist;

            internal IfxConnSettingsInternal()
            {
                _iMinPoolSize = -1;
                _iMaxPoolSize = -1;
                _iLifetime = -1;
                _iPooling = -1;
                _bReset = false;
                _iIsoLevel = IsolationLevel.Unspecified;
                _bIsoLevelFromTransaction = false;
            }

            private bool Reset()
            {
                return _bReset;
            }

            /// <summary>
            /// Copies into the target every field except _bIsoLevelFromTransaction, which keeps its
            /// existing value on the target.
            /// </summary>
            internal void Copy(IfxConnSettingsInternal copyTo)
            {
                copyTo._iMinPoolSize = _iMinPoolSize;
                copyTo._iMaxPoolSize = _iMaxPoolSize;
                copyTo._iLifetime = _iLifetime;
                copyTo._iPooling = _iPooling;
                copyTo._iIsoLevel = _iIsoLevel;
                copyTo._bReset = _bReset;
                copyTo._bSkipEnlist = _bSkipEnlist;
            }
        }

        /// <summary>
        /// Connection-string settings with their defaults. The int keyword fields start at
        /// _IntKeyWordNotSet to mark them as absent.
        /// </summary>
        internal sealed class IfxConnSettings
        {
            internal string servertype;
            internal bool _bIsU2ServerType;
            internal int _iConnectionTimeout;
            internal int _iServerCP;
            internal int _iQueryTimeout;
            internal string database_ori;
            internal string userid;
            internal bool _bPersist;
            internal bool _bConnStrPwdEncrypt;
            internal bool _bEnsureDefaultDFRM;
            internal bool _bconStrHasUID;
            internal int _iStaticLatch;
            internal bool _bNamedParameters;
            internal string _kwCLISchema;
            internal string _kwSysSchema;
            internal string _kwDbName;
            internal string _kwTableType;
            internal string _kwSchemaList;
            internal int _kwConvertToLong;
            internal int _kwGraphic;
            internal int _kwMapDate;
            internal int _kwMapTime;
            internal int _kwMapTimeStamp;
            internal bool _bDelimIdent;
            internal bool _bUseIsnullSP;
            internal bool _bTrusted;
            internal string _szTrustedUid;
            internal string _szTrustedPwd;

            internal IfxConnSettings()
            {
                _iConnectionTimeout = 0;
                _iQueryTimeout = -1;
                _bPersist = false;
                _bConnStrPwdEncrypt = true;
                _bEnsureDefaultDFRM = false;
                _bNamedParameters = true;
                _kwConvertToLong = _IntKeyWordNotSet;
                _kwGraphic = _IntKeyWordNotSet;
                _kwMapDate = _IntKeyWordNotSet;
                _kwMapTime = _IntKeyWordNotSet;
                _kwMapTimeStamp = _IntKeyWordNotSet;
                servertype = string.Empty;
                _bIsU2ServerType = false;
                _bDelimIdent = true;
                _bUseIsnullSP = false;
                _bTrusted = false;
                _szTrustedUid = "";
                _szTrustedPwd = "";
            }

            /// <summary>
            /// Does not copy servertype, _bIsU2ServerType, _bEnsureDefaultDFRM, _bDelimIdent,
            /// _bUseIsnullSP, _bTrusted, _szTrustedUid or _szTrustedPwd. The target keeps its own
            /// values for those fields.
            /// </summary>
            internal void Copy(IfxConnSettings copyTo)
            {
                copyTo._iConnectionTimeout = _iConnectionTimeout;
                copyTo._iServerCP = _iServerCP;
                copyTo._iQueryTimeout = _iQueryTimeout;
                copyTo.database_ori = database_ori;
                copyTo.userid = userid;
                copyTo._bPersist = _bPersist;
                copyTo._bConnStrPwdEncrypt = _bConnStrPwdEncrypt;
                copyTo._bconStrHasUID = _bconStrHasUID;
                copyTo._iStaticLatch = _iStaticLatch;
                copyTo._bNamedParameters = _bNamedParameters;
                copyTo._kwCLISchema = _kwCLISchema;
                copyTo._kwSysSchema = _kwSysSchema;
                copyTo._kwDbName = _kwDbName;
                copyTo._kwTableType = _kwTableType;
                copyTo._kwSchemaList = _kwSchemaList;
                copyTo._kwConvertToLong = _kwConvertToLong;
                copyTo._kwGraphic = _kwGraphic;
                copyTo._kwMapDate = _kwMapDate;
                copyTo._kwMapTime = _kwMapTime;
                copyTo._kwMapTimeStamp = _kwMapTimeStamp;
            }
        }

        /// <summary>
        /// Writes to the Windows event log under one source name. The single-argument constructor
        /// passes its fixed default name.
        /// </summary>
        internal sealed class IfxNMPEventLogger
        {
            private EventLog eventLog = null;

            public IfxNMPEventLogger() : this("IBM Ifx .NET Data Provider")
            {
            }

            public IfxNMPEventLogger(string logName)
            {
                // Registers the source in the Application log if it is missing. Exceptions from
                // SourceExists or CreateEventSource are not caught here, unlike in the write
                // methods.
                if (!EventLog.SourceExists(logName))
                {
                    EventLog.CreateEventSource(logName, "Application");
                }
                if (eventLog == null)
                {
                    eventLog = new EventLog();
                    eventLog.Source = logName;
                }
            }

            /// <summary>
            /// Any failure while writing is swallowed, so logging never throws into the caller.
            /// </summary>
            public void WriteEntry(string msg, EventLogEntryType type)
            {
                try
                {
                    eventLog.WriteEntry(msg, type);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Same as the two-argument overload, always writing with the Information entry type.
            /// </summary>
            public void WriteEntry(string msg)
            {
                try
                {
                    eventLog.WriteEntry(msg, EventLogEntryType.Information);
                }
                catch
                {
                }
            }
        }

        internal sealed partial class IfxConnWrapper
        {
            /// <summary>
            /// One pooled connection. _pPool is its owning pool, and _pNextConn and _pPrevConn link
            /// it to its neighbours in a doubly linked list.
            /// </summary>
            internal int _iLifetime;
            internal int _iCloseTimeLeft;
            internal bool _bInuse;
            internal bool _bFreeOnClose;
            internal bool _bXA;
            internal bool _bRollbackOnDisconnect;
            internal int _SetiInfoBitMask;
            internal Guid _xID;
            internal string _szTCEndUserUID;
            internal string _szTCEndUserPwd;
            internal IfxConnPoolWrapper _pPool;
            internal IfxConnWrapper _pNextConn;
            internal IfxConnWrapper _pPrevConn;
            internal nmpU2Class.UciConnectionWrapper _mUciConnectionWrapper = null;
            internal IntPtr _hDbc = IntPtr.Zero;
            internal IntPtr _ppXADone = IntPtr.Zero;

            internal IfxConnWrapper(IfxConnPoolWrapper pPool, bool bXA)
            {
                IfxTrace.FncEntry(122);
                _pPool = pPool;
                _bXA = bXA;
                IfxTrace.FncRetcode(122);
            }

            /// <summary>
            /// The finalizer closes only when a native handle or a Uci wrapper is still held,
            /// passing true to Close, and then drops the pool reference.
            /// </summary>
            ~IfxConnWrapper()
            {
                if (IfxTrace.IsTraceOn())
                {
                    IfxTrace.FncEntry(123);
                    IfxTrace.FncData(123, 10, _hDbc);
                }
                if (_hDbc != IntPtr.Zero || _mUciConnectionWrapper != null)
                {
                    Close(true);
                }
                _pPool = null;
                IfxTrace.FncRetcode(123);
            }
        }
    }
}
    #pragma warning restore IDE1006 // Naming Styles
