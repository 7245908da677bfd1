/*
 * Query optimization goal: the default, the first block of rows, or the full query.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2QueryOptimizeGoal
    {
        Default = 0,
        FirstBlock = 1,
        FullQuery = 2,
    }
}
