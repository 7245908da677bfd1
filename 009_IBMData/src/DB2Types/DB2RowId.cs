/*
 * Holds a nullable byte sequence from DB2. It is built internally from a raw pointer, a byte array
 * or a DB2Blob, and it is exposed publicly only as a copy through Value and the byte[] conversion,
 * or as an uppercase hex string from ToString. As in DB2Real370, an inverted m_notNull flag makes
 * the zero-initialised struct null, and Value, Length and the conversion throw
 * DB2NullValueException on a null instance. Its public methods and properties trace through the
 * same pdApi and pdFnc helpers, which pack member numbers into IDs with ECF_ID_PACK.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using IBM.Data.DB2;

    /// <summary> Represents a variable length series of bytes that is large enough for database-specific unique identifiers.</summary>
    public struct DB2RowId : INullable
    {
        /// <summary>
        /// Null whenever the instance is null; the array constructor derives nullness from this
        /// field itself.
        /// </summary>
        private byte[] m_value;
        /// <summary>
        /// False in default(DB2RowId) and in the Null field, so both read as null.
        /// </summary>
        private bool m_notNull;

        /// <summary>
        /// Copies byteLen bytes from native memory into a new managed array, so the instance no
        /// longer needs the pointer afterwards; the loop runs from the last byte down to the first.
        /// A null pointer yields a null instance and byteLen is ignored. A negative byteLen makes
        /// the allocation throw, and zero yields a non-null empty value. The caller has to make
        /// byteLen bytes readable at value.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        unsafe internal DB2RowId(byte *value, int byteLen)
        {
            if (value != null)
            {
                m_notNull = true;
                m_value = new byte[byteLen];
                for (int i = byteLen - 1; i >= 0; i--)
                    m_value[i] = value[i];
            }
            else
            {
                m_value = null;
                m_notNull = false;
            }
        }

        /// <summary>
        /// Keeps the caller's array reference without copying, so later writes to that array show
        /// through InternalBytes and the next Value call; a null array gives a null instance.
        /// </summary>
        internal DB2RowId(byte[] value)
        {
            m_value = value;
            m_notNull = (m_value != null) ? true : false;
        }

        /// <summary>
        /// Nullness follows value.IsNull; for a non-null blob the bytes are whatever
        /// DB2Blob.InternalBytes returns.
        /// </summary>
        internal DB2RowId(DB2Blob value)
        {
            m_notNull = !value.IsNull;
            if (m_notNull)
                m_value = value.InternalBytes;
            else
                m_value = null;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, and null for a null instance instead of
        /// throwing; writes through it change this instance and any other holder of the same array.
        /// </summary>
        internal byte[] InternalBytes => m_value;

        /// <summary>Gets the value of the <see cref="DB2RowId"/> instance.</summary>
        public byte[] Value
        {
            get
            {
                pdApiEntry(1662u);
                // A null instance throws rather than returning null, with exit code -1.
                if (!m_notNull)
                {
                    pdApiExitRC(1662u, -1);
                    throw ADP.TraceException(new DB2NullValueException());
                }
                int length = m_value.Length;
                // Returns a fresh copy on every call, so callers cannot change the stored bytes
                // through it; the trace records only the length, not the contents.
                byte[] temp = new byte[length];
                Array.Copy(m_value, temp, length);
                pdApiExit1(1662u, 0, PD_TYPE_SINT, 0, length);
                return temp;
            }
        }

        internal int Length
        {
            get
            {
                // Throws on a null instance just as Value does, but writes no trace records.
                if (!m_notNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }
                return m_value.Length;
            }
        }

        /// <summary>Gets a value that indicates whether this <see cref="DB2RowId"/> instance is <see cref="Null"/>.</summary>
        public bool IsNull
        {
            get
            {
                pdApiEntry(1663u);
                pdApiExit1(1663u, 0, PD_TYPE_BOOL, 0, !m_notNull);
                return !m_notNull;
            }
        }

        /// <summary>An explicit cast from <see cref="DB2RowId"/> to byte[] that gets the underlying byte array.</summary>
        public static explicit operator byte[](DB2RowId source)
        {
            pdApiEntry(1664u);
            // Goes through Value, so a null instance throws and a non-null one yields a copy
            // rather than the stored array.
            byte[] temp = source.Value;
            pdApiExit1(1664u, 0, PD_TYPE_SINT, 0, temp != null ? temp.Length : 0);
            return temp;
        }

        /// <summary>Converts the value of the <see cref="DB2RowId"/> instance to its equivalent string representation.</summary>
        /// <returns>A string that contains of the value of the <see cref="DB2RowId"/> instance.</returns>
        public override string ToString()
        {
            pdApiEntry(1666u);
            int rc = 0;
            string szRet;
            // Null prints as the literal "Null", and the traced rc stays 0 in that case.
            if (!m_notNull)
                szRet = "Null";
            else
            {
                // Each byte becomes exactly two uppercase hex digits, so a capacity of twice the
                // length is exact; for example, bytes {0x0A, 0xFF} give "0AFF" and rc becomes 2
                // for the exit trace.
                int b = m_value.Length;
                System.Text.StringBuilder result = new System.Text.StringBuilder(m_value.Length * 2);
                for (int i = 0; i < b; i++)
                {
                    result.Append(m_value[i].ToString("X2"));
                }
                rc = b;
                szRet = result.ToString();
            }
            pdApiExit1(1666u, 0, PD_TYPE_SINT, 0, rc);
            return szRet;
        }

        /// <summary>
        /// Same packing as in DB2Real370: func | cat &lt;&lt; 16 | comp &lt;&lt; 19 | prod &lt;&lt;
        /// 27 with no masking, so func has to stay below 2^16. For example, NMP_FNC_ID(1662) gives
        /// 0x1AA2067E.
        /// </summary>
        static internal uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return ((func) | ((cat) << (int)ECF_ID_CAT_SHIFT) |
                     ((comp) << (int)ECF_ID_COMP_SHIFT) |
                     ((prod) << (int)ECF_ID_PROD_SHIFT));
        }
        /// <summary>
        /// Static fields are initialised in textual order, so these are set before the Null field
        /// at the end; Null is built with the parameterless constructor, which does no tracing.
        /// </summary>
        static internal uint ECF_ID_CAT_INTERNAL_API = 2;
        static internal uint ECF_ID_CAT_EXTERNAL_API = 3;
        static internal uint PROD_DB2 = 3;
        static internal uint SQLT_NMP = 84;
        static internal uint ECF_ID_CAT_SHIFT = 16;
        static internal uint ECF_ID_COMP_SHIFT = 19;
        static internal uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// External-API category 3, used by each public method and property here.
        /// </summary>
        static internal uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
        /// <summary>
        /// Internal category 2, used by the pdFnc helpers.
        /// </summary>
        static internal uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }
        /// <summary>
        /// Type codes for traced values; this struct passes PD_TYPE_SINT for lengths and byte
        /// counts and PD_TYPE_BOOL for IsNull.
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
        /// Entry helpers forward as many t, s, d triples as the suffix counts, under an
        /// external-API ID.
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
        /// Data helpers record values tagged with a probe number.
        /// </summary>
        static internal void pdApiData(uint fnc, uint probe) { DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty); }
        static internal void pdApiData1(uint fnc, uint probe, uint t1, int s1, Object d1) { DB2Trace.PDData1(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1); }
        static internal void pdApiData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2) { DB2Trace.PDData2(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2); }
        static internal void pdApiData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3) { DB2Trace.PDData3(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3); }
        static internal void pdApiData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4) { DB2Trace.PDData4(NMP_API_ID(fnc), (uint)probe, (uint)t1, s1, d1, (uint)t2, s2, d2, (uint)t3, s3, d3, (uint)t4, s4, d4); }

        /// <summary>
        /// Internal-category counterparts of the helpers above, built with NMP_FNC_ID.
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

        /// <summary>Represents a null value that can be assigned to the <see cref="DB2RowId"/> instance.</summary>
        public static readonly DB2RowId Null = new DB2RowId();
    }
}
