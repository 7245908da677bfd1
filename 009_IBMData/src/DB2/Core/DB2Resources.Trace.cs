/*
 * Wraps the DB2Trace entry, exit, data and stack-trace calls so callers pass only a small function
 * number and let this class build the full 32-bit trace identifier. ECF_ID_PACK packs product,
 * component, category and function into one uint. NMP_API_ID tags it with the external-API
 * category and NMP_FNC_ID with the internal-API category; the pdApi* and pdFnc* wrappers pick one
 * of these and forward their arguments unchanged. Traced values travel as triples of a PD_TYPE_
 * code, an int and the object itself. Callers pair each entry with an exit using the same function
 * number, as the DB2Resources constructor does with pdApiEntry1 and pdApiExit.
 */
using System;

namespace IBM.Data.DB2
{
   /// <summary>
   /// Data Server Client Common Tools
   /// </summary>
   public sealed partial class DB2Resources
   {
      /// <summary>
      /// Category values placed at bit 16 of a packed identifier; they separate identifiers for
      /// calls made from outside the provider (external) from those for internal helpers.
      /// </summary>
      internal static uint ECF_ID_CAT_INTERNAL_API = 0x02;
      internal static uint ECF_ID_CAT_EXTERNAL_API = 0x03;
      /// <summary>
      /// Product and component fields of every identifier built here; the component occupies bits
      /// 19 to 26, so it must stay below 256 or it spills into the product bits.
      /// </summary>
      internal static uint PROD_DB2       = 0x03;
      internal static uint SQLT_NMP       = 0x54;
      /// <summary>
      /// Bit positions where category, component and product begin in a packed identifier;
      /// ECF_ID_PACK shifts by these same amounts written as literals.
      /// </summary>
      internal static uint ECF_ID_CAT_SHIFT = 16;
      internal static uint ECF_ID_COMP_SHIFT = 19;
      internal static uint ECF_ID_PROD_SHIFT = 27;
      /// <summary>
      /// Type codes passed as the first element of each traced triple, telling DB2Trace how to
      /// format the object that follows.
      /// </summary>
      internal static uint PD_TYPE_BOOL              = 34;
      internal static uint PD_TYPE_STRING            = 6;
      internal static uint PD_TYPE_SINT              = 13;
      internal static uint PD_TYPE_UINT              = 3;
      internal static uint PD_TYPE_PTR               = 1;
      internal static uint PD_TYPE_HEXDUMP           = 4;
      internal static uint PD_TYPE_DECIMAL           = 35;
      internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

      /// <summary>
      /// Packs the identifier with OR and left shifts: func takes bits 0 to 15, cat bits 16 to 18,
      /// comp bits 19 to 26 and prod from bit 27. Nothing is masked, so a func of 65536 or more, or
      /// a cat above 7, silently merges into the next field. Example: prod 3, comp 0x54, cat 3,
      /// func 5 gives 0x18000000 | 0x2A00000 | 0x30000 | 5 = 0x1AA30005.
      /// </summary>
      internal static uint ECF_ID_PACK( uint prod, uint comp, uint cat, uint func )
      {
         return func | ( cat << 16 )
                     | ( comp << 19 )
                     | ( prod << 27 );
      }

      /// <summary>
      /// Builds the external-API identifier for a function number; with fnc 5 this is the
      /// 0x1AA30005 traced in the ECF_ID_PACK example.
      /// </summary>
      internal static uint NMP_API_ID( uint fnc )
      {
         return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc );
      }

