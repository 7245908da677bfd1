/*
 * Builds and parses IfxConnection connection strings by keeping every recognised keyword in two
 * places at once: the base DbConnectionStringBuilder dictionary, always under one canonical
 * spelling, and a typed backing field that holds a default until set. Text comes in through the
 * indexer or ConnectionString. The case-insensitive alias table maps it to a Keywords value, a
 * ConvertTo helper converts it, and PerformAction hands it to the matching public property, whose
 * setter validates, calls SetValue and then updates the field. Reads run back through
 * PerformAction to the field, so a keyword that was never set still reports its default. Remove
 * and Clear drop dictionary entries and then Reset the fields. The Keywords enum, the InitKeywords
 * array and the PerformAction switch are tied by position and must grow together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Threading;


namespace IBM.Data.Prireria
{
	/// <summary>
	/// Provides a simple way to create and manage the contents of connection strings used by the IBM.Data.Prireria.IfxConnection class. 
	/// This class cannot be inherited.
	/// </summary>
	[System.ComponentModel.DefaultProperty("Database")]
	[TypeConverter(typeof(IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter))]
	public sealed class IfxConnectionStringBuilder : DbConnectionStringBuilder
	{
		#region internal converter

		/// <summary>
		/// Design-time type converter attached to the builder by the TypeConverter attribute on the
		/// class. Besides the property expansion it inherits from ExpandableObjectConverter, it can
		/// convert a builder to an InstanceDescriptor. Code serialization can then emit a
		/// constructor call that rebuilds the builder from its connection string instead of setting
		/// each property.
		/// </summary>
		internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Adds nothing to the base constructor; the body only writes entry and exit trace
			/// records when tracing is on and the runtime has not begun shutting down.
			/// </summary>
			public IfxConnectionStringBuilderConverter() : base()
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446825562u);

				if(T) IfxTrace.PDExit(446825562u,0,tc);
			}

			/// <summary>
			/// Reports InstanceDescriptor as supported for any context so that designers go on to
			/// call the ConvertTo override below; every other destination type is left to
			/// ExpandableObjectConverter.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446825563u);

				bool ret;
				if (typeof(InstanceDescriptor) == destinationType)
				{
					ret = true;
				}
				else
				{
					ret = base.CanConvertTo(context, destinationType);
				}
				if (T) IfxTrace.PDExit1(446825563u,0,tc,6u,0,ret.ToString());
				return ret;
			}

			/// <summary>
			/// Handles only the builder-to-InstanceDescriptor case itself. A null destinationType
			/// is rejected first. A value that is not an IfxConnectionStringBuilder, or any other
			/// destination type, falls out of the try block and is passed to the base conversion.
			/// </summary>
			[SecuritySafeCritical]
			public override object ConvertTo(
			ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry4(446825564u, 6u, 0, context, 6u, 0, culture, 6u, 0, value, 6u, 0, destinationType);
				try {
				if (null == destinationType)
				{
					throw ADP.ArgumentNull("destinationType");
				}
				if (typeof(InstanceDescriptor) == destinationType)
				{
					// The as-cast yields null for a value of any other type, so such values fall
					// through to the base converter rather than failing here.
					IfxConnectionStringBuilder obj = (value as IfxConnectionStringBuilder);
					if (null != obj)
					{
						return ConvertToInstanceDescriptor(obj);
					}
				} }
				finally { if(T) IfxTrace.PDExit(446825564u,0,tc); }
				// Reached for every destination other than InstanceDescriptor and for values that
				// are not builders; the finally block has already written this method's exit trace
				// before this call runs.
				return base.ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// Finds the public constructor taking one string by reflection and pairs it with the
			/// builder's current ConnectionString, so the descriptor stands for new
			/// IfxConnectionStringBuilder(connectionString). If that constructor were renamed or
			/// its signature changed, GetConstructor would return null and the descriptor would
			/// carry no member.
			/// </summary>
			[SecuritySafeCritical]
			private static InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder options)
			{
				Type[] ctorParams = new Type[1] {typeof(System.String)};
				ConstructorInfo ctorInfo = typeof(IfxConnectionStringBuilder).GetConstructor(ctorParams);
				// The base class rebuilds ConnectionString from the stored dictionary entries, so
				// the descriptor carries exactly the keywords currently set, each under its
				// canonical spelling, and carries no defaults that were never set.
				object[] ctorArgs = new object[1] { options.ConnectionString };

				return new InstanceDescriptor(ctorInfo, ctorArgs);
			}
		}

		#endregion

		/// <summary>
		/// Selects what PerformAction does for one keyword: write a converted value through the
		/// typed property, put the backing field back to its default, or read the backing field.
		/// </summary>
		private enum ActionType
		{
			/// <summary>
			/// Converts the incoming object to the property's type and assigns it through the
			/// public property, so that property's validation, its SetValue call and its field
			/// update all run.
			/// </summary>
			SetKeyword,
			/// <summary>
			/// Touches only the backing field. The dictionary entry is the caller's job, which is
			/// why Remove calls base.Remove and Clear calls base.Clear before any Reset.
			/// </summary>
			Reset,
			/// <summary>
			/// Returns the field value, or its empty-string form for null string fields, whether or
			/// not the keyword was ever set.
			/// </summary>
			GetKeywordValue
		}

		// order matches the keyword array built by InitKeywords
		// append new keywords onto end of list
		internal enum Keywords
		{
			/// <summary>
			/// Each member's numeric value is the position of its canonical name in _validKeywords,
			/// so Database must stay 0 and User_ID 1. Remove and ShouldSerialize index the array
			/// with (int)index, while Values and Clear cast loop counters back to Keywords, so
			/// inserting a member in the middle would pair names with the wrong fields.
			/// </summary>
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

			// schema keywords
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

			// other keywords
			Authentication,
			Instance,
			Interrupt,
			ServerType,
			HostVarParameters,
			ClientEncAlg,
			DelimIdent,

			// trusted context support
			TrustedContextSystemUserID,
			TrustedContextSystemPassword,
			TrustedContextUserRegistryName,

			Security,
			SSLClientKeystoredb,
			SSLClientKeystash,
			SSLClientLabel,
			SSLClientKeystoreDBPassword,
			ConcurrentAccessResolution,

			// pureQuery Keywords 		
			executionMode,
			captureMode,
			pureQueryXML,
			traceFile,

			// other keywords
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
			TLSVersion,
			/// <summary>
			/// Not a keyword. Its value, 89, equals the number of keywords and the length of
			/// _validKeywords. PerformAction has no case for it and would throw, and the loops in
			/// Values and Clear stop before it because they are bounded by the array length.
			/// </summary>
			LastCount
		}

		/// <summary>
		/// False while a constructor assigns ConnectionString. The base setter clears the builder
		/// before applying the parsed pairs, and this flag lets Clear skip the field-reset loop
		/// while the fields still hold their initializer values. Either constructor sets it to true
		/// before returning.
		/// </summary>
		private bool _bDoneConstructor = false;
		/// <summary>
		/// String fields declared without an initializer start as null, and their Reset branch puts
		/// them back to null. Their getters and GetKeywordValue branches turn null into an empty
		/// string, so callers reading Database, UserID and the rest of this group see "" rather
		/// than null.
		/// </summary>
		private string _Database;
		private string _UserID;
		private string _Password;
		private string _Server;
		private string _IsolationLevel;
		private string _CurrentSchema;
		private string _CLISchema;
		private string _SysSchema;
		private string _DBName;
		private string _TableType;
		private string _SchemaList;
		private string _Authentication;
		private string _Instance;
		private string _ClientEncAlg;
		/// <summary>
		/// The integer and boolean initializers here are the keyword defaults. The Reset branch for
		/// the same keyword in PerformAction must write the same value, or a keyword that was
		/// removed would read differently from one that was never set.
		/// </summary>
		private int _MinPoolSize = 0;
		private int _MaxPoolSize = 0;
		private int _ConnectTimeout = 0;
		/// <summary>
		/// Default lifetime of 60. The setter accepts zero and above, and also -1, but rejects
		/// every other negative number.
		/// </summary>
		private int _ConnectionLifetime = 60;
		private bool _ConnectionReset = false;
		private bool _Pooling = true;
		private bool _Enlist = true;
		private bool _PersistSecurityInfo = false;
		/// <summary>
		/// Defaults to true, and Reset also restores true, so removing ConnStrPwdEncrypt turns it
		/// back on rather than off.
		/// </summary>
		private bool _ConnStrPwdEncrypt = true;
		private bool _EnsureDefaultDFRM = false;
		/// <summary>
		/// The default -1 is a value the QueryTimeout setter itself rejects, so -1 appears only
		/// from this initializer or after Reset, never from a caller's assignment.
		/// </summary>
		private int _QueryTimeout = -1;
		/// <summary>
		/// MapDate, MapTime and MapTimestamp default to 0, which lies inside the 0 to 2 range their
		/// setters allow.
		/// </summary>
		private int _MapDate = 0;
		private int _MapTime = 0;
		private int _MapTimestamp = 0;
		private int _StaticLatch = 0;
		private int _Graphic = 0;
		private int _ConvertToLong = 0;
		private int _Interrupt = 0;
		/// <summary>
		/// Unlike the null-initialized strings above, this and the string fields that follow start
		/// as "" and their Reset branches also write "", so their getters return the field without
		/// any null mapping.
		/// </summary>
		private string _ServerType = "";
		private bool _HostVarParameters = false;
		/// <summary>
		/// Records whether Authentication was assigned through its own property. The ClientEncAlg
		/// property writes _Authentication directly and leaves this flag alone. Remove reads the
		/// flag to decide whether removing ClientEncAlg should also remove the Authentication value
		/// that ClientEncAlg forced.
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
		/// The pureQuery mode fields start with non-empty text ("DYNAMIC", "OFF"), and Reset
		/// restores exactly these strings.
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
		/// Held as an enum rather than as text. The property converts to and from a string through
		/// nmpUtils, and UnInitialized is also what Reset restores.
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
		/// Defaults to -1 and Reset restores -1. The setter applies no range check, so any int is
		/// accepted.
		/// </summary>
		private int _maxNonParmSQL = -1;
		/// <summary>
		/// Defaults to "NOT_SET". Values that arrive through the indexer are upper-cased before
		/// they reach the property.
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
		/// Starts as "" but its Reset branch writes null. Both the getter and GetKeywordValue map
		/// null to "", so callers cannot tell the two apart.
		/// </summary>
		private string _LibraryList = "";
		/// <summary>
		/// Defaults to "128K" and is kept as plain text; neither the property nor PerformAction
		/// parses or checks it.
		/// </summary>
		private string _FetchBufferSize = "128K";
		private string _TLSVersion = "";

		// must contain an entry for every enum Keywords item by specified array index
		// array order associated to ordering of enum Keywords type
		// append new keywords onto end of list
		private static string[] InitKeywords()
		{
			// Canonical names, indexed by Keywords value. These are the exact strings the property
			// setters pass to SetValue, and so the keys under which values sit in the base
			// dictionary and the spellings that appear in the generated connection string. C#
			// requires the declared length 89 to equal the number of initializers, so adding a
			// name means raising that count too.
			return new string[89]
			{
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

				// pureQuery
				"executionMode",
				"captureMode",
				"pureQueryXML",
				"traceFile",

				// other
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
				"FetchBufferSize",
				"TLSVersion"
			};
		}

		/// <summary>
		/// Maps every accepted spelling to its Keywords value, compared with
		/// InvariantCultureIgnoreCase, so "DATABASE", "database" and "Database" all resolve to
		/// Keywords.Database. Several spellings can share one member. Dictionary.Add throws
		/// ArgumentException for a key already present under that comparer, so repeating an alias,
		/// even in different case, would make the static initializer fail.
		/// </summary>
		private static Dictionary<string, Keywords> InitHash()
		{
			// 104 is only the starting capacity; the dictionary grows if more aliases are added.
			Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(104, StringComparer.InvariantCultureIgnoreCase);

			hash.Add("Database", Keywords.Database);
			hash.Add("UserID", Keywords.User_ID);
			hash.Add("User ID", Keywords.User_ID);
			// Example: parsing "uid=bob;pwd=secret" finds "uid" and "pwd" here, reaches the UserID
			// and Password setters, and those store the values under "User ID" and "Password", the
			// spellings that later appear in ConnectionString.
			hash.Add("uid", Keywords.User_ID);
			hash.Add("Password", Keywords.Password);
			hash.Add("pwd", Keywords.Password);
			hash.Add("Server", Keywords.Server);
			hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
			hash.Add("Connection Reset", Keywords.ConnectionReset);
			hash.Add("Enlist", Keywords.Enlist);
			hash.Add("Max Pool Size", Keywords.MaxPoolSize);
			hash.Add("Min Pool Size", Keywords.MinPoolSize);
			hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
			hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
			hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
			hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
			hash.Add("Pooling", Keywords.Pooling);
			// "ConnectTimeout", "Connect Timeout" and "Connection Timeout" all resolve to
			// Connect_Timeout, whose canonical name in _validKeywords is "Connect Timeout".
			hash.Add("ConnectTimeout", Keywords.Connect_Timeout);
			hash.Add("Connect Timeout", Keywords.Connect_Timeout);
			hash.Add("Connection Timeout", Keywords.Connect_Timeout);
			hash.Add("QueryTimeout", Keywords.QueryTimeout);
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
			hash.Add("Authentication", Keywords.Authentication);
			hash.Add("Instance", Keywords.Instance);
			hash.Add("Interrupt", Keywords.Interrupt);
			hash.Add("ServerType", Keywords.ServerType);
			hash.Add("HostVarParameters", Keywords.HostVarParameters);
			hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
			hash.Add("DelimIdent", Keywords.DelimIdent);
			hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
			// The spaced long forms and the short forms on the following lines map onto the same
			// three trusted-context members as the unspaced names.
			hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
			hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
			hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
			hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
			hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
			hash.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
			hash.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
			hash.Add("tcurn", Keywords.TrustedContextUserRegistryName);
			hash.Add("Security", Keywords.Security);
			hash.Add("SSLClientKeystoredb", Keywords.SSLClientKeystoredb);
			hash.Add("SSLClientKeystash", Keywords.SSLClientKeystash);
			hash.Add("SSLClientLabel", Keywords.SSLClientLabel);
			hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
			hash.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);

			// From here on most aliases are simply the canonical name itself, so each of these
			// keywords accepts only that one spelling, in any case.
			hash.Add("executionMode", Keywords.executionMode);
			hash.Add("captureMode", Keywords.captureMode);
			hash.Add("pureQueryXML", Keywords.pureQueryXML);
			hash.Add("traceFile", Keywords.traceFile);

			hash.Add("CodePage", Keywords.CodePage);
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
			hash.Add("SessionTimeZone", Keywords.SessionTimeZone);
			hash.Add("FitHighPrecisionType", Keywords.FitHighPrecisionType);
			hash.Add("TargetPrincipal", Keywords.TargetPrincipal);
			hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
			hash.Add("ConnectNodeNumber", Keywords.ConnectNodeNumber);
			hash.Add("CurrentPackageSet", Keywords.CurrentPackageSet);
			hash.Add("InternalProperty9", Keywords.InternalProperty9);
			hash.Add("CurrentSQLID", Keywords.CurrentSQLID);
			hash.Add("NewPWD", Keywords.NewPWD);

			hash.Add("allowDynamicSQL", Keywords.allowDynamicSQL);
			hash.Add("capturedOnly", Keywords.capturedOnly);
			hash.Add("enableDynamicSQLReplacement", Keywords.enableDynamicSQLReplacement);
			hash.Add("maxNonParmSQL", Keywords.maxNonParmSQL);
			hash.Add("sqlLiteralSubstitution", Keywords.sqlLiteralSubstitution);
			hash.Add("traceLevel", Keywords.traceLevel);
			hash.Add("propertiesGroupId", Keywords.propertiesGroupId);
			hash.Add("pureQueryXmlRepository", Keywords.pureQueryXmlRepository);
			hash.Add("repositoryRequired", Keywords.repositoryRequired);

			hash.Add("ClientCorrelationToken", Keywords.ClientCorrelationToken);

			hash.Add("EnableEFCaseSensitivity", Keywords.EnableEFCaseSensitivity);

			hash.Add("CurrentFunctionPath", Keywords.CurrentFunctionPath);
			hash.Add("SSLServerCertificate", Keywords.SSLServerCertificate);

			hash.Add("Db2dumpSQLCodes", Keywords.Db2dumpSQLCodes);
			hash.Add("Db2DumpSQLCodesInterval", Keywords.Db2DumpSQLCodesInterval);
			hash.Add("LibraryList", Keywords.LibraryList);
			hash.Add("FetchBufferSize", Keywords.FetchBufferSize);
			hash.Add("TLSVersion", Keywords.TLSVersion);
			return hash;
		}

		/// <summary>
		/// Shared by all instances and not changed after type initialization; indexed by
		/// (int)Keywords to turn any alias into the single key used in the base dictionary.
		/// </summary>
		private static readonly string[] _validKeywords = InitKeywords();
		/// <summary>
		/// Internal, so code elsewhere in the assembly can use the same alias table; within this
		/// class every lookup (GetIndex, Remove, ShouldSerialize, TryGetValue, ContainsKey) goes
		/// through it.
		/// </summary>
		internal static readonly Dictionary<string, Keywords> _keywords = InitHash();

		/// <summary>
		/// Built on the first Keys read and then shared by every instance; the lock object guards
		/// only that one-time creation.
		/// </summary>
		private static StringCollection _keysCollection = null;
		private static readonly Object _keysCollnLockObj = new Object();

		/// <summary>
		/// Initializes a new instance of the IfxConnectionStringBuilder class
		/// </summary>
		public IfxConnectionStringBuilder() : this((string)null)
		{
			// The chained string constructor has already run with null, which skipped the
			// ConnectionString assignment and set _bDoneConstructor. This body only adds its own
			// trace records and sets the flag a second time.
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry(446890446u);

			_bDoneConstructor = true;
			if(T) IfxTrace.PDExit(446890446u,0,tc);

		}

		/// <summary>
		/// Initializes a new instance of the IfxConnectionStringBuilder class for the connectionstring specified.
		/// </summary>
		/// <param name="connectionString">The basis for the new IfxConnectionStringBuilder instance. </param>
		/// <exception cref="ArgumentException">The supplied connection string has incorrect syntax.</exception>
		public IfxConnectionStringBuilder(string connectionString) : base()
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			// The connection string is traced only after passing through
			// IfxConnection.RemoveConnectionStringPassword, never as received.
			if (T) IfxTrace.PDEntry1(446890447u, 6u, 0,
				IfxConnection.RemoveConnectionStringPassword(connectionString, true));

			// Null and empty input both leave every field at its initializer value and the base
			// dictionary empty.
			if (null != connectionString)
			{
				if (connectionString.Length > 0)
				{
					// The base ConnectionString setter parses the text, clears the builder and
					// applies each pair through this class's indexer. Every pair is therefore
					// alias-resolved, converted and validated by its typed property, and a bad
					// pair throws out of the constructor. _bDoneConstructor is still false at this
					// point, so the Clear triggered here skips the field reset.
					ConnectionString = connectionString;
				}
			}
			// From here on, Clear resets the typed fields as well as the dictionary.
			_bDoneConstructor = true;
			if(T) IfxTrace.PDExit(446890447u,0,tc);
		}

		/// <include file='overview.xml' path='doc_members/member[@name="P:IfxConnectionStringBuilder.Item(String)"]/*'/>
		public override object this[string keyword]
		{
			// Resolves the keyword, any alias in any case, with GetIndex, which throws for an
			// unknown keyword. It then returns the field value, so a keyword never set still
			// yields its default, for example 60 for "Connection Lifetime", -1 for "QueryTimeout"
			// and "" for "Database".
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890569u, 6u, 0, keyword);

				object ret = GetKeywordValue(GetIndex(keyword));
				if(T) IfxTrace.PDExit(446890569u,0,tc);
				return ret;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// Only the keyword name is traced here, not the value; the value shows up, masked
				// for the password-like keywords, in PerformAction's own entry record.
				if (T) IfxTrace.PDEntry1(446890570u, 6u, 0, keyword);

				// Null means removal; any other value goes through GetIndex and PerformAction to
				// the typed property.
				if (null != value)
				{
					// GetIndex runs before PerformAction, so an unknown keyword throws before any
					// dictionary entry or field changes.
					IfxConnectionStringBuilder.Keywords index = GetIndex(keyword);
					PerformAction(index, value, ActionType.SetKeyword);
				}
				else
				{
					// Remove returns false rather than throwing for an unknown keyword, so
					// assigning null to an unknown keyword changes nothing and raises no error.
					Remove(keyword);
				}
				if(T) IfxTrace.PDExit(446890570u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Database"]/*'/>
		[DisplayName("Database")]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Database")]
		public string Database
		{
			// Returns "" while the field is null, which is both its initial state and the state
			// after Reset.
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890575u);
				string outS = _Database != null ? _Database : "";
				if(T) IfxTrace.PDExit1(446890575u, 0, tc, 6u, 0, outS);
				return outS;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890576u, 6u, 0, value);

				// SetValue runs before the field assignment and throws on null, so a null assigned
				// through this property leaves both the dictionary and _Database unchanged and the
				// two stay in step.
				SetValue("Database", value);
				_Database = value;
				if(T) IfxTrace.PDExit(446890576u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="UserID"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("UserID")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_UserID")]
		[RefreshProperties(RefreshProperties.All)]
		public string UserID
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890448u);
				// Returns "" when no user ID has been set or it was removed.
				string outS = _UserID != null ? _UserID : "";
				if(T) IfxTrace.PDExit1(446890448u, 0, tc, 6u, 0, outS);
				return outS;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890449u, 6u, 0, value);

				// Stored under "User ID", the canonical spelling, whichever alias the caller used
				// through the indexer or the connection string.
				SetValue("User ID", value);
				_UserID = value;
				if(T) IfxTrace.PDExit(446890448u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Password"]/*'/>
		[PasswordPropertyText(true)]
		[DisplayName("Password")]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Password")]
		[RefreshProperties(RefreshProperties.All)]
		public string Password
		{
			// The trace records a fixed mask instead of the value, but the caller still receives
			// the real password.
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890573u);
				if(T) IfxTrace.PDExit1(446890573u,0,tc, 6u, 0, "******");
				return _Password != null ? _Password : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// The entry trace is given a mask, not the incoming value, so the new password is
				// not written to the trace.
				if (T) IfxTrace.PDEntry1(446890574u, 6u, 0, "******");

				SetValue("Password", value);
				_Password = value;
				if(T) IfxTrace.PDExit(446890574u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Server"]/*'/>
		[DisplayName("Server")]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
		[RefreshProperties(RefreshProperties.All)]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Server")]
		public string Server
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890577u);
				if(T) IfxTrace.PDExit1(446890577u,0,tc, 6u, 0, _Server);
				// The trace is handed the raw field, which can be null; the null-to-empty mapping
				// applies only to the value returned.
				return _Server !=null ? _Server : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890578u, 6u, 0, value);
				// No format check: any non-null string is stored as the server.
				SetValue("Server", value);
				_Server = value;
				if(T) IfxTrace.PDExit(446890578u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Pooling"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Pooling")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Pooling")]
		[RefreshProperties(RefreshProperties.All)]
		public bool Pooling
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890579u);
				// Returns the field, which defaults to true and is set back to true by Reset.
				if(T) IfxTrace.PDExit1(446890579u,0,tc, 34u, 0, _Pooling);
				return _Pooling;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890580u, 6u, 0, value);

				// SetValue(bool) stores text, so Pooling = false is held and serialized as
				// "False".
				SetValue("Pooling", value);
				_Pooling = value;
				if(T) IfxTrace.PDExit(446890580u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="MinPoolSize1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Min Pool Size")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_MinPoolSize")]
		[RefreshProperties(RefreshProperties.All)]
		public int MinPoolSize
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890581u);
				if(T) IfxTrace.PDExit1(446890581u,0,tc, 13u, 0, _MinPoolSize);
				return _MinPoolSize;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890582u, 13u, 0, value);

				// Negative sizes are rejected before anything is stored; zero, the default, is
				// allowed. The value is not compared with MaxPoolSize, so the two can be assigned
				// in either order.
				if (value < 0)
				{
					throw ADP.InvalidConnectionOption("Min Pool Size");
				}
				// The int is stored as text, e.g. 5 becomes the string "5" in the base dictionary.
				SetValue("Min Pool Size", value);
				_MinPoolSize = value;
				if(T) IfxTrace.PDExit(446890582u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="MaxPoolSize1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Max Pool Size")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_MaxPoolSize")]
		[RefreshProperties(RefreshProperties.All)]
		public int MaxPoolSize
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890583u);
				if(T) IfxTrace.PDExit1(446890583u,0,tc, 13u, 0, _MaxPoolSize);
				return _MaxPoolSize;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890584u, 13u, 0, value);

				// Same rule as MinPoolSize: negatives throw, zero is the default and is accepted.
				if (value < 0)
				{
					throw ADP.InvalidConnectionOption("Max Pool Size");
				}
				SetValue("Max Pool Size", value);
				_MaxPoolSize = value;
				if(T) IfxTrace.PDExit(446890584u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ConnectionReset"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Connection Reset")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionReset")]
		[RefreshProperties(RefreshProperties.All)]
		public bool ConnectionReset
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890587u);
				if(T) IfxTrace.PDExit1(446890587u,0,tc, 34u, 0, _ConnectionReset);
				return _ConnectionReset;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890588u, 34u, 0, value);

				// No validation beyond the boolean conversion done on the indexer path; Reset
				// restores false.
				SetValue("Connection Reset", value);
				_ConnectionReset = value;
				if(T) IfxTrace.PDExit(446890588u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Connection_Lifetime"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Connection Lifetime")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionLifetime")]
		[RefreshProperties(RefreshProperties.All)]
		public int ConnectionLifeTime
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890589u);
				if(T) IfxTrace.PDExit1(446890589u,0,tc, 13u, 0, _ConnectionLifetime);
				return _ConnectionLifetime;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890590u, 13u, 0, value);

				// Accepts 0 and above, and -1 as the single allowed negative value: -1 passes, -2
				// throws.
				if (value < 0 && value != -1)
				{
					throw ADP.InvalidConnectionOption("Connection Lifetime");
				}
				SetValue("Connection Lifetime", value);
				_ConnectionLifetime = value;
				if(T) IfxTrace.PDExit(446890590u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Enlist1"]/*'/>
		[Browsable(false)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
		[DisplayName("Enlist")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Enlist")]
		[RefreshProperties(RefreshProperties.All)]
		public bool Enlist
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890591u);
				if(T) IfxTrace.PDExit1(446890591u,0,tc, 34u, 0, _Enlist);
				return _Enlist;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890592u, 34u, 0, value);

				// Defaults to true and Reset also restores true. Browsable(false) hides it from
				// property grids, but parsing and the indexer still reach it.
				SetValue("Enlist", value);
				_Enlist = value;
				if(T) IfxTrace.PDExit(446890592u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="PersistSecurityInfo1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("PersistSecurityInfo")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_PersistSecurityInfo")]
		[RefreshProperties(RefreshProperties.All)]
		public bool PersistSecurityInfo
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890593u);
				if(T) IfxTrace.PDExit1(446890593u,0,tc, 34u, 0, _PersistSecurityInfo);
				return _PersistSecurityInfo;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890594u, 34u, 0, value);
				// Stored under "Persist Security Info", the spaced canonical form, although
				// "PersistSecurityInfo" is also accepted as an alias.
				SetValue("Persist Security Info", value);
				_PersistSecurityInfo = value;
				if(T) IfxTrace.PDExit(446890594u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ConnStrPwdEncrypt1"]/*'/>
		[Browsable(false)]
		public bool ConnStrPwdEncrypt
		{
			// Hidden from property grids by Browsable(false) but still set by parsing and the
			// indexer; defaults to true.
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890595u);
				if(T) IfxTrace.PDExit1(446890595u,0,tc, 34u, 0, _ConnStrPwdEncrypt);
				return _ConnStrPwdEncrypt;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890596u, 34u, 0, value);
				SetValue("ConnStrPwdEncrypt", value);
				_ConnStrPwdEncrypt = value;
				if(T) IfxTrace.PDExit(446890596u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="EnsureDefaultDFRM1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("EnsureDefaultDFRM")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_EnsureDefaultDFRM")]
		[RefreshProperties(RefreshProperties.All)]
		public bool EnsureDefaultDFRM
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890597u);
				if(T) IfxTrace.PDExit1(446890597u,0,tc, 34u, 0, _EnsureDefaultDFRM);
				return _EnsureDefaultDFRM;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890598u, 34u, 0, value);

				// Defaults to false; no validation.
				SetValue("EnsureDefaultDFRM", value);
				_EnsureDefaultDFRM = value;
				if(T) IfxTrace.PDExit(446890598u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Connect_Timeout"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Connect Timeout")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionTimeout")]
		[RefreshProperties(RefreshProperties.All)]
		public int Connect_Timeout
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890585u);
				if(T) IfxTrace.PDExit1(446890585u,0,tc, 13u, 0, _ConnectTimeout);
				return _ConnectTimeout;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890586u, 13u, 0, value);

				// Range is 0 to 32767 inclusive, so 32767 passes and 32768 throws. Values arriving
				// through the indexer may first go through a double fallback in PerformAction, but
				// they end up checked here either way.
				if (value < 0 || value > 32767)
				{
					throw ADP.InvalidConnectionOption("Connect Timeout");
				}
				SetValue("Connect Timeout", value);
				_ConnectTimeout = value;
				if(T) IfxTrace.PDExit(446890586u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="QueryTimeout"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("QueryTimeout")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_QueryTimeout")]
		[RefreshProperties(RefreshProperties.All)]
		public int QueryTimeout
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891105u);
				if(T) IfxTrace.PDExit1(446891105u,0,tc, 13u, 0, _QueryTimeout);
				return _QueryTimeout;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891106u, 13u, 0, value);

				// Only non-negative values pass, so the default -1 cannot be assigned back through
				// this setter; removing the keyword is the way to restore it.
				if (value < 0)
				{
					throw ADP.InvalidConnectionOption("QueryTimeout");
				}
				SetValue("QueryTimeout", value);
				_QueryTimeout = value;
				if(T) IfxTrace.PDExit(446891106u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="IsolationLevel2"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("IsolationLevel")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_IsolationLevel")]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(true)]
		public string IsolationLevel
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890599u);

				if(T) IfxTrace.PDExit1(446890599u,0,tc, 6u, 0, _IsolationLevel);
				// Returns "" when unset; the stored value is free text and is not matched against
				// any list of isolation levels here.
				return _IsolationLevel != null ? _IsolationLevel : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446890600u, 6u, 0, value);

				// Any non-null string is accepted and stored as given.
				SetValue("IsolationLevel", value);
				_IsolationLevel = value;
				if(T) IfxTrace.PDExit(446890600u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="CurrentSchema2"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("CurrentSchema")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CurrentSchema")]
		[RefreshProperties(RefreshProperties.All)]
		public string CurrentSchema
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891107u);
				if(T) IfxTrace.PDExit1(446891107u,0,tc, 6u, 0, _CurrentSchema);
				// Null field, meaning never set or removed, reads as "".
				return _CurrentSchema != null ? _CurrentSchema : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891108u, 6u, 0, value);
				SetValue("CurrentSchema", value);
				_CurrentSchema = value;
				if(T) IfxTrace.PDExit(446891108u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="CLISchema"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("CLISchema")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CLISchema")]
		[RefreshProperties(RefreshProperties.All)]
		public string CLISchema
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891109u);
				if(T) IfxTrace.PDExit1(446891109u,0,tc, 6u, 0, _CLISchema);
				return _CLISchema != null ? _CLISchema : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891110u, 6u, 0, value);
				SetValue("CLISchema", value);
				_CLISchema = value;
				if(T) IfxTrace.PDExit(446891110u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SysSchema"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("SysSchema")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SysSchema")]
		[RefreshProperties(RefreshProperties.All)]
		public string SysSchema
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891111u);
				if(T) IfxTrace.PDExit1(446891111u,0,tc, 6u, 0, _SysSchema);
				return _SysSchema != null ? _SysSchema : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891112u, 6u, 0, value);
				SetValue("SysSchema", value);
				_SysSchema = value;
				if(T) IfxTrace.PDExit(446891112u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="DBName"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("DBName")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_DBName")]
		[RefreshProperties(RefreshProperties.All)]
		public string DBName
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891113u);
				if(T) IfxTrace.PDExit1(446891113u,0,tc, 6u, 0, _DBName);
				// Returns "" when unset; stored independently of Database, which is a separate
				// keyword with its own field.
				return _DBName != null ? _DBName : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891114u, 6u, 0, value);
				SetValue("DBName", value);
				_DBName = value;
				if(T) IfxTrace.PDExit(446891114u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TableType"]/*'/>
		[Browsable(false)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("TableType")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TableType")]
		[RefreshProperties(RefreshProperties.All)]
		public string TableType
		{
			// Hidden from property grids by Browsable(false); still reachable through the indexer.
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891115u);
				if(T) IfxTrace.PDExit1(446891115u,0,tc, 6u, 0, _TableType);
				return _TableType != null ? _TableType : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891116u, 6u, 0, value);

				SetValue("TableType", value);
				_TableType = value;
				if(T) IfxTrace.PDExit(446891116u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SchemaList1"]/*'/>
		[Browsable(true)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("SchemaList")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SchemaList")]
		[RefreshProperties(RefreshProperties.All)]
		public string SchemaList
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891117u);
				if(T) IfxTrace.PDExit1(446891117u,0,tc, 6u, 0, _SchemaList);
				// Returns "" when unset.
				return _SchemaList != null ? _SchemaList : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891118u, 6u, 0, value);
				SetValue("SchemaList", value);
				_SchemaList = value;
				if(T) IfxTrace.PDExit(446891118u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="LibraryList"]/*'/>
		[Browsable(true)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("LibraryList")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_LibraryList")]
		[RefreshProperties(RefreshProperties.All)]
		public string LibraryList
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891823u);
				if(T) IfxTrace.PDExit1(446891823u,0,tc, 6u, 0, _LibraryList);
				// Returns "" both for the initial "" and for the null that Reset writes.
				return _LibraryList != null ? _LibraryList : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891824u, 6u, 0, value);
				SetValue("LibraryList", value);
				_LibraryList = value;
				if(T) IfxTrace.PDExit(446891824u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="MapDate"]/*'/>
		[Browsable(false)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("MapDate")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_MapDate")]
		[RefreshProperties(RefreshProperties.All)]
		public int MapDate
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891121u);
				if(T) IfxTrace.PDExit1(446891121u,0,tc, 13u, 0, _MapDate);
				return _MapDate;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891122u, 13u, 0, value);
				// Only 0, 1 and 2 pass; anything else, such as 3 or -1, throws before the
				// dictionary or field changes. MapTime and MapTimestamp use the same rule.
				switch (value) {
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapDate");
				}
				SetValue("MapDate", value);
				_MapDate = value;
				if(T) IfxTrace.PDExit(446891122u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="MapTime1"]/*'/>
		[DisplayName("MapTime")]
		[Browsable(false)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_MapTime")]
		[RefreshProperties(RefreshProperties.All)]
		public int MapTime
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891123u);
				if(T) IfxTrace.PDExit1(446891123u,0,tc, 13u, 0, _MapTime);
				return _MapTime;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891124u, 13u, 0, value);
				// Same 0 to 2 range as MapDate; the value is checked before SetValue, so a
				// rejected value leaves the old one in place.
				switch (value) {
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapTime");
				}
				SetValue("MapTime", value);
				_MapTime = value;
				if(T) IfxTrace.PDExit(446891124u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="MapTimestamp1"]/*'/>
		[Browsable(false)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("MapTimestamp")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_MapTimestamp")]
		[RefreshProperties(RefreshProperties.All)]
		public int MapTimestamp
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891125u);
				if(T) IfxTrace.PDExit1(446891125u,0,tc, 13u, 0, _MapTimestamp);
				return _MapTimestamp;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891126u, 13u, 0, value);
				// Same 0 to 2 range as MapDate and MapTime.
				switch (value) {
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapTimestamp");
				}
				SetValue("MapTimestamp", value);
				_MapTimestamp = value;
				if(T) IfxTrace.PDExit(446891126u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="StaticLatch1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("StaticLatch")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_StaticLatch")]
		[RefreshProperties(RefreshProperties.All)]
		public int StaticLatch
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891162u);
				if(T) IfxTrace.PDExit1(446891162u,0,tc, 13u, 0, _StaticLatch);
				return _StaticLatch;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891163u, 13u, 0, value);

				// No range check; any int is stored as text and kept in the field.
				SetValue("StaticLatch", value);
				_StaticLatch = value;
				if(T) IfxTrace.PDExit(446891163u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Graphic"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Graphic")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Graphic")]
		[RefreshProperties(RefreshProperties.All)]
		public int Graphic
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891127u);
				if(T) IfxTrace.PDExit1(446891127u,0,tc, 13u, 0, _Graphic);
				return _Graphic;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891128u, 13u, 0, value);

				// No range check, unlike the Map* keywords.
				SetValue("Graphic", value);
				_Graphic = value;
				if(T) IfxTrace.PDExit(446891128u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ConvertToLong1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("ConvertToLong")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConvertToLong")]
		[RefreshProperties(RefreshProperties.All)]
		public int ConvertToLong
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891119u);
				if(T) IfxTrace.PDExit1(446891119u,0,tc, 13u, 0, _ConvertToLong);
				return _ConvertToLong;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891120u, 13u, 0, value);

				// No range check; Reset restores 0.
				SetValue("ConvertToLong", value);
				_ConvertToLong = value;
				if(T) IfxTrace.PDExit(446891120u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Authentication"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Authentication")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Authentication")]
		[RefreshProperties(RefreshProperties.All)]
		public string Authentication
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891103u);
				if(T) IfxTrace.PDExit1(446891103u,0,tc, 6u, 0, _Authentication);
				// Returns "" while unset. After ClientEncAlg is set, this reads "SERVER_ENCRYPT"
				// because that setter writes the field directly.
				return _Authentication != null ? _Authentication : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891104u, 6u, 0, value);

				// While a ClientEncAlg value is held, only "SERVER_ENCRYPT" in any case is
				// accepted: "server_encrypt" passes, anything else throws. The test reads the raw
				// field, so once ClientEncAlg has been removed and its field reset to null, any
				// value is allowed again.
				if (null != _ClientEncAlg &&
					!value.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
				{
					if (T) IfxTrace.PDData2(446891104u, 10u, 6u, 0,
						"ClientEncAlg", 6u, 0, _ClientEncAlg);
					if (T) IfxTrace.PDData2(446891104u, 11u, 6u, 0,
						"Authentication", 6u, 0, value);
					throw ADP.InvalidConnectionOption("Authentication");
				}
				SetValue("Authentication", value);
				_Authentication = value;
				// Marks Authentication as chosen by the caller, so a later Remove of ClientEncAlg
				// leaves it in place. PerformAction's ClientEncAlg branch also assigns through
				// this property and so raises the flag too.
				bManSet_Authentication = true;
				if(T) IfxTrace.PDExit(446891104u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Instance"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Instance")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Instance")]
		[RefreshProperties(RefreshProperties.All)]
		public string Instance
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891273u);
				if(T) IfxTrace.PDExit1(446891273u,0,tc, 6u, 0, _Instance);
				return _Instance != null ? _Instance : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891274u, 6u, 0, value);

				// Free text, no validation; Reset sets the field back to null, which reads as "".
				SetValue("Instance", value);
				_Instance = value;
				if(T) IfxTrace.PDExit(446891274u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="API_Interrupt"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Interrupt")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Interrupt")]
		[RefreshProperties(RefreshProperties.All)]
		public int Interrupt
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891275u);
				if(T) IfxTrace.PDExit1(446891275u,0,tc, 13u, 0, _Interrupt);
				return _Interrupt;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891276u, 13u, 0, value);

				// No range check; Reset restores 0.
				SetValue("Interrupt", value);
				_Interrupt = value;
				if(T) IfxTrace.PDExit(446891276u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ServerType"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
		[DisplayName("ServerType")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ServerType")]
		[RefreshProperties(RefreshProperties.All)]
		public string ServerType
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891329u);
				if(T) IfxTrace.PDExit1(446891329u,0,tc, 6u, 0, _ServerType);
				// Returned without null mapping because the initializer and Reset both write ""
				// and SetValue rejects a null assignment.
				return _ServerType;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891330u, 6u, 0, value);

				SetValue("ServerType", value);
				_ServerType = value;
				if(T) IfxTrace.PDExit(446891330u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="HostVarParameters"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("HostVarParameters")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_HostVarParameters")]
		[RefreshProperties(RefreshProperties.All)]
		public bool HostVarParameters
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891394u);
				if(T) IfxTrace.PDExit1(446891394u,0,tc, 34u, 0, _HostVarParameters);
				// Defaults to false, restored by Reset.
				return _HostVarParameters;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891395u, 34u, 0, value);

				SetValue("HostVarParameters", value);
				_HostVarParameters = value;
				if(T) IfxTrace.PDExit(446891395u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientEncAlg"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("ClientEncAlg")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ClientEncAlg")]
		[RefreshProperties(RefreshProperties.All)]
		public string ClientEncAlg
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891341u);
				if(T) IfxTrace.PDExit1(446891341u,0,tc, 6u, 0, _ClientEncAlg);
				// Returns "" while unset; the Authentication checks here and in PerformAction
				// treat "" and null differently, one by length and one by null test.
				return _ClientEncAlg != null ? _ClientEncAlg : "";
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891342u, 6u, 0, value);

				// Allowed only when Authentication is unset, meaning a null field, or already
				// equals "SERVER_ENCRYPT" in any case; for any other Authentication value nothing
				// is stored and the call throws.
				if (null != _Authentication &&
					!_Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
				{
					if (T) IfxTrace.PDData2(446891342u, 10u, 6u, 0,
						"ClientEncAlg", 6u, 0, value);
					if (T) IfxTrace.PDData2(446891342u, 11u, 6u, 0,
						"Authentication", 6u, 0, _Authentication);
					throw ADP.InvalidConnectionOption("ClientEncAlg");
				}
				SetValue("ClientEncAlg", value);
				_ClientEncAlg = value;
				// Forces Authentication to SERVER_ENCRYPT in both the dictionary and the field
				// without going through the Authentication property, so bManSet_Authentication
				// keeps its value. Remove relies on this to tell an Authentication implied here
				// from one the caller chose.
				SetValue("Authentication", "SERVER_ENCRYPT");
				_Authentication = "SERVER_ENCRYPT";
				if(T) IfxTrace.PDExit(446891342u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="DelimIdent"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("DelimIdent")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_DelimIdent")]
		[RefreshProperties(RefreshProperties.All)]
		public bool DelimIdent
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891277u);
				if(T) IfxTrace.PDExit1(446891277u,0,tc, 34u, 0, _DelimIdent);
				return _DelimIdent;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891278u, 34u, 0, value);

				// Defaults to true, restored by Reset.
				SetValue("DelimIdent", value);
				_DelimIdent = value;
				if(T) IfxTrace.PDExit(446891278u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="executionMode"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("executionMode")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_executionMode")]
		[RefreshProperties(RefreshProperties.All)]
		public string executionMode
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891370u);
				if(T) IfxTrace.PDExit1(446891370u,0,tc, 6u, 0, _executionMode);
				// Returns the field directly; it starts as "DYNAMIC" and can never be null because
				// SetValue rejects null.
				return _executionMode;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891371u, 6u, 0, value);

				SetValue("executionMode", value);
				_executionMode = value;
				if(T) IfxTrace.PDExit(446891371u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="captureMode"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("captureMode")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_captureMode")]
		[RefreshProperties(RefreshProperties.All)]
		public string captureMode
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891372u);
				if(T) IfxTrace.PDExit1(446891372u,0,tc, 6u, 0, _captureMode);
				// Starts as "OFF"; any non-null text is accepted.
				return _captureMode;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891373u, 6u, 0, value);

				SetValue("captureMode", value);
				_captureMode = value;
				if(T) IfxTrace.PDExit(446891373u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="pureQueryXML"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("pureQueryXML")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_pureQueryXML")]
		[RefreshProperties(RefreshProperties.All)]
		public string pureQueryXML
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891374u);
				if(T) IfxTrace.PDExit1(446891374u,0,tc, 6u, 0, _pureQueryXML);
				// Starts as ""; no check that the text names anything.
				return _pureQueryXML;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891375u, 6u, 0, value);

				SetValue("pureQueryXML", value);
				_pureQueryXML = value;
				if(T) IfxTrace.PDExit(446891375u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="traceFile"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("traceFile")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_traceFile")]
		[RefreshProperties(RefreshProperties.All)]
		public string traceFile
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891376u);
				if(T) IfxTrace.PDExit1(446891376u,0,tc, 6u, 0, _traceFile);
				// Starts as ""; no validation.
				return _traceFile;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891377u, 6u, 0, value);

				SetValue("traceFile", value);
				_traceFile = value;
				if(T) IfxTrace.PDExit(446891377u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="allowDynamicSQL"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("allowDynamicSQL")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_allowDynamicSQL")]
		[RefreshProperties(RefreshProperties.All)]
		public bool allowDynamicSQL
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891776u);
				if(T) IfxTrace.PDExit1(446891776u,0,tc, 6u, 0, _allowDynamicSQL);
				return _allowDynamicSQL;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891777u, 6u, 0, value);

				// On the indexer path the value has already passed ConvertToBoolean, so text such
				// as "yes" or "on" ends up here as true.
				SetValue("allowDynamicSQL", value);
				_allowDynamicSQL = value;
				if(T) IfxTrace.PDExit(446891777u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="capturedOnly"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("capturedOnly")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_capturedOnly")]
		[RefreshProperties(RefreshProperties.All)]
		public bool capturedOnly
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891778u);
				if(T) IfxTrace.PDExit1(446891778u,0,tc, 6u, 0, _capturedOnly);
				return _capturedOnly;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891779u, 6u, 0, value);

				// Defaults to false; Reset restores false.
				SetValue("capturedOnly", value);
				_capturedOnly = value;
				if(T) IfxTrace.PDExit(446891779u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="enableDynamicSQLReplacement"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("enableDynamicSQLReplacement")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_enableDynamicSQLReplacement")]
		[RefreshProperties(RefreshProperties.All)]
		public bool enableDynamicSQLReplacement
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891780u);
				if(T) IfxTrace.PDExit1(446891780u,0,tc, 6u, 0, _enableDynamicSQLReplacement);
				return _enableDynamicSQLReplacement;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891781u, 6u, 0, value);

				// Defaults to false; no validation.
				SetValue("enableDynamicSQLReplacement", value);
				_enableDynamicSQLReplacement = value;
				if(T) IfxTrace.PDExit(446891781u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="maxNonParmSQL"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("maxNonParmSQL")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_maxNonParmSQL")]
		[RefreshProperties(RefreshProperties.All)]
		public int maxNonParmSQL
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891782u);
				if(T) IfxTrace.PDExit1(446891782u,0,tc, 6u, 0, _maxNonParmSQL);
				return _maxNonParmSQL;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891783u, 6u, 0, value);

				// No range check; the default -1 is restored by Reset.
				SetValue("maxNonParmSQL", value);
				_maxNonParmSQL = value;
				if(T) IfxTrace.PDExit(446891783u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="sqlLiteralSubstitution"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("sqlLiteralSubstitution")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_sqlLiteralSubstitution")]
		[RefreshProperties(RefreshProperties.All)]
		public string sqlLiteralSubstitution
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891784u);
				if(T) IfxTrace.PDExit1(446891784u,0,tc, 6u, 0, _sqlLiteralSubstitution);
				return _sqlLiteralSubstitution;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891785u, 6u, 0, value);

				// Stores the value exactly as given. Only the indexer path upper-cases, so a
				// lower-case value set through this property stays lower case while the same value
				// set through the indexer is stored in capitals.
				SetValue("sqlLiteralSubstitution", value);
				_sqlLiteralSubstitution = value;
				if(T) IfxTrace.PDExit(446891785u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="traceLevel"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("traceLevel")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_traceLevel")]
		[RefreshProperties(RefreshProperties.All)]
		public string traceLevel
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891786u);
				if(T) IfxTrace.PDExit1(446891786u,0,tc, 6u, 0, _traceLevel);
				// Starts as "OFF"; any non-null text is accepted.
				return _traceLevel;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891787u, 6u, 0, value);

				SetValue("traceLevel", value);
				_traceLevel = value;
				if(T) IfxTrace.PDExit(446891787u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="propertiesGroupId"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("propertiesGroupId")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_propertiesGroupId")]
		[RefreshProperties(RefreshProperties.All)]
		public string propertiesGroupId
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891788u);
				if(T) IfxTrace.PDExit1(446891788u,0,tc, 6u, 0, _propertiesGroupId);
				// Starts as ""; no validation.
				return _propertiesGroupId;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891789u, 6u, 0, value);

				SetValue("propertiesGroupId", value);
				_propertiesGroupId = value;
				if(T) IfxTrace.PDExit(446891789u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="pureQueryXmlRepository"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("pureQueryXmlRepository")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_pureQueryXmlRepository")]
		[RefreshProperties(RefreshProperties.All)]
		public string pureQueryXmlRepository
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891790u);
				if(T) IfxTrace.PDExit1(446891790u,0,tc, 6u, 0, _pureQueryXmlRepository);
				// Starts as ""; no validation.
				return _pureQueryXmlRepository;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891791u, 6u, 0, value);

				SetValue("pureQueryXmlRepository", value);
				_pureQueryXmlRepository = value;
				if(T) IfxTrace.PDExit(446891791u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="repositoryRequired"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("repositoryRequired")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_repositoryRequired")]
		[RefreshProperties(RefreshProperties.All)]
		public string repositoryRequired
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891792u);
				if(T) IfxTrace.PDExit1(446891792u,0,tc, 6u, 0, _repositoryRequired);
				// Held as text, not converted to a boolean; starts as "".
				return _repositoryRequired;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891793u, 6u, 0, value);

				SetValue("repositoryRequired", value);
				_repositoryRequired = value;
				if(T) IfxTrace.PDExit(446891793u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="CodePage"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("CodePage")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CodePage")]
		[RefreshProperties(RefreshProperties.All)]
		public int CodePage
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891378u);
				if(T) IfxTrace.PDExit1(446891378u,0,tc, 13u, 0, _CodePage);
				return _CodePage;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891379u, 13u, 0, value);

				// No validation of the number; Reset restores 0.
				SetValue("CodePage", value);
				_CodePage = value;
				if(T) IfxTrace.PDExit(446891379u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="WalletID"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("WalletID")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_WalletID")]
		[RefreshProperties(RefreshProperties.All)]
		public string WalletID
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891380u);
				if(T) IfxTrace.PDExit1(446891380u,0,tc, 6u, 0, _WalletID);
				// Returned directly; starts as "", and Reset also writes "".
				return _WalletID;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891381u, 6u, 0, value);

				SetValue("WalletID", value);
				_WalletID = value;
				if(T) IfxTrace.PDExit(446891381u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="WalletPwd"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("WalletPwd")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_WalletPwd")]
		[RefreshProperties(RefreshProperties.All)]
		public string WalletPwd
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891382u);
				// The trace shows a mask while the real value is returned.
				if(T) IfxTrace.PDExit1(446891382u,0,tc, 6u, 0, "******");
				return _WalletPwd;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// Entry trace is given a mask, not the incoming value.
				if (T) IfxTrace.PDEntry1(446891383u, 6u, 0, "******");

				SetValue("WalletPwd", value);
				_WalletPwd = value;
				if(T) IfxTrace.PDExit(446891383u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TrustedContextSystemUserID"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("TrustedContextSystemUserID")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TrustedContextSystemUserID")]
		[RefreshProperties(RefreshProperties.All)]
		public string TrustedContextSystemUserID
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891555u);
				if(T) IfxTrace.PDExit1(446891555u,0,tc, 6u, 0, _TrustedContextSystemUserID);
				// Starts as ""; reachable through its long spaced alias and a short alias as well
				// as this name.
				return _TrustedContextSystemUserID;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891556u, 6u, 0, value);

				SetValue("TrustedContextSystemUserID", value);
				_TrustedContextSystemUserID = value;
				if(T) IfxTrace.PDExit(446891556u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TrustedContextSystemPassword"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("TrustedContextSystemPassword")]
		[PasswordPropertyText(true)]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TrustedContextSystemPassword")]
		[RefreshProperties(RefreshProperties.All)]
		public string TrustedContextSystemPassword
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891557u);
				// Masked in the trace, returned unmasked to the caller.
				if(T) IfxTrace.PDExit1(446891557u,0,tc, 6u, 0, "******");
				return _TrustedContextSystemPassword;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// Entry trace is given a mask, not the incoming value.
				if (T) IfxTrace.PDEntry1(446891558u, 6u, 0, "******");

				SetValue("TrustedContextSystemPassword", value);
				_TrustedContextSystemPassword = value;
				if(T) IfxTrace.PDExit(446891558u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TrustedContextUserRegistryName"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("TrustedContextUserRegistryName")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TrustedContextUserRegistryName")]
		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		public string TrustedContextUserRegistryName
		{
			// Hidden from property grids by Browsable(false); still accepted from connection
			// strings under three spellings.
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891825u);
				if(T) IfxTrace.PDExit1(446891825u,0,tc, 6u, 0, _TrustedContextUserRegistryName);
				return _TrustedContextUserRegistryName;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891826u, 6u, 0, value);
				SetValue("TrustedContextUserRegistryName", value);
				_TrustedContextUserRegistryName = value;
				if(T) IfxTrace.PDExit(446891826u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Security"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("Security")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Security")]
		[RefreshProperties(RefreshProperties.All)]
		public string Security
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891356u);
				if(T) IfxTrace.PDExit1(446891356u,0,tc, 6u, 0, _Security);
				return _Security;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891355u, 6u, 0, value);
				// Free text, no validation.
				SetValue("Security", value);
				_Security = value;
				if(T) IfxTrace.PDExit(446891355u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SSLClientKeystoredb"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("SSLClientKeystoredb")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SSLClientKeystoredb")]
		[RefreshProperties(RefreshProperties.All)]
		public string SSLClientKeystoredb
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891361u);
				if(T) IfxTrace.PDExit1(446891361u,0,tc, 6u, 0, _SSLClientKeystoredb);
				return _SSLClientKeystoredb;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891360u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("SSLClientKeystoredb", value);
				_SSLClientKeystoredb = value;
				if(T) IfxTrace.PDExit(446891360u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SSLClientKeystash"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("SSLClientKeystash")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SSLClientKeystash")]
		[RefreshProperties(RefreshProperties.All)]
		public string SSLClientKeystash
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891363u);
				if(T) IfxTrace.PDExit1(446891363u,0,tc, 6u, 0, _SSLClientKeystash);
				return _SSLClientKeystash;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891362u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("SSLClientKeystash", value);
				_SSLClientKeystash = value;
				if(T) IfxTrace.PDExit(446891362u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SSLClientLabel"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("SSLClientLabel")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SSLClientLabel")]
		[RefreshProperties(RefreshProperties.All)]
		public string SSLClientLabel
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891365u);
				if(T) IfxTrace.PDExit1(446891365u,0,tc, 6u, 0, _SSLClientLabel);
				return _SSLClientLabel;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891364u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("SSLClientLabel", value);
				_SSLClientLabel = value;
				if(T) IfxTrace.PDExit(446891364u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SSLClientKeystoreDBPassword"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[DisplayName("SSLClientKeystoreDBPassword")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SSLClientKeystoreDBPassword")]
		[RefreshProperties(RefreshProperties.All)]
		public string SSLClientKeystoreDBPassword
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891367u);
				// Masked in the trace, returned unmasked to the caller.
				if(T) IfxTrace.PDExit1(446891367u,0,tc, 6u, 0, "******");
				return _SSLClientKeystoreDBPassword;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// Entry trace is given a mask, not the incoming value.
				if (T) IfxTrace.PDEntry1(446891366u, 6u, 0, "******");
				SetValue("SSLClientKeystoreDBPassword", value);
				_SSLClientKeystoreDBPassword = value;
				if(T) IfxTrace.PDExit(446891366u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ConcurrentAccessResolution1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("ConcurrentAccessResolution")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConcurrentAccessResolution")]
		[RefreshProperties(RefreshProperties.All)]
		public string ConcurrentAccessResolution
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891369u);
				if(T) IfxTrace.PDExit1(446891369u,0,tc, 6u, 0, _ConcurrentAccessResolution);
				return _ConcurrentAccessResolution;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891368u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ConcurrentAccessResolution", value);
				_ConcurrentAccessResolution = value;
				if(T) IfxTrace.PDExit(446891368u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="StatementConcentrator"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("StatementConcentrator")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_StatementConcentrator")]
		[RefreshProperties(RefreshProperties.All)]
		public string StatementConcentrator
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891406u);
				if(T) IfxTrace.PDExit1(446891406u,0,tc, 6u, 0, _StatementConcentrator);
				return _StatementConcentrator;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891407u, 6u, 0, value);
				// Accepts "off" or "literals" in any case (current-culture comparison) and the
				// empty string; null and any other text throw. For example "LITERALS" passes and
				// "on" throws. An empty string is stored as a value, so the keyword stays in the
				// dictionary.
				if (null == value ||
					(!value.Equals("off", StringComparison.CurrentCultureIgnoreCase) &&
					!value.Equals("literals", StringComparison.CurrentCultureIgnoreCase) &&
					0 < value.Length)
					)
					throw ADP.InvalidConnectionOption("StatementConcentrator");
				SetValue("StatementConcentrator", value);
				_StatementConcentrator = value;
				if(T) IfxTrace.PDExit(446891407u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="DisableCursorHold"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("DisableCursorHold")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_DisableCursorHold")]
		[RefreshProperties(RefreshProperties.All)]
		public bool DisableCursorHold
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891408u);
				if(T) IfxTrace.PDExit1(446891408u,0,tc, 34u, 0, _DisableCursorHold);
				return _DisableCursorHold;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891409u, 34u, 0, value);
				// Defaults to false; no validation.
				SetValue("DisableCursorHold", value);
				_DisableCursorHold = value;
				if(T) IfxTrace.PDExit(446891409u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="RetrieveXmlInBinaryFormat"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("RetrieveXmlInBinaryFormat")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
		[RefreshProperties(RefreshProperties.All)]
		public bool RetrieveXmlInBinaryFormat
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891416u);
				if(T) IfxTrace.PDExit1(446891416u,0,tc, 34u, 0, _RetrieveXmlInBinaryFormat);
				return _RetrieveXmlInBinaryFormat;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891417u, 34u, 0, value);

				// Defaults to false; no validation.
				SetValue("RetrieveXmlInBinaryFormat", value);
				_RetrieveXmlInBinaryFormat = value;
				if(T) IfxTrace.PDExit(446891417u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SkipSynonymProcessing"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("SkipSynonymProcessing")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SkipSynonymProcessing")]
		[RefreshProperties(RefreshProperties.All)]
		public bool SkipSynonymProcessing
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891422u);
				if(T) IfxTrace.PDExit1(446891422u,0,tc, 34u, 0, _SkipSynonymProcessing);
				return _SkipSynonymProcessing;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891423u, 34u, 0, value);

				// Defaults to true, and Reset restores true.
				SetValue("SkipSynonymProcessing", value);
				_SkipSynonymProcessing = value;
				if(T) IfxTrace.PDExit(446891423u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="DB2Explain"]/*'/>
		[DisplayName("DB2Explain")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_DB2Explain")]
		[RefreshProperties(RefreshProperties.All)]
		public string DB2Explain
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891433u);
				if(T) IfxTrace.PDExit1(446891433u,0,tc, 6u, 0, _DB2Explain);
				return _DB2Explain;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891434u, 6u, 0, value);

				// Accepts "off", "snapshot", "table" or "snapshotandtable" in any case, or the
				// empty string; null or any other text throws before anything is stored.
				if (null == value ||
					(!value.Equals("off", StringComparison.CurrentCultureIgnoreCase) &&
					!value.Equals("snapshot", StringComparison.CurrentCultureIgnoreCase) &&
					!value.Equals("table", StringComparison.CurrentCultureIgnoreCase) &&
					!value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase) &&
					0 < value.Length))
					throw ADP.InvalidConnectionOption("DB2Explain");
				SetValue("DB2Explain", value);
				_DB2Explain = value;
				if(T) IfxTrace.PDExit(446891434u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientAccountingString"]/*'/>
		[DisplayName("ClientAccountingString")]
		[ResDescriptionAttribute("IfxConnection_ClientAccountingInformation")]
		[RefreshProperties(RefreshProperties.All)]
		public string ClientAccountingString
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891438u);
				if(T) IfxTrace.PDExit1(446891438u,0,tc, 6u, 0, _ClientAccountingString);
				return _ClientAccountingString;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891439u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ClientAccountingString", value);
				_ClientAccountingString = value;
				if(T) IfxTrace.PDExit(446891439u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientApplicationName"]/*'/>
		[DisplayName("ClientApplicationName")]
		[ResDescriptionAttribute("IfxConnection_ClientApplicationInformation")]
		[RefreshProperties(RefreshProperties.All)]
		public string ClientApplicationName
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891440u);
				if(T) IfxTrace.PDExit1(446891440u,0,tc, 6u, 0, _ClientApplicationName);
				return _ClientApplicationName;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891441u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ClientApplicationName", value);
				_ClientApplicationName = value;
				if(T) IfxTrace.PDExit(446891441u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientUserID"]/*'/>
		[DisplayName("ClientUserID")]
		[ResDescriptionAttribute("IfxConnection_ClientUser")]
		[RefreshProperties(RefreshProperties.All)]
		public string ClientUserID
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891442u);
				if(T) IfxTrace.PDExit1(446891442u,0,tc, 6u, 0, _ClientUserID);
				return _ClientUserID;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891443u, 6u, 0, value);
				// Separate from UserID: this keyword has its own field and canonical name, and
				// setting one does not affect the other.
				SetValue("ClientUserID", value);
				_ClientUserID = value;
				if(T) IfxTrace.PDExit(446891443u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientWorkstationName"]/*'/>
		[DisplayName("ClientWorkstationName")]
		[ResDescriptionAttribute("IfxConnection_ClientWorkStation")]
		[RefreshProperties(RefreshProperties.All)]
		public string ClientWorkstationName
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891444u);
				if(T) IfxTrace.PDExit1(446891444u,0,tc, 6u, 0, _ClientWorkstationName);
				return _ClientWorkstationName;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891445u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ClientWorkstationName", value);
				_ClientWorkstationName = value;
				if(T) IfxTrace.PDExit(446891445u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ProgramId"]/*'/>
		[DisplayName("ProgramId")]
		[ResDescriptionAttribute("IfxConnection_ClientProgramID")]
		[RefreshProperties(RefreshProperties.All)]
		public string ProgramId
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891446u);
				if(T) IfxTrace.PDExit1(446891446u,0,tc, 6u, 0, _ProgramId);
				return _ProgramId;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891447u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ProgramId", value);
				_ProgramId = value;
				if(T) IfxTrace.PDExit(446891447u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ProgramName"]/*'/>
		[DisplayName("ProgramName")]
		[ResDescriptionAttribute("IfxConnection_ClientProgramName")]
		[RefreshProperties(RefreshProperties.All)]
		public string ProgramName
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891448u);
				if(T) IfxTrace.PDExit1(446891448u,0,tc, 6u, 0, _ProgramName);
				return _ProgramName;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891449u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ProgramName", value);
				_ProgramName = value;
				if(T) IfxTrace.PDExit(446891449u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SessionTimeZone"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SessionTimeZone")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SessionTimeZone")]
		public string SessionTimeZone
		{
			// Write-only property: there is no getter, so the value is read back only through the
			// indexer, TryGetValue or Values. Null and any text that
			// IfxDateTimeOffset.IsValidOffset rejects throw before anything is stored.
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891451u, 6u, 0, value);
				if (null == value || !IfxDateTimeOffset.IsValidOffset(value))
				{
					throw ADP.InvalidConnectionOption("SessionTimeZone");
				}
				SetValue("SessionTimeZone", value);
				_SessionTimeZone = value;
				if(T) IfxTrace.PDExit(446891451u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="InternalProperty9"]/*'/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InternalProperty9
		{
			// No tracing here. Hidden from property grids and from designer serialization,
			// otherwise the same store-then-assign pattern as the other keywords.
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

		/// <include file='overview.xml' path='doc_members/member[@name="CurrentSQLID"]/*'/>
		[DisplayName("CurrentSQLID")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CurrentSQLID")]
		[RefreshProperties(RefreshProperties.All)]
		public string CurrentSQLID
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891435u);
				if(T) IfxTrace.PDExit1(446891435u,0,tc, 6u, 0, _CurrentSQLID);
				// Free text; Reset restores "".
				return _CurrentSQLID;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891436u, 6u, 0, value);
				SetValue("CurrentSQLID", value);
				_CurrentSQLID = value;
				if(T) IfxTrace.PDExit(446891436u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="FitHighPrecisionType"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_FitHighPrecisionType")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("FitHighPrecisionType")]
		public string FitHighPrecisionType
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891464u);
				// Returns text produced from the stored enum by nmpUtils, not the string that was
				// assigned.
				string outS = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
				if(T) IfxTrace.PDExit1(446891464u,0,tc, 6u, 0, outS);
				return outS;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891463u, 6u, 0, value);

				// The dictionary keeps the string as given while the field keeps the enum produced
				// by nmpUtils. SetValue runs first, so a null is rejected before any conversion is
				// attempted.
				SetValue("FitHighPrecisionType", value);
				_FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
				if(T) IfxTrace.PDExit(446891463u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TargetPrincipal"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TargetPrincipal")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TargetPrincipal")]
		public string TargetPrincipal
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891470u);
				if(T) IfxTrace.PDExit1(446891470u,0,tc, 6u, 0, _TargetPrincipal);
				return _TargetPrincipal;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891471u, 6u, 0, value);

				// Free text; Reset restores "".
				SetValue("TargetPrincipal", value);
				_TargetPrincipal = value;
				if(T) IfxTrace.PDExit(446891471u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="RetryParameterBindingOnError"]/*'/>
		[DisplayName("RetryParameterBindingOnError")]
		[RefreshProperties(RefreshProperties.All)]
		public bool RetryParameterBindingOnError
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891496u);
				if(T) IfxTrace.PDExit1(446891496u,0,tc, 34u, 0, _RetryParameterBindingOnError);
				// Defaults to true, and Reset restores true.
				return _RetryParameterBindingOnError;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891497u, 34u, 0, value);

				SetValue("RetryParameterBindingOnError", value);
				_RetryParameterBindingOnError = value;
				if(T) IfxTrace.PDExit(446891497u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ConnectNodeNumber"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectNodeNumber")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ConnectNodeNumber")]
		public int ConnectNodeNumber
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891492u);
				if(T) IfxTrace.PDExit1(446891492u,0,tc, 13u, 0, _ConnectNodeNumber);
				return _ConnectNodeNumber;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891493u, 13u, 0, value);

				// No range check; Reset restores 0.
				SetValue("ConnectNodeNumber", value);
				_ConnectNodeNumber = value;
				if(T) IfxTrace.PDExit(446891493u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="CurrentPackageSet"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CurrentPackageSet")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentPackageSet")]
		public string CurrentPackageSet
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891494u);
				if(T) IfxTrace.PDExit1(446891494u,0,tc, 6u, 0, _CurrentPackageSet);
				return _CurrentPackageSet;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891495u, 6u, 0, value);

				// Free text; Reset restores "".
				SetValue("CurrentPackageSet", value);
				_CurrentPackageSet = value;
				if(T) IfxTrace.PDExit(446891495u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="NewPWD"]/*'/>
		[DisplayName("NewPWD")]
		[PasswordPropertyText(true)]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_NewPWD")]
		[RefreshProperties(RefreshProperties.All)]
		public string NewPWD
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891747u);
				// Masked in the trace, returned unmasked to the caller.
				if(T) IfxTrace.PDExit1(446891747u,0,tc, 6u, 0, "******");
				return _NewPWD;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				// Entry trace is given a mask, not the incoming value.
				if (T) IfxTrace.PDEntry1(446891748u, 6u, 0, "******");

				SetValue("NewPWD", value);
				_NewPWD = value;
				if(T) IfxTrace.PDExit(446891748u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="EnableEFCaseSensitivity"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_EnableEFCaseSensitivity")]
		[RefreshProperties(RefreshProperties.All)]
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
		[DisplayName("EnableEFCaseSensitivity")]
		public bool EnableEFCaseSensitivity
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891807u);
				if(T) IfxTrace.PDExit1(446891807u,0,tc, 34u, 0, _EnableEFCaseSensitivity);
				return _EnableEFCaseSensitivity;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891808u, 34u, 0, value);
				// Defaults to false; no validation.
				SetValue("EnableEFCaseSensitivity", value);
				_EnableEFCaseSensitivity = value;
				if(T) IfxTrace.PDExit(446891808u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="ClientCorrelationToken1"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_ClientCorrelationToken")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientCorrelationToken")]
		public string ClientCorrelationToken
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891804u);
				if(T) IfxTrace.PDExit1(446891804u,0,tc, 6u, 0, _ClientCorrelationToken);
				return _ClientCorrelationToken;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891803u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("ClientCorrelationToken", value);
				_ClientCorrelationToken = value;
				if(T) IfxTrace.PDExit(446891803u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="CurrentFunctionPath1"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_CurrentFunctionPath")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentFunctionPath")]
		public string CurrentFunctionPath
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891809u);
				if(T) IfxTrace.PDExit1(446891809u,0,tc, 6u, 0, _CurrentFunctionPath);
				return _CurrentFunctionPath;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891810u, 6u, 0, value);
				// Free text; Reset restores "".
				SetValue("CurrentFunctionPath", value);
				_CurrentFunctionPath = value;
				if(T) IfxTrace.PDExit(446891810u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="SSLServerCertificate1"]/*'/>
		[ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_SSLServerCertificate")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SSLServerCertificate")]
		public string SSLServerCertificate
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891817u);
				if(T) IfxTrace.PDExit1(446891817u,0,tc, 6u, 0, _SSLServerCertificate);
				return _SSLServerCertificate;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891818u, 6u, 0, value);
				// Free text; no check that it names a readable certificate.
				SetValue("SSLServerCertificate", value);
				_SSLServerCertificate = value;
				if(T) IfxTrace.PDExit(446891818u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Db2dumpSQLCodes"]/*'/>
		[DisplayName("Db2dumpSQLCodes")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Db2dumpSQLCodes")]
		[RefreshProperties(RefreshProperties.All)]
		public string Db2dumpSQLCodes
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891821u);
				if(T) IfxTrace.PDExit1(446891821u,0,tc, 6u, 0, _Db2dumpSQLCodes);
				return _Db2dumpSQLCodes;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891822u, 6u, 0, value);
				// Held as text without parsing; Reset restores "".
				SetValue("Db2dumpSQLCodes", value);
				_Db2dumpSQLCodes = value;
				if(T) IfxTrace.PDExit(446891822u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="Db2DumpSQLCodesInterval"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_Db2DumpSQLCodesInterval")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Db2DumpSQLCodesInterval")]
		public string Db2DumpSQLCodesInterval
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891829u);
				if(T) IfxTrace.PDExit1(446891829u,0,tc, 6u, 0, _Db2DumpSQLCodesInterval);
				return _Db2DumpSQLCodesInterval;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891830u, 6u, 0, value);
				// Held as text, not as a number; Reset restores "".
				SetValue("Db2DumpSQLCodesInterval", value);
				_Db2DumpSQLCodesInterval = value;
				if(T) IfxTrace.PDExit(446891830u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="FetchBufferSize"]/*'/>
		[ResDescriptionAttribute("IfxConnectionStringBuilder_FetchBufferSize")]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("FetchBufferSize")]
		public string FetchBufferSize
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891832u);
				// Unlike most getters, the exit trace here carries no value.
				if(T) IfxTrace.PDExit(446891832u,0,tc);
				return _FetchBufferSize;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891833u, 6u, 0, value);
				// Any non-null text replaces the "128K" default; nothing checks its format.
				SetValue("FetchBufferSize", value);
				_FetchBufferSize = value;
				if(T) IfxTrace.PDExit(446891833u,0,tc);
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="TLSVersion"]/*'/>
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TLSVersion")]
		[ResDescriptionAttribute("IfxConnectionStringBuilder_TLSVersion")]
		public string TLSVersion
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446891834u);
				// Exit trace carries no value.
				if(T) IfxTrace.PDExit(446891834u,0,tc);
				return _TLSVersion;
			}
			set
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry1(446891835u, 6u, 0, value);

				// Free text; Reset restores "".
				SetValue("TLSVersion", value);
				_TLSVersion = value;
				if(T) IfxTrace.PDExit(446891835u,0,tc);
			}
		}

		# region IDictionary Members

		/// <include file='overview.xml' path='doc_members/member[@name="M:IfxConnectionStringBuilder.Collections.IDictionary.Remove(Object)"]/*'/>
		public override bool Remove(string keyword)
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry1(446891129u, 6u, 0, keyword);

			// Rejects a null keyword. It then returns true for any recognised keyword, even one
			// that was never set, and false for an unknown keyword without changing anything.
			ADP.CheckArgumentNull(keyword, "keyword");
			Keywords index;
			bool result = false;
			if (_keywords.TryGetValue(keyword, out index))
			{
				// Removing Authentication clears the record that the caller chose it, before the
				// entry and field are dropped.
				if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
				{
					bManSet_Authentication= false;
				}
				// Removes by canonical name because the dictionary holds only canonical spellings,
				// so Remove("uid") drops the "User ID" entry.
				base.Remove(_validKeywords[(int)index]);
				// Once the dictionary entry is gone, the field goes back to its default, so later
				// reads return the default rather than the removed value.
				Reset(index);
				// Removing ClientEncAlg also removes an Authentication value that ClientEncAlg
				// forced, one the caller never chose. Trace: setting the ClientEncAlg property
				// forces SERVER_ENCRYPT with the flag false; Remove("ClientEncAlg") resets
				// _ClientEncAlg to null and then calls Remove("Authentication"). That inner call
				// finds _ClientEncAlg already null, so it does not come back here.
				if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg) &&
					!bManSet_Authentication &&
					null != _Authentication)
				{
					Remove("Authentication");
				}
				// Removing Authentication also removes ClientEncAlg, because ClientEncAlg is only
				// accepted alongside SERVER_ENCRYPT. The inner call then sees _Authentication
				// already null after Reset, so its own Authentication branch does not run and the
				// recursion stops after one level.
				if (keyword.ToLowerInvariant().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication) &&
					null != _ClientEncAlg)
				{
					Remove("ClientEncAlg");
				}
				result = true;
			}
			if (T) IfxTrace.PDExit1(446891129u, 0, tc, 34u, 0, result);
			return result;
		}

		/// <include file='overview.xml' path='doc_members/member[@name="M:IfxConnectionStringBuilder.Collections.IDictionary.ShouldSerialize(Object)"]/*'/>
		public override bool ShouldSerialize(string keyword)
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry1(446891559u, 6u, 0, keyword);

			// True only when the keyword is recognised and its canonical name has an entry in the
			// base dictionary, that is, it was set and not removed. Aliases work:
			// ShouldSerialize("pwd") checks the "Password" entry.
			ADP.CheckArgumentNull(keyword, "keyword");
			Keywords index;
			bool ret = false;
			if (_keywords.TryGetValue(keyword, out index))
			{
				if (base.ShouldSerialize(_validKeywords[(int)index]))
				{
					ret = true;
				}
			}
			if (T) IfxTrace.PDExit1(446891559u, 0, tc, 34u, 0, ret);
			return ret;
		}

		/// <include file='overview.xml' path='doc_members/member[@name="M:IfxConnectionStringBuilder.Collections.IDictionary.ContainsKey(String,Object)"]/*'/>
		public override bool TryGetValue(string keyword,
			out object value)
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry2(446891560u,
				6u, 0, keyword, 6u, 0, null);

			// Trims surrounding whitespace first, so " Database " resolves. A known keyword
			// succeeds and returns its field value, default included; an unknown one returns false
			// with value left null.
			bool ret = false;
			value = null;
			if (null != keyword) {
				keyword = keyword.Trim();
			}
			Keywords index;
			if (_keywords.TryGetValue(keyword, out index))
			{
				value = GetKeywordValue(index);
				ret = true;
			}
			if (T) IfxTrace.PDExit1(446891560u, 0, tc, 34u, 0, ret);
			return ret;
		}

		/// <include file='overview.xml' path='doc_members/member[@name="P:IfxConnectionStringBuilder.Collections.IDictionary.IsFixedSize"]/*'/>
		public override bool IsFixedSize
		{
			// Always true: the set of keywords is fixed by the alias table, and assigning an
			// unknown keyword through the indexer throws instead of adding an entry.
			get {
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890451u);
				if(T) IfxTrace.PDExit1(446890451u,0,tc, 34u, 0, true);
				return true;}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="P:IfxConnectionStringBuilder.Collections.IDictionary.Keys"]/*'/>
		public override ICollection Keys
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890568u);
				// Double-checked lazy creation: the unlocked test skips the lock once the
				// collection exists, and the test inside the lock stops two threads from both
				// building it. The result lists all 89 canonical names in enum order, whether set
				// or not.
				if (null == _keysCollection)
				{
					lock (_keysCollnLockObj)
					{
						if (null == _keysCollection)
						{
							StringCollection keysCollection = new StringCollection();
							keysCollection.AddRange(_validKeywords);
							// Published to the static field only after AddRange has filled the
							// local collection.
							_keysCollection = keysCollection;
						}
					}
				}
				if(T) IfxTrace.PDExit1(446890568u,0,tc, 6u, 0, _keysCollection);
				return _keysCollection;
			}
		}

		/// <include file='overview.xml' path='doc_members/member[@name="P:IfxConnectionStringBuilder.Collections.IDictionary.Values"]/*'/>
		public override ICollection Values
		{
			get
			{
				bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong tc = 0;
				if (T) IfxTrace.PDEntry(446890567u);
				// A new ArrayList per call, with one current value per canonical keyword in the
				// same order as Keys, defaults included for unset keywords. It relies on position
				// i in _validKeywords being the Keywords value i.
				var values = new ArrayList();
				for (int i = 0; i < _validKeywords.Length; i++)
				{
					values.Add(GetKeywordValue((Keywords)i));
				}
				if(T) IfxTrace.PDExit(446890567u,0,tc);
				return values;
			}
		}

		#endregion

		#region ICollection Members

		/// <include file='overview.xml' path='doc_members/member[@name="M:IfxConnectionStringBuilder.Collections.ICollection.Contains(Object)"]/*'/>
		public override bool ContainsKey(string keyword)
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry1(446891101u, 6u, 0, keyword);

			ADP.CheckArgumentNull(keyword, "keyword");
			// Answers whether the keyword is recognised, under any alias and in any case, not
			// whether it is set: ContainsKey("pwd") is true on an empty builder. ShouldSerialize
			// is the check for "currently set".
			bool result = _keywords.ContainsKey(keyword);
			if(T) IfxTrace.PDExit1(446891101u,0,tc, 34u, 0, result);
			return result;
		}

		/// <include file='overview.xml' path='doc_members/member[@name="M:IfxConnectionStringBuilder.Collections.ICollection.Clear"]/*'/>
		public override void Clear()
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry(446891561u);
			// Empties the base dictionary first. Then, once construction has finished, Reset
			// returns every field to its default, so reads match a fresh builder. During
			// construction the base ConnectionString setter also calls Clear while the fields
			// still hold their initializer values, so the loop is skipped.
			base.Clear();

			if( _bDoneConstructor ) {
				for (int i = 0; i < _validKeywords.Length; ++i)
				{
					Reset((Keywords)i);
				}
			}

			if(T) IfxTrace.PDExit(446891561u,0,tc);
		}

		#endregion

		/// <summary>
		/// Restores one field to its default through PerformAction's Reset branch. It does not
		/// touch the base dictionary, so each caller removes the entry itself.
		/// </summary>
		private void Reset(Keywords index)
		{
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry1(446826026u, 6u, 0, index);

			PerformAction(index, null, ActionType.Reset);
			if(T) IfxTrace.PDExit(446826026u,0,tc);
		}

		/// <summary>
		/// Read path shared by the indexer getter, TryGetValue and Values; it returns the field
		/// value, or the default when unset.
		/// </summary>
		private object GetKeywordValue(Keywords index)
		{
			return PerformAction(index, null, ActionType.GetKeywordValue);
		}

		/// <summary>
		/// Central dispatch on keyword and action. SetKeyword converts the value and assigns the
		/// public property, so validation, SetValue and the field update all happen there.
		/// GetKeywordValue returns the field. Reset writes the default and leaves the dictionary
		/// alone. Each keyword must have a case here or reads and resets of it throw.
		/// </summary>
		private object PerformAction(Keywords index, object value, ActionType action)
		{
			// For the five password-like keywords the traced value is replaced by a mask;
			// MaskedValue feeds only the entry trace, and the real value is still what the cases
			// receive.
			object MaskedValue = value;
			if ((index == Keywords.Password) ||
				(index == Keywords.TrustedContextSystemPassword) ||
				(index == Keywords.NewPWD) ||
				(index == Keywords.WalletPwd) ||
				(index == Keywords.SSLClientKeystoreDBPassword)
				)
			{
				MaskedValue = "******";
			}
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry3(446825566u, 6u, 0, index.ToString(), 6u, 0, MaskedValue, 6u, 0, action.ToString());

			// The finally block writes the exit trace on every path, including the early returns
			// and exceptions raised by conversion or validation.
			try {
				switch (index)
				{

				case Keywords.Database:
					if (ActionType.SetKeyword == action)
					{
						// The indexer never passes null here because it turns null into Remove;
						// ConvertToString would throw on null anyway.
						Database = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						// Reads the field directly rather than through the property, so no
						// property trace record is written on this path.
						return null != _Database ? _Database : "";
					}
					else
					{
						// String fields without an initializer are reset to null, not ""; the
						// getters hide the difference.
						_Database = null;
					}
					break;
				case Keywords.User_ID:
					if (ActionType.SetKeyword == action)
					{
						UserID = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _UserID ? _UserID : "";
					}
					else
					{
						_UserID = null;
					}
					break;
				case Keywords.Password:
					if (ActionType.SetKeyword == action)
					{
						Password = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _Password ? _Password : "";
					}
					else
					{
						_Password = null;
					}
					break;
				case Keywords.Server:
					if (ActionType.SetKeyword == action)
					{
						Server = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _Server ? _Server : "";
					}
					else
					{
						_Server = null;
					}
					break;

				case Keywords.Pooling:
					if (ActionType.SetKeyword == action)
					{
						// For example "no", "off", "0", 0 and false all give false, while the int
						// 2 throws from ConvertToBoolean before the property is reached.
						Pooling = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _Pooling;
					}
					else
					{
						_Pooling = true;
					}
					break;
				case Keywords.MinPoolSize:
					if (ActionType.SetKeyword == action)
					{
						// Conversion happens before the property's range check, so "-1" converts
						// and then throws InvalidConnectionOption, while "abc" throws
						// FormatException from Convert.ToInt32.
						MinPoolSize = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _MinPoolSize;
					}
					else
					{
						_MinPoolSize = 0;
					}
					break;
				case Keywords.MaxPoolSize:
					if (ActionType.SetKeyword == action)
					{
						MaxPoolSize = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _MaxPoolSize;
					}
					else
					{
						_MaxPoolSize = 0;
					}
					break;
				case Keywords.ConnectionReset:
					if (ActionType.SetKeyword == action)
					{
						ConnectionReset = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConnectionReset;
					}
					else
					{
						_ConnectionReset = false;
					}
					break;
				case Keywords.ConnectionLifetime:
					if (ActionType.SetKeyword == action)
					{
						ConnectionLifeTime = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConnectionLifetime;
					}
					else
					{
						// Reset restores 60, matching the field initializer.
						_ConnectionLifetime = 60;
					}
					break;
				case Keywords.Enlist:
					if (ActionType.SetKeyword == action)
					{
						Enlist = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _Enlist;
					}
					else
					{
						_Enlist = true;
					}
					break;
				case Keywords.StaticLatch:
					if (ActionType.SetKeyword == action)
					{
						StaticLatch = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _StaticLatch;
					}
					else
					{
						_StaticLatch = 0;
					}
					break;
				case Keywords.Graphic:
					if (ActionType.SetKeyword == action)
					{
						Graphic = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _Graphic;
					}
					else
					{
						_Graphic = 0;
					}
					break;
				case Keywords.ConvertToLong:
					if (ActionType.SetKeyword == action)
					{
						ConvertToLong = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConvertToLong;
					}
					else
					{
						_ConvertToLong = 0;
					}
					break;
				case Keywords.PersistSecurityInfo:
					if (ActionType.SetKeyword == action)
					{
						PersistSecurityInfo = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _PersistSecurityInfo;
					}
					else
					{
						_PersistSecurityInfo = false;
					}
					break;

				case Keywords.ConnStrPwdEncrypt:
					if (ActionType.SetKeyword == action)
					{
						ConnStrPwdEncrypt = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConnStrPwdEncrypt;
					}
					else
					{
						_ConnStrPwdEncrypt = true;
					}
					break;
				case Keywords.EnsureDefaultDFRM:
					if (ActionType.SetKeyword == action)
					{
						EnsureDefaultDFRM = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _EnsureDefaultDFRM;
					}
					else
					{
						_EnsureDefaultDFRM = false;
					}
					break;

				case Keywords.Connect_Timeout:
					if (ActionType.SetKeyword == action)
					{
						// Tries an integer conversion first and, after any exception, retries as a
						// double truncated toward zero: "2.5" fails Convert.ToInt32 with
						// FormatException, converts to 2.5 and is assigned as 2. The catch also
						// traps the setter's own range exception, so 40000 is rejected twice, the
						// second time from inside the catch.
						try {
							Connect_Timeout = ConvertToInt32(value);
						}
						catch {
							Connect_Timeout = (int)ConvertToDouble(value);
						}
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConnectTimeout;
					}
					else
					{
						_ConnectTimeout = 0;
					}
					break;

				case Keywords.QueryTimeout:
					if (ActionType.SetKeyword == action)
					{
						QueryTimeout = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _QueryTimeout;
					}
					else
					{
						// Reset restores -1, the value the QueryTimeout setter would refuse.
						_QueryTimeout = -1;
					}
					break;

				case Keywords.IsolationLevel:
					if (ActionType.SetKeyword == action)
					{
						IsolationLevel = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _IsolationLevel ? _IsolationLevel : "";
					}
					else
					{
						_IsolationLevel = null;
					}
					break;
				case Keywords.CurrentSchema:
					if (ActionType.SetKeyword == action)
					{
						CurrentSchema= ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _CurrentSchema ? _CurrentSchema : "";
					}
					else
					{
						_CurrentSchema = null;
					}
					break;

				case Keywords.CLISchema:
					if (ActionType.SetKeyword == action)
					{
						CLISchema = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _CLISchema ? _CLISchema : "";
					}
					else
					{
						_CLISchema = null;
					}
					break;
				case Keywords.SysSchema:
					if (ActionType.SetKeyword == action)
					{
						SysSchema = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _SysSchema ? _SysSchema : "";
					}
					else
					{
						_SysSchema = null;
					}
					break;
				case Keywords.DBName:
					if (ActionType.SetKeyword == action)
					{
						DBName = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _DBName ? _DBName : "";
					}
					else
					{
						_DBName = null;
					}
					break;
				case Keywords.TableType:
					if (ActionType.SetKeyword == action)
					{
						TableType = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _TableType ? _TableType : "";
					}
					else
					{
						_TableType = null;
					}
					break;
				case Keywords.SchemaList:
					if (ActionType.SetKeyword == action)
					{
						SchemaList = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _SchemaList ? _SchemaList : "";
					}
					else
					{
						_SchemaList = null;
					}
					break;

				case Keywords.MapDate:
					if (ActionType.SetKeyword == action)
					{
						MapDate = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _MapDate;
					}
					else
					{
						_MapDate = 0;
					}
					break;
				case Keywords.MapTime:
					if (ActionType.SetKeyword == action)
					{
						MapTime = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _MapTime;
					}
					else
					{
						_MapTime = 0;
					}
					break;
				case Keywords.MapTimestamp:
					if (ActionType.SetKeyword == action)
					{
						MapTimestamp = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _MapTimestamp;
					}
					else
					{
						_MapTimestamp = 0;
					}
					break;

				case Keywords.Authentication:
					if (ActionType.SetKeyword == action)
					{
						// Checked against ClientEncAlg through its property, which reports "" when
						// unset, so only a non-empty ClientEncAlg restricts the value. The
						// Authentication setter then repeats a similar check against the raw
						// field.
						string auth = ConvertToString(value);
						if ( 0 < ClientEncAlg.Length &&
							!auth.ToUpperInvariant().Equals("SERVER_ENCRYPT") )
						{
							throw ADP.InvalidConnectionOption("Authentication");
						}
						// Going through the property also marks Authentication as chosen by the
						// caller.
						Authentication= auth;
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _Authentication ? _Authentication : "";
					}
					else
					{
						_Authentication = null;
					}
					break;
				case Keywords.Instance:
					if (ActionType.SetKeyword == action)
					{
						Instance = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _Instance ? _Instance : "";
					}
					else
					{
						_Instance = null;
					}
					break;
				case Keywords.Interrupt:
					if (ActionType.SetKeyword == action)
					{
						Interrupt = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _Interrupt;
					}
					else
					{
						_Interrupt = 0;
					}
					break;
				case Keywords.ServerType:
					if (ActionType.SetKeyword == action)
					{
						ServerType = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ServerType;
					}
					else
					{
						_ServerType = "";
					}
					break;
				case Keywords.HostVarParameters:
					if (ActionType.SetKeyword == action)
					{
						HostVarParameters = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _HostVarParameters;
					}
					else
					{
						_HostVarParameters = false;
					}
					break;
				case Keywords.ClientEncAlg:
					if (ActionType.SetKeyword == action)
					{
						// Converts first, so an unconvertible value throws before Authentication
						// is touched.
						string iscle = ConvertToString(value);
						// Rejected when Authentication already holds something other than
						// SERVER_ENCRYPT in any case; an empty Authentication passes.
						if (0 < Authentication.Length &&
							!Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT") )
						{
							throw ADP.InvalidConnectionOption("ClientEncAlg");
						}
						// Authentication is assigned before ClientEncAlg so that the ClientEncAlg
						// setter's own check sees SERVER_ENCRYPT. Because this goes through the
						// Authentication property, the flag is raised: after this["ClientEncAlg"]
						// = value, Remove("ClientEncAlg") leaves Authentication in place, whereas
						// after setting the ClientEncAlg property directly it removes
						// Authentication too.
						Authentication= "SERVER_ENCRYPT";
						ClientEncAlg = iscle;
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _ClientEncAlg ? _ClientEncAlg : "";
					}
					else
					{
						// Resetting clears only the ClientEncAlg field; the SERVER_ENCRYPT it
						// implied is handled by Remove, not here.
						_ClientEncAlg = null;
					}
					break;
				case Keywords.DelimIdent:
					if (ActionType.SetKeyword == action)
					{
						DelimIdent = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _DelimIdent;
					}
					else
					{
						_DelimIdent = true;
					}
					break;
				case Keywords.TrustedContextSystemUserID:
					if (ActionType.SetKeyword == action)
					{
						TrustedContextSystemUserID = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _TrustedContextSystemUserID;
					}
					else
					{
						// String fields that have an initializer are reset to "" rather than null,
						// matching that initializer.
						_TrustedContextSystemUserID = "";
					}
					break;
				case Keywords.TrustedContextSystemPassword:
					if (ActionType.SetKeyword == action)
					{
						TrustedContextSystemPassword = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _TrustedContextSystemPassword;
					}
					else
					{
						_TrustedContextSystemPassword = "";
					}
					break;
				case Keywords.TrustedContextUserRegistryName:
					if (ActionType.SetKeyword == action)
					{
						TrustedContextUserRegistryName = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _TrustedContextUserRegistryName;
					}
					else
					{
						_TrustedContextUserRegistryName = "";
					}
					break;
				case Keywords.Security:
					if (ActionType.SetKeyword == action)
					{
						Security = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _Security;
					}
					else
					{
						_Security = "";
					}
					break;
				case Keywords.SSLClientKeystoredb:
					if (ActionType.SetKeyword == action)
					{
						SSLClientKeystoredb = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SSLClientKeystoredb;
					}
					else
					{
						_SSLClientKeystoredb = "";
					}
					break;
				case Keywords.SSLClientKeystash:
					if (ActionType.SetKeyword == action)
					{
						SSLClientKeystash = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SSLClientKeystash;
					}
					else
					{
						_SSLClientKeystash = "";
					}
					break;
				case Keywords.SSLClientLabel:
					if (ActionType.SetKeyword == action)
					{
						SSLClientLabel = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SSLClientLabel;
					}
					else
					{
						_SSLClientLabel = "";
					}
					break;
				case Keywords.SSLClientKeystoreDBPassword:
					if (ActionType.SetKeyword == action)
					{
						SSLClientKeystoreDBPassword = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SSLClientKeystoreDBPassword;
					}
					else
					{
						_SSLClientKeystoreDBPassword = "";
					}
					break;

				case Keywords.ConcurrentAccessResolution:
					if (ActionType.SetKeyword == action)
					{
						ConcurrentAccessResolution= ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConcurrentAccessResolution;
					}
					else
					{
						_ConcurrentAccessResolution = "";
					}
					break;

				case Keywords.executionMode:
					if (ActionType.SetKeyword == action)
					{
						executionMode = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _executionMode;
					}
					else
					{
						// Reset restores "DYNAMIC", the initializer value, not an empty string.
						_executionMode = "DYNAMIC";
					}
					break;

				case Keywords.captureMode:
					if (ActionType.SetKeyword == action)
					{
						captureMode = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _captureMode;
					}
					else
					{
						_captureMode = "OFF";
					}
					break;
				case Keywords.pureQueryXML:
					if (ActionType.SetKeyword == action)
					{
						pureQueryXML = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _pureQueryXML;
					}
					else
					{
						_pureQueryXML = "";
					}
					break;
				case Keywords.traceFile:
					if (ActionType.SetKeyword == action)
					{
						traceFile = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _traceFile;
					}
					else
					{
						_traceFile = "";
					}
					break;

				case Keywords.allowDynamicSQL:
					if (ActionType.SetKeyword == action)
					{
						allowDynamicSQL = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _allowDynamicSQL;
					}
					else
					{
						_allowDynamicSQL = false;
					}
					break;
				case Keywords.capturedOnly:
					if (ActionType.SetKeyword == action)
					{
						capturedOnly = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _capturedOnly;
					}
					else
					{
						_capturedOnly = false;
					}
					break;
				case Keywords.enableDynamicSQLReplacement:
					if (ActionType.SetKeyword == action)
					{
						enableDynamicSQLReplacement = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _enableDynamicSQLReplacement;
					}
					else
					{
						_enableDynamicSQLReplacement = false;
					}
					break;
				case Keywords.maxNonParmSQL:
					if (ActionType.SetKeyword == action)
					{
						maxNonParmSQL = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _maxNonParmSQL;
					}
					else
					{
						_maxNonParmSQL = -1;
					}
					break;
				case Keywords.sqlLiteralSubstitution:
					if (ActionType.SetKeyword == action)
					{
						// Only this path upper-cases: a value "abc" given through the indexer or a
						// parsed connection string is stored as "ABC".
						sqlLiteralSubstitution = ConvertToString(value).ToUpperInvariant();
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _sqlLiteralSubstitution;
					}
					else
					{
						_sqlLiteralSubstitution = "NOT_SET";
					}
					break;
				case Keywords.traceLevel:
					if (ActionType.SetKeyword == action)
					{
						traceLevel = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _traceLevel;
					}
					else
					{
						_traceLevel = "OFF";
					}
					break;
				case Keywords.propertiesGroupId:
					if (ActionType.SetKeyword == action)
					{
						propertiesGroupId = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _propertiesGroupId;
					}
					else
					{
						_propertiesGroupId = "";
					}
					break;
				case Keywords.pureQueryXmlRepository:
					if (ActionType.SetKeyword == action)
					{
						pureQueryXmlRepository = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _pureQueryXmlRepository;
					}
					else
					{
						_pureQueryXmlRepository = "";
					}
					break;
				case Keywords.repositoryRequired:
					if (ActionType.SetKeyword == action)
					{
						repositoryRequired = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _repositoryRequired;
					}
					else
					{
						_repositoryRequired = "";
					}
					break;

				case Keywords.CodePage:
					if (ActionType.SetKeyword == action)
					{
						CodePage = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _CodePage;
					}
					else
					{
						_CodePage = 0;
					}
					break;
				case Keywords.WalletID:
					if (ActionType.SetKeyword == action)
					{
						WalletID = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _WalletID;
					}
					else
					{
						_WalletID = "";
					}
					break;
				case Keywords.WalletPwd:
					if (ActionType.SetKeyword == action)
					{
						WalletPwd = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _WalletPwd;
					}
					else
					{
						_WalletPwd = "";
					}
					break;

				case Keywords.StatementConcentrator:
					if (ActionType.SetKeyword == action)
					{
						StatementConcentrator = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _StatementConcentrator;
					}
					else
					{
						_StatementConcentrator = "";
					}
					break;
				case Keywords.DisableCursorHold:
					if (ActionType.SetKeyword == action)
					{
						DisableCursorHold = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _DisableCursorHold;
					}
					else
					{
						_DisableCursorHold = false;
					}
					break;
				case Keywords.RetrieveXmlInBinaryFormat:
					if (ActionType.SetKeyword == action)
					{
						RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _RetrieveXmlInBinaryFormat;
					}
					else
					{
						_RetrieveXmlInBinaryFormat = false;
					}
					break;
				case Keywords.SkipSynonymProcessing:
					if (ActionType.SetKeyword == action)
					{
						SkipSynonymProcessing = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SkipSynonymProcessing;
					}
					else
					{
						_SkipSynonymProcessing = true;
					}
					break;

				case Keywords.DB2Explain:
					if (ActionType.SetKeyword == action)
					{
						DB2Explain = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _DB2Explain;
					}
					else
					{
						_DB2Explain = "";
					}
					break;
				case Keywords.ClientAccountingString:
					if (ActionType.SetKeyword == action)
					{
						ClientAccountingString = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ClientAccountingString;
					}
					else
					{
						_ClientAccountingString = "";
					}
					break;
				case Keywords.ClientApplicationName:
					if (ActionType.SetKeyword == action)
					{
						ClientApplicationName = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ClientApplicationName;
					}
					else
					{
						_ClientApplicationName = "";
					}
					break;
				case Keywords.ClientUserID:
					if (ActionType.SetKeyword == action)
					{
						ClientUserID = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ClientUserID;
					}
					else
					{
						_ClientUserID = "";
					}
					break;
				case Keywords.ClientWorkstationName:
					if (ActionType.SetKeyword == action)
					{
						ClientWorkstationName = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ClientWorkstationName;
					}
					else
					{
						_ClientWorkstationName = "";
					}
					break;
				case Keywords.ProgramId:
					if (ActionType.SetKeyword == action)
					{
						ProgramId = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ProgramId;
					}
					else
					{
						_ProgramId = "";
					}
					break;
				case Keywords.ProgramName:
					if (ActionType.SetKeyword == action)
					{
						ProgramName = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ProgramName;
					}
					else
					{
						_ProgramName = "";
					}
					break;

				case Keywords.SessionTimeZone:
					if (ActionType.SetKeyword == action)
					{
						// SessionTimeZone has no getter, so reads of it come only from the
						// GetKeywordValue branch below.
						SessionTimeZone = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _SessionTimeZone;
					}
					else
					{
						_SessionTimeZone = "";
					}
					break;

				case Keywords.InternalProperty9:
					if (ActionType.SetKeyword == action)
					{
						InternalProperty9 = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _InternalProperty9;
					}
					else
					{
						_InternalProperty9 = "";
					}
					break;

				case Keywords.CurrentSQLID:
					if (ActionType.SetKeyword == action)
					{
						CurrentSQLID = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _CurrentSQLID;
					}
					else
					{
						_CurrentSQLID = "";
					}
					break;
				case Keywords.FitHighPrecisionType:
					if (ActionType.SetKeyword == action)
					{
						// The setter turns the text into an enum; the read branch below turns it
						// back into text through nmpUtils.
						FitHighPrecisionType = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
					}
					else
					{
						_FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
					}
					break;
				case Keywords.TargetPrincipal:
					if (ActionType.SetKeyword == action)
					{
						TargetPrincipal = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						// Maps a null field to "", although the initializer, Reset and SetValue's
						// null check all keep this field non-null.
						return null == _TargetPrincipal ? "" : _TargetPrincipal;
					}
					else
					{
						_TargetPrincipal = "";
					}
					break;
				case Keywords.RetryParameterBindingOnError:
					if (ActionType.SetKeyword == action)
					{
						RetryParameterBindingOnError = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _RetryParameterBindingOnError;
					}
					else
					{
						_RetryParameterBindingOnError = true;
					}
					break;
				case Keywords.ConnectNodeNumber:
					if (ActionType.SetKeyword == action)
					{
						ConnectNodeNumber = ConvertToInt32(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ConnectNodeNumber;
					}
					else
					{
						_ConnectNodeNumber = 0;
					}
					break;
				case Keywords.CurrentPackageSet:
					if (ActionType.SetKeyword == action)
					{
						CurrentPackageSet = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _CurrentPackageSet ? "" : _CurrentPackageSet;
					}
					else
					{
						_CurrentPackageSet = "";
					}
					break;
				case Keywords.NewPWD:
					if (ActionType.SetKeyword == action)
					{
						NewPWD = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _NewPWD ? "" : _NewPWD;
					}
					else
					{
						_NewPWD = "";
					}
					break;
				case Keywords.ClientCorrelationToken:
					if (ActionType.SetKeyword == action)
					{
						ClientCorrelationToken = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _ClientCorrelationToken;
					}
					else
					{
						_ClientCorrelationToken = "";
					}
					break;

				case Keywords.EnableEFCaseSensitivity:

					if (ActionType.SetKeyword == action)
					{
						EnableEFCaseSensitivity = ConvertToBoolean(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _EnableEFCaseSensitivity;
					}
					else
					{
						_EnableEFCaseSensitivity = false;
					}
					break;
				case Keywords.CurrentFunctionPath:
					if (ActionType.SetKeyword == action)
					{
						CurrentFunctionPath = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _CurrentFunctionPath ? "" : _CurrentFunctionPath;
					}
					else
					{
						_CurrentFunctionPath = "";
					}
					break;
				case Keywords.SSLServerCertificate:
					if (ActionType.SetKeyword == action)
					{
						SSLServerCertificate = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _SSLServerCertificate ? "" : _SSLServerCertificate;
					}
					else
					{
						_SSLServerCertificate = "";
					}
					break;

				case Keywords.Db2dumpSQLCodes:
					if (ActionType.SetKeyword == action)
					{
						Db2dumpSQLCodes= ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _Db2dumpSQLCodes ? "" : _Db2dumpSQLCodes;
					}
					else
					{
						_Db2dumpSQLCodes= "";
					}
					break;
				case Keywords.Db2DumpSQLCodesInterval:
					if (ActionType.SetKeyword == action)
					{
						Db2DumpSQLCodesInterval= ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null == _Db2DumpSQLCodesInterval ? "" : _Db2DumpSQLCodesInterval;
					}
					else
					{
						_Db2DumpSQLCodesInterval= "";
					}
					break;
				case Keywords.LibraryList:
					if (ActionType.SetKeyword == action)
					{
						LibraryList = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return null != _LibraryList ? _LibraryList : "";
					}
					else
					{
						// Resets to null although the field starts as "", unlike the other
						// initializer-backed strings; both read as "".
						_LibraryList = null;
					}
					break;
				case Keywords.FetchBufferSize:
					if (ActionType.SetKeyword == action)
					{
						FetchBufferSize = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _FetchBufferSize;
					}
					else
					{
						// Reset restores the "128K" text default.
						_FetchBufferSize = "128K";
					}
					break;
				case Keywords.TLSVersion:
					if (ActionType.SetKeyword == action)
					{
						TLSVersion = ConvertToString(value);
					}
					else if (ActionType.GetKeywordValue == action)
					{
						return _TLSVersion;
					}
					else
					{
						_TLSVersion = "";
					}
					break;
				default:
					// Reached only for a value outside the named keywords, such as LastCount or an
					// arbitrary integer cast to Keywords; every keyword in _validKeywords has a
					// case above.
					throw ADP.Argument("Invalid argument for index " + index);
				}
			} finally {
				if (T) IfxTrace.PDExit(446825566u, 0, tc);
			}
			// The SetKeyword and Reset branches break out of the switch and return null; only
			// GetKeywordValue returns a value.
			return null;
		}

		/// <summary>
		/// Resolves an alias to its Keywords value through the case-insensitive table. It throws on
		/// null via ADP.CheckArgumentNull and on an unknown keyword via ODC.InvalidArgument. Unlike
		/// TryGetValue it does not trim, so " Database " counts as unknown here.
		/// </summary>
		private static Keywords GetIndex(string keyword){
			bool T = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong tc = 0;
			if (T) IfxTrace.PDEntry1(446825594u, 6u, 0, keyword);

			try {
				ADP.CheckArgumentNull(keyword, "keyword");
				Keywords index;
				if (_keywords.TryGetValue(keyword, out index))
				{
					return index;
				}
				throw ODC.InvalidArgument();
			} finally { if(T) IfxTrace.PDExit(446825594u,0,tc); }
		}

		private void SetValue(string keyword, bool value) {
			// Writes straight into the base dictionary through base[...], bypassing this class's
			// indexer, so there is no recursion back into PerformAction. bool.ToString gives
			// "True" or "False".
			base[keyword]= value.ToString((IFormatProvider)null);
		}

		private void SetValue(string keyword, int value) {
			// The int is held as text, e.g. 30 is stored as "30".
			base[keyword]= value.ToString((IFormatProvider)null);
		}

		private void SetValue(string keyword, string value) {
			// A null string is rejected rather than stored; removing a keyword has to go through
			// Remove, or through assigning null with the indexer.
			if (null == value)
			{
				throw ODC.InvalidArgument();
			}
			base[keyword]= value;
		}

		/// <summary>
		/// Strings pass through unchanged; other types go through Convert.ToString, so an int 5
		/// gives "5" and true gives "True". Null throws before either.
		/// </summary>
		private static string ConvertToString(object value) {
			if (null == value)
			{
				throw ODC.InvalidArgument();
			}
			string sValue = value as string;
			if (null != sValue) {
				return sValue;
			}
			return Convert.ToString(value);
		}

		/// <summary>
		/// A boxed int is unboxed directly; anything else goes through Convert.ToInt32. So "42"
		/// gives 42, a double 2.6 rounds to 3, a double 2.5 rounds to the even 2, and the text
		/// "2.5" throws FormatException, which Connect_Timeout catches.
		/// </summary>
		private static Int32 ConvertToInt32(object value) {
			if (null == value)
			{
				throw ODC.InvalidArgument();
			}
			if (value is Int32) {
				return (Int32)value;
			}
			return Convert.ToInt32(value);
		}

		private static Double ConvertToDouble(object value) {
			if (null == value)
			{
				throw ODC.InvalidArgument();
			}
			if (value is double) {
				return (double)value;
			}
			return Convert.ToDouble(value);
		}

		/// <summary>
		/// Accepts a bool as is. An int must be exactly 1 or 0, and any other int throws. Strings
		/// are lowercased and matched against yes/true/on/1 and no/false/off/0. Anything else goes
		/// to Convert.ToBoolean, whose FormatException is rethrown through ADP.Argument with the
		/// same message.
		/// </summary>
		private static bool ConvertToBoolean(object value) {
			ADP.CheckArgumentNull(value, "value");
			if (value is bool) {
				return (bool)value;
			}
			else if (value is int) {
				int valueAsInt= (int)value;
				if(1== valueAsInt) {
					return true;
				}
				else if(0== valueAsInt) {
					return false;
				}
				else throw ADP.Argument("value=" + value.ToString());
			}
			else {
				var valueString = value as string;
				if (null != valueString) {
					valueString= valueString.ToLowerInvariant();
					// For example "ON" lowercases to "on" and gives true, and "No" gives false.
					if(valueString=="yes" || valueString=="true" || valueString=="on" || valueString=="1")
					{
						return true;
					}
					else if(valueString=="no" || valueString=="false" || valueString=="off" || valueString=="0")
					{
						return false;
					}
				}
				// Strings that matched none of the words above, and non-string types other than
				// bool and int, end up here; "maybe" fails with FormatException and leaves as an
				// ADP.Argument exception.
				bool b;
				try {
					b= Convert.ToBoolean(value);
				}
				catch (FormatException e) {
					throw ADP.Argument(e.Message);
				}
				return b;
			}
		}
	}
}
