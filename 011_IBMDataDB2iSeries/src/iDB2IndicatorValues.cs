/*
 * Zero means not null; negative codes mark kinds of null as well as Default and Unassigned;
 * DoNotSet is the only positive code.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum iDB2IndicatorValues
    {
        NotNull = 0,
        Null = -1,
        Null2 = -2,
        Null3 = -3,
        Null4 = -4,
        Default = -5,
        Null5 = -6,
        Unassigned = -7,
        DoNotSet = 2,
    }
}
