/*
 * Command-property bits ORed into bfCmdProperties when DB2Command executes a statement.
 */
using System;

namespace IBM.Data.DB2
{
  [Flags]
  internal enum DB2CmdProperty
  {
    ExecNonQuery = 1,
    AbortOnOptValueChg = 8
  }
}
