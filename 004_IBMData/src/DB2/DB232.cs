using System;

namespace IBM.Data.DB2 {
    /// <summary>
    /// Constants and enums that mirror the native call-level interface's codes. The values must
    /// match the driver's headers exactly, because they are passed across the native boundary as
    /// plain integers.
    /// </summary>
    internal sealed class DB232 {
		public const int SIGNED_OFFSET = -20;
		public const int UNSIGNED_OFFSET = -22;
        public const int SQL_HANDLE_NULL        = 0; // Unsigned null ODBC handle
        public const int SQL_NULL_DATA          = -1;
        public const int SQL_DEFAULT_PARAM      = -5;
        public const int SQL_DATA_AT_EXEC       = -2;
        public const int PROCEDURE_SCHEMA = 2;
        public const int COLUMN_NAME = 4;
        public const int COLUMN_TYPE = 5;
        public const int DATA_TYPE = 6;
        public const int COLUMN_SIZE = 8;
        public const int DECIMAL_DIGITS = 10;
        public const int NUM_PREC_RADIX = 11;
        public const int NULLABLE = 12;

		public const int SQL_DESCRIBE_NONE = 0;  // no describe information
		public const int SQL_DESCRIBE_LIGHT = 1; // describe information with small impact on performance
		public const int SQL_DESCRIBE_REGULAR = 2;  // regular describe information
		public const int SQL_DESCRIBE_EXTENDED = 3;  // describe information with large impact on performance

        public const int SQLO_OK = 0;
        /// <summary>
        /// Large negative codes returned by the driver; the values must be kept bit-for-bit as they
        /// are.
        /// </summary>
        public const int SQLO_CHAR_IN_DNG              = -2029059894;
        public const int SQLO_DBCSTRUNC       = -2029059904;
        public const int SQLO_BUFFSMALL       = -2029059908;
        /// <summary>
        /// Passed as a length to mean "read up to the terminator". GetDiagErrors uses it to marshal
        /// the returned text.
        /// </summary>
        public const int SQL_NTS = -3;              // NTS = null terminated string
        public const int SQL_CP_OFF = 0;
        public const int SQL_CP_ONE_PER_DRIVER = 1;
        public const int SQL_CP_ONE_PER_HENV = 2;
        public const int SQL_CD_TRUE = 1;
        public const int SQL_CD_FALSE = 0;
        
        /// <summary>
        /// Tells a caller whether a failure is ignored or thrown.
        /// </summary>
        public enum HANDLER {
            IGNORE = 0,
            THROW = 1,
        };

        /// <summary>
        /// Values the native functions return. Anything not listed here is still printed as its
        /// number by ConvertRetcodeToString.
        /// </summary>
        public enum RETCODE {
			SUCCESS = ((int) 0),           // #define SQL_SUCCESS              0
			SUCCESS_WITH_INFO = 1,         // #define SQL_SUCCESS_WITH_INFO    1
			ERROR = -1,                    // #define SQL_ERROR                (-1)
			INVALID_HANDLE = -2,           // #define SQL_INVALID_HANDLE       (-2)
			SQL_NEED_DATA = 99,            // #define SQL_NEED_DATA           (99)
			NO_DATA = 100,                 // #define SQL_NO_DATA             (100)
            /// <summary>
            /// This value and ENLIST_INUSE are not standard ODBC return codes; they are extra codes
            /// this provider handles.
            /// </summary>
            TOLERATED_ERROR = 20383,
            ENLIST_INUSE = 999,
        };

            
        public enum SQL_APP_TYPE {
			ADONET = 4,                    // #define SQL_APP_TYPE_ADONET 4
        };

