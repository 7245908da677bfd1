/*
 * Keeps a DB2 connection string in step with one typed field per setting, so each of its 37
 * settings can be read or written by keyword through the indexer or by name through a typed
 * property. Every write ends in a typed property setter. That setter checks the value, stores its
 * text under the canonical keyword in the base store through SetValue, and then updates the field.
 * A case-insensitive alias table maps keywords to the Keywords enum, whose ordinals index the
 * canonical-name array. PerformAction is the one switch that sets, reads or resets a field by enum
 * value, and Remove, Clear, Values and TryGetValue all go through it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Designers treat Database as the default property and use the nested
    /// DB2ConnectionStringBuilderConverter, which can turn a builder into an InstanceDescriptor
    /// that calls the one-string constructor.
    /// </summary>
    [DefaultProperty("Database")]
    [TypeConverterAttribute(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]
    public sealed class DB2ConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
        /// <summary>
        /// Stays false while a constructor runs. The base ConnectionString setter calls Clear
        /// before parsing, and this flag makes that Clear skip the per-field reset; the field
        /// initializers already hold those defaults at that point. Both constructors leave it true,
        /// the parameterless one through its chained call.
        /// </summary>
        private bool _bDoneConstructor = false; // This is used to avoid putting logic in Constructor.
        /// <summary>
        /// String-valued settings start as null. Their getters return "" for null and Reset puts
        /// null back, so a setting that was never assigned reads the same as one set to "".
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

        /// <summary>
        /// Initialize keywords list (this list MUST be in same order that keywrods are listed in Keyword eunm.
        /// </summary>
        /// <returns></returns>
        private static string[] InitKeywords()
        {
            // The position of each name is its Keywords ordinal. Remove, ShouldSerialize and
            // Values index this array with (int)index, so inserting a name here without inserting
            // its enum member at the same place pairs every later keyword with the wrong field.
            // These are also the exact keys the typed setters pass to SetValue, so they are the
            // only names ever stored in the base dictionary.
            string [] keywordsList = 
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
                "DelimIdent",
                "UseIsnullSP",
                "TrustedContextSystemUserID",
                "TrustedContextSystemPassword",
            };

            return keywordsList;
        }

        /// <summary>
        /// Initialize hash table that contains all the keywords
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, Keywords> InitHash()
        {
            // The case-insensitive comparer lets "UID", "uid" and "Uid" all resolve to User_ID. A
            // capacity of 50 matches the 50 aliases added below, so the table never grows while
            // the type initializes.
            Dictionary<string, Keywords> keywordHashTable = new Dictionary<string, Keywords>(50, StringComparer.InvariantCultureIgnoreCase);

            // Each alias maps to one enum member, and several aliases can share a member.
            // Dictionary.Add throws on a duplicate key, and under this comparer "UserID" and
            // "userid" count as duplicates. A repeated alias therefore makes the static
            // initializer fail, and with it every use of the class.
            keywordHashTable.Add("Database", Keywords.Database);
            keywordHashTable.Add("UserID", Keywords.User_ID);
            keywordHashTable.Add("User ID", Keywords.User_ID);
            // "uid", "UserID" and "User ID" all lead to User_ID. Whichever one a connection string
            // uses, the value is written back under "User ID".
            keywordHashTable.Add("uid", Keywords.User_ID);
            keywordHashTable.Add("Password", Keywords.Password);
            // "pwd" is accepted on input. Remove("pwd") still removes the canonical "Password"
            // entry, because Remove translates the alias through this table first.
            keywordHashTable.Add("pwd", Keywords.Password);
            keywordHashTable.Add("Server", Keywords.Server);
            keywordHashTable.Add("Connection Lifetime", Keywords.ConnectionLifetime);
            keywordHashTable.Add("Connection Reset", Keywords.ConnectionReset);
            keywordHashTable.Add("Enlist", Keywords.Enlist);
            keywordHashTable.Add("Max Pool Size", Keywords.MaxPoolSize);
            keywordHashTable.Add("Min Pool Size", Keywords.MinPoolSize);
            // Spaced and unspaced spellings are both registered so that connection strings written
            // either way parse. Only the _validKeywords spelling is ever written back to the
            // store; for this setting that is the spaced "Persist Security Info".
            keywordHashTable.Add("PersistSecurityInfo", Keywords.PersistSecurityInfo);
            keywordHashTable.Add("Persist Security Info", Keywords.PersistSecurityInfo);
            keywordHashTable.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
            keywordHashTable.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
            keywordHashTable.Add("Pooling", Keywords.Pooling);
            keywordHashTable.Add("ConnectTimeout", Keywords.Connect_Timeout);
            keywordHashTable.Add("Connect Timeout", Keywords.Connect_Timeout);
            // Three spellings lead to Connect_Timeout. For example, "Connection Timeout=30" in an
            // input string is stored back as "Connect Timeout=30".
            keywordHashTable.Add("Connection Timeout", Keywords.Connect_Timeout);
            keywordHashTable.Add("QueryTimeout", Keywords.QueryTimeout);
            // The spaced "Query Timeout" is an alias only; the canonical and stored name is the
            // unspaced "QueryTimeout", the reverse of the Connect Timeout case above.
            keywordHashTable.Add("Query Timeout", Keywords.QueryTimeout);
            keywordHashTable.Add("IsolationLevel", Keywords.IsolationLevel);
            keywordHashTable.Add("Isolation Level", Keywords.IsolationLevel);
            keywordHashTable.Add("CurrentSchema", Keywords.CurrentSchema);
            keywordHashTable.Add("Current Schema", Keywords.CurrentSchema);
            keywordHashTable.Add("CLISchema", Keywords.CLISchema);
            keywordHashTable.Add("SysSchema", Keywords.SysSchema);
            keywordHashTable.Add("DBName", Keywords.DBName);
            keywordHashTable.Add("TableType", Keywords.TableType);
            keywordHashTable.Add("SchemaList", Keywords.SchemaList);
            keywordHashTable.Add("MapDate", Keywords.MapDate);
            keywordHashTable.Add("MapTime", Keywords.MapTime);
            keywordHashTable.Add("MapTimestamp", Keywords.MapTimestamp);
            keywordHashTable.Add("StaticLatch", Keywords.StaticLatch);
            keywordHashTable.Add("Graphic", Keywords.Graphic);
            keywordHashTable.Add("ConvertToLong", Keywords.ConvertToLong);
            keywordHashTable.Add("Authentication", Keywords.Authentication);
            keywordHashTable.Add("Instance", Keywords.Instance);
            keywordHashTable.Add("Interrupt", Keywords.Interrupt);
            keywordHashTable.Add("ServerType", Keywords.ServerType);
            keywordHashTable.Add("NamedParameters", Keywords.NamedParameters);
            keywordHashTable.Add("DelimIdent", Keywords.DelimIdent);
            keywordHashTable.Add("UseIsnullSP", Keywords.UseIsnullSP);
            // The short forms tcsuid and tcspwd resolve to the same trusted-context members as the
            // long forms below them. Like every alias, they are matched ignoring case.
            keywordHashTable.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
            keywordHashTable.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
            keywordHashTable.Add("tcsuid", Keywords.TrustedContextSystemUserID);
            keywordHashTable.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
            keywordHashTable.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
            keywordHashTable.Add("tcspwd", Keywords.TrustedContextSystemPassword);

            return keywordHashTable;
        }

        /// <summary>
        /// Canonical keyword names, indexed by Keywords ordinal and built once for the type.
        /// Remove, ShouldSerialize, Keys, Values and Clear all read from it.
        /// </summary>
        private static readonly string[] _validKeywords = InitKeywords();

        // This is the hash table that contains the keywords. It maps keywords in to the keyword enum.
        internal static readonly Dictionary<string, Keywords> _keywords = InitHash();

        /// <summary>
        /// Built lazily by Keys and then shared by every instance. This works because the
        /// collection only lists the fixed canonical names and never depends on what a given
        /// builder holds.
        /// </summary>
        private static StringCollection _keysCollection = null;
        /// <summary>
        /// Selects which branch of each keyword case PerformAction takes: assign through the typed
        /// setter, restore the default, or return the current value.
        /// </summary>
        private enum ActionType
        {
            SetKeyword = 0,
            Reset      = 1,
            GetKeywordValue = 2,
        }

        /// <summary>
        /// Defaults for the non-string settings. PerformAction's Reset branches restore these same
        /// values, so changing a default here needs the matching Reset branch changed as well.
        /// Otherwise Clear and Remove would leave a different value than a fresh builder has.
        /// </summary>
        private int _MinPoolSize = 0;
        private int _MaxPoolSize = 0;
        private int _ConnectTimeout = 0;
        /// <summary>
        /// Connection lifetime starts at 60, and the Reset branch restores 60. Its setter accepts
        /// any value from -1 upward.
        /// </summary>
        private int _ConnectionLifetime = 60;
        private bool _ConnectionReset = false;
        private bool _Pooling = true;
        private bool _Enlist = true;
        private bool _PersistSecurityInfo = false;
        private bool _ConnStrPwdEncrypt = true;
        private bool _EnsureDefaultDFRM = false;
        /// <summary>
        /// QueryTimeout starts at -1, a value its own setter rejects because it throws below 0.
        /// Reading -1 therefore means the timeout has not been assigned since construction or the
        /// last reset.
        /// </summary>
        private int _QueryTimeout = -1;
        private int _MapDate = 0;
        private int _MapTime = 0;
        private int _MapTimestamp = 0;
        private int _StaticLatch = 0;
        private int _Graphic = 0;
        private int _ConvertToLong = 0;
        private int _Interrupt = 0;
        /// <summary>
        /// Unlike the other string settings, these three start as "" rather than null and reset to
        /// "". Their getters return the field as is, and SetValue refuses null before the field is
        /// touched, so they never read back as null.
        /// </summary>
        private string _ServerType = "";
        private bool _NamedParameters = true;
        private bool _DelimIdent = true;
        private bool _UseIsnullSP = false;
        private string _TrustedContextSystemUserID = "";
        private string _TrustedContextSystemPassword = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public DB2ConnectionStringBuilder() : this(null)
        {
            // Chains to the string constructor with null, which parses nothing. A builder made
            // this way holds an empty connection string, and every setting is at its default.
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                // Each member passes the same numeric identifier to its entry and exit trace
                // calls, and hTrace stays 0 throughout.
                DB2Trace.PDEntry(446890444u);
            }

            _bDoneConstructor = true;

            if (bTrace)
            {
                DB2Trace.PDExit(446890444u, 0, hTrace);
            }
        }

        /// <summary>
        /// Constructor for DB2ConnectionStringBuilder. If the specified connection
        /// string is null, the DB2ConnectionStringBuilder will contain an empty
        /// connection string. Otherwise, the connection string is parsed and 
        /// then validated.
        /// 
        /// If an error is encountered wile parsing or validating the connection 
        /// string, an exception is thrown.
        /// </summary>
        public DB2ConnectionStringBuilder(string connectionString)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446890445u);
            }

            // Null and empty strings skip parsing entirely. Any other string goes through the base
            // ConnectionString setter, which clears the builder and assigns each parsed pair
            // through this class's indexer. Each pair is therefore checked by the same typed
            // setter a caller would use, and an unknown keyword or a bad value throws out of the
            // constructor.
            if (connectionString != null && connectionString.Length > 0)
            {
                // Example: "Database=db1;uid=u1;Pooling=no" leaves _Database "db1", _UserID "u1"
                // and _Pooling false. The stored text then reads back as Database, User ID and
                // Pooling=False.
                this.ConnectionString = connectionString;
            }

            // Set only after parsing, so the Clear call made by the base setter above skipped the
            // per-field reset.
            _bDoneConstructor = true;

            if (bTrace)
            {
                DB2Trace.PDExit(446890445u, 0, hTrace);
            }
        }

        /// <summary>
        /// Indexer for the builder.
        /// </summary>
        public override object this[string keyword]
        {
            get
            {
                // GetIndex resolves the alias and throws for an unknown or null keyword.
                // GetKeywordValue then reads the field, so an unset setting comes back as its
                // default: builder["Pooling"] on a fresh builder gives true rather than failing.
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890567u);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890567u, 0, hTrace);
                }

                // Just call the getter here, versus trying to do lowwer level structure
                // of getting the index and then setting.
                return GetKeywordValue(GetIndex(keyword));
            }

            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890568u);
                }

                // A non-null value is routed by enum through PerformAction to the typed setter,
                // which converts it, checks its range and stores it. Assigning null instead
                // removes the keyword and resets its field to the default.
                if (value != null)
                {
                    // Throws for an alias that is not in the table before anything changes, so an
                    // unknown keyword never reaches the base store.
                    Keywords index = GetIndex(keyword);

                    // The return value of PerformAction is ignored here, because the SetKeyword
                    // branches always return null.
                    PerformAction(index, value, ActionType.SetKeyword);
                }
                else
                {
                    // Remove returns false for an unknown keyword without throwing. So
                    // builder["nosuch"] = null is silently ignored, while builder["nosuch"] = 1
                    // throws in GetIndex.
                    Remove(keyword);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890568u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Database property for the builder. A valid value for DATABASE is a string 
        /// specifying the database name. The property maps to the Database keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [ResDescription("DB2ConnectionStringBuilder_Database")]
        [DisplayName("Database")]
        [RefreshProperties(RefreshProperties.All)]
        public string Database
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890573u);
                }

                // Null means the database was never set or was reset, and callers see "" in that
                // case.
                string value = _Database != null ? _Database : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446890573u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890574u, 6u, 0, value);
                }

                // SetValue runs before the field is assigned. For a null value it throws, leaving
                // both the base store and _Database unchanged, so the two never disagree.
                SetValue("Database", value);
                _Database = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890574u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// UserID property for the builder. This property maps to the User ID
        /// keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [ResDescription("DB2ConnectionStringBuilder_UserID")]
        [DisplayName("UserID")]
        [RefreshProperties(RefreshProperties.All)]
        public string UserID
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890446u);
                }

                // Same null-to-"" mapping as Database. An unset user id and a user id set to ""
                // read the same.
                string value = _UserID != null ? _UserID : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446890446u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890447u, 6u, 0, value);
                }

                // Stored under the canonical "User ID" whatever alias was used. Parsing "uid=u1"
                // and then reading ConnectionString shows "User ID=u1".
                SetValue("User ID", value);
                _UserID = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890447u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Password property for the builder. This property maps to the
        /// Password keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [ResDescription("DB2ConnectionStringBuilder_Password")]
        [DisplayName("Password")]
        [PasswordPropertyText(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Password
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890571u);
                }

                // Returns the stored text unchanged. No masking happens in this getter;
                // PasswordPropertyText only affects how property grids display the value.
                string value = _Password != null ? _Password : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446890571u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    // Unlike the other string setters, the entry trace here is given no argument,
                    // so the password value is not passed to tracing.
                    DB2Trace.PDEntry(446890572u);
                }

                // A null password throws in SetValue before _Password changes. Dropping the
                // password is done through Remove or by assigning null to the indexer.
                SetValue("Password", value);
                _Password = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890572u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Server property for the builder. This property maps to the
        /// Server keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [ResDescription("DB2ConnectionStringBuilder_Server")]
        [DisplayName("Server")]
        [RefreshProperties(RefreshProperties.All)]
        public string Server
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890575u);
                }

                string value = _Server != null ? _Server : "";

                if (bTrace)
                {
                    // The exit trace records the raw field, which may be null, while the caller
                    // receives "" in that case.
                    DB2Trace.PDExit1(446890575u, 0, hTrace, 6u, 0, _Server);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890576u, 6u, 0, value);
                }

                // The only check is SetValue's null test, so any non-null text, including "", is
                // accepted as a server.
                SetValue("Server", value);
                _Server = value;

                if (bTrace)
                {
                    DB2Trace.PDExit1(446890576u, 0, hTrace, 6u, 0, _Server);
                }
            }
        }

        /// <summary>
        /// Pooling property for the builder. This property maps to the Pooling
        /// Keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_Pooling")]
        [DisplayName("Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Pooling
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890577u);
                }

                // Starts true and returns to true on reset, so a builder with no Pooling entry
                // reports pooling on.
                bool value = _Pooling;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890577u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890578u, 6u, 0, (object)value);
                }

                // SetValue stores bool.ToString(), so the connection string holds "True" or
                // "False" even when the input was "yes" or 1. ConvertToBoolean in PerformAction
                // performs that translation before this setter runs.
                SetValue("Pooling", value);
                _Pooling = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890578u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// MinPoolSize property for the builder. This property maps to the
        /// Min Pool Size keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_MinPoolSize")]
        [DisplayName("Min Pool Size")]
        [RefreshProperties(RefreshProperties.All)]
        public int MinPoolSize
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890579u);
                }

                int value = _MinPoolSize;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890579u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890580u, 6u, 0, (object)value);
                }

                // Negative sizes throw before anything is stored. Zero is accepted and is also the
                // default: -1 throws, while 0 stores "0".
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Min Pool Size");
                }
                else
                {
                    SetValue("Min Pool Size", value);
                    _MinPoolSize = value;
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890580u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// MaxPoolSize property for the builder. This property maps to the
        /// Max Pool Size keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_MaxPoolSize")]
        [DisplayName("Max Pool Size")]
        [RefreshProperties(RefreshProperties.All)]
        public int MaxPoolSize
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890581u);
                }

                int value = _MaxPoolSize;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890581u, 0, hTrace);
                }

                return value;
            }

            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890582u, 6u, 0, (object)value);
                }

                // Same lower bound as MinPoolSize. Each size is checked only against zero, not
                // against the other.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("Max Pool Size");
                }
                else
                {
                    SetValue("Max Pool Size", value);
                    _MaxPoolSize = value;
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890582u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// ConnectionReset property for the builder. This property maps to the 
        /// Connection Reset keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionReset")]
        [DisplayName("Connection Reset")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ConnectionReset
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890585u);
                }

                bool value = _ConnectionReset;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890585u, 0, hTrace);
                }

                return value; 
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890586u, 6u, 0, (object)value);
                }

                // Stored as "True" or "False" under "Connection Reset". The default and the reset
                // value are both false.
                SetValue("Connection Reset", value);
                _ConnectionReset = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890586u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// ConnectionLifeTime property for the builder. This property maps to 
        /// the Connection Lifetime keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionLifetime")]
        [DisplayName("Connection Lifetime")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConnectionLifeTime
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890587u);
                }

                int value = _ConnectionLifetime;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890587u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890588u, 6u, 0, (object)value);
                }

                // Unlike the pool sizes, -1 is allowed: -1 stores "-1", and -2 throws. The
                // property is spelled ConnectionLifeTime, but it stores under "Connection
                // Lifetime", the name Remove and Keys use.
                if (value < -1)
                {
                    throw ADP.InvalidConnectionOption("Connection Lifetime");
                }
                else
                {
                    SetValue("Connection Lifetime", value);
                    _ConnectionLifetime = value;
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890588u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Enlist property for the builder. This property maps to the Enlist 
        /// keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_Enlist")]
        [Browsable(false)]
        [DisplayName("Enlist")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Enlist
        {
            // Browsable(false) hides this property from property grids, but it is still read and
            // written through the indexer and the connection string like any other keyword.
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890589u);
                }

                bool value = _Enlist;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890589u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890590u, 6u, 0, (object)value);
                }

                // Defaults to true and is reset to true. Any bool is stored without a further
                // check.
                SetValue("Enlist", value);
                _Enlist = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890590u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// PersistSecurityInfo property for the builder. This property maps to the
        /// Persist Security Info keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [ResDescription("DB2ConnectionStringBuilder_PersistSecurityInfo")]
        [DisplayName("PersistSecurityInfo")]
        [RefreshProperties(RefreshProperties.All)]
        public bool PersistSecurityInfo
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890591u);
                }

                bool value = _PersistSecurityInfo;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890591u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890592u, 6u, 0, (object)value);
                }

                // Both "PersistSecurityInfo" and "Persist Security Info" are accepted on input
                // through the alias table, but the spaced form is always the one stored.
                SetValue("Persist Security Info", value);
                _PersistSecurityInfo = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890592u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// ConnStrPwdEncrypt property for the builder. This property 
        /// is set if DB2Conenction is to encrypt connection string. This
        /// property maps to the ConnStrPwdEncrypt keyword.
        /// 
        /// NOTE: This propery is hidden from end user
        /// </summary>
        [Browsable(false)]
        public bool ConnStrPwdEncrypt
        {
            // Defaults to true and resets to true. It is hidden only from property grids, so a
            // connection string or the indexer can still set it.
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890593u);
                }

                bool value = _ConnStrPwdEncrypt;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890593u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890594u, 6u, 0, (object)value);
                }

                // Stored as "True" or "False" under "ConnStrPwdEncrypt", the same spelling as the
                // property name.
                SetValue("ConnStrPwdEncrypt", value);
                _ConnStrPwdEncrypt = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890594u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// EnsureDefaultDFRM property for the builder. This property maps to the
        /// EnsureDefaultDFRM keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_EnsureDefaultDFRM")]
        [DisplayName("EnsureDefaultDFRM")]
        [RefreshProperties(RefreshProperties.All)]
        public bool EnsureDefaultDFRM
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890595u);
                }

                bool value = _EnsureDefaultDFRM;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890595u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890596u, 6u, 0, (object)value);
                }

                // No range check: any bool is stored, and the default and reset value is false.
                SetValue("EnsureDefaultDFRM", value);
                _EnsureDefaultDFRM = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890596u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Connection_Timeout property for the builder. This property maps to the
        /// Connect Timeout keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionTimeout")]
        [DisplayName("Connect Timeout")]
        [RefreshProperties(RefreshProperties.All)]
        public int Connect_Timeout
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890583u);
                }

                // Reads the field set by the range-checked setter below, or 0 when the setting has
                // never been assigned.
                int value = _ConnectTimeout;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890583u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890584u, 6u, 0, (object)value);
                }

                // The accepted range is 0 to 32767 inclusive. For example, 32767 stores "32767",
                // while 32768 and -1 throw before anything is stored.
                if (value < 0 || value > 32767)
                {
                    throw ADP.InvalidConnectionOption("Connect Timeout");
                }
                else
                {
                    SetValue("Connect Timeout", value);
                    _ConnectTimeout = value;
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890584u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// QueryTimeout property for the builder. This property maps to the
        /// QueryTimeout keyword
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_QueryTimeout")]
        [DisplayName("QueryTimeout")]
        [RefreshProperties(RefreshProperties.All)]
        public int QueryTimeout
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891103u);
                }

                int value = _QueryTimeout;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891103u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891104u, 6u, 0, (object)value);
                }

                // Zero and above are accepted, and any negative value throws. The default -1
                // cannot be assigned back through here; only Remove or Clear restores it.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("QueryTimeout");
                }
                else
                { 
                    SetValue("QueryTimeout", value);
                    _QueryTimeout = value;
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446891104u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// IsolationLevel property for the builder. This property maps to the
        /// IsolationLevel keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_IsolationLevel")]
        [DisplayName("IsolationLevel")]
        [RefreshProperties(RefreshProperties.All)]
        public string IsolationLevel
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890597u);
                }

                // Same null-to-"" mapping as the other string settings, so an isolation level that
                // was never set reads as "".
                string value = _IsolationLevel != null ? _IsolationLevel : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446890597u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446890598u, 6u, 0, value);
                }

                // A plain string setting with no check of its content: any non-null text is
                // stored. The indexer and the connection string reach it through "IsolationLevel"
                // or "Isolation Level".
                SetValue("IsolationLevel", value);
                _IsolationLevel = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890598u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// CurrentSchema property for the builder. This property maps to the
        /// CurrentSchema keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_CurrentSchema")]
        [DisplayName("CurrentSchema")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentSchema
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891105u);
                }

                string value = _CurrentSchema != null ? _CurrentSchema : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891105u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891106u, 6u, 0, value);
                }

                // Also reachable as "Current Schema" on input, but always stored under
                // "CurrentSchema".
                SetValue("CurrentSchema", value);
                _CurrentSchema = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891106u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// CLISchema property for the builder. This property maps to the
        /// CLISchema keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescription("DB2ConnectionStringBuilder_CLISchema")]
        [DisplayName("CLISchema")]
        [RefreshProperties(RefreshProperties.All)]
        public string CLISchema
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891107u);
                }

                string value = _CLISchema != null ? _CLISchema : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891107u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891108u, 6u, 0, value);
                }

                // Only one alias exists for this keyword, and any non-null text is stored as
                // given.
                SetValue("CLISchema", value);
                _CLISchema = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891108u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// SysSchema property for the builder. This property maps to the
        /// SysSchema keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescription("DB2ConnectionStringBuilder_SysSchema")]
        [DisplayName("SysSchema")]
        [RefreshProperties(RefreshProperties.All)]
        public string SysSchema
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891109u);
                }

                string value = _SysSchema != null ? _SysSchema : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891109u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891110u, 6u, 0, value);
                }

                // Like CLISchema, this setting accepts any non-null text and resets to null, which
                // its getter shows as "".
                SetValue("SysSchema", value);
                _SysSchema = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891110u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// DBName property for the builder. This property maps to the
        /// DBName keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [ResDescription("DB2ConnectionStringBuilder_DBName")]
        [DisplayName("DBName")]
        [RefreshProperties(RefreshProperties.All)]
        public string DBName
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891111u);
                }

                string value = _DBName != null ? _DBName : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891111u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891112u, 6u, 0, value);
                }

                // Any non-null text is stored under "DBName". It is a separate keyword from
                // "Database", and neither one sets the other.
                SetValue("DBName", value);
                _DBName = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891112u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// TableType property for the builder. This property maps to the
        /// TableType keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_TableType")]
        [DisplayName("TableType")]
        [RefreshProperties(RefreshProperties.All)]
        public string TableType
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891113u);
                }

                string value = _TableType != null ? _TableType : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891113u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891114u, 6u, 0, value);
                }

                // Hidden from property grids but still settable by keyword. Any non-null text is
                // accepted.
                SetValue("TableType", value);
                _TableType = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891114u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// SchemaList property for the builder. This property maps to the
        /// SchemaList keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_SchemaList")]
        [DisplayName("SchemaList")]
        [RefreshProperties(RefreshProperties.All)]
        public string SchemaList
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891115u);
                }

                string value = _SchemaList != null ? _SchemaList : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891115u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891116u, 6u, 0, value);
                }

                // Any non-null text is accepted. The value is stored as one string, and nothing
                // here splits or parses it.
                SetValue("SchemaList", value);
                _SchemaList = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891116u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// MapDate property for the builder. This property maps to the
        /// MapDate keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_MapDate")]
        [DisplayName("MapDate")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapDate
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891119u);
                }

                int value = _MapDate;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891119u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891120u, 6u, 0, (object)value);
                }

                // Only 0, 1 and 2 are stored, and any other number throws. For example,
                // "MapDate=3" in a connection string fails during parsing.
                if (value == 0 || value == 1 || value == 2)
                {
                    SetValue("MapDate", value);
                    _MapDate = value;
                }
                else
                {
                    throw ADP.InvalidConnectionOption("MapDate");
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446891120u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// MapTime property for the builder. This property maps to the
        /// MapTime keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_MapTime")]
        [DisplayName("MapTime")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapTime
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891121u);
                }

                int value = _MapTime;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891121u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891122u, 6u, 0, (object)value);
                }

                // Same three-value rule as MapDate. The check comes first, so a rejected value
                // leaves both the store and the field as they were.
                if (value == 0 || value == 1 || value == 2)
                {
                    SetValue("MapTime", value);
                    _MapTime = value;
                }
                else
                {
                    throw ADP.InvalidConnectionOption("MapTime");
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446891122u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// MapTimestamp property for the builder. This property maps to the
        /// MapTimestamp keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [ResDescription("DB2ConnectionStringBuilder_MapTimestamp")]
        [DisplayName("MapTimestamp")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapTimestamp
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891123u);
                }

                int value = _MapTimestamp;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891123u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891124u, 6u, 0, (object)value);
                }

                // Same three-value rule as MapDate and MapTime, with the same default and reset
                // value of 0.
                if (value == 0 || value == 1 || value == 2)
                {
                    SetValue("MapTimestamp", value);
                    _MapTimestamp = value;
                }
                else
                {
                    throw ADP.InvalidConnectionOption("MapTimestamp");
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446891124u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// StaticLatch property for the builder. This property maps to the
        /// StaticLatch keyword
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_StaticLatch")]
        [DisplayName("StaticLatch")]
        [RefreshProperties(RefreshProperties.All)]
        public int StaticLatch
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891160u);
                }

                int value = _StaticLatch;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891160u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891161u, 6u, 0, (object)value);
                }

                // No range check, so any int, including a negative one, is stored. The default and
                // reset value is 0.
                SetValue("StaticLatch", value);
                _StaticLatch = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891161u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Graphic property for the builder. This property maps to the
        /// Graphic keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_Graphic")]
        [DisplayName("Graphic")]
        [RefreshProperties(RefreshProperties.All)]
        public int Graphic
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891125u);
                }

                int value = _Graphic;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891125u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891126u, 6u, 0, (object)value);
                }

                // Any int is stored as its decimal text under "Graphic". The default and reset
                // value is 0.
                SetValue("Graphic", value);
                _Graphic = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891126u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// ConvertToLong property for the builder. This property maps to the
        /// ConvertToLong keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_ConvertToLong")]
        [DisplayName("ConvertToLong")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConvertToLong
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891117u);
                }

                int value = _ConvertToLong;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891117u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891118u, 6u, 0, (object)value);
                }

                // Any int is stored as its decimal text under "ConvertToLong". The default and
                // reset value is 0.
                SetValue("ConvertToLong", value);
                _ConvertToLong = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891118u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Authentication property for the builder. This property maps to the
        /// Authentication keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_Authentication")]
        [DisplayName("Authentication")]
        [RefreshProperties(RefreshProperties.All)]
        public string Authentication
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891101u);
                }

                string value = _Authentication != null ? _Authentication : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891101u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891102u, 6u, 0, value);
                }

                // Any non-null text is stored. The content is not checked here.
                SetValue("Authentication", value);
                _Authentication = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891102u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Instance property for the builder. This property maps to the
        /// Instance keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_Instance")]
        [DisplayName("Instance")]
        [RefreshProperties(RefreshProperties.All)]
        public string Instance
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891271u);
                }
                string value = _Instance != null ? _Instance : "";

                if (bTrace)
                {
                    DB2Trace.PDExit(446891271u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891272u, 6u, 0, value);
                }

                // Any non-null text is stored under "Instance", and the setting resets to null.
                SetValue("Instance", value);
                _Instance = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891272u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// Interrupt property for the builder. This property maps to the
        /// Interrupt keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_Interrupt")]
        [DisplayName("Interrupt")]
        [RefreshProperties(RefreshProperties.All)]
        public int Interrupt
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891273u);
                }

                int value = _Interrupt;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891273u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891274u, 13u, 0, (object)value);
                }

                // Any int is accepted and stored as its decimal text. The default and reset value
                // is 0.
                SetValue("Interrupt", value);
                _Interrupt = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891274u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// ServerType property for the builder. This property maps to the
        /// ServerType keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [ResDescription("DB2ConnectionStringBuilder_ServerType")]
        [DisplayName("ServerType")]
        [RefreshProperties(RefreshProperties.All)]
        public string ServerType
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891329u);
                }

                // Returned without a null check because the field starts as "", resets to "" and
                // SetValue refuses null, so it is never null.
                string value = _ServerType;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891329u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891330u, 6u, 0, value);
                }

                SetValue("ServerType", value);
                _ServerType = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891330u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// NamedParameters property for the builder. This property maps to the
        /// NamedParameters keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_NamedParameters")]
        [DisplayName("NamedParameters")]
        [RefreshProperties(RefreshProperties.All)]
        public bool NamedParameters
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891275u);
                }

                bool value = _NamedParameters;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891275u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891276u, 13u, 0, (object)value);
                }

                // Defaults to true and resets to true. It is stored as "True" or "False".
                SetValue("NamedParameters", value);
                _NamedParameters = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891276u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// DelimIdent property for the builder. This property maps to the
        /// DelimIdent keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_DelimIdent")]
        [DisplayName("DelimIdent")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DelimIdent
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891277u);
                }

                bool value = _DelimIdent;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891277u, 0, hTrace);
                }

                return value;
            }
            set
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891278u, 13u, 0, (object)value);
                }

                // Defaults to true and resets to true, like NamedParameters.
                SetValue("DelimIdent", value);
                _DelimIdent = value;

                if (bTrace)
                {
                    DB2Trace.PDExit(446891278u, 0, hTrace);
                }
            }
        }

        /// <summary>
        /// UseIsnullSP property for the builder. This property maps to the
        /// UseIsnullSP keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [ResDescription("DB2ConnectionStringBuilder_UseIsnullSP")]
        [DisplayName("UseIsnullSP")]
        [RefreshProperties(RefreshProperties.All)]
        public bool UseIsnullSP
        {
            get
            {
                // Unlike the properties above, this property and the two trusted-context
                // properties do no tracing.
                return _UseIsnullSP;
            }
            set
            {
                SetValue("UseIsnullSP", value);
                _UseIsnullSP = value;
            }
        }

        /// <summary>
        /// TrustedContextSystemUserID property for the builder. This property maps to the
        /// TrustedContextSystemUserID keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemUserID")]
        [DisplayName("TrustedContextSystemUserID")]
        [RefreshProperties(RefreshProperties.All)]
        public string TrustedContextSystemUserID
        {
            get
            {
                return _TrustedContextSystemUserID;
            }
            set
            {
                // Reachable on input as "TrustedContextSystemUserID", "Trusted Context System User
                // ID" or "tcsuid". A null value throws in SetValue, which keeps the "" default
                // from ever becoming null.
                SetValue("TrustedContextSystemUserID", value);
                _TrustedContextSystemUserID = value;
            }
        }

        /// <summary>
        /// TrustedContextSystemPassword property for the builder. This property maps
        /// to the TrustedContextSystemPassword keyword.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemPassword")]
        [DisplayName("TrustedContextSystemPassword")]
        [RefreshProperties(RefreshProperties.All)]
        public string TrustedContextSystemPassword
        {
            get
            {
                return _TrustedContextSystemPassword;
            }
            set
            {
                // Reachable on input as "tcspwd" or either long spelling. It is stored under
                // "TrustedContextSystemPassword" with no masking here.
                SetValue("TrustedContextSystemPassword", value);
                _TrustedContextSystemPassword = value;
            }
        }

        #region DbConnectionStringBuilder Overrides
        /// <summary>
        /// Remove the entry associated with keyword from the connection string.
        /// </summary>
        public override bool Remove(string keyword)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry1(446891127u, 6u, 0, keyword);
            }

            // A null keyword throws here, while an unknown but non-null keyword returns false
            // below.
            ADP.CheckArgumentNull(keyword, nameof(keyword));

            Keywords index;
            // Aliases resolve to the canonical name before removal, since the base store only
            // holds canonical names. For example, Remove("pwd") finds Password, removes "Password"
            // from the store and sets _Password back to null.
            if (_keywords.TryGetValue(keyword, out index))
            {
                base.Remove(_validKeywords[(int)index]);
                // Resetting the field matters: without it, the typed property would still return
                // the removed value while the connection string no longer contained it.
                Reset(index);

                if (bTrace)
                {
                    DB2Trace.PDExit(446891127u, 0, hTrace);
                }

                // Returns true for any known keyword, even one that was never set and had nothing
                // in the store to remove.
                return true;
            }

            if (bTrace)
            {
                DB2Trace.PDExit(446891127u, 0, hTrace);
            }

            return false;
        }

        /// <summary>
        /// Returns true if the the propety has been set.
        /// </summary>
        public override bool ShouldSerialize(string keyword)
        {
            ADP.CheckArgumentNull(keyword, nameof(keyword));

            Keywords index;
            // True only when the keyword is known and its canonical entry is actually in the base
            // store, meaning it was set since construction or the last Clear. A known but unset
            // keyword gives false.
            if (_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index]))
            {
                return true;
            }

            return false;
        }

        public override bool TryGetValue(string keyword, out object value)
        {
            if (keyword != null)
            {
                // Leading and trailing spaces are trimmed so that " uid " matches the uid alias.
                keyword = keyword.Trim();
            }

            Keywords index;
            // Any known keyword succeeds, set or not. TryGetValue("Pooling", out v) on a fresh
            // builder gives true with v = true, whereas the base class only reports stored
            // entries.
            if (_keywords.TryGetValue(keyword, out index))
            {
                value = GetKeywordValue(index);
                return true;
            }

            // An unknown keyword leaves value null and returns false without throwing, unlike the
            // indexer getter.
            value = null;
            return false;
        }

        /// <summary>
        /// Returns true if the connection is in a fixed size.
        /// </summary>
        public override bool IsFixedSize
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890449u);
                }

                // Always true: the keyword set is the fixed list of 37 names, and unknown keywords
                // are rejected instead of added.
                bool value = true;

                if (bTrace)
                {
                    DB2Trace.PDExit(446890449u, 0, hTrace);
                }

                return value;
            }
        }

        /// <summary>
        /// Returns a collection of all the keywords in the DbConnectionStringBuilder class.
        /// </summary>
        public override ICollection Keys
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890566u);
                }

                // Built on first use and kept in the static field. Every call returns the same
                // collection of all 37 canonical names in ordinal order, whether or not they are
                // set.
                if (null == _keysCollection)
                {
                    _keysCollection = new StringCollection();
                    _keysCollection.AddRange(_validKeywords);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890566u, 0, hTrace);
                }

                return _keysCollection;
            }
        }

        /// <summary>
        /// Returns a collect of all the property (values) for a given connection string.
        /// </summary>
        public override ICollection Values
        {
            get
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446890565u);
                }

                ArrayList valueList = new ArrayList();

                // Walks ordinals 0 to 36 and reads each field, so the result lines up item by item
                // with Keys and includes defaults; for example, item 12 is Pooling, which is true
                // on a fresh builder. Stopping at _validKeywords.Length keeps LastCount, which has
                // no case in PerformAction, out of the loop.
                for (int index = 0; index < _validKeywords.Length; index++)
                {
                    valueList.Add(GetKeywordValue((Keywords)index));
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446890565u, 0, hTrace);
                }

                return valueList;
            }
        }

        /// <summary>
        /// Checks for a keyword. Returns true if it is a known keyword else false.
        /// </summary>
        public override bool ContainsKey(string keyword)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry1(446891099u, 6u, 0, keyword);
            }

            ADP.CheckArgumentNull(keyword, nameof(keyword));

            // Reports whether the keyword is a known alias, not whether it is set:
            // ContainsKey("tcspwd") is true on an empty builder, and ContainsKey("nosuch") is
            // false.
            bool value = _keywords.ContainsKey(keyword);

            if (bTrace)
            {
                DB2Trace.PDExit(446891099u, 0, hTrace);
            }

            return value;
        }

        /// <summary>
        /// Clear any existing connection string.
        /// </summary>
        public override void Clear()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446891274u);
            }

            // The base clear empties the stored pairs first. The fields are then reset one by one
            // by ordinal, so the typed properties match the now-empty string.
            base.Clear();

            // Do not call reset in the constructor. 
            if (_bDoneConstructor)
            {
                // Runs only after construction. During constructor parsing, the base setter calls
                // Clear while the fields still hold their initializers, so nothing needs resetting
                // then.
                for (int index = 0; index < _validKeywords.Length; index++)
                {
                    // Each ordinal from 0 to 36 has a PerformAction case, so this loop never
                    // reaches the throwing default branch.
                    Reset((Keywords)index);
                }
            }

            if (bTrace)
            {
                DB2Trace.PDExit(446891274u, 0, hTrace);
            }
        }
        #endregion

        /// <summary>
        /// Restores one field to its default through PerformAction's Reset branch. The base store
        /// entry is not touched here, which is why Remove deletes the store entry itself and Clear
        /// empties the store before calling this.
        /// </summary>
        private void Reset(Keywords index)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446891273u);
            }

            PerformAction(index, null, ActionType.Reset);

            if (bTrace)
            {
                DB2Trace.PDExit(446891273u, 0, hTrace);
            }
        }

        /// <summary>
        /// Returns the current field value boxed. An unset string setting comes back as "". The
        /// indexer getter, TryGetValue and Values all use it.
        /// </summary>
        private object GetKeywordValue(Keywords index)
        {
            return PerformAction(index, null, ActionType.GetKeywordValue);
        }

        /// <summary>
        /// Has one case per Keywords member, each with three branches. SetKeyword converts the
        /// object and assigns it through the typed property, so the property's checks and SetValue
        /// run. GetKeywordValue returns the field, and Reset writes the default straight into the
        /// field without touching the base store.
        /// </summary>
        private object PerformAction(Keywords index, object value, ActionType action)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry3(446825564u, 
                    6u, 0, index.ToString(),
                    6u, 0, value, 
                    6u, 0, action.ToString());
            }

            // The finally block writes the exit trace on every path, including the early returns
            // and any exception from a conversion or a setter.
            try
            {
                switch (index)
                {
                    case Keywords.Database:
                        if (action == ActionType.SetKeyword)
                        {
                            // Assigns through the property rather than the field, so the value
                            // also lands in the base store under "Database".
                            Database = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Database != null ? _Database : "";
                        }
                        else
                        {
                            // Reset clears the field only. Remove and Clear take care of the base
                            // store.
                            _Database = null;
                        }
                        break;

                    case Keywords.User_ID:
                        if (action == ActionType.SetKeyword)
                        {
                            UserID = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _UserID != null ? _UserID : "";
                        }
                        else
                        {
                            _UserID = null;
                        }                                                       
                        break;

                    case Keywords.Password:
                        if (action == ActionType.SetKeyword)
                        {
                            // A non-string value is first turned into text by ConvertToString, so
                            // even a number assigned by keyword ends up as a password string.
                            Password= ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Password != null ? _Password : "";
                        }
                        else
                        {
                            _Password= null;
                        }                                                       
                        break;

                    case Keywords.Server:
                        if (action == ActionType.SetKeyword)
                        {
                            Server = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Server != null ? _Server : "";
                        }
                        else
                        {
                            _Server = null;
                        }
                        break;

                    case Keywords.Pooling:
                        if (action == ActionType.SetKeyword)
                        {
                            // Converted with ConvertToBoolean, so "yes", "true", true and the int
                            // 1 all set Pooling to true, while the string "1" throws.
                            Pooling = ConvertToBoolean(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Pooling;
                        }
                        else
                        {
                            // The reset value true matches the field initializer, so Clear returns
                            // Pooling to the same state as a new builder.
                            _Pooling = true;
                        }
                        break;

                    case Keywords.MinPoolSize:
                        if (action == ActionType.SetKeyword)
                        {
                            // Convert.ToInt32 turns "10" into 10. A non-numeric string throws a
                            // FormatException, and a negative result is rejected by the property
                            // setter.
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
                            // Same conversion as MinPoolSize, and negative results are likewise
                            // rejected by the setter.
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
                            // Any int from -1 upward passes the setter; "-1" in a connection
                            // string is accepted here, while "-2" throws.
                            ConnectionLifeTime = ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _ConnectionLifetime;
                        }
                        else
                        {
                            // Resets to 60, the same value a new builder starts with.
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
                            // Converted with ConvertToInt32 and then stored without a range check.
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
                            // Routed through the typed setter, so the store keeps "True" or
                            // "False" even for an input of "no".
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
                            try
                            {
                                // First tries an integer conversion. A string such as "2.9" fails
                                // Convert.ToInt32 and falls to the double path below.
                                Connect_Timeout = ConvertToInt32(value);
                            }
                            catch (Exception)  // Double value
                            {
                                // The catch takes any exception, including the range error from
                                // the setter, so an out-of-range int is converted again and
                                // rejected a second time, and that second exception propagates.
                                // The cast truncates: the string "2.9" becomes 2, whereas a boxed
                                // double 2.9 never reaches here because Convert.ToInt32 rounds it
                                // to 3.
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
                            // There is no double fallback here, unlike for Connect_Timeout, so
                            // "2.5" throws.
                            QueryTimeout = ConvertToInt32(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _QueryTimeout;
                        }
                        else
                        {
                            // Resets to -1, the initializer value, which the setter itself would
                            // reject.
                            _QueryTimeout = -1;
                        }
                        break;

                    case Keywords.IsolationLevel:
                        if (action == ActionType.SetKeyword)
                        {
                            // String settings use ConvertToString, so a non-string value such as 5
                            // is stored as "5", and null throws.
                            IsolationLevel = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _IsolationLevel != null ? _IsolationLevel : "";
                        }
                        else
                        {
                            _IsolationLevel = null;
                        }
                        break;

                    case Keywords.CurrentSchema:
                        if (action == ActionType.SetKeyword)
                        {
                            CurrentSchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _CurrentSchema != null ? _CurrentSchema : "";
                        }
                        else
                        {
                            _CurrentSchema = null;
                        }
                        break;

                    case Keywords.CLISchema:
                        if (action == ActionType.SetKeyword)
                        {
                            CLISchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _CLISchema != null ? _CLISchema : "";
                        }
                        else
                        {
                            _CLISchema= null;
                        }
                        break;

                    case Keywords.SysSchema:
                        if (action == ActionType.SetKeyword)
                        {
                            SysSchema = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _SysSchema != null ? _SysSchema : "";
                        }
                        else
                        {
                            _SysSchema = null;
                        }
                        break;

                    case Keywords.DBName:
                        if (action == ActionType.SetKeyword)
                        {
                            // Goes through the DBName property, never through Database; the two
                            // keywords stay independent.
                            DBName = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _DBName != null ? _DBName : "";
                        }
                        else
                        {
                            _DBName = null;
                        }
                        break;

                    case Keywords.TableType:
                        if (action == ActionType.SetKeyword)
                        {
                            TableType = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _TableType != null ? _TableType : "";
                        }
                        else
                        {
                            _TableType = null;
                        }
                        break;

                    case Keywords.SchemaList:
                        if (action == ActionType.SetKeyword)
                        {
                            SchemaList = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _SchemaList != null ? _SchemaList : "";
                        }
                        else
                        {
                            _SchemaList = null;
                        }
                        break;

                    case Keywords.MapDate:
                        if (action == ActionType.SetKeyword)
                        {
                            // ConvertToInt32 runs first and then the property's 0/1/2 check: "2"
                            // sets 2, while "3" throws.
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
                            Authentication = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Authentication != null ? _Authentication : "";
                        }
                        else
                        {
                            _Authentication = null;
                        }
                        break;

                    case Keywords.Instance:
                        if (action == ActionType.SetKeyword)
                        {
                            // Any value that converts to non-null text is accepted, since the
                            // Instance setter checks nothing beyond null.
                            Instance = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _Instance != null ? _Instance : "";
                        }
                        else
                        {
                            _Instance = null;
                        }
                        break;

                    case Keywords.Interrupt:
                        if (action == ActionType.SetKeyword)
                        {
                            // Converted with ConvertToInt32, with no range check afterwards.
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
                            // Assigned through the property, which refuses null, so _ServerType
                            // stays non-null.
                            ServerType = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _ServerType;
                        }
                        else
                        {
                            // Resets to "" rather than null, matching its initializer and keeping
                            // its getter non-null.
                            _ServerType = "";
                        }
                        break;

                    case Keywords.NamedParameters:
                        if (action == ActionType.SetKeyword)
                        {
                            // Converted with ConvertToBoolean, so "no" and the int 0 turn named
                            // parameters off.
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
                            // Converted with ConvertToBoolean and stored as "True" or "False"
                            // under "UseIsnullSP".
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
                            // Converted to text and passed to the property, which stores it under
                            // the long canonical name even when "tcsuid" was used.
                            TrustedContextSystemUserID = ConvertToString(value);
                        }
                        else if (action == ActionType.GetKeywordValue)
                        {
                            return _TrustedContextSystemUserID;
                        }
                        else
                        {
                            // Resets to "", matching the initializer, so the getter, which has no
                            // null check, never returns null.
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
                            // Resets to "", the same as the trusted-context user id.
                            _TrustedContextSystemPassword = "";
                        }
                        break;

                    default:
                        // Reached only for LastCount or a cast value outside the enum, since every
                        // real member has a case.
                        throw ADP.Argument(String.Concat("Invalid argument for index ", index));
                }
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446825564u, 0, hTrace);
                }
            }

            // SetKeyword and Reset end here and return null. The indexer setter and Reset ignore
            // that result.
            return null;
        }

        private static Keywords GetIndex(string keyword)
        {
            bool bTrace = DB2Trace.IsTraceOn();
            UInt64 hTrace = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry1(446825592u, 6u, 0, keyword);
            }

            try
            {
                // A null keyword is rejected before the lookup.
                ADP.CheckArgumentNull(keyword, nameof(keyword));

                Keywords index;
                // Case-insensitive alias lookup. An unknown keyword throws the ODC.InvalidArgument
                // exception, so the indexer rejects unknown keys rather than storing them.
                if (_keywords.TryGetValue(keyword, out index))
                {
                    return index;
                }
                else
                {
                    throw ODC.InvalidArgument();
                }
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446825592u, 0, hTrace);
                }
            }
        }

        private void SetValue(string keyword, bool value)
        {
            // Calls the base indexer directly, not this class's override, so no keyword lookup or
            // PerformAction re-entry happens; true is stored as "True".
            base[keyword] = value.ToString();
        }

        private void SetValue(string keyword, int value)
        {
            // int.ToString() gives the decimal text, for example 30 becomes "30".
            base[keyword] = value.ToString();
        }

        private void SetValue(string keyword, double value)
        {
            base[keyword] = value.ToString();
        }

        private void SetValue(string keyword, string value)
        {
            // Rejects null so that a string setting can only be dropped through Remove or by
            // assigning null to the indexer, never by assigning null to the property.
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }

            // The text is stored as given, so "" is a valid stored value that differs from a
            // removed entry as far as ShouldSerialize is concerned.
            base[keyword] = value;
        }

        private static string ConvertToString(object value)
        {
            // Null throws, strings pass through unchanged, and anything else uses
            // Convert.ToString, so 42 becomes "42" and true becomes "True".
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }

            if (value is string)
            {
                return (value as string);
            }

            return Convert.ToString(value);
        }

        private static int ConvertToInt32(object value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }

            // An int is unboxed directly. Other values use Convert.ToInt32, which parses strings
            // such as "42", rounds doubles to the nearest integer with ties to even (2.5 becomes
            // 2) and throws OverflowException past int range.
            if (value is int)
            {
                return ((int)value);
            }

            return Convert.ToInt32(value);
        }

        private static double ConvertToDouble(object value)
        {
            // Used only by the Connect_Timeout fallback. Null throws, and a double is unboxed
            // directly.
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }

            if (value is double)
            {
                return ((double)value);
            }

            return Convert.ToDouble(value);
        }
        private static bool ConvertToBoolean(object value)
        {
            // Null throws through ADP.CheckArgumentNull.
            ADP.CheckArgumentNull(value, nameof(value));

            if (value is bool)
            {
                return (bool)value;
            }
            else
            {
                // An int must be exactly 0 or 1. A value such as 2 or -1 throws, with the value in
                // the message.
                if (value is int)
                {
                    int temp = (int)value;
                    if (temp == 1)
                    {
                        return true;
                    }
                    else if (temp == 0)
                    {
                        return false;
                    }
                    throw ADP.Argument("value=" + value.ToString());
                }
                else
                {
                    // Strings are lowercased and compared against yes/true and no/false, so "YES"
                    // and "False" both work.
                    string tempvalue = value as string;
                    if (null != tempvalue)
                    {
                        tempvalue = tempvalue.ToLower();
                        if ((tempvalue == "yes") || (tempvalue == "true"))
                        {
                            return true;
                        }
                        else if ((tempvalue == "no") || (tempvalue == "false"))
                        {
                            return false;
                        }
                        else if ((tempvalue == "0") || (tempvalue == "1"))
                        {
                            // The strings "0" and "1" throw here, so the text "1" is refused while
                            // the int 1 is accepted.
                            throw ADP.Argument("value=" + tempvalue);
                        }
                    }
                    try
                    {
                        // Other values fall to Convert.ToBoolean. " true " with spaces misses the
                        // exact comparisons above but parses to true here, and a long such as 5L
                        // gives true because any non-zero number converts to true.
                        return Convert.ToBoolean(value);
                    }
                    catch (FormatException e)
                    {
                        // Only a FormatException, such as for "maybe", is rewrapped as an argument
                        // exception. An InvalidCastException for an unconvertible type such as a
                        // DateTime propagates unchanged.
                        throw ADP.Argument(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Ordinals 0 to 36 must match the positions in InitKeywords' array, which Remove,
        /// ShouldSerialize, Values and Clear all rely on.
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
            DelimIdent,
            UseIsnullSP,
            TrustedContextSystemUserID,
            TrustedContextSystemPassword,

            /// <summary>
            /// LastCount has no canonical name and no PerformAction case. Its ordinal 37 equals the
            /// array length, one past the last real keyword.
            /// </summary>
            LastCount,
        };

        internal sealed class DB2ConnectionStringBuilderConverter : ExpandableObjectConverter
        {
            public DB2ConnectionStringBuilderConverter() : base()
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446825560u);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446825560u, 0, hTrace);
                }
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446825561u);
                }

                bool tempBool = false;
                // InstanceDescriptor is always reported as a possible target. Other targets defer
                // to ExpandableObjectConverter.
                if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
                {
                    tempBool = true;
                }
                else
                {
                    tempBool = base.CanConvertTo(context, destinationType);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit1(446825561u, 
                        0, hTrace, 6u, 0, tempBool.ToString());
                }

                return tempBool;
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                bool bTrace = DB2Trace.IsTraceOn();
                UInt64 hTrace = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry4(446825562u, 
                        6u, 0, context,
                        6u, 0, culture,
                        6u, 0, value,
                        6u, 0, destinationType);
                }

                try
                { 
                    // A null target type throws before any conversion is tried.
                    if (null == destinationType)
                    {
                        throw ADP.ArgumentNull(nameof(destinationType));
                    }

                    if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
                    { 
                        // Only a DB2ConnectionStringBuilder value gets the descriptor. For any
                        // other value or target type, control leaves the try block and
                        // base.ConvertTo handles it.
                        if (value is DB2ConnectionStringBuilder connectionString)
                        {
                            return ConvertToInstanceDescriptor(connectionString);
                        }
                    }
                }
                finally
                {
                    if (bTrace)
                    {
                        DB2Trace.PDExit(446825562u, 0, hTrace);
                    }
                }

                // Reached for every target other than InstanceDescriptor, and for an
                // InstanceDescriptor request whose value is not a builder.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            #region InstanceDescriptorStuff
            
            private static System.ComponentModel.Design.Serialization.InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder)
            {
                // Pairs the public one-string constructor with the builder's current connection
                // string. Running the descriptor reparses that string and rebuilds every field
                // through the typed setters, while settings left at their default are absent from
                // the string and start at their default again.
                System.Type[] itemTypes = new System.Type[] { typeof(string) };
                object[] items = new object[] { builder.ConnectionString };

                // Selects the constructor by its single string parameter. This is the public
                // DB2ConnectionStringBuilder(string) overload, not the parameterless one.
                System.Reflection.ConstructorInfo ctor = typeof(DB2ConnectionStringBuilder).GetConstructor(itemTypes);
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, items);
            }

            #endregion
        }
    }
}
