/*
 * Holds per-value buffer pointers and sizes, byte counts, three code pages, file modes and an
 * embedded db2UCDataFileInfo. The enum below defines single bits that can be ORed together into
 * the UInt32 bit-set fields.
 */
using System;

namespace IBM.Data.DB2
{
  internal struct db2UCDataAppInfo
  {
    unsafe internal Byte* pDataBuffer;
    unsafe internal Byte* pDataLength;
    internal Int32 iConvFunction;
    internal Int32 iConv;
    internal Int32 iDataBufferSize;
    internal UInt32 uiDataLenSize;
    internal Int32 iBytesWritten;
    internal Int32 iTotalLength;
    internal UInt32 uiCharCodePage;
    internal UInt32 uiGraphicCodePage;
    internal UInt32 uiWCharCodePage;
    internal UInt32 uiFileModeCreate;
    internal UInt32 uiFileModeAppend;
    internal UInt32 uiCurFileMode;
    internal UInt32 bfFlags;
    internal UInt32 bfBoParmsFlags;
    internal SByte iNtsSb;
    internal SByte iNtsDb;
    internal SByte iBytesToNullTerm;
    /// <summary>
    /// Embedded by value, so every field of db2UCDataFileInfo adds directly to this structure's
    /// size and offsets.
    /// </summary>
    internal db2UCDataFileInfo fileInfo;
  }

  internal enum db2UCDataAppInfoFlags
  {
    DB2_UC_DATAAPPINFO_FLAG_TRUNC_WARNING       = 0x00000001,
    DB2_UC_DATAAPPINFO_FLAG_REPORT_NO_TOTAL     = 0x00000002,
    DB2_UC_DATAAPPINFO_FLAG_INTERNAL_BUFFER_BINDOUT = 0x00000004,
    DB2_UC_DATAAPPINFO_FLAG_SKIP_APP_BUFFER_BINDOUT = 0x00000008,
  }
}
