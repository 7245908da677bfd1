/*
 * Whether hexadecimal literals are parsed as character data or as binary data.
 */
namespace IBM.Data.DB2.iSeries
{
    public enum iDB2HexParseOption
    {
        Character = 0,
        Binary = 1,
    }
}
