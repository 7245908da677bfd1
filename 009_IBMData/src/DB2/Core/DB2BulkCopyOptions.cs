using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Single-bit options of DB2BulkCopy, with Default at zero meaning none.
  /// </summary>
  [Flags]
  public enum DB2BulkCopyOptions
  {
    Default = 0,
    KeepIdentity = 1 << 0,
    TableLock = 1 << 1,
    Truncate = 1 << 2
  }
}
