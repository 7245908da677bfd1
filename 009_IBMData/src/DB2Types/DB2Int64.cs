/*
 * A nullable 64-bit integer value type with parsing, conversions and string output. The null state
 * lives in a separate flag, not in the number, so default(DB2Int64) is null. Value and the
 * explicit cast throw on a null instance, while ToString prints "Null" and Parse turns that word
 * back into Null. Every public member wraps its work in trace entry and exit calls keyed by a
 * member number (1593 to 1599). The private helpers below pack that number with fixed product,
 * component and category codes into one 32-bit identifier and pass it to DB2Trace.
 */
using IBM.Data.DB2;
using System;
using System.Data.Common;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// IsNull, exposed through INullable, is the way to test for null without catching the
	/// exception that Value throws.
	/// </summary>
	public struct DB2Int64 : INullable
	{
		/// <summary>
		/// default leaves m_notNull false, so this instance reports IsNull true even though m_value
		/// holds 0.
		/// </summary>
		public static readonly DB2Int64 Null = default(DB2Int64);

		/// <summary>
		/// Built through the constructor, so it is non-null; 0 is an ordinary value here, not a
		/// null marker.
		/// </summary>
		public static readonly DB2Int64 Zero = new DB2Int64(0L);

		/// <summary>
		/// These are the bounds of long, and the constructor accepts every long, so no value is
		/// ever rejected.
		/// </summary>
		public static readonly DB2Int64 MaxValue = new DB2Int64(9223372036854775807L);

		public static readonly DB2Int64 MinValue = new DB2Int64(-9223372036854775808L);

		private long m_value;

		/// <summary>
		/// The flag is stored inverted so that zero-initialised memory (default, new DB2Int64(),
		/// array slots) is the null state without any constructor running.
		/// </summary>
		private bool m_notNull;

		/// <summary>
		/// Category codes for ECF_ID_PACK: 3 tags the public members traced through the pdApi
		/// helpers, 2 tags the pdFnc helpers.
		/// </summary>
		internal static uint ECF_ID_CAT_INTERNAL_API = 2u;

		internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;

		/// <summary>
		/// Product and component codes, fixed into every trace identifier by NMP_API_ID and
		/// NMP_FNC_ID.
		/// </summary>
		internal static uint PROD_DB2 = 3u;

		internal static uint SQLT_NMP = 84u;

		/// <summary>
		/// ECF_ID_PACK writes these same shifts as literals and never reads these fields, so
		/// changing a field alone alters no identifier.
		/// </summary>
		internal static uint ECF_ID_CAT_SHIFT = 16u;

		internal static uint ECF_ID_COMP_SHIFT = 19u;

		internal static uint ECF_ID_PROD_SHIFT = 27u;

		/// <summary>
		/// Type tags passed alongside each traced datum to label its kind.
		/// </summary>
		internal static uint PD_TYPE_BOOL = 34u;

		internal static uint PD_TYPE_STRING = 6u;

		internal static uint PD_TYPE_SINT = 13u;

		internal static uint PD_TYPE_UINT = 3u;

		internal static uint PD_TYPE_PTR = 1u;

		internal static uint PD_TYPE_HEXDUMP = 4u;

		internal static uint PD_TYPE_DECIMAL = 35u;

		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923u;

		/// <summary>
		/// A null input never reaches long.Parse: it logs rc -3 and throws ArgumentNull. Otherwise
		/// long.Parse, with its usual current-culture rules, runs first. The literal "Null" is
		/// checked only after that fails, and the check is case-sensitive, so "null" is an error.
		/// Exit codes: 0 for success or Null, -1 for a format error, -2 for anything else.
		/// </summary>
		public static DB2Int64 Parse(string szInt64)
		{
			pdApiEntry1(1593u, PD_TYPE_STRING, 0, szInt64);
			if (szInt64 != null)
			{
				try
				{
					// "42" yields a non-null 42; "9223372036854775808" overflows long and reaches
					// the -2 branch with its original exception.
					DB2Int64 dB2Int = new DB2Int64(long.Parse(szInt64));
					pdApiExit1(1593u, 0, PD_TYPE_STRING, 0, dB2Int);
					return dB2Int;
				}
				catch (Exception ex)
				{
					// This makes Parse the inverse of ToString for the null state: Null prints as
					// "Null", which parses back to Null.
					if (szInt64 == "Null")
					{
						DB2Int64 result = Null;
						pdApiExit1(1593u, 0, PD_TYPE_STRING, 0, result);
						return result;
					}
					// Format errors are replaced by a DB2FormatException that does not carry the
					// original exception; other exceptions, such as overflow, keep their own type.
					if (ex is FormatException)
					{
						pdApiExitRC(1593u, -1);
						throw IBM.Data.ADP.TraceException(new DB2FormatException());
					}
					pdApiExitRC(1593u, -2);
					throw IBM.Data.ADP.TraceException(ex);
				}
			}
			pdApiExitRC(1593u, -3);
			throw IBM.Data.ADP.ArgumentNull("szInt64");
		}

		/// <summary>
		/// Accepts every long, so a null instance can come only from default or the Null field.
		/// </summary>
		public DB2Int64(long value)
		{
			pdApiEntry1(1594u, PD_TYPE_STRING, 0, value);
			m_value = value;
			m_notNull = true;
			pdApiExit(1594u);
		}

		/// <summary>
		/// On a null instance this throws DB2NullValueException rather than returning the stored 0,
		/// after logging rc -1.
		/// </summary>
		public long Value
		{
			get
			{
				pdApiEntry(1595u);
				if (!m_notNull)
				{
					pdApiExit1(1595u, -1, PD_TYPE_STRING, 0, m_value);
					throw IBM.Data.ADP.TraceException(new DB2NullValueException());
				}
				pdApiExit1(1595u, 0, PD_TYPE_STRING, 0, m_value);
				return m_value;
			}
		}

		public bool IsNull
		{
			get
			{
				pdApiEntry(1596u);
				pdApiExit1(1596u, 0, PD_TYPE_BOOL, 0, !m_notNull);
				return !m_notNull;
			}
		}

		/// <summary>
		/// Goes through Value, so casting Null to long throws instead of yielding 0.
		/// </summary>
		public static explicit operator long(DB2Int64 source)
		{
			pdApiEntry1(1597u, PD_TYPE_STRING, 0, source);
			long value = source.Value;
			pdApiExit1(1597u, 0, PD_TYPE_STRING, 0, value);
			return value;
		}

		/// <summary>
		/// Never produces Null: 0L converts to a non-null zero.
		/// </summary>
		public static implicit operator DB2Int64(long source)
		{
			pdApiEntry1(1598u, PD_TYPE_STRING, 0, source);
			DB2Int64 dB2Int = new DB2Int64(source);
			pdApiExit1(1598u, 0, PD_TYPE_STRING, 0, dB2Int);
			return dB2Int;
		}

		/// <summary>
		/// Non-null values use long.ToString with the current culture.
		/// </summary>
		public override string ToString()
		{
			pdApiEntry(1599u);
			string result;
			if (!m_notNull)
			{
				result = "Null";
			}
			else
			{
				result = m_value.ToString();
			}
			pdApiExit1(1599u, 0, PD_TYPE_STRING, 0, result);
			return result;
		}

		/// <summary>
		/// Fields are ORed without masking, so func must fit in 16 bits, cat in 3, comp in 8 and
		/// prod in 5, or they spill into the next field. Example for NMP_API_ID(1593): 3&lt;&lt;27
		/// = 402653184, 84&lt;&lt;19 = 44040192, 3&lt;&lt;16 = 196608, plus 1593, giving 446891577.
		/// </summary>
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
		{
			return func | (cat << 16) | (comp << 19) | (prod << 27);
		}

		/// <summary>
		/// Differs from NMP_FNC_ID only in the category: 3 here, 2 there.
		/// </summary>
		internal static uint NMP_API_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
		}

		internal static uint NMP_FNC_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
		}

		/// <summary>
		/// The entry helpers forward each (type code, int, object) triple unchanged to DB2Trace
		/// under the external-category identifier; the numeric suffix is the number of triples.
		/// </summary>
		internal static void pdApiEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_API_ID(fnc));
		}

		internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
		{
			DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
		}

		internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
		{
			DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
		{
			DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
		}

		/// <summary>
		/// The exit helpers always report an elapsed time of 0. rc carries the outcome, and Parse
		/// and Value use negative values for failures.
		/// </summary>
		internal static void pdApiExit(uint fnc)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit(NMP_API_ID(fnc), 0, elapsedTime);
		}

		internal static void pdApiExitRC(uint fnc, int rc)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit(NMP_API_ID(fnc), rc, elapsedTime);
		}

		internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit1(NMP_API_ID(fnc), rc, elapsedTime, t1, s1, d1);
		}

		internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit2(NMP_API_ID(fnc), rc, elapsedTime, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit3(NMP_API_ID(fnc), rc, elapsedTime, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		/// <summary>
		/// Logs a probe point whose only datum is an empty string.
		/// </summary>
		internal static void pdApiData(uint fnc, uint probe)
		{
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
		}

		internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
		{
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
		}

		internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		/// <summary>
		/// These mirror the pdApi helpers but use the internal category through NMP_FNC_ID.
		/// </summary>
		internal static void pdFncEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_FNC_ID(fnc));
		}

		internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
		{
			DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
		}

		internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
		{
			DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
		}

		internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
		{
			DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
		}

		internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
		{
			DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
		}

		internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
		{
			DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
		}

		internal static void pdFncExit(uint fnc)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, elapsedTime);
		}

		internal static void pdFncExitRC(uint fnc, int rc)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, elapsedTime);
		}

		internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, elapsedTime, t1, s1, d1);
		}

		internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, elapsedTime, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			ulong elapsedTime = 0uL;
			DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, elapsedTime, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		/// <summary>
		/// Logs a probe with no payload, labelled "PROBE ONLY".
		/// </summary>
		internal static void pdFncData(uint fnc, uint probe)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
		}

		internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
		}

		internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
		{
			DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		/// <summary>
		/// Builds its identifier with NMP_API_ID, so stack traces are filed under the external
		/// category.
		/// </summary>
		internal static void pdFncStackTrace(uint fnc, uint probe)
		{
			DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
		}

		internal static void pdTraceCodePath(uint nbit)
		{
		}
	}
}