        /// <summary>
        /// Attribute identifiers. The comments give the handle level each one applies to and the C
        /// type of its value, which must match when the attribute is set.
        /// </summary>
        public enum SQL_ATTR : int {
            QUERY_TIMEOUT = 0,              // (SQL_HANDLE_STMT)       SQLUINTEGER       Timeout for query execution.
            APP_ROW_DESC = 10010,           // (SQL_HANDLE_STMT)       SQLHDESC     Set the APD Header handler.
			APP_PARAM_DESC = 10011,         // (SQL_HANDLE_STMT)       SQLHDESC     Set the ARD Header handler.
			IMP_ROW_DESC = 10012,           // (SQL_HANDLE_STMT)       SQLHDESC     Set the IPD Header handler.
			IMP_PARAM_DESC = 10013,         // (SQL_HANDLE_STMT)       SQLHDESC     Set the IRD Header handler.
			METADATA_ID = 10014,            // (SQL_HANDLE_STMT)       SQLUINTEGER  Resets the results returned to the application by switching between catalog function schemas.
            AUTOCOMMIT = 102,               // (SQL_HANDLE_DBC)        SQLUINTEGER        Autocommit mode is on or off
            TXN_ISOLATION = 108,            // (SQL_HANDLE_DBC)        SQLUINTEGER        Turn on or off committable updates.
            CURRENT_CATALOG = 109,          // (SQL_HANDLE_DBC)        SQLCHAR *          Connect to a database
            LOGIN_TIMEOUT = 103,            // (SQL_HANDLE_DBC)        SQLUINTEGER        Attempt to specify timeout on connect
            ODBC_VERSION = 200,             // (SQL_HANDLE_ENV)        SQLINTEGER        The ODBC version of the drv manager
            CONNECTION_POOLING = 201,       // (--ENV)                 SQLPOINTER     Driver manager does pooling
            ENLIST_IN_DTC = 1207,           // (SQL_HANDLE_DBC)        SQLPOINTER       Enlist in MS Distributed transaction coordinator
            CONNECTION_DEAD = 1209,         // (SQL_HANDLE_DBC)        SQLUINTEGER *   Connect is dead = no, yes
            DEFERRED_PREPARE = 1277,        // (SQL_HANDLE_DBC)        SQLUINTEGER    If set, prepare request is not sent across until execute is requested
            INFO_USERID = 1281,             // (SQL_HANDLE_DBC)        SQLCHAR *         Terminated USERID Correlation Token
            INFO_WRKSTNNAME = 1282,         // (SQL_HANDLE_DBC)        SQLCHAR *         Terminated WORKSTATION Name Correlation Token
            INFO_APPLNAME = 1283,           // (SQL_HANDLE_DBC)        SQLCHAR *         Terminated APPLICATION NAME Correlation Token
            INFO_ACCTSTR = 1284,            // (SQL_HANDLE_DBC)        SQLCHAR *         Terminated ACCOUNTING STRING Correlation Token
			INFO_PROGRAMID = 2511,          // (SQL_HANDLE_DBC)        SQLCHAR *         Terminated Program ID Correlation Token
			APP_TYPE = 2473,                // (SQL_HANDLE_DBC)        SQLINTEGER        The Application Type. Default value - SQL_APP_TYPE_ADONET
            DESCRIBE_OUTPUT_LEVEL = 2506,   // (SQL_HANDLE_DBC)        SQLINTEGER        Used to determine if full describe-output will be performed. This is useful in some cases to supply our needs and provide other Driver Managers.
            PREPARE_BATCH_ONLY = 2510,      // (SQL_HANDLE_DBC)        SQLINTEGER        When set to DISABLED, the provider indicates that there will be no SQLExecDirect( vs SQL_PARAMDATA type arrays, i.e. a batch will be sent to the server.
			ENLIST_IN_DTC_DOTNET = 2515,    // (SQL_HANDLE_ENV)        SQLPOINTER        Used to check/indicate in conjunction with ENLIST_IN_DTC and particular transaction object(s) passed in, via SQLGetInfo, if it is supported to enlist and commit ininternally on enlist (i.e. must be set before first enlist).
			/// <summary>
			/// No handle level is given here; the comment names the matching register instead.
			/// </summary>
			XML_DECLARATION = 2552,  //CURRENT_XMLDECLARATION                                                   SQLINTEGER        Indicate if and how XML declaration statements are contained within XML documents (except from XMLSERIALIZE). Those declarations can be ignored (default NONE), included as is (AS_IS) or have the encoding tag modified to the appropriate readable by the application natively (RECODE); RECODE is the strongly reccomended form for .NET apps.
            CURRENT_IMPLICIT_XMLPARSE_OPTION = 2553, // CXML_IMPLICIT_PARSING_BEHAVIOR (SQL_HANDLE_ENV|SQL_HANDLE_DBC) SQLINTEGER        What is the default behavior of XML value parsing for XMLPARSE. Ex: "PRESERVE WHITESPACE" est.
			ARM_CORRELATOR = 2554,          // CXML_ARM_CORRELATOR (SQL_HANDLE_DBC)                 SQLCHAR *         Application Response Measurement value to correlate DB2 and client entries together in the server-side DAS activities LB.
            CLIENT_DEBUGINFO = 2556,        // SQL_ATTR_CLIENT_DEBUGINFO,      (DB2 CLI, DB2 ODBC) SQLCHAR * Debug information that is available on the client side has been processed
			DECFLOAT_ROUNDING_MODE = 2565,  // SQL_ATTR_DECFLOAT_ROUNDING_MODE,     SQLINTEGER  The rounding mode the client expect to use when working with DECFLOATs. Default is ROUND HALF EVEN
            CLI_INTERNAL_ATTRIBUTES1 = 2569,  // Indicates the CLI/C# internal attributes available for the current .NET data provider implementation
		};

