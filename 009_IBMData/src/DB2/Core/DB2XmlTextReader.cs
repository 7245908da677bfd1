/*
 * Reads XML from a DB2Stream or DB2TextReader by handing it to the XmlTextReader base, which does
 * all the parsing, and logs each constructor's start and end through DB2Trace. The other members
 * are static tracing helpers. Each one builds a 32-bit event ID with ECF_ID_PACK from the product,
 * component and category constants plus a function number from the caller, then forwards that ID
 * and its typed data to the matching DB2Trace method. The pdFnc entry, exit and data helpers tag
 * events with the internal-API category, and all pdApi helpers use the external-API category.
 * Every exit helper reports an elapsed time of zero.
 */
using System;
using System.Xml;
using System.IO;

namespace IBM.Data.DB2
{
  //---------------------------------------------------------------------------
  // class DB2XmlTextReader
  //
  // XML Reader - This class reads XML and returns data in a row set.
  //
  // This class is used by the Adapter NET layer to return the XML in result
  // sets.
  //
  // This class reads the XML pointed to by the DB2Stream or System.IO.TextReader
  // object.  The DB2XmlTextReader expects well-formed and valid XML in the database.
  //
  // This class derives from System.Xml.XmlTextReader.  Read, GetAttribute, etc.
  // are not overridden; the implementation of those methods is the one of the
  // base System.Xml.XmlTextReader class.
  //---------------------------------------------------------------------------
  internal sealed class DB2XmlTextReader : XmlTextReader
  {
    // constructors
    internal DB2XmlTextReader(DB2Stream stream)
      : base((Stream)stream)
    {
      // The base constructor runs first, and the (Stream) cast picks its Stream overload. So this
      // entry record is written only after XmlTextReader has accepted the stream; if that
      // constructor throws, no entry or exit is logged. Entry and exit come back to back because
      // the body does nothing else, and both use function number 295 so the trace can pair them.
      pdFncEntry(295u);
      pdFncExit(295u);
    }


    /// <summary>
    /// Same pattern as the stream constructor, but with function number 296 so the two constructors
    /// can be told apart in a trace.
    /// </summary>
    internal DB2XmlTextReader(DB2TextReader treader)
      : base(treader)
    {
      pdFncEntry(296u);
      pdFncExit(296u);
    }

    /// <summary>
    /// Category values are placed at bit 16 of an event ID. NMP_FNC_ID uses the internal-API value
    /// 2 and NMP_API_ID uses the external-API value 3.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    /// <summary>
    /// NMP_API_ID and NMP_FNC_ID both pass PROD_DB2 and SQLT_NMP, so every ID this class builds
    /// shares the same product and component fields; only the category and the function number
    /// vary.
    /// </summary>
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;
    // ECF ID Shifts
    internal static uint ECF_ID_CAT_SHIFT = 16;
    /// <summary>
    /// The shifts set the ID layout: function number in bits 0–15, category in bits 16–18,
    /// component in bits 19–26 and product from bit 27 up. These are mutable statics read at every
    /// ECF_ID_PACK call, so changing one changes every ID built afterwards.
    /// </summary>
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    // PD types
    internal static uint PD_TYPE_BOOL = 34;
    /// <summary>
    /// These type codes go in the t arguments of the data helpers to tell DB2Trace what kind of
    /// datum follows. pdFncData and pdApiData use PD_TYPE_STRING for their fixed payload.
    /// </summary>
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;

    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00003u;


