/*
 * Holds process-wide localization settings and one shared DB2Resource, and supplies static tracing
 * helpers that wrap DB2Trace. Callers set the locale (and optionally a file name and location),
 * then call Initialize, which builds m_resource once from the stored locale. Each setter and
 * Initialize brackets its work with an entry and exit trace call that use the same function
 * number. The trace helpers pack a small function number into a 32-bit identifier through
 * NMP_API_ID or NMP_FNC_ID. They then forward their type/value arguments unchanged to DB2Trace.
 */
using System;
using System.Globalization;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Encasulates the Natural Language Support component.
  /// </summary>

	public sealed class CNLS {
		/// <summary>
		/// Resource object, used to access localized strings
		/// </summary>
		public static DB2Resource m_resource;
		/// <summary>
		/// Culture name read by Initialize; it stays null until SetLocale runs, and while null
		/// Initialize builds the resource with the current culture instead.
		/// </summary>
		private static string m_locale;
		private static string m_localeFileName;
		private static string m_location;
		/// <summary>
		/// sets the locale string eg: "ja-JP"
		/// </summary>
		/// <param name="locale"></param>
		public static void SetLocale(string locale) {
			// The incoming locale is traced as a string value before it is stored; entry and exit
			// both use 1742, so the pair can be matched in the trace.
			pdApiEntry1( 1742, PD_TYPE_STRING, 0, locale );
			// Only takes effect if set before Initialize: once m_resource exists, Initialize does
			// not rebuild it, so a later locale change is not applied to the shared resource.
			m_locale = locale;
			pdApiExit( 1742 );
		}
		/// <summary>
		/// Sets the locale file name, eg: "DB2.dll"
		/// </summary>
		/// <param name="fileName"></param>
		public static void SetLocaleFileName(string fileName) {
			// Traced and stored the same way as SetLocale, under function number 1743.
			pdApiEntry1( 1743, PD_TYPE_STRING, 0, fileName );
			m_localeFileName = fileName;
			pdApiExit( 1743 );
		}
		/// <summary>
		/// Sets the location of the locale file eg: "~\..\resources\DB2.Nls.dll"
		/// </summary>
		/// <param name="location"></param>
		public static void SetLocaleFileLocation(string location) {
			// Traced and stored the same way as SetLocale, under function number 1744.
			pdApiEntry1( 1744, PD_TYPE_STRING, 0, location );
			m_location = location;
			pdApiExit( 1744 );
		}
		/// <summary>
		/// Initializes the IBM.Data.DB2.CNLS object
		/// </summary>
		public static void Initialize() {
			pdApiEntry( 1745 );
			// Only the first call that finds m_resource null builds it; repeated calls do nothing
			// beyond writing the trace pair.
			if ( m_resource == null ) {
				if ( m_locale == null ) {
					m_resource = new DB2Resource();
				} else {
					// The stored name becomes a CultureInfo here; a name .NET does not recognise
					// throws, so m_resource stays null and the exit trace for 1745 is not written.
					m_resource = new DB2Resource( new CultureInfo( m_locale ) );
				}
			}
			pdApiExit( 1745 );
		}

		

		/// <summary>
		/// Category values placed at bit 16 by ECF_ID_PACK: NMP_FNC_ID uses 2 and NMP_API_ID uses
		/// 3.
		/// </summary>
		internal static uint ECF_ID_CAT_INTERNAL_API = 2;
		internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
		internal static uint PROD_DB2		 = 3;
		internal static uint SQLT_NMP		 = 84;
		/// <summary>
		/// Bit offsets for the packed identifier: func fills bits 0-15, cat bits 16-18, comp bits
		/// 19-26 and prod bits 27 upward. Because the parts are ORed and not masked, a func above
		/// 65535, a cat above 7 or a comp above 255 spills into the next field.
		/// </summary>
		internal static uint ECF_ID_CAT_SHIFT = 16;
		internal static uint ECF_ID_COMP_SHIFT = 19;
		internal static uint ECF_ID_PROD_SHIFT = 27;
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) 
		{
			// Example: NMP_API_ID(1742) = 1742 | 3<<16 | 84<<19 | 3<<27 = 1742 + 196608 + 44040192
			// + 402653184 = 446891726 (0x1AA306CE); with category 2 the result is 446826190.
			return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
		}

		/* PDData() types */
		internal static uint PD_TYPE_BOOL   		= 34;
		/// <summary>
		/// Type codes passed as the first member of each type/value triple; the setters above use
		/// PD_TYPE_STRING with 0 in the Int32 slot for their string argument.
		/// </summary>
		internal static uint PD_TYPE_STRING   		= 6;
		internal static uint PD_TYPE_SINT   		= 13;
		internal static uint PD_TYPE_UINT   		= 3;
		internal static uint PD_TYPE_PTR    		= 1;
		internal static uint PD_TYPE_HEXDUMP		= 4;
		internal static uint PD_TYPE_DECIMAL		= 35;
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

		internal static uint NMP_API_ID( uint fnc )
		{
			// Category 3 here and 2 in NMP_FNC_ID differ only in bit 16, so an API id and a
			// function id with the same number differ by exactly 65536.
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc  ); 
		}
		internal static uint NMP_FNC_ID( uint fnc )
		{
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc  ); 
		}
		/// <summary>
		/// The numbered Entry variants forward one to seven type/value triples, with the suffix
		/// counting the triples; no six-triple variant exists.
		/// </summary>
		internal static void pdApiEntry( uint fnc )
		{
			DB2Trace.PDEntry( NMP_API_ID( fnc ) );
		}

		internal static void pdApiEntry1( uint fnc, uint t1, Int32 s1, object d1 )
		{
			DB2Trace.PDEntry1( NMP_API_ID( fnc ), t1, s1, d1 );
		}

		internal static void pdApiEntry2( uint fnc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2 )
		{
			DB2Trace.PDEntry2( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiEntry3( uint fnc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3 )
		{
			DB2Trace.PDEntry3( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2, t3, s3, d3 );
		}

		internal static void pdApiEntry4( uint fnc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3,
			uint t4, Int32 s4, object d4 )
		{
			DB2Trace.PDEntry4( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4 );
		}

		internal static void pdApiEntry5( uint fnc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3,
			uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5 )
		{
			DB2Trace.PDEntry5( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4, t5, s5, d5 );
		}

		internal static void pdApiEntry7( uint fnc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3,
			uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5,
			uint t6, Int32 s6, object d6, uint t7, Int32 s7, object d7 )
		{
			DB2Trace.PDEntry7( NMP_API_ID( fnc ), t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7 );
		}

		internal static void pdApiExit( uint fnc )
		{
			// This exit reports a return code of 0 and a zero ulong; pdApiExitRC and the numbered
			// exits pass the caller's rc instead.
			ulong dummy = 0;
			DB2Trace.PDExit( NMP_API_ID( fnc ), 0, dummy );
		}

		internal static void pdApiExitRC( uint fnc, int rc )
		{
			ulong dummy = 0;
			DB2Trace.PDExit( NMP_API_ID( fnc ), rc, dummy );
		}

		internal static void pdApiExit1( uint fnc, int rc, uint t1, Int32 s1, object d1 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit1( NMP_API_ID( fnc ), rc, dummy, t1, s1, d1 );
		}

		internal static void pdApiExit2( uint fnc, 
			int rc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit2( NMP_API_ID( fnc ), rc, dummy, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiExit3( uint fnc, 
			int rc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2,
			uint t3, Int32 s3, object d3 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit3( NMP_API_ID( fnc ), rc, dummy, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3 );
		}

		internal static void pdApiData( uint fnc, uint probe )
		{
			// Probe-only record: the probe number is traced with an empty string as its single
			// payload.
			DB2Trace.PDData1( NMP_API_ID( fnc ), probe, PD_TYPE_STRING, 0, String.Empty );
		}

		internal static void pdApiData1( uint fnc, uint probe, uint t1, Int32 s1, object d1 )
		{
			DB2Trace.PDData1( NMP_API_ID( fnc ), probe, t1, s1, d1 );
		}

		internal static void pdApiData2( uint fnc, uint probe, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2 )
		{
			DB2Trace.PDData2( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiData3( uint fnc, uint probe, uint t1, Int32 s1, object d1,
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3 )
		{
			DB2Trace.PDData3( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3 );
		}

		internal static void pdApiData4( uint fnc, uint probe, uint t1, Int32 s1, object d1,
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3, 
			uint t4, Int32 s4, object d4 )
		{
			DB2Trace.PDData4( NMP_API_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4 );
		}

		/// <summary>
		/// The pdFnc helpers mirror the pdApi ones, but their ids use category 2 through
		/// NMP_FNC_ID.
		/// </summary>
		internal static void pdFncEntry( uint fnc )
		{
			DB2Trace.PDEntry( NMP_FNC_ID( fnc ) );
		}

		internal static void pdFncEntry1( uint fnc, uint t1, Int32 s1, object oData1 )
		{
			DB2Trace.PDEntry1( NMP_FNC_ID( fnc ), t1, s1, oData1 );
		}

		internal static void pdFncEntry2( uint fnc, uint t1, Int32 s1, object oData1, 
			uint t2, Int32 s2, object oData2 )
		{
			DB2Trace.PDEntry2( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2 );
		}

		internal static void pdFncEntry3( uint fnc, uint t1, Int32 s1, object oData1,
			uint t2, Int32 s2, object oData2, uint t3, Int32 s3, object oData3 )
		{
			DB2Trace.PDEntry3( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2, 
				t3, s3, oData3 );
		}

		internal static void pdFncEntry4( uint fnc, uint t1, Int32 s1, object oData1, 
			uint t2, Int32 s2, object oData2, uint t3, Int32 s3, object oData3, 
			uint t4, Int32 s4, object oData4 )
		{
			DB2Trace.PDEntry4( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2, 
				t3, s3, oData3, t4, s4, oData4 );
		}

		internal static void pdFncEntry5( uint fnc, uint t1, Int32 s1, object oData1, 
			uint t2, Int32 s2, object oData2, uint t3, Int32 s3, object oData3, 
			uint t4, Int32 s4, object oData4, uint t5, Int32 s5, object oData5 )
		{
			DB2Trace.PDEntry5( NMP_FNC_ID( fnc ), t1, s1, oData1, t2, s2, oData2, 
				t3, s3, oData3, t4, s4, oData4, t5, s5, oData5 );
		}

		internal static void pdFncExit( uint fnc )
		{
			ulong dummy = 0;
			DB2Trace.PDExit( NMP_FNC_ID( fnc ), 0, dummy );
		}

		internal static void pdFncExitRC( uint fnc, int rc )
		{
			ulong dummy = 0;
			DB2Trace.PDExit( NMP_FNC_ID( fnc ), rc, dummy );
		}

		internal static void pdFncExit1( uint fnc, int rc, uint t1, Int32 s1, object d1 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit1( NMP_FNC_ID( fnc ), rc, dummy, t1, s1, d1 );
		}

		internal static void pdFncExit2( uint fnc, 
			int rc, uint t1, Int32 s1, object d1, uint t2, Int32 s2, object d2 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit2( NMP_FNC_ID( fnc ), rc, dummy, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdFncExit3( uint fnc, int rc, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3 )
		{
			ulong dummy = 0;
			DB2Trace.PDExit3( NMP_FNC_ID( fnc ), rc, dummy, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3 );
		}

		internal static void pdFncData( uint fnc, uint probe )
		{
			// Unlike pdApiData, the probe-only record here carries the literal text "PROBE ONLY"
			// as its payload.
			DB2Trace.PDData1( NMP_FNC_ID( fnc ), probe, PD_TYPE_STRING, 0, "PROBE ONLY" );
		}

		internal static void pdFncData1( uint fnc, uint probe, uint t1, Int32 s1, object d1 )
		{
			DB2Trace.PDData1( NMP_FNC_ID( fnc ), probe, t1, s1, d1 );
		}

		internal static void pdFncData2( uint fnc, uint probe, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2 )
		{
			DB2Trace.PDData2( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdFncData3( uint fnc, uint probe, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3 )
		{
			DB2Trace.PDData3( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3 );
		}

		internal static void pdFncData4( uint fnc, uint probe, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3, 
			uint t4, Int32 s4, object d4 )
		{
			DB2Trace.PDData4( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4 );
		}

		internal static void pdFncData5( uint fnc, uint probe, uint t1, Int32 s1, object d1, 
			uint t2, Int32 s2, object d2, uint t3, Int32 s3, object d3, 
			uint t4, Int32 s4, object d4, uint t5, Int32 s5, object d5 )
		{
			DB2Trace.PDData5( NMP_FNC_ID( fnc ), probe, t1, s1, d1, t2, s2, d2, 
				t3, s3, d3, t4, s4, d4, t5, s5, d5  );
		}

		internal static void pdFncStackTrace( uint fnc, uint probe )
		{
			DB2Trace.PDStackTrace( NMP_API_ID( fnc ), probe );
		}

		internal static void pdTraceCodePath( uint nbit )
		{
			return;
		}


	} // class CNLS

} // Namespace IBM.Data.DB2
