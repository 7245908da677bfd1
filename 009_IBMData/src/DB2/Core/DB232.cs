/*
 * Defines the numeric codes this provider passes to and gets back from the DB2 CLI native layer:
 * handle kinds, return codes, attribute and info identifiers, SQL and C type codes, and ordinals
 * of catalog result columns. It also turns native diagnostics into managed objects and supplies a
 * family of trace wrappers. GetDiagErrors reads diagnostic records one by one into a
 * DB2ErrorCollection until the native call stops succeeding. GetDiagField reads a single
 * diagnostic field into a buffer sized for that field and returns it as a string or an sqlca
 * structure. Each pd* helper packs its function number into a trace identifier with ECF_ID_PACK
 * and hands it to DB2Trace, reading static fields that all of them share.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.DB2
{
    /// <summary>
    /// All members are constants, nested enums or static members, so callers reach everything
    /// through the type name. The enum values are sent to native calls as plain numbers, so
    /// changing any value changes what the native layer receives.
    /// </summary>
    internal sealed class DB232
    {
        #region Constants

        // Constants from SQLSYSTM.H
        public const int SIGNED_OFFSET = -20;
        /// <summary>
        /// These two offsets, like the other constants here, are plain numbers with no logic
        /// attached; whatever uses them depends on the exact value.
        /// </summary>
        public const int UNSIGNED_OFFSET = -22;
        public const int SQL_HANDLE_NULL = 0;
        /// <summary>
        /// SQL_NULL_DATA is the length/indicator value that marks a NULL column or parameter value,
        /// as in ODBC.
        /// </summary>
        public const int SQL_NULL_DATA = -1;
        public const int SQL_DEFAULT_PARAM = -5;
        public const int SQL_UNASSIGNED = -7;
        /// <summary>
        /// SQL_DATA_AT_EXEC goes in a length/indicator to say the value will be supplied later
        /// during execution rather than at bind time.
        /// </summary>
        public const int SQL_DATA_AT_EXEC = -2;

        // Environment Control Function (ECF) 
        // Component ids (use sqleProdGetCompId)
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        /// <summary>
        /// These ids are static fields, not const, so they can be reassigned at run time;
        /// ECF_ID_PACK and every trace helper read them on each call.
        /// </summary>
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        /// <summary>
        /// The shifts split a 32-bit trace id into fields. The function number sits in bits 0–15,
        /// the category in bits 16–18, the component in bits 19–26 and the product from bit 27 up.
        /// A function number above 65535 would spill into the category bits, because the fields are
        /// combined with OR.
        /// </summary>
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;

        // public constants for first argument to SQLStatistics
        public const int PROCEDURE_SCHEMA = 2;

        // public constants for first argument to SQLColumns
        public const int COLUMN_NAME = 4;
        /// <summary>
        /// Numbers for reading catalog result sets by column position. Result columns are numbered
        /// from 1, so each value is a position in the returned row, not a zero-based index.
        /// </summary>
        public const int COLUMN_TYPE = 5;
        public const int DATA_TYPE = 6;
        public const int COLUMN_SIZE = 8;
        public const int DECIMAL_DIGITS = 10;
        public const int NUM_PREC_RADIX = 11;
        public const int NULLABLE = 12;
        public const int ORDINAL_POSITION = 18;
        public const int MODULE_NAME = 21;

        // constants for SQL_ATTR_DESCRIBE_OUTPUT_LEVEL
        public const int SQL_DESCRIBE_NONE = 0;
        /// <summary>
        /// The levels run from 0 (no describe information) to 3 (extended). They are the values set
        /// through SQL_ATTR.DESCRIBE_OUTPUT_LEVEL.
        /// </summary>
        public const int SQL_DESCRIBE_LIGHT = 1;
        public const int SQL_DESCRIBE_REGULAR = 2;
        public const int SQL_DESCRIBE_EXTENDED = 3;

        // constants for SQLDiagField() return value
        public const int SQLO_OK = 0;
        /// <summary>
        /// These codes have the high bit set, so they exceed int.MaxValue. The unchecked cast keeps
        /// their bit pattern and stores them as negative ints, which lets them be compared directly
        /// with int values.
        /// </summary>
        public const int SQLO_CHAR_IN_DNG = unchecked((int)0x870F00CA);
        public const int SQLO_DBCSTRUNC = unchecked((int)0x870F00C0);
        public const int SQLO_BUFFSMALL = unchecked((int)0x870F00BC);

        // special constants
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1705:LongAcronymsShouldBePascalCased")]
        internal const int PRDID_MAXSIZE = 11;
        /// <summary>
        /// The buffer-size limits here are counts with no checks attached. Any code that sizes a
        /// buffer from them must add room for a terminator itself if it needs one.
        /// </summary>
        internal const int HOST_NAME_MAXSZ = 255;
        internal const int SERVICE_NAME_MAXSZ = 14;
        /// <summary>
        /// SQL_NTS passed as a length means the string ends at its null terminator. GetDiagErrors
        /// passes it when it marshals the SQLSTATE and message buffers.
        /// </summary>
        public const int SQL_NTS = -3;
        /// <summary>
        /// SQL_CP_* are the values of the SQL_ATTR.CONNECTION_POOLING attribute (201): off, one
        /// pool per driver, or one pool per environment handle.
        /// </summary>
        public const int SQL_CP_OFF = 0;
        public const int SQL_CP_ONE_PER_DRIVER = 1;
        public const int SQL_CP_ONE_PER_HENV = 2;
        public const int SQL_CD_TRUE = 1;
        public const int SQL_CD_FALSE = 0;
        public const int CLI_TIMEOUT_CONNECT_DEFAULT = 0;
        /// <summary>
        /// 32767 is Int16.MaxValue, the largest connect timeout that fits in a 16-bit field.
        /// </summary>
        public const int CLI_TIMEOUT_CONNECT_MAX = 32767;
        public const int BATCH_COMMAND_TIMEOUT_DEFAULT = 60;
        /// <summary>
        /// 0x7FFFFFFF is int.MaxValue. It serves as a length meaning "no limit" and is not a real
        /// buffer size.
        /// </summary>
        public const int SQL_LENGTH_UNLIMITED = unchecked((int)0x7FFFFFFF);
        /// <summary>
        /// GetDiagErrors also uses this value as the byte size of its diagnostic message buffer. It
        /// passes half of the buffer's Length as the character count, so if Length reports the 1024
        /// bytes requested, the native call is allowed 512 UTF-16 characters.
        /// </summary>
        public const int MAX_CONNECTION_STRING_LENGTH = 1024;
        public const int SQLE_MAX_ARM_CRL_SIZE = 255;

        #endregion

        #region public enums

        public enum HANDLER : int
        {
            IGNORE = 0,
            THROW = 1
        }

        /// <summary>
        /// The native calls expect handle types as 16-bit values, and GetDiagErrors and
        /// GetDiagField cast these members to short. The values 1–4 are the ODBC handle types for
        /// environment, connection, statement and descriptor.
        /// </summary>
        public enum SQL_HANDLE : int
        {
            ENV = 1,
            DBC = 2,
            STMT = 3,
            DESC = 4
        };

        public enum SQL_HC : int
        {
            OFF = 0,
            ON = 1
        };

        // return values from functions
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="RETCODE"]/*' />
        [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public enum RETCODE : int
        {
            /// <summary>
            /// GetDiagErrors keeps reading records only while the native call returns SUCCESS or
            /// SUCCESS_WITH_INFO. GetDiagField also accepts TOLERATED_ERROR without raising an
            /// error.
            /// </summary>
            SUCCESS = 0,
            SUCCESS_WITH_INFO = 1,
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")] ERROR = -1,
            INVALID_HANDLE = -2,
            SQL_NEED_DATA = 99,
            /// <summary>
            /// NO_DATA (100) is the normal way a diagnostic loop ends: it comes back once the
            /// record number passes the last record.
            /// </summary>
            NO_DATA = 100,
            TOLERATED_ERROR = 20383,
            ENLIST_INUSE = 999
        };

        /// <summary>
        /// Ordinals of the 13 columns in a statistics result set, starting at 1 for the catalog
        /// name. Read a value by its number, not by its place in this list.
        /// </summary>
        public enum SQL_STATISTICS : int
        {
            CATALOGNAME = 1,
            SCHEMANAME = 2,
            TABLENAME = 3,
            NONUNIQUE = 4,
            INDEXQUALIFIER = 5,
            INDEXNAME = 6,
            TYPE = 7,
            ORDINAL_POSITION = 8,
            COLUMN_NAME = 9,
            ASC_OR_DESC = 10,
            CARDINALITY = 11,
            PAGES = 12,
            FILTER_CONDITION = 13,
        };

        public enum SQL_STATISTICS_RESERVED : int
        {
            QUICK = 0,
            ENSURE = 1,
        };

        /// <summary>
        /// Ordinals of the columns in a primary-key catalog result set, starting at 1.
        /// </summary>
        public enum SQL_PRIMARYKEYS : int
        {
            CATALOGNAME = 1,
            SCHEMANAME = 2,
            TABLENAME = 3,
            COLUMNNAME = 4,
            KEY_SEQ = 5,
            PKNAME = 6,
        };

        // the key type 
        public enum SQLDD_KEYTYPE : int
        {
            NONE = 0,
            PRIMARYKEY = 1,
            UNIQUEINDEX = 2
        }

        // parameters to the SQLProcedureColumns function
        public enum SQL_NULLABILITY : int
        {
            NO_NULLS = 0,
            NULLABLE = 1,
            UNKNOWN = 2
        }

        // parameters to the SQLStatistics function
        public enum SQL_INDEX : int
        {
            UNIQUE = 0,
            ALL = 1
        }

        public enum SQL_SPECIALCOLS : int
        {
            BEST_ROWID = 1,
            ROWVER = 2,
        }

        public enum SQL_UNNAMED : int
        {
            NAMED = 0,
            UNNAMED = 1
        }

        public enum SQL_UPDATABLE : int
        {
            READONLY = 0,
            WRITE = 1,
            READWRITE_UNKNOWN = 2
        }

        public enum SQL_SPECIALCOLUMNSET : int
        {
            SCOPE = 1,
            COLUMN_NAME = 2,
            DATA_TYPE = 3,
            TYPE_NAME = 4,
            COLUMN_SIZE = 5,
            BUFFER_LENGTH = 6,
            DECIMAL_DIGITS = 7,
            PSEUDO_COLUMN = 8
        };

        // parameters to the SQLColumns function
        public enum SQL_COLUMN : int
        {
            /// <summary>
            /// These start at 0 with COUNT. Several values equal members of SQL_DESC (NAME =
            /// COLUMN_NAME = 1, TYPE = CONCISE_TYPE = 2, UNSIGNED = 8), so the two enums overlap
            /// for the low identifiers.
            /// </summary>
            COUNT = 0,
            NAME = 1,
            TYPE = 2,
            LENGTH = 3,
            PRECISION = 4,
            SCALE = 5,
            DISPLAY_SIZE = 6,
            NULLABLE = 7,
            UNSIGNED = 8,
            MONEY = 9,
            UPDATABLE = 10,
            AUTO_INCREMENT = 11,
            CASE_SENSITIVE = 12,
            SEARCHABLE = 13,
            TYPE_NAME = 14,
            TABLE_NAME = 15,
            OWNER_NAME = 16,
            QUALIFIER_NAME = 17,
            LABEL = 18
        };

        /// <summary>
        /// The values are not in numeric order. The 1001–1099 range holds descriptor fields, and
        /// the small values reuse the same numbers as the matching SQL_COLUMN members. Only the
        /// numeric value matters to the native call, so reordering members is harmless but
        /// renumbering is not.
        /// </summary>
        public enum SQL_DESC : int
        {
            COUNT = 1001,
            TYPE = 1002,
            LENGTH = 1003,
            OCTET_LENGTH_PTR = 1004,
            PRECISION = 1005,
            SCALE = 1006,
            DATETIME_INTERVAL_CODE = 1007,
            NULLABLE = 1008,
            INDICATOR_PTR = 1009,
            DATA_PTR = 1010,
            NAME = 1011,
            UNNAMED = 1012,
            OCTET_LENGTH = 1013,
            ALLOC_TYPE = 1099,
            CONCISE_TYPE = 2,
            UNSIGNED = 8,
            TYPE_NAME = 14,
            UPDATABLE = 10,
            AUTO_UNIQUE_VALUE = 11,
            COLUMN_NAME = 1,
            COLUMN_TABLE_NAME = 15,
            COLUMN_OWNER_NAME = 16,
            COLUMN_CATALOG_NAME = 17,
            BASE_COLUMN_NAME = 22,
            BASE_TABLE_NAME = 23
        };

        /// <summary>
        /// Negative values are vendor or extended types next to the standard positive ones. Some
        /// numbers also appear in SQL_C: DECFLOAT −360 equals SQL_C.DECIMAL64, and
        /// TYPE_TIMESTAMP_EXT −362 is the same in both. DATE/TIME/TIMESTAMP (9–11) and
        /// TYPE_DATE/TYPE_TIME/TYPE_TIMESTAMP (91–93) are separate codes for the same kinds of
        /// value.
        /// </summary>
        public enum SQL_TYPE : int
        {
            CHAR = 1,
            VARCHAR = 12,
            LONGVARCHAR = -1,
            WCHAR = -8,
            WVARCHAR = -9,
            WLONGVARCHAR = -10,
            DECIMAL = 3,
            NUMERIC = 2,
            SMALLINT = 5,
            INTEGER = 4,
            REAL = 7,
            FLOAT = 6,
            DOUBLE = 8,
            BIT = -7,
            TINYINT = -6,
            BIGINT = -5,
            BINARY = -2,
            VARBINARY = -3,
            LONGVARBINARY = -4,
            XML = -370,
            DATE = 9,
            TIME = 10,
            TIMESTAMP = 11,
            TYPE_DATE = 91,
            TYPE_TIME = 92,
            TYPE_TIMESTAMP = 93,
            GUID = -11,
            GRAPHIC = -95,
            VARGRAPHIC = -96,
            LONGVARGRAPHIC = -97,
            BLOB = -98,
            CLOB = -99,
            DBCLOB = -350,
            DATALINK = -400,
            DATALINK_70 = 70,
            ROWID = -100,
            DISTINCT = 2001,
            DECFLOAT = -360,
            TYPE_TIMESTAMP_EXT = -362,
            TYPE_TIMESTAMP_EXT_TZ = 95,
            CURSORHANDLE = -380
        };

        // parameters to the SQLFreeStmt function
        // When we pass this as an argument, we will need to convert it
        // to a short an value.
        public enum STMT : int
        {
            CLOSE = 0,
            DROP = 1,
            UNBIND = 2,
            RESET_PARAMS = 3
        };

        public enum SQL_TXN : int
        {
            /// <summary>
            /// Passed to the commit or rollback call to choose the outcome; COMMIT is 0 and
            /// ROLLBACK is 1.
            /// </summary>
            COMMIT = 0,
            ROLLBACK = 1
        };

        /// <summary>
        /// Each isolation level is a distinct power of two (1, 2, 4, 8, 32), so several levels can
        /// be combined in one bitmask even though the enum has no Flags attribute.
        /// </summary>
        public enum SQL_ISOLATION : int
        {
            READ_UNCOMMITTED = 1,
            READ_COMMITTED = 2,
            REPEATABLE_READ = 4,
            SERIALIZABLE = 8,
            NOCOMMIT = 32
        };

        /// <summary>
        /// These driver-completion modes control whether the connect call may prompt for missing
        /// connection information; NOPROMPT (0) never prompts.
        /// </summary>
        public enum SQL_DRIVER : int
        {
            NOPROMPT = 0,
            COMPLETE = 1,
            PROMPT = 2,
            COMPLETE_REQUIRED = 3
        };

        /// <summary>
        /// These negative values go in the length argument when an attribute value is a fixed-size
        /// pointer or integer rather than a buffer. They tell the native call how to read the value
        /// pointer.
        /// </summary>
        public enum SQL_IS : int
        {
            POINTER = -4,
            INTEGER = -6,
            UINTEGER = -5,
            SMALLINT = -8
        };

        public enum SQL_MAX : int
        {
            /// <summary>
            /// 32767 appears twice because both limits equal Int16.MaxValue. NUMERIC_LEN is 16, the
            /// byte length of the value array in an ODBC numeric structure.
            /// </summary>
            NUMERIC_LEN = 16,
            CURSORNAME_LEN = 128,
            SQJ_DSSLRSZ = 32767,
            DRDA_QRYROWSET_MAX = 32767
        };

        // parameters to the SQLGetInfo function
        public enum SQL_INFO : int
        {
            // SQLGetInfo args
            DATA_SOURCE_NAME = 2,
            DRIVER_NAME = 6,
            DRIVER_VER = 7,
            ODBC_VER = 10,
            SERVER_NAME = 13,
            DATABASE_NAME = 16,


            DBMS_VER = 18, // returns form "08.01.0000" (major.minor.revision)
            DBMS_NAME = 17,
            DRIVER_ODBC_VER = 77,
            DBMS_FUNCTIONLVL = 203 // returns ff and length-of-ff 
        };

        public enum SQL_C : int
        {
            /// <summary>
            /// C buffer types describe how a native buffer's bytes are laid out. GetDiagErrors
            /// marshals its buffers as WCHAR, which is UTF-16, so a size in bytes is twice the
            /// number of characters.
            /// </summary>
            CHAR = 1,
            WCHAR = -8, // -SQL_WCHAR

            SLONG = -16,
            SSHORT = -15,
            REAL = 7,
            DOUBLE = 8,
            BIT = -7,
            UTINYINT = -28,
            SBIGINT = -25,
            BINARY = -2,
            TYPE_DATE = 91,
            TYPE_TIME = 92,
            TYPE_TIMESTAMP = 93,
            NUMERIC = 2, //SQL_C_NUMERIC,

            GUID = -11,

            /// <summary>
            /// DEFAULT (99) asks the driver to pick the C type that matches the column's SQL type.
            /// </summary>
            DEFAULT = 99,
            // NEW: for ARD
            ARD_TYPE = -99,

            DECIMAL_OLEDB = 2514, // SQL_C_NUMERIC has been defined as
            DECIMAL_IBM = 3,      // DECIMAL_OLEDB for OLE DB use only.
            //      Use DECIMAL_IBM for CLI applications.
            // Floating binary formats are not directly supported by the 
            // XML spec, but fixed point formats are
            DECIMAL64 = -360,        // SQL_C_FLOAT64 / SQL_C_DECIMAL64
            DECIMAL128 = -361,       // SQL_C_FLOAT128 / SQL_C_DECIMAL128
            /// <summary>
            /// The extended timestamp and binary XML codes sit next to the decimal float codes in
            /// the −360 to −364 range. Their numbers must not collide with the other members.
            /// </summary>
            TYPE_TIMESTAMP_EXT = -362,
            BINARYXML = -363,      // BINARYXML is stored as Latin-I data
            TYPE_TIMESTAMP_EXT_TZ = -364
        };

        /// <summary>
        /// Consecutive info identifiers from 53 to 71. Each asks which target types the given
        /// source type can be converted to, and the answer is a bitmask built from SQL_CVT.
        /// </summary>
        public enum SQL_CONVERT : int
        {
            BIGINT = 53,
            BINARY = 54,
            BIT = 55,
            CHAR = 56,
            DATE = 57,
            DECIMAL = 58,
            DOUBLE = 59,
            FLOAT = 60,
            INTEGER = 61,
            LONGVARCHAR = 62,
            NUMERIC = 63,
            REAL = 64,
            SMALLINT = 65,
            TIME = 66,
            TIMESTAMP = 67,
            TINYINT = 68,
            VARBINARY = 69,
            VARCHAR = 70,
            LONGVARBINARY = 71
        };

        /// <summary>
        /// Each member is one bit, so a conversion answer is tested with a bitwise AND. For
        /// example, an answer of 0x9 means CHAR (0x1) and INTEGER (0x8) are supported.
        /// </summary>
        public enum SQL_CVT : int
        {
            CHAR = 0x00000001,
            NUMERIC = 0x00000002,
            DECIMAL = 0x00000004,
            INTEGER = 0x00000008,
            SMALLINT = 0x00000010,
            FLOAT = 0x00000020,
            REAL = 0x00000040,
            DOUBLE = 0x00000080,
            VARCHAR = 0x00000100,
            LONGVARCHAR = 0x00000200,
            BINARY = 0x00000400,
            VARBINARY = 0x00000800,
            BIT = 0x00001000,
            TINYINT = 0x00002000,
            BIGINT = 0x00004000,
            DATE = 0x00008000,
            TIME = 0x00010000,
            TIMESTAMP = 0x00020000,
            LONGVARBINARY = 0x00040000,
            INTERVAL_YEAR_MONTH = 0x00080000,
            INTERVAL_DAY_TIME = 0x00100000,
            WCHAR = 0x00200000,
            WLONGVARCHAR = 0x00400000,
            WVARCHAR = 0x00800000,
            GUID = 0x01000000
        }

        public enum SQL_SS : int
        {
            VARIANT = -150,
        }

        /// <summary>
        /// Members are offsets from BASE, so COLUMN_HIDDEN is 1211, COLUMN_KEY is 1212,
        /// VARIANT_TYPE is 1215, VARIANT_SQL_TYPE is 1216 and VARIANT_SERVER_TYPE is 1217. Changing
        /// BASE moves all of them.
        /// </summary>
        public enum SQL_CA_SS : int
        {
            BASE = 1200,
            COLUMN_HIDDEN = (BASE + 11),
            COLUMN_KEY = (BASE + 12),
            VARIANT_TYPE = (BASE + 15),
            VARIANT_SQL_TYPE = (BASE + 16),
            VARIANT_SERVER_TYPE = (BASE + 17)
        }

        public enum SQL_APP_TYPE : int
        {
            ADONET = 4,
        }

        /// <summary>
        /// Connection and statement attribute identifiers. The members are not in numeric order,
        /// and several carry their hex form in a trailing comment; the value sent is the decimal
        /// number.
        /// </summary>
        public enum SQL_ATTR : int
        {
            QUERY_TIMEOUT = 0,
            APP_ROW_DESC = 10010,
            APP_PARAM_DESC = 10011,
            IMP_ROW_DESC = 10012,
            IMP_PARAM_DESC = 10013,
            METADATA_ID = 10014,
            AUTOCOMMIT = 102,
            TXN_ISOLATION = 108,
            CURRENT_CATALOG = 109,
            LOGIN_TIMEOUT = 103,
            ODBC_VERSION = 200,
            CONNECTION_POOLING = 201,
            ENLIST_IN_DTC = 1207,
            CONNECTION_DEAD = 1209,
            DEFERRED_PREPARE = 1277,

            INFO_USERID = 1281,
            INFO_WRKSTNNAME = 1282,
            INFO_APPLNAME = 1283,
            INFO_ACCTSTR = 1284,
            INFO_PROGRAMID = 2511,  // 0x9CF
            INFO_PROGRAMNAME = 2516, // 0x9D4
            APP_TYPE = 2473,  // 0x9B9
            DESCRIBE_OUTPUT_LEVEL = 2506, // 0x9CA SQL_ATTR_DESCRIBE_OUTPUT_LEVEL
            PREPARE_BATCH_ONLY = 2510, // 0x9CE SQL_ATTR_PREPARE_BATCH_ONLY
            ENLIST_IN_DTC_DOTNET = 2515, // 0x9D3
            XML_DECLARATION = 2552,
            CURRENT_IMPLICIT_XMLPARSE_OPTION = 2553,
            ARM_CORRELATOR = 2554,
            CLIENT_DEBUGINFO = 2556,
            USE_TRUSTED_CONTEXT = 2561,
            TRUSTED_CONTEXT_USERID = 2562,
            TRUSTED_CONTEXT_PASSWORD = 2563,
            USER_REGISTRY_NAME = 2564,
            DECFLOAT_ROUNDING_MODE = 2565,
            SQL_DB2_DRIVER_TYPE = 2567,
            DIAGLEVEL = 2574,
            CLI_INTERNAL_ATTRIBUTES1 = 2569,

            RETRYBINDONERROR = 3010,
            FET_BUF_SIZE = 3001,
            DBC_SYS_NAMING = 3017,
            INFO_CORRTOKEN = 3024
        };

        public enum SQL_SCOPE : int
        {
            CURROW = 0,
            TRANSACTION = 1,
            SESSION = 2,
        }

        public enum SQL_PARAM : int
        {
            /// <summary>
            /// These are parameter directions, from unknown (0) through input, input/output, result
            /// column and output to return value (5).
            /// </summary>
            TYPE_UNKNOWN = 0,
            INPUT = 1,
            INPUT_OUTPUT = 2,
            RESULT_COL = 3,
            OUTPUT = 4,
            RETURN_VALUE = 5
        }

        ///
        /// SQLGetDiagField identifiers
        ///
        public enum SQL_DIAG : int
        {
            /// <summary>
            /// This enum holds two kinds of number. CLIENT_SYSPLEX (2524),
            /// CLIENT_SYSPLEX_STATISTICS (2528) and SQL_DIAG_SQLCA (3037) are field identifiers,
            /// while the values 1–6 serve as record numbers. GetDiagField takes both kinds from
            /// this same enum.
            /// </summary>
            CLIENT_SYSPLEX = 2524,
            CLIENT_SYSPLEX_STATISTICS = 2528,
            CLIENT_SYSPLEX_WLB_SETTINGS = 1,
            CLIENT_SYSPLEX_ACR_SETTINGS = 2,
            CLIENT_SYSPLEX_SERVER_LIST = 3,
            CLIENT_SYSPLEX_TRANSPORT_POOL = 4,
            CLIENT_SYSPLEX_TRANSPORT = 5,
            CLIENT_SYSPLEX_ACR = 6,
            SQL_DIAG_SQLCA = 3037
        };

        #endregion

        #region public static methods
        /// <summary>
        /// Returns fixed text for the five listed codes. Any other value falls through to
        /// Enum.ToString, which gives the member name for defined codes (for example "NO_DATA") and
        /// the number as text for undefined ones (for example (RETCODE)5 gives "5").
        /// </summary>
        public static string ConvertRetcodeToString(RETCODE retcode)
        {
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
            }
            return retcode.ToString();
        }

        /// <summary>
        /// Wraps the four-argument overload with trace entry and exit for function 195 and gives it
        /// an empty collection. It returns null on SUCCESS. On INVALID_HANDLE the inner overload
        /// throws, so this method's trace exit is never recorded.
        /// </summary>
        public static DB2ErrorCollection GetDiagErrors(IntPtr hHandle, SQL_HANDLE hType, RETCODE retcode)
        {
            pdFncEntry(195);
            DB2ErrorCollection errors = GetDiagErrors(hHandle, hType, retcode, new DB2ErrorCollection());
            pdFncExit(195);
            return errors;
        }

        /// <summary>
        /// Reads every diagnostic record on the handle and appends each as a DB2Error to the given
        /// collection, which is returned with any earlier entries kept. The retcode argument
        /// decides only the two early exits. After that the variable is reused to hold each
        /// record's native return code.
        /// </summary>
        [SecuritySafeCritical]
        public static DB2ErrorCollection GetDiagErrors(IntPtr hHandle, SQL_HANDLE hType, RETCODE retcode, DB2ErrorCollection errors)
        {
            pdFncEntry(673);
            // A bad handle cannot be queried for diagnostics, so this throws before any native
            // buffer is allocated.
            if (retcode == RETCODE.INVALID_HANDLE)
            {
                throw ODC.InvalidHandle();
            }
            // SUCCESS returns null rather than the collection passed in, so callers must check for
            // null. Any other code, including SUCCESS_WITH_INFO, goes on to read records.
            if (retcode == RETCODE.SUCCESS)
            {
                pdFncExit(673);
                return null;
            }

            int nativeError;
            int additionalCode;
            // Diagnostic records are numbered from 1. The counter starts at 0 and is incremented
            // before each call, so the first request is for record 1.
            short recordNumber = 0;
            short textLength = 0;
            CNativeBuffer message = null;
            CNativeBuffer sqlState = null;
            try
            {
                // Twelve bytes hold a five-character SQLSTATE plus its terminator as UTF-16: six
                // characters at two bytes each.
                sqlState = new CNativeBuffer(12);
                message = new CNativeBuffer(MAX_CONNECTION_STRING_LENGTH);
                bool moreRecords = true;
                while (moreRecords)
                {
                    recordNumber++;
                    // The wide-character native call fills the SQLSTATE and message buffers and
                    // returns the native error and additional code through out parameters. The
                    // message capacity is given in characters, which is why the buffer length is
                    // halved.
                    retcode = (RETCODE)UnsafeNativeMethods.DB232.SQLGetDiagRecADONET((short)hType, hHandle, recordNumber,
                        sqlState.Ptr, out nativeError, message.Ptr, (short)(message.Length / 2), out textLength, out additionalCode);
                    pdFncData1(673, 10, PD_TYPE_SINT, 0, retcode);
                    // The loop ends on the first code that is not a success. For example, with two
                    // records the calls ask for records 1, 2 and 3, and the NO_DATA returned for
                    // record 3 stops the loop without adding anything.
                    moreRecords = retcode == RETCODE.SUCCESS || retcode == RETCODE.SUCCESS_WITH_INFO;
                    if (moreRecords)
                    {
                        // Both buffers are read as null-terminated UTF-16 strings. The same two
                        // buffers are reused for every record, so each DB2Error must get its own
                        // string copies before the next call overwrites the bytes.
                        errors.Add(new DB2Error((string)message.MarshalToManaged(SQL_C.WCHAR, SQL_NTS),
                            (string)sqlState.MarshalToManaged(SQL_C.WCHAR, SQL_NTS), nativeError, additionalCode));
                    }
                }
            }
            finally
            {
                // The finally block frees both native buffers even if the native call, the
                // marshalling or the Add throws. The null checks cover a failure in the first
                // allocation.
                if (sqlState != null)
                {
                    sqlState.Dispose();
                }
                if (message != null)
                {
                    message.Dispose();
                }
            }
            pdFncExit(673);
            return errors;
        }

        /// <summary>
        /// Reads one diagnostic field and returns it as a string for the two sysplex identifiers or
        /// as an sqlca for SQL_DIAG_SQLCA. For any other identifier it returns null after still
        /// making the native call. Both the record number and the field identifier are SQL_DIAG
        /// values cast to short.
        /// </summary>
        [SecuritySafeCritical]
        internal static object GetDiagField(DB2Connection conn, SQL_HANDLE hType, IntPtr hHandle, SQL_DIAG iRecNumber, SQL_DIAG fDiagIdentifier)
        {
            pdFncEntry(1404);
            // The buffer holds 255 bytes by default, and four identifier and record pairs raise it
            // to 4000: the server list and transport pool of CLIENT_SYSPLEX, and the WLB and ACR
            // settings of CLIENT_SYSPLEX_STATISTICS.
            int bufferLength = 255;
            int stringLength = 0;
            object result = null;

            if ((fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX &&
                 (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST || iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL)) ||
                (fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX_STATISTICS &&
                 (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS || iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS)))
            {
                bufferLength = 4000;
            }

            CNativeBuffer buffer = new CNativeBuffer(bufferLength);
            // For the three identifiers this method marshals, the buffer is zeroed before the
            // call, so any bytes the native call does not write read as zero when the result is
            // converted.
            if (fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX ||
                fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX_STATISTICS ||
                fDiagIdentifier == SQL_DIAG.SQL_DIAG_SQLCA)
            {
                buffer._buffer = IntPtr.Zero;
                buffer._buffer = buffer.Ptr;
                SafeNativeMethods.ZeroMemoryInvoker(buffer._buffer, buffer._bufferlen);
            }

            // The buffer's Length is passed as the capacity, and the native call reports the
            // length of the written value in stringLength.
            RETCODE retcode = (RETCODE)UnsafeNativeMethods.DB232.SQLGetDiagFieldW((short)hType, hHandle, (short)iRecNumber,
                (short)fDiagIdentifier, buffer.Ptr, buffer.Length, out stringLength);
            pdFncData1(1404, 10, PD_TYPE_SINT, 0, retcode);
            pdFncData2(1404, 20, PD_TYPE_SINT, 0, (int)iRecNumber, PD_TYPE_SINT, 0, (int)fDiagIdentifier);
            pdFncData1(1404, 40, PD_TYPE_PTR, 0, buffer.Ptr);

            // TOLERATED_ERROR is treated like success here. Any other failure is passed to the
            // connection's HandleError along with the handle and handle type before the buffer is
            // read.
            if (retcode != RETCODE.SUCCESS && retcode != RETCODE.SUCCESS_WITH_INFO && retcode != RETCODE.TOLERATED_ERROR)
            {
                conn.HandleError(hHandle, hType, retcode);
            }

            switch (fDiagIdentifier)
            {
                case SQL_DIAG.CLIENT_SYSPLEX:
                case SQL_DIAG.CLIENT_SYSPLEX_STATISTICS:
                    // The string is read using the length the native call reported, not by
                    // scanning for a terminator, so stringLength must match what PtrToStringUni
                    // expects as a count.
                    result = Marshal.PtrToStringUni(buffer.Ptr, stringLength);
                    pdFncData1(1404, 30, PD_TYPE_STRING, 0, (string)result);
                    pdFncData1(1404, 50, PD_TYPE_SINT, 0, stringLength);
                    break;
                case SQL_DIAG.SQL_DIAG_SQLCA:
                    // PtrToStructure copies the buffer's bytes into a new managed sqlca, laid out
                    // according to that type's marshalling declarations.
                    result = Marshal.PtrToStructure(buffer.Ptr, typeof(sqlca));
                    break;
            }
            pdFncExit(1404);
            return result;
        }

        // Trace control from SQLANDIF.H
#pragma warning disable 1591
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            // The parts are combined with OR after shifting. For example, NMP_FNC_ID(195) packs
            // product 3, component 84, category 2 and function 195 as 402,653,184 + 44,040,192 +
            // 131,072 + 195 = 446,824,643.
            return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT)
                    | (prod << (int)ECF_ID_PROD_SHIFT);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="SQL_API_FN"]/*' />
        internal static uint NMP_API_ID(uint fnc)
        {
            // This uses the external-API category (3). NMP_API_ID(195) is therefore 65,536 (1 <<
            // 16) above NMP_FNC_ID(195), at 446,890,179, so the same function number gives two
            // different trace ids.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="NMP_FNC_ID"]/*' />
        internal static uint NMP_FNC_ID(uint fnc)
        {
            // This uses the internal category (2), and every pdFnc* helper except pdFncStackTrace
            // builds its id this way.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }
        // below are the macro for tace, they are direct mapping for
        // the SQLTRACE.h definitions for PD tracing
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry"]/*' />
        internal static void pdApiEntry(uint fnc)
        {
            // The pdApi* helpers differ from the pdFnc* helpers only in using NMP_API_ID. Each
            // numbered variant forwards that many data items to the DB2Trace method with the same
            // suffix.
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry1"]/*' />
        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            // Each traced item is a triple: a PD_TYPE_* tag, a size and the value. The calls in
            // this class pass 0 as the size, for example (PD_TYPE_SINT, 0, retcode).
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry2"]/*' />
        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry3"]/*' />
        internal static void pdApiEntry3(uint fnc,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2,
            uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry4"]/*' />
        internal static void pdApiEntry4(uint fnc,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2,
            uint t3, int s3, object d3,
            uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntry5"]/*' />
        internal static void pdApiEntry5(uint fnc,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2,
            uint t3, int s3, object d3,
            uint t4, int s4, object d4,
            uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc),
            t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiEntryX"]/*' />
        internal static void pdApiEntry7(uint fnc,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2,
            uint t3, int s3, object d3,
            uint t4, int s4, object d4,
            uint t5, int s5, object d5,
            uint t6, int s6, object d6,
            uint t7, int s7, object d7)
        {
            // There is no six-item entry variant. This one takes seven items and maps them onto
            // DB2Trace.PDEntry7 in the same order.
            DB2Trace.PDEntry7(NMP_API_ID(fnc),
            t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5,
            t6, s6, d6, t7, s7, d7);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiExit"]/*' />
        internal static void pdApiExit(uint fnc)
        {
            ulong ul = 0;
            // Exit helpers pass a return code and a zero ulong to DB2Trace.PDExit*. The variants
            // without rc always report 0.
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, ul);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiExitRC"]/*' />
        internal static void pdApiExitRC(uint fnc, int rc)
        {
            ulong ul = 0;
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, ul);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiExit1"]/*' />
        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong ul = 0;
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, ul, t1, s1, d1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiExit2"]/*' />
        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong ul = 0;
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, ul, t1, s1, d1, t2, s2, d2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiExit3"]/*' />
        internal static void pdApiExit3(uint fnc,
            int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong ul = 0;
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, ul, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiData"]/*' />
        internal static void pdApiData(uint fnc, uint probe)
        {
            // Records a probe point with a single string-typed item and no caller data.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiData1"]/*' />
        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            // The probe number tells apart points within one function. GetDiagField, for example,
            // records probes 10 to 50 under the same id.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiData2"]/*' />
        internal static void pdApiData2(uint fnc,
            uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiData3"]/*' />
        internal static void pdApiData3(uint fnc,
            uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ApiData4"]/*' />
        internal static void pdApiData4(uint fnc,
            uint probe,
            uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry"]/*' />
        internal static void pdFncEntry(uint fnc)
        {
            // Each entry should be paired with a matching pdFncExit using the same function
            // number. GetDiagErrors does this with 195 and 673, but a path that throws skips the
            // exit.
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry1"]/*' />
        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry2"]/*' />
        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry3"]/*' />
        internal static void pdFncEntry3(uint fnc,
            uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry4"]/*' />
        internal static void pdFncEntry4(uint fnc,
            uint t1, int s1, object oData1,
            uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncEntry5"]/*' />
        internal static void pdFncEntry5(uint fnc,
            uint t1, int s1, object oData1,
            uint t2, int s2, object oData2,
            uint t3, int s3, object oData3,
            uint t4, int s4, object oData4,
            uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                              t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncExit"]/*' />
        internal static void pdFncExit(uint fnc)
        {
            ulong ul = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, ul);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ExitInRS"]/*' />
        internal static void pdFncExitRC(uint fnc, int rc)
        {
            ulong ul = 0;
            // Like pdFncExit, but reports the given return code instead of 0.
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, ul);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ExitInRS1"]/*' />
        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong ul = 0;
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, ul, t1, s1, d1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ExitInRS2"]/*' />
        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong ul = 0;
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, ul, t1, s1, d1, t2, s2, d2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="ExitInRS3"]/*' />
        internal static void pdFncExit3(uint fnc, int rc,
            uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong ul = 0;
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, ul, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData"]/*' />
        internal static void pdFncData(uint fnc, uint probe)
        {
            // Marks that a probe was reached without caller data by sending the fixed text "PROBE
            // ONLY" as a string item.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData1"]/*' />
        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData2"]/*' />
        internal static void pdFncData2(uint fnc,
            uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            // Same as pdFncData1 with two items. GetDiagField uses it to record the record number
            // and field identifier together, both cast to int.
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData3"]/*' />
        internal static void pdFncData3(uint fnc,
            uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc),
                             probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData4"]/*' />
        internal static void pdFncData4(uint fnc,
            uint probe,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc),
                                probe,
                                t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="FncData5"]/*' />
        internal static void pdFncData5(uint fnc,
            uint probe,
            uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            // This is the widest data helper: five type, size and value triples forwarded in
            // order.
            DB2Trace.PDData5(NMP_FNC_ID(fnc),
                                probe,
                                t1, s1, d1,
                                t2, s2, d2,
                                t3, s3, d3,
                                t4, s4, d4,
                                t5, s5, d5);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="sqlStackTrace"]/*' />
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            // This stack-trace helper builds its id with NMP_API_ID, so it is recorded under the
            // external-API category, unlike the other pdFnc* helpers.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }
        /// <include file='../Includes/DB232.xml' path='Comments/Comment[@name="sqlCodePath"]/*' />
        internal static void pdTraceCodePath(uint nbit)
        {
        }
#pragma warning restore 1591
        /// <summary>
        /// Type tags sent with each traced item to say how DB2Trace should treat the value. They
        /// are static, non-readonly fields, so reassigning one changes the tag every later trace
        /// call sends.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;
        /// <summary>
        /// This tag is passed like the others. Its value is used only as an identifier.
        /// </summary>
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
        #endregion
    }
}
