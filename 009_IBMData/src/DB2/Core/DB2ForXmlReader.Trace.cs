/*
 * Sends the reader's trace records to DB2Trace. Each wrapper packs its fnc number into a 32-bit id
 * with ECF_ID_PACK and forwards its arguments unchanged to the DB2Trace call of the same shape.
 * The pdApi* wrappers use the external API category and the pdFnc* wrappers use the internal one,
 * so the same fnc number gets two distinct ids. A traced member calls an Entry wrapper on arrival
 * and an Exit wrapper with the same number before returning; Data wrappers add numbered probes in
 * between. Each traced value is passed as a triple of type code, size and object.
 */
namespace IBM.Data.DB2
{
  public sealed partial class DB2ForXmlReader
  {

    /// <summary>
    /// Category codes that ECF_ID_PACK places at bit 16: 0x02 is used by NMP_FNC_ID for internal
    /// functions, and 0x03 by NMP_API_ID for public members.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 0x02;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 0x03;
    /// <summary>
    /// Product and component codes; they fill the upper fields of every id built in this class.
    /// </summary>
    internal static uint PROD_DB2 = 3;				/* DB2 								  */
    internal static uint SQLT_NMP = 0x54;				/* DB2 Net Managed Provider component */
    /// <summary>
    /// Bit offsets for ECF_ID_PACK, giving category bits 16–18, component bits 19–26 and product
    /// bits 27 and up. A value wider than its field overlaps the next field; for example, a func
    /// number above 0xFFFF reaches into the category bits.
    /// </summary>
    internal static int ECF_ID_CAT_SHIFT = 16;
    internal static int ECF_ID_COMP_SHIFT = 19;
    internal static int ECF_ID_PROD_SHIFT = 27;
    /// <summary>
    /// Type codes passed as the t arguments, telling DB2Trace how to format the object next to
    /// them. The reader passes size 0 alongside them.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0x0AA00003;

    /// <summary>
    /// Shifts each field into place and ORs them together. Example: NMP_API_ID(325) =
    /// (3&lt;&lt;27)|(0x54&lt;&lt;19)|(3&lt;&lt;16)|325 = 0x18000000|0x02A00000|0x00030000|0x145 =
    /// 0x1AA30145.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return (func | (cat << ECF_ID_CAT_SHIFT) | (comp << ECF_ID_COMP_SHIFT) | (prod << ECF_ID_PROD_SHIFT));
    }

