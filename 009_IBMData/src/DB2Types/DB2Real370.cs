/*
 * Holds a nullable DB2 floating-point value as a double: an instance is either null or holds a
 * finite double, and Parse, the constructor, the two conversion operators and ToString move values
 * in and out. Each public method and property opens with a trace entry call through the pdApi
 * helpers and records an exit on its usual paths. Those helpers pack a member number into a 32-bit
 * trace ID with ECF_ID_PACK and pass it to DB2Trace. Reading Value or converting to double on a
 * null instance throws DB2NullValueException. ToString writes "Null" for a null instance and Parse
 * accepts that same text, so null round-trips through strings.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using IBM.Data.DB2;

    /// <summary>Represents a variable-precision signed floating point number representable in the range from approximately 5.4E-79 through 7.2E+75.</summary>
    public struct DB2Real370 : INullable
    {
        /// <summary>
        /// The stored number, which matters only when m_notNull is true; the default (null)
        /// instance holds zero here.
        /// </summary>
        private double m_value;
        /// <summary>
        /// Kept inverted so that a zero-initialised struct, such as default(DB2Real370) or the Null
        /// field built with new DB2Real370(), reads as null; only the double constructor sets it to
        /// true.
        /// </summary>
        private bool m_notNull;

        /// <summary>Converts the string representation of a number to its <see cref="DB2Real370"/> equivalent.</summary>
        /// <param name="szReal370">A string that contains a number to convert.</param>
        /// <returns>A structure that contains the value that was parsed.</returns>
        static public DB2Real370 Parse(string szReal370)
        {
            // The entry is traced before the null check, so a null argument is still traced on
            // entry and then exits with code -3.
            pdApiEntry1(1667u, PD_TYPE_STRING, 0, szReal370);
            if (szReal370 != null)
            {
                try
                {
                    // double.Parse uses the current culture, and its result then goes through the
                    // constructor, so text that double.Parse turns into NaN or an infinity is
                    // rejected by that check and lands in the catch below.
                    DB2Real370 value = new DB2Real370(double.Parse(szReal370));
                    pdApiExit1(1667u, 0, PD_TYPE_STRING, 0, value);
                    return value;
                }
                catch (Exception e)
                {
                    // Let's check if the value is a DB2Real370.Null
                    if (szReal370 == "Null")
                    {
                        // Only the exact, case-sensitive text "Null" is accepted, which is what
                        // ToString writes for a null instance; this is reached only after
                        // double.Parse has failed on that text.
                        DB2Real370 value = Null;
                        pdApiExit1(1667u, 0, PD_TYPE_STRING, 0, value);
                        return value;
                    }
                    else if (e is FormatException)
                    {
                        // A format failure is replaced by a DB2FormatException whose message comes
                        // from a resource string, with exit code -1; the original exception is not
                        // attached to it.
                        pdApiExitRC(1667u, -1);
                        throw ADP.TraceException(new DB2FormatException());
                    }
                    else
                    {
                        // Any other exception, such as one from the constructor's NaN and infinity
                        // check, is passed to ADP.TraceException and thrown, with exit code -2.
                        pdApiExitRC(1667u, -2);
                        throw ADP.TraceException(e);
                    }
                }
            }
            else
            {
                // A null string is reported as a null argument rather than as a format error, with
                // exit code -3.
                pdApiExitRC(1667u, -3);
                throw ADP.ArgumentNull("szReal370");
            }
        }

        /// <summary>Initializes a new instance of the <see cref="DB2Real370"/> with the specified value.</summary>
        public DB2Real370(double value)
        {
            // Only NaN and the two infinities are rejected; every finite double, for example
            // 1E+300 or 1E-300, is stored as given.
            pdApiEntry1(1668u, PD_TYPE_DECIMAL, 0, value);
            if (Double.IsNaN(value) || Double.IsInfinity(value))
            {
                throw ADP.Overflow();
            }
            m_value = value;
            // Setting this flag is what makes the instance non-null; a struct created any other
            // way stays null.
            m_notNull = true;
            pdApiExit(1668u);
        }

        /// <summary>Gets the value of the <see cref="DB2Real370"/> instance.</summary>
        public double Value
        {
            get
            {
                pdApiEntry(1669u);
                // A null instance throws instead of returning the stored zero, so callers check
                // IsNull first; the exit trace still records m_value, with code -1.
                if (!m_notNull)
                {
                    pdApiExit1(1669u, -1, PD_TYPE_DECIMAL, 0, m_value);
                    throw ADP.TraceException(new DB2NullValueException());
                }
                pdApiExit1(1669u, 0, PD_TYPE_DECIMAL, 0, m_value);
                return m_value;
            }
        }

        /// <summary>Gets a value that indicates whether this <see cref="DB2Real370"/> instance is <see cref="Null"/>.</summary>
        public bool IsNull
        {
            get
            {
                pdApiEntry(1670u);
                pdApiExit1(1670u, 0, PD_TYPE_BOOL, 0, !m_notNull);
                return !m_notNull;
            }
        }

        /// <summary>An explicit cast from <see cref="DB2Real370"/> to double that gets the double value of a <see cref="DB2Real370"/>.</summary>
        public static explicit operator double(DB2Real370 source)
        {
            pdApiEntry1(1671u, PD_TYPE_STRING, 0, source);
            // Goes through Value, so converting a null instance throws DB2NullValueException
            // rather than yielding 0.0.
            double d = source.Value;
            pdApiExit1(1671u, 0, PD_TYPE_DECIMAL, 0, d);
            return d;
        }

        /// <summary>An implicit cast from <see cref="double"/> to <see cref="DB2Real370"/> that gets the db2Real370 value of a double.</summary>
        public static implicit operator DB2Real370(double source)
        {
            pdApiEntry1(1672u, PD_TYPE_DECIMAL, 0, source);
            // Because this conversion is implicit, assigning double.NaN or an infinity to a
            // DB2Real370 variable throws from the constructor at the point of assignment.
            DB2Real370 real370Val = new DB2Real370(source);
            pdApiExit1(1672u, 0, PD_TYPE_STRING, 0, real370Val);
            return real370Val;
        }
        /// <summary>Converts the value of the <see cref="DB2Real370"/> instance to its equivalent string representation.</summary>
        /// <returns>A string that contains of the value of the <see cref="DB2Real370"/> instance.</returns>
        public override string ToString()
        {
            pdApiEntry(1673u);
            string szRet;
            // Null prints as the literal "Null", which Parse maps back to Null; other values use
            // double.ToString with the current culture, which Parse reads with the same culture.
            if (!m_notNull)
                szRet = "Null";
            else
                szRet = m_value.ToString();
            pdApiExit1(1673u, 0, PD_TYPE_STRING, 0, szRet);
            return szRet;
        }

        /// <summary>
        /// Builds a 32-bit trace ID by ORing the fields into place: func in the low bits, cat
        /// shifted left 16, comp shifted 19 and prod shifted 27. Nothing masks the inputs, so func
        /// has to stay below 2^16, cat below 2^3 and comp below 2^8 or they run into the next
        /// field. For example, NMP_API_ID(1667) packs prod 3, comp 84, cat 3 and func 1667 into
        /// 0x1AA30683.
        /// </summary>
        static internal uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return ((func) | ((cat) << (int)ECF_ID_CAT_SHIFT) |
                     ((comp) << (int)ECF_ID_COMP_SHIFT) |
                     ((prod) << (int)ECF_ID_PROD_SHIFT));
        }
        /// <summary>
        /// These constants and the PD_TYPE codes below are declared above Zero, MaxValue and
        /// MinValue at the end of the struct. C# initialises static fields in textual order, and
        /// those three are built by the traced constructor, so the values it reads are already set.
        /// </summary>
        static internal uint ECF_ID_CAT_INTERNAL_API = 2;
        static internal uint ECF_ID_CAT_EXTERNAL_API = 3;
        static internal uint PROD_DB2 = 3;
        static internal uint SQLT_NMP = 84;
        static internal uint ECF_ID_CAT_SHIFT = 16;
        static internal uint ECF_ID_COMP_SHIFT = 19;
        static internal uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// External-API IDs use category 3, and each public method and property of this struct
        /// traces through this one.
        /// </summary>
        static internal uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
        /// <summary>
        /// Internal IDs differ only in category 2, giving 0x1AA2 in the high half instead of
        /// 0x1AA3.
        /// </summary>
        static internal uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }
        /// <summary>
        /// Type codes sent along with each traced value to describe it to DB2Trace; the members
        /// above pass PD_TYPE_DECIMAL for doubles, PD_TYPE_BOOL for IsNull, and PD_TYPE_STRING for
        /// strings and, in the conversion operators, for DB2Real370 values too.
        /// </summary>
        static internal uint PD_TYPE_BOOL = 34;
        static internal uint PD_TYPE_STRING = 6;
        static internal uint PD_TYPE_SINT = 13;
        static internal uint PD_TYPE_UINT = 3;
        static internal uint PD_TYPE_PTR = 1;
        static internal uint PD_TYPE_HEXDUMP = 4;
        static internal uint PD_TYPE_DECIMAL = 35;
        static internal uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA02003;
        /// <summary>
        /// Each entry helper turns the member number into an external-API ID and forwards its t, s,
        /// d triples unchanged; the numeric suffix is the number of triples.
        /// </summary>
        static internal void pdApiEntry(uint fnc) { DB2Trace.PDEntry(NMP_API_ID(fnc)); }
        static internal void pdApiEntry1(uint fnc, uint t1, int s1, Object d1) { DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1); }
        static internal void pdApiEntry2(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2); }
        static internal void pdApiEntry3(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3); }
        static internal void pdApiEntry4(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4) { DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); }
        static internal void pdApiEntry5(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5) { DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5); }
        static internal void pdApiEntry7(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5, uint t6, int s6, Object d6, uint t7, int s7, Object d7) { DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7); }
        /// <summary>
        /// Exit helpers forward the return code and always pass 0 as the time.
        /// </summary>
        static internal void pdApiExit(uint fnc) { ulong time = 0; DB2Trace.PDExit(NMP_API_ID(fnc), 0, time); }
        static internal void pdApiExitRC(uint fnc, int rc) { ulong time = 0; DB2Trace.PDExit(NMP_API_ID(fnc), rc, time); }
        static internal void pdApiExit1(uint fnc, int rc, uint t1, int s1, Object d1) { ulong time = 0; DB2Trace.PDExit1(NMP_API_ID(fnc), rc, time, t1, s1, d1); }
        static internal void pdApiExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { ulong time = 0; DB2Trace.PDExit2(NMP_API_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2); }
        static internal void pdApiExit3(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { ulong time = 0; DB2Trace.PDExit3(NMP_API_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3); }

        /// <summary>
        /// Data helpers record values tagged with a probe number under the same external-API ID.
        /// </summary>
        static internal void pdApiData(uint fnc, uint probe) { DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty); }
        static internal void pdApiData1(uint fnc, uint probe, uint t1, int s1, Object d1) { DB2Trace.PDData1(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1); }
        static internal void pdApiData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { DB2Trace.PDData2(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2); }
        static internal void pdApiData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { DB2Trace.PDData3(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3); }
        static internal void pdApiData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4) { DB2Trace.PDData4(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3, (uint)t4, s4, d4); }

        /// <summary>
        /// The pdFnc helpers mirror the pdApi ones but build their IDs with NMP_FNC_ID, the
        /// internal category.
        /// </summary>
        static internal void pdFncEntry(uint fnc) { DB2Trace.PDEntry(NMP_FNC_ID(fnc)); }
        static internal void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1) { DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1); }
        static internal void pdFncEntry2(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2) { DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2); }
        static internal void pdFncEntry3(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3) { DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3); }
        static internal void pdFncEntry4(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4) { DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4); }
        static internal void pdFncEntry5(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5) { DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5); }
        static internal void pdFncExit(uint fnc) { ulong time = 0; DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, time); }
        static internal void pdFncExitRC(uint fnc, int rc) { ulong time = 0; DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, time); }
        static internal void pdFncExit1(uint fnc, int rc, uint t1, int s1, Object d1) { ulong time = 0; DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, time, t1, s1, d1); }
        static internal void pdFncExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { ulong time = 0; DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2); }
        static internal void pdFncExit3(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { ulong time = 0; DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3); }

        /// <summary>
        /// Records only the probe number, with the fixed text "PROBE ONLY" as its value.
        /// </summary>
        static internal void pdFncData(uint fnc, uint probe) { DB2Trace.PDData1(NMP_FNC_ID(fnc), (uint)probe, (uint)PD_TYPE_STRING, 0, "PROBE ONLY"); }
        static internal void pdFncData1(uint fnc, uint probe, uint t1, int s1, Object d1) { DB2Trace.PDData1(NMP_FNC_ID(fnc), (uint)probe, (uint)t1, s1, d1); }
        static internal void pdFncData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { DB2Trace.PDData2(NMP_FNC_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2); }
        static internal void pdFncData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { DB2Trace.PDData3(NMP_FNC_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3); }
        static internal void pdFncData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4) { DB2Trace.PDData4(NMP_FNC_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3, (uint)t4, s4, d4); }
        static internal void pdFncData5(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5) { DB2Trace.PDData5(NMP_FNC_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3, (uint)t4, s4, d4, (uint)t5, s5, d5); }
        static internal void pdFncStackTrace(uint fnc, uint probe) { DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe); }
        static internal void pdTraceCodePath(uint nbit) { }


        /// <summary>Represents a null value that can be assigned to the <see cref="DB2Real370"/> instance.</summary>
        public static readonly DB2Real370 Null = new DB2Real370();
        /// <summary>Represents zero. This field is a constant.</summary>
        public static readonly DB2Real370 Zero = new DB2Real370(0.0);
        /// <summary>Represents the largest possible value of <see cref="DB2Real370"/>. This field is a constant.</summary>
        public static readonly DB2Real370 MaxValue = new DB2Real370(7.2E+75);
        /// <summary>Represents the smallest possible value of <see cref="DB2Real370"/>. This field is a constant.</summary>
        public static readonly DB2Real370 MinValue = new DB2Real370(-7.2E+75);
    }
}
