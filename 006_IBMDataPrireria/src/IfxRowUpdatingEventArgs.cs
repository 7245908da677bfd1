/*
 * Supplies row-updating event data, adding only trace entry and exit calls with function code 1754
 * around the base constructor. Its trace ID helpers pack product, component, category and function
 * codes into one 32-bit value, as the row-updated event data does.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <include file='AssemblyDoc.xml'    path='docs/rowupdatingeventclass/*'/>  
  public sealed class IfxRowUpdatingEventArgs : RowUpdatingEventArgs
  {
    /// <include file='AssemblyDoc.xml'    path='docs/ifxrowupdatingeventargs/constructor/*'/>
    public IfxRowUpdatingEventArgs (DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping): base (row, command, statementType, tableMapping)
    {
      pdApiEntry (1754);
      pdApiExit (1754);
    }

    // helper functions
    internal static UInt32 ECF_ID_PACK (UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      // Example: (3, 84, 3, 1754) gives 446891738, since 3<<27 is 402653184, 84<<19 is 44040192
      // and 3<<16 is 196608.
      return (UInt32)( (prod << 27) | (comp << 19) | (cat << 16) | func);
    }

    // obtain an API trace ID given function code
    internal static UInt32 NMP_API_ID (UInt32 fnc)
    {
      return ECF_ID_PACK (PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    internal static void pdApiEntry (UInt32 fnc)
    {
      IfxTrace.PDEntry (NMP_API_ID (fnc));
    }

    internal static void pdApiExit (UInt32 fnc)
    {
      UInt64 e = 0;
      IfxTrace.PDExit (NMP_API_ID (fnc), 0, e);
    }

    // global variables
    internal static UInt32 ECF_ID_CAT_EXTERNAL_API = 3;
    internal static UInt32 PROD_ID = 3;
    internal static UInt32 SQLT_NMP = 84;
  }
}