        /// <summary>
        /// C buffer types for binding data. Negative values are wrapped in unchecked casts to keep
        /// the header form; they fit in an int anyway.
        /// </summary>
        public enum SQL_C {
           CHAR   = ((int) 1),          // #define SQL_C_CHAR              1
           WCHAR                 = unchecked((int) (-8)),      // #define SQL_C_WCHAR         (-8)
           SLONG                 = unchecked((int) (-16)),     // #define SQL_C_SLONG         (-16)   
		   SSHORT                = unchecked((int) (-15)),     // #define SQL_C_SSHORT        (-15)
           REAL                  = (int) 7,     // #define SQL_C_FLOAT             7
           DOUBLE                = (int) 8,     // #define SQL_C_DOUBLE            8
           BIT                   = unchecked( (int) (-7)),     // #define SQL_C_BIT           (-7)
           UTINYINT = unchecked( (int) (-28)),     // #define SQL_C_UTINYINT      (-28)
           SBIGINT               = unchecked( (int) (-25)),     // #define SQL_C_SBIGINT       (-25)
		   BINARY                = unchecked( (int) (-2)),  //#define SQL_C_BINARY        (-2)
		   TYPE_DATE             = (int) 91, // #define SQL_C_TYPE_DATE         SQL_TYPE_DATE
		   TYPE_TIME             = (int) 92, //#define SQL_C_TYPE_TIME         SQL_TYPE_TIME
		   TYPE_TIMESTAMP        = (int) 93, //#define SQL_C_TYPE_TIMESTAMP    SQL_TYPE_TIMESTAMP
		   NUMERIC               = ((int) 2),     //#define SQL_C_NUMERIC           2
           GUID                  = unchecked ( (int) (-11)), // #define SQL_C_GUID          (-11)
           //(int) Uses the SQL default C type for a column.
		   DEFAULT               = (int) 99,    // #define SQL_C_DEFAULT           99
           /// <summary>
           /// Not a buffer type. It tells the driver to use the type already recorded in the row
           /// descriptor.
           /// </summary>
           ARD_TYPE              = unchecked ((int) (-99)),  // #define SQL_ARD_TYPE          (-99) 
		   //(int) Decimal type to support OLEDB decimal
		   DECIMAL_OLEDB         = (int) 2514,
           //(int) DB2 Decimal type to be used with SQL_DECIMAL_OPTIONS setting 
		   DECIMAL_IBM           = (int) 3,
           /// <summary>
           /// Driver-specific decimal-float buffer types that go with SQL_TYPE.DECFLOAT.
           /// </summary>
           DECIMAL64             = unchecked((int) (-360)),
           DECIMAL128            = unchecked((int) (-361))
        };

        public enum SQL_CA_SS {
            BASE = 1200,
            COLUMN_HIDDEN = 1211,
            COLUMN_KEY = 1212,
            VARIANT_TYPE = 1215,
            VARIANT_SQL_TYPE = 1216,
            VARIANT_SERVER_TYPE = 1217,
        };

        public enum SQL_COLUMN {
            COUNT      = 0,
            NAME         =  1,
            TYPE         = 2,
            LENGTH = 3,
            PRECISION   = 4,
            SCALE            = 5,
            DISPLAY_SIZE   = 6,
            NULLABLE         = 7,
            UNSIGNED     = 8,
            MONEY         = 9,
		    UPDATABLE    = 10,
            AUTO_INCREMENT  = 11,
            CASE_SENSITIVE   = 12,
            SEARCHABLE      = 13,
            TYPE_NAME         = 14,
            TABLE_NAME        = 15,
			OWNER_NAME         = 16,
			QUALIFIER_NAME     = 17,
            LABEL               = 18
        };

        public enum SQL_CONVERT {
            BIGINT      =  53,
            BINARY       = 54,
            BIT              = 55,
            CHAR             = 56,
            DATE             = 57,
            DECIMAL          = 58,
            DOUBLE           = 59,
            FLOAT            = 60,
            INTEGER          = 61,
            LONGVARCHAR      = 62,
            NUMERIC          = 63,
            REAL             = 64,
            SMALLINT         = 65,
            TIME             = 66,
            TIMESTAMP        = 67,
            TINYINT          = 68,
            VARBINARY        = 69,
            VARCHAR          = 70,
            LONGVARBINARY = 71
        };

