/*
 * Public options for concurrent access resolution, with Default as zero.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2ConcurrentAccessResolution
    {
        Default = 0,
        UseCurrentlyCommitted = 1,
        WaitForOutcome = 2,
        SkipLockedData = 3,
    }
}
