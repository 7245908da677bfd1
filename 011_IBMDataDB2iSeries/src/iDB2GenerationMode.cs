/*
 * Whether a generated column is always generated or generated only by default.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2GenerationMode
    {
        Always   = 0,
        ByDefault = 1,
    }
}