        /// <summary>
        /// Bit flags, so several can be combined with OR in one conversion mask; each value must
        /// stay a distinct power of two.
        /// </summary>
        public enum SQL_CVT {
            CHAR = 0x1,
            NUMERIC = 0x2,
            DECIMAL = 0x4,
            INTEGER = 0x8,
            SMALLINT = 0x10,
            FLOAT = 0x20,
            REAL = 0x40,
            DOUBLE = 0x80,
            VARCHAR = 0x100,
            LONGVARCHAR = 0x200,
            BINARY = 0x400,
            VARBINARY = 0x800,
            BIT = 0x1000,
            TINYINT = 0x2000,
            BIGINT = 0x4000,
            DATE = 0x8000,
            TIME = 0x10000,
            TIMESTAMP = 0x20000,
            LONGVARBINARY = 0x40000,
            INTERVAL_YEAR_MONTH = 0x80000,
            INTERVAL_DAY_TIME = 0x100000,
            WCHAR = 0x200000,
            WLONGVARCHAR = 0x400000,
            WVARCHAR = 0x800000,
            GUID = 0x1000000
        };
        /// <summary>
        /// Descriptor field identifiers. Several reuse the older SQL_COLUMN codes, so changing
        /// SQL_COLUMN also changes these.
        /// </summary>
        public enum SQL_DESC
        {
			// SQLGetDescField only

			COUNT = 1001,               // #define SQL_DESC_COUNT              1001
			TYPE = 1002,                // #define SQL_DESC_TYPE               1002
			LENGTH = 1003,              // #define SQL_DESC_LENGTH             1003
			OCTET_LENGTH_PTR = 1004,    // #define SQL_DESC_OCTET_LENGTH_PTR   1004
			PRECISION = 1005,           // #define SQL_DESC_PRECISION          1005
			SCALE = 1006,               // #define SQL_DESC_SCALE              1006
			DATETIME_INTERVAL_CODE = 1007, // #define SQL_DESC_DATETIME_INTERVAL_CODE 1007
			NULLABLE = 1008,            // #define SQL_DESC_NULLABLE           1008

			// SQLGetDescField, SQLSetDescRec only

			INDICATOR_PTR = 1009,       // #define SQL_DESC_INDICATOR_PTR      1009
			DATA_PTR = 1010,            // #define SQL_DESC_DATA_PTR           1010
			
			// SQLGetDescField, SQLSetDescRec, SQLSetDescField
			
			NAME = 1011,                // #define SQL_DESC_NAME               1011
			UNNAMED = 1012,             // #define SQL_DESC_UNNAMED            1012
			
			// SQLGetDescField only
			
			OCTET_LENGTH = 1013,        // #define SQL_DESC_OCTET_LENGTH       1013
			ALLOC_TYPE = 1099,          // #define SQL_DESC_ALLOC_TYPE         1099
			
			// SQLGetDescField, SQLSetDescField
			
			CONCISE_TYPE = 2,           // #define SQL_DESC_CONCISE_TYPE       SQL_COLUMN_TYPE
			UNSIGNED = 8,               // #define SQL_DESC_UNSIGNED           SQL_COLUMN_UNSIGNED
			TYPE_NAME = (int)SQL_COLUMN.TYPE_NAME,       // #define SQL_DESC_TYPE_NAME          SQL_COLUMN_TYPE_NAME
			UPDATABLE = (int)SQL_COLUMN.UPDATABLE,          // #define SQL_DESC_UPDATABLE          SQL_COLUMN_UPDATABLE
			AUTO_UNIQUE_VALUE = (int)SQL_COLUMN.AUTO_INCREMENT,   // #define SQL_DESC_AUTO_UNIQUE_VALUE  SQL_COLUMN_AUTO_INCREMENT
			COLUMN_NAME = (int)SQL_COLUMN.NAME,          // #define SQL_DESC_COLUMN_NAME        SQL_COLUMN_NAME
			COLUMN_TABLE_NAME = (int)SQL_COLUMN.TABLE_NAME,    // #define SQL_DESC_COLUMN_TABLE_NAME  SQL_COLUMN_TABLE_NAME
			COLUMN_OWNER_NAME = (int)SQL_COLUMN.OWNER_NAME,    // #define SQL_DESC_COLUMN_OWNER_NAME  SQL_COLUMN_OWNER_NAME
			COLUMN_CATALOG_NAME = (int)SQL_COLUMN.QUALIFIER_NAME,  // #define SQL_DESC_COLUMN_CATALOG_NAME SQL_COLUMN_QUALIFIER_NAME
			BASE_COLUMN_NAME = 22,      // #define SQL_DESC_BASE_COLUMN_NAME   22
			BASE_TABLE_NAME = 23,       // #define SQL_DESC_BASE_TABLE_NAME    23
		}
        public enum SQL_DRIVER{
			NOPROMPT = 0,             // #define SQL_DRIVER_NOPROMPT          0
			COMPLETE = 1,             // #define SQL_DRIVER_COMPLETE          1
			PROMPT = 2,               // #define SQL_DRIVER_PROMPT            2
			COMPLETE_REQUIRED = 3,    // #define SQL_DRIVER_COMPLETE_REQUIRED 3
		}
        public enum SQL_HANDLE {
			ENV = 1,                     // #define SQL_HANDLE_ENV     1
			DBC = 2,                     // #define SQL_HANDLE_DBC     2
			STMT = 3,                    // #define SQL_HANDLE_STMT    3
			DESC = 4,                    // #define SQL_HANDLE_DESC    4		
		}

