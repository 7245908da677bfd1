/*
 * Holds the fixed keyword names a connection string may use, in two parallel forms. The nested
 * KEYWORDS class gives each keyword as compile-time text, with its original spacing and casing.
 * LowerCaseKEYWORDS derives one lower-case string from each of those constants through a single
 * shared culture object, the first time that class is used. Several names differ only in spacing
 * or abbreviation, such as UserID, uid and User ID, and each gets its own entry. Nothing here
 * parses a connection string; the classes only supply the strings.
 */
namespace IBM.Data.Prireria
{
  using System;
  using System.Text; // for StringBuilder

  using System.Security;
  using System.Security.Cryptography;
  using System.EnterpriseServices;

  using System.Globalization;

  /// <summary>
  /// Connection string keyword names and their lower-case lookup forms.
  /// </summary>
  internal sealed class IfxConnectionString
  {
    //
    // KEYWORDS - string constants
    //
    internal class KEYWORDS
    {
      /// <summary>
      /// Each value is the keyword as written, with spaces and mixed case kept. LowerCaseKEYWORDS
      /// builds each of its entries from the constant of the same name, so editing text here also
      /// changes the matching lower-case form.
      /// </summary>
      internal const string Database = "Database";
      internal const string UserID = "UserID";
      /// <summary>
      /// uid and pwd are already lower case, so their lower-case forms equal these constants.
      /// </summary>
      internal const string uid = "uid";
      /// <summary>
      /// Spaces are part of the keyword, so User ID and UserID stay two distinct strings, userid
      /// and user id, even after lower-casing.
      /// </summary>
      internal const string User_ID = "User ID";
      internal const string Password = "Password";
      internal const string pwd = "pwd";
      internal const string Server = "Server";
      internal const string Pooling = "Pooling";
      /// <summary>
      /// Min Pool Size lowers to min pool size, and the inner spaces survive, so a string compared
      /// against it must have the same single spaces in those places.
      /// </summary>
      internal const string MinPoolSize = "Min Pool Size";
      internal const string MaxPoolSize = "Max Pool Size";
      internal const string ConnectionReset = "Connection Reset";
      internal const string ConnectionLifetime = "Connection Lifetime";
      internal const string StaticLatch = "StaticLatch";
      internal const string Graphic = "Graphic";
      internal const string ConvertToLong = "ConvertToLong";
      internal const string Enlist = "Enlist";
      /// <summary>
      /// Authentication, Instance and Interrupt sit here between Enlist and Persist Security Info
      /// but come later in LowerCaseKEYWORDS; the order of these constants has no effect on any
      /// value.
      /// </summary>
      internal const string Authentication = "Authentication";
      internal const string Instance = "Instance";
      internal const string Interrupt = "Interrupt";
      internal const string Persist_Security_Info = "Persist Security Info";
      internal const string PersistSecurityInfo = "PersistSecurityInfo";
      internal const string ConnStrPwdEncrypt = "ConnStrPwdEncrypt";
      /// <summary>
      /// Three timeout spellings follow. Connection Timeout is not ConnectTimeout with a space
      /// added, so all three lower to different strings: connecttimeout, connect timeout and
      /// connection timeout.
      /// </summary>
      internal const string ConnectTimeout = "ConnectTimeout";
      internal const string Connect_Timeout = "Connect Timeout";
      internal const string ConnectionTimeout = "Connection Timeout";
      internal const string QueryTimeout = "QueryTimeout";
      internal const string Query_Timeout = "Query Timeout";
      internal const string IsolationLevel = "IsolationLevel";
      internal const string Isolation_Level = "Isolation Level";
      internal const string CurrentSchema = "CurrentSchema";
      internal const string Current_Schema = "Current Schema";
      internal const string CLISchema = "CLISchema";
      internal const string SysSchema = "SysSchema";
      internal const string DBName = "DBName";
      internal const string TableType = "TableType";
      internal const string SchemaList = "SchemaList";
      internal const string MapDate = "MapDate";
      internal const string MapTime = "MapTime";
      internal const string MapTimestamp = "MapTimestamp";
      internal const string NamedParameters = "NamedParameters";
      internal const string ServerType = "ServerType";
      internal const string Security = "Security";
      internal const string ClientEncAlg = "ClientEncAlg";
      internal const string UseIsnullSP = "UseIsnullSP";
      internal const string EnsureDefaultDFRM = "EnsureDefaultDFRM";
      internal const string DelimIdent = "DelimIdent";
      internal const string TrustedContextSystemUserID = "TrustedContextSystemUserID";
      internal const string Trusted_Context_System_User_ID = "Trusted Context System User ID";
      internal const string tcsuid = "tcsuid";
      internal const string TrustedContextSystemPassword = "TrustedContextSystemPassword";
      internal const string Trusted_Context_System_Password = "Trusted Context System Password";
      internal const string tcspwd = "tcspwd";
      /// <summary>
      /// The last six names start with a lower-case letter, so lower-casing changes only their
      /// inner capitals: rootPkgName becomes rootpkgname, and collection stays unchanged.
      /// </summary>
      internal const string traceFile = "traceFile";
      internal const string rootPkgName = "rootPkgName";
      internal const string pureQueryXML = "pureQueryXML";
      internal const string executionMode = "executionMode";
      internal const string collection = "collection";
      internal const string captureMode = "captureMode";

    }; // KEYWORDS

