/*
 * Carries a row-updated event for the DB2 provider and writes trace records around its own work.
 * The constructor and the DB2Errors getter bracket their work with pdApiEntry and pdApiExit. These
 * turn a small function code into a packed 32-bit trace ID through NMP_API_ID and ECF_ID_PACK,
 * then hand it to DB2Trace. The pdFnc entry, exit and data helpers use NMP_FNC_ID instead, which
 * packs category 2 where the Api helpers pack 3. All helpers and constants are static, so every
 * instance and every caller in the assembly shares one ID layout.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <include file='AssemblyDoc.xml'    path='docs/rowupdatedeventclass/*'/>  
  public sealed class DB2RowUpdatedEventArgs : RowUpdatedEventArgs
  {
    /// <summary>
    /// Holds the statement type passed to the constructor, next to the copy the base
    /// RowUpdatedEventArgs keeps; nothing in this class reads it after the constructor sets it.
    /// </summary>
    internal StatementType m_statementType;

    /// <include file='AssemblyDoc.xml'    path='docs/db2rowupdatedeventargs/constructor/*'/>
    public DB2RowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) : base (row, command, statementType, tableMapping)
    {
      // The base constructor has already run by this point, since C# runs the base(...) call
      // before the body, so row, command and mapping are stored before the entry record is
      // written.
      pdApiEntry(1151);
      // Entry comes before this store and exit after it, so the pair of trace records brackets
      // exactly this one assignment.
      m_statementType = statementType;
      pdApiExit(1151);
    }

    /// <include file='AssemblyDoc.xml'    path='docs/db2rowupdatedeventargs/command/*'/>
    public new DB2Command Command 
    {
      // Because the property is declared with new, it hides rather than overrides the base
      // Command, and code holding a RowUpdatedEventArgs reference still gets the base IDbCommand.
      get
      {
        // A null base command casts to null, while a command of any other IDbCommand type makes
        // this cast throw InvalidCastException.
        return (DB2Command) base.Command;
      }
    }

    /// <include file='AssemblyDoc.xml'    path='docs/db2rowupdatedeventargs/db2errors/*'/>
    public DB2ErrorCollection DB2Errors
    {
      get
      {
        // Entry and exit (function code 1152) are both written before any work is done.
        pdApiEntry (1152);
      	pdApiExit (1152);
        // Errors is null when the row update raised no exception, and the property then returns
        // null. If Errors holds an exception that is not a DB2Exception, null is returned as well.
        if (Errors is DB2Exception && ((DB2Exception) Errors).Errors != null)
        {
          // The error list is read twice through two casts of the same Errors object, once for the
          // null test and once for the return.
          return ((DB2Exception)Errors).Errors;
        }
        // Null is returned when there is no exception, when it is not a DB2Exception, and when the
        // DB2Exception has no error list, so callers must check for null.
        return null;
      }
    }

    // helper functions
    internal static UInt32 ECF_ID_PACK (UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      // Packs four fields into one ID: prod in bits 27 and up, comp in bits 19 to 26, cat in bits
      // 16 to 18, and func in the low 16 bits. Fields do not overlap only while func stays below
      // 65536, cat below 8 and comp below 256. For example, NMP_API_ID(1151) gives 0x18000000 |
      // 0x2A00000 | 0x30000 | 0x47F = 0x1AA3047F.
      return (UInt32)( (prod << 27) | (comp << 19) | (cat << 16) | func);
    }

    // obtain an API trace ID given function code
    internal static UInt32 NMP_API_ID (UInt32 fnc)
    {
      // Fills the fixed fields from the static constants below, so only the function code varies
      // between calls.
      return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    // obtain a function trace ID given function code
    internal static UInt32 NMP_FNC_ID (UInt32 fnc)
    {
      // Differs from NMP_API_ID only in packing ECF_ID_CAT_INTERNAL_API (2) instead of
      // ECF_ID_CAT_EXTERNAL_API (3).
      return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Pairs with pdApiExit using the same code, as the constructor and DB2Errors do with 1151 and
    /// 1152.
    /// </summary>
    internal static void pdApiEntry (UInt32 fnc)
    {
      DB2Trace.PDEntry (NMP_API_ID (fnc));
    }

    /// <summary>
    /// Each traced value in these numbered variants is passed as a triple of a type code, a size
    /// and the object. pdApiData shows PD_TYPE_STRING used as such a type code.
    /// </summary>
    internal static void pdApiEntry1 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1)
    {
      DB2Trace.PDEntry1 (NMP_API_ID (fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
    {
      DB2Trace.PDEntry2 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
    {
      DB2Trace.PDEntry3 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
    {
      DB2Trace.PDEntry4 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdApiEntry5 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5)
    {
      DB2Trace.PDEntry5 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdApiEntry7 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5, UInt32 t6, Int32 s6, Object d6, UInt32 t7, Int32 s7, Object d7)
    {
      DB2Trace.PDEntry7 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit (UInt32 fnc)
    {
      // The exit helpers pass zero in this UInt64 slot on every call.
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_API_ID (fnc), 0, e);
    }

    /// <summary>
    /// Unlike pdApiExit, which always records a return code of 0, this passes the caller's rc
    /// through.
    /// </summary>
    internal static void pdApiExitRC (UInt32 fnc, Int32 rc)
    {
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_API_ID (fnc), rc, e);
    }

    internal static void pdApiExit1 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1)
    {
      UInt64 e = 0;
      DB2Trace.PDExit1 (NMP_API_ID (fnc), rc, e, t1, s1, d1);
    }

    internal static void pdApiExit2 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
    {
      UInt64 e = 0;
      DB2Trace.PDExit2 (NMP_API_ID (fnc), rc, e, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
    {
      UInt64 e = 0;
      DB2Trace.PDExit3 (NMP_API_ID (fnc), rc, e, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData (UInt32 fnc, UInt32 probe)
    {
      // Records a probe point with a string-typed, zero-size value and no real payload.
      DB2Trace.PDData1 (NMP_API_ID (fnc), probe, PD_TYPE_STRING, 0, String.Empty);
    }

    internal static void pdApiData1 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1 (NMP_API_ID (fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2 (NMP_API_ID (fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3 (NMP_API_ID (fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData4 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4 (NMP_API_ID (fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncEntry (UInt32 fnc)
    {
      DB2Trace.PDEntry (NMP_FNC_ID (fnc));
    }

    internal static void pdFncEntry1 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1)
    {
      DB2Trace.PDEntry1 (NMP_FNC_ID (fnc), t1, s1, oData1);
    }

    internal static void pdFncEntry2 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2)
    {
      DB2Trace.PDEntry2 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3)
    {
      DB2Trace.PDEntry3 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3, UInt32 t4, Int32 s4, Object oData4)
    {
      DB2Trace.PDEntry4 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    internal static void pdFncEntry5 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3, UInt32 t4, Int32 s4, Object oData4, UInt32 t5, Int32 s5, Object oData5)
    {
      DB2Trace.PDEntry5 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    internal static void pdFncExit (UInt32 fnc)
    {
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_FNC_ID (fnc), 0, e);
    }

    internal static void pdFncExitRC (UInt32 fnc, Int32 rc)
    {
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_FNC_ID (fnc), rc, e);
    }

    internal static void pdFncExit1 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1)
    {
      UInt64 e = 0;
      DB2Trace.PDExit1 (NMP_FNC_ID (fnc), rc, e, t1, s1, d1);
    }

    internal static void pdFncExit2 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
    {
      UInt64 e = 0;
      DB2Trace.PDExit2 (NMP_FNC_ID (fnc), rc, e, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3 (UInt32 fnc, Int32 rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
    {
      UInt64 e = 0;
      DB2Trace.PDExit3 (NMP_FNC_ID (fnc), rc, e, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData (UInt32 fnc, UInt32 probe)
    {
      // The Fnc form of the bare probe passes the literal "PROBE ONLY" as its value, where
      // pdApiData passes an empty string.
      DB2Trace.PDData1 (NMP_FNC_ID (fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1 (NMP_FNC_ID (fnc), probe, t1, s1, d1);
    }

    internal static void pdFncData2 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2 (NMP_FNC_ID (fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3 (NMP_FNC_ID (fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData4 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4 (NMP_FNC_ID (fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncData5 (UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5)
    {
      DB2Trace.PDData5 (NMP_FNC_ID (fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace (UInt32 fnc, UInt32 probe)
    {
      DB2Trace.PDStackTrace (NMP_API_ID (fnc), probe);
    }

    internal static void pdTraceCodePath (UInt32 nbit)
    {
    }

    // global variables
    internal static UInt32 ECF_ID_CAT_INTERNAL_API = 2, ECF_ID_CAT_EXTERNAL_API = 3;
    /// <summary>
    /// These fields are static but not readonly, so an assignment anywhere in the assembly changes
    /// the IDs of every later trace call made through this class.
    /// </summary>
    internal static UInt32 PROD_DB2 = 3;
    internal static UInt32 SQLT_NMP = 84;
    /// <summary>
    /// The same 16, 19 and 27 are written as literals inside ECF_ID_PACK, so a change to the layout
    /// must be made in both places.
    /// </summary>
    internal static UInt32 ECF_ID_CAT_SHIFT = 16, ECF_ID_COMP_SHIFT = 19, ECF_ID_PROD_SHIFT = 27;
    // Data Types
    internal static UInt32 PD_TYPE_BOOL = 34,
      PD_TYPE_STRING = 6,
      PD_TYPE_SINT = 13,
      PD_TYPE_UINT = 3,
      PD_TYPE_PTR = 1,
      PD_TYPE_HEXDUMP = 4,
      PD_TYPE_DECIMAL = 35,
      PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
  }
}
