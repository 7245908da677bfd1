/*
 * Numeric SQL type codes, stored in the hostType field of MpDcData and in the sqlType and
 * xmlLocatorType fields of MpDcHostColumnInfo. Nearly every type comes as a pair: an even code and
 * the next odd code, which is the even one with the CWBDC_SQLNullCapable bit set.
 * CWBDC_SQLInvalidType, at 8, stands outside this pairing and outside the range of real type
 * codes.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum DcSqlTypes : short
    {
        /// <summary>
        /// The low bit marks the NC variant of a type. For example, 384 | 1 = 385 gives
        /// CWBDC_SQLDateNC, and clearing that bit on any NC member gives back its base type.
        /// </summary>
        CWBDC_SQLNullCapable          = 1,
        CWBDC_SQLDate                 = 384,
        CWBDC_SQLDateNC               = 385,
        CWBDC_SQLTime                 = 388,
        CWBDC_SQLTimeNC               = 389,
        CWBDC_SQLTimeStamp            = 392,
        CWBDC_SQLTimeStampNC          = 393,
        CWBDC_SQLVarDataLink          = 396,
        CWBDC_SQLVarDataLinkNC        = 397,
        CWBDC_SQLBLOB                 = 404,
        CWBDC_SQLBLOBNC               = 405,
        CWBDC_SQLCLOB                 = 408,
        CWBDC_SQLCLOBNC               = 409,
        CWBDC_SQLDBCLOB               = 412,
        CWBDC_SQLDBCLOBNC             = 413,
        CWBDC_SQLVaryingString        = 448,
        CWBDC_SQLVaryingStringNC      = 449,
        CWBDC_SQLString               = 452,
        CWBDC_SQLStringNC             = 453,
        CWBDC_SQLLongVaryingString    = 456,
        CWBDC_SQLLongVaryingStringNC  = 457,
        CWBDC_SQLVaryingGraphic       = 464,
        CWBDC_SQLVaryingGraphicNC     = 465,
        CWBDC_SQLGraphic              = 468,
        CWBDC_SQLGraphicNC            = 469,
        CWBDC_SQLLongVaryingGraphic   = 472,
        CWBDC_SQLLongVaryingGraphicNC = 473,
        CWBDC_SQLFloat                = 480,
        CWBDC_SQLFloatNC              = 481,
        CWBDC_SQLPacked               = 484,
        CWBDC_SQLPackedNC             = 485,
        CWBDC_SQLZoned                = 488,
        CWBDC_SQLZonedNC              = 489,
        CWBDC_SQLBigInt               = 492,
        CWBDC_SQLBigIntNC             = 493,
        CWBDC_SQLLargeInt             = 496,
        CWBDC_SQLLargeIntNC           = 497,
        CWBDC_SQLSmallInt             = 500,
        CWBDC_SQLSmallIntNC           = 501,
        CWBDC_SQLRowId                = 904,
        CWBDC_SQLRowIdNC              = 905,
        CWBDC_SQLVaryingBinary        = 908,
        CWBDC_SQLVaryingBinaryNC      = 909,
        CWBDC_SQLBinary               = 912,
        CWBDC_SQLBinaryNC             = 913,

        /// <summary>
        /// Locator codes for BLOB, CLOB and DBCLOB values follow the same even/odd pairing, four
        /// apart.
        /// </summary>
        CWBDC_SQLBLOBLocator          = 960,
        CWBDC_SQLBLOBLocatorNC        = 961,
        CWBDC_SQLCLOBLocator          = 964,
        CWBDC_SQLCLOBLocatorNC        = 965,
        CWBDC_SQLDBCLOBLocator        = 968,
        CWBDC_SQLDBCLOBLocatorNC      = 969,

        CWBDC_SQLDecFloat             = 996,
        CWBDC_SQLDecFloatNC           = 997,
        
        /// <summary>
        /// These come after the DecFloat pair yet have lower values; the order of declaration has
        /// no effect on an enum member's value.
        /// </summary>
        CWBDC_SQLXML                  = 988,
        CWBDC_SQLXMLNC                = 989,
        
        /// <summary>
        /// Codes of 2436 and above still fit the short underlying type, whose limit is 32767.
        /// </summary>
        CWBDC_SQLBoolean              = 2436,
        CWBDC_SQLBooleanNC            = 2437,

        CWBDC_SQLXMLLocator           = 2452,
        CWBDC_SQLXMLLocatorNC         = 2453,

        // Used internally if the type is invalid    
        CWBDC_SQLInvalidType         = 8,
    }
}