        public enum SQL_HC {
			OFF = 0,                   // #define SQL_HC_OFF      0
			ON = 1,                    // #define SQL_HC_ON       1
		}
		public enum SQL_INDEX {
			UNIQUE = 0,               //#define SQL_INDEX_UNIQUE     0
			ALL = 1,                   // #define SQL_INDEX_ALL        1		
		}

		public enum SQL_INFO {
			DATA_SOURCE_NAME = 2,                     // #define SQL_DATA_SOURCE_NAME             2
			DRIVER_NAME = 6,                          // #define SQL_DRIVER_NAME                  6
			DRIVER_VER = 7,                           // #define SQL_DRIVER_VER                   7
			ODBC_VER = 10,                            // #define SQL_ODBC_VER                    10
			SERVER_NAME = 13,                         // #define SQL_SERVER_NAME                 13
			DATABASE_NAME = 16,                       // #define SQL_DATABASE_NAME               16
			DBMS_VER = 18,                            // #define SQL_DBMS_VER                    18
			DBMS_NAME = 17,                           // #define SQL_DBMS_NAME                   17
			DRIVER_ODBC_VER = 77,                     // #define SQL_DRIVER_ODBC_VER             77
		}
        /// <summary>
        /// Single-bit values, following the header's isolation masks.
        /// </summary>
        public enum SQL_ISOLATION {
			READ_UNCOMMITTED = 0x0001,        // #define SQL_TXN_READ_UNCOMMITTED         0x0001
			READ_COMMITTED   = 0x0002,        // #define SQL_TXN_READ_COMMITTED           0x0002
			REPEATABLE_READ  = 0x0004,        // #define SQL_TXN_REPEATABLE_READ          0x0004
			SERIALIZABLE     = 0x0008,        // #define SQL_TXN_SERIALIZABLE             0x0008
		}
		/// <summary>
		/// Length markers passed in place of a buffer length when the value is a fixed-size type or
		/// a pointer.
		/// </summary>
		public enum SQL_IS { // ODBC specific constants
			POINTER = -4,                     // #define SQL_IS_POINTER          (-4)
			INTEGER = -6,                     // #define SQL_IS_INTEGER          (-6)
			UINTEGER = -5,                    // #define SQL_IS_UINTEGER         (-5)
			SMALLINT = -8,                    // #define SQL_IS_SMALLINT         (-8)
		}

        public enum SQL_TXN {
			COMMIT = 0,                       // #define SQL_COMMIT          0
			ROLLBACK = 1,                     // #define SQL_ROLLBACK        1
		}
		public enum SQL_MAX {
			NUMERIC_LEN = 16,                       // #define SQL_MAX_NUMERIC_LEN  16
			CURSORNAME_LEN = 128,
			/// <summary>
			/// Both limits come from a signed 16-bit length field, so 32767 is the most it can
			/// hold.
			/// </summary>
			SQJ_DSSLRSZ = 32767,       //  max size of a DRDA REQUEST DATA  object. (dss length field is a signed short
			DRDA_QRYROWSET_MAX = 32767, //max number of rows returned for QRYROWSET FIXROW reply it is a signed short
		}
        public enum SQL_NULLABILITY {
			NO_NULLS = 0,                             // #define SQL_NO_NULLS             0
			NULLABLE = 1,                             // #define SQL_NULLABLE             1
			/// <summary>
			/// Not in the standard header list; it is used when the driver cannot tell whether a
			/// column allows nulls.
			/// </summary>
			UNKNOWN = 2,
		}
 
