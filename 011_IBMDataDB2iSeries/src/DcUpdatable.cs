/*
 * Host codes for whether a column can be updated; apart from Unspecified (zero), values run from
 * 240 to 242.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum DcUpdatable : ushort
    {
        Unspecified = 0,
        ReadOnly = 240,
        ReadWrite = 241,
        WriteUnknown = 242,
    }
}
