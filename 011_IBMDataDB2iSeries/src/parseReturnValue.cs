namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// Zero means success, and any other value names the part of the connection string that failed.
    /// </summary>
    internal enum parseReturnValue
    {
        /// <summary>
        /// The parse was successful.
        /// </summary>
        noError              = 0,

        /// <summary>
        /// Invalid name part (in the connection string).
        /// </summary>
        invalidPropertyName  = 1,

        /// <summary>
        /// Invalid value part (in the connection string).
        /// </summary>
        invalidPropertyValue = 2
    }
}
