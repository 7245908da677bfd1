/*
 * A nullable single-precision value type that admits only finite floats. The constructor rejects
 * infinity and NaN, so every non-null instance holds a finite number, whether it came from Parse
 * or the implicit conversion. The null state lives in a separate flag, so default(DB2Real) is
 * null. Value and the explicit cast throw on it, and ToString prints "Null", which Parse maps
 * back. Each public member wraps its work in trace entry and exit calls numbered 1600 to 1606,
 * which the private helpers pack into 32-bit identifiers for DB2Trace.
 */
using IBM.Data.DB2;
using System;
using System.Data.Common;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// IsNull, exposed through INullable, is the non-throwing way to check for null before reading
	/// Value.
	/// </summary>
	public struct DB2Real : INullable
	{
		/// <summary>
		/// Zero-initialised: m_notNull is false and m_value is 0f.
		/// </summary>
		public static readonly DB2Real Null = default(DB2Real);

		/// <summary>
		/// A non-null zero; 0f passes the constructor's finiteness check.
		/// </summary>
		public static readonly DB2Real Zero = new DB2Real(0f);

		/// <summary>
		/// MaxValue and MinValue are float's finite extremes. MinValue is the most negative float,
		/// not the smallest positive one.
		/// </summary>
		public static readonly DB2Real MaxValue = new DB2Real(3.40282347E+38f);

		public static readonly DB2Real MinValue = new DB2Real(-3.40282347E+38f);

		private float m_value;

		/// <summary>
		/// The flag is stored inverted so that zeroed memory means null without the constructor
		/// running.
		/// </summary>
		private bool m_notNull;

		/// <summary>
		/// Category codes fed to ECF_ID_PACK: 3 for the pdApi helpers, 2 for the pdFnc helpers.
		/// </summary>
		internal static uint ECF_ID_CAT_INTERNAL_API = 2u;

		internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;

		internal static uint PROD_DB2 = 3u;

		internal static uint SQLT_NMP = 84u;

		/// <summary>
		/// ECF_ID_PACK uses the same shifts as literals and never reads these fields.
		/// </summary>
		internal static uint ECF_ID_CAT_SHIFT = 16u;

		internal static uint ECF_ID_COMP_SHIFT = 19u;

		internal static uint ECF_ID_PROD_SHIFT = 27u;

		/// <summary>
		/// Type tags logged with each traced datum.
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
		/// A null input logs rc -3 and throws ArgumentNull. Otherwise float.Parse runs first with
		/// current-culture rules, and the case-sensitive "Null" check happens only after it fails.
		/// Because the constructor runs inside the try, its rejection of infinity or NaN is caught
		/// by the same handler. Exit codes: 0 for success or Null, -1 for a format error, -2
		/// otherwise.
		/// </summary>
		public static DB2Real Parse(string szReal)
		{
			pdApiEntry1(1600u, PD_TYPE_STRING, 0, szReal);
			if (szReal != null)
			{
				try
				{
					// "1.5" yields 1.5. A string that float.Parse reads as NaN, or an out-of-range
					// number that either fails in float.Parse or comes back as infinity, ends in
					// the handler below.
					DB2Real dB2Real = new DB2Real(float.Parse(szReal));
					pdApiExit1(1600u, 0, PD_TYPE_STRING, 0, dB2Real);
					return dB2Real;
				}
				catch (Exception ex)
				{
					// Accepts the exact word ToString prints for a null instance, so ToString and
					// Parse round-trip Null.
					if (szReal == "Null")
					{
						DB2Real result = Null;
						pdApiExit1(1600u, 0, PD_TYPE_STRING, 0, result);
						return result;
					}
					// Format errors become DB2FormatException without the original; every other
					// exception keeps its identity on the rc -2 path.
					if (ex is FormatException)
					{
						pdApiExitRC(1600u, -1);
						throw IBM.Data.ADP.TraceException(new DB2FormatException());
					}
					pdApiExitRC(1600u, -2);
					throw IBM.Data.ADP.TraceException(ex);
				}
			}
			pdApiExitRC(1600u, -3);
			throw IBM.Data.ADP.ArgumentNull("szReal");
		}

		/// <summary>
		/// The check runs before any field is set, so a rejected value leaves no partly built
		/// instance. Its trace shows an entry with no matching exit.
		/// </summary>
		public DB2Real(float value)
		{
			pdApiEntry1(1601u, PD_TYPE_DECIMAL, 0, value);
			// 1f/0f is positive infinity and throws; float.MaxValue itself is finite and passes.
			if (float.IsInfinity(value) || float.IsNaN(value))
			{
				throw IBM.Data.ADP.Overflow();
			}
			m_value = value;
			m_notNull = true;
			pdApiExit(1601u);
		}

		/// <summary>
		/// On a null instance this throws DB2NullValueException after logging rc -1, rather than
		/// returning the stored 0f.
		/// </summary>
		public float Value
		{
			get
			{
				pdApiEntry(1602u);
				if (!m_notNull)
				{
					pdApiExit1(1602u, -1, PD_TYPE_STRING, 0, m_value);
					throw IBM.Data.ADP.TraceException(new DB2NullValueException());
				}
				pdApiExit1(1602u, 0, PD_TYPE_STRING, 0, m_value);
				return m_value;
			}
		}

		public bool IsNull
		{
			get
			{
				pdApiEntry(1603u);
				pdApiExit1(1603u, 0, PD_TYPE_BOOL, 0, !m_notNull);
				return !m_notNull;
			}
		}

		/// <summary>
		/// Reads through Value, so casting Null to float throws.
		/// </summary>
		public static explicit operator float(DB2Real source)
		{
			pdApiEntry1(1604u, PD_TYPE_STRING, 0, source);
			float value = source.Value;
			pdApiExit1(1604u, 0, PD_TYPE_DECIMAL, 0, value);
			return value;
		}

		/// <summary>
		/// Although implicit, this conversion can throw: DB2Real r = float.NaN fails the
		/// constructor's check.
		/// </summary>
		public static implicit operator DB2Real(float source)
		{
			pdApiEntry1(1605u, PD_TYPE_DECIMAL, 0, source);
			DB2Real dB2Real = new DB2Real(source);
			pdApiExit1(1605u, 0, PD_TYPE_STRING, 0, dB2Real);
			return dB2Real;
		}

		/// <summary>
		/// Non-null values use float.ToString with the current culture.
		/// </summary>
		public override string ToString()
		{
			pdApiEntry(1606u);
			string result;
			if (!m_notNull)
			{
				result = "Null";
			}
			else
			{
				result = m_value.ToString();
			}
			pdApiExit1(1606u, 0, PD_TYPE_STRING, 0, result);
			return result;
		}

		/// <summary>
		/// The same unmasked packing as in DB2Int64. NMP_API_ID(1600) gives 402653184 + 44040192 +
		/// 196608 + 1600 = 446891584.
		/// </summary>
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
		{
			return func | (cat << 16) | (comp << 19) | (prod << 27);
		}

		/// <summary>
		/// External category 3, used by every public member's trace calls here.
		/// </summary>
		internal static uint NMP_API_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
		}

		/// <summary>
		/// Internal category 2; otherwise identical to NMP_API_ID.
		/// </summary>
		internal static uint NMP_FNC_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
		}

		/// <summary>
		/// Each helper forwards its (type code, int, object) triples unchanged, in order, to the
		/// matching DB2Trace call.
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
		/// The elapsed time is always reported as 0; only rc and the optional data vary between
		/// exit helpers.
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
		/// Marks a probe point with an empty-string datum.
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
		/// The pdFnc helpers match the pdApi ones except that they identify through NMP_FNC_ID.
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
		/// Marks a bare probe under the literal label "PROBE ONLY".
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
		/// Identifies through NMP_API_ID, placing stack traces in the external category.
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