    // Common Trace Helper Functions
    internal static uint NMP_API_ID(uint fnc)
    {
      // For the same function number, an ID from this method differs from NMP_FNC_ID only in bits
      // 16–18, which hold 3 here instead of 2.
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc));
    }

    internal static uint NMP_FNC_ID(uint fnc)
    {
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc));
    }

    /// <summary>
    /// The fields are combined with OR, not addition, so each value must fit its slot: func below
    /// 65536, cat below 8, comp below 256. Otherwise its high bits merge into the next field
    /// without any error. Example: NMP_FNC_ID(295) gives 295 | (2 &lt;&lt; 16) | (84 &lt;&lt; 19) |
    /// (3 &lt;&lt; 27) = 0x127 | 0x20000 | 0x2A00000 | 0x18000000 = 0x1AA20127.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      // The shift amounts are stored as uint, but C# shift counts must be int, hence the casts. A
      // uint left shift drops bits pushed past bit 31, so a prod above 31 loses its high bits.
      return (func | (cat << (int)ECF_ID_CAT_SHIFT) |
        (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT));
    }

    // Internal API
    internal static void pdFncEntry(uint fnc)
    {
      // Each pdFnc entry helper wraps the function number with NMP_FNC_ID, so callers pass only
      // the small per-function number, such as 295, and never a packed ID.
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    /// <summary>
    /// The numbered entry, exit and data variants take one triple per traced value: a type code
    /// such as PD_TYPE_STRING, an s value and the object. They hand these to DB2Trace in the same
    /// order.
    /// </summary>
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    internal static void pdFncEntry2(uint fnc,
                                     uint t1, int s1, Object oData1,
                                     uint t2, int s2, Object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3(uint fnc,
                                     uint t1, int s1, Object oData1,
                                     uint t2, int s2, Object oData2,
                                     uint t3, int s3, Object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4(uint fnc,
                                     uint t1, int s1, Object oData1,
                                     uint t2, int s2, Object oData2,
                                     uint t3, int s3, Object oData3,
                                     uint t4, int s4, Object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                       t1, s1, oData1, t2, s2, oData2,
                       t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5(uint fnc,
                                     uint t1, int s1, Object oData1,
                                     uint t2, int s2, Object oData2,
                                     uint t3, int s3, Object oData3,
                                     uint t4, int s4, Object oData4,
                                     uint t5, int s5, Object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                        t1, s1, oData1, t2, s2, oData2,
                        t3, s3, oData3, t4, s4, oData4,
                        t5, s5, oData5);
    }

    internal static void pdFncExit(uint fnc)
    {
      // Elapsed time is not measured here, so each exit record carries 0. pdFncExit also reports
      // return code 0, while pdFncExitRC passes on the caller's rc.
      const ulong elapsed = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, elapsed);
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, elapsed);
    }

    /// <summary>
    /// The exit variants that carry data take rc before the typed triples, matching DB2Trace's
    /// order of ID, rc, elapsed time, then data.
    /// </summary>
    internal static void pdFncExit1(uint fnc, int rc,
                                    uint t1, int s1, Object d1)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, elapsed, t1, s1, d1);
    }

    internal static void pdFncExit2(uint fnc, int rc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, elapsed,
                       t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3(uint fnc, int rc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, elapsed,
                       t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData(uint fnc, uint probe)
    {
      // Logs a probe point with a fixed string, so a reached location shows in the trace without
      // any caller data. The probe number tells several points within one function apart.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, Object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdFncData2(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2,
                       t3, s3, d3);
    }

    internal static void pdFncData4(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3,
                                    uint t4, int s4, Object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2,
                       t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncData5(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3,
                                    uint t4, int s4, Object d4,
                                    uint t5, int s5, Object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
                       t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    // Public API

    internal static void pdApiEntry(uint fnc)
    {
      // The pdApi helpers mirror the pdFnc ones but pack with NMP_API_ID, so their records carry
      // the external-API category value 3.
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, Object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3(uint fnc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4(uint fnc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3,
                                    uint t4, int s4, Object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3,
                        t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc,
                                     uint t1, int s1, Object d1,
                                     uint t2, int s2, Object d2,
                                     uint t3, int s3, Object d3,
                                     uint t4, int s4, Object d4,
                                     uint t5, int s5, Object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3,
                        t4, s4, d4, t5, s5, d5);
    }

    /// <summary>
    /// This is the only seven-value entry helper; it passes all seven triples in order to
    /// DB2Trace.PDEntry7.
    /// </summary>
    internal static void pdApiEntry7(uint fnc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3,
                                    uint t4, int s4, Object d4,
                                    uint t5, int s5, Object d5,
                                    uint t6, int s6, Object d6,
                                    uint t7, int s7, Object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3,
                        t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(uint fnc)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, elapsed);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, elapsed);
    }

    internal static void pdApiExit1(uint fnc, int rc,
                                    uint t1, int s1, Object d1)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, elapsed, t1, s1, d1);
    }

    internal static void pdApiExit2(uint fnc, int rc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, elapsed,
                       t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3(uint fnc, int rc,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3)
    {
      const ulong elapsed = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, elapsed,
                       t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }


    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
    }

    internal static void pdApiData1(uint fnc, uint probe,
                                    uint t1, int s1, Object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2,
                       t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc, uint probe,
                                    uint t1, int s1, Object d1,
                                    uint t2, int s2, Object d2,
                                    uint t3, int s3, Object d3,
                                    uint t4, int s4, Object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2,
                       t3, s3, d3, t4, s4, d4);
    }

    internal static void pdTraceCodePath(uint nbit)
    {
    }
  };
};
