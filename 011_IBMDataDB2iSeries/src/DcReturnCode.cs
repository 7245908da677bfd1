namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// Return codes fall into bands of 100 that start at the *_START markers. A code's band gives
    /// its class: 32000-32099 warnings, 32100-32199 host errors, 32200 communications, 32300 local,
    /// 32400 conversion, 32500 .NET, 32600 provider.
    /// </summary>
    internal enum DcReturnCode
    {
        /// <summary>
        /// All Connect for iSeries return codes should be less than this number
        /// </summary>
        CWBDC_LAST = 31999,
        /// <summary>
        /// Each *_START marker has the same value as the first real code in its band. For example,
        /// CWBDC_END_OF_DATA is also 32000, so a switch cannot list both names as separate cases.
        /// </summary>
        CWBDC_HOST_WARN_START = 32000,
        CWBDC_HOST_ERROR_START = 32100,
        CWBDC_COMM_START = 32200,
        CWBDC_LOCAL_START = 32300,
        CWBDC_CONV_START = 32400,
        CWBDC_DOTNET_START = 32500,
        CWBDC_PROVIDER_START = 32600,
        /// <summary>
        /// End of data, can continue to be returned if data is fetched again.
        /// </summary>
        CWBDC_END_OF_DATA = 32000,
        /// <summary>
        /// Warning codes in this band run from 32000 to 32013. New warnings must stay below 32100,
        /// or they will be read as errors.
        /// </summary>
        CWBDC_NEXT_END_OF_DATA = 32001,
        CWBDC_NO_DATA_RETURNED = 32002,
        CWBDC_PACKAGE_EXISTS = 32003,

        /// <summary>
        /// SQL Code which is greater than zero (warning), but not +100 (end of data condition).
        /// </summary>
        CWBDC_SQL_WARNING = 32004,
        /// <summary>
        /// The parameter variant of a warning is always the plain code plus one. For example,
        /// SQL_WARNING 32004 pairs with 32005.
        /// </summary>
        CWBDC_SQL_PARAMETER_WARNING = 32005,
        /// <summary>
        /// Catalog input parameter error, tokenized SQL return code is not +100 (end of data condition).
        /// </summary>
        CWBDC_CAT_WARNING = 32006,
        CWBDC_CAT_PARAMETER_WARNING = 32007,
        CWBDC_NDB_WARNING = 32008,
        CWBDC_NDB_PARAMETER_WARNING = 32009,
        CWBDC_GENERAL_SERVER_WARNING = 32010,
        CWBDC_EXIT_PROGRAM_WARNING = 32011,
        CWBDC_MTS_WARNING = 32012,
        CWBDC_NDB_LIBRARY_NOT_ADDED = 32013,

        /// <summary>
        /// SQL Error.  SQL Code which is less than zero.
        /// </summary>
        CWBDC_SQL_ERROR = 32100,
        /// <summary>
        /// Error codes mirror the warning layout. Each parameter variant is the plain error code
        /// plus one.
        /// </summary>
        CWBDC_SQL_PARAMETER_ERROR = 32101,
        /// <summary>
        /// Catalog error, tokenized SQL return code is less than zero.  Not returned Async Get tokenized SQL return code value.
        /// </summary>
        CWBDC_CAT_ERROR = 32102,
        CWBDC_CAT_PARAMETER_ERROR = 32103,
        CWBDC_NDB_ERROR = 32104,
        CWBDC_NDB_PARAMETER_ERROR = 32105,
        CWBDC_GENERAL_SERVER_ERROR = 32106,
        CWBDC_EXIT_PROGRAM_ERROR = 32107,
        CWBDC_MTS_ERROR = 32108,

        /// <summary>
        /// Check error information for more detail.
        /// </summary>
        CWBDC_COMMUNICATIONS_ERROR = 32200,
        CWBDC_DOTNET_COMMUNICATIONS_ERROR = 32201,
        /// <summary>
        /// The API was not able to allocate sufficient memory to satisfy the request
        /// </summary>
        CWBDC_MEMORY_ALLOCATION_FAILURE = 32300,
        /// <summary>
        /// Local client failures go in the 32300 band. New codes must stay below 32400.
        /// </summary>
        CWBDC_INVALID_COLUMN_INDEX = 32301,
        CWBDC_INVALID_ROW_INDEX = 32302,
        CWBDC_NULL_SYSTEM_POINTER = 32303,
        CWBDC_ALREADY_CONNECTED = 32304,
        CWBDC_INVALID_SYSTEM_OBJECT = 32305,
        CWBDC_DAMAGED_SYSTEM_OBJECT = 32306,
        CWBDC_CONNECTED_SYSTEM_OBJECT = 32307,
        CWBDC_UNEXPECTED_DATA = 32308,
        CWBDC_NO_CONNECTION = 32309,
        CWBDC_CONNECTION_NOT_ACTIVE = 32310,
        CWBDC_ERROR_RETRIEVE_HOSTERRORINFO = 32311,
        CWBDC_LAST_STREAM_CHUNK = 32312,
        CWBDC_STRING_CONVERTER_ERROR = 32313,
        CWBDC_INVALID_ERROR_CLASS = 32314,
        CWBDC_DATASTREAM_DECOMPRESS_FAILURE = 32315,
        CWBDC_SERVER_LFC_CONVERSION_ERROR = 32316,
        CWBDC_SERVER_LEVEL_CONVERSION_ERROR = 32317,
        CWBDC_SERVER_LANGUAGE_ID_ERROR = 32318,
        CWBDC_SERVER_REL_DB_CONVERSION_ERROR = 32319,
        CWBDC_SERVER_FUNCTION_NOT_AVAILABLE = 32320,
        CWBDC_SEQUENCE_ERROR = 32321,
        CWBDC_PARAMETER_ENUM_ERROR = 32322,
        CWBDC_INVALID_OBJECT_STATE = 32323,
        CWBDC_STATEMENT_LENGTH_TOO_LONG = 32324,
        CWBDC_INVALID_HOST_VERSION = 32325,
        CWBDC_STMT_NOT_SELECT = 32326,
        CWBDC_PERMISSIONDENIED = 32327,
        CWBDC_DIST_TRANS_ALREADY_STARTED = 32328,
        CWBDC_LOAD_XOLEHLP_ERROR = 32329,
        CWBDC_CWBXA_ADDRMID_ERROR = 32330,
        CWBDC_XARMCREATE_ERROR = 32331,
        CWBDC_CONVERTTRIDTOXID_ERROR = 32332,
        CWBDC_CWBXA_START_ERROR = 32333,
        CWBDC_ENLIISTWITHRM_ERROR = 32334,

        /// <summary>
        /// Check error information for more detail.
        /// </summary>
        CWBDC_DATA_CONVERSION_ERROR = 32400,
        /// <summary>
        /// Check error information for more detail.
        /// </summary>
        CWBDC_PARM_CONVERSION_ERROR = 32401,

        /// <summary>
        /// The band starting at 32500 is for .NET-side conditions.
        /// </summary>
        CWBDC_SYSTEM_OLDER_THAN_DOTNET = 32500,
        CWBDC_INVALID_SQL_TYPE = 32501,
        CWBDC_NOT_ENOUGH_ROOM_FOR_LIBRARY_LIST = 32502,
        CWBDC_ROW_NOT_FOUND = 32503,

        /// <summary>
        /// The provider band starts at 32600.
        /// </summary>
        CWBDC_IASP_MISMATCH = 32600,
    }
}
