/*
 * Looks up localized strings by resource id through the ResourceManager exposed by Resource and
 * fills numbered %n placeholders with caller values. Each instance fixes one CultureInfo when it
 * is built: either the current culture or one passed in. GetString and the two-argument
 * ReadLocalResourceString use that stored culture, while the three-argument overload takes its
 * culture per call. The class also carries static tracing helpers that pack function numbers into
 * 32-bit ids and forward type/value triples to DB2Trace; they share no state with the lookup
 * methods.
 */
using System;
using System.Globalization;

namespace IBM.Data.DB2
{
	/// <summary>
	/// Provides access to localized resource strings.
	/// </summary>
	public sealed partial class DB2Resource
	{
        /// <summary>
        /// Default constructor.
        /// Uses the current culture.
        /// </summary>
        public DB2Resource() { }
        
        
        [System.Security.SecuritySafeCritical]
        public DB2Resource(CultureInfo cultureInfo) {
            // Overwrites the current-culture default set by the field initializer. A null argument
            // is stored as is and passed to ResourceManager.GetString, which then falls back to
            // the current UI culture.
            this.m_cultureInfo = cultureInfo;
        }
        
        /// <summary>
        /// Field initializers run before either constructor body, so the parameterless constructor
        /// keeps the culture that was current at construction. Later changes to the thread's
        /// culture do not affect an existing instance.
        /// </summary>
        private CultureInfo m_cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
        
        /// <summary>
        /// 
        /// This function takes in a readonly String which is the resource id and returns the corresponding string. 
        /// 
        /// </summary>
        /// 
        /// <param name="stringID">
        /// Resource id of the string to be returned.
        /// </param>
        /// 
        /// <returns>
        /// String found at the specified location.
        /// </returns> 
        public string GetString(string stringID) {
           // Passes null substitutions, so the looked-up text is returned untouched, including any
           // %n markers it contains.
           return ReadLocalResourceString(stringID,null,m_cultureInfo);
        }

		/// <summary>
            /// 
		/// This function takes in a string which is the resource id and parameters to be replaced. 
		/// 
		/// </summary>
		/// 
		/// <param name="resStringID">
		/// string which defines the resource id of the string.
		/// </param>
		/// 
		/// <param name="subStrings">
		/// string array which represents the parameters to be replaced.
		/// </param>
            /// <param name="cultureInfo">
            /// culture info to use to find the right resource 
            /// </param>
		/// 
		/// <returns>
		/// String found at the specified location.
		/// </returns>
		public string ReadLocalResourceString(string resStringID, string[] subStrings, System.Globalization.CultureInfo cultureInfo) 
		{
			// ResourceManager.GetString returns null for an unknown id, and the null-subStrings
			// path below hands that null back unchanged.
			string tempResString = Resource.ResourceManager.GetString(resStringID, cultureInfo);
			if(subStrings == null)
				return tempResString;
			// Placeholders are 1-based: index 0 fills "%1" and index 1 fills "%2". Example: the
			// text "Table %1 has %2 rows" with {"T1","5"} gives "Table T1 has 5 rows". An empty
			// array returns the text unchanged.
			for(int tempInt = 0; tempInt < subStrings.Length; tempInt++)
			{
              string tempReplacement = subStrings[tempInt];
              // Replace swaps every occurrence of the marker, so a repeated "%1" takes the same
              // value each time. A null element removes the marker, since String.Replace treats a
              // null new value as empty.
              tempResString = tempResString.Replace("%"+(tempInt+1).ToString(), tempReplacement);
            }
			return tempResString;
		}
		
        /// <summary>
        /// This overload behaves like the one above, with the culture stored in this instance.
        /// </summary>
        public string ReadLocalResourceString(string resStringID, string[] subStrings)
        {
          // Same lookup and substitution as the three-argument overload, but with the culture
          // fixed at construction; GetString gets the same result through the other overload by
          // passing m_cultureInfo itself.
          string tempResString = Resource.ResourceManager.GetString(resStringID, m_cultureInfo);
          if(subStrings == null)
            return tempResString;
          for(int tempInt = 0; tempInt < subStrings.Length; tempInt++)
          {
            string tempReplacement = subStrings[tempInt];
            // Each pass works on the result of the previous one, so substitutions are applied in
            // array order.
            tempResString = tempResString.Replace("%"+(tempInt+1).ToString(), tempReplacement);
          }
          return tempResString;
        }

		/// <summary>
		/// The static fields and trace helpers from here down never touch m_cultureInfo or the
		/// ResourceManager; they only build identifiers and call DB2Trace.
		/// </summary>
		internal static uint ECF_ID_CAT_INTERNAL_API = 2;
		internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
		internal static uint PROD_DB2		 = 3;
		internal static uint SQLT_NMP		 = 84;
		internal static uint ECF_ID_CAT_SHIFT = 16;
		internal static uint ECF_ID_COMP_SHIFT = 19;
		internal static uint ECF_ID_PROD_SHIFT = 27;
		/// <summary>
		/// Fields are ORed without masking: func in bits 0-15, cat in 16-18, comp in 19-26, prod
		/// from bit 27. Example: NMP_FNC_ID(10) = 10 | 2&lt;&lt;16 | 84&lt;&lt;19 | 3&lt;&lt;27 =
		/// 10 + 131072 + 44040192 + 402653184 = 446824458.
		/// </summary>
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) 
		{
			return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
		}

		/* PDData() types */
		internal static uint PD_TYPE_BOOL   		= 34;
		/// <summary>
		/// Type codes passed as the first member of each type/value triple that the helpers forward
		/// to DB2Trace.
		/// </summary>
		internal static uint PD_TYPE_STRING   		= 6;
		internal static uint PD_TYPE_SINT   		= 13;
		internal static uint PD_TYPE_UINT   		= 3;
		internal static uint PD_TYPE_PTR    		= 1;
		internal static uint PD_TYPE_HEXDUMP		= 4;
		internal static uint PD_TYPE_DECIMAL		= 35;
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

		/// <summary>
		/// Category 3 here and 2 in NMP_FNC_ID differ only in bit 16, so matching API and function
		/// ids for the same number differ by exactly 65536.
		/// </summary>
		internal static uint NMP_API_ID( uint fnc )
		{
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc  ); 
		}
		internal static uint NMP_FNC_ID( uint fnc )
		{
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc  ); 
		}
		/// <summary>
		/// The numbered pdApiEntry variants forward one to seven type/value triples; the suffix
		/// counts the triples, and there is no six-triple variant.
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

		/// <summary>
		/// Reports a return code of 0 and a zero ulong; the RC and numbered exit helpers pass the
		/// caller's rc through instead.
		/// </summary>
		internal static void pdApiExit( uint fnc )
		{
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

		/// <summary>
		/// Probe-only record: the probe number is traced with an empty string as its single
		/// payload.
		/// </summary>
		internal static void pdApiData( uint fnc, uint probe )
		{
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
		/// These helpers mirror the pdApi ones, except that their ids are built with category 2
		/// through NMP_FNC_ID.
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
			// The probe-only record here carries the literal text "PROBE ONLY" rather than the
			// empty string used by pdApiData.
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

		/// <summary>
		/// Five payload triples exist only in the pdFnc family; the pdApiData helpers stop at four.
		/// </summary>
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

	} // class DB2Resource

} // namespace IBM.Data.DB2