    //
    // LowerCase_KEYWORDS_* - string constants
    //
    // created lower case version of keywords to be used in hash table lookups
    internal class LowerCaseKEYWORDS
    {
      internal static CultureInfo Culture_enUS = new CultureInfo("en-US", false);
      /// <summary>
      /// Each field is computed once, when LowerCaseKEYWORDS is first used; for example, Database
      /// gives database. These are static fields rather than constants because ToLower runs at run
      /// time.
      /// </summary>
      internal static string Database = KEYWORDS.Database.ToLower(Culture_enUS);
      internal static string UserID = KEYWORDS.UserID.ToLower(Culture_enUS);
      internal static string uid = KEYWORDS.uid.ToLower(Culture_enUS);
      internal static string User_ID = KEYWORDS.User_ID.ToLower(Culture_enUS);
      internal static string Password = KEYWORDS.Password.ToLower(Culture_enUS);
      internal static string pwd = KEYWORDS.pwd.ToLower(Culture_enUS);
      internal static string Server = KEYWORDS.Server.ToLower(Culture_enUS);
      internal static string Pooling = KEYWORDS.Pooling.ToLower(Culture_enUS);
      internal static string MinPoolSize = KEYWORDS.MinPoolSize.ToLower(Culture_enUS);
      internal static string MaxPoolSize = KEYWORDS.MaxPoolSize.ToLower(Culture_enUS);
      internal static string ConnectionReset = KEYWORDS.ConnectionReset.ToLower(Culture_enUS);
      internal static string ConnectionLifetime = KEYWORDS.ConnectionLifetime.ToLower(Culture_enUS);
      internal static string StaticLatch = KEYWORDS.StaticLatch.ToLower(Culture_enUS);
      internal static string Graphic = KEYWORDS.Graphic.ToLower(Culture_enUS);
      internal static string ConvertToLong = KEYWORDS.ConvertToLong.ToLower(Culture_enUS);
      internal static string Enlist = KEYWORDS.Enlist.ToLower(Culture_enUS);
      internal static string Persist_Security_Info = KEYWORDS.Persist_Security_Info.ToLower(Culture_enUS);
      internal static string PersistSecurityInfo = KEYWORDS.PersistSecurityInfo.ToLower(Culture_enUS);
      internal static string ConnStrPwdEncrypt = KEYWORDS.ConnStrPwdEncrypt.ToLower(Culture_enUS);
      internal static string ConnectTimeout = KEYWORDS.ConnectTimeout.ToLower(Culture_enUS);
      internal static string Connect_Timeout = KEYWORDS.Connect_Timeout.ToLower(Culture_enUS);
      internal static string ConnectionTimeout = KEYWORDS.ConnectionTimeout.ToLower(Culture_enUS);
      internal static string QueryTimeout = KEYWORDS.QueryTimeout.ToLower(Culture_enUS);
      internal static string Query_Timeout = KEYWORDS.Query_Timeout.ToLower(Culture_enUS);
      internal static string IsolationLevel = KEYWORDS.IsolationLevel.ToLower(Culture_enUS);
      internal static string Isolation_Level = KEYWORDS.Isolation_Level.ToLower(Culture_enUS);
      internal static string CurrentSchema = KEYWORDS.CurrentSchema.ToLower(Culture_enUS);
      internal static string Current_Schema = KEYWORDS.Current_Schema.ToLower(Culture_enUS);
      internal static string CLISchema = KEYWORDS.CLISchema.ToLower(Culture_enUS);
      internal static string SysSchema = KEYWORDS.SysSchema.ToLower(Culture_enUS);
      internal static string DBName = KEYWORDS.DBName.ToLower(Culture_enUS);
      internal static string TableType = KEYWORDS.TableType.ToLower(Culture_enUS);
      internal static string SchemaList = KEYWORDS.SchemaList.ToLower(Culture_enUS);
      internal static string MapDate = KEYWORDS.MapDate.ToLower(Culture_enUS);
      internal static string MapTime = KEYWORDS.MapTime.ToLower(Culture_enUS);
      internal static string MapTimestamp = KEYWORDS.MapTimestamp.ToLower(Culture_enUS);
      internal static string Authentication = KEYWORDS.Authentication.ToLower(Culture_enUS);
      internal static string Instance = KEYWORDS.Instance.ToLower(Culture_enUS);
      internal static string Interrupt = KEYWORDS.Interrupt.ToLower(Culture_enUS);
      internal static string NamedParameters = KEYWORDS.NamedParameters.ToLower(Culture_enUS);
      internal static string ServerType = KEYWORDS.ServerType.ToLower(Culture_enUS);
      internal static string Security = KEYWORDS.Security.ToLower(Culture_enUS);
      internal static string ClientEncAlg = KEYWORDS.ClientEncAlg.ToLower(Culture_enUS);
      internal static string UseIsnullSP = KEYWORDS.UseIsnullSP.ToLower(Culture_enUS);
      internal static string EnsureDefaultDFRM = KEYWORDS.EnsureDefaultDFRM.ToLower(Culture_enUS);
      internal static string DelimIdent = KEYWORDS.DelimIdent.ToLower(Culture_enUS);
      /// <summary>
      /// TrustedContextSystemUserID yields trustedcontextsystemuserid, while the spaced form on the
      /// next line keeps its four spaces. tcsuid is already lower case and comes out unchanged.
      /// </summary>
      internal static string TrustedContextSystemUserID = KEYWORDS.TrustedContextSystemUserID.ToLower(Culture_enUS);
      internal static string Trusted_Context_System_User_ID = KEYWORDS.Trusted_Context_System_User_ID.ToLower(Culture_enUS);
      internal static string tcsuid = KEYWORDS.tcsuid.ToLower(Culture_enUS);
      internal static string TrustedContextSystemPassword = KEYWORDS.TrustedContextSystemPassword.ToLower(Culture_enUS);
      internal static string Trusted_Context_System_Password = KEYWORDS.Trusted_Context_System_Password.ToLower(Culture_enUS);
      internal static string tcspwd = KEYWORDS.tcspwd.ToLower(Culture_enUS);
      internal static string traceFile = KEYWORDS.traceFile.ToLower(Culture_enUS);
      internal static string rootPkgName = KEYWORDS.rootPkgName.ToLower(Culture_enUS);
      internal static string pureQueryXML = KEYWORDS.pureQueryXML.ToLower(Culture_enUS);
      internal static string executionMode = KEYWORDS.executionMode.ToLower(Culture_enUS);
      internal static string collection = KEYWORDS.collection.ToLower(Culture_enUS);
      /// <summary>
      /// Besides the culture, the fields here match the KEYWORDS constants one for one, though not
      /// in the same order. A keyword added to KEYWORDS gets no lower-case form until a field is
      /// added here.
      /// </summary>
      internal static string captureMode = KEYWORDS.captureMode.ToLower(Culture_enUS);
    }; // LowerCase_KEYWORDS 

  }; // IfxConnectionString {internal}

}
