/*
 * Fills a caller-supplied native array of CSM_LOBPOSN records, one per XML column, and writes
 * trace records through DB2Trace. Each Add method writes the slot at m_iUsed with row 1, a
 * one-based column and a flag set, then advances the index. Reset rewinds the index so the same
 * array can be refilled. The static pd* helpers pack a function number into a trace identifier
 * with ECF_ID_PACK, using the internal or external category, and pass the typed values to the
 * DB2Trace entry, exit, data or stack call of the same arity.
 */
using System;
using IBM.Data.DB2;
using System.Security;

namespace IBM.Data.DB2
{
  [ SecuritySafeCritical ]
  sealed class DB2CsmLobPosnInfo
  {
    /// <summary>
    /// Native memory supplied by the caller; the Add methods index it directly, so it needs room
    /// for every column added since the last Reset.
    /// </summary>
    unsafe internal CSM_LOBPOSN *m_pCsmLobPosn = null;

    /// <summary>
    /// Counts entries that carry data, zero-length ones included; null entries take a slot without
    /// adding to it, so this can be lower than m_iUsed.
    /// </summary>
    private uint m_uiNumNonNullLobs;
    /// <summary>
    /// Index of the next free slot in m_pCsmLobPosn.
    /// </summary>
    private int m_iUsed;

    /// <summary>
    /// Bits for bfFlags: AddXml sets 1, AddZeroLenXml sets 1|4 = 5 and AddNullXml sets 0; bit value
    /// 2 is not set anywhere in this class.
    /// </summary>
    const uint DB2UC_CCB_LOBPOSN_BUFFER_CSM = 0x00000001;
    const uint DB2UC_CCB_LOBPOSN_PROCESSED = 0x00000002;
    const uint DB2UC_CCB_LOBPOSN_ZERO_LENGTH = 0x00000004;

    unsafe internal DB2CsmLobPosnInfo ( CSM_LOBPOSN *pCsmLobPosn )
    {
      pdFncEntry(668u);
      CsmLobPosnInfoPtr = pCsmLobPosn;
      pdFncExit(668u);
    }

    unsafe internal CSM_LOBPOSN *CsmLobPosnInfoPtr
    {
      get
      {
        return m_pCsmLobPosn;
      }

      set
      {
        m_pCsmLobPosn = value;
      }
    }

    /// <summary>
    /// Clears the index and count but keeps the pointer; old slot contents stay until the next Add
    /// calls overwrite them from index 0.
    /// </summary>
    internal void Reset()
    {
      m_iUsed = 0;
      m_uiNumNonNullLobs = 0;
    }

    internal uint NumLobs
    {
      get
      {
        // Traces the count as an unsigned value, then returns it unchanged.
        pdFncEntry1(672u, PD_TYPE_UINT, 0, m_uiNumNonNullLobs);
        pdFncExit(672u);
        return m_uiNumNonNullLobs;
      }
    }

    unsafe internal void AddXml ( int column )
    {
      pdFncEntry1(669u, PD_TYPE_SINT, 0, column);
      // The row is always 1 and the column becomes one-based: column 0 is stored as iColumn 1.
      m_pCsmLobPosn [ m_iUsed ].iRow = 1;
      m_pCsmLobPosn [ m_iUsed ].iColumn = (uint) ( column + 1 );
      m_pCsmLobPosn [ m_iUsed ].bfFlags = DB2UC_CCB_LOBPOSN_BUFFER_CSM;
      m_uiNumNonNullLobs++;
      m_iUsed++;
      // The exit trace records the slot count after the increment.
      pdFncExit1(669u, 0, PD_TYPE_SINT, 0, m_iUsed);
    }

    unsafe internal void AddZeroLenXml ( int column )
    {
      pdFncEntry1(670u, PD_TYPE_SINT, 0, column);
      m_pCsmLobPosn [ m_iUsed ].iRow = 1;
      m_pCsmLobPosn [ m_iUsed ].iColumn = (uint) ( column + 1 );
      // Zero-length values get flags 5 and still count toward NumLobs.
      m_pCsmLobPosn [ m_iUsed ].bfFlags = ( DB2UC_CCB_LOBPOSN_BUFFER_CSM | DB2UC_CCB_LOBPOSN_ZERO_LENGTH );
      m_uiNumNonNullLobs++;
      m_iUsed++;
      pdFncExit1(670u, 0, PD_TYPE_SINT, 0, m_iUsed);
    }

