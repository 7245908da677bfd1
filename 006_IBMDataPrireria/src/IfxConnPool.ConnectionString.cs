/*
 * Parses a user connection string into the settings objects and a rewritten driver connection
 * string. ReplaceConnectionStringParms walks key/value matches from MatchConnStr and
 * NextMatchConnStr, validates each value, records it in local IfxConnSettings and
 * IfxConnSettingsInternal objects, and appends "key=value;" segments to a StringBuilder. After the
 * loop it applies rules that span several keys: pureQuery package, database or attach mode,
 * trailing text, trusted context, pool sizes and DELIMIDENT. It also merges XML configuration
 * through ProcessFromXmlConfig. When password encryption is on, EncryptString's output stands in
 * for the plain password in the returned string; TrimQuotes removes one pair of outer quotes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;



namespace IBM.Data.Prireria
{
  public sealed partial class IfxConnPool
  {
    // Swap the parameters in the connection string with the global settings.
    internal static string ReplaceConnectionStringParms(IfxConnection connection, String szValue, ref IfxConnSettings pSettings, ref IfxConnSettingsInternal pSettingsInternal, bool bAttach)
    {

      // Collects the rewritten string as "key=value;" segments; later branches call Replace on it
      // (dsn= to database=, upper-cased database back to its original spelling), so the order in
      // which keys appear in the input affects the result.
      StringBuilder tokenHandle = new StringBuilder("");
      string parsed;
      // database holds the normalized (usually upper-cased) name used for comparisons and output,
      // while database_ori keeps the name exactly as written so ServerType and the saved settings
      // can restore it.
      string database = null;
      string database_ori = null;
      // Starts as empty rather than null so the ToUpper calls in the Database branch and near the
      // end work when no ServerType key was given.
      string servertype = String.Empty;
      int parsedInt;
      double parsedDouble;
      string pwd = null;
      bool hasdatabase = false;
      bool hasserver = false;
      string server = null;
      string port = null;
      bool delimIdentFoundInConnStr = false;


      // Two encrypted copies are kept: encryptedPwd for the trusted-context password,
      // encryptedPwdDTC for the ordinary password; the final substitution picks one by _bTrusted.
      string encryptedPwd = null;
      string encryptedPwdDTC = null;
      string collection = string.Empty;
      string rootPkgName = string.Empty;

      string isStaticModeStr = string.Empty, isPQCaptureModeStr = string.Empty;
      string clientencalg = null;
      string authentication = null;
      bool isPureQueryConnStr = false;
      // Parsing fills these locals and copies them to the ref parameters only at the end, so if
      // any check throws, the caller's pSettings and pSettingsInternal are never assigned.
      IfxConnSettings connSettings = new IfxConnSettings();
      IfxConnSettingsInternal connSettingsInternal = new IfxConnSettingsInternal();
      ConnSettingsFromXmlConfig connSettingsFromXmlConfig = new ConnSettingsFromXmlConfig();
      IfxTrace.FncEntry(95);
      IfxTrace.FncDataPW(95, 10, szValue);

      // szValue.Length acts as a sentinel meaning no pair has been processed yet; after each pair
      // lastStart moves to the end of that match, and the trailing-text check after the loop
      // starts from it.
      int lastStart = szValue.Length;
      Match match = MatchConnStr(szValue);

      // Iteration stops when the matcher returns null or Match.Empty; a match that exists but is
      // not Success is rejected in the else branch below.
      for (;
            match != null && (System.Text.RegularExpressions.Match.Empty != match);
            match = NextMatchConnStr(match))
      {
        if (match.Success)
        {

          // Token
          string key = match.Groups["key"].Value;
          // Keys are compared in lowercase under the en-US culture, so "Database", "DATABASE" and
          // "database" all reach the same branch; values keep their case unless valueLower is
          // used.
          string keyToLower = key.ToLower(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          // Value
          string value = match.Groups["value"].Value;
          IfxTrace.FncDataPW(95,15, keyToLower, value);
          // A single-quoted value is rewritten with double quotes, e.g. 'my db' becomes "my db";
          // tabletype and schemalist keep their single quotes because their branches add their own
          // double quotes around them.
          if (value.StartsWith("\'") && value.EndsWith("\'"))
          {
            if (keyToLower != "tabletype" && keyToLower != "schemalist")
            {
              value = "\"" + value.Substring(1, value.Length - 2) + "\"";
            }
            IfxTrace.FncDataPW(95, 16, keyToLower, value);
          }
          else if (match.Index != 0 && lastStart == szValue.Length)
          {
            String sTmp = szValue.Substring(0, match.Index);
            if (sTmp.Trim() == "=")
            {
              IfxTrace.FncData(95, 31);
              throw ODC.InvalidArgument();
            }
          }
          else
          {
            // Other values are trimmed, and a value that opens with a quote it never closes is
            // rejected, e.g. "abc without a closing double quote.
            value = value.Trim();
            if ((value.StartsWith("\"") && !value.EndsWith("\"")) || (value.StartsWith("\'") && !value.EndsWith("\'")))
            {
              IfxTrace.FncData(95, 32);
              throw ODC.InvalidArgument();
            }
            // A quote character immediately after the match, of a kind the value did not start
            // with, means quoted text ran past what the matcher captured, so the string is
            // rejected.
            int endofpos = match.Index + match.Length;
            if ((szValue.Length > endofpos) && (!value.StartsWith("\"") && (szValue[endofpos] == '\"') || (!value.StartsWith("\'") && (szValue[endofpos] == '\''))))
            {
              IfxTrace.FncData(95, 33);
              throw ODC.InvalidArgument();
            }
          }

          // Lowercase copy for the yes/no style keywords below; a few branches also strip quotes
          // from it first.
          string valueLower = value.ToLower(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          // Database
          if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Database)
          {
            database_ori = value;
            // The name is upper-cased unless a UNIVERSE or UNIDATA ServerType appeared earlier; if
            // ServerType comes later, its branch restores the original spelling in tokenHandle
            // instead.
            if (servertype.ToUpper() != "UNIVERSE" && servertype.ToUpper() != "UNIDATA")
              value = value.ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
            // Rejects a second Database key with a different non-empty value, an empty quoted name
            // ('' or ""), or a name starting with a character from NonPrintableNonSpaceChars;
            // repeating the same name is allowed.
            if (hasdatabase && value != database && database != "" && (value != "") || value.Trim() == "''" || value.Trim() == "\"\"" || (value.IndexOfAny(NonPrintableNonSpaceChars) == 0))
            {
              IfxTrace.FncData(95, 34);
              throw ODC.InvalidArgument();
            }

            // A quoted name must have non-blank content between the quotes; an unquoted name may
            // not contain any QuoteChars character at all.
            if (value.StartsWith("\"") && value.EndsWith("\""))
            {
              parsed = value.Substring(1, value.Length - 2);
              if (parsed.Trim() == "")
              {
                IfxTrace.FncData(95, 35);
                throw ODC.InvalidArgument();
              }
            }
            else
            {
              if (value.IndexOfAny(QuoteChars) != -1)
              {
                IfxTrace.FncData(95, 36);
                throw ODC.InvalidArgument();
              }
            }
            // With a Server already seen, the name is sent as database=; otherwise the
            // runtime-client provider type sends it as dsn= and other types as database=. A Server
            // key that appears later turns dsn= into database=.
            if (hasserver)
              tokenHandle.Append("database=" + value + ";");
            else
            {
              if (Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT == IfxConnPool._eProviderType)
              {
                tokenHandle.Append("dsn=" + value + ";");
              }
              else
              {
                tokenHandle.Append("database=" + value + ";");
              }
            }
            database = value;
            hasdatabase = true;
          }
          // UID
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.UserID || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.uid || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.User_ID)
          {
            // The first UID wins and later UID keys are ignored apart from the bitmask; the uid
            // segment is not appended here but after the loop, where trusted-context handling may
            // change it.
            if (connSettings.userid == null)
            {
              connSettings._bconStrHasUID = true;
              connSettings.userid = value;
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.UID);
          }
          // PWD
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Password || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.pwd)
          {
            // The first password wins; its encrypted form is computed now for the final
            // substitution, and the pwd segment is appended only after the loop.
            if (pwd == null)
            {
              encryptedPwdDTC = IfxConnPool.EncryptString(value);
              pwd = value;
            }
          }
          // Server
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Server)
          {
            // An empty Server value is ignored entirely and does not set hasserver.
            if (value.Length != 0)
            {
              // Convert DSN keyword to DATABASE if Server is used in connection string.
              if (hasdatabase)
                tokenHandle.Replace("dsn=", "database=");
              // "host:50001" gives server "host", port "50001" and value "host;port=50001". With
              // several colons the split is at the last one, so "a:b:446" gives server "a:b" and
              // port "446". Without a colon the port defaults to 50000.
              int startport = value.IndexOf(':');
              if (startport != -1)
              {
                int endport = value.LastIndexOf(':');
                if (startport != endport)
                {
                  String szTempServer = value.Substring(0, endport);
                  String szTempPort = value.Substring(endport + 1, value.Length - endport - 1);
                  value = szTempServer + ";port=" + szTempPort;
                  server = szTempServer.Replace(" ", "");
                  port = szTempPort;
                }
                else
                {
                  string[] sA = value.Split(new char[] { ':' });
                  server = sA[0];
                  port = sA[1];
                  value = sA[0] + ";port=" + sA[1];
                }
                value = value.Replace(" ", "");
              }
              else
              {
                server = value;
                value = value + ";port=50000";
                port = "50000";
              }
              // Produces e.g. "protocol=tcpip;hostname=host;port=50001;" because value already
              // carries the port segment.
              tokenHandle.Append("protocol=tcpip;hostname=" + value + ";");
              hasserver = true;
            }
          }
          // ServerType
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ServerType || keyToLower == "Server Type")
          {
            // Besides appending servertype, any database= or dsn= segment already written with the
            // normalized name is replaced with the spelling from database_ori. This happens for
            // every non-empty ServerType, e.g. Database=mydb then ServerType=x turns
            // "database=MYDB;" into "database=mydb;".
            if (value != "")
            {
              tokenHandle.Append("servertype=" + value + ";");
              servertype = value;
              string szSearch = "dsn=" + database;
              string szReplace = "dsn=" + database_ori;
              tokenHandle.Replace(szSearch, szReplace);
              szSearch = "database=" + database;
              szReplace = "database=" + database_ori;
              tokenHandle.Replace(szSearch, szReplace);
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ServerType);
          }
          // ConnectTimeout
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectTimeout || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Connect_Timeout ||
              keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout || keyToLower == "timeout")
          {
            // The value is unquoted, parsed as a double and limited to 0 through 32767. The text
            // appended keeps the fraction, while the stored setting is truncated, e.g. 15.7
            // appends ConnectTimeout=15.7 and stores 15. An empty value leaves the default but
            // still sets the bitmask.
            if (value.Length != 0)
            {
              try
              {
                value = TrimQuotes(value);
                parsedDouble = double.Parse(value);
              }
              catch (System.Exception)
              {
                IfxTrace.FncData(95, 37);
                throw ODC.InvalidArgument();
              }

              if (parsedDouble < 0 || parsedDouble > 32767)
              {
                IfxTrace.FncData(95, 38);
                throw ODC.InvalidArgument();
              }

              tokenHandle.Append("ConnectTimeout=" + parsedDouble + ";");
              connSettings._iConnectionTimeout = (int)parsedDouble;
            }
            connSettingsFromXmlConfig.
              SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Timeout);
          }
          // Query Timeout
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.QueryTimeout || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Query_Timeout)
          {
            // Must be a non-negative integer after quote trimming; the trimmed text is appended
            // unchanged as querytimeout.
            if (value.Length != 0)
            {
              try
              {
                value = TrimQuotes(value);
                parsedInt = int.Parse(value);
              }
              catch (System.Exception)
              {
                IfxTrace.FncData(95, 39);
                throw ODC.InvalidArgument();
              }

              if (parsedInt < 0)
              {
                IfxTrace.FncData(95, 41);
                throw ODC.InvalidArgument();
              }
              tokenHandle.Append("querytimeout=" + value + ";");
              connSettings._iQueryTimeout = parsedInt;
            }
          }
          // Connection lifetime
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionLifetime ||
               (keyToLower == "connect lifetime"))
          {
            // Only stored in the internal settings, never appended. -1 is stored as -2, any other
            // negative throws, and a non-integer throws.
            if (value.Length != 0)
            {
              try
              {
                parsedInt = int.Parse(value);
              }
              catch (System.Exception)
              {
                IfxTrace.FncData(95, 42);
                throw ODC.InvalidArgument();
              }
              if (parsedInt < 0)
              {
                if (parsedInt == -1)
                {
                  parsedInt = -2;
                }
                else
                {
                  throw ODC.InvalidArgument();
                }
              }
              connSettingsInternal._iLifetime = parsedInt;
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime);
          }
          // Pooling
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Pooling)
          {
            // Any value other than false or no turns pooling on. The key is echoed with the
            // caller's spelling unless _bPoolingMax is set, as for MinPoolSize and MaxPoolSize.
            if ("false" == valueLower ||
                ("no" == valueLower))
            {
              connSettingsInternal._iPooling = 0;
            }
            else
            {
              connSettingsInternal._iPooling = 1;
            }
            if (!_bPoolingMax)
            {
              tokenHandle.Append(key + "=" + value + ";");
            } 
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Pooling);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize)
          {
            // Unlike the timeouts, no empty check is made, so an empty value fails int.Parse and
            // is rejected; negative sizes are rejected too.
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95, 43);
              throw ODC.InvalidArgument();
            }

            if (parsedInt < 0)
            {
              IfxTrace.FncData(95, 44);
              throw ODC.InvalidArgument();
            }
            if (!_bPoolingMax)
            {
              tokenHandle.Append(key + "=" + value + ";");
            } 
            connSettingsInternal._iMinPoolSize = parsedInt;
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize)
          {
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95, 45);
              throw ODC.InvalidArgument();
            }
            // Min and max are checked against each other only after the loop, so the two keys may
            // come in either order.
            if (parsedInt < 0)
            {
              IfxTrace.FncData(95, 46);
              throw ODC.InvalidArgument();
            }
            if (!_bPoolingMax)
            {
              tokenHandle.Append(key + "=" + value + ";");
            } 
            connSettingsInternal._iMaxPoolSize = parsedInt;
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ConnectionReset)
          {
            // Only true or yes turn reset on; any other value, including invalid text, leaves the
            // default.
            if ("true" == valueLower
                || ("yes" == valueLower))
            {
              connSettingsInternal._bReset = true;
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.ConnReset);
          }

          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Enlist)
          {
            // Only false or no set _bSkipEnlist; every other value leaves enlistment as it was.
            if ("false" == valueLower
                || ("no" == valueLower))
            {
              connSettingsInternal._bSkipEnlist = true;
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Enlist);
          }

          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Persist_Security_Info)
          {
            valueLower = TrimQuotes(valueLower);
            if ("true" == valueLower
              || ("yes" == valueLower))
            {
              connSettings._bPersist = true;
            }
            connSettingsFromXmlConfig.
              SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ConnStrPwdEncrypt)
          {
            valueLower = TrimQuotes(valueLower);
            // Only false or no turn this off; the setting later decides whether the password in
            // the returned string is replaced and which form of the trusted password is kept.
            if ("false" == valueLower
                || ("no" == valueLower))
            {
              connSettings._bConnStrPwdEncrypt = false;
            }
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.EnsureDefaultDFRM)
          {
            valueLower = TrimQuotes(valueLower);
            if ("true" == valueLower
                || ("yes" == valueLower))
            {
              connSettings._bEnsureDefaultDFRM = true;
            }
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel ||
             keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Isolation_Level)
          {
            // Exactly one of the listed names must match after lowercasing, otherwise the string
            // is rejected; "transaction" sets a flag instead of a level.
            if ("readcommitted" == valueLower)
            {
              connSettingsInternal._iIsoLevel = IsolationLevel.ReadCommitted;
            }
            else if ("readuncommitted" == valueLower)
            {
              connSettingsInternal._iIsoLevel = IsolationLevel.ReadUncommitted;
            }
            else if ("repeatableread" == valueLower)
            {
              connSettingsInternal._iIsoLevel = IsolationLevel.RepeatableRead;
            }
            else if ("serializable" == valueLower)
            {
              connSettingsInternal._iIsoLevel = IsolationLevel.Serializable;
            }
            else if ("transaction" == valueLower)
            {
              IfxTrace.FncData(95, 72, keyToLower, "transaction");
              connSettingsInternal._bIsoLevelFromTransaction = true;
            }
            else
            {
              IfxTrace.FncData(95, 71, keyToLower, value);
              throw ODC.InvalidArgument();
            }

            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel);
          }
          else if ("window handle" == keyToLower || "prompt" == keyToLower)
          {
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Current_Schema)
          {
            // Appended using the lowercased key with the value unchanged; the branches that follow
            // do the same.
            tokenHandle.Append(keyToLower + "=" + value + ";");
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema);
          } 
          else if ( IfxConnectionString.LowerCaseKEYWORDS.StaticLatch == keyToLower) {
            // Must be a non-negative integer; stored only and not appended.
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95, 47);
              throw ODC.InvalidArgument();
            }
            if (parsedInt < 0)
            {
              IfxTrace.FncData(95, 48);
              throw ODC.InvalidArgument();
            }
            connSettings._iStaticLatch = parsedInt;
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.CLISchema == keyToLower)
          {
            connSettings._kwCLISchema = value;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.SysSchema == keyToLower)
          {
            connSettings._kwSysSchema = value;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.DBName == keyToLower)
          {
            connSettings._kwDbName = value;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.TableType == keyToLower)
          {
            // The value is wrapped in double quotes unless it already begins with one, so TABLE
            // becomes "TABLE" and a single-quoted 'TABLE' becomes "'TABLE'".
            if (!value.Trim().StartsWith("\""))
            {
              value = "\"" + value + "\"";
            }
            connSettings._kwTableType = value;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.SchemaList == keyToLower)
          {
            if (!value.Trim().StartsWith("\""))
            {
              value = "\"" + value + "\"";
            }
            connSettings._kwSchemaList = value;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if ( IfxConnectionString.LowerCaseKEYWORDS.ConvertToLong == keyToLower)
          {
            // Must be exactly 0 or 1; stored only and not appended.
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95, 49);
              throw ODC.InvalidArgument();
            }
            if (((parsedInt != 0) && (parsedInt != 1)))
              {
              IfxTrace.FncData(95,51);
              throw ODC.InvalidArgument();
            }
            connSettings._kwConvertToLong = parsedInt;
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.MapDate == keyToLower)
          {
            // MapDate, MapTime and MapTimestamp each accept 0, 1 or 2; Graphic accepts 0 through
            // 3; all four are stored and appended.
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95,52);
              throw ODC.InvalidArgument();
            }
            if ((parsedInt != 0) && (parsedInt != 1) && (parsedInt != 2))
            {
              IfxTrace.FncData(95,53);
              throw ODC.InvalidArgument();
            }
            connSettings._kwMapDate = parsedInt;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.MapTime == keyToLower)
          {
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95,54);
              throw ODC.InvalidArgument();
            }
            if ((parsedInt != 0) && (parsedInt != 1) && (parsedInt != 2))
            {
              IfxTrace.FncData(95,55);
              throw ODC.InvalidArgument();
            }
            connSettings._kwMapTime = parsedInt;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.MapTimestamp == keyToLower)
          {
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95,56);
              throw ODC.InvalidArgument();
            }
            if ((parsedInt != 0) && (parsedInt != 1) && (parsedInt != 2))
            {
              IfxTrace.FncData(95,57);
              throw ODC.InvalidArgument();
            }
            connSettings._kwMapTimeStamp = parsedInt;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.Graphic == keyToLower)
          {
            try
            {
              parsedInt = int.Parse(value);
            }
            catch (System.Exception)
            {
              IfxTrace.FncData(95,58);
              throw ODC.InvalidArgument();
            }
            if ((parsedInt != 0) && (parsedInt != 1) && (parsedInt != 2) && (parsedInt != 3))
            {
              IfxTrace.FncData(95,59);
              throw ODC.InvalidArgument();
            }
            connSettings._kwGraphic = parsedInt;
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.Instance == keyToLower)
          {
            tokenHandle.Append(keyToLower + "=" + value + ";");
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.Interrupt == keyToLower)
          {
            tokenHandle.Append(keyToLower + "=" + value + ";");
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Interrupt);
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.Security == keyToLower)
          {
            tokenHandle.Append(keyToLower + "=" + value + ";");
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Security);
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.Authentication == keyToLower)
          {
            // Result depends on order: before any ClientEncAlg the value is appended and
            // remembered. After a ClientEncAlg, which already appended
            // Authentication=SERVER_ENCRYPT, only SERVER_ENCRYPT (any case) is accepted and
            // nothing is appended again.
            if (null == clientencalg)
            {
              tokenHandle.Append(keyToLower + "=" + value + ";");
              authentication = value;
            }
            else
            {
              if (clientencalg.ToUpper().Equals("AES") && !value.ToUpper().Equals("SERVER_ENCRYPT"))
              {
                IfxTrace.FncData(95, 62, keyToLower, value);
                IfxTrace.FncData(95, 63, "ClientEncAlg", clientencalg);
                throw ADP.InvalidConnectionOption("Authentication");
              }
            }
            connSettingsFromXmlConfig.SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.Authentication);
          }
          else if (IfxConnectionString.LowerCaseKEYWORDS.DelimIdent == keyToLower)
          {
            delimIdentFoundInConnStr = true;
            // Compared against the raw value, so case counts: "true" is accepted but "TRUE"
            // throws. The DELIMIDENT segment is appended after the loop.
            if (value == "true" || value == "yes" || value == "1" || value == "y") {
              connSettings._bDelimIdent = true;
            }
            else if (value == "false" || value == "no" || value == "0" || value == "n") {
              connSettings._bDelimIdent = false;
            }
            else  {
              throw ODC.InvalidArgument();
            }
          } 
          else if (IfxConnectionString.LowerCaseKEYWORDS.UseIsnullSP == keyToLower)
          {

            // Only the exact strings true or false are accepted.
            if (value == "true") {
                connSettings._bUseIsnullSP = true;
            }
            else if (value == "false")  {
              connSettings._bUseIsnullSP = false;
            }
            else {
              throw ODC.InvalidArgument();
            }
        }
          else if (IfxConnectionString.LowerCaseKEYWORDS.NamedParameters == keyToLower)
          {
                        // Named parameters can only be switched off here, by false or no after
                        // quote trimming.
                        valueLower = TrimQuotes(valueLower);
            if ("false" == valueLower
                || ("no" == valueLower))
            {
              connSettings._bNamedParameters = false;
            }            
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
          {
            // Without an earlier Authentication key, this appends Authentication=SERVER_ENCRYPT
            // itself and records clientencalg as "AES" whatever value was given. With one, that
            // Authentication must be SERVER_ENCRYPT or the string is rejected.
            if (null == authentication)
            {
              tokenHandle.Append(keyToLower + "=" + value + ";Authentication=SERVER_ENCRYPT;");
              authentication = "SERVER_ENCRYPT";
              clientencalg = "AES";
            }
            else
            {
              if (!authentication.ToUpper().Equals("SERVER_ENCRYPT"))
              {
                IfxTrace.FncData(95, 64, keyToLower, value);
                IfxTrace.FncData(95, 65, "Authentication", authentication);
                throw ADP.InvalidConnectionOption("ClientEncAlg");
              }
              tokenHandle.Append(keyToLower + "=" + value + ";");
            }
          }
          else if ((keyToLower == IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID)
            || (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.tcsuid)
            || (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_User_ID))
          {
            // The first trusted user ID wins and marks the connection as trusted; later ones only
            // set the bitmask.
            if (connSettings._szTrustedUid == "")
              {
              connSettings._bTrusted = true;
              connSettings._szTrustedUid = value;
            }
            connSettingsFromXmlConfig.
              SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword
            || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.tcspwd
            || keyToLower == IfxConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password)
          {
            // The first trusted password wins; its encrypted form goes to encryptedPwd, which the
            // substitution at the end uses for trusted connections.
            if (connSettings._szTrustedPwd == "")
            {
              connSettings._szTrustedPwd = value;
              encryptedPwd = IfxConnPool.EncryptString(value);
            }
            connSettingsFromXmlConfig.
              SetConnStrBitmask1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword);
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.executionMode)
          {
            // STATIC emits StaticMode=MATCH unless captureMode ON was already seen, in which case
            // it is silently ignored; DYNAMIC is accepted with no output; anything else throws.
            if (value.ToUpper().Equals("STATIC") && !isPQCaptureModeStr.Equals("ON"))
            {
              tokenHandle.Append("StaticMode=MATCH;");
              isStaticModeStr = "STATIC";
            }
            else if (!value.ToUpper().Equals("DYNAMIC"))
            {
              IfxTrace.FncData(95, 66, keyToLower, value);
              throw ODC.InvalidArgument();
            }

          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.collection)
          {
            // Either collection or rootPkgName marks the string as pureQuery; the check after the
            // loop requires both.
            isPureQueryConnStr = true;
            collection = value;
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.rootPkgName)
          {
            isPureQueryConnStr = true;
            rootPkgName = value;
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.captureMode)
          {
            // ON emits StaticMode=CAPTURE unless executionMode STATIC came first, so at most one
            // StaticMode segment is written, from whichever key comes first; OFF is accepted
            // silently.
            if (value.ToUpper().Equals("ON") && !isStaticModeStr.Equals("STATIC"))
            {
              tokenHandle.Append("StaticMode=CAPTURE;");
              isPQCaptureModeStr = "ON";
            }
            else if (!value.ToUpper().Equals("OFF"))
            {
              IfxTrace.FncData(95, 67, keyToLower, value);
              throw ODC.InvalidArgument();
            }
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.pureQueryXML)
          {
            tokenHandle.Append("StaticCapFile=" + value + ";");
          }
          else if (keyToLower == IfxConnectionString.LowerCaseKEYWORDS.traceFile)
          {
            tokenHandle.Append("StaticLogFile=" + value + ";");
          }
          else
          {
            // Any key not handled above rejects the whole connection string.
            IfxTrace.FncData(95, 17, keyToLower, value);
            throw ODC.InvalidArgument();
          }

          // Marks where this pair ended, for the trailing-text check after the loop.
          lastStart = match.Index + match.Length;
        } // if
        else
        {
          IfxTrace.FncData(95, 28);
          throw ODC.InvalidArgument();
        }
      } // for

      // Example: collection=COL;rootPkgName=PKG appends StaticPackage=COL.PKG; a missing
      // collection or missing rootPkgName throws.
      if (isPureQueryConnStr)
      {

        if (collection.Equals(string.Empty))
        {
          IfxTrace.FncData(95, 69);
          throw ODC.InvalidArgument();
        }

        if (!rootPkgName.Equals(string.Empty))
        {
          tokenHandle.Append("StaticPackage=" + collection + "." + rootPkgName + ";");
        }
        else
        {
          IfxTrace.FncData(95, 68);
          throw ODC.InvalidArgument();
        }
      }


      // Without a usable database name the string is valid only when bAttach is set, and then
      // ATTACH=T is appended and the XML configuration is not applied.
      if (!hasdatabase || database == null || database.Trim() == "")
      {
        if (!bAttach)
        {
          IfxTrace.FncData(95, 18);
          throw ODC.InvalidArgument();
        }
        else
        {
          tokenHandle.Append("ATTACH=T;");
        }
      }
      else
      {
        // XML configuration is merged only when a database was given, with the locals and
        // tokenHandle passed by reference so it can change both settings and output.
        connSettingsFromXmlConfig.ProcessFromXmlConfig(connection, database,
          server, port, clientencalg, authentication, database, database_ori,
          ref connSettings, ref connSettingsInternal, ref tokenHandle);
      }

      // Check for the end of the connection string
      if (lastStart < szValue.Length)
      {
        for (int i = lastStart; i < szValue.Length; i++)
        {
          if (szValue[i].ToString().IndexOfAny(ValidConnStrTrailChars) == -1)
          {
            IfxTrace.FncData(95, 61);
            throw ODC.InvalidArgument();
          }
        }
      }

      //
      // DATABASE property can not contain invalid characters.
      // Since driver requires that it must be placed into double-quotes.
      // If it's wrong, I don't care since driver will complain during Open().
      //
      if (database != null && database.IndexOfAny(InvalidConnStrChars) != -1)
      {
        // Invalid characters in the database name are only traced here; the string is not
        // rejected.
        IfxTrace.FncData(95, 19, database);
      }

      //	check the value of connSettings._bTrusted. If connSettings._bTrusted is true. Must have _uid
      string _uid;
      // A trusted connection needs both a trusted user ID and a UID key. The trusted ID is written
      // as uid, and the two IDs are swapped in the settings, e.g. UID=app with trusted ID sys
      // gives "uid=sys;", userid sys and _szTrustedUid app.
      if (connSettings._bTrusted)
      {
        if (connSettings._szTrustedUid == "")
        {
          IfxTrace.FncData(95, 901);
          throw ODC.InvalidArgument();
        }
        else
        {
          if (connSettings._bconStrHasUID)
          {
            tokenHandle.Append("uid=" + connSettings._szTrustedUid + ";");
            // since this is a Trusted connection, the actual
            // connecting username needs to be used for connectionstring
            _uid = connSettings._szTrustedUid;
            connSettings._szTrustedUid = connSettings.userid;
            connSettings.userid = _uid;
          }
          else
          {
            IfxTrace.FncData(95, 902);
            throw ODC.InvalidArgument();
          }
        }

        // if Trusted context has password, need to add to concatenated string
        if (connSettings._szTrustedPwd != "")
        {
          tokenHandle.Append("pwd=" + connSettings._szTrustedPwd + ";");

          if (connSettings._bConnStrPwdEncrypt)
          {
            //password has to be encrypted, get the encrypted value which is stored in the connection string
            connSettings._szTrustedPwd = encryptedPwdDTC;
          }
          else
          {
            // swap the password values. the non encrypted values is in the pwd variable
            connSettings._szTrustedPwd = pwd;
          }
        }
      }
      else
      {
        // For a normal connection, uid and pwd are appended if given; a trusted password without a
        // trusted user ID is rejected.
        if (connSettings._bconStrHasUID)
        {
          tokenHandle.Append("uid=" + connSettings.userid + ";");
        }
        if (pwd != null)
        {
          tokenHandle.Append("pwd=" + pwd + ";");
        }
        if (connSettings._szTrustedPwd != "")
        {
          IfxTrace.FncData(95, 903);
          throw ODC.InvalidArgument();
        }
      }

      // the minimum pool size must not exceed the maximum pool size
      if (connSettingsInternal._iMinPoolSize > 0 && connSettingsInternal._iMaxPoolSize > 0 && connSettingsInternal._iMinPoolSize > connSettingsInternal._iMaxPoolSize)
      {
        IfxTrace.FncData(95, 904);
        throw ODC.InvalidArgument();
      }

      //
      // For handling DELIMIDENT keyword
      // if "DELIMIDENT" is set in string already, use that value
      //
      if (delimIdentFoundInConnStr == true)
      {
        if (connSettings._bDelimIdent)
        {
          tokenHandle.Append("; DELIMIDENT=1; ");
        }
        else
        {
          tokenHandle.Append("; DELIMIDENT=0; ");
        }
      }

      // save the connsettings
      connSettings.servertype = servertype;
      // Sets the U2 flag from the last ServerType seen; compared case-insensitively.
      if (servertype.ToUpper() == "UNIVERSE" || servertype.ToUpper() == "UNIDATA")
        connSettings._bIsU2ServerType = true;
      connSettings.database_ori = database_ori;

      //At this point connection string should not contain password in plain text.
	  //Code has been added for replacing DecryptedPwd(plain text) with EncryptedPwd.
      string sOdcConnectionString = tokenHandle.ToString();
      // The plain password already in the string is passed to ReplaceConnStrPwd with its encrypted
      // form: the trusted password's copy for trusted connections, otherwise the ordinary one.
      // Nothing is replaced when encryption is off or no password was given.
      if (connSettings._bConnStrPwdEncrypt)
      {
        if (connSettings._bTrusted)
        {
          if (encryptedPwd != null)
          {
            sOdcConnectionString = ReplaceConnStrPwd(sOdcConnectionString, encryptedPwd, true);
          }
        }
        else
        {
          if (encryptedPwdDTC != null)
          {
            sOdcConnectionString = ReplaceConnStrPwd(sOdcConnectionString, encryptedPwdDTC, true);
          }
        }
      }


      // The ref outputs are assigned only here, after every check has passed.
      pSettings = connSettings;
      pSettingsInternal = connSettingsInternal;

      IfxTrace.FncDataPW(95, 20, sOdcConnectionString);
      IfxTrace.FncRetcode(95, 0);
      return sOdcConnectionString;
    }


    // trim placeholder quotes from configuration settings, such as from app.config
    internal static string TrimQuotes(String szValue)
    {
      // A null input is returned as null. One matching pair of outer quotes is removed, e.g. 'abc'
      // becomes abc, while mixed quotes such as "abc' are left unchanged.
      string trimmedValue = szValue;

      if (szValue == null)
      {
        return szValue;
      }
      else if ((szValue.StartsWith("\"") && szValue.EndsWith("\"")) || (szValue.StartsWith("\'") && szValue.EndsWith("\'")))
      {
        trimmedValue = szValue.Substring(1, szValue.Length - 2);
      }

      return trimmedValue;
    }

    // The DES encryption algorithm from Pool Manager Reference Guide
    internal static String EncryptString(string value)
    {

      IfxTrace.FncEntry(1369);
      String providedString = null;

      // need to trim off the double quotes
      // to keep backward compatible before encrypting.

      string pwd = value;
      // An empty value skips encryption and returns null rather than an encoded string.
      int nLen = pwd.Length;
      if (nLen > 0)
      {
        // One matching outer pair of double or single quotes is removed before encrypting, and
        // nLen shrinks by 2 to match.
        if (
            (pwd.Substring(0, 1) == "\"" && pwd.Substring(nLen - 1, 1) == "\"") ||
            (pwd.StartsWith("\'") && pwd.EndsWith("\'"))
           )
        {
          pwd = pwd.Substring(1, nLen - 2);
          nLen -= 2;
        }

        // ASCII encoding gives one byte per character; characters outside ASCII become '?' before
        // encryption.
        byte[] inBuf = System.Text.Encoding.ASCII.GetBytes(pwd);
        // The shared _DesEncrypt transform is used only while the mutex is held; the finally block
        // releases the mutex even if encryption throws.
        _mCryptoMutex.WaitOne();
        byte[] outBuf = null;
        try
        {
          // MemoryStream chucks if write passes zero bytes, so can't use it for zero-length strings.
          MemoryStream memstream = new MemoryStream();
          CryptoStream cstream = new CryptoStream(memstream,
                                                        _DesEncrypt,
                                                        CryptoStreamMode.Write);
          cstream.Write(inBuf, 0, nLen);
          // FlushFinalBlock writes the last padded block, so outBuf is a whole number of cipher
          // blocks and nLen is reset to that length.
          cstream.FlushFinalBlock();
          outBuf = memstream.ToArray();
          nLen = outBuf.Length;
        }
        finally
        {
          _mCryptoMutex.ReleaseMutex();
        }
        // The output is a length byte followed by two characters per encrypted byte, low nibble
        // first, each ORed with 0x60. For example, byte 0x3A becomes 0x6A ('j') then 0x63 ('c'),
        // so every encoded character lies between 0x60 and 0x6F.
        byte[] outAsciibuf = new byte[nLen * 2 + 1];
        outAsciibuf[0] = (byte)nLen;
        for (int i = 0; i < nLen; i++)
        {
          outAsciibuf[i * 2 + 1] = (byte)((outBuf[i] & 0xf) | 0x60);
          outAsciibuf[i * 2 + 2] = (byte)(((outBuf[i] & 0xf0) >> 4) | 0x60);
        }
        String outAsciiString = System.Text.Encoding.ASCII.GetString(outAsciibuf);
        // The encoded text is wrapped as "${a}" + text + ";" before it is returned.
        providedString = "${a}" + outAsciiString + ";";
      }
      IfxTrace.FncRetcode(1369);
      return providedString;
    }
  }
}
