/*
 * Holds a 64-bit XSR object id that can be null, and records trace events whenever its Value or
 * IsNull property is read. Each property calls pdApiEntry before its work and a pdApiExit variant
 * after it. These helpers pack fixed product, component and category codes with a per-member
 * function number into one 32-bit id, then pass it to DB2Trace. m_notNull is set to true only by
 * the internal constructor, so a default or zero-initialized instance reads as null.
 */
using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Implementation of a value type representing the XSROBJECTID.
  /// This class is like a nullable Int64 type.
  /// </summary>
  public struct DB2XsrObjectId : System.Data.SqlTypes.INullable
  {
    /// <summary>
    /// Function numbers for the two traced properties; NMP_API_ID turns each one into the full
    /// trace id that marks the matching entry and exit events.
    /// </summary>
    private const uint NMP_XSROBJ_Value = 1760;
    private const uint NMP_XSROBJ_IsNull = 1761;

    private Int64 m_value;
    /// <summary>
    /// Kept as "not null" rather than "is null" so the struct's default all-false state means null
    /// without needing a constructor.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Instantiate a DB2XsrObjectId.
    /// </summary>
    /// <param name="value">The object's value.</param>
    internal DB2XsrObjectId( Int64 value )
    {
      // Any Int64, including 0, counts as a real value; only this flag separates a stored zero
      // from null.
      m_notNull = true;
      m_value = value;
    }

    /// <summary>
    /// Property holds the DB2XsrObjectId value as a <see cref="System.Int64"/> type.
    /// </summary>
    public Int64 Value
    {
      get
      {
        // The entry event is recorded before the null check, so a null read leaves an entry in the
        // trace with no exit, because the throw skips pdApiExit.
        pdApiEntry( NMP_XSROBJ_Value );
        if ( !m_notNull )
        {
          // Raised for a default-constructed instance; callers should test IsNull first to avoid
          // it.
          throw ADP.TraceException(new DB2NullValueException());
        }
        pdApiExit( NMP_XSROBJ_Value );
        return m_value;
      }
    }

    /// <summary>
    /// Property determine DB2XsrObjectId object is null.
    /// </summary>
    public bool IsNull
    {
      get
      {
        pdApiEntry( NMP_XSROBJ_IsNull );
        // Return code 0 and size 0, with the returned flag logged under the PD_TYPE_BOOL tag, so
        // the trace shows the same answer the caller gets.
        pdApiExit1( NMP_XSROBJ_IsNull, 0, PD_TYPE_BOOL, 0, !m_notNull );
        return !m_notNull;
      }
    }
    
    /// <summary>
    /// Property holds the string value of this object instance.
    /// </summary>
    /// <returns>The string representation of the DB2XsrObjectId value or "Null".</returns>
    public override string ToString()
    {
      // Unlike Value, this neither throws nor traces for null; it returns the literal text "Null".
      if ( !m_notNull )
      {
        return "Null";
      }
      else
      {
        return m_value.ToString();
      }
    }

    #region PD Trace helper methods
      /// <summary>
      /// Category codes: the pdApi helpers pack EXTERNAL_API (3) and the pdFnc helpers pack
      /// INTERNAL_API (2), so the two kinds of event differ only in their category bits.
      /// </summary>
      internal const uint	ECF_ID_CAT_INTERNAL_API = 2;
      internal const uint	ECF_ID_CAT_EXTERNAL_API = 3;

      internal const uint	PROD_DB2 = 3;
      internal const uint SQLT_NMP = 84;

      /// <summary>
      /// Bit layout of a packed id: the function number takes bits 0-15, the category bits 16-18,
      /// the component bits 19-26 and the product bit 27 and up. A function number of 65536 or more
      /// would run into the category bits.
      /// </summary>
      internal const uint ECF_ID_CAT_SHIFT = 16;
      internal const uint ECF_ID_COMP_SHIFT = 19;
      internal const uint ECF_ID_PROD_SHIFT = 27;

      /// <summary>
      /// Type tags sent with each traced data item so DB2Trace knows how to read the object it is
      /// given.
      /// </summary>
      internal const uint PD_TYPE_BOOL = 34;
      internal const uint PD_TYPE_STRING = 6;
      internal const uint PD_TYPE_SINT = 13;
      internal const uint PD_TYPE_UINT = 3;
      internal const uint PD_TYPE_PTR = 1;
      internal const uint PD_TYPE_HEXDUMP = 4;
      internal const uint PD_TYPE_DECIMAL = 35;
      internal const uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

      /// <summary>
      /// The fields are joined with OR. They do not overlap while each stays in its range. Example
      /// for IsNull: 3&lt;&lt;27 = 0x18000000, 84&lt;&lt;19 = 0x02A00000, 3&lt;&lt;16 = 0x00030000,
      /// and 1761 = 0x6E1, giving 0x1AA306E1.
      /// </summary>
      internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) {
          return (func | (cat << (int) ECF_ID_CAT_SHIFT) | (comp << (int) ECF_ID_COMP_SHIFT) | (prod << (int) ECF_ID_PROD_SHIFT));
      }

      /// <summary>
      /// Same product and component as NMP_FNC_ID; only the category differs (external versus
      /// internal).
      /// </summary>
      internal static uint NMP_API_ID(uint fnc) {
          return ECF_ID_PACK(PROD_DB2,SQLT_NMP,ECF_ID_CAT_EXTERNAL_API,fnc);
      }
      internal static uint NMP_FNC_ID(uint fnc) {
          return ECF_ID_PACK(PROD_DB2,SQLT_NMP,ECF_ID_CAT_INTERNAL_API,fnc);
      }

      /// <summary>
      /// The pdApi helpers all build their id with NMP_API_ID and forward to the DB2Trace call of
      /// the same shape. The digit in each name is the number of (type, size, data) triples passed
      /// on.
      /// </summary>
      internal static void pdApiEntry(uint fnc) {
          DB2Trace.PDEntry(NMP_API_ID(fnc));
      }
      /// <summary>
      /// Each triple is a PD_TYPE tag, a size and the value object, in that order.
      /// </summary>
      internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1) {
          DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
      }
      internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2) {
          DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
      }
      internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
          DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
      internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) {
          DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
      internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) {
          DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }
      internal static void pdApiEntry7(uint fnc,
                                       uint t1,int s1,object d1,
                                       uint t2,int s2,object d2,
                                       uint t3,int s3,object d3,
                                       uint t4,int s4,object d4,
                                       uint t5,int s5,object d5,
                                       uint t6,int s6,object d6,
                                       uint t7,int s7,object d7) {
          DB2Trace.PDEntry7(NMP_API_ID(fnc), t1,s1,d1, t2,s2,d2, t3,s3,d3, t4,s4,d4, t5,s5,d5, t6,s6,d6, t7,s7,d7);
      }

      internal static void pdApiExit(uint fnc) {
          // The plain exit records return code 0 with a zero ulong as its second value.
          ulong d = 0;
          DB2Trace.PDExit(NMP_API_ID(fnc),0,d);
      }
      /// <summary>
      /// Same as pdApiExit, but the caller supplies the return code.
      /// </summary>
      internal static void pdApiExitRC(uint fnc, int rc) {
          ulong d = 0;
          DB2Trace.PDExit(NMP_API_ID(fnc),rc,d);
      }
      /// <summary>
      /// The exit variants with data take the return code first, then the triples. IsNull uses this
      /// one to log its result.
      /// </summary>
      internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1) {
          ulong d = 0;
          DB2Trace.PDExit1(NMP_API_ID(fnc),rc,d,t1,s1,d1);
      }
      internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2) {
          ulong d = 0;
          DB2Trace.PDExit2(NMP_API_ID(fnc),rc,d,t1,s1,d1,t2,s2,d2);
      }
      internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
          ulong d = 0;
          DB2Trace.PDExit3(NMP_API_ID(fnc),rc,d,t1,s1,d1,t2,s2,d2,t3,s3,d3);
      }

      /// <summary>
      /// Probe-only marker: a single PD_TYPE_STRING item holding an empty string, so only the probe
      /// number carries meaning.
      /// </summary>
      internal static void pdApiData(uint fnc, uint probe) {
          DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, "");
      }
      internal static void pdApiData1(uint fnc,uint probe,uint t1,int s1,object d1) {
          DB2Trace.PDData1(NMP_API_ID(fnc),probe,t1,s1,d1);
      }
      internal static void pdApiData2(uint fnc,uint probe,uint t1,int s1,object d1,uint t2,int s2,object d2) {
          DB2Trace.PDData2(NMP_API_ID(fnc),probe,t1,s1,d1,t2,s2,d2);
      }
      internal static void pdApiData3(uint fnc,uint probe,uint t1,int s1,object d1,uint t2,int s2,object d2,uint t3,int s3,object d3) {
          DB2Trace.PDData3(NMP_API_ID(fnc),probe,t1,s1,d1,t2,s2,d2,t3,s3,d3);
      }
      internal static void pdApiData4(uint fnc,uint probe,uint t1,int s1,object d1,uint t2,int s2,object d2,uint t3,int s3,object d3,uint t4,int s4,object d4) {
          DB2Trace.PDData4(NMP_API_ID(fnc),probe,t1,s1,d1,t2,s2,d2,t3,s3,d3,t4,s4,d4);
      }

      /// <summary>
      /// The pdFnc helpers mirror the pdApi helpers one for one but pack the internal-API category
      /// through NMP_FNC_ID.
      /// </summary>
      internal static void pdFncEntry(uint fnc) {
          DB2Trace.PDEntry(NMP_FNC_ID(fnc));
      }
      internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1) {
          DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
      }
      internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2) {
          DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
      }
      internal static void pdFncEntry3(
              uint  fnc,
              uint  t1, int s1, object oData1,
              uint  t2, int s2, object oData2,
              uint  t3, int s3, object oData3) {
          DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
      }
      internal static void pdFncEntry4(
              uint  fnc,
              uint  t1, int s1, object oData1,
              uint  t2, int s2, object oData2,
              uint  t3, int s3, object oData3,
              uint  t4, int s4, object oData4) {
          DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
      }
      internal static void pdFncEntry5(
              uint  fnc,
              uint  t1, int s1, object oData1,
              uint  t2, int s2, object oData2,
              uint  t3, int s3, object oData3,
              uint  t4, int s4, object oData4,
              uint  t5, int s5, object oData5) {
          DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3,
                             oData3, t4, s4, oData4, t5, s5, oData5);
      }

      internal static void pdFncExit(uint fnc) {
          ulong d = 0;
          DB2Trace.PDExit(NMP_FNC_ID(fnc),0,d);
      }
      internal static void pdFncExitRC(uint fnc, int rc) {
          ulong d = 0;
          DB2Trace.PDExit(NMP_FNC_ID(fnc),rc,d);
      }
      internal static void pdFncExit1(uint fnc,int rc,uint t1,int s1,object d1) {
          // The zero ulong goes to DB2Trace in the same place as in the pdApi exits.
          ulong e = 0;
          DB2Trace.PDExit1(NMP_FNC_ID(fnc),rc,e,t1,s1,d1);
      }
      internal static void pdFncExit2(uint fnc,int rc,uint t1,int s1,object d1,uint t2,int s2,object d2) {
          ulong e = 0;
          DB2Trace.PDExit2(NMP_FNC_ID(fnc),rc,e,t1,s1,d1,t2,s2,d2);
      }
      internal static void pdFncExit3(uint fnc,int rc,uint t1,int s1,object d1,uint t2,int s2,object d2,uint t3,int s3,object d3) {
          ulong e = 0;
          DB2Trace.PDExit3(NMP_FNC_ID(fnc),rc,e,t1,s1,d1,t2,s2,d2,t3,s3,d3);
      }

      internal static void pdFncData(uint fnc, uint probe) {
          // Unlike pdApiData, this probe-only marker sends the text "PROBE ONLY" as its string
          // payload.
          DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
      }
      internal static void pdFncData1(uint fnc,uint probe,uint t1,int s1,object d1) {
          DB2Trace.PDData1(NMP_FNC_ID(fnc),probe,t1,s1,d1);
      }
      internal static void pdFncData2(uint fnc,uint probe,uint t1,int s1,object d1,uint t2,int s2,object d2) {
          DB2Trace.PDData2(NMP_FNC_ID(fnc),probe,t1,s1,d1,t2,s2,d2);
      }
      /// <summary>
      /// The data variants take the probe number right after the function number, then the triples.
      /// </summary>
      internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                       uint t3, int s3, object d3) {
          DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
      internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                       uint t3, int s3, object d3, uint t4, int s4, object d4) {
          DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
      internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                       uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) {
          DB2Trace.PDData5(NMP_FNC_ID(fnc),probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }

      /// <summary>
      /// Although it sits among the pdFnc helpers, this packs its id with NMP_API_ID, so the stack
      /// trace is tagged with the external-API category.
      /// </summary>
      internal static void pdFncStackTrace(uint fnc , uint probe ) {
          DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
      }

      internal static void pdTraceCodePath(uint nbit) {
      }
    #endregion
  }
}
