/*
 * Holds the state of one source value: its row and column position, buffer pointers, 64-bit byte
 * counts and an embedded conversion block stored by value. The flag enum below defines single bits
 * that can be combined into a UInt32 such as bfFlags.
 */
using System;

namespace IBM.Data.DB2
{
  internal struct db2UCDataSourceInfo
  {
    unsafe internal Byte* pFirstCDB;
    unsafe internal Byte* pLastCDB;
    unsafe internal Byte* pXMLDecl;
    internal Int32 iXMLDeclLength;
    internal Int32 iRow;
    internal Int32 iCol;
    internal db2UCDataPrgRef prgRef;
    /// <summary>
    /// The lengths and received-byte counts are Int64, so sizes beyond the Int32 range fit.
    /// </summary>
    internal Int64 iSourceLength;
    internal Int64 iSourceBytesReceived;
    internal Int64 iConvertedSourceLength;
    internal UInt32 bfFlags;
    internal Byte uiMode;
    internal Sqlocvcbx convCB;
  }

  internal enum db2UCDataSourceInfoFlags
  {
    DB2_UC_DATASOURCEINFO_FLAG_BUFFER_CSM               = 0x00000001,
    DB2_UC_DATASOURCEINFO_FLAG_PROCESSED                = 0x00000002,
    DB2_UC_DATASOURCEINFO_FLAG_ZERO_LENGTH              = 0x00000004,
    DB2_UC_DATASOURCEINFO_FLAG_NULL_VALUE               = 0x00000008,
    DB2_UC_DATASOURCEINFO_FLAG_BUFFER_EXCESS_DATA       = 0x00000010,
    DB2_UC_DATASOURCEINFO_FLAG_PRGREF_FREED             = 0x00000020,
    DB2_UC_DATASOURCEINFO_FLAG_COLUMN_NOT_BOUND         = 0x00000040,
    DB2_UC_DATASOURCEINFO_FLAG_PRGREF_LAST_CHUNK_RETURNED = 0x00000080,
  }
}