		public enum SQL_PARAM {
			TYPE_UNKNOWN      = 0,                    // #define SQL_PARAM_TYPE_UNKNOWN           0
			INPUT = 1,                                // #define SQL_PARAM_INPUT                  1
			INPUT_OUTPUT = 2,                         // #define SQL_PARAM_INPUT_OUTPUT           2
			RESULT_COL = 3,                           // #define SQL_RESULT_COL                   3
			OUTPUT = 4,                               // #define SQL_PARAM_OUTPUT                 4
			RETURN_VALUE = 5,                         // #define SQL_RETURN_VALUE                 5
		}
		public enum SQL_PRIMARYKEYS {
			CATALOGNAME = 1,                 // #define SQL_PRIMARYKEYS_CATALOGNAME     1                            
			SCHEMANAME = 2,                  // #define SQL_PRIMARYKEYS_SCHEMANAME      2
			TABLENAME = 3,                   // #define SQL_PRIMARYKEYS_TABLENAME       3
			COLUMNNAME = 4,                  // #define SQL_PRIMARYKEYS_COLUMNNAME      4
			KEY_SEQ = 5,                     // #define SQL_PRIMARYKEYS_KEY_SEQ         5
			PKNAME = 6,                      // #define SQL_PRIMARYKEYS_PKNAME          6

		}
        public enum SQL_SCOPE {
			CURROW = 0,                       // #define SQL_SCOPE_CURROW        0
			TRANSACTION = 1,                  // #define SQL_SCOPE_TRANSACTION   1
			SESSION = 2,                      // #define SQL_SCOPE_SESSION       2
		}
        public enum SQL_SPECIALCOLS {
			BEST_ROWID = 1,                  // #define SQL_BEST_ROWID           1
			ROWVER = 2,                      // #define SQL_ROWVER               2
		}
		public enum SQL_SPECIALCOLUMNSET {
			SCOPE = 1,                       //#define SQL_SPECIALCOLS_SCOPE          1 
			COLUMN_NAME = 2,                 //#define SQL_SPECIALCOLS_COLUMN_NAME    2
			DATA_TYPE = 3,                   //#define SQL_SPECIALCOLS_DATA_TYPE      3
			TYPE_NAME = 4,                   //#define SQL_SPECIALCOLS_TYPE_NAME      4
			COLUMN_SIZE = 5,                 //#define SQL_SPECIALCOLS_COLUMN_SIZE    5
			BUFFER_LENGTH = 6,               //#define SQL_SPECIALCOLS_BUFFER_LENGTH  6
			DECIMAL_DIGITS = 7,              //#define SQL_SPECIALCOLS_DECIMAL_DIGITS 7
			PSEUDO_COLUMN = 8,               //#define SQL_SPECIALCOLS_PSEUDO_COLUMNS   8


		}
		public enum SQL_SS{
			VARIANT = -150,                       //#define SQL_SS_VARIANT (-150)

		}
        public enum SQL_STATISTICS {
			CATALOGNAME = 1,                //#define SQL_STATISTICS_CATALOGNAME     1
			SCHEMANAME = 2,                 //#define SQL_STATISTICS_SCHEMANAME      2
			TABLENAME = 3,                  //#define SQL_STATISTICS_TABLENAME       3
			NONUNIQUE = 4,                  //#define SQL_STATISTICS_NONUNIQUE       4
			INDEXQUALIFIER = 5,             //#define SQL_STATISTICS_INDEXQUALIFIER  5
			INDEXNAME = 6,                  //#define SQL_STATISTICS_INDEXNAME       6
			TYPE = 7,                       //#define SQL_STATISTICS_TYPE            7
			ORDINAL_POSITION = 8,           //#define SQL_STATISTICS_ORDINAL_POSITION  8
			COLUMN_NAME = 9,                //#define SQL_STATISTICS_COLUMN_NAME     9
			ASC_OR_DESC = 10,               //#define SQL_STATISTICS_ASC_OR_DESC     10
			CARDINALITY = 11,               //#define SQL_STATISTICS_CARDINALITY     11
			PAGES = 12,                     //#define SQL_STATISTICS_PAGES           12
			FILTER_CONDITION = 13,          //#define SQL_STATISTICS_FILTER_CONDITION  13
		}
		public enum SQL_STATISTICS_RESERVED {
			QUICK = 0,                //#define SQL_STATISTICS_RESERVED       SQL_QUICK
			ENSURE = 1,               //#define SQL_STATISTICS_RESERVED       SQL_ENSURE 1
		}
        /// <summary>
        /// SQL data type codes. Several of them, such as BIT = -7, TINYINT = -6 and BINARY = -2,
        /// share a value with a SQL_C member, so the two enums must not be cast into each other
        /// without care.
        /// </summary>
        public enum SQL_TYPE {
            CHAR = 1,                // #define SQL_CHAR                     1
            VARCHAR = 12,            // #define SQL_VARCHAR                 12
            LONGVARCHAR = -1          ,  // #define SQL_LONGVARCHAR             (-1)
            WCHAR                 = -8,     // #define SQL_WCHAR                 (-8)
            WVARCHAR              = -9,     // #define SQL_WVARCHAR              (-9)
            WLONGVARCHAR          = -10,     // #define SQL_WLONGVARCHAR          (-10)
            DECIMAL = 3,             // #define SQL_DECIMAL                  3
            NUMERIC = 2,              // #define SQL_NUMERIC                  2
            SMALLINT = 5,            // #define SQL_SMALLINT                 5
            INTEGER = 4,             // #define SQL_INTEGER                  4
            REAL = 7,                // #define SQL_REAL                     7
            FLOAT = 6,               // #define SQL_FLOAT                    6
            DOUBLE = 8,              // #define SQL_DOUBLE                   8
            BIT = -7,                //#define SQL_BIT                    (-7)
            TINYINT = -6,            //#define SQL_TINYINT                (-6)
            BIGINT = -5 ,            //#define SQL_BIGINT                 (-5)
            BINARY = -2    ,         // #define SQL_BINARY                 (-2)
			VARBINARY = -3 ,         // #define SQL_VARBINARY              (-3)
			LONGVARBINARY = -4,      // #define SQL_LONGVARBINARY          (-4)
            XML = -370,              // #define SQL_XML (-370)
            DATE = 9 ,               // #define SQL_DATE                     9
			TIME = 10 ,              // #define SQL_TIME                    10
			TIMESTAMP = 11 ,         // #define SQL_TIMESTAMP               11
			TYPE_DATE = 91,          // #define SQL_TYPE_DATE               91
			TYPE_TIME = 92 ,         // #define SQL_TYPE_TIME               92
			TYPE_TIMESTAMP = 93,     // #define SQL_TYPE_TIMESTAMP          93
            GUID = -11,              //#define SQL_GUID (-11)
            GRAPHIC = -95,         // #define SQL_GRAPHIC           (-95)
            VARGRAPHIC = -96,         // #define SQL_VARGRAPHIC        (-96)
            LONGVARGRAPHIC = -97,         // #define SQL_LONGVARGRAPHIC    (-97)
            BLOB = -98,         // #define SQL_BLOB              (-98)
            CLOB = -99,         // #define SQL_CLOB              (-99)
            DBCLOB = -350,         // #define SQL_DBCLOB            (-350)
            DATALINK = -400,         // #define SQL_DATALINK          (-400)
            /// <summary>
            /// Second code for DATALINK, besides -400. Both should be treated as the same type.
            /// </summary>
            DATALINK_70 = 70,         // #define SQL_DATALINK          (70)
            ROWID = -100,         // #define SQL_ROWID             (-100)
			DISTINCT = 2001,        // #define SQL_DISTINCT (2001)
			DECFLOAT = -360           // #define SQL_DECFLOAT          (-360)
		}

