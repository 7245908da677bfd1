/*
 * Declares the enums the provider uses for connection state, transaction isolation, database kind,
 * error kind, column type, parameter direction and trace level.
 */
using System;
using System.Net.Sockets;

namespace IBM.Data.U2.Ucinet {
    #region enums
    [System.FlagsAttribute()]
    internal enum States {
        STATE0 = 0,

        STATE1 = 1,

        STATE2 = 2,

        STATE3 = 3,

        STATE4 = 4,

        /// <summary>
        /// Connection states: closed is STATE0 (unconnected), opened is STATE2 (logged on).
        /// </summary>
        STATE_CONNECTION_CLOSED = STATE0,

        STATE_CONNECTION_OPENED = STATE2,
    }

    /// <summary>
    /// Each named isolation level is a distinct single bit from 1 to 16, so levels can be tested as
    /// flags.
    /// </summary>
    public enum SQL_ISOLATION {
        SQL_TXN_READ_UNCOMMITTED = 1,

        SQL_TXN_READ_COMMITTED = 2,

        SQL_TXN_REPEATABLE_READ = 4,

        SQL_TXN_SERIALIZABLE = 8,

        SQL_TXN_VERSIONING = 16,

        SQL_TXN_CURRENT = 42,
    }

    public enum U2DatabaseType {
        Universe = 1,

        Unidata = 2,
    }

    public enum U2ErrorType {
        ServerCode = 1,

        ErrorCode = 2,
    }

    /// <summary>
    /// Members take their values from System.Data.DbType, so several share a value: Char and
    /// VarChar both equal DbType.String, and Float and Double both equal DbType.Double. A cast from
    /// a number cannot tell such members apart.
    /// </summary>
    public enum U2DbType {
        Char = (int)System.Data.DbType.String,

        VarChar = (int)System.Data.DbType.String,

        Date = (int)System.Data.DbType.DateTime,

        Decimal = (int)System.Data.DbType.Decimal,

        Float = (int)System.Data.DbType.Double,

        Real = (int)System.Data.DbType.Single,

        Double = (int)System.Data.DbType.Double,

        Integer = (int)System.Data.DbType.Int32,

        Time = (int)System.Data.DbType.Time,

        Numeric = (int)System.Data.DbType.Decimal,

        SmallInt = (int)System.Data.DbType.Int16,

        Timestamp = (int)System.Data.DbType.DateTime,
    }

    /// <summary>
    /// The three directions are distinct bits 1, 2 and 4, and 0 means the default.
    /// </summary>
    public enum ParamType {
        SQL_UV_DEFAULT_PARAMETER = 0,

        SQL_PARAM_INPUT = 1,

        SQL_PARAM_INPUT_OUTPUT = 2,

        SQL_PARAM_OUTPUT = 4,
    }

    internal enum UniTraceLevel {
        UO_ERROR = 1,

        UO_WARNING = 2,

        UO_INFO = 3,

        UO_VERBOSE = 4,
    }
    #endregion
}
