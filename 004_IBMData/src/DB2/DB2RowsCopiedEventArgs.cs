using System;

namespace IBM.Data.DB2
{
    /// <summary>
	/// Contains the number of rows copied and whether the bulk copy will be aborted.
	/// </summary>
    public class DB2RowsCopiedEventArgs : EventArgs
    {
		private int m_rowsCopied;
		/// <summary>
		/// Starts false so the copy continues unless a listener sets it; the value is only carried
		/// here and acted on by whoever raised the event.
		/// </summary>
		private bool m_Abort= false;

		/// <summary>
		/// Constructor that generates the number of rows copied.
		/// </summary>
		internal DB2RowsCopiedEventArgs(int rowCopied)
        {
            // Fixed at construction; listeners can read the count but not change it.
            this.m_rowsCopied= rowCopied;
        }

		/// <summary>
		/// Can changed to abort the bulk copy operation.
		/// </summary>
        public bool Abort
        {
			get
			{
				return this.m_Abort;
			}
			set
			{
				this.m_Abort= value;
			}
        }

		/// <summary>
		/// Returns a number of rows copied.
		/// </summary>
        public int RowsCopied
        {
            get 
			{ 
				return this.m_rowsCopied; 
			}
        }

    }
}
