namespace IBM.Data.U2.Ucinet {
    #region enums
    /// <summary>
    /// SQL type codes sent on the wire; the same values as Ifx32.U2SqlType.
    /// </summary>
    public enum U2SqlType : int {
        SQL_CHAR = 1,
        SQL_NUMERIC = 2,
        SQL_DECIMAL = 3,
        SQL_INTEGER = 4,
        SQL_SMALLINT = 5,
        SQL_FLOAT = 6,
        SQL_REAL = 7,
        SQL_DOUBLE = 8,
        SQL_DATE = 9,
        SQL_TIME = 10,
        SQL_TIMESTAMP = 11,
        SQL_VARCHAR = 12,
        SQL_VARBINARY = -3,
    }

    /// <summary>
    /// Function codes of the statement calls, sent just before the trailing handle number; they
    /// follow the server function numbers in UciConstant. NSCOLDESCITEMS is the count of fixed
    /// integers in a column description (one more for U2DatabaseType.Universe: AutoInc).
    /// </summary>
    internal enum ClientUciFunctionCodeType {
        ASSOC_STMT_FUNC = UciConstant.UVSRV_ASSOCIATE,
        BINDPARAMS_FUNC = UciConstant.UVSRV_BIND,
        CANCEL_FUNC = UciConstant.UVSRV_CANCEL,
        CLOSESS_FUNC = UciConstant.UVSRV_CLOSE,
        PARAM_DEFINE_FUNC = UciConstant.UVSRV_DEFINE,
        EXECSS_FUNC = UciConstant.UVSRV_EXEC,
        OPENS_FUNC = UciConstant.UVSRV_OPEN,
        DESCRIBE_FUNC = UciConstant.UVSRV_nDESCRIBE,
        FETCH_PARAM_FUNC = UciConstant.UVSRV_OUTPARAMS,
        NSCOLDESCITEMS = 15,
    }

    /// <summary>
    /// Login call: request positions (iUserName..iSessionType), reply positions (iS*, after the
    /// two status words) and the getinfo codes of the mark characters.
    /// </summary>
    internal enum ConnectionArguments {
        iUserName = 0,
        iEncrPassword = 1,
        iActName = 2,
        iNF1 = 3,
        iDevType = 4,
        iDevTimeout = 5,
        iDevIPAddress = 6,
        iDevMACAddress = 7,
        iDevName = 8,
        iDevSubKey = 9,
        iConnectType = 10,
        iCPUnicode = 11,
        iSQLType = 12,
        iSessionType = 13,

        iSLogNum = 2,
        iSNF1 = 3,
        iSInfoDB = 4,
        iSUnivVersion = 5,
        iSName = 6,
        iSEuroSign = 7,
        iSNLS = 8,
        iSLC_NLSMODE = 9,

        iInfoNullChar = UciConstant.SQL_UVNLS_SQL_NULL,
        iInfoTextMarkChar = UciConstant.SQL_UVNLS_TEXT_MARK,
        iInfoSubValueMarkChar = UciConstant.SQL_UVNLS_SUBVALUE_MARK,
        iInfoValueMarkChar = UciConstant.SQL_UVNLS_VALUE_MARK,
        iInfoFieldMarkChar = UciConstant.SQL_UVNLS_FIELD_MARK,
        iInfoItemMarkChar = UciConstant.SQL_UVNLS_ITEM_MARK,
    }

    /// <summary>Connection option codes, from the getinfo/connection values in UciConstant.</summary>
    internal enum ConnectionOptions {
        OptionWrapInfoAuto = UciConstant.SQL_AUTOCOMMIT,
        OptionKeywordF1 = UciConstant.SQL_DATA_MODEL,
        OptionWrapInfo = UciConstant.SQL_EMPTY_NULL,
        OptionNlsMap = UciConstant.SQL_UVNLS_MAP,
        OptionNlsLctime = UciConstant.SQL_UVNLS_LC_TIME,
        OptionNlsLcnumeric = UciConstant.SQL_UVNLS_LC_NUMERIC,
        OptionNlsLcmonetary = UciConstant.SQL_UVNLS_LC_MONETARY,
        OptionNlsLctype = UciConstant.SQL_UVNLS_LC_CTYPE,
        OptionNlsSort = UciConstant.SQL_UVNLS_LC_COLLATE,
    }

    internal enum ConnectionOptionsArguments {
        iOption = 0,
        iOptionValue = 1,
        iStringOptionValue = 2,
        iSessionType = 3,
        iHandleNum = 4,
    }

    /// <summary>Request positions of the error-message call.</summary>
    internal enum GetErrorMessageArguments {
        iLogNum = 0,
        iReturnErrorCode = 1,
        iSessionType = 2,
        iHandleNum = 3,
    }

    /// <summary>Reply positions of the error-message call.</summary>
    internal enum GetErrorMsgArguments {
        iRetVal = 0,
        iSqlCode = 1,
        iSqlErrMsgLength = 2,
        iSqlErrMsg = 3,
    }

    internal enum RpcDisconnectArguments {
        iLogNum = 0,
        iSessionType = 1,
        iHandleNum = 2,
    }

    /// <summary>Every reply starts with the call status, then the server status.</summary>
    internal enum RpcCallStatus {
        RETURN_CODE = 0,
        SERVER_CODE = 1,
    }

    internal enum RpcConstants {
        PHANTTYPEANY = 0,
    }

    internal enum ODBCTYPE {
        GENERIC = 0,
    }

    internal enum ProcessPoolingInfo {
        PROCESS_UPDATE_INFO = 1,
    }

    /// <summary>Statement kind returned by the associate call.</summary>
    internal enum CallStmtType {
        NO_STMTTYPE = 0,
        SELECT_STMT = 1,
        DATAM_STMT = 2,
        CALLS_STMT = 3,
    }

    /// <summary>Server codes of an execute that are not raised as errors.</summary>
    internal enum SvrErrorType {
        NOERRSVR = 0,
        ERRSVRD = 1,
        ERRCG = 2,
    }
    #endregion
}