    unsafe internal void AddNullXml ( int column )
    {
      pdFncEntry1(671u, PD_TYPE_SINT, 0, column);
      m_pCsmLobPosn [ m_iUsed ].iRow = 1;
      m_pCsmLobPosn [ m_iUsed ].iColumn = (uint) ( column + 1 );
      // A null value gets flags 0 and uses a slot, but NumLobs is not raised; after AddXml(0) and
      // AddNullXml(1), m_iUsed is 2 and NumLobs is 1.
      m_pCsmLobPosn [ m_iUsed ].bfFlags = 0;
      m_iUsed++;
      pdFncExit1(671u, 0, PD_TYPE_SINT, 0, m_iUsed);
    }

    /// <summary>
    /// Inputs to ECF_ID_PACK, plus the PD_TYPE codes passed with each traced value to say how
    /// DB2Trace formats it.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00003;

    /// <summary>
    /// ORs func into the low 16 bits, cat shifted to bit 16, comp to bit 19 and prod to bit 27; a
    /// value wider than its slot spills into the next field. Example NMP_FNC_ID(668): 3&lt;&lt;27 =
    /// 0x18000000, 84&lt;&lt;19 = 0x2A00000, 2&lt;&lt;16 = 0x20000, plus 0x29C gives 0x1AA2029C.
    /// </summary>
    internal static uint ECF_ID_PACK(
      uint prod,
      uint comp,
      uint cat,
      uint func)
    {
      uint ecf_id;
      ecf_id = (func
        | (cat << (int)ECF_ID_CAT_SHIFT)
        | (comp << (int)ECF_ID_COMP_SHIFT)
        | (prod << (int)ECF_ID_PROD_SHIFT)
        );

      return (ecf_id);
    }
      
    /// <summary>
    /// External-API identifier with category 3, used by the pdApi helpers and pdFncStackTrace.
    /// </summary>
    internal static uint NMP_API_ID (
      uint fnc)
    {
      return (ECF_ID_PACK(
        PROD_DB2,
        SQLT_NMP,
        ECF_ID_CAT_EXTERNAL_API,
        fnc));
    }

    /// <summary>
    /// Internal identifier with category 2, used by the pdFnc helpers and so by this class's own
    /// Add methods and NumLobs.
    /// </summary>
    internal static uint NMP_FNC_ID (
      uint fnc)
    {
      return (ECF_ID_PACK(
        PROD_DB2,
        SQLT_NMP,
        ECF_ID_CAT_INTERNAL_API,
        fnc));
    }



    /// <summary>
    /// Each pdApi entry helper packs fnc with NMP_API_ID and passes its (type, size, data) triples
    /// unchanged to DB2Trace.
    /// </summary>
    internal static void pdApiEntry(
      uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(
      uint fnc,
      uint t1,
      int s1,
      object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc),
        t1, s1, d1);
    }

