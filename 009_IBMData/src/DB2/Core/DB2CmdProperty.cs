using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Single-bit flags that may be combined.
  /// </summary>
  [Flags]
  internal enum DB2CmdProperty
  {
    ExecNonQuery = 1,
    ExecReader = 2,
    Prepared = 4,
    AbortOnOptValueChg = 8
  }
}
