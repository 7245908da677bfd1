/*
 * Numbers the managed value kinds from 0 to 22 without gaps, with Invalid as the starting value.
 */
using System;

namespace IBM.Data.DB2
{
  #region Enumerated Types
  internal enum DWTypes
  {
    Invalid              = 0, // to start out with

    /// <summary>
    /// Values 1 to 5 match DB2Type SmallInt through Double, but from 6 on the two enums differ, so
    /// casting one to the other is not safe.
    /// </summary>
    Int16                = 1,
    Int32                = 2,
    Int64                = 3,

    Single               = 4,
    Double               = 5,

    DateTime             = 6,
    TimeSpan             = 7,

    String               = 8,

    Bytes                = 9,

    XmlBytes             = 10,
    CharacterStream      = 11,
    BinaryStream         = 12,
    XmlStream            = 13,
    DB2Decimal           = 14,
    DB2DecimalFloat      = 15,
    DB2TimeStamp         = 16,
    DB2Xml               = 17,
    DB2Real370           = 18,
    RowId                = 19,
    DB2TimeStampExt      = 20,
    DB2TimeStampOffset   = 21,
    DateTimeOffset       = 22,
  };
  #endregion
}
