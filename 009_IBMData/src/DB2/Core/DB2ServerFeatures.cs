namespace IBM.Data.DB2
{
  /// <summary>
  /// Bit positions in the server feature mask that the native connect returns
  /// (iServerSupportBitMask1); DB2Connection.ServerSupports tests bit (1 &lt;&lt; value). The DB2_SF_
  /// names are the ones the entity framework part reads; XML column support is the XML bit.
  /// </summary>
  internal enum DB2ServerFeatures
  {
    VARIABLE_LEN_TIMESTAMP = 0,
    XML = 1,
    XMLXSROBJECTID = 2,
    CHAINING = 3,
    EXTENDED_INDICATORS = 4,
    RESULTSET_AS_RETURNVALUE = 5,
    UPDATE_DEFAULT = 6,
    BIGSERIAL_AND_BIGINT = 7,
    DB2_SF_BOOLEAN_COLUMN = 8,
    DB2_SF_BINARY_COLUMN = 9,
    DB2_SF_XML_COLUMN = XML,
    DB2_SF_DATALINK_COLUMN = 10,
    DB2_SF_BIGINT_SCALAR = 11,
    DB2_SF_DECFLOAT_SCALAR = 12,
    DB2_SF_ROW_NUMBER_FUNCTION = 13,
    DB2_SF_INTERSECT_AND_EXCEPT = 14,
    DB2_SF_TIMEWITHZONE = 15
  }
}