      /// <summary>
      /// Same packing as NMP_API_ID but with category 2, so function 5 becomes 0x1AA20005; the same
      /// number therefore yields a different identifier in each family.
      /// </summary>
      internal static uint NMP_FNC_ID( uint fnc )
      {
         return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc );
      }

      /// <summary>
      /// Marks entry to an external-API function with no traced values; it should be matched by one
      /// of the pdApiExit calls using the same fnc.
      /// </summary>
      internal static void pdApiEntry( uint fnc )
      {
         DB2Trace.PDEntry( NMP_API_ID( fnc ) );
      }

      /// <summary>
      /// The numbered entry variants forward 1 to 7 triples (type code, int, object) in order; the
      /// constructor passes PD_TYPE_STRING, 0 and a CultureInfo as its single triple.
      /// </summary>
      internal static void pdApiEntry1( uint fnc, uint t1, int s1, object d1 )
      {
         DB2Trace.PDEntry1( NMP_API_ID( fnc ), t1, s1, d1 );
      }

      internal static void pdApiEntry2( uint fnc, uint t1, int s1, object d1,
                                                  uint t2, int s2, object d2 )
      {
         DB2Trace.PDEntry2( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2 );
      }

      internal static void pdApiEntry3( uint fnc, uint t1, int s1, object d1,
                                                  uint t2, int s2, object d2,
                                                  uint t3, int s3, object d3 )
      {
         DB2Trace.PDEntry3( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2, t3, s3, d3 );
      }

      internal static void pdApiEntry4( uint fnc, uint t1, int s1, object d1,
                                                  uint t2, int s2, object d2,
                                                  uint t3, int s3, object d3,
                                                  uint t4, int s4, object d4 )
      {
         DB2Trace.PDEntry4( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2,
                                                      t3, s3, d3, t4, s4, d4 );
      }

      internal static void pdApiEntry5( uint fnc, uint t1, int s1, object d1,
                                                  uint t2, int s2, object d2,
                                                  uint t3, int s3, object d3,
                                                  uint t4, int s4, object d4,
                                                  uint t5, int s5, object d5 )
      {
         DB2Trace.PDEntry5( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2,
                                  t3, s3, d3, t4, s4, d4, t5, s5, d5 );
      }

      internal static void pdApiEntry7( uint fnc, uint t1, int s1, object d1,
                                                  uint t2, int s2, object d2,
                                                  uint t3, int s3, object d3,
                                                  uint t4, int s4, object d4,
                                                  uint t5, int s5, object d5,
                                                  uint t6, int s6, object d6,
                                                  uint t7, int s7, object d7 )
      {
         DB2Trace.PDEntry7( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2,
                            t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7 );
      }

      /// <summary>
      /// Records a plain exit with a return code of 0, for functions that have no code to report.
      /// </summary>
      internal static void pdApiExit( uint fnc )
      {
         // The third PDExit argument is always 0 in every exit wrapper here; it is held in a ulong
         // local because that is the type passed.
         ulong e = 0;
         DB2Trace.PDExit( NMP_API_ID( fnc ), 0, e );
      }

      /// <summary>
      /// Exit that also records the caller's return code; otherwise the same as pdApiExit.
      /// </summary>
      internal static void pdApiExitRC( uint fnc, int rc )
      {
         ulong e = 0;
         DB2Trace.PDExit( NMP_API_ID( fnc ), rc, e );
      }

      /// <summary>
      /// Exit variants that pass the return code followed by 1 to 3 traced triples, in the same
      /// order as the entry variants.
      /// </summary>
      internal static void pdApiExit1( uint fnc, int rc, uint t1, int s1, object d1 )
      {
         ulong e = 0;
         DB2Trace.PDExit1( NMP_API_ID( fnc ), rc, e, t1, s1, d1 );
      }

      internal static void pdApiExit2( uint fnc, int rc, uint t1, int s1, object d1,
                                                                uint t2, int s2, object d2 )
      {
         ulong e = 0;
         DB2Trace.PDExit2( NMP_API_ID( fnc ), rc, e, t1, s1, d1, t2, s2, d2 );
      }

      internal static void pdApiExit3( uint fnc, int rc, uint t1, int s1, object d1,
                                                                uint t2, int s2, object d2,
                                                                uint t3, int s3, object d3 )
      {
         ulong e = 0;
         DB2Trace.PDExit3( NMP_API_ID( fnc ), rc, e, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
      }

      /// <summary>
      /// Records a probe point inside an external-API function without any real payload.
      /// </summary>
      internal static void pdApiData( uint fnc, uint probe )
      {
         // A single string-typed triple with an int of 0 stands in for the payload, because
         // PDData1 always expects one triple.
         DB2Trace.PDData1( NMP_API_ID( fnc ), probe, PD_TYPE_STRING, 0, String.Empty );
      }

      /// <summary>
      /// The data variants tag values with a probe number so several points inside one function can
      /// be told apart in the trace.
      /// </summary>
      internal static void pdApiData1( uint fnc, uint probe, uint t1, int s1, object d1 )
      {
         DB2Trace.PDData1( NMP_API_ID( fnc ), probe, t1, s1, d1 );
      }

      internal static void pdApiData2( uint fnc, uint probe, uint t1, int s1, object d1,
                                                                   uint t2, int s2, object d2 )
      {
         DB2Trace.PDData2( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2 );
      }

      internal static void pdApiData3( uint fnc, uint probe, uint t1, int s1, object d1,
                                                                   uint t2, int s2, object d2,
                                                                   uint t3, int s3, object d3 )
      {
         DB2Trace.PDData3( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
      }

      internal static void pdApiData4( uint fnc, uint probe, uint t1, int s1, object d1,
                                                                   uint t2, int s2, object d2,
                                                                   uint t3, int s3, object d3,
                                                                   uint t4, int s4, object d4)
      {
         DB2Trace.PDData4( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
      }

      /// <summary>
      /// Internal-function family: same shapes as the pdApi* wrappers but keyed by NMP_FNC_ID, so
      /// entries, exits and data land under the internal-API category.
      /// </summary>
      internal static void pdFncEntry( uint fnc )
      {
         DB2Trace.PDEntry( NMP_FNC_ID( fnc ) );
      }
      internal static void pdFncEntry1( uint fnc, uint t1, int s1, object oData1 )
      {
         DB2Trace.PDEntry1( NMP_FNC_ID( fnc ), t1, s1, oData1 );
      }

      internal static void pdFncEntry2( uint fnc, uint t1, int s1, object oData1,
                                                                  uint t2, int s2, object oData2 )
      {
         DB2Trace.PDEntry2( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2 );
      }

      internal static void pdFncEntry3( uint fnc, uint t1, int s1, object oData1,
                                                                  uint t2, int s2, object oData2,
                                                                  uint t3, int s3, object oData3 )
      {
         DB2Trace.PDEntry3( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3 );
      }

      internal static void pdFncEntry4( uint fnc, uint t1, int s1, object oData1,
                                                                  uint t2, int s2, object oData2,
                                                                  uint t3, int s3, object oData3,
                                                                  uint t4, int s4, object oData4)
      {
         DB2Trace.PDEntry4( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2,
                                                        t3, s3, oData3, t4, s4, oData4 );
      }

      internal static void pdFncEntry5( uint fnc, uint t1, int s1, object oData1,
                                                                  uint t2, int s2, object oData2,
                                                                  uint t3, int s3, object oData3,
                                                                  uint t4, int s4, object oData4,
                                                                  uint t5, int s5, object oData5)
      {
         DB2Trace.PDEntry5( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2,
                                    t3, s3, oData3, t4, s4, oData4, t5, s5, oData5 );
      }

      /// <summary>
      /// Plain internal-function exit with return code 0; pair it with a pdFncEntry using the same
      /// fnc.
      /// </summary>
      internal static void pdFncExit( uint fnc )
      {
         ulong e = 0;
         DB2Trace.PDExit( NMP_FNC_ID( fnc ), 0, e );
      }

      /// <summary>
      /// Internal-function exit that records the given return code.
      /// </summary>
      internal static void pdFncExitRC( uint fnc, int rc )
      {
         ulong e = 0;
         DB2Trace.PDExit( NMP_FNC_ID( fnc ), rc, e );
      }

      internal static void pdFncExit1( uint fnc, int rc, uint t1, int s1, object d1 )
      {
         ulong e = 0;
         DB2Trace.PDExit1( NMP_FNC_ID( fnc ), rc, e, t1, s1, d1 );
      }

      internal static void pdFncExit2( uint fnc, int rc,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2 )
      {
         ulong e = 0;
         DB2Trace.PDExit2( NMP_FNC_ID( fnc ), rc, e, t1, s1, d1, t2, s2, d2 );
      }

      internal static void pdFncExit3( uint fnc, int rc,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3)
      {
         ulong e = 0;
         DB2Trace.PDExit3( NMP_FNC_ID( fnc ), rc, e, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
      }

      /// <summary>
      /// Probe-only record for an internal function; unlike pdApiData it passes the literal "PROBE
      /// ONLY" as the payload object, still with an int of 0.
      /// </summary>
      internal static void pdFncData( uint fnc, uint probe )
      {
         DB2Trace.PDData1( NMP_FNC_ID( fnc ), probe, PD_TYPE_STRING, 0, "PROBE ONLY" );
      }

      internal static void pdFncData1( uint fnc, uint probe, uint t1, int s1, object d1 )
      {
         DB2Trace.PDData1( NMP_FNC_ID( fnc ), probe, t1, s1, d1 );
      }

      internal static void pdFncData2( uint fnc, uint probe, uint t1, int s1, object d1,
                                                             uint t2, int s2, object d2 )
      {
         DB2Trace.PDData2( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2 );
      }

      internal static void pdFncData3( uint fnc, uint probe, uint t1, int s1,  object d1,
                                                             uint t2, int s2,  object d2 ,
                                                             uint t3, int s3,  object d3 )
      {
         DB2Trace.PDData3( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
      }

      internal static void pdFncData4( uint fnc, uint probe, uint t1, int s1, object d1,
                                                             uint t2, int s2, object d2,
                                                             uint t3, int s3, object d3,
                                                             uint t4, int s4, object d4)
      {
         DB2Trace.PDData4( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
                                                                         t4, s4, d4 );
      }

      /// <summary>
      /// Largest data variant, taking five triples after the probe number and forwarding them in
      /// order.
      /// </summary>
      internal static void pdFncData5( uint fnc, uint probe,
                                       uint t1, int s1, object d1, uint t2, int s2, object d2,
                                       uint t3, int s3, object d3, uint t4, int s4, object d4,
                                       uint t5, int s5, object d5)
      {
         DB2Trace.PDData5( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
                                                                      t4, s4, d4, t5, s5, d5 );
      }

      /// <summary>
      /// Asks DB2Trace for a stack trace at the given probe, keyed by the identifier NMP_API_ID
      /// builds from fnc.
      /// </summary>
      internal static void pdFncStackTrace( uint fnc, uint probe)
      {
         DB2Trace.PDStackTrace( NMP_API_ID( fnc ), probe );
      }

      /// <summary>
      /// Accepts a bit number and does nothing with it; calling it has no effect.
      /// </summary>
      internal static void pdTraceCodePath( uint nbit )
      { }

   }
}
