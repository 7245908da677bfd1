using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Bits DB2ResultSet passes in DB2ExecResultSetParameters.bfCommandBehavior: the statement
  /// concentrator setting of the command when it differs from the one already in force. They
  /// follow the command property bits (ExecNonQuery 1 ... 8) so that both can share the field.
  /// </summary>
  [Flags]
  internal enum DB2ResultSetCmdProperty
  {
    StatementConcentrator_OFF = 16,
    StatementConcentrator_LITERALS = 32
  }
}
