/*
 * Public DECFLOAT rounding modes numbered 0 to 6; RoundHalfEven is zero and so is this enum's
 * default value.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2DecfloatRoundingMode
    {
        RoundHalfEven = 0,
        RoundHalfUp = 1,
        RoundDown = 2,
        RoundCeiling = 3,
        RoundFloor = 4,
        RoundHalfDown = 5,
        RoundUp = 6,
    }
}
