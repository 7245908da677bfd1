/*
 * Builds the display text for a U2 error from a code, a message and the database type. The
 * constructor fills three static lookup tables on first use and chooses a database label. It then
 * calls ServerCode or ErrorCode depending on the error kind; any other kind leaves Message empty.
 * ServerCode looks up the numeric code in the map table, and ErrorCode looks up the message text
 * in the SQL-state table and then the ODBC table.
 */
using System;
using System.Data.Common;
using IBM.Data.U2.Unirpc;

namespace IBM.Data.U2.Ucinet
{
    public sealed class UciError : UniRoot
    {
        private string m_Message = string.Empty;
        public string Message
        {
            get
            {
                return m_Message;
            }
        }
        private string m_DatabaseType = string.Empty;
        /// <summary>
        /// Static tables shared by every UciError. Each is built on the first construction, using
        /// that call's database type, and reused afterwards whatever type later errors carry.
        /// </summary>
        private static UciMapErrorCollection m_UciMapErrorCollection = null;
        private static UciSqlStateCollection m_UciSqlStateCollection = null;
        private static UciODBCErrorCollection m_UciODBCErrorCollection = null;

        internal UciError(int pErrorCode, string pMessage, U2ErrorType pU2ErrorType, U2DatabaseType lDatabaseType)
        {
            if (m_UciMapErrorCollection == null)
                m_UciMapErrorCollection = new UciMapErrorCollection(lDatabaseType);

            if (m_UciSqlStateCollection == null)
                m_UciSqlStateCollection = new UciSqlStateCollection(lDatabaseType);

            if (m_UciODBCErrorCollection == null)
                m_UciODBCErrorCollection = new UciODBCErrorCollection(lDatabaseType);

            // The label goes inside the third bracket of every message, for example [UNIVERSE].
            if (lDatabaseType == U2DatabaseType.Universe)
            {
                m_DatabaseType = "UNIVERSE";
            }
            else if (lDatabaseType == U2DatabaseType.Unidata)
            {
                m_DatabaseType = "UNIDATA";
            }
            else
            {
                m_DatabaseType = "UNKNOWN";
            }
            switch (pU2ErrorType)
            {
                case U2ErrorType.ServerCode:
                    ServerCode(pErrorCode, pMessage);
                    break;
                case U2ErrorType.ErrorCode:
                    ErrorCode(pErrorCode, pMessage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the message text in the SQL-state table, then looks up that state's ODBC code for
        /// a description. Example result: " [IBM
        /// U2][UCINET][UNIDATA]:&lt;description&gt;SQLSTATE:&lt;state&gt;;ODBC
        /// Error:&lt;code&gt;;Error:42" plus a newline. When no state is found, or the ODBC lookup
        /// throws, those fields stay empty and only the numeric code is kept.
        /// </summary>
        private void ErrorCode(Int32 pErrorCode, string pMessage)
        {
            UciSqlState u2SqlStateError = m_UciSqlStateCollection[pMessage];
            try
            {
                if (u2SqlStateError != null)
                {
                    UciODBCError u2OdbcError = m_UciODBCErrorCollection[u2SqlStateError.ODBCCode];
                    m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + u2OdbcError.UciODBCErrorDescription + "SQLSTATE:" + u2SqlStateError.SqlState +
                                ";ODBC Error:" + u2SqlStateError.ODBCCode + ";Error:" + pErrorCode + System.Environment.NewLine;
                }
                else
                {
                    m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + string.Empty + "SQLSTATE:" + string.Empty +
                                    ";ODBC Error:" + string.Empty + ";Error:" + pErrorCode + System.Environment.NewLine;
                }
            }
            catch (Exception)
            {
                m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + string.Empty + "SQLSTATE:" + string.Empty +
                                            ";ODBC Error:" + string.Empty + ";Error:" + pErrorCode + System.Environment.NewLine;
            }
        }

        /// <summary>
        /// SortedList's indexer throws KeyNotFoundException for a code not in the map, so unmapped
        /// codes end up in the catch block with just the prefix and message. Example: code 930129
        /// with message "x" gives " [IBM U2][UCINET][UNIVERSE]:xSQLSTATE:08001;Native Error:930129"
        /// plus a newline; the message is joined to SQLSTATE with no separator.
        /// </summary>
        private void ServerCode(Int32 pErrorCode, string pMessage)
        {
            try
            {
                UciMapError mapError = m_UciMapErrorCollection[pErrorCode];
                if (mapError != null)
                {
                    m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + pMessage + "SQLSTATE:" + mapError.SqlState + ";Native Error:" + mapError.NativeErrorCode
                                + System.Environment.NewLine;
                }
                else
                {
                    m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + pMessage + System.Environment.NewLine;
                }
            }
            catch (Exception)
            {
                m_Message = " [IBM U2][UCINET][" + m_DatabaseType + "]:" + pMessage + System.Environment.NewLine;
            }
        }
    } // class UciError
} // namespace IBM.Data.U2.Ucinet
