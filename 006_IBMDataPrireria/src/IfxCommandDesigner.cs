using System.ComponentModel.Design;

namespace IBM.Data.Prireria
{
  // The design-time designer named by IfxCommand's [Designer] attribute; it adds nothing to ComponentDesigner.
  internal sealed class IfxCommandDesigner : ComponentDesigner
  {
  }

  // Positions in IfxCommand.RowsToSkipAndLimit: the SKIP count and the LIMIT (FIRST) count, each
  // a number or the name of a parameter ("@...") holding it.
  internal enum IfxRowsToSkipAndLimit
  {
    RowsToSkip = 0,
    RowsToLimit = 1
  }
}
