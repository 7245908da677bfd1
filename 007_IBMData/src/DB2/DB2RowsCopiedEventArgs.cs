using System;

namespace IBM.Data.Db2
{
  /// <summary>
  /// Provides data for the RowsCopied event of a DB2BulkCopy.
  /// </summary>
  public class DB2RowsCopiedEventArgs : EventArgs
  {
    /// <summary>
    /// Starts false, so the copy continues unless a listener sets it.
    /// </summary>
    private bool m_Abort;
    private int m_rowsCopied;

    /// <summary>
    /// Only the library creates these arguments, so listeners cannot fabricate a count. The value
    /// is stored unchecked, so a zero or negative count passes through unchanged.
    /// </summary>
    internal DB2RowsCopiedEventArgs(int rowCopied)
    {
      m_rowsCopied = rowCopied;
    }

    /// <summary>
    /// Gets or sets a value that indicates whether the bulk copy operation should be aborted.
    /// </summary>
    public bool Abort
    {
      get { return m_Abort; }
      set { m_Abort = value; }
    }

    /// <summary>
    /// Returns the number of rows copied during the current bulk copy operation.
    /// </summary>
    public int RowsCopied
    {
      get { return m_rowsCopied; }
    }
  }
}
