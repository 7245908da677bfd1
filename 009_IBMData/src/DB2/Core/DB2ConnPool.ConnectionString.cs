/*
 * Turns a user connection string into the keyword string handed to the underlying driver, checking
 * each value on the way and filling the per-connection settings. ReplaceConnectionStringParms
 * walks the key/value matches from MatchConnStr and NextMatchConnStr and branches on the
 * lowercased key. Each branch may append a rewritten fragment to a StringBuilder, store the value
 * in local DB2ConnSettings or DB2ConnSettingsInternal objects, and set a bit on a
 * ConnSettingsFromXmlConfig to mark the key as present. After the loop it adds the host,
 * config-file and credential fragments and checks cross-key rules. Only then does it copy the
 * locals into the ref parameters, so a throw leaves the caller's settings as they were. Values
 * written straight onto connection and its _dbcWrapper.cscConn during the loop stay in place even
 * when a later key throws.
 */
using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Data;
using System.Security.Principal;
using IBM.Data.DB2Types;
using System.Runtime.Versioning;
namespace IBM.Data.DB2
{
    /// <include file='../../../../../../../../doc/DB2ConnPool.xml' path='DB2ConnPool'/>
    public sealed partial class DB2ConnPool
    {
        /// <summary>This is an internal method used for parsing the new object ConnectionString keyword=value.</summary>
        /// <param name="connection">The connection for which this string replacement is to be done for</param>
        /// <param name="szValue">The connection string passed in from the user.</param>
        /// <param name="pSettings">The RI connection settings prepared by parsing the connection info provided</param>
        /// <param name="pSettingsInternal">The internal connection settings</param>
        /// <param name="bAttach">Indicates whether the attach param is set to true in the connection string</param>
        /// <param name="pushDownStrAppended">This variable used along with IsCscInitialized property to handle the Pushdown connection string keywords</param>
        /// <returns>The newly formatted connection string.</returns>
        internal static string ReplaceConnectionStringParms(DB2Connection connection, string szValue, ref DB2ConnSettings pSettings, ref DB2ConnSettingsInternal pSettingsInternal, bool bAttach, bool pushDownStrAppended)
        {
            // Collects the outgoing string as "key=value;" fragments. Several later steps rewrite
            // fragments already appended (Server turns dsn= into database=, ServerType restores
            // the database's case, a target database replaces the name), so the order of keys in
            // the input changes the result.
            StringBuilder szConn = new StringBuilder("");
            string szNewConn;
            // szFmtDB holds the database name uppercased and szFmtDB_ori holds it as typed. Both
            // are still null until a Database key is seen; the ServerType branch and
            // ProcessFromXmlConfig depend on that.
            string szFmtDB = null;
            string szFmtDB_ori = null;
            string szDB = string.Empty;
            int iTmp;
            double dTmp;
            // Becomes true after the first Database key. A second Database key with a different
            // name is rejected, and a later Server key uses it to turn an earlier dsn= fragment
            // into database=.
            bool bDbAdded = false;
            // Becomes true once a non-empty Server key has been handled. A Database key that comes
            // after it is then always written as database= and never as dsn=.
            bool bInitHostName = false;
            // Hostname and port taken from the Server value. They go to cscValidateEIInfo, to
            // cscPreConnData and to ProcessFromXmlConfig, and stay null when no Server key is
            // present.
            string szInithostname = null;
            string szInitport = null;
            // Records that DelimIdent appeared at all, so that a DELIMIDENT fragment is appended
            // after the loop only in that case.
            bool bDelimIdentConfigured = false;
            // szInitClientencalg and szInitAuthentication let the ClientEncAlg and Authentication
            // branches check each other whichever key comes first. Each branch reads the value the
            // other branch left.
            string szInitClientencalg = null;
            string szInitAuthentication = null;
            // Fresh settings object, so every field starts from DB2ConnSettings defaults and never
            // from the caller's earlier pSettings. The two password fields are the only values
            // carried over, and only while the pool is being populated.
            DB2ConnSettings localSettings = new DB2ConnSettings();
            // MDAC 81806: We re updloading connection parameters, so make sure that runtime config sections are not being
            //             considered here (we only want to consider the parameters in the connection string).
            if (connection._bPopulatingPool)
            {
                // During pool population the Password, pwd and trusted-password branches do not
                // store values from the string. These copies are therefore the only passwords the
                // rebuilt settings get in that mode.
                localSettings._szPwd = pSettings._szPwd;
                localSettings._szTrustedPwd = pSettings._szTrustedPwd;
            }
            // Internal settings (pooling, lifetime, isolation level and similar) are filled here
            // and published through pSettingsInternal only at the very end.
            DB2ConnSettingsInternal localSettingsInternal = new();
            // Tracks which keys the string supplied, one bit per key across Bitmask1 to Bitmask3.
            // ProcessFromXmlConfig and IsDSDriverCfgAttrSet read these bits after the loop.
            ConnSettingsFromXmlConfig cscRuntimeConfig = new();
            // remove the password from the trace before outputting to log
            pdFncEntry1(95u, PD_TYPE_STRING, 0, DB2Connection.RemoveConnectionStringPassword(szValue, true));
            // Offset just past the last match that was processed; it starts at the string length.
            // While it still equals the length, no match has finished, which the first-match check
            // below relies on. After the loop, any text between it and the end goes through the
            // trailing-character check.
            int index = szValue.Length;
            // The loop ends when the matcher returns null or Match.Empty. A match with Success
            // false ends the parse with an exception at the bottom of the loop body.
            for (Match match = MatchConnStr(szValue); match != null && Match.Empty != match; match = NextMatchConnStr(match))
            {
                if (match.Success)
                {
                    string key = match.Groups["key"].Value;
                    // Keys are compared in lowercase with a fixed culture, so "Database",
                    // "DATABASE" and "database" all reach the same branch whatever the thread
                    // culture.
                    string keyloweredcase = key.ToLower(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
                    string value = match.Groups["value"].Value;
                    // For password keywords the quote checks below are skipped, so passwords may
                    // contain unbalanced quote characters.
                    bool passwordKeyword = isPasswordKeyword(keyloweredcase);
                    if (value != null && value.Length > 0)
                    {
                        // When the value opens with a quote, the doubled quotes inside it are
                        // collapsed and the outer pair is kept. For example "ab""c" becomes
                        // "ab"c", and 'it''s' becomes 'it's'. The code assumes the last character
                        // is the closing quote.
                        switch (value[0])
                        {
                            case '\"':
                                value = string.Concat(value[0].ToString(), value.Substring(1, value.Length - 2).Replace("\"\"", "\""), value[value.Length - 1].ToString());
                                break;
                            case '\'':
                                value = string.Concat(value[0].ToString(), value.Substring(1, value.Length - 2).Replace("''", "'"), value[value.Length - 1].ToString());
                                break;
                            default:
                                break;
                        }
                    }
                    // Traces the key and its normalized value. Any key containing pwd or password
                    // has its value masked with asterisks.
                    pdFncData2(95u, 15u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0,
                        (keyloweredcase.Contains("pwd") || keyloweredcase.Contains("password")) ? "********" : value);



                    //if there is matching pair of (' OR "), trim it and append with "
                    if (!passwordKeyword && value.StartsWith("'") && value.EndsWith("'"))
                    {
                        if (keyloweredcase != "tabletype" && keyloweredcase != "schemalist")
                        {
                            value = "\"" + value.Substring(1, value.Length - 2) + "\"";
                        }
                        pdFncData2(95u, 16u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0,
                            (keyloweredcase.Contains("pwd") || keyloweredcase.Contains("password")) ? "********" : value);
                    }
                    //if there is '=' present in the value as string because of regular expression and its the only string then throw error.
                    else if (match.Index != 0 && index == szValue.Length)
                    {
                        if (szValue.Substring(0, match.Index).Trim() == "=")
                        {
                            pdFncData(95u, 31u);
                            throw ODC.InvalidArgument();
                        }
                    }
                    else
                    {
                        // For unquoted or double-quoted values, surrounding whitespace is removed
                        // before the checks. A value that opens a quote without closing it is
                        // rejected.
                        value = value.Trim();
                        if ((!passwordKeyword && (value.StartsWith("\"") && !value.EndsWith("\""))) || (value.StartsWith("'") && !value.EndsWith("'")))
                        {
                            pdFncData(95u, 32u);
                            throw ODC.InvalidArgument();
                        }
                        // If the character right after the match is a quote that the value did not
                        // open, the match stopped inside a quoted section, and the string is
                        // rejected. For example, when Database=abc is followed directly by a
                        // double quote, the next character is a quote and the call throws.
                        int strIndx = match.Index + match.Length;
                        if (!passwordKeyword && szValue.Length > strIndx)
                        {
                            if ((!value.StartsWith("\"") && szValue[strIndx] == '\"') || (!value.StartsWith("'") && szValue[strIndx] == '\''))
                            {
                                pdFncData(95u, 33u);
                                throw ODC.InvalidArgument();
                            }
                        }
                    }
                    // Lowercased copy of the normalized value, used by the boolean and enum
                    // branches for case-insensitive checks. It keeps any surrounding double
                    // quotes, so branches that do not call TrimQuotes on it see "\"true\"" rather
                    // than "true".
                    var valuelowerCasekWs = value.ToLower(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
                    // If we have a database key then let's go and check the validity of what is set.
                    if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Database)
                    {
                        // The typed spelling is kept for ServerType and ProcessFromXmlConfig. The
                        // uppercased form is what gets appended and compared.
                        szFmtDB_ori = value;
                        value = value.ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);

                        // If a DB was already inputted, then this is a new DB that we may be switching to.
                        if (bDbAdded == true && value != szFmtDB &&
                            szFmtDB != null && szFmtDB.Length > 0 &&
                            value != null && value.Length > 0 ||
                            (value.Trim() == "''" || value.Trim() == "\"\"" || value.IndexOfAny(NonPrintableNonSpaceChars) == 0))
                        {
                            pdFncData(95u, 34u);
                            throw ODC.InvalidArgument();
                        }

                        // If the database doesn't match TCHAR DB[DB2MAX_DB_NAME_LEN+1], then we error
                        if (value.StartsWith("\"") && value.EndsWith("\""))
                        {
                            if (value.Substring(1, value.Length - 2).Trim().Length == 0)
                            {
                                pdFncData(95u, 35u);
                                throw ODC.InvalidArgument();
                            }
                        }
                        else if (value.IndexOfAny(QuoteChars) != -1)
                        {
                            pdFncData(95u, 36u);
                            throw ODC.InvalidArgument();
                        }

                        // The database goes out as database= once a host is known, or when the
                        // driver type is not the runtime client. Only with the runtime client and
                        // no earlier Server key is it sent as a dsn= entry.
                        if (bInitHostName == true)
                        {
                            szConn.Append("database=" + value + ";");
                        }
                        else if (DB2_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT == _eProviderType)
                        {
                            szConn.Append("dsn=" + value + ";");
                        }
                        else
                        {
                            szConn.Append("database=" + value + ";");
                        }

                        // Stored uppercase. It is compared against later Database keys, checked
                        // for a non-empty value after the loop, and passed to
                        // ProcessFromXmlConfig.
                        szFmtDB = value;

                        if (connection.cscValidateEIInfo != null && connection.cscValidateEIInfo.bValidateEIForTestconn)
                        {
                            connection.cscValidateEIInfo.dbName = value;
                        }

                        // Records the name for pre-connect handling. When cscConnInfo already
                        // names a target database, the fragment just appended is rewritten to
                        // point at that target, and a dsn= form is turned into database= as well.
                        // StringBuilder.Replace changes every occurrence.
                        if (connection._dbcWrapper != null && connection._dbcWrapper.cscConn != null)
                        {
                            connection._dbcWrapper.cscConn.cscPreConnData.dsnName = value;
                            connection._dbcWrapper.cscConn.cscPreConnData.dbName = value;
                            if (!string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetDb))
                            {
                                szConn.Replace("database=" + value, "database=" + connection._dbcWrapper.cscConn.cscConnInfo.targetDb);
                                szConn.Replace("dsn=" + value, "database=" + connection._dbcWrapper.cscConn.cscConnInfo.targetDb);
                            }
                        }

                        // Set last, after all the checks have passed, so a rejected Database key
                        // never counts as added.
                        bDbAdded = true;
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.UserID || keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.uid || keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.User_ID)
                    {

                        // Only the first user ID key is kept; later ones are ignored but still set
                        // the bitmask. _bconStrHasUID controls whether uid= is appended after the
                        // loop, and a trusted context requires it to be set.
                        if (localSettings.userid == null)
                        {
                            localSettings._bconStrHasUID = true;
                            localSettings.userid = value;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.UID);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Password || keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.pwd)
                    {
                        // The first non-empty password wins. While the pool is being populated the
                        // string's password is ignored and the copy made at the start is kept. No
                        // pwd fragment is appended here; it is added after the loop, possibly
                        // encrypted.
                        if (localSettings._szPwd == null || localSettings._szPwd.Length == 0)
                        {
                            //Because when we do Repooling process all "pwd=..;" are eliminated
                            //and "Password=..;"'s value is used as the normal "Password=..;" used in connection string.
                            if (!connection._bPopulatingPool)
                            {
                                localSettings._szPwd = value;
                            }
                        }
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.Password);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Server)
                    {
                        // An empty Server value is skipped entirely: no fragment, no host flag and
                        // no bitmask bit.
                        if (value.Length != 0)
                        {
                            // Any Database key already written as a dsn= entry is switched to
                            // database=, because a host is now given.
                            if (bDbAdded == true)
                            {
                                szConn.Replace("dsn=", "database=");
                            }

                            // Let's take off the Port part of the string.
                            int portIndex = value.IndexOf(':');
                            if (portIndex != -1)
                            {
                                int lastPortIndex = value.LastIndexOf(':');
                                // With more than one colon, the split happens at the last colon.
                                // "fe80::1:50001" therefore gives hostname "fe80::1" and port
                                // "50001". When CSC is initialized and a target host is set, that
                                // host and port replace the parsed ones.
                                if (portIndex != lastPortIndex)//check if there are multiple ':' in the hostname or server parameter value
                                {
                                    string hostname = value.Substring(0, lastPortIndex);
                                    string port = value.Substring(lastPortIndex + 1, value.Length - lastPortIndex - 1);
                                    if (IsCscInitialized == true && connection._dbcWrapper != null && connection._dbcWrapper.cscConn != null && !string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                                    {
                                        hostname = connection._dbcWrapper.cscConn.cscConnInfo.targetHost;
                                        port = connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString();
                                    }
                                    value = hostname + ";port=" + port;
                                    szInithostname = hostname.Replace(" ", "");
                                    szInitport = port;
                                }
                                else
                                {
                                    // With exactly one colon, "myhost:50010" gives szInithostname
                                    // "myhost", szInitport "50010" and value "myhost;port=50010".
                                    // A configured target host and port replace only value;
                                    // szInithostname and szInitport keep the parsed parts.
                                    string[] splitStr = value.Split(new char[] { ':' });//#SQL817590
                                    szInithostname = splitStr[0];//hostname part
                                    szInitport = splitStr[1];//port part
                                    value = splitStr[0] + ";port=" + splitStr[1];
                                    if (IsCscInitialized == true && connection._dbcWrapper != null && connection._dbcWrapper.cscConn != null && !string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
                                    {
                                        value = connection._dbcWrapper.cscConn.cscConnInfo.targetHost + ";port=" + connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString();
                                    }
                                }
                                // Removes every space, so "my host : 50010" ends up as
                                // "myhost;port=50010".
                                value = value.Replace(" ", "");
                            }
                            else//no port is specified with the hostname.
                            {
                                // With no colon the default port 50000 is used. szInithostname
                                // takes value before ";port=50000" is added, so for "myhost"
                                // it holds the bare host name.
                                szInithostname = value;
                                value = value + ";port=50000";//default values assigned
                                szInitport = "50000";
                            }

                            // Host and port are copied for connection validation and for
                            // pre-connect data. These are the parsed or default values held in
                            // szInithostname and szInitport.
                            if (connection.cscValidateEIInfo != null && connection.cscValidateEIInfo.bValidateEIForTestconn)
                            {
                                connection.cscValidateEIInfo.server = szInithostname;
                                connection.cscValidateEIInfo.port = szInitport;
                            }

                            if (connection._dbcWrapper != null && connection._dbcWrapper.cscConn != null)
                            {
                                connection._dbcWrapper.cscConn.cscPreConnData.host = szInithostname;
                                connection._dbcWrapper.cscConn.cscPreConnData.port = szInitport;
                            }

                            // Value already carries the port, so for "myhost" this appends
                            // "protocol=tcpip;hostname=myhost;port=50000;".
                            szConn.Append("protocol=tcpip;hostname=" + value + ";");
                            bInitHostName = true;
                        }
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ServerType || keyloweredcase == "Server Type")
                    // Don't quote servertype key. Breaks C pieces of driver. SQL11493 - comment 12
                    {
                        // The server type is appended and kept in szDB, which becomes
                        // localSettings.servertype. The uppercased database fragment is then set
                        // back to its typed case: Database=mydb;ServerType=X turns database=MYDB;
                        // into database=mydb;. If ServerType comes before Database, szFmtDB is
                        // still null, both patterns are the same, and the name stays uppercase.
                        if (value != null && value.Length > 0)
                        {
                            szConn.Append("servertype=" + value + ";");
                            szDB = value;
                            string oldpattern = "dsn=" + szFmtDB;
                            string newpattern = "dsn=" + szFmtDB_ori;
                            szConn.Replace(oldpattern, newpattern);

                            oldpattern = "database=" + szFmtDB;
                            newpattern = "database=" + szFmtDB_ori;
                            szConn.Replace(oldpattern, newpattern);
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ServerType);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ConnectTimeout ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Connect_Timeout ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout ||
                        keyloweredcase == "timeout")
                    {
                        // The value passes through TrimQuotes and is parsed as a double with the
                        // current culture. Anything unparsable, or outside 0 to 32767, throws.
                        // "15.7" appends ConnectTimeout=15.7 but stores 15 after the int cast.
                        if (value.Length != 0)
                        {
                            try
                            {
                                value = TrimQuotes(value);
                                dTmp = double.Parse(value);
                            }
                            catch (System.Exception)
                            {
                                pdFncData(95u, 37u);
                                throw ODC.InvalidArgument();
                            }
                            if (dTmp < 0 || dTmp > 32767)
                            {
                                pdFncData(95u, 38u);
                                throw ODC.InvalidArgument();
                            }
                            szConn.Append("ConnectTimeout=" + dTmp.ToString() + ";");
                            localSettings._iConnectionTimeout = (int)dTmp;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Timeout);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.QueryTimeout ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Query_Timeout)
                    {
                        // Must parse as a non-negative int after TrimQuotes. It is stored only in
                        // the settings and never added to the outgoing string.
                        if (value.Length != 0)
                        {
                            try
                            {
                                value = TrimQuotes(value);
                                iTmp = int.Parse(value);
                            }
                            catch (System.Exception)
                            {
                                pdFncData(95u, 39u);
                                throw ODC.InvalidArgument();
                            }
                            if (iTmp < 0)
                            {
                                pdFncData(95u, 41u);
                                throw ODC.InvalidArgument();
                            }
                            localSettings._iQueryTimeout = iTmp;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.QueryTimeout);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionLifetime ||
                        "connect lifetime" == keyloweredcase)
                    {
                        // Parsed without TrimQuotes, so a quoted value fails to parse and throws.
                        // -1 is changed to -2 as the comment below explains, and any other
                        // negative value throws.
                        if (value.Length != 0)
                        {
                            try
                            {
                                iTmp = int.Parse(value);
                            }
                            catch (System.Exception)
                            {
                                pdFncData(95u, 42u);
                                throw ODC.InvalidArgument();
                            }
                            if (iTmp < 0)
                            {
                                if (iTmp == -1)
                                {
                                    // MDAC 84231
                                    // -2 indicates that the connection lifetime is not defined in the string
                                    // therefore the runtime client impl should use its default if -1 was set.
                                    iTmp = -2;
                                }
                                else
                                {
                                    throw ODC.InvalidArgument();
                                }
                            }
                            localSettingsInternal._iLifetime = iTmp;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Pooling)
                    {
                        // Pooling is switched off only by false or no; any other value, including
                        // an empty one, switches it on. The key is passed on with its original
                        // spelling only while _bPoolingMax is false.
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            localSettingsInternal._iPooling = 0;
                        }
                        else
                        {
                            localSettingsInternal._iPooling = 1;
                        }

                        if (_bPoolingMax == false)
                        {
                            szConn.Append(key + "=" + value + ";");
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Pooling);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize)
                    {
                        // An empty value also fails int.Parse and throws. The Min Pool Size/Max
                        // Pool Size ordering is checked only after the loop, because the two keys
                        // can come in either order.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 43u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp < 0)
                        {
                            pdFncData(95u, 44u);
                            throw ODC.InvalidArgument();
                        }

                        if (_bPoolingMax == false)
                        {
                            szConn.Append(key + "=" + value + ";");
                        }
                        localSettingsInternal._iMinPoolSize = iTmp;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize)
                    {
                        // Same parsing rules as the minimum. After the loop, a positive minimum
                        // larger than a positive maximum is rejected.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 45u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp < 0)
                        {
                            pdFncData(95u, 46u);
                            throw ODC.InvalidArgument();
                        }

                        if (_bPoolingMax == false)
                        {
                            szConn.Append(key + "=" + value + ";");
                        }
                        localSettingsInternal._iMaxPoolSize = iTmp;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ConnectionReset)
                    {
                        // Only true or yes set the flag. Any other value leaves the default from
                        // DB2ConnSettingsInternal.
                        if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            localSettingsInternal._bReset = true;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnReset);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Enlist)
                    {
                        // Only false or no turn enlistment off; any other value keeps the default.
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            localSettingsInternal._bSkipEnlist = true;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Enlist);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Persist_Security_Info)
                    {
                        // TrimQuotes runs first, so a quoted "true" counts. Only true or yes set
                        // _bPersist; other values leave the default.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            localSettings._bPersist = true;
                            // Don't add "=true" to szConn because PersistSecurityInfo is cli1 config keyword, not embedded sql one.
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo);
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ConnStrPwdEncrypt)
                    {
                        // Only false or no turn off password encryption. The flag decides whether
                        // the passwords are passed through EncryptString after the loop.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            localSettings._bConnStrPwdEncrypt = false;
                        }
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.EnsureDefaultDFRM)
                    {
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            localSettings._bEnsureDefaultDFRM = true;
                        }
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Isolation_Level)
                    {
                        // Matches the lowercased value exactly, without TrimQuotes, so a quoted
                        // isolation level does not match and throws. "transaction" sets a flag
                        // instead of a fixed level.
                        switch (valuelowerCasekWs)
                        {
                            case "readcommitted":
                                localSettingsInternal._iIsoLevel = IsolationLevel.ReadCommitted;
                                break;

                            case "readuncommitted":
                                localSettingsInternal._iIsoLevel = IsolationLevel.ReadUncommitted;
                                break;

                            case "repeatableread":
                                localSettingsInternal._iIsoLevel = IsolationLevel.RepeatableRead;
                                break;

                            case "serializable":
                                localSettingsInternal._iIsoLevel = IsolationLevel.Serializable;
                                break;

                            case "chaos":
                                localSettingsInternal._iIsoLevel = IsolationLevel.Chaos;
                                break;

                            case "transaction":
                                localSettingsInternal._bIsoLevelFromTransaction = true;
                                break;

                            default:
                                pdFncData2(95u, 71u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0, value);
                                throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel);
                    }
                    else if (keyloweredcase == "window handle"
                        || keyloweredcase == "prompt")
                    {
                        // Win window handle and prompt are ignored in case they are set by ADO.NET provider signature.
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema ||
                        keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Current_Schema)
                    {
                        // The lowercased key is appended with the value as given. The value is
                        // also kept in the settings.
                        szConn.Append(keyloweredcase + "=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema);
                        localSettings._szCurrentSchema = value;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.StaticLatch == keyloweredcase)
                    {
                        // Must be a non-negative int. It is stored in the settings and not
                        // appended to the outgoing string.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 47u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp < 0)
                        {
                            pdFncData(95u, 48u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._iStaticLatch = iTmp;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CLISchema == keyloweredcase)
                    {
                        localSettings._kwCLISchema = value;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SysSchema == keyloweredcase)
                    {
                        localSettings._kwSysSchema = value;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DBName == keyloweredcase)
                    {
                        localSettings._kwDBName = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.DBName);
                        szConn.Append("DBName=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TableType == keyloweredcase)
                    {
                        // Wrapped in double quotes unless it already starts with one. Single
                        // quotes were kept for this key earlier, so 'T1','T2' becomes "'T1','T2'".
                        if (!value.Trim().StartsWith("\""))
                        {
                            value = "\"" + value + "\"";
                        }
                        localSettings._kwTableType = value;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SchemaList == keyloweredcase)
                    {
                        // Same wrapping as TableType: a value that does not start with a double
                        // quote gets one on each side.
                        if (!value.Trim().StartsWith("\""))
                        {
                            value = "\"" + value + "\"";
                        }
                        localSettings._kwSchemaList = value;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SchemaList);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConvertToLong == keyloweredcase)
                    {
                        // Only 0 or 1 are accepted. The value is stored and not passed on in the
                        // string.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 49u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp != 0 && iTmp != 1)
                        {
                            pdFncData(95u, 51u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._kwConvertToLong = iTmp;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapDate == keyloweredcase)
                    {
                        // The date, time and timestamp mappings each accept only 0, 1 or 2. The
                        // value is stored and also appended under the lowercased key.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 52u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp != 0 && iTmp != 1 && iTmp != 2)
                        {
                            pdFncData(95u, 53u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._kwMapDate = iTmp;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTime == keyloweredcase)
                    {
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 54u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp != 0 && iTmp != 1 && iTmp != 2)
                        {
                            pdFncData(95u, 55u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._kwMapTime = iTmp;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.MapTimestamp == keyloweredcase)
                    {
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 56u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp != 0 && iTmp != 1 && iTmp != 2)
                        {
                            pdFncData(95u, 57u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._kwMapTimeStamp = iTmp;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Graphic == keyloweredcase)
                    {
                        // Accepts 0 to 3 and both stores and appends the value.
                        try
                        {
                            iTmp = int.Parse(value);
                        }
                        catch (System.Exception)
                        {
                            pdFncData(95u, 58u);
                            throw ODC.InvalidArgument();
                        }
                        if (iTmp != 0 && iTmp != 1 && iTmp != 2 && iTmp != 3)
                        {
                            pdFncData(95u, 59u);
                            throw ODC.InvalidArgument();
                        }
                        localSettings._kwGraphic = iTmp;
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Instance == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Interrupt == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Interrupt);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Security == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Security);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb == keyloweredcase)
                    {
                        // The SSL keys are renamed on output, for example to
                        // SSL_Client_KeystoreDB, and the value is passed unchanged.
                        szConn.Append("SSL_Client_KeystoreDB=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystoredb);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystash == keyloweredcase)
                    {
                        szConn.Append("SSL_Client_Keystash=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SSLClientKeystash);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientLabel == keyloweredcase)
                    {
                        szConn.Append("SSLClientLabel=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientLabel);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoreDBPassword == keyloweredcase)
                    {
                        szConn.Append("SSLClientKeystoredbPassword=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SSLClientKeystoreDBPassword);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution == keyloweredcase)
                    {
                        // The named modes become the numbers 1, 2 and 3 in the outgoing string, so
                        // currentlycommitted gives "= 1; ". Any other name throws.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if (valuelowerCasekWs == "currentlycommitted")
                        {
                            szConn.Append(keyloweredcase + "= 1; ");
                        }
                        else if (valuelowerCasekWs == "waitforoutcome")
                        {
                            szConn.Append(keyloweredcase + "= 2; ");
                        }
                        else if (valuelowerCasekWs == "skiplockeddata")
                        {
                            szConn.Append(keyloweredcase + "= 3; ");
                        }
                        else
                        {
                            pdFncData(95u, 77u);
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.Authentication == keyloweredcase)
                    {
                        // If ClientEncAlg has not appeared yet, Authentication is appended as
                        // given and remembered. If ClientEncAlg came first, its branch has already
                        // appended Authentication=SERVER_ENCRYPT. A value other than
                        // SERVER_ENCRYPT then throws, and a matching value is not appended again.
                        if (szInitClientencalg == null)
                        {
                            szConn.Append(keyloweredcase + "=" + value + ";");
                            szInitAuthentication = value;
                        }
                        else if (szInitClientencalg.ToUpperInvariant().Equals("AES")
                            && !(value.ToUpperInvariant().Equals("SERVER_ENCRYPT")))//AuthType is Non Server Encrypted
                        {
                            pdFncData4(95u, 62u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0, value,
                                PD_TYPE_STRING, 0, "ClientEncAlg", PD_TYPE_STRING, 0, szInitClientencalg);
                            throw ADP.InvalidConnectionOption("Authentication");
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Authentication);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DelimIdent == keyloweredcase)
                    {
                        // Compared case-sensitively on the value itself, so "True" or "YES"
                        // throws. The fragment is appended after the loop, only because the flag
                        // records that the key was present.
                        bDelimIdentConfigured = true;
                        if (value == "true" || value == "yes" || value == "1" || value == "y")
                        {
                            localSettings._bDelimIdent = true;
                        }
                        else if (value == "false" || value == "no" || value == "0" || value == "n")
                        {
                            localSettings._bDelimIdent = false;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.HostVarParameters == keyloweredcase)
                    {
                        // The value is replaced by its lowercased, quote-trimmed form. True or
                        // yes, and false or no, turn into EnableNamedParameterSupport=true or
                        // =false; anything else throws.
                        value = TrimQuotes(valuelowerCasekWs);

                        if ("true" == value || "yes" == value)
                        {
                            localSettings._bHostVarParameters = true;
                            szConn.Append("EnableNamedParameterSupport=true;");
                        }
                        else if  ("false" == value || "no" == value)
                        {
                            localSettings._bHostVarParameters = false;
                            szConn.Append("EnableNamedParameterSupport=false;");
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                    }
                    else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
                    {
                        // If ClientEncAlg comes first, it appends itself plus
                        // Authentication=SERVER_ENCRYPT and records AES whatever value was given.
                        // If Authentication came first, it must already be SERVER_ENCRYPT, or the
                        // call throws.
                        if (szInitAuthentication == null)
                        {
                            szConn.Append(keyloweredcase + "=" + value + ";" + "Authentication=SERVER_ENCRYPT" + ";");
                            szInitAuthentication = "SERVER_ENCRYPT";//Server Encrypted AuthType
                            szInitClientencalg = "AES";
                        }
                        else
                        {
                            if (!(szInitAuthentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")))
                            {
                                pdFncData4(95u, 64u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0, value,
                                    PD_TYPE_STRING, 0, "Authentication", PD_TYPE_STRING, 0, szInitAuthentication);
                                throw ADP.InvalidConnectionOption("ClientEncAlg");
                            }
                            else
                            {
                                szConn.Append(keyloweredcase + "=" + value + ";");//Append as it is
                            }
                        }

                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.tcsuid == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_User_ID == keyloweredcase)
                    {
                        // The first trusted context user ID is taken only while the field still
                        // holds the empty string; later keys just set the bitmask. _bTrusted
                        // changes how uid and pwd are built after the loop.
                        if (localSettings._szTrustedUid == "")
                        {
                            localSettings._bTrusted = true;
                            localSettings._szTrustedUid = value;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.tcspwd == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password == keyloweredcase)
                    {
                        // The first trusted password is stored only outside pool population.
                        // During population the value copied at the start is kept.
                        if (localSettings._szTrustedPwd == "" && !connection._bPopulatingPool)
                        {
                            localSettings._szTrustedPwd = value;
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextUserRegistryName == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.tcurn == keyloweredcase
                        || DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_User_Registry_Name == keyloweredcase)
                    {
                        // First one wins under the same empty-string check as the trusted user ID.
                        // The value is only stored and not appended.
                        if (localSettings._szTrustedUrn == "")
                        {
                            localSettings._szTrustedUrn = value;
                        }
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.executionMode == keyloweredcase)
                    {
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ExecutionMode);
                        szConn.Append("executionMode=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.allowDynamicSQL == keyloweredcase)
                    {
                        szConn.Append("allowDynamicSQL=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.AllowDynamicSQL);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.capturedOnly == keyloweredcase)
                    {
                        szConn.Append("capturedOnly=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CapturedOnly);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.enableDynamicSQLReplacement == keyloweredcase)
                    {
                        szConn.Append("enableDynamicSQLReplacement=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.EnableDynamicSQLReplacement);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.maxNonParmSQL == keyloweredcase)
                    {
                        szConn.Append("maxNonParmSQL=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.MaxNonParmSQL);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.sqlLiteralSubstitution == keyloweredcase)
                    {
                        szConn.Append("sqlLiteralSubstitution=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SqlLiteralSubstitution);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.traceLevel == keyloweredcase)
                    {
                        szConn.Append("traceLevel=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceLevel);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.propertiesGroupId == keyloweredcase)
                    {
                        szConn.Append("propertiesGroupId=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PropertiesGroupId);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.pureQueryXmlRepository == keyloweredcase)
                    {
                        szConn.Append("pureQueryXmlRepository=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXmlRepository);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.repositoryRequired == keyloweredcase)
                    {
                        szConn.Append("repositoryRequired=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RepositoryRequired);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.captureMode == keyloweredcase)
                    {
                        // The value is appended as given; only an uppercased value equal to ON
                        // also sets the capture flag.
                        szConn.Append("captureMode=" + value + ";");
                        // If captureMode is set to ON, we need to pass captureMode to the client so that in Server Profiling mode, we don't throw an error if the package does not exist (i.e. we are capturing it)
                        if (value.ToString().ToUpperInvariant() == "ON")
                        {
                            localSettingsInternal._bpqCaptureOn = true;
                        }
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CaptureMode);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.pureQueryXML == keyloweredcase)
                    {
                        szConn.Append("pureQueryXml=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.PureQueryXml);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.traceFile == keyloweredcase)
                    {
                        szConn.Append("traceFile=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TraceFile);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CodePage == keyloweredcase)
                    {
                        // CodePage, WalletID and WalletPwd are passed through unchanged under the
                        // lowercased key, with no checks.
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.WalletID == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.WalletPwd == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.StatementConcentrator == keyloweredcase)
                    {
                        // Only literals or off are accepted, compared in lowercase without
                        // TrimQuotes. The lowercased value is stored and nothing is appended.
                        if (valuelowerCasekWs != "literals" && valuelowerCasekWs != "off")
                        {
                            throw ODC.InvalidArgument();
                        }
                        localSettingsInternal._szStatementConcentrator = valuelowerCasekWs;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.StatementConcentrator);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DisableCursorHold == keyloweredcase)
                    {
                        // false or no clear the flag, true or yes set it, and anything else
                        // throws.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            localSettingsInternal._bDisableCursorHold = false;
                        }
                        else if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            localSettingsInternal._bDisableCursorHold = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DisableCursorHold);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.RetrieveXmlInBinaryFormat == keyloweredcase)
                    {
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            localSettings._bRetrieveXmlInBinaryFormat = false;
                        }
                        else if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            localSettings._bRetrieveXmlInBinaryFormat = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.RetrieveXmlInBinaryFormat);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SkipSynonymProcessing == keyloweredcase)
                    {
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);

                        // For this key 0 and 1 are accepted as well as the words.
                        if ("false" == valuelowerCasekWs || "no" == valuelowerCasekWs || "0" == valuelowerCasekWs)
                        {
                            localSettings._bSkipSynonymProcessing = false;
                        }
                        else if ("true" == valuelowerCasekWs || "yes" == valuelowerCasekWs || "1" == valuelowerCasekWs)
                        {
                            localSettings._bSkipSynonymProcessing = true;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.SkipSynonymProcessing);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.DB2Explain == keyloweredcase)
                    {
                        // The four names map to 0 to 3, so snapshotandtable gives 3. Unknown names
                        // throw.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("off" == valuelowerCasekWs)
                        {
                            localSettings._kwDB2Explain = 0;
                        }
                        else if ("snapshot" == valuelowerCasekWs)
                        {
                            localSettings._kwDB2Explain = 1;
                        }
                        else if ("table" == valuelowerCasekWs)
                        {
                            localSettings._kwDB2Explain = 2;
                        }
                        else if ("snapshotandtable" == valuelowerCasekWs)
                        {
                            localSettings._kwDB2Explain = 3;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.DB2Explain);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientAccountingString == keyloweredcase)
                    {
                        // The client information keys are written straight onto the connection.
                        // Those assignments stay even if a later key throws.
                        connection.InternalClientAccountingInformation = value;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientAccountingString);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientApplicationName == keyloweredcase)
                    {
                        connection.InternalClientApplicationInformation = value;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientApplicationName);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientUserID == keyloweredcase)
                    {
                        connection.InternalClientUser = value;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientUserID);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ClientWorkstationName == keyloweredcase)
                    {
                        connection.InternalClientWorkStation = value;
                        cscRuntimeConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ClientWorkstationName);
                    } 
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ProgramId == keyloweredcase)
                    {
                        connection.InternalClientProgramID = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramId);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ProgramName == keyloweredcase)
                    {
                        connection.InternalClientProgramName = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ProgramName);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.SessionTimeZone == keyloweredcase)
                    {
                        // The value is replaced by its lowercased, quote-trimmed form and accepted
                        // only if DB2TimeStampOffset.IsValidOffset approves it.
                        value = TrimQuotes(valuelowerCasekWs);
                        if (DB2TimeStampOffset.IsValidOffset(value))
                        {
                            localSettings._kwSessionTimeZone = value;
                        }
                        else
                        {
                            throw ODC.InvalidArgument();
                        }
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.SessionTimeZone);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.InternalProperty9 == keyloweredcase)
                    {
                        localSettings._szInternalProperty9 = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.InternalProperty9);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CurrentSQLID == keyloweredcase)
                    {
                        localSettings._kwCurrentSQLID = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentSQLID);
                        szConn.Append("CurrentSQLID=" + value.ToString() + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.FitHighPrecisionType == keyloweredcase)
                    {
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        // The mapping from text to setting is delegated to
                        // nmpUtils.FitHighPrecisionType_SetStringKeyValue; nothing is appended.
                        localSettings._kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(valuelowerCasekWs);
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.FitHighPrecisionType);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.TargetPrincipal == keyloweredcase)
                    {
                        localSettings._szTargetPrincipal = value;
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.TargetPrincipal);
                        szConn.Append("TargetPrincipal=" + value + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.ConnectNodeNumber == keyloweredcase)
                    {
                        // The node number is parsed with int.Parse and then appended under the
                        // name ConnectNode.
                        localSettings._iConnectNodeNumber = int.Parse(value.ToString());
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.ConnectNodeNumber);
                        szConn.Append("ConnectNode=" + value.ToString() + ";");
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.CurrentPackageSet == keyloweredcase)
                    {
                        szConn.Append(keyloweredcase + "=" + value + ";");
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.CurrentPackageSet);
                        localSettings._szCurrentPackageSet = value;
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.RetryParameterBindingOnError == keyloweredcase)
                    {
                        // The off words give 0 and the on words give 1. Any other value still
                        // turns the retry flag on and is passed through unchanged, for example
                        // RetryParameterBindingOnError=2;.
                        valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                        if ("false" == valuelowerCasekWs || "off" == valuelowerCasekWs || "0" == valuelowerCasekWs || "no" == valuelowerCasekWs)
                        {
                            connection._bRetryParameterBindingOnError = false;
                            szConn.Append("RetryParameterBindingOnError=0;");
                        }
                        else if ("true" == valuelowerCasekWs || "on" == valuelowerCasekWs || "1" == valuelowerCasekWs || "yes" == valuelowerCasekWs)
                        {
                            connection._bRetryParameterBindingOnError = true;
                            szConn.Append("RetryParameterBindingOnError=1;");
                        }
                        else
                        {
                            connection._bRetryParameterBindingOnError = true;
                            szConn.Append("RetryParameterBindingOnError=" + value.ToString() + ";");
                        }
                        cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.RetryParameterBindingOnError);
                    }
                    else if (DB2ConnectionString.LowerCaseKEYWORDS.NewPWD == keyloweredcase)
                    {
                        // NewPWD is appended only outside pool population, matching how the other
                        // password keys are treated.
                        value = TrimQuotes(value);
                        //Because when we do Repooling process all "pwd=..;" are eliminated and "Password=..;"'s value is used as the normal "Password=..;" used in connection string.
                        if (!connection._bPopulatingPool)
                        {
                            szConn.Append("NewPWD=" + value + ";");
                        }
                    }
                    else
                    {
                        if (DB2ConnectionString.LowerCaseKEYWORDS.EnableEFCaseSensitivity == keyloweredcase)
                        {
                            // Only the exact words true and false are accepted here; yes, no and
                            // digits throw.
                            valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                            if ("true" == valuelowerCasekWs)
                            {
                                localSettings._bEnableEFCaseSensitivity = true;
                                szConn.Append("EnableEFCaseSensitivity=true;");
                            }
                            else if ("false" == valuelowerCasekWs)
                            {
                                localSettings._bEnableEFCaseSensitivity = false;
                                szConn.Append("EnableEFCaseSensitivity=false;");
                            }
                            else
                            {
                                throw ODC.InvalidArgument();
                            }
                        }
                        else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.CurrentFunctionPath)
                        {
                            szConn.Append(keyloweredcase + "=" + value + ";");
                            cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.CurrentFunctionPath);
                            localSettings._szCurrentFunctionPath = value;
                        }
                        else
                        {
                            // Keys not matched above reach this point and are traced with the same
                            // password masking.
                            pdFncData2(95u, 17u, PD_TYPE_STRING, 0, keyloweredcase, PD_TYPE_STRING, 0,
                                ((keyloweredcase.Contains("pwd") || keyloweredcase.Contains("password")) ? "********" : value));
                            // When CSC is initialized and push-down keywords were appended, this
                            // test comes before the checks for the remaining known keys. The four
                            // transport keys are passed on, and every other key, including
                            // ClientCorrelationToken, SSLServerCertificate and LibraryList, is
                            // added to pushDownErrorsStr instead of being handled.
                            if (IsCscInitialized & pushDownStrAppended && connection._dbcWrapper.cscConn != null)
                            {
                                //copy the push-down connection string to the remaining connection string and prepare for ConnectWithParams call
                                //Need to negotiate the following keywords with client
                                if (keyloweredcase == "maxtransports")
                                    szConn.Append(keyloweredcase + "=" + value + ";");
                                else if (keyloweredcase == "maxtransportidletime")
                                    szConn.Append(keyloweredcase + "=" + value + ";");
                                else if (keyloweredcase == "maxtransportwaittime")
                                    szConn.Append(keyloweredcase + "=" + value + ";");
                                else if (keyloweredcase == "maxtransportrefreshinterval")
                                    szConn.Append(keyloweredcase + "=" + value + ";");
                                else
                                    //Gather all connection errors and throw them at once.
                                    connection._dbcWrapper.cscConn.cscConnInfo.pushDownErrorsStr += key + ";";
                            }
                            else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.ClientCorrelationToken)
                            {
                                connection.InternalClientCorrelationToken = value;
                                cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.ClientCorrelationToken);
                            }
                            else if (DB2ConnectionString.LowerCaseKEYWORDS.SSLServerCertificate == keyloweredcase)
                            {
                                szConn.Append(keyloweredcase + "=" + value + ";");
                                cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.SSLServerCertificate);
                            }
                            else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Db2dumpSQLCodes)
                            {
                                // A value of off suppresses the key completely. Any other value is
                                // appended and marked in the bitmask.
                                valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                                if ("off" != valuelowerCasekWs)
                                {
                                    szConn.Append("Db2dumpSQLCodes=" + value + ";");
                                    cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.Db2dumpSQLCodes);
                                }
                            }
                            else if (keyloweredcase == DB2ConnectionString.LowerCaseKEYWORDS.Db2DumpSQLCodesInterval)
                            {
                                // An empty value after TrimQuotes is dropped without error.
                                valuelowerCasekWs = TrimQuotes(valuelowerCasekWs);
                                if (valuelowerCasekWs?.Length > 0)
                                {
                                    szConn.Append("Db2DumpSQLCodesInterval=" + value + ";");
                                    cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.Db2DumpSQLCodesInterval);
                                }
                            }
                            else if (DB2ConnectionString.LowerCaseKEYWORDS.LibraryList == keyloweredcase)
                            {
                                // A list containing spaces has its double quotes removed and is
                                // put in parentheses, so "A B" becomes (A B). A list without
                                // spaces is passed on unchanged.
                                if (value.Contains(" "))
                                {
                                    value = value.Replace("\"", "");
                                    if (!value.StartsWith("("))
                                    {
                                        value = "(" + value + ")";
                                    }
                                }
                                localSettings._kwLibraryList = value;
                                szConn.Append(keyloweredcase + "=" + value + ";");
                                cscRuntimeConfig.SetConnStrBitmask3(ConnSettingsFromXmlConfig.Bitmask3.LibraryList);
                            }
                            else if (DB2ConnectionString.LowerCaseKEYWORDS.FetchBufferSize == keyloweredcase)
                            {
                                // Stored as given and passed on under the name Fet_Buf_Size.
                                localSettings._szFetchBufferSize = value;
                                cscRuntimeConfig.SetConnStrBitmask2(ConnSettingsFromXmlConfig.Bitmask2.FetchBufferSize);
                                szConn.Append("Fet_Buf_Size=" + value + ";");
                            }
                            else
                            {
                                // Any key no branch recognises makes the whole string invalid.
                                throw ODC.InvalidArgument();
                            }
                        }
                    }
                    // Advances past the processed pair. This offset feeds both the first-match
                    // test and the trailing-text check after the loop.
                    index = match.Index + match.Length;
                }
                else
                {
                    // A failed match means the text cannot be split into key=value pairs, so the
                    // call throws.
                    pdFncData(95u, 28u);
                    throw ODC.InvalidArgument();
                }
            }

            // Adds the configured target host and port when no Server key produced a hostname=
            // fragment for that host. This covers strings with no Server key and strings whose
            // Server names a different host.
            if (IsCscInitialized && connection._dbcWrapper != null && connection._dbcWrapper.cscConn != null
                && !string.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetHost)
                && !szConn.ToString().Contains("hostname=" + connection._dbcWrapper.cscConn.cscConnInfo.targetHost))
            {
                szConn.Append("protocol=tcpip;hostname=" + connection._dbcWrapper.cscConn.cscConnInfo.targetHost
                    + ";port=" + connection._dbcWrapper.cscConn.cscConnInfo.targetPort.ToString() + ";");
            }

            // Without a database the string is accepted only when bAttach is true, and ATTACH=TRUE
            // is appended. ProcessFromXmlConfig runs only when a database name exists.
            if (bDbAdded == false || szFmtDB == null || szFmtDB.Length == 0)
            {
                if (bAttach == false)
                {
                    pdFncData(95u, 18u);
                    throw ODC.InvalidArgument();
                }
                szConn.Append("ATTACH=TRUE;");
            }
            else
            {
                // Config-file settings are merged into the builder and the local settings after
                // all keys have been parsed. The connection-string bitmask tells it which keys the
                // string already set.
                cscRuntimeConfig.ProcessFromXmlConfig(connection, szFmtDB, szInithostname, szInitport, szInitClientencalg,
                    szInitAuthentication, szFmtDB, szFmtDB_ori, ref localSettings, ref localSettingsInternal, ref szConn);
            }

            // Passwords are encrypted only when no initialization exception is recorded,
            // encryption was not turned off, and the pool is not being populated. During
            // population the copied passwords are used as they are.
            if (_mInitException == null && localSettings._bConnStrPwdEncrypt && !connection._bPopulatingPool)
            {
                localSettings._szPwd = EncryptString(localSettings._szPwd);
                localSettings._szTrustedPwd = EncryptString(localSettings._szTrustedPwd);
            }

            // At the end we parse through what is left over and make sure it is stuff we can throw away.
            if (index < szValue.Length)
            {
                for (int indx = index; indx < szValue.Length; indx++)
                {
                    char val = szValue[indx];

                    if (val.ToString().IndexOfAny(ValidConnStrTrailChars) == -1)
                    {
                        pdFncData(95u, 61u);
                        throw ODC.InvalidArgument();
                    }
                }
            }

            // A database name containing InvalidConnStrChars is only traced here; it does not
            // cause an exception.
            if (szFmtDB != null && szFmtDB.IndexOfAny(InvalidConnStrChars) != -1)
            {
                pdFncData1(95u, 19u, PD_TYPE_STRING, 0, szFmtDB);
            }

            // In trusted mode the trusted user ID must be non-empty and a plain user ID key must
            // also exist. Even so, the uid fragment carries the trusted system user ID, not the
            // plain one, and pwd carries the trusted password when it is set.
            if (localSettings._bTrusted == true)
            {
                if (localSettings._szTrustedUid == "")
                {
                    pdFncData(95u, 901u);
                    throw ODC.InvalidArgument();
                }
                if (localSettings._bconStrHasUID == true)
                {
                    szConn.Append("uid=" + localSettings._szTrustedUid + ";");
                }
                else
                {
                    pdFncData(95u, 902u);
                    throw ODC.InvalidArgument();
                }
                if ((localSettings._szTrustedPwd != ""))
                {
                    szConn.Append("pwd=" + localSettings._szTrustedPwd + ";");
                }
            }
            else
            {
                // Outside trusted mode the plain uid and pwd are appended. A trusted password
                // given without a trusted user ID throws.
                if (localSettings._bconStrHasUID == true)
                {
                    szConn.Append("uid=" + localSettings.userid + ";");
                }
                if (localSettings._szPwd != null && localSettings._szPwd.Length > 0)
                {
                    szConn.Append("pwd=" + localSettings._szPwd + ";");
                }
                if ((localSettings._szTrustedPwd != ""))
                {
                    pdFncData(95u, 903u);
                    throw ODC.InvalidArgument();
                }
            }

            // Applies only when both sizes are positive. Min Pool Size=10;Max Pool Size=5 throws,
            // while a zero on either side skips the check.
            if (localSettingsInternal._iMinPoolSize > 0 && localSettingsInternal._iMaxPoolSize > 0 && localSettingsInternal._iMinPoolSize > localSettingsInternal._iMaxPoolSize)
            {
                pdFncData(95u, 904u);
                throw ODC.InvalidArgument();
            }

            // DelimIdent goes last and opens with its own "; " separator, giving for example ";
            // DELIMIDENT=1; ".
            if (bDelimIdentConfigured == true)
            {
                if (localSettings._bDelimIdent == true)
                {
                    szConn.Append("; DELIMIDENT=1; ");
                }
                else
                {
                    szConn.Append("; DELIMIDENT=0; ");
                }

            }
            // The server type and the typed database name are stored before the locals are copied
            // to the ref parameters. Up to this point the caller's pSettings and pSettingsInternal
            // have not been touched.
            localSettings.servertype = szDB;
            localSettings.database_ori = szFmtDB_ori;

            szNewConn = szConn.ToString();
            pSettings = localSettings;
            pSettingsInternal = localSettingsInternal;

            // Piece 5 (CSC): Should we automatically set isolation level at connection time?
            if (cscRuntimeConfig.IsDSDriverCfgAttrSet(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel) == true)
            {
                // Records on the connection whether the IsolationLevel bit is set for the DS
                // driver config, as reported by cscRuntimeConfig after ProcessFromXmlConfig.
                connection._bIsoLevelInDSDriver = true;
            }
            else
            {
                connection._bIsoLevelInDSDriver = false;
            }

            // Releases the config helper only on this success path, after its last use by
            // IsDSDriverCfgAttrSet.
            cscRuntimeConfig.Dispose();

            // remove the password from the trace before outputting to log
            pdFncData1(95u, 20u, PD_TYPE_STRING, 0, DB2Connection.RemoveConnectionStringPassword(szNewConn, true));
            pdFncExit(95u);
            return szNewConn;
        }

    }
}
