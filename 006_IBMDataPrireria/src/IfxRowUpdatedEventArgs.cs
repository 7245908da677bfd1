/*
 * Supplies row-updated event data that keeps its own copy of the statement type, and wraps the
 * constructor in trace entry and exit calls. Each trace ID packs the product, component, category
 * and function codes into one 32-bit value.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <include file='AssemblyDoc.xml'    path='docs/rowupdatedeventclass/*'/>  
  public sealed class IfxRowUpdatedEventArgs : RowUpdatedEventArgs
  {
    internal StatementType m_statementType;

    /// <include file='AssemblyDoc.xml'    path='docs/ifxrowupdatedeventargs/constructor/*'/>
    public IfxRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) : base (row, command, statementType, tableMapping)
    {
      pdApiEntry(1151);
      m_statementType = statementType;
      pdApiExit(1151);
    }

    // helper functions
    internal static UInt32 ECF_ID_PACK (UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      // The fields are ORed in at bits 27, 19 and 16, so comp must stay below 256, cat below 8 and
      // func below 65536, or their bits merge. Example: (3, 84, 3, 1151) gives 446891135.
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
