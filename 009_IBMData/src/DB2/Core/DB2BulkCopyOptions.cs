using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Single-bit options of DB2BulkCopy.
  /// </summary>
  [Flags]
  public enum DB2BulkCopyOptions
  {
    KeepIdentity = 1 << 0,
    TableLock = 1 << 1,
    Truncate = 1 << 2
  }
}
