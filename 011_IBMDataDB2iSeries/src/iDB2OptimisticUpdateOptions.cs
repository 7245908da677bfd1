/*
 * Starts at 1, so a zero value matches no named member.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum iDB2OptimisticUpdateOptions
    {
        Return = 1,
        ReturnOnlyIfGranularityGuaranteed = 2,
    }
}
