/*
 * Keeps DB2 connection options both as typed fields and as canonical string entries in the base
 * DbConnectionStringBuilder dictionary, so the generated connection string and the typed
 * properties stay in step. Keyword text from the indexer, TryGetValue, Remove or a parsed
 * connection string is matched case-insensitively against a synonym table to a Keywords value.
 * PerformAction then converts the value and routes it through the matching property setter, which
 * validates it, writes the canonical key to the base dictionary and updates the field. Clear and
 * Remove drop the base entry and restore the field's default through the same PerformAction
 * switch. Authentication and ClientEncAlg are coupled: setting an encryption algorithm forces
 * SERVER_ENCRYPT authentication, and removing one of them can remove the other, while a nested
 * type converter lets designers serialize a builder as a call to its string constructor.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Security;

using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

using System.ComponentModel;

namespace IBM.Data.DB2
{
	// 
	// DB2ConnectionStringBuilder
    // This class is used for constructing a connection string from a DB2 connection.
	//
	#region DB2ConnectionStringBuilder class
	/// <summary>
	/// Provides a simple way to create and manage the contents of connection strings used by the
	/// <see cref="DB2Connection"/> class.
	/// </summary>
	[DefaultProperty("Database")] // Default to the "Database" property
    [TypeConverter(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]
	public sealed class DB2ConnectionStringBuilder : DbConnectionStringBuilder
	{
		/// <summary>
		/// Canonical keyword names indexed by the numeric value of the Keywords enum; these are the
		/// keys actually written to the base dictionary, and therefore the names that appear in the
		/// generated connection string.
		/// </summary>
		private static readonly string[] _validKeywords = InitKeywords();
		/// <summary>
		/// Maps every accepted spelling to its Keywords value, so "UID", "uid", "UserID" and "User
		/// ID" all resolve to User_ID. Several spellings may share one enum value, but
		/// Dictionary.Add throws on a repeated key, so a new synonym must not collide with an
		/// existing one under case-insensitive comparison.
		/// </summary>
		internal static readonly Dictionary<string,Keywords> _keywords = InitHash();
		/// <summary>
		/// Becomes true once a constructor finishes; Clear checks it so that the field resets run
		/// only on a fully built instance, and not while the constructor is loading the initial
		/// connection string.
		/// </summary>
		private bool				_bDoneConstructor = false;

		/// <summary>
		/// String options start as null, meaning never set. Getters and the GetKeywordValue path
		/// report null as an empty string, and the Authentication/ClientEncAlg checks test for null
		/// to decide whether the other option is in use.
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

		// Construct an array of all of the valid connection strings
		private static string[] InitKeywords()
		{
			// Sized by LastCount so that every enum value has a slot; an enum member added without
			// a name here leaves a null slot, which would then appear in Keys and be handed to the
			// base dictionary by Remove and ShouldSerialize.
			string[] ks = new string[(int)Keywords.LastCount];
			ks[(int) Keywords.Database] = "Database";
			// The canonical form is the spaced spelling, so a value supplied under "uid" or
			// "UserID" is written back out as "User ID".
			ks[(int) Keywords.User_ID]  = "User ID";
			ks[(int) Keywords.Password] = "Password";
			ks[(int) Keywords.Server] = "Server";
			ks[(int) Keywords.ConnectionLifetime] = "Connection Lifetime";
			ks[(int) Keywords.ConnectionReset]  = "Connection Reset";
			ks[(int) Keywords.Enlist] = "Enlist";
			ks[(int) Keywords.MaxPoolSize] = "Max Pool Size";
			ks[(int) Keywords.MinPoolSize] = "Min Pool Size";
			ks[(int) Keywords.PersistSecurityInfo] = "Persist Security Info";
			ks[(int) Keywords.ConnStrPwdEncrypt] = "ConnStrPwdEncrypt";
			ks[(int) Keywords.EnsureDefaultDFRM] = "EnsureDefaultDFRM";
			ks[(int) Keywords.Pooling]  = "Pooling";
			ks[(int) Keywords.Connect_Timeout] = "Connect Timeout";
			ks[(int) Keywords.QueryTimeout] = "QueryTimeout";
			ks[(int) Keywords.IsolationLevel] = "IsolationLevel";
			ks[(int) Keywords.CurrentSchema] = "CurrentSchema";
			ks[(int) Keywords.CLISchema] = "CLISchema";
			ks[(int) Keywords.SysSchema] = "SysSchema";
			ks[(int) Keywords.DBName] = "DBName";
			ks[(int) Keywords.TableType] = "TableType";
			ks[(int) Keywords.SchemaList] = "SchemaList";
			ks[(int) Keywords.MapDate] = "MapDate";
			ks[(int) Keywords.MapTime] = "MapTime";
			ks[(int) Keywords.MapTimestamp] = "MapTimestamp";
			ks[(int) Keywords.StaticLatch] = "StaticLatch";
			ks[(int) Keywords.Graphic] = "Graphic";
			ks[(int) Keywords.ConvertToLong] = "ConvertToLong";
			ks[(int) Keywords.Authentication] = "Authentication";
			ks[(int) Keywords.Instance] = "Instance";
			ks[(int) Keywords.Interrupt] = "Interrupt";
			ks[(int) Keywords.ServerType] = "ServerType";
			ks[(int) Keywords.NamedParameters] = "NamedParameters";
			ks[(int) Keywords.ClientEncAlg] = "ClientEncAlg";
			ks[(int) Keywords.DelimIdent] = "DelimIdent";
			ks[(int) Keywords.UseIsnullSP] = "UseIsnullSP";
			ks[(int) Keywords.TrustedContextSystemUserID] = "TrustedContextSystemUserID";
			ks[(int) Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword"; 
			ks[(int) Keywords.Security] = "Security";
			ks[(int) Keywords.executionMode]= "executionMode";
			ks[(int) Keywords.captureMode] = "captureMode";
			ks[(int) Keywords.pureQueryXML] = "pureQueryXML";
			ks[(int) Keywords.traceFile] = "traceFile";
			ks[(int) Keywords.collection] = "collection";
			ks[(int) Keywords.rootPkgName] = "rootPkgName";
			
			return ks;
		}
		
		// Construct a Hashtable of the keyword/enums
		private static Dictionary<string,Keywords> InitHash()
		{
			// The initial capacity is only a sizing hint. The invariant-culture ignore-case
			// comparer makes lookups independent of both letter case and the current culture.
			Dictionary<string,Keywords> hash = new Dictionary<string,Keywords>(57, StringComparer.InvariantCultureIgnoreCase);
			
			hash.Add("Database", Keywords.Database);
			// Three spellings lead to the user ID, and all of them end up stored under the
			// canonical "User ID" key.
			hash.Add("UserID", Keywords.User_ID);
			hash.Add("User ID", Keywords.User_ID);
			hash.Add("uid", Keywords.User_ID);
			hash.Add("Password", Keywords.Password);
			// pwd is a short synonym for Password; values supplied under it are stored as
			// "Password".
			hash.Add("pwd", Keywords.Password);
			hash.Add("Server", Keywords.Server);
			hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
			hash.Add("Connection Reset", Keywords.ConnectionReset);
			hash.Add("Enlist", Keywords.Enlist);
			hash.Add("Max Pool Size", Keywords.MaxPoolSize);
			hash.Add("Min Pool Size", Keywords.MinPoolSize);
			// Both the joined and the spaced spelling are accepted, but the spaced "Persist
			// Security Info" is the one written out.
			hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
			hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
			hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
			hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
			hash.Add("Pooling", Keywords.Pooling);
			// Three spellings lead to Connect_Timeout, whose canonical name is "Connect Timeout".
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
			hash.Add("NamedParameters", Keywords.NamedParameters);
			hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
			hash.Add("DelimIdent", Keywords.DelimIdent);
			hash.Add("UseIsnullSP", Keywords.UseIsnullSP);
			hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
			hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
			// tcsuid and tcspwd are the short forms for the trusted-context credentials.
			hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
			hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
			hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
			hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
			hash.Add("Security", Keywords.Security);
			hash.Add("executionMode", Keywords.executionMode);
			hash.Add("captureMode", Keywords.captureMode);
			hash.Add("pureQueryXML", Keywords.pureQueryXML);
			hash.Add("traceFile", Keywords.traceFile);
			hash.Add("collection", Keywords.collection);
			hash.Add("rootPkgName", Keywords.rootPkgName);

			return hash;
		}
		
		/// <summary>
		/// Declared defaults for value-typed options and for the always-non-null strings.
		/// PerformAction's Reset branch assigns the same values, so the two places must change
		/// together; otherwise Clear and Remove would restore a different default from the one a
		/// new instance starts with.
		/// </summary>
		private Int32		_MinPoolSize = 0;
        private Int32		_MaxPoolSize = 0;
		private Int32		_ConnectTimeout = 0;
		/// <summary>
		/// Connection lifetime defaults to 60, even though the setter accepts any value from -1
		/// upward.
		/// </summary>
		private Int32		_ConnectionLifetime = 60;
		private Boolean		_ConnectionReset = false;
		private Boolean		_Pooling = true;
		private Boolean		_Enlist = true;
		private Boolean		_PersistSecurityInfo = false;
		private Boolean		_ConnStrPwdEncrypt = true;
		private Boolean		_EnsureDefaultDFRM = false;
		/// <summary>
		/// QueryTimeout starts at -1, a value its own setter rejects, so -1 can only be reached
		/// through construction or through Remove/Clear resetting the field.
		/// </summary>
		private Int32		_QueryTimeout = -1;
		private Int32		_MapDate = 0;
		private Int32		_MapTime = 0;
		private Int32		_MapTimestamp = 0;
		private Int32		_StaticLatch = 0;
		private Int32		_Graphic = 0;
		private Int32		_ConvertToLong = 0;
		private Int32		_Interrupt = 0;
        /// <summary>
        /// ServerType and the strings further down start as empty strings rather than null, so
        /// their getters can return the field directly.
        /// </summary>
        private String      _ServerType = "";
		private Boolean		_NamedParameters = true;
		/// <summary>
		/// Records whether Authentication was set through its own property. The ClientEncAlg setter
		/// forces Authentication without touching this flag, and Remove uses the flag to decide
		/// whether removing ClientEncAlg should also remove that forced Authentication value.
		/// </summary>
		private Boolean		bManSet_Authentication = false;
        private Boolean     _DelimIdent = true;
		private Boolean		_UseIsnullSP = false;

		private String _TrustedContextSystemUserID = "";
		private String _TrustedContextSystemPassword ="";
		private String _Security = "";
		private String _executionMode = "";
		private String _captureMode = "";
		private String _pureQueryXML = "";
		private String _traceFile = "";
		private String _collection = "";
		private String _rootPkgName = "";

		#region Constructors

		/// <summary>
		/// Type converter attached to the builder so that designer serialization can turn an
		/// instance into an InstanceDescriptor. All other conversions fall back to
		/// ExpandableObjectConverter, which shows the builder's properties as expandable child
		/// entries in a property grid.
		/// </summary>
		internal sealed class DB2ConnectionStringBuilderConverter : ExpandableObjectConverter
		{
			public DB2ConnectionStringBuilderConverter()
			{
				// Each DB2Trace.IsTraceOn guard in this file wraps the entry and exit trace
				// records, so the trace calls are skipped entirely when tracing is off.
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446825560u);				
				
               if(DB2Trace.IsTraceOn())
                    DB2Trace.PDExit (446825560u, 0, 0ul);
			}

			override public bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446825561u); 			

				bool retVal;
				// Reports InstanceDescriptor support so that code serializers ask ConvertTo for
				// one; every other destination type is answered by the base converter.
				if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType) {
					
					retVal= true;
				}
				else
					retVal = base.CanConvertTo(context, destinationType);
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit1 (446825561u, 0, 0ul, 6u, 0, retVal.ToString()); 	

				return retVal;

			}

			override public Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry4 (446825562u, 6u, 0, context, 6u, 0, culture, 6u, 0, value, 6u, 0, destinationType); 			
	
	         try 
				{
					// A null destination type is rejected up front instead of being passed on to
					// the base converter.
					if (null == destinationType) {
						throw ADP.ArgumentNull("destinationType");
					}
					if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType) {
						// If the value is not a DB2ConnectionStringBuilder, control falls out of
						// the try and the base converter handles the InstanceDescriptor request.
						DB2ConnectionStringBuilder obj = (value as DB2ConnectionStringBuilder);
						if (null != obj) {
							return ConvertToInstanceDescriptor(obj);
						}
					}
				}
				finally
				{
					// The finally writes the trace exit before the base converter runs, and also
					// when an InstanceDescriptor is returned from inside the try.
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDExit (446825562u, 0, 0ul);               
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// Describes the builder as the public single-string constructor applied to its current
			/// ConnectionString, so recreating the object replays the string through that
			/// constructor and through its property validation.
			/// </summary>
			private static System.ComponentModel.Design.Serialization.InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder)
			{	
				Type[] ctorParams = new Type[]{typeof(string)};
				object[] ctorValues = new object[]{builder.ConnectionString};

				// GetConstructor with a single string parameter type finds the public
				// DB2ConnectionStringBuilder(string) constructor; changing that constructor's
				// signature would leave ci null.
				System.Reflection.ConstructorInfo ci = typeof(DB2ConnectionStringBuilder).GetConstructor(ctorParams);
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, ctorValues);
			}
		}

		/// <summary>
		/// Chains to the string constructor with null, which skips parsing and leaves every field
		/// at its declared default; setting the flag again here repeats what the chained
		/// constructor already did.
		/// </summary>
		public DB2ConnectionStringBuilder() : this((string) null)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry (446890444u);					
			
			_bDoneConstructor = true;
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446890444u, 0, 0ul);   

		}

		public DB2ConnectionStringBuilder(string connectionString) : base()
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry (446890445u);

			// Null or empty text leaves the builder empty. Otherwise the base ConnectionString
			// setter parses the text and sends each key/value pair through this class's indexer,
			// so each option is mapped, converted and validated by its property, and an invalid
			// option makes the constructor throw.
			if (null != connectionString && connectionString.Length > 0)
			{
			    ConnectionString = connectionString;
			}
			
			// Marked done only after the initial string is loaded, so the Clear call made by the
			// base ConnectionString setter during that load skips the field resets.
			_bDoneConstructor = true;
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446890445u, 0, 0ul);                                  				
		}
		
		#endregion

		#region Public Properties

		#region Indexer

		// Indexer allows you to get/set specific connection properties by name
		override public object this[string keyword]
		{
			get
			{				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890567u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890567u, 0, 0ul);                  

				// An unknown keyword throws from GetIndex. A known one returns the typed current
				// value, or the default if the option was never set, so reading never fails for a
				// recognized name.
				return this.GetKeywordValue(GetIndex(keyword));
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890568u);				

				// Assigning null removes the option, which may cascade as described in Remove. Any
				// other value is converted and then validated by the matching property setter
				// through PerformAction.
				if(value != null)
				{
					Keywords index = GetIndex(keyword);
					PerformAction(index, value, ActionType.SetKeyword);
				}
				else
					this.Remove(keyword);
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890568u, 0, 0ul);                  				
			}
		}

		#endregion

		#region Named properties
		
		// Database property
		[RefreshProperties(RefreshProperties.All)]
		[ResDescription("DB2ConnectionStringBuilder_Database")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[DisplayName("Database")]
		public string Database
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890573u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890573u, 0, 0ul);                  				

				return (_Database != null) ? _Database : "";
			}

			set
			{
                if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890574u, 6u, 0, value);

				// The base dictionary entry is written first, and SetValue throws on null, so a
				// null assignment leaves both the base entry and the field unchanged. Every
				// property setter below follows this write-then-assign order.
				SetValue("Database", value);
				_Database = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890574u, 0, 0ul);                  				
			}
		}

		// User_Id property
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("UserID")]
		[ResDescription("DB2ConnectionStringBuilder_UserID")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public string UserID
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890446u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890446u, 0, 0ul);                  				

				return (_UserID != null) ? _UserID : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890447u, 6u, 0, value);

				// Stored under the canonical "User ID" key, whichever synonym the caller used.
				SetValue("User ID", value);
				_UserID = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890446u, 0, 0ul);                                  
			}
		}

		// Password property
		[PasswordPropertyText(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Password")]
		[ResDescription("DB2ConnectionStringBuilder_Password")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public string Password
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890571u);               
				
                if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890571u, 0, 0ul);                  				

				return (_Password != null) ? _Password : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890572u);				

				// Unlike most setters, the entry trace here is written without the value; the
				// value itself goes into the base dictionary unchanged.
				SetValue("Password", value);
				_Password = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890572u, 0, 0ul);                  			
			}
		}

		// Server property
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Server")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[ResDescription("DB2ConnectionStringBuilder_Server")]
		public string Server
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890575u);				

				if(DB2Trace.IsTraceOn())
				    DB2Trace.PDExit1 (446890575u, 0, 0ul, 6u, 0, _Server);                  

				return (_Server != null) ? _Server : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890576u, 6u, 0, value);

				SetValue("Server", value);
				_Server = value;
				
				if(DB2Trace.IsTraceOn())
				    DB2Trace.PDExit1 (446890576u, 0, 0ul, 6u, 0, _Server);                  				
			}
		}

		// Pooling property
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Pooling")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[ResDescription("DB2ConnectionStringBuilder_Pooling")]
			public bool Pooling
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890577u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890577u, 0, 0ul);

				return _Pooling;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890578u, 6u, 0, value);
                
				// Booleans are stored as their ToString text, so the connection string shows True
				// or False.
				SetValue("Pooling", value);
				_Pooling = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890578u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Min Pool Size")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		[ResDescription("DB2ConnectionStringBuilder_MinPoolSize")]
		public Int32 MinPoolSize
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890579u);				
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890579u, 0, 0ul);

				return _MinPoolSize;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890580u, 6u, 0, value);

				// Only negative sizes are rejected; zero is accepted and is also the default.
				if(value < 0)
					throw ADP.InvalidConnectionOption("Min Pool Size");
				
				// Integers go through SetValue's int overload, which formats with a null provider,
				// so the current culture's number format is used.
				SetValue("Min Pool Size", value);
				_MinPoolSize = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890580u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Max Pool Size")]
		[ResDescription("DB2ConnectionStringBuilder_MaxPoolSize")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		public Int32 MaxPoolSize
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890581u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890581u, 0, 0ul);

				return _MaxPoolSize;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890582u, 6u, 0, value);
				
				// Same rule as MinPoolSize: a negative value throws before anything is stored.
				if(value < 0)
					throw ADP.InvalidConnectionOption("Max Pool Size");
				
				SetValue("Max Pool Size", value);
				_MaxPoolSize = value;
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890582u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connection Reset")]
		[ResDescription("DB2ConnectionStringBuilder_ConnectionReset")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		public bool ConnectionReset
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890585u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890585u, 0, 0ul);

				return _ConnectionReset;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890586u, 6u, 0, value);

				SetValue("Connection Reset", value);
				_ConnectionReset = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890586u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connection Lifetime")]
		[ResDescription("DB2ConnectionStringBuilder_ConnectionLifetime")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		public Int32 ConnectionLifeTime
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890587u);				
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890587u, 0, 0ul);                  				

				return _ConnectionLifetime;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890588u, 6u, 0, value);
                
				// -1 is the lowest accepted value: -2 throws, while -1, 0 and 60 are all stored.
				// The property is spelled ConnectionLifeTime, but its keyword is "Connection
				// Lifetime".
				if (value < -1)
					throw ADP.InvalidConnectionOption("Connection Lifetime");

				SetValue("Connection Lifetime", value);
				_ConnectionLifetime = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890588u, 0, 0ul);				
			}
		}

		/// <summary>
		/// Browsable(false) hides Enlist from property grids; it still round-trips through
		/// connection strings and the indexer.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Enlist")]
		[Browsable(false)]
		[ResDescription("DB2ConnectionStringBuilder_Enlist")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
		public bool Enlist
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890589u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890589u, 0, 0ul);                  				

				return _Enlist;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890590u, 6u, 0, value);

				SetValue("Enlist", value);
				_Enlist = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890590u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("PersistSecurityInfo")]
		[ResDescription("DB2ConnectionStringBuilder_PersistSecurityInfo")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public bool PersistSecurityInfo
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890591u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890591u, 0, 0ul);                  			

				return _PersistSecurityInfo;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890592u, 6u, 0, value);

				// Stored under the spaced name "Persist Security Info", although
				// "PersistSecurityInfo" is also accepted as input.
				SetValue("Persist Security Info", value);
				_PersistSecurityInfo = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890592u, 0, 0ul);				
			}
		}

		/// <summary>
		/// Hidden from property grids and without the RefreshProperties, category or description
		/// attributes the other options carry; it is still reachable through the indexer and
		/// connection strings, and it defaults to true.
		/// </summary>
		[Browsable(false)]
		public bool ConnStrPwdEncrypt
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890593u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890593u, 0, 0ul);

				return _ConnStrPwdEncrypt;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890594u, 6u, 0, value);

				SetValue("ConnStrPwdEncrypt", value);
				_ConnStrPwdEncrypt = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890594u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("EnsureDefaultDFRM")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_EnsureDefaultDFRM")]
		public bool EnsureDefaultDFRM
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890595u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890595u, 0, 0ul);

				return _EnsureDefaultDFRM;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890596u, 6u, 0, value);

				SetValue("EnsureDefaultDFRM", value);
				_EnsureDefaultDFRM = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890596u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Connect Timeout")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_ConnectionTimeout")]
		public Int32 Connect_Timeout
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890583u);				
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890583u, 0, 0ul);

				return _ConnectTimeout;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890584u, 6u, 0, value);

				// Accepts 0 through 32767 inclusive; 32768 or -1 throws before the base entry is
				// written.
				if((value < 0) || (value > 32767))
						throw ADP.InvalidConnectionOption("Connect Timeout");
				
				SetValue("Connect Timeout", value);
				_ConnectTimeout = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890584u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("QueryTimeout")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_QueryTimeout")]
		public Int32 QueryTimeout
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891103u);				
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891103u, 0, 0ul);

				return _QueryTimeout;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891104u, 6u, 0, value);

				// Negative values throw, including -1, which is the default held until an explicit
				// value is set.
				if(value < 0) 
					throw ADP.InvalidConnectionOption("QueryTimeout");

				SetValue("QueryTimeout", value);
				_QueryTimeout = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891104u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[DisplayName("IsolationLevel")]
		[ResDescription("DB2ConnectionStringBuilder_IsolationLevel")]
		public string IsolationLevel
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890597u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890597u, 0, 0ul);                  				

				return (_IsolationLevel != null) ? _IsolationLevel : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446890598u, 6u, 0, value);
				
				// The text is stored exactly as given; this builder does not check it.
				SetValue("IsolationLevel", value);
				_IsolationLevel = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890598u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CurrentSchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_CurrentSchema")]
		public string CurrentSchema
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891105u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891105u, 0, 0ul);                  				

				return (_CurrentSchema != null) ? _CurrentSchema : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891106u, 6u, 0, value);

				SetValue("CurrentSchema", value);
				_CurrentSchema = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891106u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("CLISchema")]
		[ResDescription("DB2ConnectionStringBuilder_CLISchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		public string CLISchema
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891107u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891107u, 0, 0ul);                  				

				return (_CLISchema != null) ? _CLISchema : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891108u, 6u, 0, value);

				SetValue("CLISchema", value);
				_CLISchema = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891108u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("SysSchema")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[ResDescription("DB2ConnectionStringBuilder_SysSchema")]
		public string SysSchema
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891109u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891109u, 0, 0ul);                  				

				return (_SysSchema != null) ? _SysSchema : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891110u, 6u, 0, value);

				SetValue("SysSchema", value);
				_SysSchema = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891110u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("DBName")]
		[ResDescription("DB2ConnectionStringBuilder_DBName")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		public string DBName
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891111u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891111u, 0, 0ul);                  				

				return (_DBName != null) ? _DBName : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891112u, 6u, 0, value);

				SetValue("DBName", value);
				_DBName = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891112u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		[DisplayName("TableType")]
		[ResDescription("DB2ConnectionStringBuilder_TableType")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		public string TableType
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891113u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891113u, 0, 0ul);                  				

				return (_TableType != null) ? _TableType : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891114u, 6u, 0, value);

				SetValue("TableType", value);
				_TableType = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891114u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		[DisplayName("SchemaList")]
		[ResDescription("DB2ConnectionStringBuilder_SchemaList")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		public string SchemaList
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891115u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891115u, 0, 0ul);                  				

				return (_SchemaList != null) ? _SchemaList : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891116u, 6u, 0, value);

				SetValue("SchemaList", value);
				_SchemaList = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891116u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[ResDescription("DB2ConnectionStringBuilder_MapDate")]
		[DisplayName("MapDate")]
		[Browsable(false)]
		public Int32 MapDate
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891119u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891119u, 0, 0ul);

				return _MapDate;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891120u, 6u, 0, value);

				// Only 0, 1 and 2 are accepted; for example, 3 throws before either the base entry
				// or the field changes.
				switch(value)
				{
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapDate");
				}
				SetValue("MapDate", value);
				_MapDate = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891120u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[Browsable(false)]
		[DisplayName("MapTime")]
		[ResDescription("DB2ConnectionStringBuilder_MapTime")]
		public Int32 MapTime
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891121u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891121u, 0, 0ul);

				return _MapTime;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891122u, 6u, 0, value);
					
				// Same 0 to 2 range as MapDate.
				switch(value)
				{
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapTime");
				}
				SetValue("MapTime", value);
				_MapTime = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891122u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[Browsable(false)]
		[ResDescription("DB2ConnectionStringBuilder_MapTimestamp")]
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("MapTimestamp")]
		public Int32 MapTimestamp
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891123u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891123u, 0, 0ul);

				return _MapTimestamp;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891124u, 6u, 0, value);

				// Same 0 to 2 range as MapDate and MapTime.
				switch(value)
				{
					case 0:
					case 1:
					case 2:
						break;
					default:
						throw ADP.InvalidConnectionOption("MapTimestamp");
				}
				SetValue("MapTimestamp", value);
				_MapTimestamp = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891124u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("StaticLatch")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_StaticLatch")]
		public Int32 StaticLatch
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891160u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891160u, 0, 0ul);

				return _StaticLatch;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891161u, 6u, 0, value);

				// No range check is made: any Int32, including a negative one, is stored as given.
				SetValue("StaticLatch", value);
				_StaticLatch = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891161u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[ResDescription("DB2ConnectionStringBuilder_Graphic")]
		[DisplayName("Graphic")]
		public Int32 Graphic
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891125u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891125u, 0, 0ul);

				return _Graphic;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891126u, 6u, 0, value);

				// Like StaticLatch, any Int32 is accepted without a range check.
				SetValue("Graphic", value);
				_Graphic = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891126u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ConvertToLong")]
		[ResDescription("DB2ConnectionStringBuilder_ConvertToLong")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		public Int32 ConvertToLong
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891117u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891117u, 0, 0ul);                  				

				return _ConvertToLong;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891118u, 6u, 0, value);

				// Any Int32 is accepted here as well, with no range check.
				SetValue("ConvertToLong", value);
				_ConvertToLong = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891118u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Authentication")]
		[ResDescription("DB2ConnectionStringBuilder_Authentication")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		public string Authentication
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891101u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891101u, 0, 0ul);                  				

				return (_Authentication != null) ? _Authentication : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891102u, 6u, 0, value);

				// Once ClientEncAlg has been set (its field is non-null), the only accepted
				// authentication is SERVER_ENCRYPT, compared case-insensitively through ToUpper.
				// With ClientEncAlg set, "server_encrypt" passes, while "SERVER" traces both
				// values and throws.
				if((_ClientEncAlg != null) && (!value.ToUpper().Equals("SERVER_ENCRYPT")))
				{
					if(DB2Trace.IsTraceOn())
					{
						DB2Trace.PDData2 (446891102u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
					
						DB2Trace.PDData2 (446891102u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
					}
					throw ADP.InvalidConnectionOption("Authentication");
				}
				SetValue("Authentication", value);
				_Authentication = value;
				// Marks Authentication as chosen explicitly, so that removing ClientEncAlg later
				// does not remove it.
				bManSet_Authentication = true;
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891102u, 0, 0ul);				
			}
		}
		
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Instance")]
		[ResDescription("DB2ConnectionStringBuilder_Instance")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		public string Instance
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891271u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891271u, 0, 0ul);                  				

				return (_Instance != null) ? _Instance : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891272u, 6u, 0, value);

				SetValue("Instance", value);
				_Instance = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891272u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResDescription("DB2ConnectionStringBuilder_Interrupt")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[DisplayName("Interrupt")]
		public Int32 Interrupt
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891273u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891273u, 0, 0ul);

				return _Interrupt;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891274u, 13u, 0, value);

				// No range check is made; any Int32 is stored.
				SetValue("Interrupt", value);
				_Interrupt = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891274u, 0, 0ul);				
			}
		}

        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("ServerType")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Source")]
		[ResDescription("DB2ConnectionStringBuilder_ServerType")]
        public string ServerType
        {
            get
            {
                if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891329u);				

                if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891329u, 0, 0ul);                  

                // Returned directly, because the field starts as the empty string and the setter
                // cannot store null.
                return _ServerType;
            }

            set
            {
                if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891330u, 6u, 0, value);
                
                SetValue("ServerType", value);
                _ServerType = value;
            
                if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891330u, 0, 0ul);				
            }
        }

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("NamedParameters")]
		[ResDescription("DB2ConnectionStringBuilder_NamedParameters")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		public bool NamedParameters
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891275u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891275u, 0, 0ul);

				return _NamedParameters;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891276u, 13u, 0, value);

				SetValue("NamedParameters", value);
				_NamedParameters = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891276u, 0, 0ul);				
			}
		}

		/// <summary>
		/// RefreshProperties.All tells a property grid to re-read every property after this one
		/// changes, which matters here because setting ClientEncAlg also rewrites Authentication.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("ClientEncAlg")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		[ResDescription("DB2ConnectionStringBuilder_ClientEncAlg")]
		public string ClientEncAlg
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891341u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891341u, 0, 0ul);                  				

				return (_ClientEncAlg != null) ? _ClientEncAlg : "";
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891342u, 6u, 0, value);

				// This is the counterpart of the check in the Authentication setter: an algorithm
				// can only be set when Authentication is unset or is already SERVER_ENCRYPT, in
				// any letter case.
				if((_Authentication != null) && (!_Authentication.ToUpper().Equals("SERVER_ENCRYPT")))
                {
                    if(DB2Trace.IsTraceOn())
					{
						DB2Trace.PDData2 (446891342u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
					
						DB2Trace.PDData2 (446891342u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
					}
					throw ADP.InvalidConnectionOption("ClientEncAlg");
				}

                SetValue("ClientEncAlg", value);
				_ClientEncAlg = value;
				// Forces Authentication to SERVER_ENCRYPT by writing the base entry and the field
				// directly. This bypasses the Authentication property, so bManSet_Authentication
				// keeps its earlier value, and Remove relies on that to clean up the forced value.
				SetValue("Authentication", "SERVER_ENCRYPT");
				_Authentication = "SERVER_ENCRYPT";

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891342u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResDescription("DB2ConnectionStringBuilder_DelimIdent")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[DisplayName("DelimIdent")]
		public bool DelimIdent
		{
			get
			{ 
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891277u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891277u, 0, 0ul);

				return _DelimIdent;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891278u, 13u, 0, value);

				SetValue("DelimIdent", value);
				_DelimIdent = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891278u, 0, 0ul);				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
		[DisplayName("UseIsnullSP")]
		[ResDescription("DB2ConnectionStringBuilder_UseIsnullSP")]
		public bool UseIsnullSP
		{
			get
			{
				return _UseIsnullSP;
			}

			set
			{
				// Unlike most properties, this setter and its getter write no trace records.
				SetValue("UseIsnullSP", value);
				_UseIsnullSP = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("executionMode")]
		[ResDescription("DB2ConnectionStringBuilder_executionMode")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		public string executionMode
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891360u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891360u, 0, 0ul);                  				

				return _executionMode;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891361u, 6u, 0, value);

				// The pureQuery-category strings take any non-null text without checking it. They
				// default to the empty string, which is also what Reset restores.
				SetValue("executionMode", value);
				_executionMode = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891361u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("captureMode")]
		[ResDescription("DB2ConnectionStringBuilder_captureMode")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		public string captureMode
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891362u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891362u, 0, 0ul);                  				

				return _captureMode;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891363u, 6u, 0, value);

				SetValue("captureMode", value);
				_captureMode = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891363u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		[DisplayName("pureQueryXML")]
		[ResDescription("DB2ConnectionStringBuilder_pureQueryXML")]
		public string pureQueryXML
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891364u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891364u, 0, 0ul);                  				

				return _pureQueryXML;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891365u, 6u, 0, value);

				SetValue("pureQueryXML", value);
				_pureQueryXML = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891365u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[ResDescription("DB2ConnectionStringBuilder_traceFile")]
		[DisplayName("traceFile")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		public string traceFile
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891366u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891366u, 0, 0ul);                  				

				return _traceFile;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891367u, 6u, 0, value);

				SetValue("traceFile", value);
				_traceFile = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891367u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("collection")]
		[ResDescription("DB2ConnectionStringBuilder_collection")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		public string collection
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891368u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891368u, 0, 0ul);                  				

				return _collection;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891369u, 6u, 0, value);

				SetValue("collection", value);
				_collection = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891369u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("rootPkgName")]
		[ResDescription("DB2ConnectionStringBuilder_rootPkgName")]
		[ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
		public string rootPkgName
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446891370u);				

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891370u, 0, 0ul);                  				

				return _rootPkgName;
			}

			set
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry1 (446891371u, 6u, 0, value);

				SetValue("rootPkgName", value);
				_rootPkgName = value;

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891371u, 0, 0ul);                  				
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TrustedContextSystemUserID")]
		[ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemUserID")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public string TrustedContextSystemUserID
		{
			get
			{
                return _TrustedContextSystemUserID;
            }

			set
			{
				// No trace records are written here; when the value arrives through the indexer,
				// PerformAction traces it as given.
				SetValue("TrustedContextSystemUserID", value);
                _TrustedContextSystemUserID = value;
            }
        }

		[PasswordPropertyText(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("TrustedContextSystemPassword")]
		[ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemPassword")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public string TrustedContextSystemPassword
		{
			get
			{
                return _TrustedContextSystemPassword;
            }

			set
			{
				// The password is written to the base dictionary as given; when it is set through
				// the indexer, PerformAction's trace shows it masked.
				SetValue("TrustedContextSystemPassword", value);
                _TrustedContextSystemPassword = value;
            }
        }

		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Security")]
		[ResDescription("DB2ConnectionStringBuilder_Security")]
		[ResCategory("DB2ConnectionStringBuilder_Category_Security")]
		public string Security
		{
			get
			{
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDEntry (446891356u);                    
                    
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDExit (446891356u, 0, 0ul);   

					return _Security;
			}
			set
			{
					if(DB2Trace.IsTraceOn())
					    DB2Trace.PDEntry1 (446891355u, 13u, 0, value);

					// Any non-null text is stored without checking it.
					SetValue("Security", value);
					_Security = value;
                    
					if(DB2Trace.IsTraceOn())
					    DB2Trace.PDExit (446891355u, 0, 0ul);
			}
		}
		#endregion

		#endregion

		#region DbConnectionStringBuilder Overrides

		
		// Removes the entry with the specified key from the DbConnectionStringBuilder instance.
		override public bool Remove(string keyword)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1 (446891127u, 6u, 0, keyword);				
                
			// A null keyword throws, while an unknown keyword returns false without changing
			// anything.
			ADP.CheckArgumentNull(keyword, "keyword");

			Keywords index;
			if(_keywords.TryGetValue(keyword, out index))
			{
				// Removing Authentication forgets that it was set explicitly. As a result, a later
				// ClientEncAlg set-and-remove pair treats any Authentication value as forced and
				// removes it too.
				if(keyword.ToLower().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
					bManSet_Authentication = false;
				// The base entry is removed under its canonical name, so Remove("uid") drops the
				// "User ID" entry; Reset then restores the field's default through PerformAction.
				base.Remove(_validKeywords[(int)index]);
				Reset(index);

				// Removing ClientEncAlg also removes an Authentication value that was only forced
				// to SERVER_ENCRYPT by the ClientEncAlg setter. The recursion stops because
				// ClientEncAlg's field has already been reset to null, so the inner call's
				// ClientEncAlg check fails.
				if((keyword.ToLower().Equals(DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg)) && (false == bManSet_Authentication) && (_Authentication != null))
				{
					Remove("Authentication");
				}

				// Removing Authentication also removes ClientEncAlg. Traced with both set:
				// Remove("Authentication") nulls _Authentication, then Remove("ClientEncAlg")
				// nulls _ClientEncAlg and skips its own cascade because _Authentication is already
				// null.
				if((keyword.ToLower().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication)) && (_ClientEncAlg != null))
				{
					Remove("ClientEncAlg");
				}

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446891127u, 0, 0ul);                                  				
				// Returns true for any recognized keyword, whether or not it had been set.
				return true;
			}
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446891127u, 0, 0ul);                                  				
			return false;
		}

		// Indicates whether the specified key is to be serialized.
		override public bool ShouldSerialize(string keyword)
		{
			ADP.CheckArgumentNull(keyword, "keyword");
			Keywords index;
			// Translates the synonym to its canonical name before asking the base class, because
			// the base dictionary holds canonical keys only; unknown keywords give false.
			if(_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index]))
			   return true;
		    
		    return false;
		  
		}
		
	// Retrieves the value corresponding to the supplied key.
		override public bool TryGetValue(string keyword, out Object value)
		{
			// Unlike the indexer and Remove, this trims surrounding whitespace before the lookup,
			// so " Database " is found.
			if(keyword != null)   
			    keyword = keyword.Trim();
			Keywords index;
			if(_keywords.TryGetValue(keyword, out index))
			{
				// A recognized keyword always succeeds and yields the typed value, or the default
				// if the option was never set.
				value = GetKeywordValue(index);
				return true;
			}
			value = null;
			return false;
		}

		override public bool IsFixedSize
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry(446890449u);                    
			
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit(446890449u, 0, 0ul);    

			    // The key set is the fixed keyword table: entries can change value or be removed,
			    // but an unknown key is refused by GetIndex, so no other key can be added.
			    return true;
			}
		}

		// Gets an System.Collections.ICollection that contains the keys in the System.Data.Common.DbConnectionStringBuilder.
		private static StringCollection _keysCollection = null;

		override public ICollection Keys
		{
			get
			{
				if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry (446890566u);				
				
				// Built once and cached in a static field that every instance shares, holding the
				// canonical names in enum order. The list does not depend on which options are
				// set, and callers receive the shared collection itself.
				if(null == _keysCollection) 
				{
				   _keysCollection = new StringCollection();
				   _keysCollection.AddRange(_validKeywords);
				}
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890566u, 0, 0ul);                                  				
				return _keysCollection;
			}
		}

		// Gets an System.Collections.ICollection that contains the values in the System.Data.Common.DbConnectionStringBuilder.
		override public ICollection Values
		{
			get
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry (446890565u);				
				
				// A fresh list with one typed value per keyword in enum order, parallel to Keys.
				// Unset options contribute their defaults; for example, Pooling gives true and
				// Database gives an empty string.
				ArrayList values = new ArrayList();
				
				for(int i = 0 ; i < _validKeywords.Length ; i++)
					values.Add(GetKeywordValue((Keywords)i));
				
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446890565u, 0, 0ul);                                  				

				return values;
			}
		}

		// Determines whether the association exists in the Hashtable.
		override public bool ContainsKey(string keyword)
		{			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1 (446891099u, 6u, 0, keyword);				
			
			ADP.CheckArgumentNull(keyword, "keyword");

			// Answers whether the keyword is recognized under any synonym, not whether a value has
			// been set, so "pwd" gives true on an empty builder.
			bool contains = _keywords.ContainsKey(keyword);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446891099u, 0, 0ul);                                  			
			return contains;
		}

		// Clears the contents of the DbConnectionStringBuilder instance.
		override public void Clear()
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry (446891274u);				
				
			// The base dictionary is emptied first. The field resets are skipped while
			// _bDoneConstructor is false, which is when the base ConnectionString setter clears
			// during the constructor. After that, every Clear, including the one the base runs
			// when ConnectionString is reassigned, restores every field default.
			// bManSet_Authentication is not reset here.
			base.Clear();
			if(_bDoneConstructor)
 				for(int i = 0; i < _validKeywords.Length; ++i)
					Reset((Keywords)i);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446891274u, 0, 0ul);                                  				
		}

		#endregion
		
		#region Private functions
		// Resets the keyword to its default value.
		private void Reset(Keywords index)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry (446891273u);

			// Passes a null value, which the Reset branches never read. They assign defaults
			// straight to the fields without touching the base dictionary, so callers must remove
			// the base entry themselves.
			PerformAction(index, null, ActionType.Reset);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit (446891273u, 0, 0ul);						      
		}

		// Retrieves the value corresponding to the supplied key from this DB2ConnectionStringBuilder.
		private object GetKeywordValue(Keywords index)
		{
			// Returns the boxed typed value; string options never come back null on this path.
			return PerformAction(index, null, ActionType.GetKeywordValue);
		}

		// Peforms a variet of actions on a Hashtable based the supplied enum/value pair
		private object PerformAction(Keywords index, object value, ActionType action)
		{
			// Password and trusted-context password values are replaced by asterisks before they
			// reach the entry trace; all other values are traced as given.
			object printpwd = value;
            if(Keywords.Password == index || Keywords.TrustedContextSystemPassword == index)
                printpwd = "******";

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry3 (446825564u
				  , 6u, 0, index.ToString()
				  , 6u, 0, printpwd
				  , 6u, 0, action.ToString());
			
			try
			{
			
				// Each case handles all three actions. SetKeyword converts the object and assigns
				// it through the public property, so validation and the base write happen there.
				// GetKeywordValue returns the field, and Reset assigns the default directly. Set
				// and Reset both reach the final return of null.
				switch(index)
				{
					 
					case Keywords.Database:
						if(action == ActionType.SetKeyword) 
							Database = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue) 
							return (_Database != null) ? _Database : "";
						else
							_Database = null;
						break;

					case Keywords.User_ID:
						if(action == ActionType.SetKeyword)
							UserID = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_UserID != null) ? _UserID : "";
						else
							_UserID = null;
						break;

					case Keywords.Password:
						if(action == ActionType.SetKeyword)
							Password = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_Password != null) ? _Password : "";
						else
							_Password = null;
						break;

					case Keywords.Server:
						if(action == ActionType.SetKeyword)
							Server = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_Server != null) ? _Server : "";
						else
							_Server = null;
						break;

					case Keywords.Pooling:
						// Boolean options accept a bool, the ints 0 and 1, and yes/no/true/false
						// strings through ConvertToBoolean.
						if(action == ActionType.SetKeyword)
							Pooling = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _Pooling;
						else
							_Pooling = true;
						break;

					case Keywords.MinPoolSize:
						if(action == ActionType.SetKeyword)
							MinPoolSize = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _MinPoolSize;
						else
							_MinPoolSize = 0;
						break;

					case Keywords.MaxPoolSize:
						if(action == ActionType.SetKeyword)
							MaxPoolSize = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _MaxPoolSize;
						else
							_MaxPoolSize = 0;
						break;

					case Keywords.ConnectionReset:
						if(action == ActionType.SetKeyword)
							ConnectionReset = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _ConnectionReset;
						else
							_ConnectionReset = false;
						break;

					case Keywords.ConnectionLifetime:
						if(action == ActionType.SetKeyword)
							ConnectionLifeTime = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _ConnectionLifetime;
						else
							_ConnectionLifetime = 60;
						break;

					case Keywords.Enlist:
						if(action == ActionType.SetKeyword)
							Enlist = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _Enlist;
						else
							_Enlist = true;
						break;

					case Keywords.StaticLatch:
						if(action == ActionType.SetKeyword)
							StaticLatch = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _StaticLatch;
						else
							_StaticLatch = 0;
						break;

					case Keywords.Graphic:
						if(action == ActionType.SetKeyword)
							Graphic = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _Graphic;
						else
							_Graphic = 0;
						break;

					case Keywords.ConvertToLong:
						if(action == ActionType.SetKeyword)
							ConvertToLong = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _ConvertToLong;
						else
							_ConvertToLong = 0;
						break;
               
					case Keywords.PersistSecurityInfo:
						if(action == ActionType.SetKeyword)
							PersistSecurityInfo = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _PersistSecurityInfo;
						else
							_PersistSecurityInfo = false;
						break;

					case Keywords.ConnStrPwdEncrypt:
						if(action == ActionType.SetKeyword)
							ConnStrPwdEncrypt = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _ConnStrPwdEncrypt;
						else
							_ConnStrPwdEncrypt = true;
						break;

					case Keywords.EnsureDefaultDFRM:
						if(action == ActionType.SetKeyword)
							EnsureDefaultDFRM = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _EnsureDefaultDFRM;
						else
							_EnsureDefaultDFRM = false;
						break;

					case Keywords.Connect_Timeout:
						if(action == ActionType.SetKeyword)
						{
							// Integer conversion is tried first. If it throws for any reason, the
							// value is read as a double and truncated by the cast, so "30.5" (with
							// a period decimal separator) becomes 30. Because the catch is
							// unrestricted, a range error from the setter, such as 40000, is also
							// retried this way, and the setter then throws again.
							try 
							{
								Connect_Timeout = ConvertToInt32(value);
							}
							catch
							{
								Connect_Timeout = (Int32) ConvertToDouble(value);
							}
						}
						else if(action == ActionType.GetKeywordValue)
							return _ConnectTimeout;
						else
							_ConnectTimeout = 0;
						break;

					case Keywords.QueryTimeout:
						if(action == ActionType.SetKeyword)
							QueryTimeout = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _QueryTimeout;
						else
							_QueryTimeout = -1;
						break;

					case Keywords.IsolationLevel:
						if(action == ActionType.SetKeyword)
							IsolationLevel = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_IsolationLevel != null) ? _IsolationLevel : "";
						else
							_IsolationLevel = null;
						break;

					case Keywords.CurrentSchema:
						if(action == ActionType.SetKeyword)
							CurrentSchema = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_CurrentSchema != null) ? _CurrentSchema : "";
						else
							_CurrentSchema = null;
						break;
						
					case Keywords.CLISchema:
						if(action == ActionType.SetKeyword)
							CLISchema = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_CLISchema != null) ? _CLISchema : "";
						else
							_CLISchema = null;
						break;
						
					case Keywords.SysSchema:
						if(action == ActionType.SetKeyword)
							SysSchema = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_SysSchema != null) ? _SysSchema : "";
						else
							_SysSchema = null;
						break;

					case Keywords.DBName:
						if(action == ActionType.SetKeyword)
							DBName = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_DBName != null) ? _DBName : "";
						else
							_DBName = null;
						break;

					case Keywords.TableType:
						if(action == ActionType.SetKeyword)
							TableType = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_TableType != null) ? _TableType : "";
						else
							_TableType = null;
						break;

					case Keywords.SchemaList:
						if(action == ActionType.SetKeyword)
							SchemaList = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_SchemaList != null) ? _SchemaList : "";
						else
							_SchemaList = null;
						break;

					case Keywords.MapDate:
						if(action == ActionType.SetKeyword)
							MapDate = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _MapDate;
						else
							_MapDate = 0;
						break;

					case Keywords.MapTime:
						if(action == ActionType.SetKeyword)
							MapTime = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _MapTime;
						else
							_MapTime = 0;
						break;

					case Keywords.MapTimestamp:
						if(action == ActionType.SetKeyword)
							MapTimestamp = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _MapTimestamp;
						else
							_MapTimestamp = 0;
						break;

					case Keywords.Authentication:
						if(action == ActionType.SetKeyword)
						{
							// The ClientEncAlg check is made here as well as in the property
							// setter. This copy compares the getter's text with the empty string,
							// so an unset ClientEncAlg, which the getter reports as "", allows any
							// authentication value through this check.
							string value_string = ConvertToString(value);
							if(!(string.Empty).Equals(ClientEncAlg) && (!value_string.ToUpper().Equals("SERVER_ENCRYPT")))
							{
								throw ADP.InvalidConnectionOption("Authentication");
							}
							Authentication = value_string;
						}
						else if(action == ActionType.GetKeywordValue)
						    return (_Authentication != null) ? _Authentication : "";
						else
						    _Authentication = null;
						break;
                    
					case Keywords.Instance:
						if(action == ActionType.SetKeyword)
							Instance = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return (_Instance != null) ? _Instance : "";
						else
							_Instance = null;
						break;

					case Keywords.Interrupt:
						if(action == ActionType.SetKeyword)
							Interrupt = ConvertToInt32(value);
						else if(action == ActionType.GetKeywordValue)
							return _Interrupt;
						else
							_Interrupt = 0;
						break;

					case Keywords.ServerType:
						if(action == ActionType.SetKeyword)
							ServerType = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
							return _ServerType;
						else
							_ServerType = "";
						break;

					case Keywords.NamedParameters:
						if(action == ActionType.SetKeyword)
							NamedParameters = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _NamedParameters;
						else
							_NamedParameters = true;
						break;

					case Keywords.ClientEncAlg:
						if(action == ActionType.SetKeyword)
						{
							string value_string = ConvertToString(value);
							// An empty or SERVER_ENCRYPT Authentication lets the algorithm
							// through; anything else throws. Authentication is then set through
							// its property, which marks it as explicitly set, before ClientEncAlg
							// is assigned. The ClientEncAlg setter's own check therefore sees
							// SERVER_ENCRYPT and passes, and a later Remove of ClientEncAlg leaves
							// Authentication in place.
							if(!Authentication.ToUpper().Equals(string.Empty) && (!Authentication.ToUpper().Equals("SERVER_ENCRYPT")))
							{
								throw ADP.InvalidConnectionOption("ClientEncAlg");
							}
							Authentication = "SERVER_ENCRYPT";
							ClientEncAlg = value_string;
						}
						else if(action == ActionType.GetKeywordValue)
						    return (_ClientEncAlg != null) ? _ClientEncAlg : "";
						else
						    _ClientEncAlg = null;
						break;

					case Keywords.DelimIdent:
						if(action == ActionType.SetKeyword)
							DelimIdent = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _DelimIdent;
						else
							_DelimIdent = true;
						break;

					case Keywords.UseIsnullSP:
						if(action == ActionType.SetKeyword)
							UseIsnullSP = ConvertToBoolean(value);
						else if(action == ActionType.GetKeywordValue)
							return _UseIsnullSP;
						else
							_UseIsnullSP = false;
						break;

                    case Keywords.TrustedContextSystemUserID:
						if(action == ActionType.SetKeyword)
						    TrustedContextSystemUserID = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _TrustedContextSystemUserID;
						else
						    _TrustedContextSystemUserID = "";
						break;
                    
				case Keywords.TrustedContextSystemPassword:
						if(action == ActionType.SetKeyword)
						    TrustedContextSystemPassword = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _TrustedContextSystemPassword;
						else
						    _TrustedContextSystemPassword = "";
						break;
                    
					case Keywords.Security:
						if(action == ActionType.SetKeyword)
						    Security = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _Security;
						else
						    _Security = "";
						break;
                    
					case Keywords.executionMode:
						if(action == ActionType.SetKeyword)
						    executionMode = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _executionMode;
						else
						    _executionMode = "";
						break;
                    
					case Keywords.captureMode:
						if(action == ActionType.SetKeyword)
						    captureMode = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _captureMode;
						else
						    _captureMode = "";
						break;
                    
					case Keywords.pureQueryXML:
						if(action == ActionType.SetKeyword)
						    pureQueryXML = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _pureQueryXML;
						else
						    _pureQueryXML = "";
						break;
                    
					case Keywords.traceFile:
						if(action == ActionType.SetKeyword)
						    traceFile = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _traceFile;
						else
						    _traceFile = "";
						break;
                    
					case Keywords.collection:
						if(action == ActionType.SetKeyword)
						    collection = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _collection;
						else
						    _collection = "";
						break;
                    
					case Keywords.rootPkgName:
						if(action == ActionType.SetKeyword)
						    rootPkgName = ConvertToString(value);
						else if(action == ActionType.GetKeywordValue)
						    return _rootPkgName;
						else
						    _rootPkgName = "";
						break;
					// LastCount, or any value outside the enum, lands here. An enum member without
					// a case would make Values and Clear throw, because they visit every index.
					default:
						// Invalid enum value
						throw ADP.Argument("Invalid argument for index " + index);
				}
			}
			finally
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446825564u, 0, 0ul);
			}
			// Reached after SetKeyword and Reset, which have nothing to return.
			return null;
		}
		
		// Returns the Keywords enum corresponding to this keyword
		private static Keywords GetIndex(string keyword)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1 (446825592u, 6u, 0, keyword);				
			
			try
			{
				// Null throws through CheckArgumentNull, and an unrecognized name throws
				// ODC.InvalidArgument, so the indexer never silently ignores a keyword. Unlike
				// TryGetValue, this does not trim whitespace.
				ADP.CheckArgumentNull(keyword, "keyword");
				Keywords index;
				if(_keywords.TryGetValue(keyword, out index))
				       return index;

				throw ODC.InvalidArgument();
			}
			finally
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit (446825592u, 0, 0ul);                                  			
			}
		}

		// setters for _validKeywords
		private void SetValue(string keyword, bool value)
		{
			// Writes the canonical key straight through the base indexer, not this class's
			// override, so no keyword mapping or validation runs a second time. bool.ToString
			// ignores the provider and gives "True" or "False".
			base[keyword] = value.ToString((IFormatProvider)null);
		}
		
		private void SetValue(string keyword, int value)
		{
			// A null provider means the current culture's number format is used.
			base[keyword] = value.ToString((IFormatProvider)null);
		}

		/// <summary>
		/// Doubles follow the same rule: with a null provider, the current culture decides the
		/// decimal separator.
		/// </summary>
		private void SetValue(string keyword, double value)
		{
			base[keyword] = value.ToString((IFormatProvider)null); 
		}
		
		private void SetValue(string keyword, string value)
		{
			// Null strings are refused, which is why the property setters never store null. The
			// null-means-unset state of the string fields therefore comes only from construction
			// or from Reset.
			if(value == null)
                throw ODC.InvalidArgument();
			base[keyword] = value;
		}

		// Converts the supplied value to a string
		static private string ConvertToString(object value)
		{
            // Strings pass through unchanged; any other object goes through Convert.ToString with
            // a null provider, so the int 5 becomes "5".
            if(value == null)
                throw ODC.InvalidArgument();

			if (value is string)
				return (value as string);
			return Convert.ToString(value, null);
		}
		
		// Converts the supplied value to an integer value
		static private int ConvertToInt32(object value)
		{
            if(value == null)
                throw ODC.InvalidArgument();
			
			// Boxed ints are unboxed directly. Other values use Convert.ToInt32, so "15" gives 15,
			// a double 15.6 rounds to 16, and a non-numeric string throws FormatException.
			if (value is int)
				return (int) value;
			return Convert.ToInt32(value, null);
		}
		
		static private double ConvertToDouble(object value)
		{
            if(value == null)
                throw ODC.InvalidArgument();
			
			if (value is double)
				return (double) value;
			return Convert.ToDouble(value, null);
		}

		// Converts the supplied value to a boolean
		static private bool ConvertToBoolean(object value)
		{
			// Null is rejected with the argument-null helper rather than with ODC.InvalidArgument
			// as in the other converters.
			ADP.CheckArgumentNull(value, "value");

			if (value is bool)
				return (bool) value;

			// An int must be exactly 0 or 1; for example, 2 throws an argument error.
			if (value is int) 
			{
				int i = (int) value;
				if (i == 1)
					return true;
				else if (i == 0)
					return false;
				throw ADP.Argument("value=" + value.ToString());
			}
			string tmp = value as string;
			if (null != tmp)
			{
				// Strings are compared lower-cased, so "YES" and "False" both work. The strings
				// "0" and "1" are rejected outright, even though the ints 0 and 1 are accepted.
				tmp = tmp.ToLower();
				if (tmp == "yes" || tmp == "true")
					return true;
				else if (tmp == "no" || tmp == "false")
					return false;
				else if (tmp == "0" || tmp == "1")
					throw ADP.Argument("value=" + tmp);
			}
			// Anything else, such as other strings or numeric types other than int, goes to
			// Convert.ToBoolean. A FormatException from it, for example for "maybe", is rethrown
			// as an argument error. Other numeric types follow Convert's nonzero-is-true rule, so
			// a long 2 gives true.
			try
			{
				return Convert.ToBoolean(value, null);
			} 
			catch (FormatException e)
			{
				throw ADP.Argument(e.Message);
			}
		}
        #endregion

		/// <summary>
		/// Each member's numeric value is its slot in _validKeywords and the loop index in Clear
		/// and Values, so members must stay contiguous from zero with LastCount last. Adding an
		/// option means adding a member before LastCount, its canonical name in InitKeywords, its
		/// spellings in InitHash, a field, a property and a PerformAction case.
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
			NamedParameters,
			ClientEncAlg,
			DelimIdent,
			UseIsnullSP,
			TrustedContextSystemUserID,
			TrustedContextSystemPassword,
			Security,
			executionMode,
			captureMode,
			pureQueryXML,
			traceFile,
			collection,
			rootPkgName,
			LastCount		// Used to get the number of valid enums - always lasts
		}
		
		/// <summary>
		/// Selects what PerformAction does for a keyword: store a new value, restore the default,
		/// or read the current value.
		/// </summary>
		private enum ActionType
		{
			SetKeyword,
            Reset,
			GetKeywordValue
		}
	}
	#endregion
}