    internal static uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }
    
    /// <summary>
    /// Same as NMP_API_ID but with category 0x02, so 325 gives 0x1AA20145. An internal function and
    /// a public member can therefore share a number without their records mixing.
    /// </summary>
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }
    
    /// <summary>
    /// API entry wrappers: the digit in the name is the number of (type, size, data) triples passed
    /// on. For example, a set of 1 becomes t1, s1, d1.
    /// </summary>
    internal static void pdApiEntry( uint fnc )
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1( uint fnc, uint t1, int s1, object d1 )
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2( uint fnc,
				      uint t1, int s1, object d1,
				      uint t2, int s2, object d2 )
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3( uint fnc,
				      uint t1, int s1, object d1,
				      uint t2, int s2, object d2,
				      uint t3, int s3, object d3 )
    {
      DB2Trace.PDEntry3(NMP_API_ID( fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4( uint fnc,
				      uint t1, int s1, object d1,
				      uint t2, int s2, object d2,
				      uint t3, int s3, object d3,
				      uint t4, int s4, object d4 )
    {
      DB2Trace.PDEntry4( NMP_API_ID( fnc ),
			 t1, s1, d1,
			 t2, s2, d2,
			 t3, s3, d3,
			 t4, s4, d4 );
    }

    internal static void pdApiEntry5( uint fnc,
				      uint t1, int s1, object d1,
				      uint t2, int s2, object d2,
				      uint t3, int s3, object d3,
				      uint t4, int s4, object d4,
				      uint t5, int s5, object d5 )
    {
      DB2Trace.PDEntry5( NMP_API_ID( fnc ),
			 t1, s1, d1,
			 t2, s2, d2,
			 t3, s3, d3,
			 t4, s4, d4,
			 t5, s5, d5 );
    }


    internal static void pdApiEntry7( uint fnc,
				      uint t1, int s1, object d1,
				      uint t2, int s2, object d2,	
				      uint t3, int s3, object d3,
				      uint t4, int s4, object d4,
				      uint t5, int s5, object d5,
				      uint t6, int s6, object d6,
				      uint t7, int s7, object d7 )
    {
      DB2Trace.PDEntry7( NMP_API_ID( fnc ),
			 t1, s1, d1,
			 t2, s2, d2,
			 t3, s3, d3,
			 t4, s4, d4,
			 t5, s5, d5,
			 t6, s6, d6,
			 t7, s7, d7 );
    }

    /// <summary>
    /// DB2Trace exit records carry an rc and a return-data word. This variant reports 0 for both;
    /// the RC variants pass the caller's rc, and every exit wrapper here passes 0 as the return
    /// data.
    /// </summary>
    internal static void pdApiExit( uint fnc )
    {
      ulong rc = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), 0, rc);
    }

    internal static void pdApiExitRC( uint fnc, int rc )
    {
      ulong data = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), rc, data);
    }

    /// <summary>
    /// Exit with traced values. The reader passes its result here, e.g. the Name getter logs its
    /// string as one PD_TYPE_STRING item under 342.
    /// </summary>
    internal static void pdApiExit1( uint fnc,
				     int rc,
				     uint t1, int s1, object d1 )
    {
      ulong return_data = 0;

      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, return_data, t1, s1, d1);
    }

    internal static void pdApiExit2( uint fnc,
				     int rc,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2 )
    {
      ulong return_data = 0;

      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, return_data,
		       t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3( uint fnc, int rc,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3 )
    {
      ulong return_data = 0;

      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, return_data,
		       t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Records only the probe point. PDData1 still takes one item, so an empty string of type
    /// PD_TYPE_STRING and size 0 is passed.
    /// </summary>
    internal static void pdApiData( uint fnc, uint probe )
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe,
		       PD_TYPE_STRING, 0, string.Empty);
    }

    /// <summary>
    /// The probe number tells apart several points within one member. For example, the reader's
    /// Read logs probes 20, 5 and 10 under fnc 325 for the schema row count, schema position and
    /// read state.
    /// </summary>
    internal static void pdApiData1( uint fnc, uint probe,
				     uint t1, int s1, object d1 )
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2 )
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3 )
    {
      DB2Trace.PDData3( NMP_API_ID( fnc), probe,
			t1, s1, d1, t2, s2, d2, t3, s3, d3 );
    }

    internal static void pdApiData4( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3,
				     uint t4, int s4, object d4 )
    {
      DB2Trace.PDData4( NMP_API_ID( fnc), probe,
			t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
    }

    /// <summary>
    /// Internal-function versions of the pdApi* wrappers, with the same shapes but ids built by
    /// NMP_FNC_ID. The reader's constructor and DoSchema setter use them with numbers 307 and 343.
    /// </summary>
    internal static void pdFncEntry( uint fnc )
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1( uint fnc,
				      uint t1, int s1, object oData1 )
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }


    internal static void pdFncEntry2( uint fnc,
				      uint t1, int s1, object oData1,
				      uint t2, int s2, object oData2 )
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3( uint fnc,
				      uint t1, int s1, object oData1,
				      uint t2, int s2, object oData2,
				      uint t3, int s3, object oData3 )
    {
      DB2Trace.PDEntry3( NMP_FNC_ID(fnc),
			 t1, s1, oData1, t2, s2, oData2, t3, s3, oData3 );
    }

    internal static void pdFncEntry4( uint fnc,
				      uint t1, int s1, object oData1,
				      uint t2, int s2, object oData2,
				      uint t3, int s3, object oData3,
				      uint t4, int s4, object oData4 )
    {
      DB2Trace.PDEntry4( NMP_FNC_ID (fnc ),
			 t1, s1, oData1,
			 t2, s2, oData2,
			 t3, s3, oData3,
			 t4, s4, oData4 );
    }

    internal static void pdFncEntry5( uint fnc,
				      uint t1, int s1, object oData1,
				      uint t2, int s2, object oData2,
				      uint t3, int s3, object oData3,
				      uint t4, int s4, object oData4,
				      uint t5, int s5, object oData5 )
    {
      DB2Trace.PDEntry5( NMP_FNC_ID (fnc ),
			 t1, s1, oData1,
			 t2, s2, oData2,
			 t3, s3, oData3,
			 t4, s4, oData4,
			 t5, s5, oData5 );
    }

    /// <summary>
    /// Internal-category exit with rc 0 and return data 0. It pairs with pdFncEntry for the same
    /// fnc number.
    /// </summary>
    internal static void pdFncExit( uint fnc )
    {
      ulong lRc = 0;
      DB2Trace.PDExit( NMP_FNC_ID (fnc ), 0, lRc );
    }

    /// <summary>
    /// Like pdFncExit but records the caller's rc; the return data is still 0.
    /// </summary>
    internal static void pdFncExitRC( uint fnc, int oRc )
    {
      ulong lRc = 0;
      DB2Trace.PDExit( NMP_FNC_ID (fnc ), oRc, lRc );
    }

    /// <summary>
    /// Internal-category exits that also carry one to three traced values after the rc.
    /// </summary>
    internal static void pdFncExit1( uint fnc, int rc,
				     uint t1, int s1, object d1 )
    {
      ulong lRc = 0;

      DB2Trace.PDExit1( NMP_FNC_ID (fnc ), rc, lRc , t1, s1, d1);
    }

    internal static void pdFncExit2( uint fnc, int rc,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2 )
    {
      ulong lRc = 0;

      DB2Trace.PDExit2(NMP_FNC_ID (fnc ), rc, lRc ,
		       t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3( uint fnc, int rc,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3 )
    {
      ulong lRc = 0;

      DB2Trace.PDExit3( NMP_FNC_ID (fnc ), rc, lRc ,
			t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Unlike pdApiData, records the literal text "PROBE ONLY" as its single item.
    /// </summary>
    internal static void pdFncData( uint fnc, uint probe )
    {
      DB2Trace.PDData1( NMP_FNC_ID( fnc), probe,
			PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    /// <summary>
    /// Internal-category data probes carrying one to five values; fnc and probe are used as in the
    /// pdApiData wrappers.
    /// </summary>
    internal static void pdFncData1( uint fnc, uint probe,
				     uint t1, int s1, object d1 )
    {
      DB2Trace.PDData1( NMP_FNC_ID( fnc), probe, t1, s1, d1 );
    }

    internal static void pdFncData2( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2 )
    {
      DB2Trace.PDData2( NMP_FNC_ID( fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3 )
    {
      DB2Trace.PDData3( NMP_FNC_ID( fnc), probe,
			t1, s1, d1, t2, s2, d2, t3, s3, d3 );
    }

    internal static void pdFncData4( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3,
				     uint t4, int s4, object d4 )
    {
      DB2Trace.PDData4( NMP_FNC_ID( fnc), probe,
			t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
    }

    internal static void pdFncData5( uint fnc, uint probe,
				     uint t1, int s1, object d1,
				     uint t2, int s2, object d2,
				     uint t3, int s3, object d3,
				     uint t4, int s4, object d4,
				     uint t5, int s5, object d5 )
    {
      DB2Trace.PDData5( NMP_FNC_ID( fnc), probe,
			t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 );
    }

    /// <summary>
    /// Builds its id with NMP_API_ID, so the stack trace is filed under the external API category
    /// for fnc, not the internal one its pdFnc name suggests.
    /// </summary>
    internal static void pdFncStackTrace( uint fnc, uint probe )
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    internal static void pdTraceCodePath(uint nbit)
    {

    }

  }
}
