namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// Provider types of the columns and parameters; each member names the iDB2 structure that
    /// holds its values.
    /// </summary>
    public enum iDB2DbType
    {
        iDB2BigInt,
        iDB2Binary,
        iDB2Blob,
        iDB2Char,
        iDB2CharBitData,
        iDB2Clob,
        iDB2DataLink,
        iDB2Date,
        iDB2DbClob,
        iDB2Decimal,
        iDB2Double,
        iDB2Graphic,
        iDB2Integer,
        iDB2Numeric,
        iDB2Real,
        iDB2Rowid,
        iDB2SmallInt,
        iDB2Time,
        iDB2TimeStamp,
        iDB2VarBinary,
        iDB2VarChar,
        iDB2VarCharBitData,
        iDB2VarGraphic,
        iDB2Xml,
        iDB2DecFloat16,
        iDB2DecFloat34,
        iDB2Boolean,
    }
}
