/*
 * Holds the provider's connection settings twice: as typed backing fields read by the properties,
 * and as strings in the base DbConnectionStringBuilder dictionary under one canonical keyword
 * each. The string indexer resolves a keyword through _keywords to a Keywords value, ignoring case
 * and accepting synonyms, and PerformAction then sets, reads or resets the matching field, so a
 * set by name also goes through the validating property setters. Remove and Clear delete base
 * entries before resetting fields, and Keys and Values cover all 45 canonical keywords whether set
 * or not. Authentication and ClientEncAlg are kept consistent with each other, and the nested
 * converter rebuilds a builder from its ConnectionString.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace IBM.Data.Prireria
{
    #region IfxConnectionStringBuilder

    /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder"]/*' />
    [DefaultProperty("Database")]
    [TypeConverter(typeof(IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter))]
    public sealed class IfxConnectionStringBuilder : DbConnectionStringBuilder
    {
        #region Fields

        /// <summary>
        /// False until the string constructor has finished applying its connection string. Clear
        /// reads it, so a Clear that runs during construction leaves the fields at their
        /// initializer values instead of walking every keyword through Reset.
        /// </summary>
        private bool _bDoneConstructor;

        // properties of IfxConnectionString
        private string _Database;
        /// <summary>
        /// Like _Database above, these string fields have no initializer and start as null. Their
        /// getters and GetKeywordValue turn null into an empty string, and Reset puts null back, so
        /// a null field means the keyword has no value of its own.
        /// </summary>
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

        /// <summary>
        /// Non-null once ClientEncAlg has been assigned. While it is non-null, the Authentication
        /// setter accepts only SERVER_ENCRYPT, compared after ToUpper. Remove of Authentication
        /// also removes ClientEncAlg while this field is non-null.
        /// </summary>
        private string _ClientEncAlg;

        /// <summary>
        /// These initializers are the defaults a new builder reports. Each equals the value written
        /// by the Reset branch of PerformAction for the same keyword, so a cleared builder and a
        /// fresh one report the same values. Change both places together.
        /// </summary>
        private int _MinPoolSize = 0;
        private int _MaxPoolSize = 0;
        private int _ConnectTimeout = 0;
        /// <summary>
        /// 60 is also what Reset restores. The ConnectionLifeTime setter accepts any value from -1
        /// upward, so both this default and -1 are legal settings.
        /// </summary>
        private int _ConnectionLifetime = 60;
        private bool _ConnectionReset = false;
        private bool _Pooling = true;
        private bool _Enlist = true;
        private bool _PersistSecurityInfo = false;
        private bool _ConnStrPwdEncrypt = true;
        private bool _EnsureDefaultDFRM = false;
        /// <summary>
        /// -1 can only come from this initializer or from Reset, because the QueryTimeout setter
        /// rejects every negative value. Once a timeout has been set, only Remove or Clear brings
        /// back -1.
        /// </summary>
        private int _QueryTimeout = -1;
        /// <summary>
        /// MapDate, MapTime and MapTimestamp each accept only 0, 1 or 2 through their setters. 0 is
        /// both the starting value and the Reset value.
        /// </summary>
        private int _MapDate = 0;
        private int _MapTime = 0;
        private int _MapTimestamp = 0;
        private int _StaticLatch = 0;
        private int _Graphic = 0;
        private int _ConvertToLong = 0;
        private int _Interrupt = 0;
        /// <summary>
        /// Unlike the null-initialized strings above, this field and the string fields from
        /// _TrustedContextSystemUserID down start as empty strings. Their getters return them
        /// without a null check, and Reset sets them to empty rather than null.
        /// </summary>
        private string _ServerType = "";
        private bool _NamedParameters = true;
        /// <summary>
        /// Set to true by the Authentication setter and back to false when Authentication is
        /// removed. Remove of ClientEncAlg cascades to Authentication only while this is false. The
        /// ClientEncAlg property writes _Authentication directly and leaves this flag alone, but
        /// setting ClientEncAlg through the indexer runs the Authentication property and so sets
        /// it.
        /// </summary>
        private bool bManSet_Authentication = false;
        private bool _DelimIdent = true;
        private bool _UseIsnullSP = false;
        /// <summary>
        /// The trusted-context pair is read and written without any IfxTrace calls of its own. The
        /// password is masked only in the entry trace of PerformAction.
        /// </summary>
        private string _TrustedContextSystemUserID = "";
        private string _TrustedContextSystemPassword = "";
        private string _Security = "";
        private string _executionMode = "";
        private string _captureMode = "";
        private string _pureQueryXML = "";
        private string _traceFile = "";
        private string _collection = "";
        private string _rootPkgName = "";

        // keep in sync with IfxConnectionString.cs
        [NonSerialized]
        private static readonly string[] _validKeywords = InitKeywords();
        /// <summary>
        /// Maps every accepted spelling to its Keywords value, including synonyms such as uid and
        /// pwd, comparing with StringComparer.InvariantCultureIgnoreCase. The Keywords value then
        /// indexes _validKeywords to get the canonical name, so both tables follow the Keywords
        /// enum order. The field is internal, so code elsewhere in the assembly can resolve
        /// keywords the same way.
        /// </summary>
        internal static readonly Dictionary<string, Keywords> _keywords = InitHash();

        // copy built when requesting Keys
        private static StringCollection _keysCollection = null;

        #endregion

        #region Constructors

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilder"]/*' />
        public IfxConnectionStringBuilder()
            : this((string)null)
        {
            // Chains to the string constructor with null, which skips the ConnectionString
            // assignment. A builder made this way holds only the field initializer defaults and no
            // base dictionary entries.
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                // Each member passes its own numeric identifier to PDEntry and the same identifier
                // to PDExit, so the entry and exit records of one call carry the same identifier.
                IfxTrace.PDEntry(446890444u);
            } // if

            // The chained constructor has already set this flag, so this assignment repeats it
            // with no further effect on Clear.
            _bDoneConstructor = true;

            if (tracing)
            {
                IfxTrace.PDExit(446890444u, 0, 0ul);
            } // if
        } // IfxConnectionStringBuilder

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilder1"]/*' />
        public IfxConnectionStringBuilder(string connectionString)
        {
            // The tracing flag is read once per call, so whether the entry and exit records are
            // written depends on the trace state at entry, not at exit.
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry(446890445u);
            } // if

            // A null or empty string is ignored and the defaults stay. Anything else goes to the
            // base ConnectionString property, which parses it and stores each pair through the
            // overridden indexer. So an unknown keyword, or a value that a setter rejects, throws
            // from this constructor.
            if (connectionString != null && connectionString.Length > 0)
            {
                ConnectionString = connectionString;
            }

            // Set only after the connection string has been applied. If the base setter clears the
            // builder first, Clear sees false and skips its Reset loop, which isn't needed while
            // the fields still hold their initializers.
            _bDoneConstructor = true;

            if (tracing)
            {
                IfxTrace.PDExit(446890445u, 0, 0ul);
            } // if
        } // IfxConnectionStringBuilder

        #endregion

        #region Properties

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder[string]"]/*' />
        public override object this[string keyword]
        {
            // Reading a recognized keyword succeeds even when it was never set. GetIndex maps
            // synonyms, and GetKeywordValue returns the backing field: on a new builder,
            // this["Connection Lifetime"] gives 60 and this["pwd"] gives "". A null or
            // unrecognized keyword throws from GetIndex.
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890567u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890567u, 0, 0ul);
                } // if

                return GetKeywordValue(GetIndex(keyword));
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890568u);
                } // if

                // A null value means removal, so builder["uid"] = null acts like Remove("uid").
                // Any other value is converted by PerformAction to the keyword's type and assigned
                // through the typed property, so that property's range checks apply. Example:
                // builder["UID"] = "abc" resolves to User_ID, runs the UserID setter, and stores
                // "abc" in the base dictionary under "User ID".
                if (value != null)
                {
                    Keywords index = GetIndex(keyword);
                    PerformAction(index, value, ActionType.SetKeyword);
                }
                else
                {
                    Remove(keyword);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890568u, 0, 0ul);
                } // if
            }
        }
      
        // 
        // PROVIDER BASED
        //

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
        [DisplayName("Database")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Database")]
        public string Database
        {
            // String getters turn a null field into an empty string, so callers never see null
            // from a string property. GetKeywordValue applies the same rule for the same fields.
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890573u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890573u, 0, 0ul);
                } // if

                if (_Database != null) return _Database; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890574u, 6u, 0, value);
                } // if

                // The base entry is written before the field under the canonical name "Database",
                // the name Remove and ShouldSerialize look up. If SetValue throws, _Database keeps
                // its previous value.
                SetValue("Database", value);
                _Database = value;
	            
                if (tracing)
                {
                    IfxTrace.PDExit(446890574u, 0, 0ul);
                } // if
            } // set
        } // Database

        /// <summary>
        /// Stored in the base dictionary as "User ID", the canonical name shared by the synonyms
        /// "UserID" and "uid". Whichever spelling came in, ConnectionString shows "User ID".
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("UserID")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_UserID")]
        public string UserID
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890446u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890446u, 0, 0ul);
                } // if

                if (_UserID != null) return _UserID; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890447u, 6u, 0, value);
                } // if

                SetValue("User ID", value);
                _UserID = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890447u, 0, 0ul);
                } // if
            } // set
        } // UserID

        /// <summary>
        /// PasswordPropertyText makes a property grid show the value masked. The text itself is
        /// held as given in both _Password and the base dictionary entry.
        /// </summary>
        [PasswordPropertyText(true)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("Password")]
        [RefreshProperties(RefreshProperties.All)]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Password")]
        public string Password
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890571u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890571u, 0, 0ul);
                } // if

                if (_Password != null) return _Password; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    // Unlike the other string setters, the entry trace here is written without the
                    // argument, so the password text does not reach this record.
                    IfxTrace.PDEntry(446890572u);
                } // if

                // The synonym pwd ends here as well, so a password given under any accepted
                // spelling is written back under "Password".
                SetValue("Password", value);
                _Password = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890572u, 0, 0ul);
                } // if
            } // set
        } // Password

        /// <summary>
        /// The Server getter and setter also pass the current value to their exit trace. Most other
        /// properties trace only on entry with the argument.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
        [DisplayName("Server")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Server")]
        public string Server
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890575u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit1(446890575u, 0, 0ul, 6u, 0, _Server);
                } // if

                if (_Server != null) return _Server; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890576u, 6u, 0, value);
                } // if

                SetValue("Server", value);
                _Server = value;

                if (tracing)
                {
                    IfxTrace.PDExit1(446890576u, 0, 0ul, 6u, 0, _Server);
                } // if
            } // set
        } // Server


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Pooling"]/*' />
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Pooling")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Pooling")]
        public bool Pooling
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890577u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890577u, 0, 0ul);
                } // if

                return _Pooling;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890578u, 6u, 0, value);
                } // if

                // Bool settings are written to the base dictionary as "True" or "False" by
                // SetValue. ConvertToBoolean lowercases that text and reads it back as true or
                // false when the string is parsed again.
                SetValue("Pooling", value);
                _Pooling = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890578u, 0, 0ul);
                } // if
            } // set
        } // Pooling

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Min Pool Size")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_MinPoolSize")]
        public int MinPoolSize
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890579u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890579u, 0, 0ul);
                } // if

                return _MinPoolSize;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890580u, 6u, 0, value);
                } // if

                // Only negative values are rejected, and zero is the default. Nothing here
                // compares this value with MaxPoolSize, so any pair of non-negative sizes is
                // stored as given.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Min Pool Size");
                }

                SetValue("Min Pool Size", value);
                _MinPoolSize = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890580u, 0, 0ul);
                } // if
            } // set
        } // MinPoolSize

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Max Pool Size")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_MaxPoolSize")]
        public int MaxPoolSize
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890581u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890581u, 0, 0ul);
                } // if

                return _MaxPoolSize;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890582u, 6u, 0, value);
                } // if

                // Same sign check as MinPoolSize. For example, -1 throws
                // ADP.InvalidConnectionOption("Max Pool Size") before SetValue runs, leaving both
                // the base entry and the field unchanged.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Max Pool Size");
                }
                SetValue("Max Pool Size", value);
                _MaxPoolSize = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890582u, 0, 0ul);
                } // if
            } // set
        } // MaxPoolSize

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Connection Reset")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionReset")]
        public bool ConnectionReset
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890585u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890585u, 0, 0ul);
                } // if

                // ConnectionReset starts false. When set by keyword, it needs nothing beyond a
                // successful ConvertToBoolean.
                return _ConnectionReset;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890586u, 6u, 0, value);
                } // if

                SetValue("Connection Reset", value);
                _ConnectionReset = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890586u, 0, 0ul);
                } // if
            } // set
        } // ConnectionReset

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Connection Lifetime")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionLifetime")]
        public int ConnectionLifeTime
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890587u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890587u, 0, 0ul);
                } // if

                return _ConnectionLifetime;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890588u, 6u, 0, value);
                } // if

                // -1 is the lowest accepted value, so -1 and 0 pass while -2 throws before
                // anything is stored. The previous lifetime then stays in place.
                if (value < -1)
                {
                    throw ADP.InvalidConnectionOption("Connection Lifetime");
                }
                SetValue("Connection Lifetime", value);
                _ConnectionLifetime = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890588u, 0, 0ul);
                } // if
            } // set
        } // ConnectionLifeTime

        /// <summary>
        /// Browsable(false) hides Enlist from a property grid. It can still be set in code or by
        /// the keyword "Enlist".
        /// </summary>
        [Browsable(false)]
        [DisplayName("Enlist")]
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Pooling")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Enlist")]
        public bool Enlist
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890589u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890589u, 0, 0ul);
                } // if

                return _Enlist;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890590u, 6u, 0, value);
                } // if

                SetValue("Enlist", value);
                _Enlist = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890590u, 0, 0ul);
                } // if
            } // set
        } // Enlist

        /// <summary>
        /// Stored as "Persist Security Info" with spaces. The unspaced spelling is accepted only as
        /// an input synonym and never appears in the built string.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("PersistSecurityInfo")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_PersistSecurityInfo")]
        public bool PersistSecurityInfo
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890591u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890591u, 0, 0ul);
                } // if

                return _PersistSecurityInfo;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890592u, 6u, 0, value);
                } // if

                SetValue("Persist Security Info", value);
                _PersistSecurityInfo = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890592u, 0, 0ul);
                } // if
            } // set
        } // PersistSecurityInfo

        /// <summary>
        /// Carries only Browsable(false) and none of the category or description attributes the
        /// other properties have, so it stays out of a property grid. Its default of true is also
        /// its Reset value.
        /// </summary>
        [Browsable(false)]
        public bool ConnStrPwdEncrypt
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890593u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890593u, 0, 0ul);
                } // if

                return _ConnStrPwdEncrypt;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890594u, 6u, 0, value);
                } // if

                SetValue("ConnStrPwdEncrypt", value);
                _ConnStrPwdEncrypt = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890594u, 0, 0ul);
                } // if
            } // set
        } // ConnStrPwdEncrypt

        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("EnsureDefaultDFRM")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_EnsureDefaultDFRM")]
        public bool EnsureDefaultDFRM
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890595u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890595u, 0, 0ul);
                } // if

                return _EnsureDefaultDFRM;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890596u, 6u, 0, value);
                } // if

                // Stored under its own name, which is also the only keyword _keywords accepts for
                // it. Any bool is accepted.
                SetValue("EnsureDefaultDFRM", value);
                _EnsureDefaultDFRM = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890596u, 0, 0ul);
                } // if
            } // set
        } // EnsureDefaultDFRM

        
        // 
        // CONNECTION
        //

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Connect Timeout")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ConnectionTimeout")]        
        public int Connect_Timeout
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890583u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890583u, 0, 0ul);
                } // if

                return _ConnectTimeout;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890584u, 6u, 0, value);
                } // if

                // The accepted range is 0 to Int16.MaxValue (32767), so 32768 or -1 throws. When
                // set through the indexer, a rejected value is retried through ConvertToDouble,
                // which cannot bring it into range, so it still throws.
                if (value < 0 || value > System.Int16.MaxValue)
                {
                    throw ADP.InvalidConnectionOption("Connect Timeout");
                }

                SetValue("Connect Timeout", value);
                _ConnectTimeout = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890584u, 0, 0ul);
                } // if
            } // set
        } // Connect_Timeout

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("QueryTimeout")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_QueryTimeout")]
        public int QueryTimeout
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891103u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891103u, 0, 0ul);
                } // if

                return _QueryTimeout;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891104u, 6u, 0, value);
                } // if

                // Unlike Connect_Timeout there is no upper bound here. For example, 100000 is
                // stored as the text "100000".
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("QueryTimeout");
                }

                SetValue("QueryTimeout", value);
                _QueryTimeout = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891104u, 0, 0ul);
                } // if
            } // set
        } // QueryTimeout

        /// <summary>
        /// Hidden from a property grid. The text is not checked against any list of levels: any
        /// non-null string is stored, under the keyword written without a space.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("IsolationLevel")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_IsolationLevel")]
        public string IsolationLevel
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890597u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890597u, 0, 0ul);
                } // if

                if (_IsolationLevel != null) return _IsolationLevel; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446890598u, 6u, 0, value);
                } // if

                SetValue("IsolationLevel", value);
                _IsolationLevel = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446890598u, 0, 0ul);
                } // if
            } // set
        } // IsolationLevel

        /// <summary>
        /// "Current Schema" with a space is accepted as a synonym but is stored as "CurrentSchema".
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("CurrentSchema")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_CurrentSchema")]
        public string CurrentSchema
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891105u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891105u, 0, 0ul);
                } // if

                if (_CurrentSchema != null) return _CurrentSchema; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891106u, 6u, 0, value);
                } // if

                SetValue("CurrentSchema", value);
                _CurrentSchema = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891106u, 0, 0ul);
                } // if
            } // set
        } // CurrentSchema


        // 
        // SCHEMA KEYWORDS
        //

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("CLISchema")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_CLISchema")]
        public string CLISchema
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891107u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891107u, 0, 0ul);
                } // if

                if (_CLISchema != null) return _CLISchema; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891108u, 6u, 0, value);
                } // if

                // CLISchema, SysSchema and DBName have no synonyms. The property name is both the
                // only accepted keyword and the canonical name written to the base dictionary.
                SetValue("CLISchema", value);
                _CLISchema = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891108u, 0, 0ul);
                } // if
            } // set
        } // CLISchema

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("SysSchema")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_SysSchema")]
        public string SysSchema
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891109u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891109u, 0, 0ul);
                } // if

                if (_SysSchema != null) return _SysSchema; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891110u, 6u, 0, value);
                } // if

                SetValue("SysSchema", value);
                _SysSchema = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891110u, 0, 0ul);
                } // if
            } // set
        } // SysSchema

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("DBName")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_DBName")]
        public string DBName
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891111u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891111u, 0, 0ul);
                } // if

                if (_DBName != null) return _DBName; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891112u, 6u, 0, value);
                } // if

                SetValue("DBName", value);
                _DBName = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891112u, 0, 0ul);
                } // if
            } // set
        } // DBName

        /// <summary>
        /// TableType and SchemaList are hidden from a property grid but otherwise behave like the
        /// other string settings: a null value is rejected and anything else is stored.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("TableType")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_TableType")]
        public string TableType
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891113u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891113u, 0, 0ul);
                } // if

                if (_TableType != null) return _TableType; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891114u, 6u, 0, value);
                } // if

                SetValue("TableType", value);
                _TableType = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891114u, 0, 0ul);
                } // if
            } // set
        } // TableType

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("SchemaList")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_SchemaList")]
        public string SchemaList
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891115u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891115u, 0, 0ul);
                } // if

                if (_SchemaList != null) return _SchemaList; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891116u, 6u, 0, value);
                } // if

                SetValue("SchemaList", value);
                _SchemaList = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891116u, 0, 0ul);
                } // if
            } // set
        } // SchemaList

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("MapDate")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_MapDate")]
        public int MapDate
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891119u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891119u, 0, 0ul);
                } // if

                return _MapDate;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891120u, 6u, 0, value);
                } // if

                // Any value other than 0, 1 or 2 throws before SetValue, for example 3 or -1.
                // Through the indexer, the string "2" becomes 2 via Convert.ToInt32 and passes.
                if ((0 != value) && (1 != value) && (2 != value))
                {
                    throw ADP.InvalidConnectionOption("MapDate");
                }

                SetValue("MapDate", value);
                _MapDate = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891120u, 0, 0ul);
                } // if
            } // set
        } // MapDate

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("MapTime")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_MapTime")]
        public int MapTime
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891121u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891121u, 0, 0ul);
                } // if

                return _MapTime;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891122u, 6u, 0, value);
                } // if

                // Same 0-to-2 rule as MapDate. A rejected value leaves the earlier setting
                // untouched.
                if ((0 != value) && (1 != value) && (2 != value))
                {
                    throw ADP.InvalidConnectionOption("MapTime");
                }

                SetValue("MapTime", value);
                _MapTime = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891122u, 0, 0ul);
                } // if
            } // set
        } // MapTime

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("MapTimestamp")]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_MapTimestamp")]
        public int MapTimestamp
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891123u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891123u, 0, 0ul);
                } // if

                return _MapTimestamp;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891124u, 6u, 0, value);
                } // if

                // Same 0-to-2 rule again. The three Map properties share no state, so each is
                // checked and stored on its own.
                if ((0 != value) && (1 != value) && (2 != value))
                {
                    throw ADP.InvalidConnectionOption("MapTimestamp");
                }

                SetValue("MapTimestamp", value);
                _MapTimestamp = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891124u, 0, 0ul);
                } // if
            } // set
        } // MapTimestamp
      
        
        //
        // MORE
        //

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("StaticLatch")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_StaticLatch")]
        public int StaticLatch
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891160u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891160u, 0, 0ul);
                } // if

                return _StaticLatch;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891161u, 6u, 0, value);
                } // if

                // StaticLatch, Graphic, ConvertToLong and Interrupt take any int. No range check
                // runs before the value is stored.
                SetValue("StaticLatch", value);
                _StaticLatch = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891161u, 0, 0ul);
                } // if
            } // set
        } // StaticLatch

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Graphic")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Graphic")]
        public int Graphic
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891125u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891125u, 0, 0ul);
                } // if

                return _Graphic;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891126u, 6u, 0, value);
                } // if

                SetValue("Graphic", value);
                _Graphic = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891126u, 0, 0ul);
                } // if
            } // set
        } // Graphic

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("ConvertToLong")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ConvertToLong")]
        public int ConvertToLong
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891117u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891117u, 0, 0ul);
                } // if

                return _ConvertToLong;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891118u, 6u, 0, value);
                } // if

                SetValue("ConvertToLong", value);
                _ConvertToLong = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891118u, 0, 0ul);
                } // if
            } // set
        } // ConvertToLong



        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Authentication")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Authentication")]
        public string Authentication
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891101u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891101u, 0, 0ul);
                } // if

                if (_Authentication != null) return _Authentication; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891102u, 6u, 0, value);
                } // if

                // While ClientEncAlg holds a value, only SERVER_ENCRYPT in any letter case is
                // allowed: "server_encrypt" passes after ToUpper, but "SERVER" throws
                // InvalidConnectionOption. While _ClientEncAlg is null, any non-null value passes.
                if (_ClientEncAlg != null && 
                   !value.ToUpper().Equals("SERVER_ENCRYPT"))
                {
                    if (tracing)
                    {
                        IfxTrace.PDData2(446891102u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
                        IfxTrace.PDData2(446891102u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
                    } // if

                    throw ADP.InvalidConnectionOption("Authentication");
                } // if

                // The flag is raised only after the value is stored, so a rejected value leaves it
                // as it was. The flag keeps Remove of ClientEncAlg from dropping an Authentication
                // that was set on purpose.
                SetValue("Authentication", value);
                _Authentication = value;
                bManSet_Authentication = true;

                if (tracing)
                {
                    IfxTrace.PDExit(446891102u, 0, 0ul);
                } // if
            } // set
        } // Authentication

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Instance")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Instance")]
        public string Instance
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891271u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891271u, 0, 0ul);
                } // if

                if (_Instance != null) return _Instance; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891272u, 6u, 0, value);
                } // if

                // Instance has no synonym and no check. Its canonical name matches the property
                // name.
                SetValue("Instance", value);
                _Instance = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891272u, 0, 0ul);
                } // if
            } // set
        } // Instance


        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Interrupt")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Interrupt")]
        public int Interrupt
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891273u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891273u, 0, 0ul);
                } // if

                return _Interrupt;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891274u, 13u, 0, value);
                } // if

                SetValue("Interrupt", value);
                _Interrupt = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891274u, 0, 0ul);
                } // if
            } // set
        } // Interrupt

        /// <summary>
        /// Shares the Source category with Database and Server in a property grid.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Source")]
        [DisplayName("ServerType")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ServerType")]
        public string ServerType
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891329u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891329u, 0, 0ul);
                } // if

                return _ServerType;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891330u, 6u, 0, value);
                } // if

                SetValue("ServerType", value);
                _ServerType = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891330u, 0, 0ul);
                } // if
            } // set
        } // ServerType

        /// <summary>
        /// NamedParameters starts true and returns to true on Reset. It has no other rules.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("NamedParameters")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_NamedParameters")]
        public bool NamedParameters
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891275u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891275u, 0, 0ul);
                } // if

                return _NamedParameters;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891276u, 13u, 0, value);
                } // if

                SetValue("NamedParameters", value);
                _NamedParameters = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891276u, 0, 0ul);
                } // if
            } // set
        } // NamedParameters

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after an edit. That
        /// matters here because setting ClientEncAlg also changes Authentication.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("ClientEncAlg")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_ClientEncAlg")]
        public string ClientEncAlg
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891341u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891341u, 0, 0ul);
                } // if

                if (_ClientEncAlg != null) return _ClientEncAlg; else return "";
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891342u, 6u, 0, value);
                } // if

                // Rejected when Authentication already holds something other than SERVER_ENCRYPT.
                // For example, Authentication "SERVER" followed by ClientEncAlg "x" throws, and
                // neither value changes. With Authentication null or SERVER_ENCRYPT, the set goes
                // ahead.
                if (_Authentication != null && 
                   !_Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
                {
                    if (tracing)
                    {
                        IfxTrace.PDData2(446891342u, 10u, 6u, 0, "ClientEncAlg", 6u, 0, value);
                        IfxTrace.PDData2(446891342u, 11u, 6u, 0, "Authentication", 6u, 0, _Authentication);
                    } // if

                    throw ADP.InvalidConnectionOption("ClientEncAlg");
                } // if

                // After the algorithm is stored, Authentication is forced to SERVER_ENCRYPT in
                // both the base dictionary and the field. Writing _Authentication directly
                // bypasses the Authentication setter, its check and its bManSet_Authentication
                // flag, so the forced value doesn't count as a manual setting.
                SetValue("ClientEncAlg", value);
                _ClientEncAlg = value;
                SetValue("Authentication", "SERVER_ENCRYPT");
                _Authentication = "SERVER_ENCRYPT";

                if (tracing)
                {
                    IfxTrace.PDExit(446891342u, 0, 0ul);
                } // if
            } // set
        } // ClientEncAlg


        /// <summary>
        /// DelimIdent starts true and returns to true on Reset. It accepts any bool.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("DelimIdent")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_DelimIdent")]
        public bool DelimIdent
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891277u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891277u, 0, 0ul);
                } // if

                return _DelimIdent;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891278u, 13u, 0, value);
                } // if

                SetValue("DelimIdent", value);
                _DelimIdent = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891278u, 0, 0ul);
                } // if
            } // set
        } // DelimIdent

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Initialization")]
        [DisplayName("UseIsnullSP")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_UseIsnullSP")]
        public bool UseIsnullSP
        {
            get
            {
                // This property and the two trusted-context properties skip IfxTrace entirely.
                // They still route writes through SetValue, so the base entry and the field change
                // together.
                return _UseIsnullSP;
            }
            set
            {
                SetValue("UseIsnullSP", value);
                _UseIsnullSP = value;
            }
        } // UseIsnullSP

        // pureQuery properties
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("executionMode")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_executionMode")]
        public string executionMode
        {
            get
            {
                // The pureQuery settings store any non-null string unchanged. Each uses its
                // property name as the single accepted keyword and canonical name.
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891360u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891360u, 0, 0ul);
                } // if

                return _executionMode;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891361u, 6u, 0, value);
                }

                SetValue("executionMode", value);
                _executionMode = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891361u, 0, 0ul);
                } // if
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("captureMode")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_captureMode")]
        public string captureMode
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891362u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891362u, 0, 0ul);
                } // if

                return _captureMode;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891363u, 6u, 0, value);
                }

                SetValue("captureMode", value);
                _captureMode = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891363u, 0, 0ul);
                } // if
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("pureQueryXML")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_pureQueryXML")]
        public string pureQueryXML
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891364u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891364u, 0, 0ul);
                } // if

                return _pureQueryXML;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891365u, 6u, 0, value);
                }

                SetValue("pureQueryXML", value);
                _pureQueryXML = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891365u, 0, 0ul);
                } // if
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("traceFile")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_traceFile")]
        public string traceFile
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891366u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891366u, 0, 0ul);
                } // if

                return _traceFile;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891367u, 6u, 0, value);
                }

                SetValue("traceFile", value);
                _traceFile = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891367u, 0, 0ul);
                } // if
            }
        }
     
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("collection")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_collection")]
        public string collection
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891368u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891368u, 0, 0ul);
                } // if

                return _collection;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891369u, 6u, 0, value);
                }

                SetValue("collection", value);
                _collection = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891369u, 0, 0ul);
                } // if
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("rootPkgName")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_rootPkgName")]
        public string rootPkgName
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry(446891370u);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(446891370u, 0, 0ul);
                } // if

                return _rootPkgName;
            }
            set
            {
                bool tracing = IfxTrace.IsTraceOn();
                if (tracing)
                {
                    IfxTrace.PDEntry1(446891371u, 6u, 0, value);
                }

                SetValue("rootPkgName", value);
                _rootPkgName = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891371u, 0, 0ul);
                } // if
            }
        }

        /// <summary>
        /// Three spellings resolve here: the unspaced name, the spaced form and tcsuid. The value
        /// is always written under the unspaced name.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("TrustedContextSystemUserID")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_TrustedContextSystemUserID")]
        public string TrustedContextSystemUserID
        {
            get
            {
                return _TrustedContextSystemUserID;
            }
            set
            {
                SetValue("TrustedContextSystemUserID", value);
                _TrustedContextSystemUserID = value;
            }
        } // TrustedContextSystemUserID

        /// <summary>
        /// Masked in a property grid by PasswordPropertyText and shown as asterisks in the
        /// PerformAction trace. The synonyms tcspwd and the spaced form map here too.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("TrustedContextSystemPassword")]
        [PasswordPropertyText(true)]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_TrustedContextSystemPassword")]
        public string TrustedContextSystemPassword
        {
            get
            {
                return _TrustedContextSystemPassword;
            }
            set
            {
                SetValue("TrustedContextSystemPassword", value);
                _TrustedContextSystemPassword = value;
            }
        } // TrustedContextSystemPassword

        [RefreshProperties(RefreshProperties.All)]
        [ResCategoryAttribute("IfxConnectionStringBuilder_Category_Security")]
        [DisplayName("Security")]
        [ResDescriptionAttribute("IfxConnectionStringBuilder_Security")]
        public string Security
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446891356u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891356u, 0, 0ul);
                } // if

                return _Security;
            }
            // Security accepts any non-null string and, like ServerType, starts and resets as an
            // empty string.
            set
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry1(446891355u, 13u, 0, value);
                } // if

                SetValue("Security", value);
                _Security = value;

                if (tracing)
                {
                    IfxTrace.PDExit(446891355u, 0, 0ul);
                } // if
            } // set
        } // Security



        #endregion

        #region Functions

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Remove"]/*' />
        public override bool Remove(string keyword)
        {
            // Returns true for any recognized keyword or synonym whether or not it had a value,
            // and false for an unknown one. A null keyword throws from CheckArgumentNull before
            // any lookup.
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry1(446891127u, 6u, 0, keyword);
            } // if

            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            if (_keywords.TryGetValue(keyword, out index))
            {
                // This compares the lower-cased text of the keyword itself with
                // IfxConnectionString.LowerCaseKEYWORDS.Authentication, not the resolved Keywords
                // value. The manual flag is cleared before the entry goes.
                if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
                {
                    bManSet_Authentication = false;
                } // if

                // The base entry is removed under its canonical name, so Remove("pwd") deletes the
                // "Password" entry. Reset then restores the field default; both steps are needed
                // because Reset alone touches only the field.
                base.Remove(_validKeywords[(int)index]);
                Reset(index);

                // Removing ClientEncAlg also removes Authentication unless the Authentication
                // setter ran since Authentication was last removed. _ClientEncAlg has already been
                // reset, so the nested Remove finds it null and does not come back here.
                if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg) &&
                   !bManSet_Authentication && _Authentication != null)
                {
                    Remove("Authentication");
                } // if

                // Removing Authentication also removes ClientEncAlg. By then
                // bManSet_Authentication is false and _Authentication is null, so the nested
                // Remove of ClientEncAlg does not cascade back.
                if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication) &&
                   _ClientEncAlg != null)
                {
                    Remove("ClientEncAlg");
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446891127u, 0, 0ul);
                } // if

                return true;
            }
            else
            {
                if (tracing)
                {
                    IfxTrace.PDExit(446891127u, 0, 0ul);
                } // if

                return false;
            } // if
        } // Remove


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ShouldSerialize"]/*' />
        public override bool ShouldSerialize(string keyword)
        {
            // True only when the keyword is recognized and the base dictionary holds its canonical
            // entry. So ShouldSerialize("uid") reports on the "User ID" entry, and an unknown
            // keyword gives false instead of throwing.
            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            if (_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index]))
            {
                return true;
            }
            else
            {
                return false;
            } // if
        } // ShouldSerialize

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.TryGetValue"]/*' />
        public override bool TryGetValue(string keyword, out Object value)
        {
            // Surrounding spaces are trimmed before lookup, so " uid " finds User_ID. The indexer,
            // Remove and ContainsKey do no trimming.
            if (keyword != null)
            {
                keyword = keyword.Trim();
            } // if

            Keywords index;
            // Succeeds for every recognized keyword and returns its current or default value, so a
            // true result doesn't mean the keyword appears in ConnectionString. For an unknown
            // keyword, value is set to null and the method returns false.
            if (_keywords.TryGetValue(keyword, out index))
            {
                value = GetKeywordValue(index);
                return true;
            }

            value = null;
            return false;
        }

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IsFixedSize"]/*' />
        public override bool IsFixedSize
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890449u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890449u, 0, 0ul);
                } // if

                // The keyword set is fixed by the Keywords enum, so the builder reports a fixed
                // size. Keywords can be given values or removed, but the indexer throws for any
                // name outside _keywords.
                return true;
            }
        } // IsFixedSize


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Keys"]/*' />
        public override System.Collections.ICollection Keys
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890566u);
                } // if

                // Built once from _validKeywords and kept in a static field, so every builder
                // returns the same StringCollection. It holds all 45 canonical names in Keywords
                // order, set or not, and never any synonym.
                if (null == _keysCollection)
                {
                    _keysCollection = new StringCollection();
                    _keysCollection.AddRange(_validKeywords);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446890566u, 0, 0ul);
                } // if

                return _keysCollection;
            }
        } // Keys


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Values"]/*' />
        public override System.Collections.ICollection Values
        {
            get
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446890565u);
                } // if

                System.Collections.ArrayList values = new System.Collections.ArrayList();
                // Walks indexes 0 to 44 and reads each through GetKeywordValue, so the list lines
                // up with Keys. Unset keywords show their defaults, such as 60 for Connection
                // Lifetime and "" for Database. A new ArrayList is built on every read.
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    values.Add(GetKeywordValue((Keywords)i));
                } // for i

                if (tracing)
                {
                    IfxTrace.PDExit(446890565u, 0, 0ul);
                } // if

                return values;
            }
        } // Values


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.ContainsKey"]/*' />
        public override bool ContainsKey(string keyword)
        {
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry1(446891099u, 6u, 0, keyword);
            } // if

            ADP.CheckArgumentNull(keyword, "keyword");
            // Checks only that the keyword is recognized, synonyms included. The answer doesn't
            // depend on whether a value was set, so ContainsKey("pwd") is true on a new builder.
            bool result = _keywords.ContainsKey(keyword);

            if (tracing)
            {
                IfxTrace.PDExit(446891099u, 0, 0ul);
            } // if

            return result;
        } // ContainsKey


        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.Clear"]/*' />
        public override void Clear()
        {
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry(446891274u);
            } // if

            // The base dictionary is emptied first, then every field is reset in Keywords order.
            // Only the values are reset; bManSet_Authentication keeps whatever it held.
            base.Clear();
            if (_bDoneConstructor)
            {
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    Reset((Keywords)i);
                } // for i
            } // if

            if (tracing)
            {
                IfxTrace.PDExit(446891274u, 0, 0ul);
            } // if
        } // Clear

        // reset the value the KeywordIndex to its default value
        private void Reset(Keywords index)
        {
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry(446891273u);
            } // if

            // Calls PerformAction with no value. Only the backing field returns to its default;
            // the base entry stays, so callers remove it themselves, as Remove and Clear do.
            PerformAction(index, null, ActionType.Reset);

            if (tracing)
            {
                IfxTrace.PDExit(446891273u, 0, 0ul);
            } // if
        } // Reset

        /// <summary>
        /// Reads through PerformAction rather than the properties, so no property getter or its
        /// trace runs. Unset string keywords come back as "" and value-type keywords as their boxed
        /// field value.
        /// </summary>
        private object GetKeywordValue(Keywords index)
        {
            return PerformAction(index, null, ActionType.GetKeywordValue);
        } // GetKeywordValue

        /// <summary>
        /// Handles one keyword and one action. SetKeyword converts value and assigns the typed
        /// property, so validation and SetValue happen there. GetKeywordValue returns the field,
        /// and Reset writes the default into the field only. Only GetKeywordValue returns a value;
        /// a Keywords value with no case, such as LastCount, throws.
        /// </summary>
        private object PerformAction(Keywords index, object value, ActionType action)
        {
            // Hide password outputs so they come out looking right in Trace logs
            object printValue = value;
            // Both password keywords are traced as asterisks whatever the action, so their real
            // text never reaches this entry record.
            if (index == Keywords.Password || index == Keywords.TrustedContextSystemPassword)
            {
                printValue = "******";
            } // if

            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry3(446825564u,
                   6u, 0, index.ToString(),
                   6u, 0, printValue, // PASSWORD HIDING APPLIED
                   6u, 0, action.ToString());
            } // if

            // The finally block writes the exit trace on every path: the early returns inside the
            // switch, the breaks, and any exception thrown by a conversion or a setter.
            try
            {
                switch (index)
                {

                    // properties of IfxConnectionString

                    case Keywords.Database:
                        // SetKeyword goes through the property rather than the field, so the same
                        // checks and base write apply as for a direct assignment. ConvertToString
                        // throws on null, but the indexer never passes null here because it turns
                        // null into Remove.
                        if (action == ActionType.SetKeyword)
                        {
                            Database = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_Database != null) return _Database; else return "";
                        }
                        else
                        {
                            _Database = default(string);
                        }
                        break;
                    case Keywords.User_ID:
                        if (action == ActionType.SetKeyword)
                        {
                            UserID = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_UserID != null) return _UserID; else return "";
                        }
                        else
                        {
                            _UserID = default(string);
                        }
                        break;
                    case Keywords.Password:
                        if (action == ActionType.SetKeyword)
                        {
                            Password = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_Password != null) return _Password; else return "";
                        }
                        else
                        {
                            _Password = default(string);
                        }
                        break;
                    case Keywords.Server:
                        if (action == ActionType.SetKeyword)
                        {
                            Server = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_Server != null) return _Server; else return "";
                        }
                        else
                        {
                            _Server = default(string);
                        }
                        break;
                    case Keywords.Pooling:
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToBoolean accepts bools, the ints 0 and 1, and yes, no, true
                            // and false in any case. So "Yes" gives true while the string "1"
                            // throws.
                            Pooling = ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Pooling;
                        }
                        else
                        {
                            _Pooling = true;
                        }
                        break;
                    case Keywords.MinPoolSize:
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToInt32 passes ints through and otherwise uses
                            // Convert.ToInt32. So "5" gives 5 and a double 2.5 rounds to 2, while
                            // the string "2.5" throws FormatException.
                            MinPoolSize = ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _MinPoolSize;
                        }
                        else
                        {
                            _MinPoolSize = 0;
                        }
                        break;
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
                        {
                            _MaxPoolSize = 0;
                        }
                        break;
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
                        {
                            _ConnectionReset = false;
                        }
                        break;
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
                        {
                            _ConnectionLifetime = 60;
                        }
                        break;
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
                        {
                            _Enlist = true;
                        }
                        break;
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
                        {
                            _StaticLatch = 0;
                        }
                        break;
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
                        {
                            _Graphic = 0;
                        }
                        break;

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
                        {
                            _ConvertToLong = 0;
                        }
                        break;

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
                        {
                            _PersistSecurityInfo = false;
                        }
                        break;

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
                        {
                            _ConnStrPwdEncrypt = true;
                        }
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
                        {
                            _EnsureDefaultDFRM = false;
                        }
                        break;

                    case Keywords.Connect_Timeout:
                        if (action == ActionType.SetKeyword)
                        {
                            // If the first conversion or the setter throws, the value is converted
                            // as a double and cast to int. The string "2.7" fails Convert.ToInt32,
                            // becomes 2.7 and is stored as 2, while a double 2.7 succeeds first
                            // time as 3. The catch also takes range failures, so 40000 is tried
                            // twice and throws from the second attempt.
                            try
                            {
                                Connect_Timeout = ConvertToInt32(value);
                            }
                            catch
                            {
                                Connect_Timeout = (int)ConvertToDouble(value);
                            }
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _ConnectTimeout;
                        }
                        else
                        {
                            _ConnectTimeout = 0;
                        }
                        break;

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
                        {
                            _QueryTimeout = -1;
                        }
                        break;

                    case Keywords.IsolationLevel:
                        if (action == ActionType.SetKeyword)
                        {
                            IsolationLevel = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_IsolationLevel != null) return _IsolationLevel; else return "";
                        }
                        else
                        {
                            _IsolationLevel = default(string);
                        }
                        break;

                    case Keywords.CurrentSchema:
                        if (action == ActionType.SetKeyword)
                        {
                            CurrentSchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_CurrentSchema != null) return _CurrentSchema; else return "";
                        }
                        else
                        {
                            _CurrentSchema = default(string);
                        }
                        break;

                    case Keywords.CLISchema:
                        if (action == ActionType.SetKeyword)
                        {
                            CLISchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_CLISchema != null) return _CLISchema; else return "";
                        }
                        else
                        {
                            _CLISchema = default(string);
                        }
                        break;

                    case Keywords.SysSchema:
                        if (action == ActionType.SetKeyword)
                        {
                            SysSchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_SysSchema != null) return _SysSchema; else return "";
                        }
                        else
                        {
                            _SysSchema = default(string);
                        }
                        break;

                    case Keywords.DBName:
                        if (action == ActionType.SetKeyword)
                        {
                            DBName = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_DBName != null) return _DBName; else return "";
                        }
                        else
                        {
                            _DBName = default(string);
                        }
                        break;

                    case Keywords.TableType:
                        if (action == ActionType.SetKeyword)
                        {
                            TableType = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_TableType != null) return _TableType; else return "";
                        }
                        else
                        {
                            _TableType = default(string);
                        }
                        break;

                    case Keywords.SchemaList:
                        if (action == ActionType.SetKeyword)
                        {
                            SchemaList = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_SchemaList != null) return _SchemaList; else return "";
                        }
                        else
                        {
                            _SchemaList = default(string);
                        }
                        break;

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
                        {
                            _MapDate = 0;
                        }
                        break;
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
                        {
                            _MapTime = 0;
                        }
                        break;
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
                        {
                            _MapTimestamp = 0;
                        }
                        break;
                    case Keywords.Authentication:
                        if (action == ActionType.SetKeyword)
                        {
                            // This checks the ClientEncAlg property, which is "" when unset, so an
                            // empty ClientEncAlg string counts as unset here. The Authentication
                            // setter then repeats the check against the field, where only null
                            // counts as unset.
                            string bufAuthentication = ConvertToString(value);

                            // if ClientEncAlg is set and Authentication is not 'SERVER_ENCRYPT'
                            // then throw an exception
                            if (!string.Empty.Equals(ClientEncAlg) &&
                               !bufAuthentication.ToUpper().Equals("SERVER_ENCRYPT"))
                            {
                                throw ADP.InvalidConnectionOption(
                                   "Authentication");
                            } // if

                            Authentication = bufAuthentication;
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_Authentication != null) return _Authentication; else return "";
                        }
                        else
                        {
                            _Authentication = default(string);
                        }
                        break;
                    case Keywords.Instance:
                        if (action == ActionType.SetKeyword)
                        {
                            Instance = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_Instance != null) return _Instance; else return "";
                        }
                        else
                        {
                            _Instance = default(string);
                        }
                        break;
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
                        {
                            _Interrupt = 0;
                        }
                        break;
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
                        {
                            _ServerType = "";
                        }
                        break;
                    case Keywords.NamedParameters:
                        if (action == ActionType.SetKeyword)
                        {
                            NamedParameters = ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _NamedParameters;
                        }
                        else
                        {
                            _NamedParameters = true;
                        }
                        break;
                   
                    case Keywords.ClientEncAlg:
                        if (action == ActionType.SetKeyword)
                        {
                            string bufClientEncAlg = ConvertToString(value);

                            // if Authentication is set and is not empty or 'SERVER_ENCRYPT', 
                            // then throw an exception
                            if (!Authentication.ToUpper().Equals(string.Empty) &&
                                !Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
                            {
                                throw ADP.InvalidConnectionOption(
                                    "ClientEncAlg");
                            } // if

                            // Authentication is assigned through its property first, which also
                            // sets bManSet_Authentication. A ClientEncAlg set by keyword therefore
                            // counts as an explicit Authentication, and a later Remove of
                            // ClientEncAlg keeps Authentication. The ClientEncAlg setter then
                            // writes SERVER_ENCRYPT again.
                            Authentication = "SERVER_ENCRYPT";

                            ClientEncAlg = bufClientEncAlg;
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            if (_ClientEncAlg != null) return _ClientEncAlg; else return "";
                        }
                        else
                        {
                            _ClientEncAlg = default(string);
                        }
                        break;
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
                        {
                            _DelimIdent = true;
                        }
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
                        {
                            _UseIsnullSP = false;
                        }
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
                        {
                            _TrustedContextSystemUserID = "";
                        }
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
                        {
                            _TrustedContextSystemPassword = "";
                        }
                        break;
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
                        {
                            _Security = "";
                        }
                        break;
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
                        {
                            _executionMode = "";
                        }
                        break;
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
                        {
                            _captureMode = "";
                        }
                        break;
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
                        {
                            _pureQueryXML = "";
                        }
                        break;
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
                        {
                            _traceFile = "";
                        }
                        break;
                    case Keywords.collection:
                        if (action == ActionType.SetKeyword)
                        {
                            collection = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _collection;
                        }
                        else
                        {
                            _collection = "";
                        }
                        break;
                    case Keywords.rootPkgName:
                        if (action == ActionType.SetKeyword)
                        {
                            rootPkgName = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _rootPkgName;
                        }
                        else
                        {
                            _rootPkgName = "";
                        }
                        break;
                    // Reached for LastCount or for any integer outside 0 to 44 cast to Keywords.
                    // The exit trace is still written by the finally block.
                    default:
                        throw ADP.Argument("Invalid argument for index " + index);
                } // switch
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(446825564u, 0, 0ul);
                } // if
            }

            // Reached after SetKeyword and Reset, which have no result. Callers of those actions
            // ignore the returned null.
            return null;
        } // PerformAction


        private static Keywords GetIndex(string keyword)
        {
            bool tracing = IfxTrace.IsTraceOn();

            if (tracing)
            {
                IfxTrace.PDEntry1(446825592u, 6u, 0, keyword);
            } // if

            try
            {
                // Shared by the indexer getter and setter. A null keyword throws an argument-null
                // error and an unrecognized one throws ODC.InvalidArgument. Unlike TryGetValue,
                // nothing is trimmed, so " uid " throws here.
                ADP.CheckArgumentNull(keyword, "keyword");
                Keywords index;
                if (_keywords.TryGetValue(keyword, out index))
                {
                    return index;
                }
                throw ODC.InvalidArgument();
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(446825592u, 0, 0ul);
                } // if
            }
        } // GetIndex

        #endregion

        #region Internals

        // canonical keyword names, indexed by Keywords
        private static string[] InitKeywords()
        {
            // Position in this array is the Keywords value, so the 45 names stay in enum order.
            // Each name is also the exact string the property setters pass to SetValue, which lets
            // Remove and ShouldSerialize find base entries by index.
            return new string[]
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
                "NamedParameters",
                "ClientEncAlg",
                "DelimIdent",
                "UseIsnullSP",
                "TrustedContextSystemUserID",
                "TrustedContextSystemPassword",
                "Security",
                "executionMode",
                "captureMode",
                "pureQueryXML",
                "traceFile",
                "collection",
                "rootPkgName",
            };
        } // InitKeywords

        // accepted keywords and synonyms
        private static Dictionary<string, Keywords> InitHash()
        {
            // With a case-insensitive invariant comparer, "UID", "Uid" and "uid" all resolve to
            // User_ID, and 57 is only the starting capacity. Add throws on a duplicate key in any
            // letter case, so a repeated synonym would fail the static initialization. Each
            // canonical name from InitKeywords is listed, so every name from Keys can be passed
            // back to the indexer.
            Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(57, StringComparer.InvariantCultureIgnoreCase);

            hash.Add("Database", Keywords.Database);
            hash.Add("UserID", Keywords.User_ID);
            hash.Add("User ID", Keywords.User_ID);
            // The short forms uid and pwd resolve to the same entries as User ID and Password, and
            // are never written back.
            hash.Add("uid", Keywords.User_ID);
            hash.Add("Password", Keywords.Password);
            hash.Add("pwd", Keywords.Password);
            hash.Add("Server", Keywords.Server);
            hash.Add("Connection Lifetime", Keywords.ConnectionLifetime);
            hash.Add("Connection Reset", Keywords.ConnectionReset);
            hash.Add("Enlist", Keywords.Enlist);
            hash.Add("Max Pool Size", Keywords.MaxPoolSize);
            hash.Add("Min Pool Size", Keywords.MinPoolSize);
            // Both spellings resolve to one entry, which is stored with spaces.
            hash.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
            hash.Add("Persist Security Info", Keywords.PersistSecurityInfo);
            hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
            hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
            hash.Add("Pooling", Keywords.Pooling);
            hash.Add("ConnectTimeout", Keywords.Connect_Timeout);
            hash.Add("Connect Timeout", Keywords.Connect_Timeout);
            // Connection Timeout, Connect Timeout and ConnectTimeout all resolve to
            // Connect_Timeout, whose setter writes "Connect Timeout".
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
            // tcsuid and tcspwd are the short forms for the trusted-context pair and resolve like
            // their long spellings.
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
        } // InitHash

        private void SetValue(string keyword, bool value)
        {
            // These writes go through base[keyword], not the overridden indexer, so they don't
            // re-enter GetIndex or PerformAction. A null format provider uses the current culture;
            // for bool the text is "True" or "False".
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, int value)
        {
            // Integers are written as decimal text, for example 60 becomes "60". The current
            // culture's number format is used because the provider is null.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, double value)
        {
            // Same current-culture formatting, so the decimal separator in the stored text depends
            // on that culture.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, string value)
        {
            // A null string is rejected before the base dictionary is touched. Because every
            // string property calls this before writing its field, assigning null to any of them
            // throws and changes nothing. An empty string is stored as given.
            if (null == value)
            {
                throw ODC.InvalidArgument(); 
            }

            base[keyword] = value;
        }

        // static const methods
        private static string ConvertToString(object value)
        {
            // Null throws. Strings pass through unchanged and other values go through
            // Convert.ToString, so the int 5 becomes "5" and true becomes "True".
            if (null == value)
            {
                throw ODC.InvalidArgument();
            } // if

            if (value is string) return (value as string);

            return Convert.ToString(value);
        } // ConvertToString

        private static int ConvertToInt32(object value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();
            } // if

            // An int passes through without calling Convert, and null is rejected before Convert
            // sees it.
            if (value is int) return ((int)value);

            return Convert.ToInt32(value);
        } // ConvertToInt32

        private static double ConvertToDouble(object value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();
            } // if

            if (value is double) return ((double)value);

            return Convert.ToDouble(value);
        } // ConvertToDouble 

        private static bool ConvertToBoolean(object value)
        {
            // A null value throws an argument-null error here, before any type test.
            ADP.CheckArgumentNull(value, "value");

            if (value is bool) return (bool)value;

            // A boxed int must be exactly 0 or 1, so 2 throws ADP.Argument. Other integral types,
            // such as long, skip this branch and reach Convert.ToBoolean, where any nonzero value
            // is true.
            if (value is int)
            {
                int i = (int)value;

                if (i == 1) return true;
                if (i == 0) return false;

                throw ADP.Argument("value=" + value.ToString());
            } // if

            string svalue = value as string;

            if (svalue != null)
            {
                // Lowercasing lets "YES", "True" and "No" match. The strings "0" and "1" are
                // rejected outright, even though the ints 0 and 1 are accepted above.
                svalue = svalue.ToLower();

                if (svalue == "yes" || svalue == "true") return true;
                if (svalue == "no" || svalue == "false") return false;

                if (svalue == "0" || svalue == "1") throw ADP.Argument("value=" + svalue);
            } // if

            bool b;
            // Remaining strings and other types go to Convert.ToBoolean. A FormatException, such
            // as the one from "maybe", is rethrown as ADP.Argument with the same message. Other
            // exception types, such as InvalidCastException for a type with no boolean conversion,
            // pass through unchanged.
            try
            {
                b = Convert.ToBoolean(value);
            }
            catch (FormatException e)
            {
                throw ADP.Argument(e.Message);
            }

            return b;
        } // ConvertToBoolean
        #endregion

        #region Classes
        /// <summary>
        /// The values index _validKeywords and are the values stored in _keywords. PerformAction
        /// has one case for each value from 0 to 44.
        /// </summary>
        internal enum Keywords
        {
            // all keywords from IfxConnectionString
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
            NamedParameters = 32,
            ClientEncAlg = 33,
            DelimIdent = 34,
            UseIsnullSP = 35,
            TrustedContextSystemUserID = 36,
            TrustedContextSystemPassword = 37,
            Security = 38,
            executionMode = 39,
            captureMode = 40,
            pureQueryXML = 41,
            traceFile = 42,
            collection = 43,
            rootPkgName = 44,

            /// <summary>
            /// 45 equals the number of real keywords and the length of _validKeywords. It has no
            /// case in PerformAction, which throws for it.
            /// </summary>
            LastCount = 45,   // must be last
        };

        /// <summary>
        /// Selects the branch taken inside each PerformAction case.
        /// </summary>
        private enum ActionType
        {
            //enumerated values for action in PerformAction
            SetKeyword = 0,
            Reset = 1,
            GetKeywordValue = 2,
        } // ActionType

        #endregion

        #region Behaviors

        #region IfxConnectionStringBuilderConverter

        /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter"]/*' />
        internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter
        {
            /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter.IfxConnectionStringBuilderConverter"]/*' />
            public IfxConnectionStringBuilderConverter()
            {
                // Holds no state; the body only writes entry and exit traces.
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446825560u);
                } // if

                if (tracing)
                {
                    IfxTrace.PDExit(446825560u, 0, 0ul);
                } // if
            } // IfxConnectionStringBuilderConverter 


            /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter.CanConvertTo"]/*' />
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    IfxTrace.PDEntry(446825561u);
                } // if

                bool result;
                // Reports InstanceDescriptor as a supported target so design-time code
                // serialization can emit a constructor call. Other targets fall back to
                // ExpandableObjectConverter, which also lets a property grid expand the builder's
                // properties.
                if (typeof(InstanceDescriptor) == destinationType)
                {
                    result = true;
                }
                else
                {
                    result = base.CanConvertTo(context, destinationType);
                }

                if (tracing)
                {
                    IfxTrace.PDExit1(446825561u, 0, 0ul, 6u, 0, result.ToString());
                } // if

                return result;
            } // CanConvertTo


            /// <include file='doc\IfxConnectionStringBuilder.uex' path='docs/doc[@for="IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter.ConvertTo"]/*' />
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                bool tracing = IfxTrace.IsTraceOn();

                if (tracing)
                {
                    // A builder is traced as asterisks because its connection string can carry
                    // passwords. Context, culture and target type are traced as given.
                    IfxTrace.PDEntry4(446825562u,
                       6u, 0, context,
                       6u, 0, culture,
                       6u, 0, (value is IfxConnectionStringBuilder) ? (object)"******" : value,
                       6u, 0, destinationType);
                } // if

                try
                {
                    // A null target type throws. Only an InstanceDescriptor request for an actual
                    // IfxConnectionStringBuilder is handled here; anything else, including an
                    // InstanceDescriptor request for another value, goes to the base converter
                    // after the exit trace.
                    if (null == destinationType)
                    {
                        throw ADP.ArgumentNull("destinationType");
                    }

                    if ((typeof(InstanceDescriptor) == destinationType) && (value is IfxConnectionStringBuilder))
                    {
                        return ConvertToInstanceDescriptor((IfxConnectionStringBuilder)value);
                    }
                }
                finally
                {
                    if (tracing)
                    {
                        IfxTrace.PDExit(446825562u, 0, 0ul);
                    } // if
                } // if

                return base.ConvertTo(context, culture, value, destinationType);
            } // ConvertTo


            private static InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder builder)
            {
                // Describes a call to the public single-string constructor with the current
                // ConnectionString, so the recreated builder gets its settings by parsing that
                // string. Settings absent from the base dictionary are not carried, and the new
                // builder starts from the same defaults.
                Type[] ctorParams = new Type[] { typeof(string) };
                object[] ctorValues = new object[] { builder.ConnectionString };
                ConstructorInfo ctor = typeof(IfxConnectionStringBuilder).GetConstructor(ctorParams);
                return new InstanceDescriptor(ctor, ctorValues);
            } // ConvertToInstanceDescriptor
        } // IfxConnectionStringBuilderConverter
        #endregion

        #endregion
    } // IfxConnectionStringBuilder

    #endregion
} // IBM.Data.Prireria
