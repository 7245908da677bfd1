/*
 * Immutable pair of a SQLSTATE string and a native error code, both set by the constructor.
 * UciError.ServerCode appends both to its message when it finds a server code in
 * UciMapErrorCollection.
 */
using System;
using System.Data.Common;
using IBM.Data.U2.Unirpc;

namespace IBM.Data.U2.Ucinet
{
    internal sealed class UciMapError : UniRoot
    {
        private string m_SqlState = string.Empty;
        public string SqlState
        {
            get
            {
                return m_SqlState;
            }
        }

        private Int32 m_NativeErrorCode;
        public Int32 NativeErrorCode
        {
            get
            {
                return m_NativeErrorCode;
            }
        }

        public UciMapError(string pSqlState, Int32 pNativeErrorCode)
        {
            m_SqlState = pSqlState;
            m_NativeErrorCode = pNativeErrorCode;
        }
    } // UciMapError
} // namespace IBM.Data.U2.Ucinet
