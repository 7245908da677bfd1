/*
 * Holds the connection-string vocabulary as constants: the accepted keyword spellings, a
 * lower-cased copy of each for case-insensitive lookups, and the default values. Nothing here
 * parses a string; the nested classes only hold static data. KEYWORDS holds literal constants.
 * LowerCaseKEYWORDS derives its static fields from those constants, and from further literals, by
 * lowering them with a fixed en-US culture before any of its fields is first used. DEFAULT
 * supplies fallback values typed as string, int or bool.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.Text; // for StringBuilder

  using System.Security;
  using System.Security.Cryptography;
  using System.EnterpriseServices;

  using System.Globalization;

  /// <summary>
  /// Serves only as a container for the three nested classes below and has no members of its own.
  /// </summary>
  internal sealed class DB2ConnectionString
  {
    //
    // KEYWORDS - string constants
    //
    internal class KEYWORDS
    {
      /// <summary>
      /// Several entries are spelling variants of one another that differ in spacing, underscores
      /// or abbreviation, such as UserID, uid and User ID, and each variant gets its own lower-case
      /// field in LowerCaseKEYWORDS.
      /// </summary>
      internal const string Database = "Database";
      internal const string UserID = "UserID";
      internal const string uid = "uid";
      internal const string User_ID = "User ID";
      internal const string Password = "Password";
      internal const string pwd = "pwd";
      internal const string Server = "Server";
      internal const string Pooling = "Pooling";
      internal const string MinPoolSize = "Min Pool Size";
      internal const string MaxPoolSize = "Max Pool Size";
      internal const string ConnectionReset = "Connection Reset";
      internal const string ConnectionLifetime = "Connection Lifetime";
      internal const string StaticLatch = "StaticLatch";
      internal const string Graphic = "Graphic";
      internal const string ConvertToLong = "ConvertToLong";
      internal const string Enlist = "Enlist";
      internal const string Authentication = "Authentication";
      internal const string Instance = "Instance";
      internal const string Interrupt = "Interrupt";
      internal const string Persist_Security_Info = "Persist Security Info";
      internal const string PersistSecurityInfo = "PersistSecurityInfo";
      internal const string ConnStrPwdEncrypt = "ConnStrPwdEncrypt";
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

      /// <summary>
      /// Equals the number of string constants declared in this class (40). Adding or removing a
      /// keyword leaves it stale unless it is changed too.
      /// </summary>
      internal const int Count = 40;

    }; // KEYWORDS

    //
    // LowerCase_KEYWORDS_* - string constants
    //
    // created lower case version of keywords to be used in hash table lookups
    internal class LowerCaseKEYWORDS
    {
      /// <summary>
      /// Static field initializers run in declaration order, so this field must stay first. If it
      /// moved below the others, their ToLower calls would receive a null culture and type
      /// initialization would throw. A fixed culture with user overrides off keeps lowering
      /// independent of the current thread's culture. For example, under a Turkish culture "UserID"
      /// would lower to a dotless-i form and miss the table key.
      /// </summary>
      internal static CultureInfo Culture_enUS = new CultureInfo("en-US", false);
      /// <summary>
      /// Lowering keeps spaces and underscores as they are, so "User ID" becomes "user id", not
      /// "userid". A lookup key must be lowered the same way, with its spaces intact, to match.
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
      /// <summary>
      /// The three timeout spellings lower to "connecttimeout", "connect timeout" and "connection
      /// timeout", which are three distinct keys.
      /// </summary>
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
      /// <summary>
      /// These four come after fields declared later in KEYWORDS. The order among them is free
      /// because each depends only on Culture_enUS and its own constant.
      /// </summary>
      internal static string Authentication = KEYWORDS.Authentication.ToLower(Culture_enUS);
      internal static string Instance = KEYWORDS.Instance.ToLower(Culture_enUS);
      internal static string Interrupt = KEYWORDS.Interrupt.ToLower(Culture_enUS);
      internal static string NamedParameters = KEYWORDS.NamedParameters.ToLower(Culture_enUS);
      // Keywords that only the connection string parser of 009 looks up (spellings as in 009's
      // DB2ConnectionStringBuilder).
      internal static string ClientAccountingString = "ClientAccountingString".ToLower(Culture_enUS);
      /// <summary>
      /// These fields are lowered from inline literals, not from KEYWORDS constants. They therefore
      /// have no KEYWORDS entry, no DEFAULT entry here, and are not counted by KEYWORDS.Count.
      /// </summary>
      internal static string ClientApplicationName = "ClientApplicationName".ToLower(Culture_enUS);
      internal static string ClientCorrelationToken = "ClientCorrelationToken".ToLower(Culture_enUS);
      internal static string ClientEncAlg = "ClientEncAlg".ToLower(Culture_enUS);
      internal static string ClientUserID = "ClientUserID".ToLower(Culture_enUS);
      internal static string ClientWorkstationName = "ClientWorkstationName".ToLower(Culture_enUS);
      internal static string CodePage = "CodePage".ToLower(Culture_enUS);
      internal static string ConcurrentAccessResolution = "ConcurrentAccessResolution".ToLower(Culture_enUS);
      internal static string ConnectNodeNumber = "ConnectNodeNumber".ToLower(Culture_enUS);
      internal static string CurrentFunctionPath = "CurrentFunctionPath".ToLower(Culture_enUS);
      internal static string CurrentPackageSet = "CurrentPackageSet".ToLower(Culture_enUS);
      internal static string CurrentSQLID = "CurrentSQLID".ToLower(Culture_enUS);
      internal static string DB2Explain = "DB2Explain".ToLower(Culture_enUS);
      internal static string Db2DumpSQLCodesInterval = "Db2DumpSQLCodesInterval".ToLower(Culture_enUS);
      internal static string Db2dumpSQLCodes = "Db2dumpSQLCodes".ToLower(Culture_enUS);
      internal static string DelimIdent = "DelimIdent".ToLower(Culture_enUS);
      internal static string DisableCursorHold = "DisableCursorHold".ToLower(Culture_enUS);
      internal static string EnableEFCaseSensitivity = "EnableEFCaseSensitivity".ToLower(Culture_enUS);
      internal static string EnsureDefaultDFRM = "EnsureDefaultDFRM".ToLower(Culture_enUS);
      internal static string FetchBufferSize = "FetchBufferSize".ToLower(Culture_enUS);
      internal static string FitHighPrecisionType = "FitHighPrecisionType".ToLower(Culture_enUS);
      internal static string HostVarParameters = "HostVarParameters".ToLower(Culture_enUS);
      internal static string InternalProperty9 = "InternalProperty9".ToLower(Culture_enUS);
      internal static string LibraryList = "LibraryList".ToLower(Culture_enUS);
      internal static string NewPWD = "NewPWD".ToLower(Culture_enUS);
      internal static string ProgramId = "ProgramId".ToLower(Culture_enUS);
      internal static string ProgramName = "ProgramName".ToLower(Culture_enUS);
      internal static string RetrieveXmlInBinaryFormat = "RetrieveXmlInBinaryFormat".ToLower(Culture_enUS);
      internal static string RetryParameterBindingOnError = "RetryParameterBindingOnError".ToLower(Culture_enUS);
      internal static string SSLClientKeystash = "SSLClientKeystash".ToLower(Culture_enUS);
      internal static string SSLClientKeystoreDBPassword = "SSLClientKeystoreDBPassword".ToLower(Culture_enUS);
      internal static string SSLClientKeystoredb = "SSLClientKeystoredb".ToLower(Culture_enUS);
      internal static string SSLClientLabel = "SSLClientLabel".ToLower(Culture_enUS);
      internal static string SSLServerCertificate = "SSLServerCertificate".ToLower(Culture_enUS);
      internal static string Security = "Security".ToLower(Culture_enUS);
      internal static string ServerType = "ServerType".ToLower(Culture_enUS);
      internal static string SessionTimeZone = "SessionTimeZone".ToLower(Culture_enUS);
      internal static string SkipSynonymProcessing = "SkipSynonymProcessing".ToLower(Culture_enUS);
      internal static string StatementConcentrator = "StatementConcentrator".ToLower(Culture_enUS);
      internal static string TargetPrincipal = "TargetPrincipal".ToLower(Culture_enUS);
      internal static string TrustedContextSystemPassword = "TrustedContextSystemPassword".ToLower(Culture_enUS);
      internal static string TrustedContextSystemUserID = "TrustedContextSystemUserID".ToLower(Culture_enUS);
      internal static string TrustedContextUserRegistryName = "TrustedContextUserRegistryName".ToLower(Culture_enUS);
      /// <summary>
      /// The space-separated Trusted Context forms, the joined forms above and the short forms
      /// below are separate strings, and each yields its own lowered key.
      /// </summary>
      internal static string Trusted_Context_System_Password = "Trusted Context System Password".ToLower(Culture_enUS);
      internal static string Trusted_Context_System_User_ID = "Trusted Context System User ID".ToLower(Culture_enUS);
      internal static string Trusted_Context_User_Registry_Name = "Trusted Context User Registry Name".ToLower(Culture_enUS);
      internal static string WalletID = "WalletID".ToLower(Culture_enUS);
      internal static string WalletPwd = "WalletPwd".ToLower(Culture_enUS);
      /// <summary>
      /// Lower-camel literals are still lowered, so "allowDynamicSQL" is stored as
      /// "allowdynamicsql". The field name's casing does not match its value.
      /// </summary>
      internal static string allowDynamicSQL = "allowDynamicSQL".ToLower(Culture_enUS);
      internal static string captureMode = "captureMode".ToLower(Culture_enUS);
      internal static string capturedOnly = "capturedOnly".ToLower(Culture_enUS);
      internal static string enableDynamicSQLReplacement = "enableDynamicSQLReplacement".ToLower(Culture_enUS);
      internal static string executionMode = "executionMode".ToLower(Culture_enUS);
      internal static string maxNonParmSQL = "maxNonParmSQL".ToLower(Culture_enUS);
      internal static string propertiesGroupId = "propertiesGroupId".ToLower(Culture_enUS);
      internal static string pureQueryXML = "pureQueryXML".ToLower(Culture_enUS);
      internal static string pureQueryXmlRepository = "pureQueryXmlRepository".ToLower(Culture_enUS);
      internal static string repositoryRequired = "repositoryRequired".ToLower(Culture_enUS);
      internal static string sqlLiteralSubstitution = "sqlLiteralSubstitution".ToLower(Culture_enUS);
      internal static string tcspwd = "tcspwd".ToLower(Culture_enUS);
      internal static string tcsuid = "tcsuid".ToLower(Culture_enUS);
      internal static string tcurn = "tcurn".ToLower(Culture_enUS);
      internal static string traceFile = "traceFile".ToLower(Culture_enUS);
      internal static string traceLevel = "traceLevel".ToLower(Culture_enUS);
    }; // LowerCase_KEYWORDS 
    

    //
    // DEFAULT
    //
    internal class DEFAULT
    {
      internal const string Database = "";
      internal const string User_ID = "";
      internal const string Password = "";
      internal const string Server = "";

      internal const int MinPoolSize = 0;
      internal const int MaxPoolSize = 0;
      internal const int ConnectionLifetime = 60; // 60 seconds

      /// <summary>
      /// Defaults mix types. Pooling, ConnectionReset, Enlist, PersistSecurityInfo,
      /// ConnStrPwdEncrypt and NamedParameters are bool, while StaticLatch, Graphic, ConvertToLong,
      /// Interrupt and the Map values are int. A parsed value has to be converted to the type of
      /// its own default.
      /// </summary>
      internal const bool Pooling = true;
      internal const bool ConnectionReset = false;
      internal const bool Enlist = true;
      internal const int StaticLatch = 0;
      internal const int Graphic = 0;
      internal const int ConvertToLong = 0;
      internal const bool PersistSecurityInfo = false;  
      internal const bool ConnStrPwdEncrypt = true;    
      /// <summary>
      /// The two timeout defaults differ, 0 for ConnectTimeout and -1 for QueryTimeout, so each
      /// must be compared against its own constant rather than a shared one.
      /// </summary>
      internal const int ConnectTimeout = 0;
      internal const int QueryTimeout = -1;
      /// <summary>
      /// The isolation level default is kept as a string rather than an enumeration value, like the
      /// schema and name defaults below it.
      /// </summary>
      internal const string IsolationLevel = "";

      internal const string CurrentSchema = "";
      internal const string CLISchema = "";
      internal const string SysSchema = "";
      internal const string DBName = "";
      internal const string TableType = "";
      internal const string SchemaList = "";
      internal const int MapDate = 0;
      internal const int MapTime = 0;
      internal const int MapTimestamp = 0;

      internal const string Authentication = "";
      internal const string Instance = "";
      internal const int Interrupt = 0;
      internal const bool NamedParameters = true;

    } // DEFAULT

  }; // DB2ConnectionString {internal}

}
