using System;

namespace IBM.Data.U2.Ucinet {
  sealed class UciConstant {
    /// <summary>
    /// C-data type/data type
    /// </summary>
    public const int SQL_C_DEFAULT = 99;
    /// <summary>
    /// Default value sent by client to server when a parameter value is not
    /// specified for SQLBindParameter.
    /// </summary>
    public const int SQL_UV_DEFAULT_PARAMETER = 0;
    /// <summary>
    /// Default data type for SQLBindParameter
    /// </summary>
    public const int SQL_UNDEFINED_TYPE = -9999999;
    /// <summary>
    /// Indicates uninitialized Decimal Param ;assigned from ODBC layer. Used for SQLBindParameter
    /// </summary>
    public const int SQL_UNDEFINED_SCALE = -1;
    /// <summary>
    /// Operating System
    /// </summary>
    public const int Windows = 0;
    /// <summary>
    /// UNIX
    /// </summary>
    public const int UNIX = 1;
    /// <summary>
    /// The next two are option codes for the operating-system user name and password. They are
    /// hexadecimal, unlike the decimal getinfo codes further down.
    /// </summary>
    public const int SQL_OS_UID = 0x3E4;
    public const int SQL_OS_PWD = 0x3E3;
    /// <summary>
    /// Identifies Connection Service associated with UD
    /// </summary>
    public const string UD_UCI_SERVICE = "udserver";
    /// <summary>
    /// Identifies Connection Service associated with UV
    /// </summary>
    public const string UV_UCI_SERVICE = "uvserver";

