/*
 * Keeps a DB2 connection string as a keyword/value dictionary and, next to it, one typed field per
 * supported keyword, and keeps the two in step. Every write ends in the typed property setter,
 * whether it comes through the property, the string indexer or a parsed ConnectionString. That
 * setter validates the value, stores its text under the keyword's canonical name in the base
 * DbConnectionStringBuilder, and then updates the field. Any accepted spelling is first resolved
 * through a static case-insensitive alias table to a Keywords value. That value's integer indexes
 * the static canonical-name array and selects a case in PerformAction, the one switch that sets,
 * reads or resets each keyword. Remove and Clear empty base entries and restore field defaults,
 * and Remove can take Authentication and ClientEncAlg out together, while a nested converter lets
 * designer serialization rebuild a builder from its connection string.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.ComponentModel.Design.Serialization;
  using System.Data.Common;
  using System.Globalization;
  using System.Reflection;
  using System.Security;
  using System.Threading;
  using IBM.Data.DB2Types;

  /// <summary>
  /// Adding a keyword takes five coordinated edits. Add a Keywords value below LastCount, put its
  /// canonical name at the same index in InitKeywords, and put every accepted spelling in InitHash.
  /// Add a backing field with a typed property whose setter calls SetValue with exactly that
  /// canonical name, and add a case in PerformAction covering set, get and reset. Values and Clear
  /// walk every index below LastCount through PerformAction, so an enum value without a case makes
  /// both of them throw from the default branch.
  /// </summary>
  [DefaultProperty("Database")]
  [TypeConverter(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]
  public sealed class DB2ConnectionStringBuilder : DbConnectionStringBuilder
  {
    /*Fields*/
    /// <summary>
    /// This fields resembles the ConnectionString Keywords which are actually being supported by the .NET Provider 
    /// </summary>
    private static readonly string[] _validKeywords;
    /// <summary>
    /// Dictionary containing the Keywords which are supported by the Provider 
    /// </summary>
    internal static readonly Dictionary<string, Keywords> _keywords;
    /// <summary>
    /// Stores the list of Keywords which are supported by the DB2ConnectionStringBuilder class 
    /// </summary>
    private static StringCollection _keysCollection = null;
    /// <summary>
    /// Used for locking while adding the keys to the _keysCollection 
    /// </summary>
    private static readonly object _keysCollnLockObj = new object();
    /// <summary>
    /// Stores whether the overriden version of constructor has been called or not. 
    /// </summary>
    private bool _bDoneConstructor = false;
    /*Instance Members which Directly Map to the connection string Keywords(default)*/
    private string _Database = null;
    /// <summary>
    /// String fields that start as null read back as an empty string, because the getters and the
    /// GetKeywordValue branch of PerformAction both map null to "". A fresh builder therefore
    /// reports "" for UserID while the base dictionary holds no User ID entry at all.
    /// </summary>
    private string _UserID = null;
    /// <summary>
    /// Holds the password in clear text. The tracing calls in the property and in PerformAction
    /// pass a fixed mask instead, but the getter and GetKeywordValue return this field unchanged.
    /// </summary>
    private string _Password = null;
    private string _Server = null;
    /// <summary>
    /// Pool sizes start at 0, their setters reject only negatives, and Reset restores 0, so 0 is
    /// both the default and the smallest value a caller may assign.
    /// </summary>
    private int _MinPoolSize = 0;
    private int _MaxPoolSize = 0;
    /// <summary>
    /// The connect timeout starts at 0. The setter accepts 0 through 32767 inclusive, so the
    /// default is itself a legal value.
    /// </summary>
    private int _ConnectTimeout = 0;
    /// <summary>
    /// Lifetime starts at 60, and the Reset branch of PerformAction repeats that 60. Changing one
    /// without the other would make Clear and Remove restore a different value than a new builder
    /// shows.
    /// </summary>
    private int _ConnectionLifetime = 60;
    private bool _ConnectionReset = false;
    /// <summary>
    /// Pooling, Enlist, ConnStrPwdEncrypt, DelimIdent, SkipSynonymProcessing and
    /// RetryParameterBindingOnError start true, and the other keyword flags start false. The Reset
    /// branches restore these same values.
    /// </summary>
    private bool _Pooling = true;
    private bool _Enlist = true;
    private bool _PersistSecurityInfo = false;
    private bool _ConnStrPwdEncrypt = true;
    private bool _EnsureDefaultDFRM = false;
    /// <summary>
    /// Starts at -1, and Reset restores -1, yet the QueryTimeout setter rejects anything below 0. A
    /// value of -1 can therefore only come from the default or a reset, never from a caller's
    /// assignment.
    /// </summary>
    private int _QueryTimeout = -1;
    private string _IsolationLevel = null;
    private string _CurrentSchema = null;
    private string _CLISchema = null;
    private string _SysSchema = null;
    private string _DBName = null;
    private string _TableType = null;
    private string _SchemaList = null;
    private int _MapDate = 0;
    private int _MapTime = 0;
    private int _MapTimestamp = 0;
    private int _StaticLatch = 0;
    private int _Graphic = 0;
    private int _ConvertToLong = 0;
    private string _Authentication = null;
    private string _Instance = null;
    private int _Interrupt = 0;
    /// <summary>
    /// Starts as an empty string rather than null. Its getter and GetKeywordValue return the field
    /// with no null check, and Reset puts "" back.
    /// </summary>
    private string _ServerType = "";
    private bool _HostVarParameters = false;
    private string _ClientEncAlg = null;
    /// <summary>
    /// Records whether Authentication was last assigned through its own property setter; Remove
    /// reads it to decide whether removing ClientEncAlg should also remove Authentication. When
    /// ClientEncAlg is set through the indexer, PerformAction assigns Authentication through that
    /// property first, which sets this flag. The ClientEncAlg property alone writes _Authentication
    /// directly and leaves the flag as it was.
    /// </summary>
    private bool bManSet_Authentication = false;
    private bool _DelimIdent = true;
    private string _TrustedContextSystemUserID = "";
    private string _TrustedContextSystemPassword = "";
    private string _TrustedContextUserRegistryName = "";
    private string _Security = "";
    private string _SSLClientKeystoredb = "";
    private string _SSLClientKeystash = "";
    private string _SSLClientLabel = "";
    private string _SSLClientKeystoreDBPassword = "";
    private string _ConcurrentAccessResolution = "";
    /// <summary>
    /// executionMode starts as "DYNAMIC" and captureMode as "OFF", and the Reset branches restore
    /// the same strings. A reset builder therefore reports these values rather than empty text.
    /// </summary>
    private string _executionMode = "DYNAMIC";
    private string _captureMode = "OFF";
    private string _pureQueryXML = "";
    private string _traceFile = "";
    private int _CodePage = 0;
    private string _WalletID = "";
    private string _WalletPwd = "";
    private string _StatementConcentrator = "";
    private bool _DisableCursorHold = false;
    private bool _RetrieveXmlInBinaryFormat = false;
    private bool _SkipSynonymProcessing = true;
    private string _DB2Explain = "";
    private string _ClientAccountingString = "";
    private string _ClientApplicationName = "";
    private string _ClientUserID = "";
    private string _ClientWorkstationName = "";
    private string _ProgramId = "";
    private string _ProgramName = "";
    private string _SessionTimeZone = "";
    /// <summary>
    /// Holds an enum value, not text. The FitHighPrecisionType getter returns whatever string
    /// nmpUtils produces for this value, while the base dictionary keeps the text the caller
    /// assigned.
    /// </summary>
    private CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
    private string _TargetPrincipal = "";
    private bool _RetryParameterBindingOnError = true;
    private int _ConnectNodeNumber = 0;
    private string _CurrentPackageSet = "";
    private string _InternalProperty9 = "";
    private string _CurrentSQLID = "";
    private string _NewPWD = "";
    private bool _allowDynamicSQL = false;
    private bool _capturedOnly = false;
    private bool _enableDynamicSQLReplacement = false;
    /// <summary>
    /// Starts at -1 and is restored to -1 by Reset. The setter performs no range check, so any int
    /// is stored.
    /// </summary>
    private int _maxNonParmSQL = -1;
    /// <summary>
    /// Starts as "NOT_SET". A value assigned through the indexer is upper-cased by PerformAction
    /// before it reaches the property, while a direct property assignment keeps the caller's
    /// casing.
    /// </summary>
    private string _sqlLiteralSubstitution = "NOT_SET";
    private string _traceLevel = "OFF";
    private string _propertiesGroupId = "";
    private string _pureQueryXmlRepository = "";
    private string _repositoryRequired = "";
    private bool _EnableEFCaseSensitivity = false;
    private string _ClientCorrelationToken = "";
    private string _CurrentFunctionPath = "";
    private string _SSLServerCertificate = "";
    private string _Db2dumpSQLCodes = "";
    private string _Db2DumpSQLCodesInterval = "";
    /// <summary>
    /// Starts as "" but Reset sets it to null. Both read back as "" because the getter and
    /// GetKeywordValue map null to an empty string.
    /// </summary>
    private string _LibraryList = "";

    /// <summary>
    /// Builds the canonical-name table, with one slot per Keywords value indexed by the enum's
    /// integer. Each slot holds the exact key text written to and removed from the base dictionary.
    /// The property setters pass these same strings literally to SetValue, so a name changed here
    /// must also change in its setter; otherwise Remove and ShouldSerialize would look for a key
    /// the setter never wrote.
    /// </summary>
    private static string[] InitKeywords()
    {
      // Sized by LastCount, the enum member after the last real keyword, so the array length
      // equals the number of keywords and bounds the loops in Values and Clear.
      string[] k = new string[(int)Keywords.LastCount];

      //Connection Keys
      k[(int)Keywords.Database] = "Database";
      // The canonical name contains a space, so the base dictionary, and the ConnectionString
      // built from it, holds "User ID" even when the caller wrote uid or UserID.
      k[(int)Keywords.User_ID] = "User ID";
      k[(int)Keywords.Password] = "Password";
      k[(int)Keywords.Server] = "Server";
      /*Pooling Keywords*/
      k[(int)Keywords.ConnectionLifetime] = "Connection Lifetime";
      k[(int)Keywords.ConnectionReset] = "Connection Reset";
      k[(int)Keywords.Enlist] = "Enlist";
      k[(int)Keywords.MaxPoolSize] = "Max Pool Size";
      k[(int)Keywords.MinPoolSize] = "Min Pool Size";
      // Stored with spaces; the alias table also accepts PersistSecurityInfo written without
      // spaces.
      k[(int)Keywords.PersistSecurityInfo] = "Persist Security Info";
      // Hidden from property grids by Browsable(false) on its property, but otherwise a normal
      // keyword with a slot here and a case in PerformAction.
      k[(int)Keywords.ConnStrPwdEncrypt] = "ConnStrPwdEncrypt";
      k[(int)Keywords.EnsureDefaultDFRM] = "EnsureDefaultDFRM";
      k[(int)Keywords.Pooling] = "Pooling";
      /*Additional Keywords*/
      k[(int)Keywords.Connect_Timeout] = "Connect Timeout";
      // Canonical without a space, while "Query Timeout" is accepted only as an alias and is never
      // written back.
      k[(int)Keywords.QueryTimeout] = "QueryTimeout";
      k[(int)Keywords.IsolationLevel] = "IsolationLevel";
      k[(int)Keywords.CurrentSchema] = "CurrentSchema";
      k[(int)Keywords.CLISchema] = "CLISchema";
      k[(int)Keywords.SysSchema] = "SysSchema";
      k[(int)Keywords.DBName] = "DBName";
      k[(int)Keywords.TableType] = "TableType";
      k[(int)Keywords.SchemaList] = "SchemaList";
      // MapDate, MapTime and MapTimestamp have single spellings, and their setters accept only 0,
      // 1 or 2.
      k[(int)Keywords.MapDate] = "MapDate";
      k[(int)Keywords.MapTime] = "MapTime";
      k[(int)Keywords.MapTimestamp] = "MapTimestamp";
      k[(int)Keywords.StaticLatch] = "StaticLatch";
      k[(int)Keywords.Graphic] = "Graphic";
      k[(int)Keywords.ConvertToLong] = "ConvertToLong";
      /*Password Encryption*/
      k[(int)Keywords.Authentication] = "Authentication";
      /*Cataloged database*/
      k[(int)Keywords.Instance] = "Instance";
      k[(int)Keywords.Interrupt] = "Interrupt";
      /*Server Type*/
      k[(int)Keywords.ServerType] = "ServerType";
      k[(int)Keywords.HostVarParameters] = "HostVarParameters";
      k[(int)Keywords.ClientEncAlg] = "ClientEncAlg";
      /*Use Delimited Id*/
      k[(int)Keywords.DelimIdent] = "DelimIdent";
      /*Trusted Context Keywords*/
      k[(int)Keywords.TrustedContextSystemUserID] = "TrustedContextSystemUserID";
      // One of the five keywords whose value PerformAction replaces with asterisks before tracing.
      k[(int)Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword";
      k[(int)Keywords.TrustedContextUserRegistryName] = "TrustedContextUserRegistryName";
      /*Client Confidentiality*/
      k[(int)Keywords.Security] = "Security";
      k[(int)Keywords.SSLClientKeystoredb] = "SSLClientKeystoredb";
      k[(int)Keywords.SSLClientKeystash] = "SSLClientKeystash";
      k[(int)Keywords.SSLClientLabel] = "SSLClientLabel";
      k[(int)Keywords.SSLClientKeystoreDBPassword] = "SSLClientKeystoreDBPassword";
      /*cursor handling in embedded sql*/
      k[(int)Keywords.ConcurrentAccessResolution] = "ConcurrentAccessResolution";
      /*pureQuery*/
      k[(int)Keywords.executionMode] = "executionMode";
      k[(int)Keywords.captureMode] = "captureMode";
      k[(int)Keywords.pureQueryXML] = "pureQueryXML";
      k[(int)Keywords.traceFile] = "traceFile";
      /*CodePage */
      k[(int)Keywords.CodePage] = "CodePage";
      /* KeyStore Key Management */
      k[(int)Keywords.WalletID] = "WalletID";
      // WalletPwd is also masked in PerformAction's trace and in its own property's trace calls.
      k[(int)Keywords.WalletPwd] = "WalletPwd";
      k[(int)Keywords.StatementConcentrator] = "StatementConcentrator";
      k[(int)Keywords.DisableCursorHold] = "DisableCursorHold";
      k[(int)Keywords.RetrieveXmlInBinaryFormat] = "RetrieveXmlInBinaryFormat";
      k[(int)Keywords.SkipSynonymProcessing] = "SkipSynonymProcessing";
      k[(int)Keywords.DB2Explain] = "DB2Explain";
      k[(int)Keywords.ClientAccountingString] = "ClientAccountingString";
      k[(int)Keywords.ClientApplicationName] = "ClientApplicationName";
      k[(int)Keywords.ClientUserID] = "ClientUserID";
      k[(int)Keywords.ClientWorkstationName] = "ClientWorkstationName";
      k[(int)Keywords.ProgramId] = "ProgramId";
      k[(int)Keywords.ProgramName] = "ProgramName";
      /* SessionTimeZone for TimeStampTZ */
      k[(int)Keywords.SessionTimeZone] = "SessionTimeZone";
      // This keyword's text is kept in the base dictionary as assigned, while the field holds an
      // enum converted by nmpUtils.
      k[(int)Keywords.FitHighPrecisionType] = "FitHighPrecisionType";
      k[(int)Keywords.TargetPrincipal] = "TargetPrincipal";
      k[(int)Keywords.RetryParameterBindingOnError] = "RetryParameterBindingOnError";
      k[(int)Keywords.ConnectNodeNumber] = "ConnectNodeNumber";
      k[(int)Keywords.CurrentPackageSet] = "CurrentPackageSet";
      k[(int)Keywords.InternalProperty9] = "InternalProperty9";
      k[(int)Keywords.CurrentSQLID] = "CurrentSQLID";
      k[(int)Keywords.NewPWD] = "NewPWD";
      /* pureQuery keywords */
      k[(int)Keywords.allowDynamicSQL] = "allowDynamicSQL";
      k[(int)Keywords.capturedOnly] = "capturedOnly";
      k[(int)Keywords.enableDynamicSQLReplacement] = "enableDynamicSQLReplacement";
      k[(int)Keywords.maxNonParmSQL] = "maxNonParmSQL";
      k[(int)Keywords.sqlLiteralSubstitution] = "sqlLiteralSubstitution";
      k[(int)Keywords.traceLevel] = "traceLevel";
      k[(int)Keywords.propertiesGroupId] = "propertiesGroupId";
      k[(int)Keywords.pureQueryXmlRepository] = "pureQueryXmlRepository";
      k[(int)Keywords.repositoryRequired] = "repositoryRequired";
      /* ClientCorrelationToken */
      k[(int)Keywords.ClientCorrelationToken] = "ClientCorrelationToken";
      /* EF Case Sensitivity */
      k[(int)Keywords.EnableEFCaseSensitivity] = "EnableEFCaseSensitivity";
      /* CurrentFunctionPath to specify function resolution order */
      k[(int)Keywords.CurrentFunctionPath] = "CurrentFunctionPath";
      // SSLServerCertificate for ssl connection to the server
      k[(int)Keywords.SSLServerCertificate] = "SSLServerCertificate";
      k[(int)Keywords.Db2dumpSQLCodes] = "Db2dumpSQLCodes";
      k[(int)Keywords.Db2DumpSQLCodesInterval] = "Db2DumpSQLCodesInterval";
      // LibraryList is the last keyword, at index 86, one below LastCount.
      k[(int)Keywords.LibraryList] = "LibraryList";
      // Stored once by the static constructor in a readonly field. Nothing in this class writes to
      // the array afterwards; Keys copies it instead.
      return k;
    }

    /// <summary>
    /// Builds the lookup from every accepted keyword spelling to its Keywords value. Several
    /// spellings can map to one value, which is how uid, UserID and User ID all reach the same
    /// field and the same base key. A spelling missing here is rejected by the indexer and ignored
    /// by Remove, ShouldSerialize and TryGetValue.
    /// </summary>
    private static Dictionary<string, Keywords> InitHash()
    {
      // InvariantCultureIgnoreCase lets "DATABASE" and "database" both match the Database entry.
      // Because case is ignored, Add throws ArgumentException if two spellings differ only in
      // case. An exception here fails the static constructor and makes the whole type unusable.
      Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(102, StringComparer.InvariantCultureIgnoreCase);

      //Connection Keys
      hash.Add("Database", Keywords.Database);
      // Three spellings for the user ID, each resolving to User_ID and each written back under the
      // canonical "User ID".
      hash.Add("UserID", Keywords.User_ID);
      hash.Add("User ID", Keywords.User_ID);
      hash.Add("uid", Keywords.User_ID);
      hash.Add("Password", Keywords.Password);
      // pwd is an alias for Password, so builder["pwd"] = "x" ends as the base entry Password=x.
      hash.Add("pwd", Keywords.Password);
      hash.Add("Server", Keywords.Server);
      /*Pooling Keywords*/
      hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
      hash.Add("Connection Reset", Keywords.ConnectionReset);
      hash.Add("Enlist", Keywords.Enlist);
      hash.Add("Max Pool Size", Keywords.MaxPoolSize);
      hash.Add("Min Pool Size", Keywords.MinPoolSize);
      // Both the compact and the spaced form resolve to the same value; only the spaced form is
      // stored.
      hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
      hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
      hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
      hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
      hash.Add("Pooling", Keywords.Pooling);
      /*Additional Keywords*/
      hash.Add("ConnectTimeout", Keywords.Connect_Timeout);
      hash.Add("Connect Timeout", Keywords.Connect_Timeout);
      hash.Add("Connection Timeout", Keywords.Connect_Timeout);
      hash.Add("QueryTimeout", Keywords.QueryTimeout);
      // The spaced form is only an alias here; the canonical key is QueryTimeout.
      hash.Add("Query Timeout", Keywords.QueryTimeout);
      hash.Add("IsolationLevel", Keywords.IsolationLevel);
      hash.Add("Isolation Level", Keywords.IsolationLevel);
      hash.Add("CurrentSchema", Keywords.CurrentSchema);
      hash.Add("Current Schema", Keywords.CurrentSchema);
      hash.Add("CLISchema", Keywords.CLISchema);
      hash.Add("SysSchema", Keywords.SysSchema);
      hash.Add("DBName", Keywords.DBName);
      hash.Add("TableType", Keywords.TableType);
      hash.Add("SchemaList", Keywords.SchemaList);
      hash.Add("MapDate", Keywords.MapDate);
      hash.Add("MapTime", Keywords.MapTime);
      hash.Add("MapTimestamp", Keywords.MapTimestamp);
      hash.Add("StaticLatch", Keywords.StaticLatch);
      hash.Add("Graphic", Keywords.Graphic);
      hash.Add("ConvertToLong", Keywords.ConvertToLong);
      /*Password Encryption*/
      hash.Add("Authentication", Keywords.Authentication);
      /*Cataloged database*/
      hash.Add("Instance", Keywords.Instance);
      hash.Add("Interrupt", Keywords.Interrupt);
      /*Server Type*/
      hash.Add("ServerType", Keywords.ServerType);
      hash.Add("HostVarParameters", Keywords.HostVarParameters);
      hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
      /*Use Delimited Id*/
      hash.Add("DelimIdent", Keywords.DelimIdent);
      /*Trusted Context Keywords*/
      hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
      // Each trusted-context keyword has three spellings: the compact name, a spaced form and a
      // short abbreviation, all mapping to one value.
      hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
      hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
      hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
      hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
      hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
      hash.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
      hash.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
      hash.Add("tcurn", Keywords.TrustedContextUserRegistryName);
      /*Client Confidentiality*/
      hash.Add("Security", Keywords.Security);
      hash.Add("SSLClientKeystoredb", Keywords.SSLClientKeystoredb);
      hash.Add("SSLClientKeystash", Keywords.SSLClientKeystash);
      hash.Add("SSLClientLabel", Keywords.SSLClientLabel);
      hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
      /*cursor handling in embedded sql*/
      hash.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);
      /*pureQuery*/
      hash.Add("executionMode", Keywords.executionMode);
      hash.Add("captureMode", Keywords.captureMode);
      hash.Add("pureQueryXML", Keywords.pureQueryXML);
      hash.Add("traceFile", Keywords.traceFile);
      /* Codepage */
      hash.Add("CodePage", Keywords.CodePage);
      /* KeyStore Key Management */
      hash.Add("WalletID", Keywords.WalletID);
      hash.Add("WalletPwd", Keywords.WalletPwd);
      hash.Add("StatementConcentrator", Keywords.StatementConcentrator);
      hash.Add("DisableCursorHold", Keywords.DisableCursorHold);
      hash.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
      hash.Add("SkipSynonymProcessing", Keywords.SkipSynonymProcessing);
      hash.Add("DB2Explain", Keywords.DB2Explain);
      hash.Add("ClientAccountingString", Keywords.ClientAccountingString);
      hash.Add("ClientApplicationName", Keywords.ClientApplicationName);
      hash.Add("ClientUserID", Keywords.ClientUserID);
      hash.Add("ClientWorkstationName", Keywords.ClientWorkstationName);
      hash.Add("ProgramId", Keywords.ProgramId);
      hash.Add("ProgramName", Keywords.ProgramName);
      /* SessionTimeZone for TimeStampWithTimeZone */
      hash.Add("SessionTimeZone", Keywords.SessionTimeZone);
      hash.Add("FitHighPrecisionType", Keywords.FitHighPrecisionType);
      hash.Add("TargetPrincipal", Keywords.TargetPrincipal);
      hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
      hash.Add("ConnectNodeNumber", Keywords.ConnectNodeNumber);
      hash.Add("CurrentPackageSet", Keywords.CurrentPackageSet);
      hash.Add("InternalProperty9", Keywords.InternalProperty9);
      hash.Add("CurrentSQLID", Keywords.CurrentSQLID);
      hash.Add("NewPWD", Keywords.NewPWD);
      /* pureQuery keywords */
      hash.Add("allowDynamicSQL", Keywords.allowDynamicSQL);
      hash.Add("capturedOnly", Keywords.capturedOnly);
      hash.Add("enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement);
      hash.Add("maxNonParmSQL", Keywords.maxNonParmSQL);
      hash.Add("sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution);
      hash.Add("traceLevel", Keywords.traceLevel);
      hash.Add("propertiesGroupId", Keywords.propertiesGroupId);
      hash.Add("pureQueryXmlRepository", Keywords.pureQueryXmlRepository);
      hash.Add("repositoryRequired", Keywords.repositoryRequired);
      /* ClientCorrelationToken */
      hash.Add("ClientCorrelationToken", Keywords.ClientCorrelationToken);
      /* EF Case Sensitivity */
      hash.Add("EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity);
      /* CurrentFunctionPath to specify function resolution order */
      hash.Add("CurrentFunctionPath", Keywords.CurrentFunctionPath);
      // SSLServerCertificate for ssl connection to the server 
      hash.Add("SSLServerCertificate", Keywords.SSLServerCertificate);
      hash.Add("Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes);
      hash.Add("Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval);
      // LibraryList has a single spelling, identical to its canonical name.
      hash.Add("LibraryList", Keywords.LibraryList);
      // Returned to the static constructor and never added to afterwards, so every instance reads
      // one fixed table.
      return hash;
    }

    /// <summary>
    /// Fills both static tables once, before the first instance is created or any static member is
    /// used. Every instance member depends on both being complete, and _validKeywords must be ready
    /// before anything indexes it.
    /// </summary>
    static DB2ConnectionStringBuilder()
    {
      _validKeywords = InitKeywords();
      _keywords = InitHash();
    }

    /// <summary>
    /// Builds an empty builder by chaining to the string constructor with null. The null skips the
    /// ConnectionString assignment, so all fields keep their initializer defaults and the base
    /// dictionary starts empty.
    /// </summary>
    public DB2ConnectionStringBuilder()
      : this(null)
    {
      // These trace blocks run only while tracing is on and runtime shutdown has not begun.
      // Nothing the member returns or stores depends on them.
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry(446890446u);
      }
      // Already set by the chained constructor; from here on, Clear also resets the typed fields.
      _bDoneConstructor = true;
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit(446890446u, 0, 0ul);
      }
    }

    /// <summary>
    /// Builds a builder from an existing connection string. The string is parsed through the base
    /// ConnectionString setter, so each pair passes through this class's indexer, its alias lookup
    /// and its setter validation.
    /// </summary>
    public DB2ConnectionStringBuilder(string connectionString)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        // The trace receives the string as returned by
        // DB2Connection.RemoveConnectionStringPassword rather than the raw argument.
        DB2Trace.PDEntry1(446890447u, 6u, 0, DB2Connection.RemoveConnectionStringPassword(connectionString, true));
      }
      // Null and empty strings skip parsing and leave the builder at its defaults.
      if (connectionString != null && connectionString.Length > 0)
      {
        // The base setter clears the builder and then assigns each parsed pair through this
        // class's indexer, so an unknown keyword or invalid value throws here and the constructor
        // fails. That Clear runs while _bDoneConstructor is still false, so its reset loop is
        // skipped and the field initializers serve as the defaults.
        ConnectionString = connectionString;
      }
      // Marks construction as complete, so later Clear calls also restore every typed field.
      _bDoneConstructor = true;
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit(446890447u, 0, 0ul);
      }
    }

    /*** Indexer Overrides(GET & SET) ***/
    public override object this[string keyword]
    {
      // Resolves the spelling to a Keywords value and returns the typed field value, boxed: a bool
      // for Pooling, an int for Connect Timeout, a string for Database. Unlike a plain dictionary,
      // a known keyword that is absent from the connection string still returns its default, and
      // unset string keywords come back as an empty string.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890569u, 6u, 0, keyword);
        }
        // GetIndex throws before GetKeywordValue runs, so null or unknown spellings never reach
        // the PerformAction switch.
        object k = GetKeywordValue(GetIndex(keyword));
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890569u, 0, 0ul);
        }
        return k;
      }
      // A non-null value is converted and routed through the matching typed property, so the
      // indexer and the property apply the same validation. A null value removes the keyword
      // instead of storing anything.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890570u, 6u, 0, keyword);
        }

        if (value != null)
        {
          // A null keyword or an unknown spelling throws here, before any state changes.
          Keywords index = GetIndex(keyword);
          /* Above function will raise an error if the keyword is not valid. */
          PerformAction(index, value, ActionType.SetKeyword);
        }
        else
        {
          // Removal goes through Remove, which returns false for an unknown spelling instead of
          // throwing. As a result, builder["bogus"] = null is silently ignored, while
          // builder["bogus"] = "x" throws from GetIndex.
          Remove(keyword);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890570u, 0, 0ul);
        }
      }
    }

    /*** Properties ***/

    /*****************************/
    /*** "Source" Category ***/
    /**************************/
    /// <summary>
    /// The DB2 Database Name
    /// </summary>
    [DisplayName("Database")]
    [RefreshProperties(RefreshProperties.All)]
    [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
    [ResDescription("DB2ConnectionStringBuilder_Database")]
    public string Database
    {
      // Null means never set, or reset by Remove or Clear, and the getter reports it as "". An
      // empty value therefore looks the same as an absent one here; ShouldSerialize tells the two
      // apart because it checks the base entry.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890575u);
        }
        string s = (null != _Database) ? _Database : "";
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890575u, 0, 0ul, 6u, 0, s);
        }
        return s;
      }
      // SetValue runs before the field assignment and throws on null, so a rejected null leaves
      // both the base entry and _Database unchanged. Clearing the keyword has to go through Remove
      // or the indexer with null.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890576u, 6u, 0, value);
        }

        // "Database" is both the property name and the canonical key in _validKeywords.
        SetValue("Database", value);
        _Database = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890576u, 0, 0ul);
        }
      }
    }

    /// <summary>
    /// The DB2 Database server username 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.User_ID"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_UserID")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("UserID")]
    public string UserID
    {
      // Same null-to-empty rule as Database. The field and the base entry "User ID" are written
      // together by the setter below.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890448u);
        }
        string s = (null != _UserID) ? _UserID : "";
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890448u, 0, 0ul, 6u, 0, s);
        }
        return s;
      }
      // All three alias spellings end up here when assigned through the indexer, after
      // ConvertToString has turned the value into text.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890449u, 6u, 0, value);
        }

        // This literal must equal the User_ID slot in _validKeywords. Remove and ShouldSerialize
        // look up that slot, so a mismatch would leave a stale base key behind.
        SetValue("User ID", value);
        _UserID = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890448u, 0, 0ul);
        }
      }
    }//UserID

    /// <summary>
    /// The DB2 Database user password 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Password"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_Password")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Password")]
    [PasswordPropertyText(true)]
    public string Password
    {
      // Returns the clear password, or "" when unset. The exit trace is given a fixed mask instead
      // of the value.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890573u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890573u, 0, 0ul, 6u, 0, "******");
        }
        return (null != _Password) ? _Password : "";
      }
      // The trace receives the mask, not value; the base dictionary and the field receive the real
      // text.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890574u, 6u, 0, "******");
        }

        // Stored under "Password" even when the caller used the pwd alias, so ConnectionString
        // shows the canonical name.
        SetValue("Password", value);
        _Password = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890574u, 0, 0ul);
        }
      }
    }//Password

    /// <summary>
    /// The DB2 (remote Db2 )Database Server 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Server"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
    [ResDescription("DB2ConnectionStringBuilder_Server")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Server")]
    public string Server
    {
      // Unset reads as "". The exit trace receives the raw field, which may be null, while the
      // caller gets the mapped value.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890577u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890577u, 0, 0ul, 6u, 0, _Server);
        }
        return (_Server != null) ? _Server : "";
      }
      // No format check is made on the server text; any non-null string is accepted and stored in
      // the base dictionary as given.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890578u, 6u, 0, value);
        }

        SetValue("Server", value);
        _Server = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890578u, 0, 0ul);
        }
      }
    }//Server

    /*****************************/
    /*** "Pooling" Category ***/
    /***************************/
    /// <summary>
    ///  Enables and disables the connection pooling 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Pooling"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_Pooling")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Pooling")]
    public bool Pooling
    {
      // Defaults to true, so a builder with no Pooling entry still reports pooling on.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890579u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890579u, 0, 0ul, 34u, 0, _Pooling);
        }
        return _Pooling;
      }
      // Through the indexer, "yes", "on", "1", "true" or the int 1 all arrive here as true after
      // ConvertToBoolean.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890580u, 6u, 0, value);
        }

        // SetValue(bool) writes "True" or "False", so Pooling = false appears in ConnectionString
        // as Pooling=False.
        SetValue("Pooling", value);
        _Pooling = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890580u, 0, 0ul);
        }
      }
    }//Pooling

    /// <summary>
    ///  Minimum Pool Size 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Min_Pool_Size"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_MinPoolSize")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Min Pool Size")]
    public int MinPoolSize
    {
      // 0 by default; the getter returns the field directly with no fallback.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890581u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890581u, 0, 0ul, 13u, 0, _MinPoolSize);
        }
        return _MinPoolSize;
      }
      // Values arrive here as int. Indexer text such as "5" has already been converted by
      // ConvertToInt32.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890582u, 13u, 0, value);
        }

        // Only negatives are rejected. -1 throws before SetValue, leaving the base entry and the
        // field as they were, while 0 and any positive value pass.
        if (value < 0)
        {
          throw ADP.InvalidConnectionOption("Min Pool Size");
        }

        // The int is turned into text by SetValue with a null format provider, so the current
        // culture's number format applies.
        SetValue("Min Pool Size", value);
        _MinPoolSize = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890582u, 0, 0ul);
        }
      }
    }//MinPoolSize

    /// <summary>
    ///  Maximum Pool Size 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Max_Pool_Size"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_MaxPoolSize")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Max Pool Size")]
    public int MaxPoolSize
    {
      // Defaults to 0, the same value Reset restores.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890583u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890583u, 0, 0ul, 13u, 0, _MaxPoolSize);
        }
        return _MaxPoolSize;
      }
      // Validated on sign only, the same way as MinPoolSize.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890584u, 13u, 0, value);
        }

        // For example, -5 throws, while 0 and 100 are stored.
        if (value < 0)
        {
          throw ADP.InvalidConnectionOption("Max Pool Size");
        }

        // Written under the spaced key "Max Pool Size", which is also the only spelling the alias
        // table accepts.
        SetValue("Max Pool Size", value);
        _MaxPoolSize = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890584u, 0, 0ul);
        }
      }
    }//MaxPoolSize

    /// <summary>
    ///  Connection Reset
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Connection_Reset"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_ConnectionReset")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connection Reset")]
    public bool ConnectionReset
    {
      // False unless set, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890587u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890587u, 0, 0ul, 34u, 0, _ConnectionReset);
        }
        return _ConnectionReset;
      }
      // Any bool is accepted. Through the indexer, ConvertToBoolean supplies it from text such as
      // "off" or "true".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890588u, 34u, 0, value);
        }

        // The canonical key has a space: "Connection Reset".
        SetValue("Connection Reset", value);
        _ConnectionReset = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890588u, 0, 0ul);
        }
      }
    }//ConnectionReset

    /// <summary>
    ///  Connection Lifetime
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Connection_Lifetime"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_ConnectionLifetime")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connection Lifetime")]
    public int ConnectionLifeTime
    {
      // Starts at 60 and returns to 60 on Reset, not to 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890589u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890589u, 0, 0ul, 13u, 0, _ConnectionLifetime);
        }
        return _ConnectionLifetime;
      }
      // The property name differs in case from the keyword text "Connection Lifetime"; only the
      // canonical text goes into the base dictionary.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890590u, 13u, 0, value);
        }

        // The lower bound is -1, not 0: -1 and 0 pass and -2 throws. There is no upper bound.
        if (value < -1)
        {
          throw ADP.InvalidConnectionOption("Connection Lifetime");
        }
        SetValue("Connection Lifetime", value);
        _ConnectionLifetime = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890590u, 0, 0ul);
        }
      }
    }//ConnectionLifetime

    /// <summary>
    ///  Enlist
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Enlist"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
    [ResDescription("DB2ConnectionStringBuilder_Enlist")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Enlist")]
    [Browsable(false)]
    public bool Enlist
    {
      // Defaults to true. Browsable(false) hides it from property grids, but it is fully settable
      // in code and through the indexer.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890591u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890591u, 0, 0ul, 34u, 0, _Enlist);
        }
        return _Enlist;
      }
      // Stored as "True" or "False" text under "Enlist".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890592u, 34u, 0, value);
        }

        SetValue("Enlist", value);
        _Enlist = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890592u, 0, 0ul);
        }
      }
    }//Enlist

    /*****************************/
    /*** "Security" Category ***/
    /**************************/
    /// <summary>
    ///  PersistSecurityInfo
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.PersistSecurityInfo"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_PersistSecurityInfo")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("PersistSecurityInfo")]
    public bool PersistSecurityInfo
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890593u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890593u, 0, 0ul, 34u, 0, _PersistSecurityInfo);
        }
        return _PersistSecurityInfo;
      }
      // Both PersistSecurityInfo and "Persist Security Info" reach this setter through the
      // indexer.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890594u, 34u, 0, value);
        }

        // The spaced form is the canonical base key.
        SetValue("Persist Security Info", value);
        _PersistSecurityInfo = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890594u, 0, 0ul);
        }
      }
    }//PersistSecurityInfo

    /// <summary>
    ///  ConnStrPwdEncrypt
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ConnStrPwdEncrypt"/><br/>
    /// </remarks>
    [Browsable(false)]
    public bool ConnStrPwdEncrypt
    {
      // Defaults to true, and Reset restores true.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890595u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890595u, 0, 0ul, 34u, 0, _ConnStrPwdEncrypt);
        }
        return _ConnStrPwdEncrypt;
      }
      // No validation beyond the bool conversion that indexer callers go through.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890596u, 34u, 0, value);
        }

        SetValue("ConnStrPwdEncrypt", value);
        _ConnStrPwdEncrypt = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890596u, 0, 0ul);
        }
      }
    }//ConnStrPwdEncrypt

    /// <summary>
    ///  EnsureDefaultDFRM
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.EnsureDefaultDFRM"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_EnsureDefaultDFRM")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("EnsureDefaultDFRM")]
    public bool EnsureDefaultDFRM
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890597u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890597u, 0, 0ul, 34u, 0, _EnsureDefaultDFRM);
        }
        return _EnsureDefaultDFRM;
      }
      // Stored under its single spelling, with no other rule.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890598u, 34u, 0, value);
        }

        SetValue("EnsureDefaultDFRM", value);
        _EnsureDefaultDFRM = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890598u, 0, 0ul);
        }
      }
    }//EnsureDefaultDFRM


    /*****************************/
    /*** "Initialization" Category ***/
    /**************************/
    /// <summary>
    ///  Connection Timeout 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Connection_Timeout"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_ConnectionTimeout")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connect Timeout")]
    public int Connect_Timeout
    {
      // Defaults to 0, which the setter also accepts.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890585u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890585u, 0, 0ul, 13u, 0, _ConnectTimeout);
        }
        return _ConnectTimeout;
      }
      // Reached from three alias spellings. PerformAction may hand in a truncated double here; see
      // its Connect_Timeout case.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890586u, 13u, 0, value);
        }

        // The range is 0 to 32767 inclusive: 32767 passes, and 32768 or -1 throws before the base
        // dictionary changes.
        if (value < 0 || value > 32767)
        {
          throw ADP.InvalidConnectionOption("Connect Timeout");
        }

        // The canonical key is "Connect Timeout", whichever alias supplied the value.
        SetValue("Connect Timeout", value);
        _ConnectTimeout = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890586u, 0, 0ul);
        }
      }
    }//ConnectTimeout

    /// <summary>
    ///  QueryTimeout
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.QueryTimeout"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_QueryTimeout")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("QueryTimeout")]
    public int QueryTimeout
    {
      // Returns -1 until a value is set, a default that lies outside what the setter accepts.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891105u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891105u, 0, 0ul, 13u, 0, _QueryTimeout);
        }
        return _QueryTimeout;
      }
      // Accepts 0 and above.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891106u, 13u, 0, value);
        }

        // For example, a caller assigning -1 gets an exception, even though -1 is the default.
        if (value < 0)
        {
          throw ADP.InvalidConnectionOption("QueryTimeout");
        }

        // The canonical key is QueryTimeout, without a space.
        SetValue("QueryTimeout", value);
        _QueryTimeout = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891106u, 0, 0ul);
        }
      }
    }//QueryTimeout

    /// <summary>
    ///  IsolationLevel 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Isolation_Level"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_IsolationLevel")]
    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("IsolationLevel")]
    public string IsolationLevel
    {
      // Unset reads as "". The exit trace receives the raw field, which may be null.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890599u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890599u, 0, 0ul, 6u, 0, _IsolationLevel);
        }
        return (_IsolationLevel != null) ? _IsolationLevel : "";
      }
      // The text is not checked against any list of levels; any non-null string is stored.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446890600u, 6u, 0, value);
        }

        // Both the IsolationLevel and the "Isolation Level" spellings end up under this key.
        SetValue("IsolationLevel", value);
        _IsolationLevel = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890600u, 0, 0ul);
        }
      }
    }//IsolationLevel

    /// <summary>
    ///  The CurrentSchema 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="NetFxResource.Keyword.Current_Schema"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_CurrentSchema")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentSchema")]
    public string CurrentSchema
    {
      // Uses the same null-to-empty mapping as the other strings that start as null.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891107u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891107u, 0, 0ul, 6u, 0, _CurrentSchema);
        }
        return (_CurrentSchema != null) ? _CurrentSchema : "";
      }
      // No validation here; only null is rejected, by SetValue.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891108u, 6u, 0, value);
        }

        SetValue("CurrentSchema", value);
        _CurrentSchema = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891108u, 0, 0ul);
        }
      }
    }//CurrentSchema


    /*****************************/
    /* "SchemaKeywords" Category */
    /*****************************/

    /// <summary>
    ///  CLISchema 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.CLISchema"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_CLISchema")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CLISchema")]
    public string CLISchema
    {
      // Null until set; reported as "" both here and by GetKeywordValue.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891109u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891109u, 0, 0ul, 6u, 0, _CLISchema);
        }
        return (_CLISchema != null) ? _CLISchema : "";
      }
      // Any non-null text is stored under "CLISchema", the only spelling accepted.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891110u, 6u, 0, value);
        }

        SetValue("CLISchema", value);
        _CLISchema = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891110u, 0, 0ul);
        }
      }
    }//CLISchema

    /// <summary>
    ///  SysSchema 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SysSchema"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_SysSchema")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SysSchema")]
    public string SysSchema
    {
      // Null until set or after a reset, and read back as "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891111u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891111u, 0, 0ul, 6u, 0, _SysSchema);
        }
        return (_SysSchema != null) ? _SysSchema : "";
      }
      // Any non-null text is stored under "SysSchema".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891112u, 6u, 0, value);
        }

        SetValue("SysSchema", value);
        _SysSchema = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891112u, 0, 0ul);
        }
      }
    }//SysSchema

    /// <summary>
    ///  DBName 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.DBName"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_DBName")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DBName")]
    public string DBName
    {
      // Null until set or after a reset, and read back as "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891113u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891113u, 0, 0ul, 6u, 0, _DBName);
        }
        return (_DBName != null) ? _DBName : "";
      }
      // Any non-null text is stored under "DBName", its only spelling.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891114u, 6u, 0, value);
        }

        SetValue("DBName", value);
        _DBName = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891114u, 0, 0ul);
        }
      }
    }//DBName

    /// <summary>
    ///  TableType 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.TableType"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_TableType")]
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TableType")]
    public string TableType
    {
      // Null until set, and read back as "". Browsable(false) keeps it out of property grids.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891115u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891115u, 0, 0ul, 6u, 0, _TableType);
        }
        return (_TableType != null) ? _TableType : "";
      }
      // Any non-null text is stored under "TableType".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891116u, 6u, 0, value);
        }

        SetValue("TableType", value);
        _TableType = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891116u, 0, 0ul);
        }
      }
    }//TableType

    /// <summary>
    ///  SchemaList 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SchemaList"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_SchemaList")]
    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SchemaList")]
    public string SchemaList
    {
      // Null until set or after a reset, and read back as "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891117u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891117u, 0, 0ul, 6u, 0, _SchemaList);
        }
        return (_SchemaList != null) ? _SchemaList : "";
      }
      // Any non-null text is stored, with no parsing of the list it holds.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891118u, 6u, 0, value);
        }

        SetValue("SchemaList", value);
        _SchemaList = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891118u, 0, 0ul);
        }
      }
    }//SchemaList


    /// <summary>
    /// Shown with the schema keywords in property grids. It is a plain text keyword whose only rule
    /// is the null rejection in SetValue.
    /// </summary>
    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("LibraryList")]
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_LibraryList")]
    public string LibraryList
    {
      // Maps null to "", which matters because Reset sets this field to null even though it starts
      // as "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891823u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891823u, 0, 0ul, 6u, 0, _LibraryList);
        }
        return (_LibraryList != null) ? _LibraryList : "";
      }

      // Any non-null text is stored under "LibraryList", its single spelling.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891824u, 6u, 0, value);
        }
        SetValue("LibraryList", value);
        _LibraryList = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891824u, 0, 0ul);
        }
      }
    }

    /// <summary>
    ///  MapDate
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.MapDate"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_MapDate")]
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapDate")]
    public int MapDate
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891121u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891121u, 0, 0ul, 13u, 0, _MapDate);
        }
        return _MapDate;
      }
      // Values come in as int; indexer text is parsed first by ConvertToInt32.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891122u, 13u, 0, value);
        }

        // Only 0, 1 and 2 pass. For example, 3 or -1 throws before the base dictionary or the
        // field changes.
        if (value != 0 && value != 1 && value != 2)
        {
          throw ADP.InvalidConnectionOption("MapDate");
        }

        // Stored as text, for example "2", under "MapDate".
        SetValue("MapDate", value);
        _MapDate = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891122u, 0, 0ul);
        }
      }
    }//MapDate

    /// <summary>
    ///  MapTime
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.MapTime"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_MapTime")]
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapTime")]
    public int MapTime
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891123u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891123u, 0, 0ul, 13u, 0, _MapTime);
        }
        return _MapTime;
      }
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891124u, 13u, 0, value);
        }

        // Same rule as MapDate: only 0, 1 or 2 is accepted.
        if (value != 0 && value != 1 && value != 2)
        {
          throw ADP.InvalidConnectionOption("MapTime");
        }

        SetValue("MapTime", value);
        _MapTime = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891124u, 0, 0ul);
        }
      }
    }//MapTime

    /// <summary>
    ///  MapTimestamp
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.MapTimestamp"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
    [ResDescription("DB2ConnectionStringBuilder_MapTimestamp")]
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapTimestamp")]
    public int MapTimestamp
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891125u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891125u, 0, 0ul, 13u, 0, _MapTimestamp);
        }
        return _MapTimestamp;
      }
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891126u, 13u, 0, value);
        }

        // Only 0, 1 and 2 pass; any other int throws before anything is stored.
        if (value != 0 && value != 1 && value != 2)
        {
          throw ADP.InvalidConnectionOption("MapTimestamp");
        }

        SetValue("MapTimestamp", value);
        _MapTimestamp = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891126u, 0, 0ul);
        }
      }
    }//MapTimestamp

    /// <summary>
    ///  StaticLatch 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.StaticLatch"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_StaticLatch")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("StaticLatch")]
    public int StaticLatch
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891162u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891162u, 0, 0ul, 13u, 0, _StaticLatch);
        }
        return _StaticLatch;
      }
      // No range check: any int, negatives included, is stored. Indexer text like "abc" fails
      // earlier, in Convert.ToInt32, with FormatException.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891163u, 13u, 0, value);
        }

        SetValue("StaticLatch", value);
        _StaticLatch = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891163u, 0, 0ul);
        }
      }
    }//StaticLatch

    /// <summary>
    ///  Graphic
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Graphic"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_Graphic")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Graphic")]
    public int Graphic
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891127u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891127u, 0, 0ul, 13u, 0, _Graphic);
        }
        return _Graphic;
      }
      // No range check is applied; any int is written as text under "Graphic".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891128u, 13u, 0, value);
        }

        SetValue("Graphic", value);
        _Graphic = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891128u, 0, 0ul);
        }
      }
    }//Graphic

    /// <summary>
    ///  ConvertToLong
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ConvertToLong"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_ConvertToLong")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConvertToLong")]
    public int ConvertToLong
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891119u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891119u, 0, 0ul, 13u, 0, _ConvertToLong);
        }
        return _ConvertToLong;
      }
      // No range check: any int is stored. This property shares only its name with the conversion
      // helpers.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891120u, 13u, 0, value);
        }

        SetValue("ConvertToLong", value);
        _ConvertToLong = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891120u, 0, 0ul);
        }
      }
    }//ConvertToLong

    /***********************************/
    /*** "Password Encryption" Category ***/
    /**********************************/
    /// <summary>
    ///  Authentication
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Authentication"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_Authentication")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Authentication")]
    public string Authentication
    {
      // Null until set, and reported as "". Set together with ClientEncAlg, it reads
      // SERVER_ENCRYPT.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891103u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891103u, 0, 0ul, 6u, 0, _Authentication);
        }
        return (_Authentication != null) ? _Authentication : "";
      }
      // Authentication and ClientEncAlg constrain each other: while an algorithm is held, only
      // SERVER_ENCRYPT is accepted here, in any letter case.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891104u, 6u, 0, value);
        }

        // Triggers whenever _ClientEncAlg is non-null, even if it holds an empty string. For
        // example, with an algorithm set, "server_encrypt" passes and "SERVER" throws.
        if (_ClientEncAlg != null && !value.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
        {
          // Both conflicting values are traced before the exception is thrown.
          if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
          {
            DB2Trace.PDData2(446891104u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, _ClientEncAlg);
          }
          if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
          {
            DB2Trace.PDData2(446891104u, 11u, 6u, 0, "Authentication", 6u, 0, value);
          }
          throw ADP.InvalidConnectionOption("Authentication");
        }

        // The base entry and the field are written only after the pairing check has passed.
        SetValue("Authentication", value);
        _Authentication = value;
        // Marks Authentication as chosen by a caller. Remove then keeps it when ClientEncAlg is
        // removed.
        bManSet_Authentication = true;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891104u, 0, 0ul);
        }
      }
    }//Authentication



    /*********************************/
    /*** "cataloged database" Category ***/
    /********************************/
    /// <summary>
    ///  Instance
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Instance"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_Instance")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Instance")]
    public string Instance
    {
      // Null until set, and reported as "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891273u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891273u, 0, 0ul, 6u, 0, _Instance);
        }
        return (_Instance != null) ? _Instance : "";
      }
      // Any non-null text is stored under "Instance".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891274u, 6u, 0, value);
        }

        SetValue("Instance", value);
        _Instance = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891274u, 0, 0ul);
        }
      }
    }//Instance

    /// <summary>
    ///  Interrupt
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Interrupt"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_Interrupt")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Interrupt")]
    public int Interrupt
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891275u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891275u, 0, 0ul, 13u, 0, _Interrupt);
        }
        return _Interrupt;
      }
      // No range check; any int is written as text under "Interrupt".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891276u, 13u, 0, value);
        }

        SetValue("Interrupt", value);
        _Interrupt = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891276u, 0, 0ul);
        }
      }
    }//Interrupt

    /*****************************************/
    /*** "Server Type" Category ***/
    /*****************************************/
    /// <summary>
    ///  ServerType
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ServerType"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
    [ResDescription("DB2ConnectionStringBuilder_ServerType")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ServerType")]
    public string ServerType
    {
      // Returns the field without a null check. It starts as "", Reset restores "" and the setter
      // cannot store null, so callers always get a string.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891329u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891329u, 0, 0ul, 6u, 0, _ServerType);
        }
        return _ServerType;
      }
      // Any non-null text is accepted; no list of server types is checked here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891330u, 6u, 0, value);
        }

        SetValue("ServerType", value);
        _ServerType = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891330u, 0, 0ul);
        }
      }
    }//ServerType

    /// <summary>
    ///  HostVarParameters
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.HostVarParameters"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_HostVarParameters")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("HostVarParameters")]
    public bool HostVarParameters
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891394u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891394u, 0, 0ul, 34u, 0, _HostVarParameters);
        }
        return _HostVarParameters;
      }
      // Stored as "True" or "False" under "HostVarParameters".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891395u, 34u, 0, value);
        }

        SetValue("HostVarParameters", value);
        _HostVarParameters = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891395u, 0, 0ul);
        }
      }
    }//HostVarParameters

    /// <summary>
    ///  ClientEncAlg
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientEncAlg"/><br/>
    /// </remarks>
    [ResDescription("DB2ConnectionStringBuilder_ClientEncAlg")]
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientEncAlg")]
    public string ClientEncAlg
    {
      // Null until set, and reported as "". Setting it also forces Authentication, see the setter.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891341u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891341u, 0, 0ul, 6u, 0, _ClientEncAlg);
        }
        return (_ClientEncAlg != null) ? _ClientEncAlg : "";
      }
      // Setting an algorithm requires Authentication to be unset or SERVER_ENCRYPT, and then
      // forces it to SERVER_ENCRYPT.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891342u, 6u, 0, value);
        }

        // For example, Authentication "SERVER" followed by ClientEncAlg "AES" throws, with neither
        // value changed. Authentication that is null or "Server_Encrypt" passes.
        if (_Authentication != null && !_Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
        {
          if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
          {
            DB2Trace.PDData2(446891342u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
          }
          if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
          {
            DB2Trace.PDData2(446891342u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
          }
          throw ADP.InvalidConnectionOption("ClientEncAlg");
        }

        // The algorithm is stored first, in the base dictionary and then the field.
        SetValue("ClientEncAlg", value);
        _ClientEncAlg = value;

        // Forces Authentication to SERVER_ENCRYPT in both the base dictionary and the field. It
        // bypasses the Authentication property, so bManSet_Authentication is not set, and Remove
        // uses that to take the forced value away again when the algorithm is removed.
        SetValue("Authentication", "SERVER_ENCRYPT");
        _Authentication = "SERVER_ENCRYPT";
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891342u, 0, 0ul);
        }
      }
    }//ClientEncAlg

    /***********************************/
    /*** "Use Delimited Id" Category ***/
    /**********************************/
    /// <summary>
    ///  DelimIdent
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.DelimIdent"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_DelimIdent")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DelimIdent")]
    public bool DelimIdent
    {
      // Defaults to true, and Reset restores true.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891277u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891277u, 0, 0ul, 34u, 0, _DelimIdent);
        }
        return _DelimIdent;
      }
      // Stored as "True" or "False" under "DelimIdent".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891278u, 34u, 0, value);
        }

        SetValue("DelimIdent", value);
        _DelimIdent = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891278u, 0, 0ul);
        }
      }
    }//DelimIdent

    /*******************/
    /*** pureQuery ***/
    /*******************/

    /// <summary>
    ///  executionMode
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.executionMode"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_executionMode")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("executionMode")]
    public string executionMode
    {
      // Returns the field directly; it starts as "DYNAMIC" and cannot become null through the
      // setter.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891370u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891370u, 0, 0ul, 6u, 0, _executionMode);
        }
        return _executionMode;
      }
      // Any non-null text is stored; the mode name is not validated here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891371u, 6u, 0, value);
        }

        SetValue("executionMode", value);
        _executionMode = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891371u, 0, 0ul);
        }
      }
    }//executionMode

    /// <summary>
    ///  captureMode
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.captureMode"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_captureMode")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("captureMode")]
    public string captureMode
    {
      // Starts as "OFF", and Reset restores "OFF".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891372u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891372u, 0, 0ul, 6u, 0, _captureMode);
        }
        return _captureMode;
      }
      // Any non-null text is stored under "captureMode".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891373u, 6u, 0, value);
        }

        SetValue("captureMode", value);
        _captureMode = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891373u, 0, 0ul);
        }
      }
    }//captureMode

    /// <summary>
    ///  pureQueryXML
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.pureQueryXML"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_pureQueryXML")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("pureQueryXML")]
    public string pureQueryXML
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891374u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891374u, 0, 0ul, 6u, 0, _pureQueryXML);
        }
        return _pureQueryXML;
      }
      // Any non-null text is stored under "pureQueryXML".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891375u, 6u, 0, value);
        }

        SetValue("pureQueryXML", value);
        _pureQueryXML = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891375u, 0, 0ul);
        }
      }
    }//pureQueryXML

    /// <summary>
    ///  traceFile
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.traceFile"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_traceFile")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("traceFile")]
    public string traceFile
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891376u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891376u, 0, 0ul, 6u, 0, _traceFile);
        }
        return _traceFile;
      }
      // The text is stored as given; it is not opened or checked here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891377u, 6u, 0, value);
        }

        SetValue("traceFile", value);
        _traceFile = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891377u, 0, 0ul);
        }
      }
    }//traceFile

    /// <summary>
    ///  allowDynamicSQL
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.allowDynamicSQL"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_allowDynamicSQL")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("allowDynamicSQL")]
    public bool allowDynamicSQL
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891776u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891776u, 0, 0ul, 6u, 0, _allowDynamicSQL);
        }
        return _allowDynamicSQL;
      }
      // Stored as "True" or "False" under "allowDynamicSQL".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891777u, 6u, 0, value);
        }

        SetValue("allowDynamicSQL", value);
        _allowDynamicSQL = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891777u, 0, 0ul);
        }
      }
    }//allowDynamicSQL

    /// <summary>
    ///  capturedOnly
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.capturedOnly"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_capturedOnly")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("capturedOnly")]
    public bool capturedOnly
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891778u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891778u, 0, 0ul, 6u, 0, _capturedOnly);
        }
        return _capturedOnly;
      }
      // Stored as "True" or "False" under "capturedOnly".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891779u, 6u, 0, value);
        }

        SetValue("capturedOnly", value);
        _capturedOnly = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891779u, 0, 0ul);
        }
      }
    }//capturedOnly

    /// <summary>
    ///  enableDynamicSQLReplacement
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.enableDynamicSQLReplacement"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_enableDynamicSQLReplacement")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("enableDynamicSQLReplacement")]
    public bool enableDynamicSQLReplacement
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891780u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891780u, 0, 0ul, 6u, 0, _enableDynamicSQLReplacement);
        }
        return _enableDynamicSQLReplacement;
      }
      // Stored as "True" or "False" under "enableDynamicSQLReplacement".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891781u, 6u, 0, value);
        }

        SetValue("enableDynamicSQLReplacement", value);
        _enableDynamicSQLReplacement = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891781u, 0, 0ul);
        }
      }
    }//enableDynamicSQLReplacement

    /// <summary>
    ///  maxNonParmSQL
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.maxNonParmSQL"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_maxNonParmSQL")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("maxNonParmSQL")]
    public int maxNonParmSQL
    {
      // Returns -1 until set, and Reset restores -1.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891782u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891782u, 0, 0ul, 6u, 0, _maxNonParmSQL);
        }
        return _maxNonParmSQL;
      }
      // No range check, so any int, including negatives, is stored.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891783u, 6u, 0, value);
        }

        SetValue("maxNonParmSQL", value);
        _maxNonParmSQL = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891783u, 0, 0ul);
        }
      }
    }//maxNonParmSQL

    /// <summary>
    ///  sqlLiteralSubstitution
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.sqlLiteralSubstitution"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_sqlLiteralSubstitution")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("sqlLiteralSubstitution")]
    public string sqlLiteralSubstitution
    {
      // Returns "NOT_SET" until a value is assigned, and again after Reset.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891784u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891784u, 0, 0ul, 6u, 0, _sqlLiteralSubstitution);
        }
        return _sqlLiteralSubstitution;
      }
      // Stores the text as given. Only the indexer path upper-cases it first, so
      // builder["sqlLiteralSubstitution"] = "enable" stores "ENABLE".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891785u, 6u, 0, value);
        }

        SetValue("sqlLiteralSubstitution", value);
        _sqlLiteralSubstitution = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891785u, 0, 0ul);
        }
      }
    }//sqlLiteralSubstitution

    /// <summary>
    ///  traceLevel
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.traceLevel"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_traceLevel")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("traceLevel")]
    public string traceLevel
    {
      // Starts as "OFF", and Reset restores "OFF".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891786u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891786u, 0, 0ul, 6u, 0, _traceLevel);
        }
        return _traceLevel;
      }
      // Any non-null text is stored under "traceLevel".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891787u, 6u, 0, value);
        }

        SetValue("traceLevel", value);
        _traceLevel = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891787u, 0, 0ul);
        }
      }
    }//traceLevel

    /// <summary>
    ///  propertiesGroupId
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.propertiesGroupId"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_propertiesGroupId")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("propertiesGroupId")]
    public string propertiesGroupId
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891788u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891788u, 0, 0ul, 6u, 0, _propertiesGroupId);
        }
        return _propertiesGroupId;
      }
      // Any non-null text is stored under "propertiesGroupId".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891789u, 6u, 0, value);
        }

        SetValue("propertiesGroupId", value);
        _propertiesGroupId = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891789u, 0, 0ul);
        }
      }
    }//propertiesGroupId

    /// <summary>
    ///  pureQueryXmlRepository
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.pureQueryXmlRepository"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_pureQueryXmlRepository")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("pureQueryXmlRepository")]
    public string pureQueryXmlRepository
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891790u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891790u, 0, 0ul, 6u, 0, _pureQueryXmlRepository);
        }
        return _pureQueryXmlRepository;
      }
      // Any non-null text is stored under "pureQueryXmlRepository".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891791u, 6u, 0, value);
        }

        SetValue("pureQueryXmlRepository", value);
        _pureQueryXmlRepository = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891791u, 0, 0ul);
        }
      }
    }//pureQueryXmlRepository

    /// <summary>
    ///  repositoryRequired
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.repositoryRequired"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
    [ResDescription("DB2ConnectionStringBuilder_repositoryRequired")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("repositoryRequired")]
    public string repositoryRequired
    {
      // A string keyword despite its name; it starts as "", and Reset restores "".
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891792u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891792u, 0, 0ul, 6u, 0, _repositoryRequired);
        }
        return _repositoryRequired;
      }
      // Any non-null text is stored; it is not converted to a bool.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891793u, 6u, 0, value);
        }

        SetValue("repositoryRequired", value);
        _repositoryRequired = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891793u, 0, 0ul);
        }
      }
    }//repositoryRequired

    /// <summary>
    ///  CodePage
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.CodePage"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_CodePage")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CodePage")]
    public int CodePage
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891378u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891378u, 0, 0ul, 13u, 0, _CodePage);
        }
        return _CodePage;
      }
      // No range check here, so any int is written as text under "CodePage".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891379u, 13u, 0, value);
        }

        SetValue("CodePage", value);
        _CodePage = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891379u, 0, 0ul);
        }
      }
    }//CodePage

    /// <summary>
    ///  WalletID
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.WalletID"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_WalletID")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("WalletID")]
    public string WalletID
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891380u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891380u, 0, 0ul, 6u, 0, _WalletID);
        }
        return _WalletID;
      }
      // Any non-null text is stored under "WalletID".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891381u, 6u, 0, value);
        }

        SetValue("WalletID", value);
        _WalletID = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891381u, 0, 0ul);
        }
      }
    }//WalletID

    /// <summary>
    ///  WalletPwd
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.WalletPwd"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_WalletPwd")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("WalletPwd")]
    public string WalletPwd
    {
      // Returns the clear value; only the exit trace is given the mask.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891382u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891382u, 0, 0ul, 6u, 0, "******");
        }
        return _WalletPwd;
      }
      // The trace receives the mask instead of the value, and the base dictionary stores the real
      // text.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891383u, 6u, 0, "******");
        }

        SetValue("WalletPwd", value);
        _WalletPwd = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891383u, 0, 0ul);
        }
      }
    }//WalletPwd

    /// <summary>
    ///  TrustedContextSystemUserID
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.TrustedContextSystemUserID"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemUserID")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextSystemUserID")]
    public string TrustedContextSystemUserID
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891555u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891555u, 0, 0ul, 6u, 0, _TrustedContextSystemUserID);
        }
        return _TrustedContextSystemUserID;
      }
      // Reached through three spellings, including the abbreviation tcsuid.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891556u, 6u, 0, value);
        }

        SetValue("TrustedContextSystemUserID", value);
        _TrustedContextSystemUserID = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891556u, 0, 0ul);
        }
      }
    }//TrustedContextSystemUserID

    /// <summary>
    ///  TrustedContextSystemPassword
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.TrustedContextSystemPassword"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemPassword")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextSystemPassword")]
    [PasswordPropertyText(true)]
    public string TrustedContextSystemPassword
    {
      // Returns the clear value; the exit trace logs the mask. PasswordPropertyText masks it in
      // property grids.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891557u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891557u, 0, 0ul, 6u, 0, "******");
        }
        return _TrustedContextSystemPassword;
      }
      // The trace receives the mask; base dictionary and field get the real text, stored under
      // "TrustedContextSystemPassword".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891558u, 6u, 0, "******");
        }

        SetValue("TrustedContextSystemPassword", value);
        _TrustedContextSystemPassword = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891558u, 0, 0ul);
        }
      }
    }//TrustedContextSystemPassword

    /// <summary>
    /// Not Visible on the UI
    ///  TrustedContextUserRegistryName
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.TrustedContextUserRegistryName"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_TrustedContextUserRegistryName")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextUserRegistryName")]
    [Browsable(false)]
    public string TrustedContextUserRegistryName
    {
      // Starts as "", and Reset restores "". Browsable(false) hides it from property grids.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891825u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891825u, 0, 0ul, 6u, 0, _TrustedContextUserRegistryName);
        }
        return _TrustedContextUserRegistryName;
      }
      // Reached through three spellings, including tcurn; any non-null text is stored.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891826u, 6u, 0, value);
        }

        SetValue("TrustedContextUserRegistryName", value);
        _TrustedContextUserRegistryName = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891826u, 0, 0ul);
        }
      }
    }//TrustedContextUserRegistryName

    /// <summary>
    ///  Security
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Security"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_Security")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Security")]
    public string Security
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891356u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891356u, 0, 0ul, 6u, 0, _Security);
        }
        return _Security;
      }
      // Any non-null text is stored under "Security"; no list of values is checked.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891355u, 6u, 0, value);
        }

        SetValue("Security", value);
        _Security = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891355u, 0, 0ul);
        }
      }
    }//Security

    /// <summary>
    ///  SSLClientKeystoredb
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SSLClientKeystoredb"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoredb")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystoredb")]
    public string SSLClientKeystoredb
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891361u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891361u, 0, 0ul, 6u, 0, _SSLClientKeystoredb);
        }
        return _SSLClientKeystoredb;
      }
      // The text is stored as given; it is not checked as a path here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891360u, 6u, 0, value);
        }

        SetValue("SSLClientKeystoredb", value);
        _SSLClientKeystoredb = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891360u, 0, 0ul);
        }
      }
    }//SSLClientKeystoredb

    /// <summary>
    ///  SSLClientKeystash
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SSLClientKeystash"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystash")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystash")]
    public string SSLClientKeystash
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891363u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891363u, 0, 0ul, 6u, 0, _SSLClientKeystash);
        }
        return _SSLClientKeystash;
      }
      // Any non-null text is stored under "SSLClientKeystash".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891362u, 6u, 0, value);
        }

        SetValue("SSLClientKeystash", value);
        _SSLClientKeystash = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891362u, 0, 0ul);
        }
      }
    }//SSLClientKeystash

    /// <summary>
    ///  SSLClientLabel
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SSLClientLabel"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_SSLClientLabel")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientLabel")]
    public string SSLClientLabel
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891365u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891365u, 0, 0ul, 6u, 0, _SSLClientLabel);
        }
        return _SSLClientLabel;
      }
      // Any non-null text is stored under "SSLClientLabel".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891364u, 6u, 0, value);
        }

        SetValue("SSLClientLabel", value);
        _SSLClientLabel = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891364u, 0, 0ul);
        }
      }
    }//SSLClientLabel

    /// <summary>
    ///  SSLClientKeystoreDBPassword
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SSLClientKeystoreDBPassword"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystoreDBPassword")]
    public string SSLClientKeystoreDBPassword
    {
      // Returns the clear value; only the exit trace receives the mask.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891367u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891367u, 0, 0ul, 6u, 0, "******");
        }
        return _SSLClientKeystoreDBPassword;
      }
      // The trace receives the mask; the real text goes to the base dictionary and the field.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891366u, 6u, 0, "******");
        }

        SetValue("SSLClientKeystoreDBPassword", value);
        _SSLClientKeystoreDBPassword = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891366u, 0, 0ul);
        }
      }
    }//SSLClientKeystoreDBPassword

    /// <summary>
    ///  ConcurrentAccessResolution 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ConcurrentAccessResolution"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_ConcurrentAccessResolution")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConcurrentAccessResolution")]
    public string ConcurrentAccessResolution
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891369u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891369u, 0, 0ul, 6u, 0, _ConcurrentAccessResolution);
        }
        return _ConcurrentAccessResolution;
      }
      // Any non-null text is stored; values are not validated here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891368u, 6u, 0, value);
        }

        SetValue("ConcurrentAccessResolution", value);
        _ConcurrentAccessResolution = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891368u, 0, 0ul);
        }
      }
    }//ConcurrentAccessResolution 
    /// <summary>
    ///  StatementConcentrator
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.StatementConcentrator"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [DisplayName("StatementConcentrator")]
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2ConnectionStringBuilder_StatementConcentrator")]
    public string StatementConcentrator
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891406u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891406u, 0, 0ul, 6u, 0, _StatementConcentrator);
        }
        return _StatementConcentrator;
      }
      // Accepts only "off", "literals" or the empty string.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891407u, 6u, 0, value);
        }

        // Null always throws. Otherwise "off" and "literals" match in any case under the current
        // culture, and "" passes through the length test; for example "LITERALS" is stored while
        // "on" throws.
        if (value == null || ( !value.Equals("off", StringComparison.CurrentCultureIgnoreCase) &&
                               !value.Equals("literals", StringComparison.CurrentCultureIgnoreCase) &&
                               value.Length > 0 ))
        {
          throw ADP.InvalidConnectionOption("StatementConcentrator");
        }

        // Stored exactly as given, not normalized, so "Off" stays "Off".
        SetValue("StatementConcentrator", value);
        _StatementConcentrator = value;

        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891407u, 0, 0ul);
        }
      }
    }//StatementConcentrator

    /// <summary>
    ///  DisableCursorHold
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.DisableCursorHold"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_DisableCursorHold")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DisableCursorHold")]
    public bool DisableCursorHold
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891408u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891408u, 0, 0ul, 34u, 0, _DisableCursorHold);
        }
        return _DisableCursorHold;
      }
      // Stored as "True" or "False" under "DisableCursorHold".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891409u, 34u, 0, value);
        }

        SetValue("DisableCursorHold", value);
        _DisableCursorHold = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891409u, 0, 0ul);
        }
      }
    }//DisableCursorHold

    /// <summary>
    ///  RetrieveXmlInBinaryFormat
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.RetrieveXmlInBinaryFormat"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [DisplayName("RetrieveXmlInBinaryFormat")]
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
    public bool RetrieveXmlInBinaryFormat
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891416u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891416u, 0, 0ul, 34u, 0, _RetrieveXmlInBinaryFormat);
        }
        return _RetrieveXmlInBinaryFormat;
      }
      // Stored as "True" or "False" under "RetrieveXmlInBinaryFormat".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891417u, 34u, 0, value);
        }

        SetValue("RetrieveXmlInBinaryFormat", value);
        _RetrieveXmlInBinaryFormat = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891417u, 0, 0ul);
        }
      }
    }//RetrieveXmlInBinaryFormat

    /// <summary>
    ///  SkipSynonymProcessing
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SkipSynonymProcessing"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [DisplayName("SkipSynonymProcessing")]
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2ConnectionStringBuilder_SkipSynonymProcessing")]
    public bool SkipSynonymProcessing
    {
      // Defaults to true, unlike most flags, and Reset restores true.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891422u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891422u, 0, 0ul, 34u, 0, _SkipSynonymProcessing);
        }
        return _SkipSynonymProcessing;
      }
      // Stored as "True" or "False" under "SkipSynonymProcessing".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891423u, 34u, 0, value);
        }

        SetValue("SkipSynonymProcessing", value);
        _SkipSynonymProcessing = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891423u, 0, 0ul);
        }
      }
    }//SkipSynonymProcessing

    /// <summary>
    ///  DB2Explain
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.DB2Explain"/><br/>
    /// </remarks>
    [DisplayName("DB2Explain")]
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2ConnectionStringBuilder_DB2Explain")]
    public string DB2Explain
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891433u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891433u, 0, 0ul, 6u, 0, _DB2Explain);
        }
        return _DB2Explain;
      }
      // Accepts only the four listed modes or the empty string.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891434u, 6u, 0, value);
        }

        // Null throws, and otherwise the text must match "off", "snapshot", "table" or
        // "snapshotandtable" ignoring case, or be empty. For example, "SnapshotAndTable" passes
        // and "both" throws.
        if (value == null || ( !value.Equals("off", StringComparison.CurrentCultureIgnoreCase) &&
                               !value.Equals("snapshot", StringComparison.CurrentCultureIgnoreCase) &&
                               !value.Equals("table", StringComparison.CurrentCultureIgnoreCase) &&
                               !value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase) &&
                               value.Length > 0 ))
        {
          throw ADP.InvalidConnectionOption("DB2Explain");
        }

        // Stored as given, with the caller's casing kept.
        SetValue("DB2Explain", value);
        _DB2Explain = value;

        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891434u, 0, 0ul);
        }
      }
    }//DB2Explain

    /// <summary>
    /// The DB2 Client Accounting String
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientAccountingString"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientAccountingString")]
    [ResDescription("DB2Connection_ClientAccountingInformation")]
    public string ClientAccountingString
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891438u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891438u, 0, 0ul, 6u, 0, _ClientAccountingString);
        }
        return _ClientAccountingString;
      }
      // Any non-null text is stored; no length limit is applied here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891439u, 6u, 0, value);
        }

        SetValue("ClientAccountingString", value);
        _ClientAccountingString = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891439u, 0, 0ul);
        }
      }
    }//ClientAccountingString
    /// <summary>
    /// The DB2 Client Application Name
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientApplicationName"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2Connection_ClientApplicationInformation")]
    [DisplayName("ClientApplicationName")]
    public string ClientApplicationName
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891440u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891440u, 0, 0ul, 6u, 0, _ClientApplicationName);
        }
        return _ClientApplicationName;
      }
      // Any non-null text is stored under "ClientApplicationName".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891441u, 6u, 0, value);
        }

        SetValue("ClientApplicationName", value);
        _ClientApplicationName = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891441u, 0, 0ul);
        }
      }
    }//ClientApplicationName
    /// <summary>
    /// The DB2 Client UserID 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientUserID"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2Connection_ClientUser")]
    [DisplayName("ClientUserID")]
    public string ClientUserID
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891442u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891442u, 0, 0ul, 6u, 0, _ClientUserID);
        }
        return _ClientUserID;
      }
      // Any non-null text is stored under "ClientUserID". This is a separate keyword from "User
      // ID".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891443u, 6u, 0, value);
        }

        SetValue("ClientUserID", value);
        _ClientUserID = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891443u, 0, 0ul);
        }
      }
    }//ClientUserID
    /// <summary>
    /// The DB2 ClientWorkstationName
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientWorkstationName"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientWorkstationName")]
    [ResDescription("DB2Connection_ClientWorkStation")]
    public string ClientWorkstationName
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891444u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891444u, 0, 0ul, 6u, 0, _ClientWorkstationName);
        }
        return _ClientWorkstationName;
      }
      // Any non-null text is stored under "ClientWorkstationName".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891445u, 6u, 0, value);
        }

        SetValue("ClientWorkstationName", value);
        _ClientWorkstationName = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891445u, 0, 0ul);
        }
      }
    }//ClientWorkstationName
    /// <summary>
    /// The DB2 Program Id.
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ProgramId"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ProgramId")]
    [ResDescription("DB2Connection_ClientProgramID")]
    public string ProgramId
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891446u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891446u, 0, 0ul, 6u, 0, _ProgramId);
        }
        return _ProgramId;
      }
      // Any non-null text is stored under "ProgramId".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891447u, 6u, 0, value);
        }

        SetValue("ProgramId", value);
        _ProgramId = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891447u, 0, 0ul);
        }
      }
    }//ProgramId
    /// <summary>
    /// The Client Program Name
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ProgramName"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2Connection_ClientProgramName")]
    [DisplayName("ProgramName")]
    public string ProgramName
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891448u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891448u, 0, 0ul, 6u, 0, _ProgramName);
        }
        return _ProgramName;
      }
      // Any non-null text is stored under "ProgramName".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891449u, 6u, 0, value);
        }

        SetValue("ProgramName", value);
        _ProgramName = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891449u, 0, 0ul);
        }
      }
    }//ProgramName
    /// <summary>
    /// SessionTimeZone for TimeStampWithTimeZone
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SessionTimeZone"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SessionTimeZone")]
    [ResDescription("DB2ConnectionStringBuilder_SessionTimeZone")]
    public string SessionTimeZone
    {
      // Set-only property: reads go through the indexer or TryGetValue, which return the field
      // from PerformAction.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891451u, 6u, 0, value);
        }

        // Null, and any text that DB2TimeStampOffset.IsValidOffset rejects, throws before the base
        // dictionary or the field changes. There is no empty-string exception here, unlike
        // StatementConcentrator.
        if (value == null || !DB2TimeStampOffset.IsValidOffset(value))
        {
          throw ADP.InvalidConnectionOption("SessionTimeZone");
        }

        // Stored only after the offset check has passed.
        SetValue("SessionTimeZone", value);
        _SessionTimeZone = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891451u, 0, 0ul);
        }
      }
    }//SessionTimeZone

    /// <summary>
    ///  InternalProperty9 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.InternalProperty9"/><br/>
    /// </remarks>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string InternalProperty9
    {
      // Returns the field with no tracing, unlike the other properties. It is hidden from grids
      // and from designer serialization.
      get
      {
        return _InternalProperty9;
      }
      // Stores any non-null text; no trace calls are made.
      set
      {
        SetValue("InternalProperty9", value);
        _InternalProperty9 = value;
      }
    }//InternalProperty9

    /// <summary>
    ///  CurrentSQLID
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.CurrentSQLID"/><br/>
    /// </remarks>
    [ResDescription("DB2ConnectionStringBuilder_CurrentSQLID")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentSQLID")]
    public string CurrentSQLID
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891435u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891435u, 0, 0ul, 6u, 0, _CurrentSQLID);
        }
        return _CurrentSQLID;
      }
      // Any non-null text is stored under "CurrentSQLID".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891436u, 6u, 0, value);
        }

        SetValue("CurrentSQLID", value);
        _CurrentSQLID = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891436u, 0, 0ul);
        }
      }
    }//CurrentSQLID

    /// <summary>
    ///  FitHighPrecisionType
    /// </summary><remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.FitHighPrecisionType"/><br/>
    /// </remarks>

    [ResDescription("DB2ConnectionStringBuilder_FitHighPrecisionType")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("FitHighPrecisionType")]
    public string FitHighPrecisionType
    {
      // Converts the stored enum back to text through nmpUtils on every read.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891464u);
        }
        // Before any assignment, or after Reset, the field holds UnInitialized, and the text
        // returned is whatever nmpUtils maps that value to.
        string s = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891464u, 0, 0ul, 6u, 0, s);
        }
        return s;
      }
      // The caller's text is stored in the base dictionary, and its converted form is stored in
      // the field.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891463u, 6u, 0, value);
        }

        SetValue("FitHighPrecisionType", value);
        // Runs after SetValue, so a conversion failure here would leave the new text in the base
        // dictionary while the field keeps its previous value.
        _FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891463u, 0, 0ul);
        }
      }
    }//FitHighPrecisionType

    /// <summary>
    /// Specifies the principal (user ID) portion of the service principal 
    /// name (Server service account name) of the target server.
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.TargetPrincipal"/><br/>
    /// </remarks>

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TargetPrincipal")]
    [ResDescription("DB2ConnectionStringBuilder_TargetPrincipal")]
    public string TargetPrincipal
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891470u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891470u, 0, 0ul, 6u, 0, _TargetPrincipal);
        }
        return _TargetPrincipal;
      }
      // Any non-null text is stored under "TargetPrincipal".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891471u, 6u, 0, value);
        }

        SetValue("TargetPrincipal", value);
        _TargetPrincipal = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891471u, 0, 0ul);
        }
      }
    }//TargetPrincipal
    /// <summary>
    /// RetryParameterBindingOnError
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.RetryParameterBindingOnError"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("RetryParameterBindingOnError")]
    public bool RetryParameterBindingOnError
    {
      // Defaults to true, and Reset restores true.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891496u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891496u, 0, 0ul, 34u, 0, _RetryParameterBindingOnError);
        }
        return _RetryParameterBindingOnError;
      }
      // Stored as "True" or "False" under "RetryParameterBindingOnError".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891497u, 34u, 0, value);
        }

        SetValue("RetryParameterBindingOnError", value);
        _RetryParameterBindingOnError = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891497u, 0, 0ul);
        }
      }
    }//RetryParameterBindingOnError

    /// <summary>
    ///  ConnectNodeNumber
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ConnectNodeNumber"/><br/>
    /// </remarks>
    [ResDescription("DB2ConnectionStringBuilder_ConnectNodeNumber")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConnectNodeNumber")]
    public int ConnectNodeNumber
    {
      // 0 by default, and Reset restores 0.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891492u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891492u, 0, 0ul, 13u, 0, _ConnectNodeNumber);
        }
        return _ConnectNodeNumber;
      }
      // No range check, so any int is written as text under "ConnectNodeNumber".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891493u, 13u, 0, value);
        }

        SetValue("ConnectNodeNumber", value);
        _ConnectNodeNumber = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891493u, 0, 0ul);
        }
      }
    }//ConnectNodeNumber

    /// <summary>
    ///  CurrentPackageSet
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.CurrentPackageSet"/><br/>
    /// </remarks>
    [ResDescription("DB2ConnectionStringBuilder_CurrentPackageSet")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentPackageSet")]
    public string CurrentPackageSet
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891494u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891494u, 0, 0ul, 6u, 0, _CurrentPackageSet);
        }
        return _CurrentPackageSet;
      }
      // Any non-null text is stored under "CurrentPackageSet".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891495u, 6u, 0, value);
        }

        SetValue("CurrentPackageSet", value);
        _CurrentPackageSet = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891495u, 0, 0ul);
        }
      }
    }//CurrentPackageSet

    /// <summary>
    ///  NewPWD 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.NewPWD"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("NewPWD")]
    [ResDescription("DB2ConnectionStringBuilder_NewPWD")]
    [PasswordPropertyText(true)]
    public string NewPWD
    {
      // Returns the clear value; only the exit trace receives the mask.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891747u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891747u, 0, 0ul, 6u, 0, "******");
        }
        return _NewPWD;
      }
      // The trace receives the mask; the base dictionary gets the real text under "NewPWD".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891748u, 6u, 0, "******");
        }

        SetValue("NewPWD", value);
        _NewPWD = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891748u, 0, 0ul);
        }
      }
    }//NewPWD

    /// <summary>
    /// EnableEFCaseSensitivity
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.EnableEFCaseSensitivity"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
    [ResDescription("DB2ConnectionStringBuilder_EnableEFCaseSensitivity")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("EnableEFCaseSensitivity")]
    public bool EnableEFCaseSensitivity
    {
      // Defaults to false, and Reset restores false.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891807u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891807u, 0, 0ul, 34u, 0, _EnableEFCaseSensitivity);
        }
        return _EnableEFCaseSensitivity;
      }
      // Stored as "True" or "False" under "EnableEFCaseSensitivity".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891808u, 34u, 0, value);
        }

        SetValue("EnableEFCaseSensitivity", value);
        _EnableEFCaseSensitivity = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891808u, 0, 0ul);
        }
      }
    } //EnableEFCaseSensitivity


    /// <summary>
    /// The DB2 Client Correlation Token
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.ClientCorrelationToken"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [ResDescription("DB2ConnectionStringBuilder_ClientCorrelationToken")]
    [DisplayName("ClientCorrelationToken")]
    public string ClientCorrelationToken
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891804u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891804u, 0, 0ul, 6u, 0, _ClientCorrelationToken);
        }
        return _ClientCorrelationToken;
      }
      // Any non-null text is stored under "ClientCorrelationToken".
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891803u, 6u, 0, value);
        }

        SetValue("ClientCorrelationToken", value);
        _ClientCorrelationToken = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891803u, 0, 0ul);
        }
      }
    }//ClientCorrelationToken

    /// <summary>
    /// CurrentFunctionPath 
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.CurrentFunctionPath"/><br/>
    /// </remarks>
    [ResDescription("DB2ConnectionStringBuilder_CurrentFunctionPath")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentFunctionPath")]
    public string CurrentFunctionPath
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891809u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891809u, 0, 0ul, 6u, 0, _CurrentFunctionPath);
        }
        return _CurrentFunctionPath;
      }
      // Any non-null text is stored; the path text is not parsed here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891810u, 6u, 0, value);
        }

        SetValue("CurrentFunctionPath", value);
        _CurrentFunctionPath = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891810u, 0, 0ul);
        }
      }
    }//CurrentFunctionPath


    /// <summary>
    ///  SSLServerCertificate
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.SSLServerCertificate"/><br/>
    /// </remarks>
    [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
    [ResDescription("DB2ConnectionStringBuilder_SSLServerCertificate")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLServerCertificate")]
    public string SSLServerCertificate
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891817u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891817u, 0, 0ul, 6u, 0, _SSLServerCertificate);
        }
        return _SSLServerCertificate;
      }
      // The text is stored as given; it is not checked as a file or certificate here.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891818u, 6u, 0, value);
        }

        SetValue("SSLServerCertificate", value);
        _SSLServerCertificate = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891818u, 0, 0ul);
        }
      }
    }//SSLServerCertificate

    /// <summary>
    /// The DB2 Db2dumpSQLCodes Property
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Db2dumpSQLCodes"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Db2dumpSQLCodes")]
    [ResDescription("DB2ConnectionStringBuilder_Db2dumpSQLCodes")]
    public string Db2dumpSQLCodes
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891821u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891821u, 0, 0ul, 6u, 0, _Db2dumpSQLCodes);
        }
        return _Db2dumpSQLCodes;
      }
      // Any non-null text is stored under "Db2dumpSQLCodes"; the list inside is not parsed.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891822u, 6u, 0, value);
        }

        SetValue("Db2dumpSQLCodes", value);
        _Db2dumpSQLCodes = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891822u, 0, 0ul);
        }
      }
    }//Db2dumpSQLCodes

    /// <summary>
    /// Db2DumpSQLCodesInterval
    /// </summary>
    /// <remarks>
    /// For Connection String Keyword: <see cref="DB2ConnectionString.KEYWORDS.Db2DumpSQLCodesInterval"/><br/>
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Db2DumpSQLCodesInterval")]
    [ResDescription("DB2ConnectionStringBuilder_Db2DumpSQLCodesInterval")]
    public string Db2DumpSQLCodesInterval
    {
      // Starts as "", Reset restores "", and null is never stored.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446891829u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446891829u, 0, 0ul, 6u, 0, _Db2DumpSQLCodesInterval);
        }
        return _Db2DumpSQLCodesInterval;
      }
      // A string keyword, so the interval text is stored without numeric conversion or a range
      // check.
      set
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry1(446891830u, 6u, 0, value);
        }

        SetValue("Db2DumpSQLCodesInterval", value);
        _Db2DumpSQLCodesInterval = value;
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446891830u, 0, 0ul);
        }
      }
    }//Db2dumpSQLCodesInterval

    /*** Public Methods ***/
    public override bool Remove(string keyword)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry1(446891129u, 6u, 0, keyword);
      }
      // Removes the keyword's canonical entry from the base dictionary and restores its field
      // default, accepting any alias. It returns false, with no change, for an unknown spelling. A
      // null keyword ends in an exception, from ADP.CheckArgumentNull or at the latest from the
      // dictionary lookup below.
      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      bool removed = false;
      // Only known spellings go further; for example, Remove("bogus") returns false and touches
      // nothing.
      if (_keywords.TryGetValue(keyword, out index))
      {
        // Authentication and ClientEncAlg are linked.
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
        {
          // Taking Authentication out also clears the record that a caller chose it. An
          // Authentication later forced by the ClientEncAlg property is then removed along with
          // the algorithm.
          bManSet_Authentication = false;
        }
        // Removes by canonical name, so Remove("uid") deletes the "User ID" entry the setter
        // wrote.
        base.Remove(_validKeywords[(int)index]);
        // The field is reset before the linked checks below, so the nested Remove calls see this
        // keyword already gone. That order stops Authentication and ClientEncAlg from removing
        // each other endlessly.
        Reset(index);
        // Compares the text passed in, lower-cased with invariant rules, against a constant from
        // DB2ConnectionString.LowerCaseKEYWORDS rather than the resolved index. It fires only for
        // the spelling that matches that constant.
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg))
        {
          if (bManSet_Authentication == false)
          {
            if (_Authentication != null)
            {
              // Authentication leaves with the algorithm only when no caller set it through the
              // Authentication property. For example, set the ClientEncAlg property with
              // Authentication unset and then remove the algorithm: the nested call removes
              // Authentication, and since _ClientEncAlg is already null, nothing comes back here.
              Remove("Authentication");
            }
          }
        }
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
        {
          if (_ClientEncAlg != null)
          {
            // Keeps the pairing the setters enforce, so no algorithm remains once Authentication
            // is gone. In the nested call _Authentication is already null, so it does not return
            // here.
            Remove("ClientEncAlg");
          }
        }
        // Known keywords report true even when the base dictionary held no entry for them, because
        // the result of base.Remove is not used.
        removed = true;
      }

      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit1(446891129u, 0, 0ul, 34u, 0, removed);
      }
      // The value returned says whether the spelling was known, not whether anything was present.
      return removed;
    }//Remove

    /// <summary>
    /// Resolves the alias and asks the base whether the canonical entry is present. After UserID =
    /// "u", ShouldSerialize("uid") is true, and unknown spellings return false instead of throwing.
    /// </summary>
    public override bool ShouldSerialize(string keyword)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry1(446891559u, 6u, 0, keyword);
      }
      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      bool shouldSerialize = false;
      if (_keywords.TryGetValue(keyword, out index))
      {
        // The base is asked about the canonical name, because that is the only form any setter
        // writes.
        if (base.ShouldSerialize(_validKeywords[(int)index]))
        {
          shouldSerialize = true;
        }
      }
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit1(446891559u, 0, 0ul, 34u, 0, shouldSerialize);
      }
      return shouldSerialize;
    }//ShouldSerialize

    /// <summary>
    /// Unlike the indexer getter, this trims the keyword and returns false for unknown spellings
    /// instead of throwing.
    /// </summary>
    public override bool TryGetValue(string keyword, out object value)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry2(446891560u, 6u, 0, keyword, 6u, 0, null);
      }
      bool tryGetValue = false;
      // The out value is null whenever the result is false.
      value = null;
      if (keyword != null)
      {
        // Surrounding spaces are dropped, so " Pooling " matches, while inner spaces still have to
        // match an alias such as "User ID".
        keyword = keyword.Trim();
      }
      Keywords index;
      // A null keyword skips the Trim and reaches this lookup, where Dictionary.TryGetValue throws
      // ArgumentNullException.
      if (_keywords.TryGetValue(keyword, out index))
      {
        // Any known keyword yields true and its typed current value even when the connection
        // string lacks it. On a new builder, TryGetValue("Pooling") gives true and a boxed true.
        value = GetKeywordValue(index);
        tryGetValue = true;
      }
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit1(446891560u, 0, 0ul, 34u, 0, tryGetValue);
      }
      return tryGetValue;
    }//TryGetValue

    /*** Public Properties ***/
    public override bool IsFixedSize
    {
      // Always true: the key set is the fixed list of supported keywords, which Keys reports in
      // full, rather than the pairs that have been added.
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890451u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890451u, 0, 0ul, 34u, 0, true);
        }
        return true;
      }
    }//IsFixedSize

    /// <summary>
    /// Returns every canonical keyword name in enum order, whether or not the connection string
    /// contains it. The collection is static, built once and handed to every instance and every
    /// caller.
    /// </summary>
    public override ICollection Keys
    {
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890568u);
        }
        // This first check avoids taking the lock once the collection exists.
        if (null == _keysCollection)
        {
          lock (_keysCollnLockObj)
          {
            // The second check, inside the lock, keeps two threads that both saw null from
            // building the collection twice.
            if (null == _keysCollection)
            {
              StringCollection k = new StringCollection();
              k.AddRange(_validKeywords);
              // The collection is filled in a local and published only once complete, so a thread
              // passing the unlocked check never sees it half filled.
              _keysCollection = k;
            }
          }
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446890568u, 0, 0ul, 6u, 0, _keysCollection);
        }
        return _keysCollection;
      }
    }//Keys

    /// <summary>
    /// Builds a new list on each call, holding the typed value of every keyword in enum order, 87
    /// entries. Defaults are included for keywords absent from the connection string, and the order
    /// lines up with Keys.
    /// </summary>
    public override ICollection Values
    {
      get
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446890567u);
        }

        System.Collections.ArrayList list = new ArrayList();
        // The loop bound is the canonical-name array length, so every integer below it, cast to
        // Keywords, must have a PerformAction case or this throws.
        for (int i = 0; i < _validKeywords.Length; i++)
        {
          list.Add(GetKeywordValue((Keywords)i));
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446890567u, 0, 0ul);
        }
        return list;
      }
    }//Values

    /*** Public Methods ***/
    public override bool ContainsKey(string keyword)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry1(446891101u, 6u, 0, keyword);
      }
      // A null keyword ends in an exception, from the check here or at the latest from the
      // dictionary lookup.
      ADP.CheckArgumentNull(keyword, "keyword");
      // Answers whether the spelling is a supported keyword, not whether it is set, so
      // ContainsKey("uid") is true on an empty builder. ShouldSerialize tests presence instead.
      bool k = _keywords.ContainsKey(keyword);
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit1(446891101u, 0, 0ul, 34u, 0, k);
      }
      return k;
    }//ContainsKey

    /// <summary>
    /// Empties the base dictionary and, once construction has finished, puts every typed field back
    /// to its default.
    /// </summary>
    public override void Clear()
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry(446891561u);
      }
      // Removes every base entry, and with them the ConnectionString text, before the fields are
      // reset.
      base.Clear();
      // Reset this instance to default properties when the Keyword-Value pair gets cleared.
      if (_bDoneConstructor)
      {
        // Resets every keyword field to its initial value, for example Pooling true,
        // ConnectionLifeTime 60 and QueryTimeout -1. It skips the linked Authentication and
        // ClientEncAlg logic and leaves bManSet_Authentication as it was. During the constructor's
        // parse the loop is skipped, because the field initializers already hold these values.
        for (int i = 0; i < _validKeywords.Length; i++)
        {
          Reset((Keywords)i);
        }
      }
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit(446891561u, 0, 0ul);
      }
    }//Clear

    /*** Private & Protected Methods ***/
    private void Reset(Keywords index)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry1(446826026u, 6u, 0, index);
      }
      // Passes a null value and touches only the field, so callers must remove the base entry
      // themselves, as Remove and Clear do.
      PerformAction(index, null, ActionType.Reset);
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDExit(446826026u, 0, 0ul);
      }
    }//Reset

    /// <summary>
    /// Reads a keyword's current typed value through the GetKeywordValue branch of PerformAction.
    /// It never consults the stored text, so an absent keyword yields its field default.
    /// </summary>
    private object GetKeywordValue(Keywords index)
    {
      return PerformAction(index, null, ActionType.GetKeywordValue);
    }//GetKeywordValue

    /// <summary>
    /// Central switch for every keyword. SetKeyword converts value to the keyword's type and
    /// assigns it through the typed property, so validation and the base-dictionary write happen
    /// there. GetKeywordValue returns the field boxed, mapping null to "" where the field can be
    /// null. Reset writes the field default directly without touching the base dictionary. Set and
    /// Reset fall through to return null, and an index without a case throws ADP.Argument.
    /// </summary>
    private object PerformAction(Keywords index, object value, ActionType action)
    {
      object actionValue;
      actionValue = value;
      // For the five secret keywords only the traced copy is masked; value itself passes on
      // unchanged to the setter.
      if ((index == Keywords.Password) || (index == Keywords.TrustedContextSystemPassword) || (index == Keywords.NewPWD)
        || (index == Keywords.WalletPwd) || (index == Keywords.SSLClientKeystoreDBPassword)) 
      {
        actionValue = "******"; //to prevent writting password to trace
      }

      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry3(446825566u, 6u, 0, index.ToString(), 6u, 0, actionValue, 6u, 0, action.ToString());
      }

      // The try/finally makes the exit trace run on returns from inside the switch and on
      // exceptions from setters or conversions.
      try
      {
        switch (index)
        {
          // Text keyword. ConvertToString turns an indexer value such as the int 5 into "5", and
          // Reset sets null, which reads back as "".
          case Keywords.Database:
            if (action == ActionType.SetKeyword)
            {
              Database = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _Database) ? _Database : "";
            }
            else
              _Database = null;
            break;
          // Any of the three user ID spellings arrives here; Reset sets null, which reads back as
          // "".
          case Keywords.User_ID:
            if (action == ActionType.SetKeyword)
            {
              UserID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _UserID) ? _UserID : "";
            }
            else
              _UserID = null;
            break;
          // Get returns the clear password, since only the traced copy was masked above; Reset
          // sets null.
          case Keywords.Password:
            if (action == ActionType.SetKeyword)
            {
              Password = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _Password) ? _Password : "";
            }
            else
              _Password = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.Server:
            if (action == ActionType.SetKeyword)
            {
              Server = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _Server) ? _Server : "";
            }
            else
              _Server = null;
            break;
          // The bool comes from ConvertToBoolean, so "yes", "on", "1" and "true" all mean true;
          // Reset restores true.
          case Keywords.Pooling:
            if (action == ActionType.SetKeyword)
            {
              Pooling = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Pooling;
            }
            else
              _Pooling = true;
            break;
          // A conversion failure, for example "ten", throws from Convert.ToInt32 before the
          // setter's sign check runs; Reset restores 0.
          case Keywords.MinPoolSize:
            if (action == ActionType.SetKeyword)
            {
              MinPoolSize = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _MinPoolSize;
            }
            else
              _MinPoolSize = 0;
            break;
          // Converted like MinPoolSize and checked on sign by the setter; Reset restores 0.
          case Keywords.MaxPoolSize:
            if (action == ActionType.SetKeyword)
            {
              MaxPoolSize = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _MaxPoolSize;
            }
            else
              _MaxPoolSize = 0;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.ConnectionReset:
            if (action == ActionType.SetKeyword)
            {
              ConnectionReset = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConnectionReset;
            }
            else
              _ConnectionReset = false;
            break;
          // The int goes through the setter's -1 lower bound; Reset restores 60, the field
          // initializer.
          case Keywords.ConnectionLifetime:
            if (action == ActionType.SetKeyword)
            {
              ConnectionLifeTime = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConnectionLifetime;
            }
            else
              _ConnectionLifetime = 60;
            break;
          // The bool comes from ConvertToBoolean; Reset restores true.
          case Keywords.Enlist:
            if (action == ActionType.SetKeyword)
            {
              Enlist = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Enlist;
            }
            else
              _Enlist = true;
            break;
          // Any int passes, with no range check; Reset restores 0.
          case Keywords.StaticLatch:
            if (action == ActionType.SetKeyword)
            {
              StaticLatch = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _StaticLatch;
            }
            else
              _StaticLatch = 0;
            break;
          // Any int passes; Reset restores 0.
          case Keywords.Graphic:
            if (action == ActionType.SetKeyword)
            {
              Graphic = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Graphic;
            }
            else
              _Graphic = 0;
            break;
          // ConvertToLong here is the keyword's property, given an int by the ConvertToInt32
          // helper; Reset restores 0.
          case Keywords.ConvertToLong:
            if (action == ActionType.SetKeyword)
            {
              ConvertToLong = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConvertToLong;
            }
            else
              _ConvertToLong = 0;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.PersistSecurityInfo:
            if (action == ActionType.SetKeyword)
            {
              PersistSecurityInfo = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _PersistSecurityInfo;
            }
            else
              _PersistSecurityInfo = false;
            break;
          // The bool comes from ConvertToBoolean; Reset restores true, matching its initializer.
          case Keywords.ConnStrPwdEncrypt:
            if (action == ActionType.SetKeyword)
            {
              ConnStrPwdEncrypt = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConnStrPwdEncrypt;
            }
            else
              _ConnStrPwdEncrypt = true;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.EnsureDefaultDFRM:
            if (action == ActionType.SetKeyword)
            {
              EnsureDefaultDFRM = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _EnsureDefaultDFRM;
            }
            else
              _EnsureDefaultDFRM = false;
            break;
          // Reset restores 0.
          case Keywords.Connect_Timeout:
            if (action == ActionType.SetKeyword)
            {
              // An integer conversion is tried first, so a boxed double such as 30.5 is accepted
              // here, rounded to even to 30 by Convert.ToInt32.
              try
              {
                Connect_Timeout = ConvertToInt32(value);
              }
              catch
              {
                // Any failure above, including the setter's range exception, retries through a
                // double. The string "30.9" fails integer parsing, becomes 30.9 and is truncated
                // by the cast to 30, while 40000 fails the range check twice and the second
                // exception propagates.
                Connect_Timeout = (int)ConvertToDouble(value);
              }
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConnectTimeout;
            }
            else
              _ConnectTimeout = 0;
            break;
          // Reset restores -1, a value the setter itself would reject.
          case Keywords.QueryTimeout:
            if (action == ActionType.SetKeyword)
            {
              QueryTimeout = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _QueryTimeout;
            }
            else
              _QueryTimeout = -1;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.IsolationLevel:
            if (action == ActionType.SetKeyword)
            {
              IsolationLevel = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _IsolationLevel) ? _IsolationLevel : "";
            }
            else
              _IsolationLevel = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.CurrentSchema:
            if (action == ActionType.SetKeyword)
            {
              CurrentSchema = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _CurrentSchema) ? _CurrentSchema : "";
            }
            else
              _CurrentSchema = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.CLISchema:
            if (action == ActionType.SetKeyword)
            {
              CLISchema = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _CLISchema) ? _CLISchema : "";
            }
            else
              _CLISchema = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.SysSchema:
            if (action == ActionType.SetKeyword)
            {
              SysSchema = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _SysSchema) ? _SysSchema : "";
            }
            else
              _SysSchema = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.DBName:
            if (action == ActionType.SetKeyword)
            {
              DBName = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _DBName) ? _DBName : "";
            }
            else
              _DBName = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.TableType:
            if (action == ActionType.SetKeyword)
            {
              TableType = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _TableType) ? _TableType : "";
            }
            else
              _TableType = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.SchemaList:
            if (action == ActionType.SetKeyword)
            {
              SchemaList = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _SchemaList) ? _SchemaList : "";
            }
            else
              _SchemaList = null;
            break;
          // The setter accepts only 0, 1 or 2; Reset restores 0.
          case Keywords.MapDate:
            if (action == ActionType.SetKeyword)
            {
              MapDate = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _MapDate;
            }
            else
              _MapDate = 0;
            break;
          // The setter accepts only 0, 1 or 2; Reset restores 0.
          case Keywords.MapTime:
            if (action == ActionType.SetKeyword)
            {
              MapTime = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _MapTime;
            }
            else
              _MapTime = 0;
            break;
          // The setter accepts only 0, 1 or 2; Reset restores 0.
          case Keywords.MapTimestamp:
            if (action == ActionType.SetKeyword)
            {
              MapTimestamp = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _MapTimestamp;
            }
            else
              _MapTimestamp = 0;
            break;
          // Reset sets null without touching ClientEncAlg; only Remove keeps the two linked.
          case Keywords.Authentication:
            if (action == ActionType.SetKeyword)
            {
              String authVal = ConvertToString(value);
              // Reads the ClientEncAlg property, which reports "" for an unset algorithm. A
              // non-empty algorithm then requires SERVER_ENCRYPT in any letter case before the
              // Authentication property is called.
              if (ClientEncAlg.Length > 0)
              {
                if (!authVal.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                {
                  throw ADP.InvalidConnectionOption("Authentication");
                }
              }
              // Assigning through the property sets bManSet_Authentication, so a later Remove of
              // ClientEncAlg leaves this value in place.
              Authentication = authVal;
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _Authentication) ? _Authentication : "";
            }
            else
              _Authentication = null;
            break;
          // Text keyword whose Reset sets null, read back as "".
          case Keywords.Instance:
            if (action == ActionType.SetKeyword)
            {
              Instance = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _Instance) ? _Instance : "";
            }
            else
              _Instance = null;
            break;
          // Any int passes; Reset restores 0.
          case Keywords.Interrupt:
            if (action == ActionType.SetKeyword)
            {
              Interrupt = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Interrupt;
            }
            else
              _Interrupt = 0;
            break;
          // Get returns the field directly; Reset restores "".
          case Keywords.ServerType:
            if (action == ActionType.SetKeyword)
            {
              ServerType = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ServerType;
            }
            else
              _ServerType = "";
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.HostVarParameters:
            if (action == ActionType.SetKeyword)
            {
              HostVarParameters = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _HostVarParameters;
            }
            else
              _HostVarParameters = false;
            break;
          // Reset sets null without touching Authentication.
          case Keywords.ClientEncAlg:
            if (action == ActionType.SetKeyword)
            {
              String clientEncAlgVal = ConvertToString(value);
              // Reads the Authentication property, "" when unset, so an unset Authentication lets
              // the algorithm through, while any other value must be SERVER_ENCRYPT.
              if (Authentication.Length > 0)
              {
                if (!Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                {
                  throw ADP.InvalidConnectionOption("ClientEncAlg");
                }
              }
              // Authentication is assigned before the algorithm because the ClientEncAlg property
              // rejects the algorithm unless _Authentication is null or SERVER_ENCRYPT. Going
              // through the Authentication property also sets bManSet_Authentication, unlike the
              // ClientEncAlg property's own direct write.
              Authentication = "SERVER_ENCRYPT";
              ClientEncAlg = clientEncAlgVal;
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _ClientEncAlg) ? _ClientEncAlg : "";
            }
            else
              _ClientEncAlg = null;
            break;
          // The bool comes from ConvertToBoolean; Reset restores true.
          case Keywords.DelimIdent:
            if (action == ActionType.SetKeyword)
            {
              DelimIdent = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _DelimIdent;
            }
            else
              _DelimIdent = true;
            break;
          // Get returns the field, never null; Reset restores "".
          case Keywords.TrustedContextSystemUserID:
            if (action == ActionType.SetKeyword)
            {
              TrustedContextSystemUserID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TrustedContextSystemUserID;
            }
            else
              _TrustedContextSystemUserID = "";
            break;
          // Get returns the clear value; Reset restores "".
          case Keywords.TrustedContextSystemPassword:
            if (action == ActionType.SetKeyword)
            {
              TrustedContextSystemPassword = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TrustedContextSystemPassword;
            }
            else
              _TrustedContextSystemPassword = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.TrustedContextUserRegistryName:
            if (action == ActionType.SetKeyword)
            {
              TrustedContextUserRegistryName = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TrustedContextUserRegistryName;
            }
            else
              _TrustedContextUserRegistryName = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.Security:
            if (action == ActionType.SetKeyword)
            {
              Security = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Security;
            }
            else
              _Security = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.SSLClientKeystoredb:
            if (action == ActionType.SetKeyword)
            {
              SSLClientKeystoredb = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SSLClientKeystoredb;
            }
            else
              _SSLClientKeystoredb = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.SSLClientKeystash:
            if (action == ActionType.SetKeyword)
            {
              SSLClientKeystash = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SSLClientKeystash;
            }
            else
              _SSLClientKeystash = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.SSLClientLabel:
            if (action == ActionType.SetKeyword)
            {
              SSLClientLabel = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SSLClientLabel;
            }
            else
              _SSLClientLabel = "";
            break;
          // Get returns the clear value, since only the trace was masked; Reset restores "".
          case Keywords.SSLClientKeystoreDBPassword:
            if (action == ActionType.SetKeyword)
            {
              SSLClientKeystoreDBPassword = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SSLClientKeystoreDBPassword;
            }
            else
              _SSLClientKeystoreDBPassword = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ConcurrentAccessResolution:
            if (action == ActionType.SetKeyword)
            {
              ConcurrentAccessResolution = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConcurrentAccessResolution;
            }
            else
              _ConcurrentAccessResolution = "";
            break;
          // Reset restores "DYNAMIC", not an empty string.
          case Keywords.executionMode:
            if (action == ActionType.SetKeyword)
            {
              executionMode = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _executionMode;
            }
            else
              _executionMode = "DYNAMIC";
            break;
          // Reset restores "OFF".
          case Keywords.captureMode:
            if (action == ActionType.SetKeyword)
            {
              captureMode = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _captureMode;
            }
            else
              _captureMode = "OFF";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.pureQueryXML:
            if (action == ActionType.SetKeyword)
            {
              pureQueryXML = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _pureQueryXML;
            }
            else
              _pureQueryXML = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.traceFile:
            if (action == ActionType.SetKeyword)
            {
              traceFile = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _traceFile;
            }
            else
              _traceFile = "";
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.allowDynamicSQL:
            if (action == ActionType.SetKeyword)
            {
              allowDynamicSQL = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _allowDynamicSQL;
            }
            else
              _allowDynamicSQL = false;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.capturedOnly:
            if (action == ActionType.SetKeyword)
            {
              capturedOnly = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _capturedOnly;
            }
            else
              _capturedOnly = false;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.enableDynamicSQLReplacement:
            if (action == ActionType.SetKeyword)
            {
              enableDynamicSQLReplacement = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _enableDynamicSQLReplacement;
            }
            else
              _enableDynamicSQLReplacement = false;
            break;
          // Any int passes; Reset restores -1.
          case Keywords.maxNonParmSQL:
            if (action == ActionType.SetKeyword)
            {
              maxNonParmSQL = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _maxNonParmSQL;
            }
            else
              _maxNonParmSQL = -1;
            break;
          // Reset restores "NOT_SET".
          case Keywords.sqlLiteralSubstitution:
            if (action == ActionType.SetKeyword)
            {
              // Upper-cased with invariant rules before assignment, so "enable" is stored as
              // "ENABLE" in both the base dictionary and the field.
              sqlLiteralSubstitution = ConvertToString(value).ToUpperInvariant();
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _sqlLiteralSubstitution;
            }
            else
              _sqlLiteralSubstitution = "NOT_SET";
            break;
          // Reset restores "OFF".
          case Keywords.traceLevel:
            if (action == ActionType.SetKeyword)
            {
              traceLevel = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _traceLevel;
            }
            else
              _traceLevel = "OFF";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.propertiesGroupId:
            if (action == ActionType.SetKeyword)
            {
              propertiesGroupId = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _propertiesGroupId;
            }
            else
              _propertiesGroupId = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.pureQueryXmlRepository:
            if (action == ActionType.SetKeyword)
            {
              pureQueryXmlRepository = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _pureQueryXmlRepository;
            }
            else
              _pureQueryXmlRepository = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.repositoryRequired:
            if (action == ActionType.SetKeyword)
            {
              repositoryRequired = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _repositoryRequired;
            }
            else
              _repositoryRequired = "";
            break;
          // Any int passes; Reset restores 0.
          case Keywords.CodePage:
            if (action == ActionType.SetKeyword)
            {
              CodePage = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _CodePage;
            }
            else
              _CodePage = 0;
            break;
          // Get returns the field; Reset restores "".
          case Keywords.WalletID:
            if (action == ActionType.SetKeyword)
            {
              WalletID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _WalletID;
            }
            else
              _WalletID = "";
            break;
          // Get returns the clear value; Reset restores "".
          case Keywords.WalletPwd:
            if (action == ActionType.SetKeyword)
            {
              WalletPwd = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _WalletPwd;
            }
            else
              _WalletPwd = "";
            break;
          // The setter limits the text to "off", "literals" or ""; Reset restores "".
          case Keywords.StatementConcentrator:
            if (action == ActionType.SetKeyword)
            {
              StatementConcentrator = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _StatementConcentrator;
            }
            else
              _StatementConcentrator = "";
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.DisableCursorHold:
            if (action == ActionType.SetKeyword)
            {
              DisableCursorHold = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _DisableCursorHold;
            }
            else
              _DisableCursorHold = false;
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.RetrieveXmlInBinaryFormat:
            if (action == ActionType.SetKeyword)
            {
              RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _RetrieveXmlInBinaryFormat;
            }
            else
              _RetrieveXmlInBinaryFormat = false;
            break;
          // The bool comes from ConvertToBoolean; Reset restores true.
          case Keywords.SkipSynonymProcessing:
            if (action == ActionType.SetKeyword)
            {
              SkipSynonymProcessing = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SkipSynonymProcessing;
            }
            else
              _SkipSynonymProcessing = true;
            break;
          // The setter limits the text to four modes or ""; Reset restores "".
          case Keywords.DB2Explain:
            if (action == ActionType.SetKeyword)
            {
              DB2Explain = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _DB2Explain;
            }
            else
              _DB2Explain = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ClientAccountingString:
            if (action == ActionType.SetKeyword)
            {
              ClientAccountingString = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ClientAccountingString;
            }
            else
              _ClientAccountingString = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ClientApplicationName:
            if (action == ActionType.SetKeyword)
            {
              ClientApplicationName = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ClientApplicationName;
            }
            else
              _ClientApplicationName = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ClientUserID:
            if (action == ActionType.SetKeyword)
            {
              ClientUserID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ClientUserID;
            }
            else
              _ClientUserID = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ClientWorkstationName:
            if (action == ActionType.SetKeyword)
            {
              ClientWorkstationName = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ClientWorkstationName;
            }
            else
              _ClientWorkstationName = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ProgramId:
            if (action == ActionType.SetKeyword)
            {
              ProgramId = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ProgramId;
            }
            else
              _ProgramId = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ProgramName:
            if (action == ActionType.SetKeyword)
            {
              ProgramName = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ProgramName;
            }
            else
              _ProgramName = "";
            break;
          // The property is set-only, so this case is the one place the current value is read;
          // Reset restores "".
          case Keywords.SessionTimeZone:
            if (action == ActionType.SetKeyword)
            {
              SessionTimeZone = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SessionTimeZone;
            }
            else
              _SessionTimeZone = "";
            break;

          // Set through the untraced property; Reset restores "".
          case Keywords.InternalProperty9:
            if (action == ActionType.SetKeyword)
            {
              InternalProperty9 = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _InternalProperty9;
            }
            else
              _InternalProperty9 = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.CurrentSQLID:
            if (action == ActionType.SetKeyword)
            {
              CurrentSQLID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _CurrentSQLID;
            }
            else
              _CurrentSQLID = "";
            break;
          // Get converts the enum back to text through nmpUtils, and Reset restores UnInitialized
          // rather than any text.
          case Keywords.FitHighPrecisionType:
            if (action == ActionType.SetKeyword)
            {
              FitHighPrecisionType = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
            }
            else
              _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
            break;
          // Get maps a null field to "", and Reset restores "".
          case Keywords.TargetPrincipal:
            if (action == ActionType.SetKeyword)
            {
              TargetPrincipal = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TargetPrincipal == null ? "" : _TargetPrincipal;
            }
            else
              _TargetPrincipal = "";
            break;
          // The bool comes from ConvertToBoolean; Reset restores true.
          case Keywords.RetryParameterBindingOnError:
            if (action == ActionType.SetKeyword)
            {
              RetryParameterBindingOnError = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _RetryParameterBindingOnError;
            }
            else
              _RetryParameterBindingOnError = true;
            break;
          // Any int passes; Reset restores 0.
          case Keywords.ConnectNodeNumber:
            if (action == ActionType.SetKeyword)
            {
              ConnectNodeNumber = ConvertToInt32(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ConnectNodeNumber;
            }
            else
              _ConnectNodeNumber = 0;
            break;
          // Get maps null to "", and Reset restores "".
          case Keywords.CurrentPackageSet:
            if (action == ActionType.SetKeyword)
            {
              CurrentPackageSet = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _CurrentPackageSet == null ? "" : _CurrentPackageSet;
            }
            else
              _CurrentPackageSet = "";
            break;

          // Get returns the clear value, or "" if null; Reset restores "".
          case Keywords.NewPWD:
            if (action == ActionType.SetKeyword)
            {
              NewPWD = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _NewPWD == null ? "" : _NewPWD;
            }
            else
              _NewPWD = "";
            break;
          // Get returns the field; Reset restores "".
          case Keywords.ClientCorrelationToken:
            if (action == ActionType.SetKeyword)
            {
              ClientCorrelationToken = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ClientCorrelationToken;
            }
            else
              _ClientCorrelationToken = "";
            break;
          // The bool comes from ConvertToBoolean; Reset restores false.
          case Keywords.EnableEFCaseSensitivity:
            if (action == ActionType.SetKeyword)
            {
              EnableEFCaseSensitivity = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _EnableEFCaseSensitivity;
            }
            else
              _EnableEFCaseSensitivity = false;
            break;
          // Get maps null to "", and Reset restores "".
          case Keywords.CurrentFunctionPath:
            if (action == ActionType.SetKeyword)
            {
              CurrentFunctionPath = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _CurrentFunctionPath == null ? "" : _CurrentFunctionPath;
            }
            else
              _CurrentFunctionPath = "";
            break;
          // Get maps null to "", and Reset restores "".
          case Keywords.SSLServerCertificate:
            if (action == ActionType.SetKeyword)
            {
              SSLServerCertificate = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _SSLServerCertificate == null ? "" : _SSLServerCertificate;
            }
            else
              _SSLServerCertificate = "";
            break;
          // Get maps null to "", and Reset restores "".
          case Keywords.Db2dumpSQLCodes:
            if (action == ActionType.SetKeyword)
            {
              Db2dumpSQLCodes = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Db2dumpSQLCodes == null ? "" : _Db2dumpSQLCodes;
            }
            else
              _Db2dumpSQLCodes = "";
            break;
          // Get maps null to "", and Reset restores "".
          case Keywords.Db2DumpSQLCodesInterval:
            if (action == ActionType.SetKeyword)
            {
              Db2DumpSQLCodesInterval = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _Db2DumpSQLCodesInterval == null ? "" : _Db2DumpSQLCodesInterval;
            }
            else
              _Db2DumpSQLCodesInterval = "";
            break;
          // Reset sets null, unlike the "" initializer; Get maps it back to "".
          case Keywords.LibraryList:
            if (action == ActionType.SetKeyword)
            {
              LibraryList = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (null != _LibraryList) ? _LibraryList : "";
            }
            else
              _LibraryList = null;
            break;
          // Reached only for a value without a case, such as LastCount; every value from 0 to 86
          // has a case above.
          default:
            throw ADP.Argument("Invalid argument for index " + index);
        }
      }
      finally
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446825566u, 0, 0ul);
        }
      }

      // Set and Reset end here with null; only GetKeywordValue returns from inside the switch.
      return null;
    }//PerformAction

    /// <summary>
    /// Maps any accepted spelling to its Keywords value. A null keyword ends in an exception, from
    /// ADP.CheckArgumentNull or at the latest from the dictionary lookup, and an unknown spelling
    /// throws ODC.InvalidArgument. The finally block traces the exit on every path.
    /// </summary>
    private static Keywords GetIndex(string keyword)
    {
      if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
      {
        DB2Trace.PDEntry1(446825594u, 6u, 0, keyword);
      }

      try
      {
        ADP.CheckArgumentNull(keyword, "keyword");

        Keywords index;
        // The lookup ignores case, so "POOLING" and "pooling" both return Keywords.Pooling.
        if (_keywords.TryGetValue(keyword, out index))
        {
          return index;
        }
        // Unknown spellings always throw here, which is why the indexer rejects them while Remove
        // and TryGetValue simply return false.
        throw ODC.InvalidArgument();
      }
      finally
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446825594u, 0, 0ul);
        }
      }
    }//GetIndex

    /*** SetValue's ***/
    private void SetValue(string keyword, bool value)
    {
      // Writes through base[...], which calls the DbConnectionStringBuilder indexer non-virtually;
      // this[...] would re-enter this class's indexer and PerformAction. A bool ignores the
      // provider and yields "True" or "False".
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// Formats with a null provider, meaning the current culture's number format, so 30 becomes
    /// "30".
    /// </summary>
    private void SetValue(string keyword, int value)
    {
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    private void SetValue(string keyword, double value)
    {
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// The only overload that rejects null, which is why string properties cannot be set to null
    /// and must be cleared through Remove or the indexer with null.
    /// </summary>
    private void SetValue(string keyword, string value)
    {
      // Throws before the base dictionary changes, so the caller's later field assignment is also
      // skipped.
      if (value == null)
      {
        throw ODC.InvalidArgument();
      }
      base[keyword] = value;
    }

    /*** Conversion Methods ***/
    private static string ConvertToString(object value)
    {
      // Null throws ODC.InvalidArgument; the indexer never passes null here, because null is
      // turned into Remove first.
      if (value == null)
      {
        throw ODC.InvalidArgument();
      }
      // A string is returned as it is. Anything else goes through Convert.ToString with the
      // current culture, so true becomes "True" and 7 becomes "7".
      return (value as string) ?? Convert.ToString(value);
    }

    /// <summary>
    /// Converts indexer values to int. A boxed int is unboxed directly, and other values use
    /// Convert.ToInt32, so "42" gives 42, true gives 1 and the double 2.5 rounds to even, giving 2.
    /// "abc" throws FormatException, and null throws ODC.InvalidArgument.
    /// </summary>
    private static int ConvertToInt32(object value)
    {

      if (value == null)
      {
        throw ODC.InvalidArgument();
      }

      return ((value is Int32) ? (Int32)value : Convert.ToInt32(value));
    }//ConvertToInt32

    private static double ConvertToDouble(object value)
    {
      if (value == null)
      {
        throw ODC.InvalidArgument();
      }

      return ((value is double) ? (double)value : Convert.ToDouble(value));
    }//ConvertToDouble

    /// <summary>
    /// Turns indexer values into a bool. Real bools pass through, the ints 1 and 0 map to true and
    /// false, and common words map case-insensitively. Anything else is left to Convert.ToBoolean,
    /// whose format errors are rethrown as ADP.Argument.
    /// </summary>
    private static bool ConvertToBoolean(object value)
    {
      // The indexer never passes null here, because a null value is turned into Remove first.
      ADP.CheckArgumentNull(value, "value");

      // A boxed bool is returned without any text handling.
      if ((value is bool))
      {
        return (bool)value;
      }

      // Only 1 and 0 are accepted for an int. Any other int throws with the offending value in the
      // argument text, for example "value=2".
      if ((value is int))
      {
        int valueInt = (int)value;
        if (1 == valueInt)
        {
          return true;
        }
        else if (0 == valueInt)
        {
          return false;
        }
        throw ADP.Argument("value" + "=" + value.ToString());
      }

      // Strings are lower-cased with invariant rules before matching, so "YES", "On" and "TRUE"
      // all give true and "No" or "OFF" give false.
      string s = (value as string);
      if (null != s)
      {
        s = s.ToLowerInvariant();
        if ((s == "yes") || (s == "true")
          || (s == "on") || (s == "1"))
        {
          return true;
        }

        if ((s == "no") || (s == "false")
          || (s == "off") || (s == "0"))
        {
          return false;
        }
      }

      // Covers remaining cases, such as other numeric types, where any non-zero value means true,
      // or strings outside the word lists.
      try
      {
        return Convert.ToBoolean(value);
      }
      catch (FormatException e)
      {
        // Only FormatException is wrapped, for example for the string "maybe"; other exceptions
        // from Convert.ToBoolean pass through unchanged.
        throw ADP.Argument(e.Message);
      }
    }//ConvertToBoolean

    /// <summary>
    /// Registered on the builder through the TypeConverter attribute. It adds InstanceDescriptor
    /// conversion on top of ExpandableObjectConverter, so designer code serialization can recreate
    /// a builder by calling the string constructor.
    /// </summary>
    internal sealed class DB2ConnectionStringBuilderConverter : ExpandableObjectConverter
    {
      /// <summary>
      /// Adds nothing to the base constructor apart from tracing.
      /// </summary>
      public DB2ConnectionStringBuilderConverter()
        : base()
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446825562u);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit(446825562u, 0, 0ul);
        }
      }

      /// <summary>
      /// Reports InstanceDescriptor as a supported target in any context; other targets are left to
      /// ExpandableObjectConverter.
      /// </summary>
      public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry(446825563u);
        }
        bool b;
        // The check is by exact type, so a subclass of InstanceDescriptor is handed to the base
        // instead.
        if (typeof(InstanceDescriptor) == destinationType)
        {
          b = true;
        }
        else
        {
          b = base.CanConvertTo(context, destinationType);
        }
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDExit1(446825563u, 0, 0ul, 6u, 0, b.ToString());
        }
        return b;
      }//CanConvertTo

      /// <summary>
      /// Produces an InstanceDescriptor for a builder and hands every other request to the base
      /// converter.
      /// </summary>
      [SecuritySafeCritical]
      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
        if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
        {
          DB2Trace.PDEntry4(446825564u, 6u, 0, context, 6u, 0, culture, 6u, 0, value, 6u, 0, destinationType);
        }
        try
        {
          // A null destination type throws before any conversion is attempted.
          if (destinationType == null)
          {
            throw ADP.ArgumentNull("destinationType");
          }

          if (typeof(InstanceDescriptor) == destinationType)
          {
            // A value that is not a DB2ConnectionStringBuilder falls through to the base
            // converter, even when an InstanceDescriptor was requested.
            DB2ConnectionStringBuilder obj = (value as DB2ConnectionStringBuilder);
            if (null != obj)
            {
              // The finally block traces the exit before this value is returned.
              return ConvertToInstanceDescriptor(obj);
            }
          }
        }
        finally
        {
          if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())
          {
            DB2Trace.PDExit(446825564u, 0, 0ul);
          }
        }

        // Reached for every destination other than InstanceDescriptor, and for non-builder values.
        return base.ConvertTo(context, culture, value, destinationType);
      }//ConvertTo

      /// <summary>
      /// Describes a builder as a call to its public string constructor with the current connection
      /// string, so the serializer recreates it by reparsing that text.
      /// </summary>
      [SecuritySafeCritical]
      private static InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder)
      {
        Type[] ctorParams;
        object[] ctorValues;
        ctorParams = new Type[] { typeof(string) };
        // Every keyword present in the base dictionary travels in this string, in whatever form
        // ConnectionString renders it.
        ctorValues = new object[] { builder.ConnectionString };

        // Finds the public constructor taking a single string by reflection, the one that parses a
        // connection string.
        ConstructorInfo ctor = typeof(DB2ConnectionStringBuilder).GetConstructor(ctorParams);
        // The descriptor pairs that constructor with its one argument value.
        return new InstanceDescriptor(ctor, ctorValues);
      }//ConvertToInstanceDescriptor
    }

    /// <summary>
    /// Selects which of the three branches PerformAction takes for a keyword.
    /// </summary>
    private enum ActionType
    {
      /// <summary>
      /// Converts the value and assigns it through the typed property.
      /// </summary>
      SetKeyword = 0,
      /// <summary>
      /// Writes the field default directly, leaving the base dictionary alone.
      /// </summary>
      Reset = 1,
      /// <summary>
      /// Returns the current field value, boxed.
      /// </summary>
      GetKeywordValue = 2,
    }//Enum ActionType

    /// <summary>
    /// Stores the list of Keywords which are supported by the DB2ConnectionStringBuilder class 
    /// </summary>
    internal enum Keywords
    {
      /// <summary>
      /// Values are positions in _validKeywords and are cast back from loop counters in Values and
      /// Clear. They must therefore stay contiguous from 0, with LastCount after the last keyword.
      /// </summary>
      Database = 0,
      User_ID = 1,
      Password = 2,
      Server = 3,
      ConnectionLifetime = 4,
      ConnectionReset = 5,
      Enlist = 6,
      MaxPoolSize = 7,
      MinPoolSize = 8,
      PersistSecurityInfo = 9,
      ConnStrPwdEncrypt = 10,
      EnsureDefaultDFRM = 11,
      Pooling = 12,
      Connect_Timeout = 13,
      QueryTimeout = 14,
      IsolationLevel = 15,
      CurrentSchema = 16,
      CLISchema = 17,
      SysSchema = 18,
      DBName = 19,
      TableType = 20,
      SchemaList = 21,
      MapDate = 22,
      MapTime = 23,
      MapTimestamp = 24,
      StaticLatch = 25,
      Graphic = 26,
      ConvertToLong = 27,
      Authentication = 28,
      Instance = 29,
      Interrupt = 30,
      ServerType = 31,
      HostVarParameters = 32,
      ClientEncAlg = 33,
      DelimIdent = 34,
      TrustedContextSystemUserID = 35,
      TrustedContextSystemPassword = 36,
      TrustedContextUserRegistryName = 37,
      Security = 38,
      SSLClientKeystoredb = 39,
      SSLClientKeystash = 40,
      SSLClientLabel = 41,
      SSLClientKeystoreDBPassword = 42,
      ConcurrentAccessResolution = 43,
      executionMode = 44,
      captureMode = 45,
      pureQueryXML = 46,
      traceFile = 47,
      CodePage = 48,
      WalletID = 49,
      WalletPwd = 50,
      StatementConcentrator = 51,
      DisableCursorHold = 52,
      RetrieveXmlInBinaryFormat = 53,
      SkipSynonymProcessing = 54,
      DB2Explain = 55,
      ClientAccountingString = 56,
      ClientApplicationName = 57,
      ClientUserID = 58,
      ClientWorkstationName = 59,
      ProgramId = 60,
      ProgramName = 61,
      SessionTimeZone = 62,
      FitHighPrecisionType = 63,
      TargetPrincipal = 64,
      RetryParameterBindingOnError = 65,
      ConnectNodeNumber = 66,
      CurrentPackageSet = 67,
      InternalProperty9 = 68,
      CurrentSQLID = 69,
      NewPWD = 70,
      allowDynamicSQL = 71,
      capturedOnly = 72,
      enableDynamicSQLReplacement = 73,
      maxNonParmSQL = 74,
      sqlLiteralSubstitution = 75,
      traceLevel = 76,
      propertiesGroupId = 77,
      pureQueryXmlRepository = 78,
      repositoryRequired = 79,
      ClientCorrelationToken = 80,
      EnableEFCaseSensitivity = 81,
      CurrentFunctionPath = 82,
      SSLServerCertificate = 83,
      Db2dumpSQLCodes = 84,
      Db2DumpSQLCodesInterval = 85,
      LibraryList = 86,
      /// <summary>
      /// Not a keyword. It sizes the canonical-name array, has no alias and no PerformAction case,
      /// and reaching PerformAction with it throws from the default branch.
      /// </summary>
      LastCount = 87,
    }//enum Keywords
  }//DB2ConnectionStringBuilder
}//IBM.Data.DB2
