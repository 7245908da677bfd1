/*
 * The values are powers of two, so options can be combined bitwise; for example, StartDebug |
 * TraceJob = 10. Default is zero.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2TraceOptions
    {
        Default                 = 0,
        DatabaseMonitor         = 1,
        StartDebug              = 2,
        PrintJoblog             = 4,
        TraceJob                = 8,
        TraceDatabaseServer     = 16,
    }
}