    /// <summary>
    /// Default read timeout
    /// </summary>
    public const int DEFAULT_TIMEOUT = 0;
    /// <summary>
    /// UCI rpc version
    /// </summary>
    public const int UCI_RPC_VERSION = 4;
    /// <summary>
    /// UCI client version
    /// </summary>
    public const int UCI_CLIENT_VERSION = 10;
    // Function Parms indexes
    /// <summary>
    /// Mandatory ASSOCIATE
    /// </summary>
    public const int UVSRV_ASSOCIATE = 0;
    /// <summary>
    /// Mandatory BIND
    /// </summary>
    public const int UVSRV_BIND = 1;
    /// <summary>
    /// CANCEL Transaction
    /// </summary>
    public const int UVSRV_CANCEL = 2;
    /// <summary>
    /// Mandatory CLOSE data source
    /// </summary>
    public const int UVSRV_CLOSE = 3;
    /// <summary>
    /// COMMIT WORK
    /// </summary>
    public const int UVSRV_COMMIT = 4;
    /// <summary>
    /// Mandatory CONNECT and makes connection to service
    /// </summary>
    public const int UVSRV_CONNECT = 5;
    /// <summary>
    /// Mandatory DEFINE the parameters
    /// </summary>
    public const int UVSRV_DEFINE = 6;
    /// <summary>
    ///  Mandatory DISCONNECT from service
    /// </summary>
    public const int UVSRV_DISCONNECT = 7;
    /// <summary>
    /// ERROR_MESSAGE when error occurs
    /// </summary>
    public const int UVSRV_ERRORMESSAGE = 8;
    /// <summary>
    /// EXECUTE SQL query
    /// </summary>
    public const int UVSRV_EXEC = 9;
    /// <summary>
    /// FETCH resulting row
    /// </summary>
    public const int UVSRV_FETCH = 10;
    /// <summary>
    /// LOGOFF from data source
    /// </summary>
    public const int UVSRV_LOGOFF = 11;
    /// <summary>
    /// LOGON to data source
    /// </summary>
    public const int UVSRV_LOGON = 12;
    /// <summary>
    /// OPEN active file
    /// </summary>
    public const int UVSRV_OPEN = 13;
    /// <summary>
    /// ROLLBACK uncommited transaction
    /// </summary>
    public const int UVSRV_ROLLBACK = 14;
    /// <summary>
    /// BEGIN TRANSACTION
    /// </summary>
    public const int UVSRV_TXBEGIN = 15;
    /// <summary>
    /// DESCRIBE the resulting table
    /// </summary>
    public const int UVSRV_nDESCRIBE = 16;
    /// <summary>
    /// OUT PARAMETERS
    /// </summary>
    public const int UVSRV_OUTPARAMS = 17;
    /// <summary>
    /// CONNECTION OPTIONS
    /// </summary>
    public const int UVSRV_CONNECTOPTS = 18;
    /// <summary>
    /// GET INFORMATION
    /// </summary>
    public const int UVSRV_GETINFO = 19;
    /// <summary>
    /// DEFINE BIND AND EXECUTE
    /// </summary>
    public const int UVSRV_DEFBINDEXEC = 20;
    /// <summary>
    /// Max number of messages
    /// </summary>
    public const int UVSRVMAXMESSNO = 21;
    /// <summary>
    /// State 0: Unconnected
    /// </summary>
    public const int STATE0 = 0;
    /// <summary>
    /// State 1: Connected to service
    /// </summary>
    public const int STATE1 = 1;
    /// <summary>
    /// State 2: Identified to data source (LOGON succeded)
    /// </summary>
    public const int STATE2 = 2;
    /// <summary>
    /// State 3: Active file open
    /// </summary>
    public const int STATE3 = 3;
    /// <summary>
    /// State 4: Statement executed
    /// </summary>
    public const int STATE4 = 4;
    /// <summary>
    /// Function return
    /// </summary>
    public const int SQL_ERROR = -1;
    /// <summary>
    /// Function return
    /// </summary>
    public const int SQL_SUCCESS = 0;
    /// <summary>
    /// Function return
    /// </summary>
    public const int SQL_SUCCESS_WITH_INFO = 1;
    /// <summary>
    /// Function return
    /// </summary>
    public const int SQL_NEED_DATA = 99;
    /// <summary>
    /// Function return
    /// </summary>
    public const int SQL_NO_DATA_FOUND = 100;
    /// <summary>
    /// Getinfo
    /// </summary>
    public const int SQL_AUTOCOMMIT = 102;
    /// <summary>
    /// Getinfo
    /// </summary>
    public const int SQL_TXN_ISOLATION = 108;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_NO_ISOLATION = 0;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_READ_UNCOMMITTED = 1;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_READ_COMMITTED = 2;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_REPEATABLE_READ = 3;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_SERIALIZABLE = 4;
    /// <summary>
    /// Transaction isolation level
    /// </summary>
    public const int TX_CURRENT_ISOLATION = 42;
    // Transact verb values
    /// <summary>
    /// Transact verb values
    /// </summary>
    public const int SQL_COMMIT = 1;
    /// <summary>
    /// Transact verb values
    /// </summary>
    public const int SQL_ROLLBACK = 2;
    /// <summary>
    /// Transact verb values
    /// </summary>
    public const int SQL_BEGIN_TRANSACTION = 3;
    /// <summary>
    /// Options values
    /// </summary>
    public const int OPTS_EMPTY_NULL = 0x1;
    /// <summary>
    /// Private transaction option
    /// </summary>
    public const int OPTS_TX_PRIVATE = 0x02;
    // Getinfo/Connection value
    /// <summary>
    /// Maximum row size
    /// </summary>
    public const int SQL_MAX_ROWSIZE = 1001;
    /// <summary>
    /// Data model (1NF/NF2)
    /// </summary>
    public const int SQL_DATA_MODEL = 1002;
    /// <summary>
    /// 1NF mode
    /// </summary>
    public const int SQL_1NF_MODE_ON = 1;
    /// <summary>
    /// NF2 mode
    /// </summary>
    public const int SQL_1NF_MODE_OFF = 0;
    /// <summary>
    /// Empty string is null
    /// </summary>
    public const int SQL_EMPTY_NULL = 1003;
    /// <summary>
    /// on
    /// </summary>
    public const int SQL_EMPTY_NULL_ON = 1;
    /// <summary>
    /// off
    /// </summary>
    public const int SQL_EMPTY_NULL_OFF = 0;
    /// <summary>
    /// Private transactions
    /// </summary>
    public const int SQL_TX_PRIVATE = 1004;
    /// <summary>
    /// Private transactions on
    /// </summary>
    public const int SQL_TX_PRIVATE_ON = 1;
    /// <summary>
    /// Private transactions off
    /// </summary>
    public const int SQL_TX_PRIVATE_OFF = 0;
    /// <summary>
    /// NLS Map
    /// </summary>
    public const int SQL_UVNLS_MAP = 1005;
    /// <summary>
    /// NLS Locale
    /// </summary>
    public const int SQL_UVNLS_LOCALE = 1006;
    /// <summary>
    /// Time format
    /// </summary>
    public const int SQL_UVNLS_LC_TIME = 1007;
    /// <summary>
    /// Numeric
    /// </summary>
    public const int SQL_UVNLS_LC_NUMERIC = 1008;
    /// <summary>
    /// Monetary character
    /// </summary>
    public const int SQL_UVNLS_LC_MONETARY = 1009;
    /// <summary>
    /// Character type (upper case, digits, ...
    /// </summary>
    public const int SQL_UVNLS_LC_CTYPE = 1010;
    /// <summary>
    /// Character collating sequence
    /// </summary>
    public const int SQL_UVNLS_LC_COLLATE = 1011;
    /// <summary>
    /// All attributes
    /// </summary>
    public const int SQL_UVNLS_LC_ALL = 1012;
    // Character for SQL NULL. Returned as "" by UniDriver
    /// <summary>
    /// Character for SQL NULL
    /// </summary>
    public const int SQL_UVNLS_SQL_NULL = 1013;
    /// <summary>
    /// Character for text mark
    /// </summary>
    public const int SQL_UVNLS_TEXT_MARK = 1014;
    /// <summary>
    /// Character for subvalue mark
    /// </summary>
    public const int SQL_UVNLS_SUBVALUE_MARK = 1015;
    /// <summary>
    /// Character for value mark
    /// </summary>
    public const int SQL_UVNLS_VALUE_MARK = 1016;
    /// <summary>
    /// Character for field mark
    /// </summary>
    public const int SQL_UVNLS_FIELD_MARK = 1017;
    /// <summary>
    /// Item mark comes right after field mark. Codes 1013 to 1018 are consecutive, one for each
    /// mark character.
    /// </summary>
    public const int SQL_UVNLS_ITEM_MARK = 1018;
    /// <summary>
    /// License device subkey for handshaking
    /// </summary>
    public const int SQL_LIC_DEV_SUBKEY = 1019;
    /// <summary>
    /// These two codes have no description here, so they are used only under these names.
    /// </summary>
    public const int SQL_INTERNAL1 = 1020;
    public const int SQL_INTERNAL2 = 1021;
    /// <summary>
    /// Euro Code
    /// </summary>
    public const int SQL_EUROCODE = 1022;
    /// <summary>
    /// Max sub key in SubKey
    /// </summary>
    public const int MAXSUBKEYLEN = 24;
    // Minimum size of sub_key string in license key
    /// <summary>
    /// Minimum size of sub_key string in license key
    /// </summary>
    public const int MINMDILEN = 37;
    /// <summary>
    /// SENDDEVINFO is zero, so it is a flag's absence rather than a bit. The others are single bits
    /// that can be combined.
    /// </summary>
    public const int SENDDEVINFO = 0x00;
    public const int DONTSENDDEVINFO = 0x01;
    public const int UVODBC_CLIENT = 0x02;
    public const int UDODBC_CLIENT = 0x04;
    public const int OLEDB_CLIENT = 0x08;

    /// <summary>
    /// These are the fixed precisions reported for each SQL type. Several of them match the default
    /// values in UciDSConfig.
    /// </summary>
    public const int SQL_CHAR_PRECISION = 254;
    public const int SQL_VARCHAR_PRECISION = 254;
    public const int SQL_DECIMAL_PRECISION = 15;
    public const int SQL_NUMERIC_PRECISION = 15;
    public const int SQL_SMALLINT_PRECISION = 5;
    public const int SQL_INTEGER_PRECISION = 10;
    public const int SQL_REAL_PRECISION = 7;
    public const int SQL_FLOAT_PRECISION = 15;
    public const int SQL_DOUBLE_PRECISION = 15;
    public const int SQL_DATE_PRECISION = 10;
    public const int SQL_TIME_PRECISION = 8;
    public const int SQL_TIMESTAMP_PRECISION = 23;
  }
}
