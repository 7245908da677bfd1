/*
 * Carries a row-updating event for the DB2 provider, exposing the command as DB2Command for both
 * reading and replacing. Its constructor writes only a trace entry and exit around an empty body.
 * The static trace helpers and constants repeat those of DB2RowUpdatedEventArgs. They build a
 * 32-bit ID from product, component, category and function code through NMP_API_ID or NMP_FNC_ID
 * and ECF_ID_PACK, and hand it to DB2Trace. Only function code 1754 is used inside this class.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <include file='AssemblyDoc.xml'    path='docs/rowupdatingeventclass/*'/>  
  public sealed class DB2RowUpdatingEventArgs : RowUpdatingEventArgs
  {
    /// <include file='AssemblyDoc.xml'    path='docs/db2rowupdatingeventargs/constructor/*'/>
    public DB2RowUpdatingEventArgs (DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping): base (row, command, statementType, tableMapping)
    {
      // The base constructor has already stored row, command, statement type and mapping, so the
      // entry and exit records come after that work rather than around it.
      pdApiEntry (1754);
      pdApiExit (1754);
    }

    /// <include file='AssemblyDoc.xml'    path='docs/db2rowupdatingeventargs/command/*'/>
    public new DB2Command Command 
    {
      // The new modifier hides the base Command, so a caller using a RowUpdatingEventArgs
      // reference reads and writes the IDbCommand version and bypasses this cast.
      get
      {
        // Returns null when the base command is null, and throws InvalidCastException if another
        // IDbCommand type was set through the base property.
        return (DB2Command) base.Command;
      }
      // Accepts only DB2Command or null, so a value set here always casts back cleanly in the
      // getter.
      set
      {
        // Stores into the base class, so code reading the base IDbCommand property sees this same
        // object.
        base.Command = value;
      }
    }

    // helper functions
    internal static UInt32 ECF_ID_PACK (UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      // Packs prod from bit 27, comp from bit 19, cat from bit 16 and func in the low bits. For
      // example, prod 3, comp 84, cat 3 and func 1754 give 0x18000000 | 0x2A00000 | 0x30000 |
      // 0x6DA = 0x1AA306DA. A func of 65536 or more would spill into the cat bits.
      return (UInt32)( (prod << 27) | (comp << 19) | (cat << 16) | func);
    }

    // obtain an API trace ID given function code
    internal static UInt32 NMP_API_ID (UInt32 fnc)
    {
      // The external-API category 3 is what sets bits 16 and 17 in every ID built here.
      return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    // obtain a function trace ID given function code
    internal static UInt32 NMP_FNC_ID (UInt32 fnc)
    {
      // The internal-API category 2 sets only bit 17, so an internal ID and an external ID for the
      // same function code differ in bit 16 alone.
      return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Each call recomputes the packed ID from the static fields rather than caching it.
    /// </summary>
    internal static void pdApiEntry (UInt32 fnc)
    {
      DB2Trace.PDEntry (NMP_API_ID (fnc));
    }

    /// <summary>
    /// The numbered entry variants take one type, size and object triple per traced value, with the
    /// digit giving how many triples.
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

    /// <summary>
    /// Writes a return code of 0 whatever the traced work returned; callers with a real code use
    /// pdApiExitRC.
    /// </summary>
    internal static void pdApiExit (UInt32 fnc)
    {
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_API_ID (fnc), 0, e);
    }

    /// <summary>
    /// Passes rc through unchanged, alongside the same zero UInt64 the other exit helpers pass.
    /// </summary>
    internal static void pdApiExitRC (UInt32 fnc, Int32 rc)
    {
      UInt64 e = 0;
      DB2Trace.PDExit (NMP_API_ID (fnc), rc, e);
    }

    /// <summary>
    /// Adds one traced value after the return code, in the same triple form the entry helpers use.
    /// </summary>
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
      // A bare probe: the string type code with size 0 and an empty string stand in for a payload.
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
      // Marks a probe with the literal "PROBE ONLY" where the Api form passes an empty string.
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
    /// Static and writable, so any assignment to it changes the product field for every trace ID
    /// built afterwards by this class.
    /// </summary>
    internal static UInt32 PROD_DB2 = 3;
    internal static UInt32 SQLT_NMP = 84;
    /// <summary>
    /// These values match the literal shifts 16, 19 and 27 in ECF_ID_PACK, which does not read
    /// these fields, so a layout change has to be made in both places.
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
