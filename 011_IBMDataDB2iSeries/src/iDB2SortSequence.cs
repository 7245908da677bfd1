/*
 * Sort sequence choices; Hex is zero and so is this enum's default value.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2SortSequence
    {
        Hex = 0,
        SharedWeight = 1,
        UniqueWeight = 2,
        UserSpecified = 3,
    }
}
