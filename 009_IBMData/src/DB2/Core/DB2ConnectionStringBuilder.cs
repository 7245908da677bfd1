/*
 * Holds the keyword settings of a DB2 connection string in two forms: as text entries in the
 * DbConnectionStringBuilder base dictionary and as typed private fields. Every write, whether
 * through a typed property, the string indexer or a parsed ConnectionString, follows one path.
 * Aliases resolve through _keywords to a Keywords value, PerformAction converts the object, and
 * the property setter validates it, records the canonical name and text via SetValue, and then
 * updates the field. Reads come from the fields, so keywords that were never set report their
 * defaults. Remove and Clear reset the fields along with the base entries, and a nested converter
 * supports designer code generation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;

using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  /// <summary>
  /// DefaultProperty makes Database the property a designer selects first. The TypeConverter
  /// attribute routes design-time conversions, including InstanceDescriptor generation, through the
  /// nested DB2ConnectionStringBuilderConverter declared at the end of this class.
  /// </summary>
  [DefaultProperty("Database")]
  [TypeConverter(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]

  public sealed class DB2ConnectionStringBuilder : DbConnectionStringBuilder
  {
    /// <summary>
    /// Selects what PerformAction does for one keyword. SetKeyword converts the value and assigns
    /// it through the property setter, GetKeywordValue returns the field, and Reset restores the
    /// field default. Each inner switch handles Reset in its default branch, so any action other
    /// than SetKeyword and GetKeywordValue behaves as Reset.
    /// </summary>
    private enum ActionType {
      SetKeyword     = 0,
      Reset          = 1,
      GetKeywordValue = 2
    };

    /// <summary>
    /// Indexes every keyword the builder accepts, and its order must match _validKeywords entry for
    /// entry. Remove, ShouldSerialize, Values and Clear cast between Keywords and array positions,
    /// so a member added to one list and not the other shifts every later name. LastCount sits
    /// after the last real keyword, so its value equals the number of names; PerformAction has no
    /// case for it and throws.
    /// </summary>
    internal enum Keywords
    {
      Database,
      User_ID,
      Password,
      Server,
      ConnectionLifetime,
      ConnectionReset,
      Enlist,
      MaxPoolSize,
      MinPoolSize,
      PersistSecurityInfo,
      ConnStrPwdEncrypt,
      EnsureDefaultDFRM,
      Pooling,
      Connect_Timeout,
      QueryTimeout,
      IsolationLevel,
      CurrentSchema,
      CLISchema,
      SysSchema,
      DBName,
      TableType,
      SchemaList,
      MapDate,
      MapTime,
      MapTimestamp,
      StaticLatch,
      Graphic,
      ConvertToLong,
      Authentication,
      Instance,
      Interrupt,
      ServerType,
      HostVarParameters,
      ClientEncAlg,
      DelimIdent,
      TrustedContextSystemUserID,
      TrustedContextSystemPassword,
      TrustedContextUserRegistryName,
      Security,
      SSLClientKeystoredb,
      SSLClientKeystash,
      SSLClientLabel,
      SSLClientKeystoreDBPassword,
      ConcurrentAccessResolution,
      executionMode,
      captureMode,
      pureQueryXML,
      traceFile,
      CodePage,
      WalletID,
      WalletPwd,
      StatementConcentrator,
      DisableCursorHold,
      RetrieveXmlInBinaryFormat,
      SkipSynonymProcessing,
      DB2Explain,
      ClientAccountingString,
      ClientApplicationName,
      ClientUserID,
      ClientWorkstationName,
      ProgramId,
      ProgramName,
      SessionTimeZone,
      FitHighPrecisionType,
      TargetPrincipal,
      RetryParameterBindingOnError,
      ConnectNodeNumber,
      CurrentPackageSet,
      InternalProperty9,
      CurrentSQLID,
      NewPWD,
      allowDynamicSQL,
      capturedOnly,
      enableDynamicSQLReplacement,
      maxNonParmSQL,
      sqlLiteralSubstitution,
      traceLevel,
      propertiesGroupId,
      pureQueryXmlRepository,
      repositoryRequired,
      ClientCorrelationToken,
      EnableEFCaseSensitivity,
      CurrentFunctionPath,
      SSLServerCertificate,
      Db2dumpSQLCodes,
      Db2DumpSQLCodesInterval,
      LibraryList,
      FetchBufferSize,
      LastCount
    }

    /// <summary>
    /// Category codes for ECF_ID_PACK. NMP_API_ID uses the external value for the public-member
    /// wrappers and NMP_FNC_ID uses the internal value for the private-helper wrappers, so the two
    /// trace families differ only in this field.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    // Product IDs
    internal static uint PROD_DB2 = 3;

    // component Ids for .NET
    internal static uint SQLT_NMP = 84;

    // Param 'type' defines
    internal static uint ECF_ID_CAT_SHIFT = 16;
    /// <summary>
    /// Bit positions used by ECF_ID_PACK. The function number fills bits 0 to 15, the category
    /// starts at bit 16, the component at bit 19 and the product at bit 27. The parts are combined
    /// with OR, so a category above 7, a component above 255 or a function above 65535 would run
    /// into the next field.
    /// </summary>
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    /// <summary>
    /// Type tags passed next to each traced value. The trace wrappers forward them unchanged to
    /// DB2Trace together with the object they describe.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;

    // SQLT_NMP component class in SQLT_NMP product (for NMP connectionstringbuilder class and its properties internal TraceLevel class)
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0x0AA00003;


    /// <summary>
    /// Set once a constructor body has run. Clear resets the typed fields only when this is true. A
    /// clear that happens while the constructor is still applying its connection string therefore
    /// leaves the field initializer values in place and skips the reset of every keyword.
    /// </summary>
    private bool _bDoneConstructor = false;
    private string _Database;
    private string _UserID;
    private string _Password;
    private string _Server;
    private int _MinPoolSize;
    private int _MaxPoolSize;
    /// <summary>
    /// The initializer values here must stay equal to what the Reset branches of PerformAction
    /// assign; otherwise a new builder and a cleared one report different values. For example,
    /// Connection Lifetime starts at 60 and Reset sets 60 again, while fields without an
    /// initializer start at null, 0 or false and reset to the same.
    /// </summary>
    private int _ConnectionLifetime = 60;
    private int _ConnectTimeout;
    private bool _ConnectionReset;
    private bool _PersistSecurityInfo;
    private bool _Pooling = true;
    private bool _Enlist = true;
    private bool _ConnStrPwdEncrypt = true;
    private bool _EnsureDefaultDFRM;
    private string _IsolationLevel;
    /// <summary>
    /// Starts at -1 and Reset restores -1, but the QueryTimeout setter rejects every negative
    /// value. -1 can therefore appear only as the value of a builder where this keyword was never
    /// set or was removed.
    /// </summary>
    private int _QueryTimeout = -1;
    private string _CurrentSchema;
    private string _CLISchema;
    private string _SysSchema;
    private string _DBName;
    private string _TableType;
    private string _SchemaList;
    private int _MapDate;
    private int _MapTime;
    private int _MapTimestamp;
    private int _StaticLatch;
    private int _Graphic;
    private int _ConvertToLong;
    private string _Authentication;
    private string _Instance;
    private int _Interrupt;
    /// <summary>
    /// Most string fields from here on start as "" rather than null, and their getters return the
    /// field without a null check. Their Reset branches also assign "", and the string SetValue
    /// throws on null before any field is written, so these fields stay non-null.
    /// </summary>
    private string _ServerType = "";
    private bool _HostVarParameters = false;
    private string _ClientEncAlg;
    private bool _DelimIdent = true;
    private string _TrustedContextSystemUserID="";
    private string _TrustedContextSystemPassword="";
    private string _TrustedContextUserRegistryName="";
    private string _Security="";
    private string _SSLClientKeystoredb="";
    private string _SSLClientKeystash="";
    private string _SSLClientLabel="";
    private string _SSLClientKeystoreDBPassword="";
    private string _ConcurrentAccessResolution="";
    private string _executionMode = "DYNAMIC";
    private string _captureMode = "OFF";
    private string _pureQueryXML="";
    private string _traceFile="";
    /// <summary>
    /// True after Authentication was assigned through its setter, false after Remove of
    /// Authentication. The ClientEncAlg setter writes Authentication's entry and field directly
    /// without touching this flag. Remove uses the flag to tell an explicitly chosen Authentication
    /// from one forced to SERVER_ENCRYPT by ClientEncAlg.
    /// </summary>
    private bool bManSet_Authentication=false;
    private int _CodePage = 0;
    private string _WalletID = "";
    private string _WalletPwd = "";
    private string _StatementConcentrator = "";
    private bool _DisableCursorHold = false;
    private bool _RetrieveXmlInBinaryFormat = false;
    private bool _SkipSynonymProcessing = true;
    private string _DB2Explain="";
    private string _ClientAccountingString="";
    private string  _ClientApplicationName="";
    private string _ClientUserID="";
    private string _ClientWorkstationName="";
    private string _ProgramId = "";
    private string _ProgramName = "";
    private string _SessionTimeZone = "";
    /// <summary>
    /// Held as an enum value, not text. The property and PerformAction convert to and from strings
    /// through nmpUtils, and Reset stores CS_FitHighPrecisionType.UnInitialized.
    /// </summary>
    private CS_FitHighPrecisionType _FitHighPrecisionType;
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
    private int _maxNonParmSQL = -1;
    private string _sqlLiteralSubstitution = "NOT_SET";
    private string _traceLevel = "OFF";
    private string _propertiesGroupId = "";
    private string _pureQueryXmlRepository = "";
    private string _repositoryRequired = "";
    private string _ClientCorrelationToken = "";
    private bool _EnableEFCaseSensitivity = false;

    private string _CurrentFunctionPath = "";
    private string _SSLServerCertificate = "";
    private string _Db2dumpSQLCodes = "";
    private string _Db2DumpSQLCodesInterval = "";

    private string _LibraryList = "";
    /// <summary>
    /// Default text of the FetchBufferSize keyword; the Reset branch restores the same "128K".
    /// </summary>
    private string _FetchBufferSize = "128K";

    /// <summary>
    /// Canonical keyword names, indexed by (int)Keywords. These are the exact names SetValue stores
    /// in the base dictionary, and Remove, ShouldSerialize and Keys use them. The name each setter
    /// passes to SetValue must therefore equal the entry at its keyword's position.
    /// </summary>
    private static readonly string[] _validKeywords = InitKeywords();
    /// <summary>
    /// Maps every accepted spelling, aliases such as "uid" and "pwd" included, to its Keywords
    /// value. The comparer ignores case using the invariant culture, so "DATABASE" and "database"
    /// both resolve. A spelling that is not listed, such as "User_ID", makes GetIndex throw.
    /// </summary>
    internal static readonly Dictionary<string, Keywords> _keywords = InitHash();
    /// <summary>
    /// One collection shared by all instances and built on first use by Keys. _keysCollnLockObj
    /// guards its creation so two threads cannot both build and publish it.
    /// </summary>
    private static StringCollection _keysCollection = null;
    private static readonly object _keysCollnLockObj = new object();

    /// <summary>
    /// Builds the canonical name table in Keywords order. Spaced names such as "User ID" and "Max
    /// Pool Size" are the forms written to the base dictionary and therefore the forms that appear
    /// in ConnectionString.
    /// </summary>
    static string[] InitKeywords()
    {
      return new string [] {
    "Database",
    "User ID",
    "Password",
    "Server",
    "Connection Lifetime",
    "Connection Reset",
    "Enlist",
    "Max Pool Size",
    "Min Pool Size",
    "Persist Security Info",
    "ConnStrPwdEncrypt",
    "EnsureDefaultDFRM",
    "Pooling",
    "Connect Timeout",
    "QueryTimeout",
    "IsolationLevel",
    "CurrentSchema",
    "CLISchema",
    "SysSchema",
    "DBName",
    "TableType",
    "SchemaList",
    "MapDate",
    "MapTime",
    "MapTimestamp",
    "StaticLatch",
    "Graphic",
    "ConvertToLong",
    "Authentication",
    "Instance",
    "Interrupt",
    "ServerType",
    "HostVarParameters",
    "ClientEncAlg",
    "DelimIdent",
    "TrustedContextSystemUserID",
    "TrustedContextSystemPassword",
    "TrustedContextUserRegistryName",
    "Security",
    "SSLClientKeystoredb",
    "SSLClientKeystash",
    "SSLClientLabel",
    "SSLClientKeystoreDBPassword",
    "ConcurrentAccessResolution",
    "executionMode",
    "captureMode",
    "pureQueryXML",
    "traceFile",
    "CodePage",
    "WalletID",
    "WalletPwd",
    "StatementConcentrator",
    "DisableCursorHold",
    "RetrieveXmlInBinaryFormat",
    "SkipSynonymProcessing",
    "DB2Explain",
    "ClientAccountingString",
    "ClientApplicationName",
    "ClientUserID",
    "ClientWorkstationName",
    "ProgramId",
    "ProgramName",
    "SessionTimeZone",
    "FitHighPrecisionType",
    "TargetPrincipal",
    "RetryParameterBindingOnError",
    "ConnectNodeNumber",
    "CurrentPackageSet",
    "InternalProperty9",
    "CurrentSQLID",
    "NewPWD",
    "allowDynamicSQL",
    "capturedOnly",
    "enableDynamicSQLReplacement",
    "maxNonParmSQL",
    "sqlLiteralSubstitution",
    "traceLevel",
    "propertiesGroupId",
    "pureQueryXmlRepository",
    "repositoryRequired",
    "ClientCorrelationToken",
    "EnableEFCaseSensitivity",
    "CurrentFunctionPath",
    "SSLServerCertificate",
    "Db2dumpSQLCodes",
    "Db2DumpSQLCodesInterval",
    "LibraryList",
    "FetchBufferSize"
      };
    }
    /// <summary>
    /// Builds the alias table. Several entries share a target: "ConnectTimeout", "Connect Timeout"
    /// and "Connection Timeout" all give Keywords.Connect_Timeout, and once set they all appear
    /// under the one name "Connect Timeout". The 103 is only an initial capacity. A duplicate key,
    /// even one differing only in case, would make the collection initializer throw when the static
    /// fields are initialized.
    /// </summary>
    static Dictionary<String, Keywords> InitHash()
    {
      return new Dictionary<string, Keywords>(103, StringComparer.InvariantCultureIgnoreCase)
      {
        {"Database", Keywords.Database},
        {"UserID", Keywords.User_ID},
        {"User ID", Keywords.User_ID},
        {"uid", Keywords.User_ID},
        {"Password", Keywords.Password},
        {"pwd", Keywords.Password},
        {"Server", Keywords.Server},
        {"Connection Lifetime", Keywords.ConnectionLifetime},
        {"Connection Reset", Keywords.ConnectionReset},
        {"Enlist", Keywords.Enlist},
        {"Max Pool Size", Keywords.MaxPoolSize},
        {"Min Pool Size", Keywords.MinPoolSize},
        {"PersistSecurityInfo", Keywords.PersistSecurityInfo},
        {"Persist Security Info", Keywords.PersistSecurityInfo},
        {"ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt},
        {"EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM},
        {"Pooling", Keywords.Pooling},
        {"ConnectTimeout", Keywords.Connect_Timeout},
        {"Connect Timeout", Keywords.Connect_Timeout},
        {"Connection Timeout", Keywords.Connect_Timeout},
        {"QueryTimeout", Keywords.QueryTimeout},
        {"Query Timeout", Keywords.QueryTimeout},
        {"IsolationLevel", Keywords.IsolationLevel},
        {"Isolation Level", Keywords.IsolationLevel},
        {"CurrentSchema", Keywords.CurrentSchema},
        {"Current Schema", Keywords.CurrentSchema},
        {"CLISchema", Keywords.CLISchema},
        {"SysSchema", Keywords.SysSchema},
        {"DBName", Keywords.DBName},
        {"TableType", Keywords.TableType},
        {"SchemaList", Keywords.SchemaList},
        {"MapDate", Keywords.MapDate},
        {"MapTime", Keywords.MapTime},
        {"MapTimestamp", Keywords.MapTimestamp},
        {"StaticLatch", Keywords.StaticLatch},
        {"Graphic", Keywords.Graphic},
        {"ConvertToLong", Keywords.ConvertToLong},
        {"Authentication", Keywords.Authentication},
        {"Instance", Keywords.Instance},
        {"Interrupt", Keywords.Interrupt},
        {"ServerType", Keywords.ServerType},
        {"HostVarParameters", Keywords.HostVarParameters},
        {"ClientEncAlg", Keywords.ClientEncAlg},
        {"DelimIdent", Keywords.DelimIdent},
        {"TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID},
        {"Trusted Context System User ID", Keywords.TrustedContextSystemUserID},
        {"tcsuid", Keywords.TrustedContextSystemUserID},
        {"TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword},
        {"Trusted Context System Password", Keywords.TrustedContextSystemPassword},
        {"tcspwd", Keywords.TrustedContextSystemPassword},
        {"TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName},
        {"Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName},
        {"tcurn", Keywords.TrustedContextUserRegistryName},
        {"Security", Keywords.Security},
        {"SSLClientKeystoredb", Keywords.SSLClientKeystoredb},
        {"SSLClientKeystash", Keywords.SSLClientKeystash},
        {"SSLClientLabel", Keywords.SSLClientLabel},
        {"SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword},
        {"ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution},
        {"executionMode", Keywords.executionMode},
        {"captureMode", Keywords.captureMode},
        {"pureQueryXML", Keywords.pureQueryXML},
        {"traceFile", Keywords.traceFile},
        {"CodePage", Keywords.CodePage},
        {"WalletID", Keywords.WalletID},
        {"WalletPwd", Keywords.WalletPwd},
        {"StatementConcentrator", Keywords.StatementConcentrator},
        {"DisableCursorHold", Keywords.DisableCursorHold},
        {"RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat},
        {"SkipSynonymProcessing", Keywords.SkipSynonymProcessing},
        {"DB2Explain", Keywords.DB2Explain},
        {"ClientAccountingString", Keywords.ClientAccountingString},
        {"ClientApplicationName", Keywords.ClientApplicationName},
        {"ClientUserID", Keywords.ClientUserID},
        {"ClientWorkstationName", Keywords.ClientWorkstationName},
        {"ProgramId", Keywords.ProgramId},
        {"ProgramName", Keywords.ProgramName},
        {"SessionTimeZone", Keywords.SessionTimeZone},
        {"FitHighPrecisionType", Keywords.FitHighPrecisionType},
        {"TargetPrincipal", Keywords.TargetPrincipal},
        {"RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError},
        {"ConnectNodeNumber", Keywords.ConnectNodeNumber},
        {"CurrentPackageSet", Keywords.CurrentPackageSet},
        {"InternalProperty9", Keywords.InternalProperty9},
        {"CurrentSQLID", Keywords.CurrentSQLID},
        {"NewPWD", Keywords.NewPWD},
        {"allowDynamicSQL", Keywords.allowDynamicSQL},
        {"capturedOnly", Keywords.capturedOnly},
        {"enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement},
        {"maxNonParmSQL", Keywords.maxNonParmSQL},
        {"sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution},
        {"traceLevel", Keywords.traceLevel},
        {"propertiesGroupId", Keywords.propertiesGroupId},
        {"pureQueryXmlRepository", Keywords.pureQueryXmlRepository},
        {"repositoryRequired", Keywords.repositoryRequired},
        {"ClientCorrelationToken", Keywords.ClientCorrelationToken},
        {"EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity},
        {"CurrentFunctionPath", Keywords.CurrentFunctionPath},
        {"SSLServerCertificate", Keywords.SSLServerCertificate},
        {"Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes},
        {"Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval},
        {"LibraryList", Keywords.LibraryList},
        {"FetchBufferSize", Keywords.FetchBufferSize},
      };
    }

    /// <summary>
    /// Delegates to the string constructor with null, which skips parsing. The chained constructor
    /// has already set _bDoneConstructor, so assigning it here repeats that state.
    /// </summary>
    public DB2ConnectionStringBuilder() : this((string) null)
    {
      pdApiEntry(462);

      _bDoneConstructor = true;

      pdApiExit(462);
    }

    /// <summary>
    /// Null or empty input leaves every field at its initializer default. Other text goes to the
    /// base class parser, whose keys come back through this class's indexer. An unknown keyword or
    /// an out-of-range value therefore throws from the constructor, and no builder is returned.
    /// </summary>
    public DB2ConnectionStringBuilder(string connectionString)
    {
      // $$TRACE ONLY CONNECTIONSTRING USEDTO CONNECT, NOT WHATEVER IS RETRIEVED EXTENDING TO SECURITY CONCERNS
      pdApiEntry1(463, PD_TYPE_STRING, 0 , DB2Connection.RemoveConnectionStringPassword(connectionString, true));

      if ((connectionString!=null) && (connectionString.Length!= 0))
      {
        // The base setter clears the builder and then sets each parsed pair through the overridden
        // indexer. _bDoneConstructor is still false at this point, so that clear skips the reset
        // of each field.
        ConnectionString = connectionString;
      }

      _bDoneConstructor = true;

      pdApiExit(463);
    }

    /// <summary>
    /// Public string access, used by the base parser as well as by callers. Names resolve through
    /// GetIndex, so builder["uid"] and builder["User ID"] reach the same field. An unknown name
    /// throws rather than being stored as a free-form entry.
    /// </summary>
    public override object this [ string keyword ]
    {
      get
      {
        pdApiEntry1(585,PD_TYPE_STRING, 0, keyword);

        // Reads the typed field, not the base dictionary, so a keyword that was never set still
        // returns its default, for example 60 for "Connection Lifetime" and true for "Pooling".
        object resultvalue = GetKeywordValue(GetIndex(keyword));

        pdApiExit(585);
        return resultvalue;
      }
      set
      {
        pdApiEntry1(586,PD_TYPE_STRING, 0, keyword);

        // Null means remove: the base entry is dropped and the field reset. Remove returns false
        // instead of throwing when the keyword is not recognised, so assigning null to an unknown
        // name does not throw.
        if (value != null)
        {
          Keywords index = GetIndex(keyword);
          // PerformAction converts the object to the keyword's type and calls the matching
          // property setter. Range checks, cross-keyword rules and SetValue therefore run exactly
          // as they do when the property is used directly.
          PerformAction(index, value, ActionType.SetKeyword);
        }
        else
        {
          Remove(keyword);
        }

        pdApiExit(586);
      }
    }

    /// <summary>
    /// RefreshProperties.All asks a property grid to re-read every property after this one changes.
    /// This keeps the grid current when a setter, such as ClientEncAlg's, also changes another
    /// keyword.
    /// </summary>
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Database")]
    public string Database
    {
      get
      {
        pdApiEntry(591);

        // The field is null until it is set and again after Reset; callers get "" in both cases.
        string resultStr = (null != _Database) ? _Database : "" ;

        pdApiExit1(591, 0, PD_TYPE_STRING, 0, resultStr);

        return resultStr;
      }
      set
      {
        pdApiEntry1(592, PD_TYPE_STRING, 0 , value);

        // SetValue runs before the field assignment. A null value throws from SetValue and leaves
        // both the base entry and _Database unchanged.
        SetValue("Database", value);
        _Database = value;

        pdApiExit(592);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("UserID")]
    public string UserID
    {
      get
      {
        pdApiEntry(464);

        string resultStr = (null != _UserID) ? _UserID : "" ;

        pdApiExit1(464, 0, PD_TYPE_STRING, 0, resultStr);

        return resultStr;
      }
      set
      {
        pdApiEntry1(465, PD_TYPE_STRING, 0 , value);

        // Stores under the canonical "User ID", even though the property and DisplayName use
        // "UserID". Remove and ShouldSerialize look up the base entry by that spaced spelling.
        SetValue("User ID", value);
        _UserID = value;

        pdApiExit(464);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Password")]
    [PasswordPropertyText(true)]
    public string Password
    {
      get
      {
        pdApiEntry(589);

        // It's a password. Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE
        pdApiExit1(589, 0, PD_TYPE_STRING, 0, "******");

        // The caller receives the stored value, while only the mask reaches the trace. An unset
        // password comes back as "".
        return (null != _Password) ? _Password : "";
      }
      set
      {
        // The trace records the mask, never the value. PerformAction applies the same masking to
        // its own trace for the five password-like keywords.
        pdApiEntry1(590, PD_TYPE_STRING, 0 , "******");

        SetValue("Password", value);
        _Password = value;

        pdApiExit(590);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Server")]
    public string Server
    {
      get
      {
        pdApiEntry(593);

        // The trace records the raw field, which may be null, while the value returned maps null
        // to "".
        pdApiExit1(593, 0, PD_TYPE_STRING, 0, _Server);

        return (null != _Server) ? _Server : "";
      }
      set
      {
        pdApiEntry1(594, PD_TYPE_STRING, 0 , value);

        SetValue("Server", value);
        _Server = value;

        pdApiExit(594);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Pooling")]
    public bool Pooling
    {
      get
      {
        pdApiEntry(595);

        pdApiExit1(595, 0, PD_TYPE_BOOL, 0, _Pooling);

        return _Pooling;
      }
      set
      {
        pdApiEntry1(596, PD_TYPE_STRING, 0 , value);

        // The bool overload of SetValue writes "True" or "False" into the base entry, so
        // ConnectionString shows text such as Pooling=False. ConvertToBoolean lower-cases such
        // text and accepts it when the string is parsed back.
        SetValue("Pooling", value);
        _Pooling = value;

        pdApiExit(596);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Min Pool Size")]
    public int MinPoolSize
    {
      get
      {
        pdApiEntry(597);
        pdApiExit1(597, 0, PD_TYPE_SINT, 0, _MinPoolSize);

        return _MinPoolSize;
      }
      set
      {
        pdApiEntry1(598, PD_TYPE_SINT, 0 , value);

        // Only negatives are rejected, and 0 is allowed. Nothing here compares Min Pool Size with
        // Max Pool Size, so a minimum of 10 with a maximum of 5 is stored as given.
        if (0 > value)
        {
          throw ADP.InvalidConnectionOption("Min Pool Size");
        }
        // The int overload formats with a null provider, which means the number format of the
        // current culture.
        SetValue("Min Pool Size", value);
        _MinPoolSize = value;

        pdApiExit(598);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Max Pool Size")]
    public int MaxPoolSize
    {
      get
      {
        pdApiEntry(599);

        pdApiExit1(599, 0, PD_TYPE_SINT, 0, _MaxPoolSize);

        return _MaxPoolSize;
      }
      set
      {
        pdApiEntry1(600, PD_TYPE_SINT, 0 , value);

        // Same rule as Min Pool Size: 0 and above pass, and -1 throws before the base entry or the
        // field changes.
        if (0 > value)
        {
          throw ADP.InvalidConnectionOption("Max Pool Size");
        }
        SetValue("Max Pool Size", value);
        _MaxPoolSize = value;

        pdApiExit(600);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connection Reset")]
    public bool ConnectionReset
    {
      get
      {
        pdApiEntry(603);

        pdApiExit1(603, 0, PD_TYPE_BOOL, 0, _ConnectionReset);

        return _ConnectionReset;
      }
      set
      {
        pdApiEntry1(604, PD_TYPE_BOOL, 0 , value );

        SetValue("Connection Reset", value);
        _ConnectionReset = value;

        pdApiExit(604);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connection Lifetime")]
    public int ConnectionLifeTime
    {
      get
      {
        pdApiEntry(605);
        pdApiExit1(605, 0, PD_TYPE_SINT, 0, _ConnectionLifetime);

        return _ConnectionLifetime;
      }
      set
      {
        pdApiEntry1(606, PD_TYPE_SINT, 0 , value);

          // -1 is the lowest value accepted, and -2 or anything below it throws. The field starts
          // at 60 and Reset returns it to 60.
          if(-1 > value)
          {
          throw ADP.InvalidConnectionOption("Connection Lifetime");
          }
        SetValue("Connection Lifetime", value);
        _ConnectionLifetime = value;

        pdApiExit(606);
      }
    }

    /// <summary>
    /// Browsable(false) hides Enlist from property grids. It can still be set from code, the
    /// indexer or a connection string.
    /// </summary>
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Enlist")]
    public bool Enlist
    {
      get
      {
        pdApiEntry(607);
        pdApiExit1(607, 0, PD_TYPE_BOOL, 0, _Enlist);

        return _Enlist;
      }
      set
      {
        pdApiEntry1(608, PD_TYPE_BOOL, 0 , value);

        SetValue("Enlist", value);
        _Enlist = value;

        pdApiExit(608);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("PersistSecurityInfo")]
    public bool PersistSecurityInfo
    {
      get
      {
        pdApiEntry(609);

        pdApiExit1(609, 0, PD_TYPE_BOOL, 0, _PersistSecurityInfo);

        return _PersistSecurityInfo;
      }
      set
      {
        pdApiEntry1(610, PD_TYPE_BOOL, 0 , value);

        SetValue("Persist Security Info", value);
        _PersistSecurityInfo = value;

        pdApiExit(610);
      }
    }

    /// <summary>
    /// Hidden from property grids. It has no DisplayName or RefreshProperties attribute, so a grid
    /// shows the property name and does not re-read the other properties after a change.
    /// </summary>
    [Browsable(false)]
    public bool ConnStrPwdEncrypt
    {
      get
      {
        pdApiEntry(611);

        pdApiExit1(611, 0, PD_TYPE_BOOL, 0, _ConnStrPwdEncrypt);

        return _ConnStrPwdEncrypt;
      }
      set
      {
        pdApiEntry1(612, PD_TYPE_BOOL, 0 , value);

        SetValue("ConnStrPwdEncrypt", value);
        _ConnStrPwdEncrypt = value;

        pdApiExit(612);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("EnsureDefaultDFRM")]
    public bool EnsureDefaultDFRM
    {
      get
      {
        pdApiEntry(613);

        pdApiExit1(613, 0, PD_TYPE_BOOL, 0, _EnsureDefaultDFRM);

        return _EnsureDefaultDFRM;
      }
      set
      {
        pdApiEntry1(614, PD_TYPE_BOOL, 0 , value);

        SetValue("EnsureDefaultDFRM", value);
        _EnsureDefaultDFRM = value;

        pdApiExit(614);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Connect Timeout")]
    public int Connect_Timeout
    {
      get
      {
        pdApiEntry(601);
        pdApiExit1(601, 0, PD_TYPE_SINT, 0, _ConnectTimeout);

        return _ConnectTimeout;
      }
      set
      {
        pdApiEntry1(602, PD_TYPE_SINT, 0 , value);

        // Accepts 0 through 32767 inclusive; 32768 or -1 throws. When the value arrives through
        // PerformAction, a rejection here is caught there and retried through the double
        // conversion, and that retry throws again.
        if(0 > value || 32767 < value)
        {
          throw ADP.InvalidConnectionOption("Connect Timeout");
        }
        SetValue("Connect Timeout", value);
        _ConnectTimeout = value;

        pdApiExit(602);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("QueryTimeout")]
    public int QueryTimeout
    {
      get
      {
        pdApiEntry(1121);
        pdApiExit1(1121, 0, PD_TYPE_SINT, 0, _QueryTimeout);

        return _QueryTimeout;
      }
      set
      {
        pdApiEntry1(1122, PD_TYPE_SINT, 0 , value);

        // Any negative value throws, -1 included, even though -1 is this keyword's initializer and
        // reset value.
        if(0 > value)
        {
          throw ADP.InvalidConnectionOption("QueryTimeout");
        }
        SetValue("QueryTimeout", value);
        _QueryTimeout = value;

        pdApiExit(1122);
      }
    }

    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("IsolationLevel")]
    public string IsolationLevel
    {
      get
      {
        pdApiEntry(615);

        pdApiExit1(615, 0, PD_TYPE_STRING, 0, _IsolationLevel);

        return (null != _IsolationLevel) ? _IsolationLevel : "";
      }
      set
      {
        pdApiEntry1(616, PD_TYPE_STRING, 0 , value);

        // Stored as free text: no list of isolation level names is checked, so any non-null string
        // is accepted and passed on unchanged.
        SetValue("IsolationLevel", value);
        _IsolationLevel = value;

        pdApiExit(616);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentSchema")]
    public string CurrentSchema
    {
      get
      {
        pdApiEntry(1123);

        pdApiExit1(1123, 0, PD_TYPE_STRING, 0, _CurrentSchema);

        return (null != _CurrentSchema) ? _CurrentSchema : "";
      }
      set
      {
        pdApiEntry1(1124, PD_TYPE_STRING, 0 , value);

        // Free text like the other schema keywords; only null is rejected, by SetValue.
        SetValue("CurrentSchema", value);
        _CurrentSchema = value;

        pdApiExit(1124);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CLISchema")]
    public string CLISchema
    {
      get
      {
        pdApiEntry(1125);

        pdApiExit1(1125, 0, PD_TYPE_STRING, 0, _CLISchema);

        return (null != _CLISchema) ? _CLISchema : "";
      }
      set
      {
        pdApiEntry1(1126, PD_TYPE_STRING, 0 , value);

        SetValue("CLISchema", value);
        _CLISchema = value;

        pdApiExit(1126);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SysSchema")]
    public string SysSchema
    {
      get
      {
        pdApiEntry(1127);
        pdApiExit1(1127, 0, PD_TYPE_STRING, 0, _SysSchema);

        return (null != _SysSchema) ? _SysSchema : "";
      }
      set
      {
        pdApiEntry1(1128, PD_TYPE_STRING, 0 , value);

        SetValue("SysSchema", value);
        _SysSchema = value;

        pdApiExit(1128);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DBName")]
    public string DBName
    {
      get
      {
        pdApiEntry(1129);
        pdApiExit1(1129, 0, PD_TYPE_STRING, 0, _DBName);

        return (null != _DBName) ? _DBName : "";
      }
      set
      {
        pdApiEntry1(1130, PD_TYPE_STRING, 0 , value);

        SetValue("DBName", value);
        _DBName = value;

        pdApiExit(1130);
      }
    }

    /// <summary>
    /// Hidden from property grids but accepted from code, the indexer and connection strings like
    /// the visible keywords.
    /// </summary>
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TableType")]
    public string TableType
    {
      get
      {
        pdApiEntry(1131);
        pdApiExit1(1131, 0, PD_TYPE_STRING, 0, _TableType);

        return (null != _TableType) ? _TableType : "";
      }
      set
      {
        pdApiEntry1(1132, PD_TYPE_STRING, 0 , value);

        SetValue("TableType", value);
        _TableType = value;

        pdApiExit(1132);
      }
    }

    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SchemaList")]
    public string SchemaList
    {
      get
      {
        pdApiEntry(1133);
        pdApiExit1(1133, 0, PD_TYPE_STRING, 0, _SchemaList);

        return (null != _SchemaList) ? _SchemaList : "";
      }
      set
      {
        pdApiEntry1(1134, PD_TYPE_STRING, 0 , value);

        SetValue("SchemaList", value);
        _SchemaList = value;

        pdApiExit(1134);
      }
    }

    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("LibraryList")]
    public string LibraryList
    {
      get
      {
        pdApiEntry(1839);
        pdApiExit1(1839, 0, PD_TYPE_STRING, 0, _LibraryList);

        return (null != _LibraryList) ? _LibraryList : "";
      }
      set
      {
        pdApiEntry1(1840, PD_TYPE_STRING, 0 , value);

        // A visible property with the same null-to-"" getter as the schema keywords. Its field,
        // though, starts as "", and its Reset branch stores null.
        SetValue("LibraryList", value);
        _LibraryList = value;

        pdApiExit(1840);
      }
    }

    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapDate")]
    public int MapDate
    {
      get
      {
        pdApiEntry(1137);
        pdApiExit1(1137, 0, PD_TYPE_SINT, 0, _MapDate);

        return _MapDate;
      }
      set
      {
        pdApiEntry1(1138, PD_TYPE_SINT, 0 , value);

        // Only 0, 1 and 2 are accepted; 3 or -1 throws. MapTime and MapTimestamp below apply the
        // same rule with three values.
        if (0 != value && 1 != value && 2 != value)
        {
          throw ADP.InvalidConnectionOption("MapDate");
        }
        SetValue("MapDate", value);
        _MapDate = value;

        pdApiExit(1138);
      }
    }

    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapTime")]
    public int MapTime
    {
      get
      {
        pdApiEntry(1139);
        pdApiExit1(1139, 0, PD_TYPE_SINT, 0, _MapTime);

        return _MapTime;
      }
      set
      {
        pdApiEntry1(1140, PD_TYPE_SINT, 0 , value);

        if (0 != value && 1 != value && 2 != value)
        {
          throw ADP.InvalidConnectionOption("MapTime");
        }
        SetValue("MapTime", value);
        _MapTime = value;

        pdApiExit(1140);
      }
    }

    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("MapTimestamp")]
    public int MapTimestamp
    {
      get
      {
        pdApiEntry(1141);
        pdApiExit1(1141, 0, PD_TYPE_SINT, 0, _MapTimestamp);

        return _MapTimestamp;
      }
      set
      {
        pdApiEntry1(1142, PD_TYPE_SINT, 0 , value);

        if (0 != value && 1 != value && 2 != value)
        {
          throw ADP.InvalidConnectionOption("MapTimestamp");
        }
        SetValue("MapTimestamp", value);
        _MapTimestamp = value;

        pdApiExit(1142);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("StaticLatch")]
    public int StaticLatch
    {
      get
      {
        pdApiEntry(1178);
        pdApiExit1(1178, 0, PD_TYPE_SINT, 0, _StaticLatch);

        return _StaticLatch;
      }
      set
      {
        pdApiEntry1(1179, PD_TYPE_SINT, 0 , value);

        // No range check: any int is stored. The same holds for Graphic, ConvertToLong, Interrupt,
        // CodePage and ConnectNodeNumber.
        SetValue("StaticLatch", value);
        _StaticLatch = value;

        pdApiExit(1179);
      }
    }
   [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Graphic")]
   public int Graphic
     {
       get
       {
         pdApiEntry(1143);
         pdApiExit1(1143, 0, PD_TYPE_SINT, 0,  _Graphic);

         return  _Graphic;
       }
       set
       {
         pdApiEntry1(1144, PD_TYPE_SINT, 0, value);

         SetValue("Graphic", value);
           _Graphic = value;

         pdApiExit(1144);
       }
     }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConvertToLong")]
    public int ConvertToLong
    {
      get
      {
          pdApiEntry(1135);
        pdApiExit1(1135, 0, PD_TYPE_SINT, 0,  _ConvertToLong);

        return  _ConvertToLong;
      }
      set
      {
          pdApiEntry1(1136, PD_TYPE_SINT, 0, value);

        SetValue("ConvertToLong", value);
          _ConvertToLong = value;

          pdApiExit(1136);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Authentication")]
    public string Authentication
    {
      get
      {
        pdApiEntry(1119);

        pdApiExit1(1119, 0, PD_TYPE_STRING, 0, _Authentication);

        return (null != _Authentication) ? _Authentication : "";
      }
      set
      {
        pdApiEntry1(1120, PD_TYPE_STRING, 0 , value);

        // Once ClientEncAlg holds a value, Authentication may only be SERVER_ENCRYPT, compared
        // after upper-casing. "server_encrypt" passes, while "SERVER" logs both conflicting values
        // through the trace and then throws. With ClientEncAlg unset (null), any string is
        // accepted.
        if (_ClientEncAlg != null)
        {
          if (!value.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
          {
            pdApiData2(1120, 10, PD_TYPE_STRING, 0, "ClientEncAlg", PD_TYPE_STRING, 0 , _ClientEncAlg);
            pdApiData2(1120, 11, PD_TYPE_STRING, 0, "Authentication", PD_TYPE_STRING, 0 , value);
            throw ADP.InvalidConnectionOption("Authentication");
          }
        }
        SetValue("Authentication", value);
        _Authentication = value;
        // Marks Authentication as explicitly chosen, so a later Remove("ClientEncAlg") leaves it
        // in place.
        bManSet_Authentication = true;

        pdApiExit(1120);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Instance")]
    public string Instance
    {
      get
      {
        pdApiEntry(1289);

        pdApiExit1(1289, 0, PD_TYPE_STRING, 0, _Instance);

        return (null != _Instance) ? _Instance : "";
      }
      set
      {
        pdApiEntry1(1290, PD_TYPE_STRING, 0 , value);

        SetValue("Instance", value);
        _Instance = value;

        pdApiExit(1290);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Interrupt")]
    public int Interrupt
    {
      get
      {
        pdApiEntry(1291);
        pdApiExit1(1291, 0, PD_TYPE_SINT, 0, _Interrupt);

        return _Interrupt;
      }
      set
      {
        pdApiEntry1(1292, PD_TYPE_SINT, 0, value);

        SetValue("Interrupt", value);
        _Interrupt = value;

        pdApiExit(1292);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ServerType")]
    public string ServerType
    {
      get
      {
        pdApiEntry(1345);

        pdApiExit1(1345, 0, PD_TYPE_STRING, 0, _ServerType);

        // Returned without a null check; the field starts as "", and SetValue rejects null before
        // the field could take it.
        return _ServerType;
      }
      set
      {
        pdApiEntry1(1346, PD_TYPE_STRING, 0 , value);

        SetValue("ServerType", value);
        _ServerType = value;

        pdApiExit(1346);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("HostVarParameters")]
    public bool HostVarParameters
    {
      get
      {
        pdApiEntry(1410);
        pdApiExit1(1410, 0, PD_TYPE_BOOL, 0, _HostVarParameters);

        return _HostVarParameters;
      }
      set
      {
        pdApiEntry1(1411, PD_TYPE_BOOL, 0 , value);

        SetValue("HostVarParameters", value);
        _HostVarParameters = value;

        pdApiExit(1411);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientEncAlg")]
    public string ClientEncAlg
    {
      get
      {
        pdApiEntry(1357);
        pdApiExit1(1357, 0, PD_TYPE_STRING, 0, _ClientEncAlg);

        return (null != _ClientEncAlg) ? _ClientEncAlg : "";
      }
      set
      {
        pdApiEntry1(1358, PD_TYPE_STRING, 0 , value);

        // The reverse of the Authentication rule: an Authentication set to anything other than
        // SERVER_ENCRYPT blocks ClientEncAlg. A null _Authentication passes, but a non-null ""
        // does not, because "" is not equal to SERVER_ENCRYPT.
        if (_Authentication != null)
        {
          if (!_Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
          {
            pdApiData2(1358, 10, PD_TYPE_STRING, 0, "ClientEncAlg", PD_TYPE_STRING, 0 , value);
            pdApiData2(1358, 11, PD_TYPE_STRING, 0, "Authentication", PD_TYPE_STRING, 0 , _Authentication);
            throw ADP.InvalidConnectionOption("ClientEncAlg");
          }
        }
        SetValue("ClientEncAlg", value);
        _ClientEncAlg = value;

        // Forces Authentication to SERVER_ENCRYPT by writing the base entry and the field
        // directly. This bypasses the Authentication setter, so bManSet_Authentication keeps its
        // earlier value. If that value is false, removing ClientEncAlg later also removes this
        // Authentication.
        SetValue("Authentication", "SERVER_ENCRYPT");
        _Authentication = "SERVER_ENCRYPT";

        pdApiExit(1358);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DelimIdent")]
    public bool DelimIdent
    {
      get
      {
        pdApiEntry(1293);
        pdApiExit1(1293, 0, PD_TYPE_BOOL, 0, _DelimIdent);

        return _DelimIdent;
      }
      set
      {
        pdApiEntry1(1294, PD_TYPE_BOOL, 0 , value);

        SetValue("DelimIdent", value);
        // Starts as true and resets to true; assigning false stores "False" in the base entry.
        _DelimIdent = value;

        pdApiExit(1294);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("executionMode")]
    public string executionMode
    {
      get
      {
        pdApiEntry(1386);
        pdApiExit1(1386, 0, PD_TYPE_STRING, 0, _executionMode);

        return _executionMode;
      }
      set
      {
        pdApiEntry1(1387, PD_TYPE_STRING, 0 , value);

        // Free text with the default "DYNAMIC", which Reset also restores. captureMode and
        // traceLevel below work the same way with "OFF".
        SetValue("executionMode", value);
        _executionMode = value;

        pdApiExit(1387);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("captureMode")]
    public string captureMode
    {
      get
      {
        pdApiEntry(1388);
        pdApiExit1(1388, 0, PD_TYPE_STRING, 0, _captureMode);

        return _captureMode;
      }
      set
      {
        pdApiEntry1(1389, PD_TYPE_STRING, 0 , value);

        SetValue("captureMode", value);
        _captureMode = value;

        pdApiExit(1389);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("pureQueryXML")]
    public string pureQueryXML
    {
      get
      {
        pdApiEntry(1390);
        pdApiExit1(1390, 0, PD_TYPE_STRING, 0, _pureQueryXML);

        return _pureQueryXML;
      }
      set
      {
        pdApiEntry1(1391, PD_TYPE_STRING, 0 , value);

        SetValue("pureQueryXML", value);
        _pureQueryXML = value;

        pdApiExit(1391);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("traceFile")]
    public string traceFile
    {
      get
      {
        pdApiEntry(1392);
        pdApiExit1(1392, 0, PD_TYPE_STRING, 0, _traceFile);

        return _traceFile;
      }
      set
      {
        pdApiEntry1(1393, PD_TYPE_STRING, 0 , value);

        SetValue("traceFile", value);
        _traceFile = value;

        pdApiExit(1393);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("allowDynamicSQL")]
    public bool allowDynamicSQL
    {
      get
      {
        pdApiEntry(1792);
        pdApiExit1(1792, 0, PD_TYPE_STRING, 0, _allowDynamicSQL);

        return _allowDynamicSQL;
      }
      set
      {
        pdApiEntry1(1793, PD_TYPE_STRING, 0 , value);

        // The bool is stored as "True" or "False" text, and the trace receives it with the string
        // type tag. capturedOnly and enableDynamicSQLReplacement below follow the same pattern.
        SetValue("allowDynamicSQL", value);
        _allowDynamicSQL = value;

        pdApiExit(1793);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("capturedOnly")]
    public bool capturedOnly
    {
      get
      {
        pdApiEntry(1794);
        pdApiExit1(1794, 0, PD_TYPE_STRING, 0, _capturedOnly);

        return _capturedOnly;
      }
      set
      {
        pdApiEntry1(1795, PD_TYPE_STRING, 0 , value);

        SetValue("capturedOnly", value);
        _capturedOnly = value;

        pdApiExit(1795);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("enableDynamicSQLReplacement")]
    public bool enableDynamicSQLReplacement
    {
      get
      {
        pdApiEntry(1796);
        pdApiExit1(1796, 0, PD_TYPE_STRING, 0, _enableDynamicSQLReplacement);

        return _enableDynamicSQLReplacement;
      }
      set
      {
        pdApiEntry1(1797, PD_TYPE_STRING, 0 , value);

        SetValue("enableDynamicSQLReplacement", value);
        _enableDynamicSQLReplacement = value;

        pdApiExit(1797);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("maxNonParmSQL")]
    public int maxNonParmSQL
    {
      get
      {
        pdApiEntry(1798);
        pdApiExit1(1798, 0, PD_TYPE_STRING, 0, _maxNonParmSQL);

        return _maxNonParmSQL;
      }
      set
      {
        pdApiEntry1(1799, PD_TYPE_STRING, 0 , value);

        // No range check, so the default of -1 can also be assigned here, unlike with
        // QueryTimeout.
        SetValue("maxNonParmSQL", value);
        _maxNonParmSQL = value;

        pdApiExit(1799);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("sqlLiteralSubstitution")]
    public string sqlLiteralSubstitution
    {
      get
      {
        pdApiEntry(1800);
        pdApiExit1(1800, 0, PD_TYPE_STRING, 0, _sqlLiteralSubstitution);

        return _sqlLiteralSubstitution;
      }
      set
      {
        pdApiEntry1(1801, PD_TYPE_STRING, 0 , value);

        // The property stores the text as given, but the indexer path in PerformAction upper-cases
        // it first. builder["sqlLiteralSubstitution"] = "abc" stores "ABC", while the property
        // stores "abc".
        SetValue("sqlLiteralSubstitution", value);
        _sqlLiteralSubstitution = value;

        pdApiExit(1801);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("traceLevel")]
    public string traceLevel
    {
      get
      {
        pdApiEntry(1802);
        pdApiExit1(1802, 0, PD_TYPE_STRING, 0, _traceLevel);

        return _traceLevel;
      }
      set
      {
        pdApiEntry1(1803, PD_TYPE_STRING, 0 , value);

        SetValue("traceLevel", value);
        _traceLevel = value;

        pdApiExit(1803);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("propertiesGroupId")]
    public string propertiesGroupId
    {
      get
      {
        pdApiEntry(1804);
        pdApiExit1(1804, 0, PD_TYPE_STRING, 0, _propertiesGroupId);

        return _propertiesGroupId;
      }
      set
      {
        pdApiEntry1(1805, PD_TYPE_STRING, 0 , value);

        SetValue("propertiesGroupId", value);
        _propertiesGroupId = value;

        pdApiExit(1805);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("pureQueryXmlRepository")]
    public string pureQueryXmlRepository
    {
      get
      {
        pdApiEntry(1806);
        pdApiExit1(1806, 0, PD_TYPE_STRING, 0, _pureQueryXmlRepository);

        return _pureQueryXmlRepository;
      }
      set
      {
        pdApiEntry1(1807, PD_TYPE_STRING, 0 , value);

        SetValue("pureQueryXmlRepository", value);
        _pureQueryXmlRepository = value;

        pdApiExit(1807);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("repositoryRequired")]
    public string repositoryRequired
    {
      get
      {
        pdApiEntry(1808);
        pdApiExit1(1808, 0, PD_TYPE_STRING, 0, _repositoryRequired);

        return _repositoryRequired;
      }
      set
      {
        pdApiEntry1(1809, PD_TYPE_STRING, 0 , value);

        SetValue("repositoryRequired", value);
        _repositoryRequired = value;

        pdApiExit(1809);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CodePage")]
    public int CodePage
    {
      get
      {
        pdApiEntry(1394);
        pdApiExit1(1394, 0, PD_TYPE_SINT, 0, _CodePage);

        return _CodePage;
      }
      set
      {
        pdApiEntry1(1395, PD_TYPE_SINT, 0 , value);

        // No validation: any int, negative or 0, is stored and formatted into the base entry.
        SetValue("CodePage", value);
        _CodePage = value;

        pdApiExit(1395);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("WalletID")]
    public string WalletID
    {
      get
      {
        pdApiEntry(1396);
        pdApiExit1(1396, 0, PD_TYPE_STRING, 0, _WalletID);

        return _WalletID;
      }
      set
      {
        pdApiEntry1(1397, PD_TYPE_STRING, 0 , value);

        SetValue("WalletID", value);
        _WalletID = value;

        pdApiExit(1397);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("WalletPwd")]
    public string WalletPwd
    {
      get
      {
        pdApiEntry(1398);
        pdApiExit1(1398, 0, PD_TYPE_STRING, 0, "******");  // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

        // Returned without a null check; the field starts as "" and Reset sets "", while only the
        // trace sees the mask.
        return _WalletPwd;
      }
      set
      {
        pdApiEntry1(1399, PD_TYPE_STRING, 0 , "******");  // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

        SetValue("WalletPwd", value);
        _WalletPwd = value;

        pdApiExit(1399);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextSystemUserID")]
    public string TrustedContextSystemUserID
    {
      get
      {
        pdApiEntry(1571);
        pdApiExit1(1571, 0, PD_TYPE_STRING, 0, _TrustedContextSystemUserID);

        return _TrustedContextSystemUserID;
      }
      set
      {
        pdApiEntry1(1572, PD_TYPE_STRING, 0 , value);

        SetValue("TrustedContextSystemUserID", value);
        // Free text stored as given. PerformAction's trace does not mask this keyword, unlike the
        // password beside it.
        _TrustedContextSystemUserID = value;

        pdApiExit(1572);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextSystemPassword")]
    [PasswordPropertyText(true)]
    public string TrustedContextSystemPassword
    {
      get
      {
        pdApiEntry(1573);
        pdApiExit1(1573, 0, PD_TYPE_STRING, 0, "******");  // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

        return _TrustedContextSystemPassword;
      }
      set
      {
        pdApiEntry1(1574, PD_TYPE_STRING, 0 , "******");  // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

        // Only the mask reaches the trace. PasswordPropertyText makes property grids show the
        // value masked.
        SetValue("TrustedContextSystemPassword", value);
        _TrustedContextSystemPassword = value;

        pdApiExit(1574);
      }
    }

    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TrustedContextUserRegistryName")]
    public string TrustedContextUserRegistryName
    {
      get
      {
        pdApiEntry(1841);
        pdApiExit1(1841, 0, PD_TYPE_STRING, 0, _TrustedContextUserRegistryName);

        return _TrustedContextUserRegistryName;
      }
      set
      {
        pdApiEntry1(1842, PD_TYPE_STRING, 0 , value);

        SetValue("TrustedContextUserRegistryName", value);
        _TrustedContextUserRegistryName = value;

        pdApiExit(1842);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Security")]
    public string Security
    {
      get
      {
        pdApiEntry(1372);
        pdApiExit1(1372, 0, PD_TYPE_STRING, 0, _Security);

        return _Security;
      }
      set
      {
        pdApiEntry1(1371, PD_TYPE_STRING, 0 , value);

        SetValue("Security", value);
        // Free text; the field starts as "" and Reset restores "", matching the other SSL keywords
        // below.
        _Security = value;

        pdApiExit(1371);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystoredb")]
    public string SSLClientKeystoredb
    {
      get
      {
        pdApiEntry(1377);
        pdApiExit1(1377, 0, PD_TYPE_STRING, 0, _SSLClientKeystoredb);

        return _SSLClientKeystoredb;
      }
      set
      {
        pdApiEntry1(1376, PD_TYPE_STRING, 0 , value);

        SetValue("SSLClientKeystoredb", value);
        _SSLClientKeystoredb = value;

        pdApiExit(1376);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystash")]
    public string SSLClientKeystash
    {
      get
      {
        pdApiEntry(1379);
        pdApiExit1(1379, 0, PD_TYPE_STRING, 0, _SSLClientKeystash);

        return _SSLClientKeystash;
      }
      set
      {
        pdApiEntry1(1378, PD_TYPE_STRING, 0 , value);

        SetValue("SSLClientKeystash", value);
        _SSLClientKeystash = value;

        pdApiExit(1378);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientLabel")]
    public string SSLClientLabel
    {
      get
      {
        pdApiEntry(1381);
        pdApiExit1(1381, 0, PD_TYPE_STRING, 0, _SSLClientLabel);

        return _SSLClientLabel;
      }
      set
      {
        pdApiEntry1(1380, PD_TYPE_STRING, 0 , value);

        SetValue("SSLClientLabel", value);
        _SSLClientLabel = value;

        pdApiExit(1380);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLClientKeystoreDBPassword")]
    public string SSLClientKeystoreDBPassword
    {
      get
      {
        pdApiEntry(1383);
        pdApiExit1(1383, 0, PD_TYPE_STRING, 0, "******");

        // Both accessors trace only the mask, and PerformAction also lists this keyword among
        // those it masks.
        return _SSLClientKeystoreDBPassword;
      }
      set
      {
        pdApiEntry1(1382, PD_TYPE_STRING, 0 , "******");

        SetValue("SSLClientKeystoreDBPassword", value);
        _SSLClientKeystoreDBPassword = value;

        pdApiExit(1382);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConcurrentAccessResolution")]
    public string ConcurrentAccessResolution
    {
      get
      {
        pdApiEntry(1385);
        pdApiExit1(1385, 0, PD_TYPE_STRING, 0, _ConcurrentAccessResolution);

        return _ConcurrentAccessResolution;
      }
      set
      {
        pdApiEntry1(1384, PD_TYPE_STRING, 0 , value);

        SetValue("ConcurrentAccessResolution", value);
        _ConcurrentAccessResolution = value;

        pdApiExit(1384);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("StatementConcentrator")]
    public string StatementConcentrator
    {
      get
      {
        pdApiEntry(1422);
        pdApiExit1(1422, 0, PD_TYPE_STRING, 0, _StatementConcentrator);

        return _StatementConcentrator;
      }
      set
      {
        pdApiEntry1(1423, PD_TYPE_STRING, 0 , value);

        // Accepted values are "", "off" and "literals", compared ignoring case under the current
        // culture. Null throws here, before SetValue, and "on" throws as well. An accepted value
        // is stored with the caller's casing, so "OFF" stays "OFF".
        if( (value == null) || ( !value.Equals("off", StringComparison.CurrentCultureIgnoreCase) && !value.Equals("literals", StringComparison.CurrentCultureIgnoreCase) && ( value.Length > 0) ) )
        {
          throw ADP.InvalidConnectionOption("StatementConcentrator");
        }
        SetValue("StatementConcentrator", value);
        _StatementConcentrator = value;

        pdApiExit(1423);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DisableCursorHold")]
    public bool DisableCursorHold
    {
      get
      {
        pdApiEntry(1424);
        pdApiExit1(1424, 0, PD_TYPE_BOOL, 0, _DisableCursorHold);

        return _DisableCursorHold;
      }
      set
      {
        pdApiEntry1(1425, PD_TYPE_BOOL, 0 , value);

        SetValue("DisableCursorHold", value);
        _DisableCursorHold = value;

        pdApiExit(1425);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("RetrieveXmlInBinaryFormat")]
    public bool RetrieveXmlInBinaryFormat
    {
      get
      {
        pdApiEntry(1432);
        pdApiExit1(1432, 0, PD_TYPE_BOOL, 0, _RetrieveXmlInBinaryFormat);

        return _RetrieveXmlInBinaryFormat;
      }
      set
      {
        pdApiEntry1(1433, PD_TYPE_BOOL, 0 , value);

        SetValue("RetrieveXmlInBinaryFormat", value);
        _RetrieveXmlInBinaryFormat = value;

        pdApiExit(1433);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SkipSynonymProcessing")]
    public bool SkipSynonymProcessing
    {
      get
      {
        pdApiEntry(1438);
        pdApiExit1(1438, 0, PD_TYPE_BOOL, 0, _SkipSynonymProcessing);

        return _SkipSynonymProcessing;
      }
      set
      {
        pdApiEntry1(1439, PD_TYPE_BOOL, 0 , value);

        SetValue("SkipSynonymProcessing", value);
        _SkipSynonymProcessing = value;

        pdApiExit(1439);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("DB2Explain")]
    public string DB2Explain
    {
      get
      {
        pdApiEntry(1449);
        pdApiExit1(1449, 0, PD_TYPE_STRING, 0, _DB2Explain);

        return _DB2Explain;
      }
      set
      {
        pdApiEntry1(1450, PD_TYPE_STRING, 0 , value);

        // Accepts "", "off", "snapshot", "table" and "snapshotandtable", ignoring case. Anything
        // else, for example "snap", throws, and null throws before any comparison.
        if( (value == null) || (!value.Equals("off", StringComparison.CurrentCultureIgnoreCase) && !value.Equals("snapshot", StringComparison.CurrentCultureIgnoreCase) && !value.Equals("table", StringComparison.CurrentCultureIgnoreCase) && !value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase)  && (value.Length > 0)) )
        {
          throw ADP.InvalidConnectionOption("DB2Explain");
        }
        SetValue("DB2Explain", value);
        _DB2Explain = value;

        pdApiExit(1450);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientAccountingString")]
    public string ClientAccountingString
    {
      get
      {
        pdApiEntry(1454);
        pdApiExit1(1454, 0, PD_TYPE_STRING, 0, _ClientAccountingString);

        return _ClientAccountingString;
      }
      set
      {
        pdApiEntry1(1455, PD_TYPE_STRING, 0 , value);

        SetValue("ClientAccountingString", value);
        _ClientAccountingString = value;

        pdApiExit(1455);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientApplicationName")]
    public string ClientApplicationName
    {
      get
      {
        pdApiEntry(1456);
        pdApiExit1(1456, 0, PD_TYPE_STRING, 0, _ClientApplicationName);

        return _ClientApplicationName;
      }
      set
      {
        pdApiEntry1(1457, PD_TYPE_STRING, 0 , value);

        SetValue("ClientApplicationName", value);
        _ClientApplicationName = value;

        pdApiExit(1457);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientUserID")]
    public string ClientUserID
    {
      get
      {
        pdApiEntry(1458);
        pdApiExit1(1458, 0, PD_TYPE_STRING, 0, _ClientUserID);

        return _ClientUserID;
      }
      set
      {
        pdApiEntry1(1459, PD_TYPE_STRING, 0 , value);

        // Free text with no length or format check; ClientAccountingString, ClientApplicationName
        // and ClientWorkstationName are handled the same way.
        SetValue("ClientUserID", value);
        _ClientUserID = value;

        pdApiExit(1459);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientWorkstationName")]
    public string ClientWorkstationName
    {
      get
      {
        pdApiEntry(1460);
        pdApiExit1(1460, 0, PD_TYPE_STRING, 0, _ClientWorkstationName);

        return _ClientWorkstationName;
      }
      set
      {
        pdApiEntry1(1461, PD_TYPE_STRING, 0 , value);

        SetValue("ClientWorkstationName", value);
        _ClientWorkstationName = value;

        pdApiExit(1461);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ProgramId")]
    public string ProgramId
    {
      get
      {
        pdApiEntry(1462);
        pdApiExit1(1462, 0, PD_TYPE_STRING, 0, _ProgramId);

        return _ProgramId;
      }
      set
      {
        pdApiEntry1(1463, PD_TYPE_STRING, 0 , value);

        SetValue("ProgramId", value);
        _ProgramId = value;

        pdApiExit(1463);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ProgramName")]
    public string ProgramName
    {
      get
      {
        pdApiEntry(1464);
        pdApiExit1(1464, 0, PD_TYPE_STRING, 0, _ProgramName);

        return _ProgramName;
      }
      set
      {
        pdApiEntry1(1465, PD_TYPE_STRING, 0 , value);

        SetValue("ProgramName", value);
        _ProgramName = value;

        pdApiExit(1465);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SessionTimeZone")]
    public string SessionTimeZone
    {
      // Write-only: there is no getter, so the value can be read only through the indexer,
      // TryGetValue or Values, which return _SessionTimeZone directly.
      set
      {
        pdApiEntry1(1467, PD_TYPE_STRING, 0 , value);

        // Null throws, as does any string that DB2TimeStampOffset.IsValidOffset rejects. In both
        // cases the base entry and field keep their earlier values.
        if(value == null || !IBM.Data.DB2Types.DB2TimeStampOffset.IsValidOffset(value))
        {
          throw ADP.InvalidConnectionOption("SessionTimeZone");
        }

        SetValue("SessionTimeZone", value);
        _SessionTimeZone = value;

        pdApiExit(1467);
      }
    }

    /// <summary>
    /// Hidden from grids and from designer serialization, and neither accessor is traced. It still
    /// appears in ConnectionString once set, because its setter writes the base entry through
    /// SetValue.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string InternalProperty9
    {
      get
      {
        return _InternalProperty9;
      }
      set
      {
        SetValue("InternalProperty9", value);
        _InternalProperty9 = value;
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentSQLID")]
    public string CurrentSQLID
    {
      get
      {
        pdApiEntry(1451);
        pdApiExit1(1451, 0, PD_TYPE_STRING, 0, _CurrentSQLID);

        return _CurrentSQLID;
      }
      set
      {
        pdApiEntry1(1452, PD_TYPE_STRING, 0 , value);

        SetValue("CurrentSQLID", value);
        _CurrentSQLID = value;

        pdApiExit(1452);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("FitHighPrecisionType")]
    public string FitHighPrecisionType
    {
      get
      {
        pdApiEntry(1480);
        // The text is produced by nmpUtils from the enum field, not read from the base entry,
        // which holds the string exactly as assigned.
        string resultStr = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
        pdApiExit1(1480, 0, PD_TYPE_STRING, 0, resultStr);
        return resultStr;
      }
      set
      {
        pdApiEntry1(1479, PD_TYPE_STRING, 0 , value);

        // SetValue stores the text before nmpUtils converts it. If that conversion throws, the
        // base entry already holds the new text while the field keeps its earlier enum value.
        SetValue("FitHighPrecisionType", value);
        _FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);

        pdApiExit(1479);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("TargetPrincipal")]
    public string TargetPrincipal
    {
      get
      {
        pdApiEntry(1486);
        pdApiExit1(1486, 0, PD_TYPE_STRING, 0, _TargetPrincipal);

        return _TargetPrincipal;
      }
      set
      {
        pdApiEntry1(1487, PD_TYPE_STRING, 0 , value);

        SetValue("TargetPrincipal", value);
        _TargetPrincipal = value;

        pdApiExit(1487);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("RetryParameterBindingOnError")]
    public bool RetryParameterBindingOnError
    {
      get
      {
        pdApiEntry(1512);
        pdApiExit1(1512, 0, PD_TYPE_BOOL, 0, _RetryParameterBindingOnError);

        return _RetryParameterBindingOnError;
      }
      set
      {
        pdApiEntry1(1513, PD_TYPE_BOOL, 0 , value);

        SetValue("RetryParameterBindingOnError", value);
        // Defaults to true, and Reset restores true.
        _RetryParameterBindingOnError = value;

        pdApiExit(1513);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ConnectNodeNumber")]
    public int ConnectNodeNumber
    {
      get
      {
        pdApiEntry(1508);
        pdApiExit1(1508, 0, PD_TYPE_SINT, 0, _ConnectNodeNumber);

        return _ConnectNodeNumber;
      }
      set
      {
        pdApiEntry1(1509, PD_TYPE_SINT, 0, value);

        SetValue("ConnectNodeNumber", value);
        _ConnectNodeNumber = value;

        pdApiExit(1509);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentPackageSet")]
    public string CurrentPackageSet
    {
      get
      {
        pdApiEntry(1510);
        pdApiExit1(1510, 0, PD_TYPE_STRING, 0, _CurrentPackageSet);

        return _CurrentPackageSet;
      }
      set
      {
        pdApiEntry1(1511, PD_TYPE_STRING, 0 , value);

        SetValue("CurrentPackageSet", value);
        _CurrentPackageSet = value;

        pdApiExit(1511);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("NewPWD")]
    [PasswordPropertyText(true)]
    public string NewPWD
    {
      get
      {
        pdApiEntry(1763);
       // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE
        pdApiExit1(1763, 0, PD_TYPE_STRING, 0, "******");

        return _NewPWD;
      }
      set
      {
        pdApiEntry1(1764, PD_TYPE_STRING, 0, "******");  // Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

        // Only the mask reaches either trace; the field starts as "", and PerformAction masks this
        // keyword too.
        SetValue("NewPWD", value);
        _NewPWD = value;

        pdApiExit(1764);
      }
    }
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("EnableEFCaseSensitivity")]
    public bool EnableEFCaseSensitivity
    {
      get
      {
        pdApiEntry(1823);
        pdApiExit1(1823, 0, PD_TYPE_BOOL, 0, _EnableEFCaseSensitivity);

        return _EnableEFCaseSensitivity;
      }
      set
      {
        pdApiEntry1(1824, PD_TYPE_BOOL, 0, value);

        SetValue("EnableEFCaseSensitivity", value);
        // Stored as "True" or "False"; the default and reset value is false.
        _EnableEFCaseSensitivity = value;
        pdApiExit(1824);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("ClientCorrelationToken")]
    public string ClientCorrelationToken
    {
      get
      {
        pdApiEntry(1820);
        pdApiExit1(1820, 0, PD_TYPE_STRING, 0, _ClientCorrelationToken);

        return _ClientCorrelationToken;
      }
      set
      {
        pdApiEntry1(1819, PD_TYPE_STRING, 0 , value);

        // Free text; the field starts as "" and Reset restores "", like CurrentFunctionPath,
        // SSLServerCertificate and the two dump keywords below.
        SetValue("ClientCorrelationToken", value);
        _ClientCorrelationToken = value;

        pdApiExit(1819);
      }
    }
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("CurrentFunctionPath")]
    public string CurrentFunctionPath
    {
      get
      {
        pdApiEntry(1825);
        pdApiExit1(1825, 0, PD_TYPE_STRING, 0, _CurrentFunctionPath);

        return _CurrentFunctionPath;
      }
      set
      {
        pdApiEntry1(1826, PD_TYPE_STRING, 0, value);

        SetValue("CurrentFunctionPath", value);
        _CurrentFunctionPath = value;
        pdApiExit(1826);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("SSLServerCertificate")]
    public string SSLServerCertificate
    {
      get
      {
        pdApiEntry(1833);
        pdApiExit1(1833, 0, PD_TYPE_STRING, 0, _SSLServerCertificate);

        return _SSLServerCertificate;
      }
      set
      {
        pdApiEntry1(1834, PD_TYPE_STRING, 0, value);

        SetValue("SSLServerCertificate", value);
        _SSLServerCertificate = value;
        pdApiExit(1834);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Db2dumpSQLCodes")]
    public string Db2dumpSQLCodes
    {
      get
      {
        pdApiEntry(1837);
        pdApiExit1(1837, 0, PD_TYPE_STRING, 0, _Db2dumpSQLCodes);

        return _Db2dumpSQLCodes;
      }
      set
      {
        pdApiEntry1(1838, PD_TYPE_STRING, 0, value);

        SetValue("Db2dumpSQLCodes", value);
        _Db2dumpSQLCodes = value;
        pdApiExit(1838);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Db2DumpSQLCodesInterval")]
    public string Db2DumpSQLCodesInterval
    {
      get
      {
        pdApiEntry(1845);
        pdApiExit1(1845, 0, PD_TYPE_STRING, 0, _Db2DumpSQLCodesInterval);

        return _Db2DumpSQLCodesInterval;
      }
      set
      {
        pdApiEntry1(1846, PD_TYPE_STRING, 0, value);

        SetValue("Db2DumpSQLCodesInterval", value);
        _Db2DumpSQLCodesInterval = value;
        pdApiExit(1846);
      }
    }

    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("FetchBufferSize")]
    public string FetchBufferSize
    {
      get
      {
        pdApiEntry(1848);
        // Only entry and exit are traced here, not the returned value. The default and reset value
        // is "128K", and the setter does not check the text.
        pdApiExit(1848);

        return _FetchBufferSize;
      }
      set
      {
        pdApiEntry1(1849, PD_TYPE_STRING, 0, value);

        SetValue("FetchBufferSize", value);
        _FetchBufferSize = value;
        pdApiExit(1849);
      }
    }

    /// <summary>
    /// Removes one keyword, resets its field, and then keeps ClientEncAlg and Authentication
    /// consistent. Unknown keywords return false, and null throws through ADP.CheckArgumentNull.
    /// The checks below compare the caller's text, lower-cased, with the names in
    /// DB2ConnectionString.LowerCaseKEYWORDS rather than with the resolved index, so the cascade
    /// depends on the spelling passed in.
    /// </summary>
    public override bool Remove(string keyword)
    {
      pdApiEntry1(1145, PD_TYPE_STRING, 0 , keyword);

      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      bool removed = false;
      if (_keywords.TryGetValue(keyword, out index))
      {
        //
        // If manually Remove Authentication keyword then we should 
        // not remove the ClientEncAlg keyword
        //
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
          bManSet_Authentication = false;

        // The base entry is removed under the canonical name, so Remove("uid") drops the "User ID"
        // entry. Whether base.Remove found an entry is ignored, and the field is reset anyway, so
        // the result is true for any recognised keyword.
        base.Remove(_validKeywords[(int)index]);
        Reset(index);

        //
        // If remove ClientEncAlg keyword and Authentication keyword was set by
        // the ClientEncAlg keyword, we should remove the Authentication keyword
        //
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg))
        {
          // Example: ClientEncAlg set through its property, with Authentication never set
          // explicitly, leaves bManSet_Authentication false and _Authentication at
          // "SERVER_ENCRYPT". Removing ClientEncAlg then recurses to remove Authentication. That
          // inner call finds _ClientEncAlg already null after Reset, so the recursion stops after
          // one level.
          if (!bManSet_Authentication && (_Authentication != null) )
            Remove("Authentication");
        }

        //
        // If Authentication keyword is changed and later gets set to a non-SERVER_ENCRYPT
        // client is unable to set ClientEncAlg keyword (an exception will be thrown). 
        // In this case Remove ClientEncAlg
        //
        if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
        {
          // Removing Authentication also removes any ClientEncAlg. In that inner call
          // _Authentication is already null from Reset and bManSet_Authentication is false, so it
          // does not recurse back into Authentication.
          if ( _ClientEncAlg != null )
            Remove("ClientEncAlg");
        }

        removed = true;
        
      }

      pdApiExit1(1145, 0, PD_TYPE_BOOL, 0, removed);

      return removed;
    }

    /// <summary>
    /// True only for a recognised keyword whose canonical entry is in the base dictionary. Aliases
    /// resolve first, so ShouldSerialize("pwd") reports on the Password entry.
    /// </summary>
    public override bool ShouldSerialize(string keyword)
    {
      pdApiEntry1(1575, PD_TYPE_STRING, 0 , keyword);

      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      bool serialized = false;
      if (_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index]))
      {
        serialized = true;
      }

      pdApiExit1(1575, 0, PD_TYPE_BOOL, 0, serialized);

      return serialized;
    }

    /// <summary>
    /// Succeeds for every recognised keyword, whether it was set or not, and returns the typed
    /// field; for example, "Pooling" on a new builder gives true. An unknown name gives false with
    /// value null instead of throwing.
    /// </summary>
    public override bool TryGetValue(string keyword, out object value)
    {
      pdApiEntry2(1576, PD_TYPE_STRING, 0 , keyword, PD_TYPE_STRING, 0 , null);

      bool result = false;
      value = null;

      if ((keyword != null) && (keyword.Trim() != null))
      {
        // Leading and trailing spaces are removed before the lookup, so " Database " matches. The
        // indexer, Remove and ContainsKey do not trim.
        keyword = keyword.Trim();
      }

      Keywords index;
      if (_keywords.TryGetValue(keyword, out index))
      {
        value = GetKeywordValue(index);
        result = true;
      }

      pdApiExit1(1576, 0, PD_TYPE_BOOL, 0, result);

      return result;
    }

    /// <summary>
    /// Reported as fixed because only keywords listed in _keywords can be stored; the set of keys
    /// never grows beyond _validKeywords.
    /// </summary>
    public override bool IsFixedSize
    {
      get
      {
        pdApiEntry(467);
        pdApiExit1(467, 0, PD_TYPE_BOOL, 0, true);

        return true;
      }
    }

    /// <summary>
    /// Returns one shared collection of the canonical names in Keywords order, created once with
    /// double-checked locking. The read outside the lock skips locking after the first build, and
    /// the second null test inside the lock stops two threads from both building it. Every instance
    /// returns the same object, so a change by one caller is seen through all builders.
    /// </summary>
    public override ICollection Keys
    {
      get
      {
        pdApiEntry(584);

        StringCollection result = _keysCollection;

        if (null == result)
        {
          lock (_keysCollnLockObj)
          {
            if (null == _keysCollection)
            {
              StringCollection keys = new StringCollection();
              keys.AddRange(_validKeywords);

              _keysCollection = keys;
            }
          }

          result = _keysCollection;
        }

        pdApiExit1(584, 0, PD_TYPE_STRING, 0, result);
        return result;
      }
    }

    /// <summary>
    /// Builds a new list on each call, with one typed value per keyword, defaults included, in the
    /// same order as Keys. Keys and Values therefore pair up by position.
    /// </summary>
    public override ICollection Values
    {
      get
      {
        pdApiEntry(583);

        ArrayList values = new ArrayList();
        for (int i = 0; i < _validKeywords.Length; i++)
        {
          values.Add(GetKeywordValue((Keywords)i));
        }

        pdApiExit(583);
        return values;
      }
    }

    /// <summary>
    /// Answers whether the name is a recognised keyword or alias, not whether a value was set.
    /// ContainsKey("uid") is true even on an empty builder.
    /// </summary>
    public override bool ContainsKey(string keyword)
    {
      pdApiEntry1(1117, PD_TYPE_STRING, 0 , keyword);

      ADP.CheckArgumentNull(keyword, "keyword");

      bool result = _keywords.ContainsKey(keyword);

      pdApiExit1(1117, 0, PD_TYPE_BOOL, 0, result);

      return result;
    }

    /// <summary>
    /// Empties the base dictionary and then, once construction is complete, resets every field. The
    /// loop walks the Keywords values from 0 up to the array length, which depends on the enum and
    /// _validKeywords staying aligned.
    /// </summary>
    public override void Clear()
    {
      pdApiEntry(1577);

      base.Clear();

      if (_bDoneConstructor)
      {
        for (int i = 0; i < _validKeywords.Length; ++i)
        {
          Reset((Keywords)i);
        }
      }

      pdApiExit(1577);
    }

    /// <summary>
    /// Restores one field to its default without touching the base dictionary; Remove and Clear
    /// delete the base entries themselves.
    /// </summary>
    private void Reset(Keywords index)
    {
      pdFncEntry1(1578, PD_TYPE_STRING, 0 , index);

      PerformAction(index, null, ActionType.Reset);

      pdFncExit(1578);
    }

    /// <summary>
    /// Returns the field value boxed, with most null strings mapped to ""; used by the indexer,
    /// TryGetValue and Values.
    /// </summary>
    private object GetKeywordValue(Keywords index)
    {
      return PerformAction(index, null, ActionType.GetKeywordValue);
    }

    /// <summary>
    /// Central dispatcher with one case per keyword and one inner switch per action. SetKeyword
    /// converts the value with ConvertToString, ConvertToInt32 or ConvertToBoolean and assigns the
    /// property, so the setter's checks and SetValue run. GetKeywordValue returns the field, and
    /// Reset writes the default straight into the field. Set and Reset fall through to return null.
    /// A new keyword needs an enum member, entries in both name tables, a field, a property and a
    /// case here; otherwise the default case throws.
    /// </summary>
    private object PerformAction(Keywords index, object value, ActionType action)
    {
      object valueToTrace = value;
      // The five password-like keywords have their value replaced by the mask before tracing. Any
      // other keyword that carries a secret has to be added to this test to keep it out of the
      // trace.
      if (index == Keywords.Password || index == Keywords.TrustedContextSystemPassword||
                                        index == Keywords.NewPWD || index == Keywords.WalletPwd ||
                                        index == Keywords.SSLClientKeystoreDBPassword)
        valueToTrace = "******";  //Hardcoded value for security purposes, DO NOT CHANGE THE FOLLOWING LINE

      pdFncEntry3(1118, PD_TYPE_STRING, 0 , index.ToString(), PD_TYPE_STRING, 0 , valueToTrace, PD_TYPE_STRING, 0 , action.ToString());

      // The try/finally makes the trace exit run on every path, including the early returns of
      // GetKeywordValue and exceptions thrown by conversions or setters.
      try {

      switch (index)
      {
        case Keywords.Database:
          switch (action)
          {
            case ActionType.SetKeyword:
              // ConvertToString throws for null, but the indexer never passes null here because it
              // calls Remove instead.
              Database = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _Database) ? _Database : "");
            default:
              _Database = null;
              break;
          }
          break;
        case Keywords.User_ID:
          switch (action)
          {
            case ActionType.SetKeyword:
              UserID = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _UserID) ? _UserID : "");
            default:
              _UserID = null;
              break;
          }
          break;
        case Keywords.Password:
          switch (action)
          {
            case ActionType.SetKeyword:
              Password = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _Password) ? _Password : "");
            default:
              _Password = null;
              break;
          }
          break;
        case Keywords.Server:
          switch (action)
          {
            case ActionType.SetKeyword:
              Server = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _Server) ? _Server : "");
            default:
              _Server = null;
              break;
          }
          break;
        case Keywords.Pooling:
          switch (action)
          {
            case ActionType.SetKeyword:
              Pooling = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _Pooling;
            default:
              // The Reset values mirror the field initializers: Pooling true, both pool sizes 0,
              // Connection Lifetime 60.
              _Pooling = true;
              break;
          }
          break;
        case Keywords.MinPoolSize:
          switch (action)
          {
            case ActionType.SetKeyword:
              MinPoolSize = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _MinPoolSize;
            default:
              _MinPoolSize = 0;
              break;
          }
          break;
        case Keywords.MaxPoolSize:
          switch (action)
          {
            case ActionType.SetKeyword:
              MaxPoolSize = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _MaxPoolSize;
            default:
              _MaxPoolSize = 0;
              break;
          }
          break;
        case Keywords.ConnectionReset:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConnectionReset = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConnectionReset;
            default:
              _ConnectionReset = false;
              break;
          }
          break;
        case Keywords.ConnectionLifetime:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConnectionLifeTime = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConnectionLifetime;
            default:
              _ConnectionLifetime = 60;
              break;
          }
          break;
        case Keywords.Enlist:
          switch (action)
          {
            case ActionType.SetKeyword:
              Enlist = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _Enlist;
            default:
              _Enlist = true;
              break;
          }
          break;
        case Keywords.StaticLatch:
          switch (action)
          {
            case ActionType.SetKeyword:
              StaticLatch = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _StaticLatch;
            default:
              _StaticLatch = 0;
              break;
          }
          break;
        case Keywords.Graphic:
          switch (action)
          {
            case ActionType.SetKeyword:
              Graphic = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _Graphic;
            default:
              _Graphic = 0;
              break;
          }
          break;
        case Keywords.ConvertToLong:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConvertToLong = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConvertToLong;
            default:
              _ConvertToLong = 0;
              break;
          }
          break;
        case Keywords.PersistSecurityInfo:
          switch (action)
          {
            case ActionType.SetKeyword:
              PersistSecurityInfo = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _PersistSecurityInfo;
            default:
              _PersistSecurityInfo = false;
              break;
          }
          break;
      case Keywords.ConnStrPwdEncrypt:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConnStrPwdEncrypt = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConnStrPwdEncrypt;
            default:
              _ConnStrPwdEncrypt = true;
              break;
          }
          break;
      case Keywords.EnsureDefaultDFRM:
          switch (action)
          {
            case ActionType.SetKeyword:
              EnsureDefaultDFRM = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _EnsureDefaultDFRM;
            default:
              _EnsureDefaultDFRM = false;
              break;
          }
          break;
        case Keywords.Connect_Timeout:
          switch (action)
          {
            case ActionType.SetKeyword:
              // DEVNOTE: Workaround for NaN of Double type cast: ( (Double)9.95).ToString()="9.95",
              //          then ( (Int32)(Convert.ToDouble( (Double)9.95,CultureInfo.InvariantCulture) ) )
              //          =0; The .ToString() should also be used instead of the casting for Double.
              try
              {
                // Whole numbers and numeric strings such as "30" succeed here. A boxed double 9.95
                // also succeeds, because Convert.ToInt32 rounds it to 10.
                Connect_Timeout = ConvertToInt32(value);
                break;
              }
              catch
              {
                // Reached after any exception above. Under a culture that uses '.' as the decimal
                // separator, the string "9.95" fails the Int32 conversion, becomes 9.95 here, and
                // the cast truncates it to 9. A value the setter rejects, such as 40000, throws
                // again from this call and leaves the catch.
                Connect_Timeout =  (int) ConvertToDouble(value);
                break;
              }
            case ActionType.GetKeywordValue:
              return _ConnectTimeout;
            default:
              _ConnectTimeout = 0;
              break;
          }
          break;

        case Keywords.QueryTimeout:
          switch (action)
          {
            case ActionType.SetKeyword:
              QueryTimeout = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _QueryTimeout;
            default:
              _QueryTimeout = -1;
              break;
          }
          break;

        case Keywords.IsolationLevel:
          switch (action)
          {
            case ActionType.SetKeyword:
              IsolationLevel = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _IsolationLevel) ? _IsolationLevel : "");
            default:
              _IsolationLevel = null;
              break;
          }
          break;

        case Keywords.CurrentSchema:
          switch (action)
          {
            case ActionType.SetKeyword:
              CurrentSchema = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _CurrentSchema) ? _CurrentSchema : "");
            default:
              _CurrentSchema = null;
              break;
          }
          break;
        case Keywords.CLISchema:
          switch (action)
          {
            case ActionType.SetKeyword:
              CLISchema = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _CLISchema) ? _CLISchema : "");
            default:
              _CLISchema = null;
              break;
          }
          break;
        case Keywords.SysSchema:
          switch (action)
          {
            case ActionType.SetKeyword:
              SysSchema = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _SysSchema) ? _SysSchema : "");
            default:
              _SysSchema = null;
              break;
          }
          break;
        case Keywords.DBName:
          switch (action)
          {
            case ActionType.SetKeyword:
              DBName          = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _DBName) ? _DBName : "");
            default:
              _DBName = null;
              break;
          }
          break;
        case Keywords.TableType:
          switch (action)
          {
            case ActionType.SetKeyword:
              TableType = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _TableType) ? _TableType : "");
            default:
              _TableType = null;
              break;
          }
          break;
        case Keywords.SchemaList:
          switch (action)
          {
            case ActionType.SetKeyword:
              SchemaList = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _SchemaList) ? _SchemaList : "");
            default:
              _SchemaList = null;
              break;
          }
          break;
        case Keywords.MapDate:
          switch (action)
          {
            case ActionType.SetKeyword:
              MapDate         = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _MapDate;
            default:
              _MapDate        = 0;
              break;
          }
           break;
        case Keywords.MapTime:
          switch (action)
          {
            case ActionType.SetKeyword:
              MapTime = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _MapTime;
            default:
              _MapTime        = 0;
              break;
          }
          break;
        case Keywords.MapTimestamp:
          switch (action)
          {
            case ActionType.SetKeyword:
              MapTimestamp    = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _MapTimestamp;
            default:
              _MapTimestamp   = 0;
              break;
          }
          break;
        case Keywords.Authentication:
          switch (action)
          {
            case ActionType.SetKeyword:
              String strAuth = ConvertToString(value);
              // Reads the ClientEncAlg getter, which maps null to "", so only a non-empty
              // ClientEncAlg forces SERVER_ENCRYPT. After this check the property setter repeats
              // its own test against the field and sets bManSet_Authentication.
              if ( (ClientEncAlg.Length > 0) && (!strAuth.ToUpperInvariant().Equals("SERVER_ENCRYPT")))
              {
                throw ADP.InvalidConnectionOption("Authentication");
              }
              Authentication  = strAuth;
              break;
            case ActionType.GetKeywordValue:
              return ((null != _Authentication) ? _Authentication : "");
            default:
              _Authentication = null;
              break;
          }
          break;
        case Keywords.Instance:
          switch (action)
          {
            case ActionType.SetKeyword:
              Instance = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return ((null != _Instance) ? _Instance : "");
            default:
              _Instance = null;
              break;
          }
          break;
        case Keywords.Interrupt:
          switch (action)
          {
            case ActionType.SetKeyword:
              Interrupt = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _Interrupt;
            default:
              _Interrupt =  0;
              break;
          }
          break;
        case Keywords.ServerType:
          switch (action)
          {
            case ActionType.SetKeyword:
              ServerType = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ServerType;
            default:
              _ServerType = "";
              break;
          }
          break;
      case Keywords.HostVarParameters:
          switch (action)
          {
            case ActionType.SetKeyword:
              HostVarParameters = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _HostVarParameters;
            default:
              _HostVarParameters = false;
              break;
          }
          break;
        case Keywords.ClientEncAlg:
          switch (action)
          {
            case ActionType.SetKeyword:
              String strCAlg = ConvertToString(value);
              // Reads the Authentication getter, which maps null to "", so an empty Authentication
              // passes here. Assigning the Authentication property first sets
              // bManSet_Authentication. As a result, after ClientEncAlg arrives through the
              // indexer or a connection string, removing ClientEncAlg keeps Authentication;
              // assigning the ClientEncAlg property directly does not.
              if ( (Authentication.Length > 0) && (!Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")))
              {
                throw ADP.InvalidConnectionOption("ClientEncAlg");
              }
              Authentication  = "SERVER_ENCRYPT";
              ClientEncAlg    = strCAlg;
              break;
            case ActionType.GetKeywordValue:
              return ((null != _ClientEncAlg) ? _ClientEncAlg : "");
            default:
              _ClientEncAlg = null;
              break;
          }
          break;
        case Keywords.DelimIdent:
          switch (action)
          {
            case ActionType.SetKeyword:
              DelimIdent          = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _DelimIdent;
            default:
              _DelimIdent       =  true;
              break;
          }
          break;
        case Keywords.TrustedContextSystemUserID:
          switch (action)
          {
            case ActionType.SetKeyword:
              TrustedContextSystemUserID = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _TrustedContextSystemUserID;
            default:
              _TrustedContextSystemUserID =  "";
              break;
          }
          break;
        case Keywords.TrustedContextSystemPassword:
          switch (action)
          {
            case ActionType.SetKeyword:
              TrustedContextSystemPassword = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _TrustedContextSystemPassword;
            default:
              _TrustedContextSystemPassword =  "";
              break;
          }
          break;
        case Keywords.TrustedContextUserRegistryName:
          switch (action)
          {
            case ActionType.SetKeyword:
              TrustedContextUserRegistryName = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _TrustedContextUserRegistryName;
            default:
              _TrustedContextUserRegistryName =  "";
              break;
          }
          break;
        case Keywords.Security:
          switch (action)
          {
            case ActionType.SetKeyword:
              Security = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _Security;
            default:
              _Security =  "";
              break;
          }
          break;
        case Keywords.SSLClientKeystoredb:
          switch (action)
          {
            case ActionType.SetKeyword:
              SSLClientKeystoredb = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SSLClientKeystoredb;
            default:
              _SSLClientKeystoredb =  "";
              break;
          }
          break;
        case Keywords.SSLClientKeystash:
          switch (action)
          {
            case ActionType.SetKeyword:
              SSLClientKeystash= ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SSLClientKeystash;
            default:
              _SSLClientKeystash =  "";
              break;
          }
          break;
        case Keywords.SSLClientLabel:
          switch (action)
          {
            case ActionType.SetKeyword:
              SSLClientLabel = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SSLClientLabel;
            default:
              _SSLClientLabel =  "";
              break;
          }
          break;
        case Keywords.SSLClientKeystoreDBPassword:
          switch (action)
          {
            case ActionType.SetKeyword:
              SSLClientKeystoreDBPassword = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SSLClientKeystoreDBPassword;
            default:
              _SSLClientKeystoreDBPassword =  "";
              break;
          }
          break;
        case Keywords.ConcurrentAccessResolution:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConcurrentAccessResolution = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConcurrentAccessResolution;
            default:
              _ConcurrentAccessResolution =  "";
              break;
          }
          break;
        case Keywords.executionMode:
          switch (action)
          {
            case ActionType.SetKeyword:
              executionMode = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _executionMode;
            default:
              _executionMode =  "DYNAMIC";
              break;
          }
          break;
        case Keywords.captureMode:
          switch (action)
          {
            case ActionType.SetKeyword:
              captureMode = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _captureMode;
            default:
              _captureMode =  "OFF";
              break;
          }
          break;
        case Keywords.pureQueryXML:
          switch (action)
          {
            case ActionType.SetKeyword:
              pureQueryXML = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _pureQueryXML;
            default:
              _pureQueryXML =  "";
              break;
          }
          break;
        case Keywords.traceFile:
          switch (action)
          {
            case ActionType.SetKeyword:
              traceFile = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _traceFile;
            default:
              _traceFile =  "";
              break;
          }
          break;
        case Keywords.allowDynamicSQL:
          switch (action)
          {
            case ActionType.SetKeyword:
              allowDynamicSQL   = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _allowDynamicSQL;
            default:
              _allowDynamicSQL  = false;
              break;
          }
          break;
        case Keywords.capturedOnly:
          switch (action)
          {
            case ActionType.SetKeyword:
              capturedOnly = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _capturedOnly;
            default:
              _capturedOnly = false;
              break;
          }
          break;
        case Keywords.enableDynamicSQLReplacement:
          switch (action)
          {
            case ActionType.SetKeyword:
              enableDynamicSQLReplacement = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _enableDynamicSQLReplacement;
            default:
              _enableDynamicSQLReplacement = false;
              break;
          }
          break;
        case Keywords.maxNonParmSQL:
          switch (action)
          {
            case ActionType.SetKeyword:
              maxNonParmSQL   = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _maxNonParmSQL;
            default:
              _maxNonParmSQL  = -1;
              break;
          }
          break;
        case Keywords.sqlLiteralSubstitution:
          switch (action)
          {
            case ActionType.SetKeyword:
              // Upper-cased only on this path; the property itself stores the text unchanged.
              sqlLiteralSubstitution = ConvertToString(value).ToUpperInvariant();
              break;
            case ActionType.GetKeywordValue:
              return _sqlLiteralSubstitution;
            default:
              _sqlLiteralSubstitution = "NOT_SET";
              break;
          }
          break;
        case Keywords.traceLevel:
          switch (action)
          {
            case ActionType.SetKeyword:
              traceLevel = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _traceLevel;
            default:
              _traceLevel =  "OFF";
              break;
          }
          break;
        case Keywords.propertiesGroupId:
          switch (action)
          {
            case ActionType.SetKeyword:
              propertiesGroupId = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _propertiesGroupId;
            default:
              _propertiesGroupId =  "";
              break;
          }
          break;
        case Keywords.pureQueryXmlRepository:
          switch (action)
          {
            case ActionType.SetKeyword:
              pureQueryXmlRepository = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _pureQueryXmlRepository;
            default:
              _pureQueryXmlRepository =  "";
              break;
          }
          break;
        case Keywords.repositoryRequired:
          switch (action)
          {
            case ActionType.SetKeyword:
              repositoryRequired = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _repositoryRequired;
            default:
              _repositoryRequired =  "";
              break;
          }
          break;
        case Keywords.CodePage:
          switch (action)
          {
            case ActionType.SetKeyword:
              CodePage = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _CodePage;
            default:
              _CodePage = 0;
              break;
          }
          break;
        case Keywords.WalletID:
          switch (action)
          {
            case ActionType.SetKeyword:
              WalletID = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _WalletID;
            default:
              _WalletID =  "";
              break;
          }
          break;
        case Keywords.WalletPwd:
          switch (action)
          {
            case ActionType.SetKeyword:
              WalletPwd = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _WalletPwd;
            default:
              _WalletPwd =  "";
              break;
          }
          break;
        case Keywords.StatementConcentrator:
          switch (action)
          {
            case ActionType.SetKeyword:
              StatementConcentrator = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _StatementConcentrator;
            default:
              _StatementConcentrator =  "";
              break;
          }
          break;
        case Keywords.DisableCursorHold:
          switch (action)
          {
            case ActionType.SetKeyword:
              DisableCursorHold = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _DisableCursorHold;
            default:
              _DisableCursorHold = false;
              break;
          }
          break;
        case Keywords.RetrieveXmlInBinaryFormat:
          switch (action)
          {
            case ActionType.SetKeyword:
              RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _RetrieveXmlInBinaryFormat;
            default:
              _RetrieveXmlInBinaryFormat = false;
              break;
          }
          break;
        case Keywords.SkipSynonymProcessing:
          switch (action)
          {
            case ActionType.SetKeyword:
              SkipSynonymProcessing = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _SkipSynonymProcessing;
            default:
              _SkipSynonymProcessing =  true;
              break;
          }
          break;
        case Keywords.DB2Explain:
          switch (action)
          {
            case ActionType.SetKeyword:
              DB2Explain = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _DB2Explain;
            default:
              _DB2Explain =  "";
              break;
          }
          break;
        case Keywords.ClientAccountingString:
          switch (action)
          {
            case ActionType.SetKeyword:
              ClientAccountingString = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ClientAccountingString;
            default:
              _ClientAccountingString =  "";
              break;
          }
          break;
        case Keywords.ClientApplicationName:
          switch (action)
          {
            case ActionType.SetKeyword:
              ClientApplicationName = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ClientApplicationName;
            default:
              _ClientApplicationName =  "";
              break;
          }
          break;
        case Keywords.ClientUserID:
          switch (action)
          {
            case ActionType.SetKeyword:
              ClientUserID = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ClientUserID;
            default:
              _ClientUserID =  "";
              break;
          }
          break;
        case Keywords.ClientWorkstationName:
          switch (action)
          {
            case ActionType.SetKeyword:
              ClientWorkstationName = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ClientWorkstationName;
            default:
              _ClientWorkstationName =  "";
              break;
          }
          break;
        case Keywords.ProgramId:
          switch (action)
          {
            case ActionType.SetKeyword:
              ProgramId = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ProgramId;
            default:
              _ProgramId =  "";
              break;
          }
          break;
        case Keywords.ProgramName:
          switch (action)
          {
            case ActionType.SetKeyword:
              ProgramName = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ProgramName;
            default:
              _ProgramName =  "";
              break;
          }
          break;
        case Keywords.SessionTimeZone:
          switch (action)
          {
            case ActionType.SetKeyword:
              // Validated by the write-only property. GetKeywordValue reads the field because
              // there is no getter to call.
              SessionTimeZone = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SessionTimeZone;
            default:
              _SessionTimeZone =  "";
              break;
          }
          break;
        case Keywords.InternalProperty9:
          switch (action)
          {
            case ActionType.SetKeyword:
              InternalProperty9 = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _InternalProperty9;
            default:
              _InternalProperty9 =  "";
              break;
          }
          break;
        case Keywords.CurrentSQLID:
          switch (action)
          {
            case ActionType.SetKeyword:
              CurrentSQLID = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _CurrentSQLID;
            default:
              _CurrentSQLID =  "";
              break;
          }
          break;
        case Keywords.FitHighPrecisionType:
          switch (action)
          {
            case ActionType.SetKeyword:
              FitHighPrecisionType = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              // Converts the enum back to text through nmpUtils, the same way the property getter
              // does.
              string resultStr = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
              return resultStr;
            default:
              // Reset stores the UnInitialized member rather than a string; the getter renders
              // whatever text nmpUtils gives for it.
              _FitHighPrecisionType =  CS_FitHighPrecisionType.UnInitialized;
              break;
          }
          break;
        case Keywords.TargetPrincipal:
          switch (action)
          {
            case ActionType.SetKeyword:
              TargetPrincipal = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              // Returns "" for a null field; the field starts as "" and Reset stores "".
              return _TargetPrincipal == null ? "" : _TargetPrincipal;
            default:
              _TargetPrincipal = "";
              break;
          }
          break;
        case Keywords.RetryParameterBindingOnError:
          switch (action)
          {
            case ActionType.SetKeyword:
              RetryParameterBindingOnError = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _RetryParameterBindingOnError;
            default:
              _RetryParameterBindingOnError = true;
              break;
          }
          break;
        case Keywords.ConnectNodeNumber:
          switch (action)
          {
            case ActionType.SetKeyword:
              ConnectNodeNumber = ConvertToInt32(value);
              break;
            case ActionType.GetKeywordValue:
              return _ConnectNodeNumber;
            default:
              _ConnectNodeNumber = 0;
              break;
          }
          break;
        case Keywords.CurrentPackageSet:
          switch (action)
          {
            case ActionType.SetKeyword:
              CurrentPackageSet = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _CurrentPackageSet == null ? "" : _CurrentPackageSet;
            default:
              _CurrentPackageSet = "";
              break;
          }
          break;
        case Keywords.NewPWD:
          switch (action)
          {
            case ActionType.SetKeyword:
              NewPWD = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _NewPWD == null ? "" : _NewPWD;
            default:
              _NewPWD = "";
              break;
          }
          break;
        case Keywords.ClientCorrelationToken:
          switch (action)
          {
            case ActionType.SetKeyword:
              ClientCorrelationToken = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _ClientCorrelationToken;
            default:
              _ClientCorrelationToken =  "";
              break;
          }
          break;
        case Keywords.EnableEFCaseSensitivity:
          switch (action)
          {
            case ActionType.SetKeyword:
              EnableEFCaseSensitivity = ConvertToBoolean(value);
              break;
            case ActionType.GetKeywordValue:
              return _EnableEFCaseSensitivity;
            default:
              _EnableEFCaseSensitivity = false;
              break;
          }
          break;
        case Keywords.CurrentFunctionPath:
          switch (action)
          {
            case ActionType.SetKeyword:
              CurrentFunctionPath = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _CurrentFunctionPath == null ? "" : _CurrentFunctionPath;
            default:
              _CurrentFunctionPath = "";
              break;
          }
          break;
        case Keywords.SSLServerCertificate:
          switch (action)
          {
            case ActionType.SetKeyword:
              SSLServerCertificate = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _SSLServerCertificate == null ? "" : _SSLServerCertificate;
            default:
              _SSLServerCertificate = "";
              break;
          }
          break;
        case Keywords.Db2dumpSQLCodes:
          switch (action)
          {
            case ActionType.SetKeyword:
              Db2dumpSQLCodes = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _Db2dumpSQLCodes == null ? "" : _Db2dumpSQLCodes;
            default:
              _Db2dumpSQLCodes = "";
              break;
          }
          break;
        case Keywords.Db2DumpSQLCodesInterval:
          switch (action)
          {
            case ActionType.SetKeyword:
              Db2DumpSQLCodesInterval = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _Db2DumpSQLCodesInterval == null ? "" : _Db2DumpSQLCodesInterval;
            default:
              _Db2DumpSQLCodesInterval = "";
              break;
          }
          break;
        case Keywords.LibraryList:
          switch (action)
          {
            case ActionType.SetKeyword:
              LibraryList = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _LibraryList != null ? _LibraryList : "";
            default:
              // Reset stores null while the field initializer uses "". GetKeywordValue and the
              // getter both map null to "", so callers see "" either way.
              _LibraryList = null;
              break;
          }
          break;
        case Keywords.FetchBufferSize:
          switch (action)
          {
            case ActionType.SetKeyword:
              FetchBufferSize = ConvertToString(value);
              break;
            case ActionType.GetKeywordValue:
              return _FetchBufferSize;
            default:
              _FetchBufferSize = "128K";
              break;
          }
          break;

        // Reached for Keywords.LastCount or any keyword without a case above. The exception leaves
        // after the finally has traced the exit.
        default:
          throw ADP.Argument("Invalid argument for index " + index.ToString());
      }

    }
      finally
      {
        pdFncExit(1118);
      }

      // Reached after SetKeyword and Reset; only GetKeywordValue returns a real value.
      return null;
    }

    /// <summary>
    /// Resolves a name or alias to its Keywords value for the indexer. Null throws through
    /// ADP.CheckArgumentNull, and an unknown name throws the exception built by
    /// ODC.InvalidArgument; the finally still traces the exit. As a static method it reads only the
    /// shared _keywords table.
    /// </summary>
    private static Keywords GetIndex(string keyword)
    {
      pdFncEntry1(1146, PD_TYPE_STRING, 0 , keyword);

      try {

      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      if (_keywords.TryGetValue(keyword, out index))
      {
        return index;
      }

      throw ODC.InvalidArgument();

     } finally
      {
        pdFncExit(1146);
      }
    }

    /// <summary>
    /// Writes through the base indexer, bypassing this class's override and its alias lookup, so
    /// the keyword passed must be the canonical name. true becomes "True".
    /// </summary>
    private void SetValue(string keyword, bool value)
    {
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// Formats with the number format of the current culture, for example 30 becomes "30".
    /// </summary>
    private void SetValue(string keyword, int value)
    {
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// Null throws before the base entry changes. An empty string is stored as an entry with empty
    /// text rather than removing the keyword.
    /// </summary>
    private void SetValue(string keyword, string value)
    {
      if (null == value)
      {
        throw ODC.InvalidArgument();
      }

      base[keyword] = value;
    }

    /// <summary>
    /// Null throws, strings pass through, and other values use Convert.ToString with the current
    /// culture, so 12 becomes "12" and true becomes "True".
    /// </summary>
    private static string ConvertToString(object value)
    {
      if (null == value)
      {
        throw ODC.InvalidArgument();
      }

      return ((value is string) ? (string)value : Convert.ToString(value));
    }

    /// <summary>
    /// Null throws, and a boxed int passes through. Other values use Convert.ToInt32, so "30" gives
    /// 30, "abc" throws FormatException and a boxed 3.5 rounds to 4.
    /// </summary>
    private static int ConvertToInt32(object value)
    {
      if (null == value)
      {
        throw ODC.InvalidArgument();
      }

      return ((value is Int32) ? (int)value : Convert.ToInt32(value));
    }

    /// <summary>
    /// Used only by the Connect Timeout fallback. Null throws, a boxed double passes through, and
    /// strings are parsed with the current culture.
    /// </summary>
    private static double ConvertToDouble(object value)
    {
      if (null == value)
      {
        throw ODC.InvalidArgument();
      }

      return ((value is double) ? (double)value : Convert.ToDouble(value));
    }

    /// <summary>
    /// A bool returns as is, and an int must be 0 or 1, so 2 throws. A string is lower-cased and
    /// matched against yes, true, on, 1 and no, false, off, 0. Anything else goes to
    /// Convert.ToBoolean, whose FormatException is rethrown through ADP.Argument. So "ON" gives
    /// true, "maybe" throws, and a boxed long 5 gives true.
    /// </summary>
    private static bool ConvertToBoolean(object value)
    {
      ADP.CheckArgumentNull(value, "value");

      if (value is Boolean)
      {
        return (bool)value;
      }
      else if (value is int )
      {
        int  v  = (int)value;
        if (v == 1)
        {
          return true;
        }
        else if (v == 0)
        {
          return false;
        }
        else
        {
          throw ADP.Argument("value=" + value.ToString());
        }

      }

      string tmp = (value as string);
      if (null != tmp)
      {
        tmp = tmp.ToLowerInvariant();
        if ((tmp == "yes") || (tmp == "true") || (tmp == "on") || (tmp == "1"))
        {
          return true;
        }
        else if ((tmp == "no") || (tmp == "false") || (tmp == "off") || (tmp == "0"))
        {
          return false;
        }
      }
      // Other exceptions from Convert.ToBoolean, such as InvalidCastException for an object that
      // is not convertible, are not caught here and pass to the caller unchanged.
      try
      {
        return Convert.ToBoolean(value);
      }
      catch (FormatException e)
      {
        throw ADP.Argument(e.Message);
      }
    }

  // NMP trace functions (from pdtrace_public.h)
  internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
  {
    // For example, NMP_API_ID(462) packs product 3, component 84, category 3 and function 462.
    // 3<<27 is 402653184, 84<<19 is 44040192 and 3<<16 is 196608, and OR with 462 gives 446890446.
    return ((( (func)) | (((cat)) << (int)(ECF_ID_CAT_SHIFT)) | (((comp)) << (int)(ECF_ID_COMP_SHIFT)) | (((prod)) << (int)(ECF_ID_PROD_SHIFT))));
  }

  internal static uint NMP_API_ID(uint fnc)
  {
    // External-API category, used by every pdApi wrapper below.
    return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
  }

  internal static uint NMP_FNC_ID(uint fnc)
  {
    // Internal category, used by the pdFnc wrappers. The same number passed to pdApiEntry and to
    // pdFncEntry therefore gives two ids that differ only in the category bits, 3<<16 versus
    // 2<<16.
    return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
  }

  /// <summary>
  /// Thin wrappers that add the packed id and forward to DB2Trace. The digit suffix is how many
  /// values follow, each given as a type tag, an int (0 at every call in this class) and the
  /// object.
  /// </summary>
  internal static void pdApiEntry(uint fnc)
  {
    DB2Trace.PDEntry(NMP_API_ID(fnc));
  }

  internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
  {
    DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
  }

  internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
  {
    DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
  }

  internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
  {
    DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
  }

  internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
  {
    DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
  }

  internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
  {
    DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
  }

  internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
  {
    DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
  }

  internal static void pdApiExit(uint fnc)
  {
    ulong cookie = 0;
    // Always reports return code 0 and a cookie of 0; pdApiExitRC passes a return code from the
    // caller instead.
    DB2Trace.PDExit(NMP_API_ID(fnc), 0, cookie);
  }

  internal static void pdApiExitRC(uint fnc, int rc)
  {
    ulong cookie = 0;
    DB2Trace.PDExit(NMP_API_ID(fnc), (int)rc, cookie);
  }

  internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
  {
    ulong cookie = 0;
    DB2Trace.PDExit1(NMP_API_ID(fnc), (int)rc, cookie, t1, s1, d1);
  }

  internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
  {
    ulong cookie = 0;
    DB2Trace.PDExit2(NMP_API_ID(fnc), (int)rc, cookie, t1, s1, d1, t2, s2, d2);
  }

  internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
  {
    ulong cookie = 0;
    DB2Trace.PDExit3(NMP_API_ID(fnc), (int)rc, cookie, t1, s1, d1, t2, s2, d2, t3, s3, d3);
  }

  internal static void pdApiData(uint fnc, uint probe)
  {
    // Emits a probe point with an empty string as its payload.
    DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, "");
  }

  internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
  {
    DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
  }

  internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
  {
    DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
  }

  internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
  {
    DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
  }

  internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
  {
    DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
  }

  internal static void pdFncEntry(uint fnc)
  {
    DB2Trace.PDEntry(NMP_FNC_ID(fnc));
  }

  internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
  {
    DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
  }

  internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
  {
    DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
  }

  internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
  {
    DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
  }

  internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
  {
    DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
  }

  internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
  {
    DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
  }

  internal static void pdFncExit(uint fnc)
  {
    ulong cookie = 0;
    // Same pattern as pdApiExit, but with the internal category id.
    DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, cookie);
  }

  internal static void pdFncExitRC(uint fnc, int rc)
  {
    ulong cookie = 0;
    DB2Trace.PDExit(NMP_FNC_ID(fnc), (int)rc, cookie);
  }

  internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
  {
    ulong cookie = 0;
    DB2Trace.PDExit1(NMP_FNC_ID(fnc), (int)rc, cookie, t1, s1, d1);
  }

  internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
  {
    ulong cookie = 0;
    DB2Trace.PDExit2(NMP_FNC_ID(fnc), (int)rc, cookie, t1, s1, d1, t2, s2, d2);
  }

  internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
  {
    ulong cookie = 0;
    DB2Trace.PDExit3(NMP_FNC_ID(fnc), (int)rc, cookie, t1, s1, d1, t2, s2, d2, t3, s3, d3);
  }
  internal static void pdFncData(uint fnc, uint probe)
  {
    // Emits a probe point whose payload is the fixed text "PROBE ONLY".
    DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
  }

  internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
  {
    DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
  }

  internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
  {
    DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
  }

  internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
  {
    DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
  }

  internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
  {
    DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
  }

  internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
  {
    DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
  }

  internal static void pdFncStackTrace(uint fnc, uint probe)
  {
    DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
  }

  //
  // \brief Possible codepaths to trace
  //        Note: they must be configured as bits in 32-bit unsigned int
  //              (to allow each code path to be switchable by itself)
  //
  internal static void pdTraceCodePath(uint nbit)
  {
  }

  /////////////////////////////////////////////

    internal sealed class DB2ConnectionStringBuilderConverter : ExpandableObjectConverter
    {
      /// <summary>
      /// Only traces entry and exit; there is no state to set up.
      /// </summary>
      public DB2ConnectionStringBuilderConverter()
      {
        pdFncEntry(1114);
        pdFncExit(1114);
      }

      /// <summary>
      /// Declares InstanceDescriptor support so a designer can emit code that rebuilds the builder.
      /// Every other target uses the answer of ExpandableObjectConverter.
      /// </summary>
      override public bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
      {
        pdFncEntry(1115);

        bool boolValue;
        if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
        {
          boolValue = true;
        }
        else
        {
          boolValue = base.CanConvertTo(context, destinationType);
        }

        pdFncExit1(1115, 0, PD_TYPE_STRING, 0, boolValue.ToString());

        return boolValue;
      }

      [System.Security.SecuritySafeCritical]
      override public object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
        // A null destinationType throws first. An InstanceDescriptor target with a
        // DB2ConnectionStringBuilder value returns the descriptor. Any other value or target falls
        // through to the base converter, which runs after the finally has already traced the exit.
        pdFncEntry4(1116, PD_TYPE_STRING, 0 , context, PD_TYPE_STRING, 0 , culture, PD_TYPE_STRING, 0 , value, PD_TYPE_STRING, 0 , destinationType);
        try {

        if (null == destinationType)
        {
          throw ADP.ArgumentNull("destinationType");
        }

        if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
        {
          DB2ConnectionStringBuilder constr = (value as DB2ConnectionStringBuilder);
          if (null != constr)
          {
            return ConvertToInstanceDescriptor(constr);
          }
        }

        } finally
        {
          pdFncExit(1116);
        }

        return base.ConvertTo(context, culture, value, destinationType);
      }

      /// <summary>
      /// Converter method to convert constr datatype to InstanceDescriptor
      /// </summary>

      [System.Security.SecuritySafeCritical]
      static private System.ComponentModel.Design.Serialization.InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder)
      {
        // Finds the public constructor that takes one string and pairs it with the current
        // ConnectionString. Generated code therefore rebuilds the builder by reparsing that text,
        // which runs every setter check again.
        Type[] ctorParams = new Type[] { typeof(string) };
        object[] ctorValues = new object[] { builder.ConnectionString };
        System.Reflection.ConstructorInfo ctor = typeof(DB2ConnectionStringBuilder).GetConstructor(ctorParams);

        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, ctorValues);
      }
    }

  }
}