        public enum SQL_UNNAMED {
			NAMED = 0,               // #define SQL_NAMED                0
			UNNAMED = 1,             // #define SQL_UNNAMED              1
		}
        public enum SQL_UPDATABLE{
			READONLY = 0,                         // #define SQL_ATTR_READONLY       0
			WRITE = 1,                            // #define SQL_ATTR_WRITE          1
			READWRITE_UNKNOWN = 2,                // #define SQL_ATTR_READWRITE_UNKNOWN 2
		}

        public enum STMT {
			CLOSE = 0,                       // #define SQL_CLOSE       0
			DROP = 1,                        // #define SQL_DROP        1
			UNBIND = 2,                      // #define SQL_UNBIND      2
			RESET_PARAMS = 3,                // #define SQL_RESET_PARAMS   3
		}

        public const int CLI_TIMEOUT_CONNECT_DEFAULT     = 0; // Default connect timeout = driver default
        /// <summary>
        /// The bound is the SMALLINT maximum, so a larger timeout is beyond what this limit allows.
        /// </summary>
        public const int CLI_TIMEOUT_CONNECT_MAX         = 32767; // Max connect timeout in seconds (max SMALLINT)

        public const int SQL_LENGTH_UNLIMITED			= 2147483647;
		/// <summary>
		/// Limit quoted by ODC.ConnectionStringTooLong.
		/// </summary>
		public const int MAX_CONNECTION_STRING_LENGTH   = 1024;

