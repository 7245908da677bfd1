/*
 * Turns connection strings for this data provider into 37 typed settings and back, building on the
 * framework's DbConnectionStringBuilder. A static constructor fills two lookup tables once: an
 * array of canonical keyword names indexed by the Keywords enum, and a case-insensitive dictionary
 * that maps every accepted spelling and alias to that enum. The indexer, Remove, ShouldSerialize,
 * TryGetValue and ContainsKey resolve a keyword through the dictionary, and PerformAction then
 * sets, reads or resets the matching setting. Each property setter validates its value, writes the
 * text into the base dictionary under the canonical name and caches the typed value in a private
 * field, so base entries and fields must always change together. A nested TypeConverter lets
 * design-time serializers rebuild a builder from its connection string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Security.Permissions;
using System.Globalization;
using System.Reflection;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder"]/*' />
  [DefaultProperty("Database")]
  [TypeConverter(typeof(IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter))]
  public sealed class IfxConnectionStringBuilder : DbConnectionStringBuilder
  {
    #region internal Keywords

      /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Keywords"]/*' />
        internal enum Keywords
        : int
        {
            /// <summary>
            /// Each member's numeric value is its slot in _validKeywords and its position in Keys
            /// and Values, counting from Database at 0. Values and Clear cast the loop counters 0,
            /// 1, 2 and so on back to this enum, so the members must stay contiguous, with no
            /// explicit values that leave gaps.
            /// </summary>
            Database = 0,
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
	    DelimIdent,
	    UseIsnullSP,
	    TrustedContextSystemUserID,
	    TrustedContextSystemPassword,
            /// <summary>
            /// LastCount equals the number of real keywords (37 here) and sizes _validKeywords. A
            /// new keyword goes before it and also needs a canonical name in InitKeywords, at least
            /// one spelling in InitHash, a field, a property and a case in PerformAction. Without
            /// that case, Values and Clear would reach the default branch of PerformAction and
            /// throw.
            /// </summary>
            LastCount,	// This must always be the last value in the list
        }

    #endregion internal Keywords
        
    #region Constructors

    /// <exclude/>
    public IfxConnectionStringBuilder()
      : this((string)null)
    {
       // The trace flag is read once into a local, so the entry and exit records of a call are
       // either both written or both skipped. Chaining to the string constructor with null skips
       // parsing, because that constructor only applies a non-empty string, so every field keeps
       // its initializer value.
       bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;

       if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_ConnectionStringBuilder_ConstructorEntry1);

       // The chained constructor has already set this flag. It stays true from here on, so any
       // later Clear also resets the typed fields.
       _bDoneConstructor = true;

       if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_ConnectionStringBuilder_ConstructorExit1,SystemCS.S_OK,scopeID);
    }
	#endregion

	#region Fields

    /// <summary>
    /// False only while the string constructor is still running. Clear reads it to decide whether
    /// to reset the typed fields as well as the base dictionary.
    /// </summary>
    private bool _bDoneConstructor;
    /// <summary>
    /// Typed copies of each setting, kept beside the text the base class holds. Their initializers
    /// are the defaults a new builder reports, and the Reset branch of PerformAction must assign
    /// exactly the same values.
    /// </summary>
    private int _MinPoolSize = 0;
    private int _MaxPoolSize = 0;
    private int _ConnectTimeout = 0;
    /// <summary>
    /// A new or cleared builder reports a lifetime of 60. After Remove("Connection Lifetime"),
    /// PerformAction's Reset branch puts 60 back, matching this initializer.
    /// </summary>
    private int _ConnectionLifetime = 60;
    private bool _ConnectionReset = false;
    private bool _Pooling = true;
    private bool _Enlist = true;
    private bool _PersistSecurityInfo = false;
    private bool _ConnStrPwdEncrypt = true;
    private bool _EnsureDefaultDFRM = false;
    /// <summary>
    /// The QueryTimeout setter rejects any negative number, so -1 appears only from this
    /// initializer or from Reset. Reading -1 therefore means no value has been assigned since
    /// construction, Clear or Remove.
    /// </summary>
    private  int    _QueryTimeout = -1;
    /// <summary>
    /// String settings start as null. Their getters and GetKeywordValue map null to an empty
    /// string, so callers never receive null for these.
    /// </summary>
    private string _Database;
    private  string _UserID;
    private  string _Password;
    private string _Server;
    private  string _IsolationLevel;
    private  string _CurrentSchema;
    private  string _CLISchema;
    private  string _SysSchema;
    private  string _DBName;
    private  string _TableType;
    private  string _SchemaList;
    private int _MapDate = 0;
    private int _MapTime = 0;
    private int _MapTimestamp = 0;
    private int _StaticLatch = 0;
    private int _Graphic = 0;
    private int _ConvertToLong = 0;
    private string _Authentication;
    private string _Instance;
    private int _Interrupt = 0;
    /// <summary>
    /// _ServerType and the two trusted-context strings start as empty strings rather than null, and
    /// their getters return the field unchanged. Reset puts an empty string back, which keeps that
    /// true.
    /// </summary>
    private string _ServerType = "";
    private bool _NamedParameters = true;
    private bool _DelimIdent = true;
    private bool _UseIsnullSP = false;
    private string _TrustedContextSystemUserID="";
    private string _TrustedContextSystemPassword="";

    /// <summary>
    /// _validKeywords holds one canonical name per Keywords value and is the key every setter
    /// writes into the base dictionary. _keywords, declared next, maps every accepted spelling to
    /// its Keywords value. The static constructor fills both once, and they are not changed
    /// afterwards.
    /// </summary>
    private static readonly string[] _validKeywords;
    //don't try localizing the hash keys.  These keywords names are part of the connectionstring value-pair contract.
    internal static readonly  Dictionary<string, Keywords> _keywords;
    /// <summary>
    /// Built on the first read of Keys and then shared by every instance of the builder. It lists
    /// canonical names only.
    /// </summary>
    private static System.Collections.Specialized.StringCollection _keysCollection = null;
    #endregion Fields

   #region Constructors

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilder"]/*' />
    public IfxConnectionStringBuilder(string connectionString)
    {
       bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;

       if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_ConnectionStringBuilder_ConstructorEntry2);

       // A null or empty string leaves every setting at its default. Otherwise the base
       // ConnectionString setter parses the pairs and applies each one through this class's
       // indexer. An unknown keyword therefore makes GetIndex throw, and an out-of-range value
       // makes the property setter throw, out of this constructor.
       if(connectionString != null && connectionString.Length > 0)
         ConnectionString = connectionString;

       // Set only after parsing, so a Clear triggered while ConnectionString is being applied
       // above skips the field reset. The fields still hold their initializer values at that
       // point.
       _bDoneConstructor = true;

       if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_ConnectionStringBuilder_ConstructorExit2,SystemCS.S_OK,scopeID);
    }

    /// <summary>
    /// Runs once before the first use of the class. InitKeywords and InitHash do not depend on each
    /// other, so their order here does not matter.
    /// </summary>
    static IfxConnectionStringBuilder()
    {
        _validKeywords = InitKeywords();
        _keywords = InitHash();
    }

    /// <summary>
    /// Every slot from 0 to LastCount - 1 must be filled. Keys copies this array as is, Remove and
    /// ShouldSerialize pass its entries to the base class, and the property setters write under
    /// these same strings. A name here and the string in the matching setter must therefore be
    /// identical.
    /// </summary>
    private static string[] InitKeywords()
    {
        // With LastCount at 37, the array has 37 slots, one per keyword.
        string[] tmp = new string[(int)Keywords.LastCount];

        tmp[(int)Keywords.Database] = "Database";
        // The canonical form keeps the space, so a connection string produced by this builder
        // writes "User ID" even when the caller used "uid" or "UserID".
        tmp[(int)Keywords.User_ID] = "User ID";
        tmp[(int)Keywords.Password] = "Password";
        tmp[(int)Keywords.Server] = "Server";
        tmp[(int)Keywords.ConnectionLifetime] = "Connection Lifetime";
        tmp[(int)Keywords.ConnectionReset] = "Connection Reset";
        tmp[(int)Keywords.Enlist] = "Enlist";
        tmp[(int)Keywords.MaxPoolSize] = "Max Pool Size";
        tmp[(int)Keywords.MinPoolSize] = "Min Pool Size";
        tmp[(int)Keywords.PersistSecurityInfo] = "Persist Security Info";
        // Several canonical names have no spaces (ConnStrPwdEncrypt, QueryTimeout and those after
        // them), so they appear in generated connection strings exactly as written here.
        tmp[(int)Keywords.ConnStrPwdEncrypt] = "ConnStrPwdEncrypt";
        tmp[(int)Keywords.EnsureDefaultDFRM] = "EnsureDefaultDFRM";
        tmp[(int)Keywords.Pooling] = "Pooling";
        tmp[(int)Keywords.Connect_Timeout] = "Connect Timeout";
        tmp[(int)Keywords.QueryTimeout] ="QueryTimeout";
        tmp[(int)Keywords.IsolationLevel] ="IsolationLevel";
        tmp[(int)Keywords.CurrentSchema] ="CurrentSchema";
        tmp[(int)Keywords.CLISchema] ="CLISchema";
        tmp[(int)Keywords.SysSchema] ="SysSchema";
        tmp[(int)Keywords.DBName] ="DBName";
        tmp[(int)Keywords.TableType] ="TableType";
        tmp[(int)Keywords.SchemaList] ="SchemaList";
        tmp[(int)Keywords.MapDate] = "MapDate";
        tmp[(int)Keywords.MapTime] = "MapTime";
        tmp[(int)Keywords.MapTimestamp] = "MapTimestamp";
        tmp[(int)Keywords.StaticLatch] = "StaticLatch";
        tmp[(int)Keywords.Graphic] = "Graphic";
        tmp[(int)Keywords.ConvertToLong] = "ConvertToLong";
        tmp[(int)Keywords.Authentication] ="Authentication";
        tmp[(int)Keywords.Instance] ="Instance";
        tmp[(int)Keywords.Interrupt] = "Interrupt";
        tmp[(int)Keywords.ServerType] = "ServerType";
        tmp[(int)Keywords.NamedParameters] = "NamedParameters";
        tmp[(int)Keywords.DelimIdent] = "DelimIdent";
	tmp[(int)Keywords.UseIsnullSP] = "UseIsnullSP";
	tmp[(int)Keywords.TrustedContextSystemUserID] = "TrustedContextSystemUserID";
	tmp[(int)Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword";
        return tmp;
    }

    //don't try localizing the hash keys.  These keywords names are part of the connectionstring value-pair contract.
    private static Dictionary<string, Keywords> InitHash()
    {
        // The comparer ignores case using invariant culture rules, so "DATABASE", "database" and
        // "Database" all resolve to Keywords.Database. Add throws on a key already present under
        // that comparer. A new alias that differs from an existing one only by case would
        // therefore make the static constructor throw and leave the type unusable. The initial
        // capacity of 50 equals the number of entries added below.
        Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(
                                 50, StringComparer.InvariantCultureIgnoreCase);
        hash.Add("Database", Keywords.Database);
        // Aliases map to the same enum value as the canonical name. "UserID", "User ID" and "uid"
        // all become Keywords.User_ID, and the builder then stores the value only under "User ID".
        hash.Add("UserID", Keywords.User_ID);
        hash.Add("User ID", Keywords.User_ID);
        hash.Add("uid", Keywords.User_ID);
        hash.Add("Password", Keywords.Password);
        // "pwd" resolves to Keywords.Password, whose value PerformAction masks in its entry trace.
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
        // Three spellings lead to the same timeout setting. Only case is ignored, so spaces inside
        // a key must match exactly: "Connect  Timeout" with two spaces is not found.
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
        hash.Add("DelimIdent", Keywords.DelimIdent);
        hash.Add("UseIsnullSP", Keywords.UseIsnullSP);
        hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
        // The trusted-context settings accept a spaced long form and a short form in addition to
        // the canonical name.
        hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
        hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
        hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
        hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
        hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);

        return hash;
    }


	#endregion

	#region Properties
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.this[.string.].this"]/*' />
    override public object this[string keyword]
    {
       	// Reading an unknown keyword throws from GetIndex rather than returning null. For a known
       	// keyword that was never set, the getter returns the default held in the typed field.
       	get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
        	   IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_getthisEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_getthisExit,SystemCS.S_OK,scopeID);;

            // For example, this["uid"] resolves to Keywords.User_ID and returns _UserID, or an
            // empty string if that is null. this["Pooling"] on a new builder returns the boxed
            // bool true.
            return GetKeywordValue(GetIndex(keyword));
        }
	    set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_setthisEntry);

            // A null value removes the keyword instead of storing it, which also returns the typed
            // field to its default.
            if (value != null)
            {
                Keywords index = GetIndex(keyword);
                // PerformAction converts the object and assigns it through the property setter.
                // The same range checks and base-dictionary write apply as when the property is
                // set directly.
                PerformAction(index, value, ActionType.SetKeyword);
            }
            else
            {
                    // Remove's result is discarded. Assigning null to an unknown keyword does
                    // nothing and does not throw, while assigning a non-null value to an unknown
                    // keyword throws from GetIndex.
                    Remove(keyword);
            }

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_setthisExit,SystemCS.S_OK,scopeID);;
            }
	}
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Database"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Database"),
        ResCategory("IfxConnectionStringBuilder_Category_Source"),
        ResDescription("IfxConnectionStringBuilder_Database")]
    public string Database{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
            	  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetDatabaseEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetDatabaseExit,SystemCS.S_OK,scopeID);;
    	    // A null field, as on a new builder or after Remove, reads as an empty string.
    	    return (_Database!=null) ? _Database: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
            	  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetDatabaseEntry,PDType.String,value);

    	    // SetValue runs before the field is assigned and throws for a null string, so
    	    // assigning null here leaves both the base entry and _Database unchanged. A non-null
    	    // value updates the text entry first and then the typed copy.
    	    SetValue("Database", value);
    	    _Database = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetDatabaseExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.UserID"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("UserID"),
     ResCategory("IfxConnectionStringBuilder_Category_Security"),
     ResDescription("IfxConnectionStringBuilder_UserID")]
    public string UserID
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetUserIDEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetUserIDExit,SystemCS.S_OK,scopeID);;
    	    return (_UserID!=null) ? _UserID : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetUserIDEntry,PDType.String,value);

    	    // The base entry is written under the canonical "User ID", the same name Remove passes
    	    // to the base class for any of the user-id aliases.
    	    SetValue("User ID", value);
    	    _UserID = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetUserIDExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Password"]/*' />
    [PasswordPropertyText(true)]
    [RefreshProperties(RefreshProperties.All), DisplayName("Password"),
     ResCategory("IfxConnectionStringBuilder_Category_Security"),
     ResDescription("IfxConnectionStringBuilder_Password")]
    public string Password{
        // PasswordPropertyText only masks the value in a property grid; this getter returns the
        // stored text.
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetPasswordEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetPasswordExit,SystemCS.S_OK,scopeID);;
    	    // After Remove("pwd") or Clear, the field is null and this getter reads it as an empty
    	    // string.
    	    return (_Password!=null) ? _Password : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            // Unlike most setters here, the entry trace records no value, so the password text is
            // not written to the trace from this point.
            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_SetPasswordEntry);

    	    // Stored under "Password" in the base dictionary, which is where the base class reads
    	    // the text it places in ConnectionString.
    	    SetValue("Password", value);
    	    _Password = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetPasswordExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Server"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Server"),
     ResCategory("IfxConnectionStringBuilder_Category_Source"),
     ResDescription("IfxConnectionStringBuilder_Server")]
    public string Server{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetServerEntry);

            // The exit traces of both Server accessors carry the current value, unlike most
            // getters in this class.
            if(bTraceOn)
    	 IfxTrace.PDExit1(UniqueID.IDS_IFX_Connection_StringBuilder_GetServerExit,SystemCS.S_OK,scopeID,PDType.String,_Server);
    	    return (_Server!=null) ? _Server : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetServerEntry,PDType.String,value);

    	    SetValue("Server", value);
    	    _Server = value;

            if(bTraceOn)
    	 IfxTrace.PDExit1(UniqueID.IDS_IFX_Connection_StringBuilder_SetServerExit,SystemCS.S_OK,scopeID,PDType.String,_Server);
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Pooling"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Pooling"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_Pooling")]
    public bool Pooling{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetPoolingEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetPoolingExit,SystemCS.S_OK,scopeID);;
    	    return _Pooling;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetPoolingEntry,PDType.String,value);

    	    // SetValue writes bool values as "True" or "False", so Pooling = false appears as
    	    // Pooling=False in the connection string text.
    	    SetValue("Pooling", value);
    	    _Pooling = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetPoolingExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.MinPoolSize"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Min Pool Size"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_MinPoolSize")]
    public int MinPoolSize{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetMinPoolSizeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetMinPoolSizeExit,SystemCS.S_OK,scopeID);;
    	    return _MinPoolSize;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetMinPoolSizeEntry,PDType.String,value);

            // Only negative values are rejected, and each pool bound is checked on its own: a
            // minimum of 10 with a maximum of 5 passes both setters. The exception is thrown
            // before SetValue, so a rejected value leaves the base entry and the field unchanged.
            if (value < 0) {
                throw (ADP.InvalidConnectionOption("Min Pool Size"));
            }
            SetValue("Min Pool Size", value);
    	    _MinPoolSize = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetMinPoolSizeExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.MaxPoolSize"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Max Pool Size"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_MaxPoolSize")]
    public int MaxPoolSize{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetMaxPoolSizeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetMaxPoolSizeExit,SystemCS.S_OK,scopeID);;
    	    return _MaxPoolSize;
    	}
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetMaxPoolSizeEntry,PDType.String,value);

            // Zero, the default, passes this check. Any negative maximum throws before anything is
            // stored.
            if (value < 0) {
                throw (ADP.InvalidConnectionOption("Max Pool Size"));
            }
            SetValue("Max Pool Size", value);
    	    _MaxPoolSize = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetMaxPoolSizeExit,SystemCS.S_OK,scopeID);;
        }
	}

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ConnectionReset"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Connection Reset"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_ConnectionReset")]
    public bool ConnectionReset{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnectionResetEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnectionResetExit,SystemCS.S_OK,scopeID);;
    	    return _ConnectionReset;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnectionResetEntry,PDType.String,value);

            // Connection Reset has no range to check; any bool is stored and cached.
            SetValue("Connection Reset", value);
    	    _ConnectionReset = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnectionResetExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ConnectionLifeTime"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Connection Lifetime"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_ConnectionLifetime")]
    public int ConnectionLifeTime{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnectionLifetimeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnectionLifetimeExit,SystemCS.S_OK,scopeID);;
    	    return _ConnectionLifetime;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnectionLifetimeEntry,PDType.String,value);

            // The accepted range starts at -1: -1 and 0 are stored, while -2 throws. When nothing
            // is set, the value is 60.
            if (value < -1) {
                throw (ADP.InvalidConnectionOption("Connection Lifetime"));
            }
            SetValue("Connection Lifetime", value);
    	    _ConnectionLifetime = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnectionLifetimeExit,SystemCS.S_OK,scopeID);;
    	}
    }


    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Enlist"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Enlist"),
     ResCategory("IfxConnectionStringBuilder_Category_Pooling"),
     ResDescription("IfxConnectionStringBuilder_Enlist"),
     Browsable(false)]
    public bool Enlist{
        // Browsable(false) hides Enlist from property grids. It can still be set through code, the
        // indexer or a connection string.
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetEnlistEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetEnlistExit,SystemCS.S_OK,scopeID);;
    	    return _Enlist;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetEnlistEntry,PDType.String,value);

    	    SetValue("Enlist", value);
    	    _Enlist = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetEnlistExit,SystemCS.S_OK,scopeID);;
    	}
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.PersistSecurityInfo"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("PersistSecurityInfo"),
     ResCategory("IfxConnectionStringBuilder_Category_Security"),
     ResDescription("IfxConnectionStringBuilder_PersistSecurityInfo")]
    public bool PersistSecurityInfo{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetPersistSecurityInfoEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetPersistSecurityInfoExit,SystemCS.S_OK,scopeID);;
    	    return _PersistSecurityInfo;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetPersistSecurityInfoEntry,PDType.String,value);

    	    // Stored under the spaced name "Persist Security Info", although the alias without
    	    // spaces is also accepted on input.
    	    SetValue("Persist Security Info", value);
    	    _PersistSecurityInfo = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetPersistSecurityInfoExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ConnStrPwdEncrypt"]/*' />
    [Browsable(false)]
    public bool ConnStrPwdEncrypt
    {
        // Hidden from property grids and, unlike the neighbouring properties, carries no
        // RefreshProperties attribute. It defaults to true, and Reset restores true.
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnStrPwdEncryptEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnStrPwdEncryptExit,SystemCS.S_OK,scopeID);;
    	    return _ConnStrPwdEncrypt;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnStrPwdEncryptEntry,PDType.String,value);

    	    SetValue("ConnStrPwdEncrypt", value);
    	    _ConnStrPwdEncrypt = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnStrPwdEncryptExit,SystemCS.S_OK,scopeID);;
    	}
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.EnsureDefaultDFRM"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("EnsureDefaultDFRM"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_EnsureDefaultDFRM")]
    public bool EnsureDefaultDFRM{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
                IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetEnsureDefaultDFRMEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetEnsureDefaultDFRMExit,SystemCS.S_OK,scopeID);;
    	    return _EnsureDefaultDFRM;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetEnsureDefaultDFRMEntry,PDType.String,value);

    	    // No validation: any bool is written as "True" or "False" and cached. The default and
    	    // reset value is false.
    	    SetValue("EnsureDefaultDFRM", value);
    	    _EnsureDefaultDFRM = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetEnsureDefaultDFRMExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Connect_Timeout"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Connect Timeout"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_ConnectionTimeout")]
    public int Connect_Timeout{
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnect_TimeoutEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnect_TimeoutExit,SystemCS.S_OK,scopeID);;
    	    return _ConnectTimeout;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnect_TimeoutEntry,PDType.String,value);

            // Both ends are inclusive: 0 and 32767 are stored, while -1 or 32768 throw before
            // anything is written. When the value comes through the indexer, PerformAction retries
            // a failed conversion as a double, but this range check still applies to the truncated
            // result.
            if (value < 0 || value > 32767) {
                throw (ADP.InvalidConnectionOption("Connect Timeout"));
            }
            SetValue("Connect Timeout", value);
    	    _ConnectTimeout = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnect_TimeoutExit,SystemCS.S_OK,scopeID);;
    	}
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.QueryTimeout"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("QueryTimeout"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_QueryTimeout")]
    public int QueryTimeout
    {
       get
       {
           bool bTraceOn = IfxTrace.IsTraceOn();
           const ulong scopeID=0;

           if(bTraceOn)
             IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnect_QueryTimeoutEntry);

           if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConnect_QueryTimeoutExit,SystemCS.S_OK,scopeID);;
           return _QueryTimeout;
       }
       set{

           bool bTraceOn = IfxTrace.IsTraceOn();
           const ulong scopeID=0;
           if(bTraceOn)
             IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnect_QueryTimeoutEntry,PDType.String,value);

           // Any non-negative value is accepted, with no upper bound. -1 is refused here even
           // though it is the initial value.
           if (value < 0)
               throw ADP.InvalidConnectionOption("QueryTimeout");

           SetValue("QueryTimeout", value);
           _QueryTimeout = value;

           if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConnect_QueryTimeoutExit,SystemCS.S_OK,scopeID);;
       }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IsolationLevel"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("IsolationLevel"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_IsolationLevel"),
     Browsable(false)]
    public string IsolationLevel
    {
        // The text is stored as given, without checking it against isolation level names. An empty
        // string is accepted.
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetIsolationLevelEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetIsolationLevelExit,SystemCS.S_OK,scopeID);;
    		  return (_IsolationLevel!=null) ? _IsolationLevel: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetIsolationLevelEntry,PDType.String,value);

    		  SetValue("IsolationLevel", value);
    		  _IsolationLevel = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetIsolationLevelExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.CurrentSchema"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("CurrentSchema"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_CurrentSchema")]
    public string CurrentSchema
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetCurrentSchemaEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetCurrentSchemaExit,SystemCS.S_OK,scopeID);;
    		  return (_CurrentSchema!=null) ? _CurrentSchema: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetCurrentSchemaEntry,PDType.String,value);

    		  // Accepts any non-null text, including an empty string, which is then written as an
    		  // entry with an empty value under "CurrentSchema".
    		  SetValue("CurrentSchema", value);
    		  _CurrentSchema = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetCurrentSchemaExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.CLISchema"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("CLISchema"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_CLISchema")]
    public string CLISchema
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetCLISchemaEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetCLISchemaExit,SystemCS.S_OK,scopeID);;
    		  return (_CLISchema!=null) ? _CLISchema : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetCLISchemaEntry,PDType.String,value);

    		  // Like the other schema keywords, SetValue checks the value only for null before
    		  // storing it.
    		  SetValue("CLISchema", value);
    		  _CLISchema = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetCLISchemaExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.SysSchema"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("SysSchema"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_SysSchema")]
    public string SysSchema
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetSysSchemaEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetSysSchemaExit,SystemCS.S_OK,scopeID);;
    		  return (_SysSchema!=null) ? _SysSchema : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetSysSchemaEntry,PDType.String,value);

    		  SetValue("SysSchema", value);
    		  _SysSchema = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetSysSchemaExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.DBName"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("DBName"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_DBName")]
    public string DBName
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetDBNameEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetDBNameExit,SystemCS.S_OK,scopeID);;
    		  return (_DBName!=null) ? _DBName: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetDBNameEntry,PDType.String,value);

    		  // DBName is a separate keyword from Database. Both can be set, and each is kept
    		  // under its own canonical name and field.
    		  SetValue("DBName", value);
    		  _DBName = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetDBNameExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.TableType"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("TableType"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_TableType"),
     Browsable(false)]
    public string TableType
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetTableTypeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetTableTypeExit,SystemCS.S_OK,scopeID);;
    		  return (_TableType!=null) ? _TableType : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetTableTypeEntry,PDType.String,value);

    		  // TableType is hidden from property grids but otherwise behaves like the other
    		  // string settings: null throws, and anything else is stored verbatim.
    		  SetValue("TableType", value);
    		  _TableType = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetTableTypeExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.SchemaList"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("SchemaList"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_SchemaList"),
     Browsable(false)]
    public string SchemaList
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetSchemaListEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetSchemaListExit,SystemCS.S_OK,scopeID);;
    		  return (_SchemaList!=null) ? _SchemaList : "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetSchemaListEntry,PDType.String,value);

    		  // The list is stored as one string; this class does no splitting or validation.
    		  SetValue("SchemaList", value);
    		  _SchemaList = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetSchemaListExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.MapDate"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("MapDate"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_MapDate"),
     Browsable(false)]
    public int MapDate
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapDateEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapDateExit,SystemCS.S_OK,scopeID);;
    	    return _MapDate;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapDateEntry,PDType.String,value);

            // Only 0, 1 and 2 are accepted. A value such as 3 or -1 throws before SetValue, so the
            // previous MapDate value survives.
            if((value != 0) &&
               (value != 1) && 
               (value != 2) ) 
            {
                throw ADP.InvalidConnectionOption("MapDate");
            }
            SetValue("MapDate", value);
    	    _MapDate = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapDateExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.MapTime"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("MapTime"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_MapTime"),
     Browsable(false)]
    public int MapTime
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapTimeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapTimeExit,SystemCS.S_OK,scopeID);;
    	    return _MapTime;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapTimeEntry,PDType.String,value);

            // Same 0-to-2 rule as MapDate: MapTime = 2 is stored, and MapTime = 5 throws.
            if((value != 0) &&
               (value != 1) && 
               (value != 2) ) 
            {
                throw ADP.InvalidConnectionOption("MapTime");
            }
            SetValue("MapTime", value);
            _MapTime = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapTimeExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.MapTimestamp"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("MapTimestamp"),
     ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords"),
     ResDescription("IfxConnectionStringBuilder_MapTimestamp"),
     Browsable(false)]
    public int MapTimestamp
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapTimestampEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetMapTimestampExit,SystemCS.S_OK,scopeID);;
    	    return _MapTimestamp;
    	}
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapTimestampEntry,PDType.String,value);

            // Same three allowed values as MapDate and MapTime. When the value arrives through the
            // indexer as the string "1", ConvertToInt32 first turns it into 1.
            if((value != 0) && (value != 1) && (value != 2) ){
                throw ADP.InvalidConnectionOption("MapTimestamp");
            }
            SetValue("MapTimestamp", value);
            _MapTimestamp = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetMapTimestampExit,SystemCS.S_OK,scopeID);;
        }
	}
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.StaticLatch"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("StaticLatch"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_StaticLatch")]
    public int StaticLatch
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetStaticLatchEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetStaticLatchExit,SystemCS.S_OK,scopeID);;
    	    return _StaticLatch;
    	}
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetStaticLatchEntry,PDType.String,value);

            // No range check: any int, including a negative one, is written and cached.
            SetValue("StaticLatch", value);
            _StaticLatch = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetStaticLatchExit,SystemCS.S_OK,scopeID);;
        }
	}
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Graphic"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Graphic"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_Graphic")]
    public int Graphic
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetGraphicEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetGraphicExit,SystemCS.S_OK,scopeID);;
    	    return _Graphic;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetGraphicEntry,PDType.String,value);

            // Graphic accepts any int, like StaticLatch and ConvertToLong.
            SetValue("Graphic", value);
            _Graphic =value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetGraphicExit,SystemCS.S_OK,scopeID);;
        }
	}
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ConvertToLong"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("ConvertToLong"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_ConvertToLong")]
    public int ConvertToLong
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetConvertToLongEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetConvertToLongExit,SystemCS.S_OK,scopeID);;
    	    return _ConvertToLong;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetConvertToLongEntry,PDType.String,value);

            // Any int is stored without a range check and reset to 0.
            SetValue("ConvertToLong", value);
            _ConvertToLong = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetConvertToLongExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Authentication"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Authentication"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_Authentication")]
    public string Authentication
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetAuthenticationEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetAuthenticationExit,SystemCS.S_OK,scopeID);;
    		  return (_Authentication!=null) ? _Authentication: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetAuthenticationEntry,PDType.String,value);

    		  // The text is stored verbatim with no check of its content. Null throws through
    		  // SetValue.
    		  SetValue("Authentication", value);
    		  _Authentication = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetAuthenticationExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Instance"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Instance"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_Instance")]
    public string Instance
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetInstanceEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetInstanceExit,SystemCS.S_OK,scopeID);;
    		  return (_Instance!=null) ? _Instance: "";
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetInstanceEntry,PDType.String,value);

    		  // Any non-null text is stored; the getter maps a null field to an empty string.
    		  SetValue("Instance", value);
    		  _Instance = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetInstanceExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Interrupt"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("Interrupt"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_Interrupt")]
    public int Interrupt
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetInterruptEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetInterruptExit,SystemCS.S_OK,scopeID);;
    	    return _Interrupt;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetInterruptEntry,PDType.Boolean,value);

            // Interrupt takes any int. A bool such as true passed through the indexer reaches
            // ConvertToInt32 and becomes 1.
            SetValue("Interrupt", value);
            _Interrupt = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetInterruptExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ServerType"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("ServerType"),
     ResCategory("IfxConnectionStringBuilder_Category_Source"),
     ResDescription("IfxConnectionStringBuilder_ServerType")]
    public string ServerType
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetServerTypeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetServerTypeExit,SystemCS.S_OK,scopeID);;
    	    // Returned without a null check because the field starts as an empty string, Reset
    	    // puts an empty string back, and the setter throws on null before assigning.
    	    return _ServerType;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetServerTypeEntry,PDType.String,value);

            SetValue("ServerType", value);
            _ServerType = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetServerTypeExit,SystemCS.S_OK,scopeID);;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.NamedParameters"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("NamedParameters"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_NamedParameters")]
    public bool NamedParameters
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetNamedParametersEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetNamedParametersExit,SystemCS.S_OK,scopeID);;
    	    // Defaults to true; Reset returns it to true.
    	    return _NamedParameters;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetNamedParametersEntry,PDType.Boolean,value);

            SetValue("NamedParameters", value);
            _NamedParameters = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetNamedParametersExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.DelimIdent"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("DelimIdent"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_DelimIdent")]
    public bool DelimIdent
    {
        get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetDelimIdentEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetDelimIdentExit,SystemCS.S_OK,scopeID);;
    	    return _DelimIdent;
        }
        set
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
    	    const ulong scopeID=0;

            if(bTraceOn)
    	 IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_SetDelimIdentEntry,PDType.Boolean,value);

            // DelimIdent also defaults to true. Through the indexer, ConvertToBoolean accepts
            // "yes", "no", "true", "false" or the ints 1 and 0 for it.
            SetValue("DelimIdent", value);
            _DelimIdent = value;

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_SetDelimIdentExit,SystemCS.S_OK,scopeID);;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.UseIsnullSP"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("UseIsnullSP"),
     ResCategory("IfxConnectionStringBuilder_Category_Initialization"),
     ResDescription("IfxConnectionStringBuilder_UseIsnullSP")]
    public bool UseIsnullSP
    {
        // UseIsnullSP and the two trusted-context properties write no trace records but otherwise
        // follow the same store-then-cache order.
        get
        {
            return _UseIsnullSP;
        }
        set
        {
            SetValue("UseIsnullSP", value);
            _UseIsnullSP = value;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.TrustedContextSystemUserID"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("TrustedContextSystemUserID"),
     ResCategory("IfxConnectionStringBuilder_Category_Security"),
     ResDescription("IfxConnectionStringBuilder_TrustedContextSystemUserID")]
    public string TrustedContextSystemUserID
    {
        get
        {
            // Starts as an empty string, never null, so it is returned directly.
            return _TrustedContextSystemUserID;
        }
        set
        {
            // A null value throws in SetValue. To clear the setting, pass null through the indexer
            // or call Remove with any of its aliases.
            SetValue("TrustedContextSystemUserID", value);
            _TrustedContextSystemUserID = value;
        }
    }
    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.TrustedContextSystemPassword"]/*' />
    [RefreshProperties(RefreshProperties.All), DisplayName("TrustedContextSystemPassword"),
     ResCategory("IfxConnectionStringBuilder_Category_Security"),
     ResDescription("IfxConnectionStringBuilder_TrustedContextSystemPassword")]
    public string TrustedContextSystemPassword
    {
        get
        {
            // Returned as stored; only the trace in PerformAction masks this value.
            return _TrustedContextSystemPassword;
        }
        set
        {
            // Stored under the canonical "TrustedContextSystemPassword" even when set through the
            // "tcspwd" alias.
            SetValue("TrustedContextSystemPassword", value);
            _TrustedContextSystemPassword = value;
        }
    }
#endregion Properties

    #region Methods

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Remove"]/*' />
    public override bool Remove(string keyword) {
       // Unknown keywords return false without throwing, while a null keyword fails the argument
       // check.
       bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;

       if(bTraceOn)
         IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_RemoveEntry1,PDType.String,keyword);

        ADP.CheckArgumentNull(keyword, "keyword");
        Keywords index;
        // Any alias is accepted. Remove("pwd") looks up Keywords.Password and removes the base
        // entry under the canonical "Password", the only name the setters store it under.
        if(_keywords.TryGetValue(keyword, out index)) {
            base.Remove(_validKeywords[(int)index]);
            // The base entry is removed first and then the typed field returns to its default, so
            // both copies of the value agree afterwards; for example, _ConnectionLifetime returns
            // to 60.
            Reset(index);
            
            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_RemoveExit1,SystemCS.S_OK,scopeID);;
            // True is returned for any known keyword, whether or not a value had been stored for
            // it.
            return true;
        }
        
            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_RemoveExit1,SystemCS.S_OK,scopeID);;
        return false;
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ShouldSerialize"]/*' />
    public override bool ShouldSerialize(string keyword) {
        // ShouldSerialize answers for the canonical entry. After Password is set,
        // ShouldSerialize("pwd") is true because the alias resolves to "Password", which the base
        // class holds.
        ADP.CheckArgumentNull(keyword, "keyword");
        Keywords index;
        // An unknown keyword yields false rather than an exception; only a null keyword throws.
        if(_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index])) {
            return true;
        }
        return false;
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.TryGetValue"]/*' />
    public override bool TryGetValue(string keyword, out object value)
    {
        // Surrounding spaces are trimmed, so " Server " finds Keywords.Server. A null keyword
        // skips the trim and reaches Dictionary.TryGetValue, which throws ArgumentNullException
        // for a null key.
        if (keyword != null)
            keyword = keyword.Trim();

        Keywords index;

        if(_keywords.TryGetValue(keyword, out index)) {
            // Returns true for every known keyword, set or not. An unset keyword yields its
            // default, such as 60 for "Connection Lifetime" or an empty string for "Database".
            value = GetKeywordValue(index);
            return true;
        }

        // The out value is null only when the keyword is not recognised.
        value = null;
        return false;
    }
    #endregion Methods

    #region Public Underiding methods/properties

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IsFixedSize"]/*' />
    public override bool IsFixedSize
    {
       	get
    	{
            bool bTraceOn = IfxTrace.IsTraceOn();
            const ulong scopeID=0;

    	    if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetIsFixedSizeEntry);

            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetIsFixedSizeExit,SystemCS.S_OK,scopeID);;

            // The keyword set is fixed by the Keywords enum, so the builder reports a fixed size.
            return true;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Keys"]/*' />
    public override ICollection Keys
    {
       	get
    	{
            bool bTraceOn = IfxTrace.IsTraceOn();
            const ulong scopeID=0;

    	    if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetKeysEntry);

    		// The shared collection is created once, on the first read from any instance, and
    		// returned on every later read.
    		if (_keysCollection == null) {
                _keysCollection = new System.Collections.Specialized.StringCollection();
                // Only canonical names are listed, in enum order, so Keys has 37 entries and no
                // aliases such as "uid" or "pwd".
                _keysCollection.AddRange(_validKeywords);
            }
            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetKeysExit,SystemCS.S_OK,scopeID);;
            return _keysCollection;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Values"]/*' />
    public override ICollection Values
    {
       	get
        {
            bool bTraceOn = IfxTrace.IsTraceOn();
            const ulong scopeID=0;

            if(bTraceOn)
    		  IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_GetValuesEntry);

    		// A new list is built on each read, one entry per keyword in enum order, so Values[i]
    		// is the value for Keys[i]. Unset strings appear as empty strings, and unset numbers
    		// and flags as their defaults.
    		System.Collections.ArrayList values = new System.Collections.ArrayList();
			for (int i = 0; i < _validKeywords.Length; ++i) {
	    		values.Add(GetKeywordValue((Keywords)i));
			}

            if(bTraceOn)
    	       IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetValuesExit,SystemCS.S_OK,scopeID);;

            return values;
        }
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ContainsKey"]/*' />
    public override bool ContainsKey(string keyword)
    {
        bool bTraceOn = IfxTrace.IsTraceOn();
        const ulong scopeID=0;

        if(bTraceOn)
          IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_ContainsKeyEntry,PDType.String,keyword);

        ADP.CheckArgumentNull(keyword, "keyword");

        // True for any known spelling, whether or not a value was set: ContainsKey("tcsuid") is
        // true on a new builder. Case is ignored, but unlike TryGetValue, surrounding spaces are
        // not trimmed here.
        bool rc = _keywords.ContainsKey(keyword);

        if(bTraceOn)
          IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_ContainsKeyExit,SystemCS.S_OK,scopeID);
    	return rc;
    }

    /// <include file='doc/IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Clear"]/*' />
    public override void Clear()
    {
        bool bTraceOn = IfxTrace.IsTraceOn();
        const ulong scopeID=0;

        if(bTraceOn)
          IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_ClearEntry);

        // The base entries are cleared before the fields are reset, the same order Remove uses.
        base.Clear();
        // While the string constructor is still applying its connection string, the flag is false
        // and this loop is skipped; the fields then still hold their initializer values. At any
        // other time, Clear followed by reading MaxPoolSize gives 0 and QueryTimeout gives -1.
        if (_bDoneConstructor) {
            // must initialize all members (that affect ConnectionString) that aren't initialized in constructor
            for (int i = 0; i < _validKeywords.Length; ++i) {
                // Reset touches only the typed field; the base entry was already removed by the
                // Clear above.
                Reset((Keywords)i);
            }
        }

        if(bTraceOn)
          IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_ClearExit,SystemCS.S_OK,scopeID);
    }

    #endregion Public Underiding methods/properties

    #region Private methods
    /// <summary>
    /// Returns one typed field to its default without touching the base dictionary. Callers must
    /// remove or clear the base entry themselves first.
    /// </summary>
    private void Reset(Keywords index) {
       bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;


       if(bTraceOn)
         IfxTrace.PDEntry(UniqueID.IDS_IFX_Connection_StringBuilder_ResetEntry);

        PerformAction(index, null, ActionType.Reset);

       if(bTraceOn)
         IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_ResetExit,SystemCS.S_OK,scopeID);
    }

    /// <summary>
    /// Returns the typed field for one keyword, boxed. String fields come back as an empty string
    /// when null.
    /// </summary>
    private object GetKeywordValue(Keywords index) {
        return PerformAction(index, (object)null, ActionType.GetKeywordValue);
    }


    /// <summary>
    /// Selects the branch each case of PerformAction takes: SetKeyword converts and assigns through
    /// the property, GetKeywordValue returns the field, and Reset assigns the field's default.
    /// </summary>
    private enum ActionType {
        SetKeyword,
        Reset,
        GetKeywordValue,
   }
    #endregion Private methods

    #region Supporting routines

    /// <summary>
    /// Central dispatcher keyed by Keywords. Set and Reset return null, and Get returns the boxed
    /// field value. SetKeyword goes through the public property, so range checks, the
    /// base-dictionary write and the field update happen in one place, while Reset writes only the
    /// field. An index with no case, such as LastCount, throws.
    /// </summary>
    private object PerformAction(Keywords index, object value, ActionType action) {
       bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;

       // For both password keywords the value is replaced by asterisks, so only the masked text
       // reaches the entry trace.
       if(bTraceOn)
         IfxTrace.PDEntry3(UniqueID.IDS_IFX_Connection_StringBuilder_PerformActionEntry,PDType.String,((Keywords)index).ToString(),PDType.String,
                           (index == Keywords.Password || index == Keywords.TrustedContextSystemPassword) ? (object)"********" : value,
                           PDType.String,((ActionType)action).ToString());
        // The finally block writes the exit trace whether the case returns, breaks or throws, for
        // example when a setter rejects a value.
        try {
            #region switch (index)
            switch (index) {
                case Keywords.Database:
                    if (action == ActionType.SetKeyword) {
                        // ConvertToString throws for null, but the indexer never passes null here
                        // because it removes the keyword instead.
                        Database = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        // The string cases map null to an empty string in the same way as the
                        // matching property getters.
                        return _Database != null ? _Database : "";
                    }
                    else
                        _Database = null;
                    break;
                case Keywords.User_ID:
                    if (action == ActionType.SetKeyword) {
                        UserID = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _UserID != null ? _UserID : "";
                    }
                    else
                        _UserID = null;
                    break;
                case Keywords.Password:
                    if (action == ActionType.SetKeyword) {
                        Password = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Password != null ? _Password : "";
                    }
                    else
                        _Password = null;
                    break;
                case Keywords.Server:
                    if (action == ActionType.SetKeyword) {
                        Server = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Server != null ? _Server : "";
                    }
                    else
                        _Server = null;
                    break;
                case Keywords.Pooling:
                    if (action == ActionType.SetKeyword) {
                        // ConvertToBoolean accepts bools, the ints 0 and 1, and the strings yes,
                        // no, true and false in any case. Pooling="maybe" throws.
                        Pooling = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        // The bool and int cases return the field boxed, so an indexer caller
                        // receives an object and must unbox it to the property's type, for example
                        // (bool)builder["Pooling"].
                        return _Pooling;
                    }
                    else
                        _Pooling = true;
                    break;
                case Keywords.MinPoolSize:
                    if (action == ActionType.SetKeyword) {
                        // ConvertToInt32 turns the text "20" into 20 before the MinPoolSize setter
                        // rejects negatives.
                        MinPoolSize = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _MinPoolSize;
                    }
                    else
                        _MinPoolSize = 0;
                    break;
                case Keywords.MaxPoolSize:
                    if (action == ActionType.SetKeyword) {
                        MaxPoolSize = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _MaxPoolSize;
                    }
                    else
                        _MaxPoolSize = 0;
                    break;
                case Keywords.ConnectionReset:
                    if (action == ActionType.SetKeyword) {
                        ConnectionReset = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _ConnectionReset;
                    }
                    else
                        _ConnectionReset = false;
                    break;
                case Keywords.ConnectionLifetime:
                    if (action == ActionType.SetKeyword) {
                        // A connection string value of "-1" is accepted here, while the
                        // ConnectionLifeTime setter rejects "-2".
                        ConnectionLifeTime = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _ConnectionLifetime;
                    }
                    else
                        _ConnectionLifetime = 60;
                    break;
                case Keywords.Enlist:
                    if (action == ActionType.SetKeyword) {
                        Enlist = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Enlist;
                    }
                    else
                        _Enlist = true;
                    break;
                case Keywords.StaticLatch:
                    if (action == ActionType.SetKeyword) {
                        StaticLatch = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _StaticLatch;
                    }
                    else
                        _StaticLatch = 0;
                    break;
               case Keywords.Graphic:
                    if (action == ActionType.SetKeyword) {
                        Graphic = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Graphic;
                    }
                    else
                        _Graphic = 0;
                    break;
                case Keywords.ConvertToLong:
                    if (action == ActionType.SetKeyword) {
                        ConvertToLong = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _ConvertToLong;
                    }
                    else
                        _ConvertToLong = 0;
                    break;
                case Keywords.PersistSecurityInfo:
                    if (action == ActionType.SetKeyword) {
                        PersistSecurityInfo = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _PersistSecurityInfo;
                    }
                    else
                        _PersistSecurityInfo = false;
                    break;
                case Keywords.ConnStrPwdEncrypt:
                    if (action == ActionType.SetKeyword) {
                        ConnStrPwdEncrypt = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _ConnStrPwdEncrypt;
                    }
                    else
                        _ConnStrPwdEncrypt = true;
                    break;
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
                case Keywords.Connect_Timeout:
                    if (action == ActionType.SetKeyword) {
                        // Integer conversion is tried first. If it or the setter throws, the value
                        // is converted to a double and truncated. The string "15.7" fails
                        // Convert.ToInt32 and becomes 15, while the double 15.7 passes the first
                        // attempt and Convert.ToInt32 rounds it to 16.
                        try {
                            Connect_Timeout = ConvertToInt32(value);
                        }
                        catch {
                            // The retry also runs after a range failure: "40000" converts to
                            // 40000, the setter throws, the retry yields 40000 again, and the
                            // second exception propagates.
                            Connect_Timeout = (int) ConvertToDouble(value);
                        }
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _ConnectTimeout;
                    }
                    else
                        _ConnectTimeout = 0;
                    break;
                case Keywords.QueryTimeout:
                    if (action == ActionType.SetKeyword) {
                        // There is no double fallback here, so "15.7" for QueryTimeout throws from
                        // Convert.ToInt32.
                        QueryTimeout = ConvertToInt32(value);
                     }
                    else if (action == ActionType.GetKeywordValue) {
                        // An unset QueryTimeout comes back as -1, boxed as an int.
                        return _QueryTimeout;
                    }
                    else
                        _QueryTimeout = -1;
                    break;
                case Keywords.IsolationLevel:
                    if (action == ActionType.SetKeyword) {
                        IsolationLevel = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _IsolationLevel != null ? _IsolationLevel  : "";
                    }
                    else
                        _IsolationLevel = null;
                    break;
                case Keywords.CurrentSchema:
                    if (action == ActionType.SetKeyword) {
                        CurrentSchema = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _CurrentSchema != null ? _CurrentSchema  : "";
                    }
                    else
                        _CurrentSchema = null;
                    break;
                case Keywords.CLISchema:
                    if (action == ActionType.SetKeyword) {
                        CLISchema = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _CLISchema != null ? _CLISchema  : "";
                    }
                    else
                        _CLISchema = null;
                    break;
                case Keywords.SysSchema:
                      if (action == ActionType.SetKeyword) {
                        SysSchema = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _SysSchema != null ? _SysSchema  : "";
                    }
                    else
                        _SysSchema = null;
                    break;
                case Keywords.DBName:
                      if (action == ActionType.SetKeyword) {
                        DBName = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _DBName != null ? _DBName  : "";
                    }
                    else
                        _DBName = null;
                    break;
                case Keywords.TableType:
                      if (action == ActionType.SetKeyword) {
                        TableType = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _TableType != null ? _TableType  : "";
                    }
                    else
                        _TableType = null;
                    break;
                case Keywords.SchemaList:
                      if (action == ActionType.SetKeyword) {
                        SchemaList = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _SchemaList != null ? _SchemaList  : "";
                    }
                    else
                        _SchemaList = null;
                    break;
                case Keywords.MapDate:
                    if (action == ActionType.SetKeyword)
                        {
                        // The value passes through ConvertToInt32 and then the MapDate setter, so
                        // "2" is stored and "3" is refused.
                        MapDate = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _MapDate;
                    }
                    else
                        _MapDate = 0;
                    break;
                case Keywords.MapTime:
                    if (action == ActionType.SetKeyword)
                        {
                        MapTime = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _MapTime;
                    }
                    else
                        _MapTime = 0;
                    break;
                case Keywords.MapTimestamp:
                    if (action == ActionType.SetKeyword)
                        {
                        MapTimestamp = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _MapTimestamp;
                    }
                    else
                        _MapTimestamp = 0; 
                    break;
               case Keywords.Authentication:
		                    if (action == ActionType.SetKeyword) {
                        Authentication = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Authentication != null ? _Authentication : "";
                    }
                    else
                        _Authentication = null;
                    break;
                case Keywords.Instance:
                    if (action == ActionType.SetKeyword) {
                        Instance = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Instance != null ? _Instance : "";
                    }
                    else
                        _Instance = null;
                    break;
                case Keywords.Interrupt:
                    if (action == ActionType.SetKeyword) {
                        Interrupt = ConvertToInt32(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _Interrupt;
                    }
                    else
                        _Interrupt = 0;
                    break;
                case Keywords.ServerType:
                    if (action == ActionType.SetKeyword) {
                        ServerType = ConvertToString(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        // _ServerType is returned as is because it is never null, unlike the
                        // string cases above that map null to an empty string.
                        return _ServerType;
                    }
                    else
                        _ServerType = "";
                    break;
                case Keywords.NamedParameters:
                    if (action == ActionType.SetKeyword) {
                        NamedParameters = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _NamedParameters;
                    }
                    else
                        _NamedParameters = true;
                    break;
                case Keywords.DelimIdent:
                    if (action == ActionType.SetKeyword) {
                        DelimIdent = ConvertToBoolean(value);
                    }
                    else if (action == ActionType.GetKeywordValue) {
                        return _DelimIdent;
                    }
                    else
                        _DelimIdent = true;
                    break;
                case Keywords.UseIsnullSP:
                     if (action == ActionType.SetKeyword)
                     {
                         UseIsnullSP = ConvertToBoolean(value);
                     }
                     else if (action == ActionType.GetKeywordValue)
                     {
                         return _UseIsnullSP;
                     }
                     else
                         _UseIsnullSP = false;
		     break;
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
                 // Reached for LastCount or any int cast to Keywords outside the defined members.
                 // Values and Clear would reach it if a member were added without a case here.
                 default:
                    throw ADP.Argument("Invalid argument for index " + index);
            }
            #endregion switch (index)
        } finally {
            
            if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_PerformActionExit,SystemCS.S_OK,scopeID);
        }
        // Reached after SetKeyword and Reset; only GetKeywordValue returns a value.
        return null;
    }

	/// <summary>
	/// Resolves any accepted spelling to its enum value. Unlike TryGetValue, it does not trim, so "
	/// uid" throws while "UID" succeeds.
	/// </summary>
	private static Keywords GetIndex(string keyword) {
	   bool bTraceOn = IfxTrace.IsTraceOn();
       const ulong scopeID=0;

       if(bTraceOn)
         IfxTrace.PDEntry1(UniqueID.IDS_IFX_Connection_StringBuilder_GetIndexEntry,PDType.String,keyword);
       
       try
       {

        // A null keyword fails this check before the lookup, so the dictionary never receives a
        // null key from here.
        ADP.CheckArgumentNull(keyword, "keyword");
        Keywords index;
        if(_keywords.TryGetValue(keyword, out index))
        {
            return index;
        }

        // Unknown keywords throw the exception returned by ODC.InvalidArgument; the finally block
        // still writes the exit trace.
        throw ODC.InvalidArgument();
       }
       finally
       {
       
        if(bTraceOn)
    	 IfxTrace.PDExit(UniqueID.IDS_IFX_Connection_StringBuilder_GetIndexExit,SystemCS.S_OK,scopeID);	
        }

    }

    /// <summary>
    /// bool.ToString gives "True" or "False", which is the text the base class keeps.
    /// </summary>
    private void SetValue(string keyword, bool value) {
        base[keyword] = value.ToString();
    }

    private void SetValue(string keyword, int value) {
        // With a null provider, int.ToString uses the current culture's number format; a value
        // such as 30 becomes "30".
        base[keyword] = value.ToString((IFormatProvider)null);
    }
    private void SetValue(string keyword, double value) {
        // Same formatting rule as the int overload, applied to double values.
        base[keyword] = value.ToString((IFormatProvider)null);
    }
    private void SetValue(string keyword, string value) {
        // Null is refused before the base dictionary is touched. That is why assigning null to a
        // string property throws instead of removing the keyword.
        if (null == value) throw ODC.InvalidArgument();
        base[keyword] = value;
    }


    /// <summary>
    /// A string passes through unchanged. Anything else goes through Convert.ToString, so 42
    /// becomes "42" and true becomes "True".
    /// </summary>
    private static string ConvertToString(object value) {
        if (null == value) throw ODC.InvalidArgument();
        string svalue = (value as string);
        if (null != svalue) return svalue;
        return Convert.ToString(value);
    }

    /// <summary>
    /// An int is unboxed directly. Other values use Convert.ToInt32, so "25" gives 25, a long 25
    /// gives 25, "abc" throws FormatException and a double 2.5 rounds to 2.
    /// </summary>
    private static int ConvertToInt32(object value)
    {
        if (null == value) throw ODC.InvalidArgument();
        if (value is int) return ((int)value);
        return Convert.ToInt32(value);
    }


    private static double ConvertToDouble(object value)
    {
        if (null == value) throw ODC.InvalidArgument();
        if (value is double) return ((double)value);
        return Convert.ToDouble(value);
    }

    /// <summary>
    /// Accepts a bool directly, then the ints 1 and 0, then the strings yes, no, true and false in
    /// any case. The strings "1" and "0" are refused outright.
    /// </summary>
    private static bool ConvertToBoolean(object value) {
        ADP.CheckArgumentNull(value, "value");
        if (value is bool) return (bool) value;

        int ivalue;
        if (value is int) {
            ivalue = (int) value;
            // Any other int, such as 2, throws with the value in the message.
            if (1 == ivalue) return true;
            if (0 == ivalue) return false;
            throw ADP.Argument("value=" + value.ToString());
        }
        string svalue = (value as string);
        if (null != svalue) {
            // Lower-casing lets "YES" and "False" match, but surrounding spaces are kept, so " yes
            // " falls through to Convert.ToBoolean, fails to parse there and throws.
            svalue = svalue.ToLower();
            if ("yes" == svalue || "true" == svalue ) return true;
            if ("no" == svalue || "false" == svalue ) return false;
            // "0" and "1" as strings are refused here with the value in the message, even though
            // the ints 0 and 1 are accepted above.
            if ("0" == svalue || "1" == svalue ) throw ADP.Argument("value=" + svalue);
        }

        bool bvalue;
        try {
            // Remaining values go through Convert.ToBoolean. " true " parses as true after
            // trimming, and numeric types other than int map any nonzero value to true, so a long
            // 2 gives true.
            bvalue = Convert.ToBoolean(value);
        }
        catch (FormatException e) {
            // A parse failure is rethrown as an argument exception carrying the original message.
            // An InvalidCastException from a type with no bool conversion is not caught here.
            throw ADP.Argument(e.Message);
        }
        return bvalue;
    }

    #endregion Supporting routines

    /// <summary>
    /// Type converter attached to the builder through its TypeConverter attribute. It expands the
    /// builder's properties in a property grid and adds one conversion, to InstanceDescriptor,
    /// which design-time code serializers use to recreate the object.
    /// </summary>
    internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter
    {
        public IfxConnectionStringBuilderConverter()
        {
           // Constructing the converter only writes trace records.
           bool bTraceOn = IfxTrace.IsTraceOn();
           const ulong scopeID=0;

           if(bTraceOn)
    	      IfxTrace.PDEntry(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_ContructorEntry);

           if(bTraceOn)
    	      IfxTrace.PDExit(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_ContructorExit,SystemCS.S_OK,scopeID);
        }

        /// <summary>
        /// Reports InstanceDescriptor as a supported target in addition to whatever the base
        /// converter supports.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
           bool bTraceOn = IfxTrace.IsTraceOn();
           const ulong scopeID=0;

           if(bTraceOn)
    	      IfxTrace.PDEntry(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_CanConvertToEntry);

            bool canConvert = base.CanConvertTo(context, destinationType);
            if (typeof(InstanceDescriptor) == destinationType){
                canConvert = true;
            }
            if(bTraceOn)
    	      IfxTrace.PDExit1(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_CanConvertToExit,
                                                                            SystemCS.S_OK,scopeID,
                                                                            PDType.String,canConvert.ToString());
            return canConvert;
        }

        /// <summary>
        /// Handles InstanceDescriptor targets for IfxConnectionStringBuilder values itself. Any
        /// other combination falls through to the base converter after the finally block has
        /// already written the exit trace.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
           bool bTraceOn = IfxTrace.IsTraceOn();
           const ulong scopeID=0;

           if(bTraceOn)
    	      IfxTrace.PDEntry4(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_ConvertToEntry,PDType.String,context,PDType.String,culture,PDType.String,value,PDType.String,destinationType);

           try
           {

                // A null target type throws before any conversion is attempted.
                if (null == destinationType)
                {
                    throw ADP.ArgumentNull("destinationType");
                }
                // The value must actually be a builder; for any other object, the
                // InstanceDescriptor request goes to the base converter.
                if ((typeof(InstanceDescriptor) == destinationType) && (value as IfxConnectionStringBuilder) != null)
                {
                    return ConvertToInstanceDescriptor((IfxConnectionStringBuilder)value);
                }
            }
            finally
            {
             if(bTraceOn)
    	      IfxTrace.PDExit(UniqueID.IDS_IFX_ConnectionStringBuilderConverter_ConvertToExit,SystemCS.S_OK,scopeID);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The descriptor names the public string constructor and the current ConnectionString.
        /// Generated code therefore recreates the builder as new
        /// IfxConnectionStringBuilder(connectionString), which reparses every setting.
        /// </summary>
        private static InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder builder)
        {
            Type[] types = new Type[] { typeof(string) };
            object[] values = new object[] { builder.ConnectionString };
            // GetConstructor with a single string parameter type selects the public string
            // constructor rather than the parameterless one.
            ConstructorInfo info = typeof(IfxConnectionStringBuilder).GetConstructor(types);
            return new InstanceDescriptor(info, values);
        }
    }
  }
}