    internal static void pdApiEntry2(
      uint fnc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc),
        t1, s1, d1,
        t2, s2, d2);
    }

    internal static void pdApiEntry3(
      uint fnc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc),
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3);
    }

    internal static void pdApiEntry4(
      uint fnc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc),
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4);
    }

    internal static void pdApiEntry5(
      uint fnc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4,
      uint t5,
      int s5,
      object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc),
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4,
        t5, s5, d5);
    }

    internal static void pdApiEntry7(
      uint fnc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4,
      uint t5,
      int s5,
      object d5,
      uint t6,
      int s6,
      object d6,
      uint t7,
      int s7,
      object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc),
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4,
        t5, s5, d5,
        t6, s6, d6,
        t7, s7, d7);
    }

    /// <summary>
    /// Exit helpers always send a time of 0; this one also sends rc 0, while pdApiExitRC passes the
    /// caller's rc.
    /// </summary>
    internal static void pdApiExit(
      uint fnc)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), 0, ulTime);
    }

    internal static void pdApiExitRC(
      uint fnc,
      int rc)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), rc, ulTime);
    }

    internal static void pdApiExit1(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, ulTime,
        t1, s1, d1);
    }

    internal static void pdApiExit2(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, ulTime,
        t1, s1, d1,
        t2, s2, d2);
    }

    internal static void pdApiExit3(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3)
    {

      ulong ulTime = 0;

      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, ulTime,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3);
    }

    /// <summary>
    /// A probe with no data is logged as an empty PD_TYPE_STRING value, whereas pdFncData logs the
    /// text PROBE ONLY.
    /// </summary>
    internal static void pdApiData(
      uint fnc,
      uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe,
        PD_TYPE_STRING, 0, String.Empty);
    }

    internal static void pdApiData1(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe,
        t1, s1, d1);
    }

    internal static void pdApiData2(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2);
    }
    internal static void pdApiData3(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3);
    }
    internal static void pdApiData4(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4);
    }
    /// <summary>
    /// The pdFnc helpers mirror the pdApi ones but pack with NMP_FNC_ID, so their records carry
    /// category 2.
    /// </summary>
    internal static void pdFncEntry(
      uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(
      uint fnc,
      uint t1,
      int s1,
      object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc),
        t1, s1, oData1);
    }

    internal static void pdFncEntry2(
      uint fnc,
      uint t1,
      int s1,
      object oData1,
      uint t2,
      int s2,
      object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc),
        t1, s1, oData1,
        t2, s2, oData2);
    }

    internal static void pdFncEntry3(
      uint fnc,
      uint t1,
      int s1,
      object oData1,
      uint t2,
      int s2,
      object oData2,
      uint t3,
      int s3,
      object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc),
        t1, s1, oData1,
        t2, s2, oData2,
        t3, s3, oData3);
    }

    internal static void pdFncEntry4(
      uint fnc,
      uint t1,
      int s1,
      object oData1,
      uint t2,
      int s2,
      object oData2,
      uint t3,
      int s3,
      object oData3,
      uint t4,
      int s4,
      object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
        t1, s1, oData1,
        t2, s2, oData2,
        t3, s3, oData3,
        t4, s4, oData4);
    }

    internal static void pdFncEntry5(
      uint fnc,
      uint t1,
      int s1,
      object oData1,
      uint t2,
      int s2,
      object oData2,
      uint t3,
      int s3,
      object oData3,
      uint t4,
      int s4,
      object oData4,
      uint t5,
      int s5,
      object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
        t1, s1, oData1,
        t2, s2, oData2,
        t3, s3, oData3,
        t4, s4, oData4,
        t5, s5, oData5);
    }

    /// <summary>
    /// The time is 0 and rc is 0; pdFncExitRC and the numbered exits take rc from the caller.
    /// </summary>
    internal static void pdFncExit(
      uint fnc)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, ulTime);
    }

    internal static void pdFncExitRC(
      uint fnc,
      int rc)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, ulTime);
    }

    internal static void pdFncExit1(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, ulTime,
        t1, s1, d1);
    }

    internal static void pdFncExit2(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, ulTime,
        t1, s1, d1,
        t2, s2, d2);
    }

    internal static void pdFncExit3(
      uint fnc,
      int rc,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3)
    {
      ulong ulTime = 0;

      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, ulTime,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3);
    }

    /// <summary>
    /// Marks that a probe point was reached, logging a fixed string instead of caller data.
    /// </summary>
    internal static void pdFncData(
      uint fnc,
      uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
        PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
        t1, s1, d1);
    }

    internal static void pdFncData2(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2);
    }

    internal static void pdFncData3(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3);
    }

    internal static void pdFncData4(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4);
    }

    /// <summary>
    /// Takes up to five values, one more than the largest pdApi data helper.
    /// </summary>
    internal static void pdFncData5(
      uint fnc,
      uint probe,
      uint t1,
      int s1,
      object d1,
      uint t2,
      int s2,
      object d2,
      uint t3,
      int s3,
      object d3,
      uint t4,
      int s4,
      object d4,
      uint t5,
      int s5,
      object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe,
        t1, s1, d1,
        t2, s2, d2,
        t3, s3, d3,
        t4, s4, d4,
        t5, s5, d5);
    }

    internal static void pdFncStackTrace(
      uint fnc,
      uint probe)
    {
      // Packs with NMP_API_ID, so stack records carry category 3 even when called for an internal
      // function.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    internal static void pdTraceCodePath(
      uint nbit)
    {
    }
  } 
}