        /// <summary>
        /// Upper bound, in bytes, of an ARM correlator after conversion.
        /// </summary>
        public const int SQLE_MAX_ARM_CRL_SIZE = 255; // max size of CONVERTED correlator support --> shall not exceed 255

        /// <summary>
        /// Converts the retcode enumeration to a String representation.
        /// </summary>
        public static string ConvertRetcodeToString(RETCODE retcode)
        {
            // Named cases cover the codes used in messages. Other codes fall back to the enum
            // name, or to the number when the value is not defined.
            switch (retcode)
            {
                case RETCODE.SUCCESS:
                    return "SUCCESS";
                case RETCODE.SUCCESS_WITH_INFO:
                    return "SUCCESS_WITH_INFO";
                case RETCODE.ERROR:
                    return "ERROR";
                case RETCODE.INVALID_HANDLE:
                    return "INVALID_HANDLE";
                case RETCODE.ENLIST_INUSE:
                    return "ENLIST_INUSE";
                default:
                    return retcode.ToString();
            }
        }
        /// <summary>
        /// Reads all diagnostic records into a new collection. It returns null when retcode is
        /// SUCCESS.
        /// </summary>
        public static DB2ErrorCollection GetDiagErrors(IntPtr hHandle, SQL_HANDLE hType, RETCODE retcode)
        {
            DB2Trace.FncEntry(192);
            DB2ErrorCollection Errors = GetDiagErrors(hHandle, hType, retcode, new DB2ErrorCollection());
            DB2Trace.FncRetcode(192);
            return Errors;
        }        
        /// <summary>
        /// Adds the handle's diagnostic records to errors and returns that same collection. On
        /// SUCCESS it returns null and leaves errors unchanged, so callers must check for null. An
        /// invalid handle throws before anything is read.
        /// </summary>
        public static DB2ErrorCollection GetDiagErrors(IntPtr hHandle, SQL_HANDLE hType, RETCODE retcode, DB2ErrorCollection errors)
		{
            DB2Trace.FncEntry(666);
            switch (retcode) 
			{
				case RETCODE.SUCCESS:
					DB2Trace.FncRetcode(666);
					return null;
				case RETCODE.INVALID_HANDLE:
					throw ODC.InvalidHandle();
				case RETCODE.SUCCESS_WITH_INFO:
				case RETCODE.ERROR:
				// SUCCESS_WITH_INFO, ERROR and any unlisted code such as NO_DATA all try to read
				// diagnostics; if there are no records, errors comes back unchanged.
				default:
					// Records are numbered from 1. The pre-increment in the call means the first
					// request asks for record 1.
					short iRec = 0;
					short iLen;
					int iNativeError;
					int iReasonCode;
					CNativeBuffer szSqlState = null;
					CNativeBuffer szErrorMsg = null;
                    try
                    {
                        // The sizes are in bytes. The state buffer holds a five-character wide
                        // state plus its terminator, with room to spare.
                        szSqlState = new CNativeBuffer(12);
                        szErrorMsg = new CNativeBuffer(1024);
                        bool fMore = true;
                        while (fMore)
                        {
                            // The message buffer length is given in characters, so 1024 bytes / 2
                            // = 512 wide characters. Longer text is cut to fit the buffer.
                            retcode = (RETCODE)UnsafeNativeMethods.DB232.SQLGetDiagRecADONET((short)hType,
                                hHandle, ++iRec, szSqlState.Ptr, out iNativeError,
                                szErrorMsg.Ptr,
                                (short)(szErrorMsg.Length / 2), out iLen, out iReasonCode);

                            DB2Trace.FncData(666, 10, retcode);
                            // The loop stops at the first return code that is not a success,
                            // usually NO_DATA after the last record. An error while reading also
                            // ends the loop quietly, without throwing.
                            fMore = retcode == RETCODE.SUCCESS || retcode == RETCODE.SUCCESS_WITH_INFO;
                            if (fMore)
                            {
                                // Both buffers are reused for every record, so each one must be
                                // marshalled into a managed string before the next call writes
                                // over it.
                                errors.Add(new DB2Error(
											(string) szErrorMsg.MarshalToManaged(SQL_C.WCHAR, SQL_NTS),
                                            (string) szSqlState.MarshalToManaged(SQL_C.WCHAR, SQL_NTS),
                                            iNativeError,
                                            iReasonCode
                                        ));
                            }
                        }
					}
					finally
					{
						// The null checks cover a failure in the first allocation, which would
						// leave both buffers unassigned.
						if (szSqlState != null)
							szSqlState.Dispose();
						if (szErrorMsg != null)
							szErrorMsg.Dispose();
					}
					DB2Trace.FncRetcode(666);
					return errors;
			}
		}
    }
}
