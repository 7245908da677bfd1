/*
 * SQL naming is zero, so it is this enum's default value.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2NamingConvention
    {
        SQL = 0,
        System = 1
    }
}
