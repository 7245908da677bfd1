using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Both a 16-bit and a 32-bit filename length pointer exist, so callers can fill whichever width
  /// applies.
  /// </summary>
  internal struct db2UCDataFileInfo
  {
    unsafe internal Byte* pFileName;
    unsafe internal Int16* pi16FileNameLength;
    unsafe internal Int32* pi32FileNameLength;

    unsafe internal UInt32* pFileOptions;

    internal UInt32 iMaxFileNameLength;
    unsafe internal Int64* pi64Offset;
    unsafe internal UInt32* pui32DataLength;
    // Total data length written including any headers when file options include header information
    internal UInt32 uiTotalBytesWritten;
  }

  /// <summary>
  /// Two 32-bit values kept in order as one inline pair.
  /// </summary>
  internal struct db2UCDataFileMode
  {
    internal UInt32 element0;
    internal UInt32 element1;
  }
}
