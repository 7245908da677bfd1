/*
 * Carries a row count fixed by the internal constructor, plus an abort flag that event handlers
 * can set.
 */
using System;

namespace IBM.Data.DB2
{
    public class DB2RowsCopiedEventArgs : EventArgs
    {
        private bool m_Abort;
        private int m_rowsCopied;
        internal DB2RowsCopiedEventArgs(int rowCopied) { m_rowsCopied = rowCopied; }
        /// <summary>
        /// Starts as false; this class only stores whatever a handler assigns.
        /// </summary>
        public bool Abort
        {
            get { return m_Abort; }
            set { m_Abort = value; }
        }
        public int RowsCopied { get { return m_rowsCopied; } }
    }

}
