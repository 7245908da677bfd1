/*
 * Immutable pair of an ODBC error number and its description, both set by the constructor.
 * UciError.ErrorCode finds an entry by ODBC code and puts its description into the message.
 */
using System.Data.Common;
using IBM.Data.U2.Unirpc;

namespace IBM.Data.U2.Ucinet
{
    internal class UciODBCError : UniRoot
    {
        /// <summary>
        /// Both fields start as empty strings and are replaced only by the constructor.
        /// </summary>
        private string m_UciODBCErrorNumber = string.Empty;
        private string m_UciODBCErrorDescription = string.Empty;
        public UciODBCError(string pUciODBCErrorNumber, string pUciODBCErrorDescription)
        {
            m_UciODBCErrorNumber = pUciODBCErrorNumber;
            m_UciODBCErrorDescription = pUciODBCErrorDescription;
        }

        public string UciODBCErrorNumber
        {
            get
            {
                return m_UciODBCErrorNumber;
            }
        }
        public string UciODBCErrorDescription
        {
            get
            {
                return m_UciODBCErrorDescription;
            }
        }
    }
}
