/*
 * Host codes for column searchability; apart from Unspecified (zero), values run from 240 to 243.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum DcSearchable : ushort
    {
        Unspecified = 0,
        Never = 240,
        OnlyWithLike = 241,
        AllExceptLike = 242,
        Always = 243,
    }
}
