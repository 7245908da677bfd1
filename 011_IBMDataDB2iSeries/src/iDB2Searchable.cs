/*
 * Public searchability values; their numbering differs from DcSearchable, whose codes start at
 * 240.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2Searchable
    {
        Never           = 0,
        AllExceptLike   = 1,
        Always          = 2,
        OnlyWithLike    = 3
    }
}
