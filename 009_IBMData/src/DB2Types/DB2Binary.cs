/*
 * Holds a nullable DB2 binary value as a byte array plus a not-null flag, and wraps most public
 * members in DB2 trace entry and exit calls. Constructors copy bytes from a native pointer or a
 * managed array, or adopt the bytes of a DB2Blob or DB2RowId. Value and the explicit cast hand out
 * copies and throw DB2NullValueException when the value is null. The static pdApi and pdFnc
 * helpers pack product, component, category and function number into one trace ID and forward it
 * to DB2Trace; pdApi helpers use the external category, pdFnc helpers the internal one. A traced
 * member logs entry with its function number first, then logs exit with the same number before it
 * returns or throws.
 */
using System;
using System.Security;
using System.Text;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
	public struct DB2Binary : INullable
	{
		/// <summary>
		/// A default struct has m_notNull false and m_value null, so this instance (and any
		/// default(DB2Binary)) reports IsNull as true.
		/// </summary>
		public static readonly DB2Binary Null = new DB2Binary();
		byte[] m_value;
		/// <summary>
		/// Kept as "not null" so that the zero-initialised default struct comes out null without
		/// any constructor running.
		/// </summary>
		bool m_notNull;

		[SecuritySafeCritical]
		internal unsafe DB2Binary(byte* value, int byteLen)
		{
			if (value != null)
			{
				m_notNull = true;

				m_value = new byte[byteLen];

				// The loop runs from the last byte down to the first; the order has no effect on
				// the copied result.
				for (int i = byteLen - 1; i >= 0; i--)
				{
					m_value[i] = value[i];
				}
			}
			else
			{
				// A null pointer yields a null value whatever byteLen is.
				m_value = null;
				m_notNull = false;
			}
		}

		public DB2Binary(byte[] value)
		{
            // The traced argument is the array length, with 0 logged for a null array, so a trace
            // alone cannot tell null from empty.
            pdApiEntry1(1653u, PD_TYPE_SINT, 0, value == null ? 0 : value.Length);

            // An empty array is a non-null value of length zero and is not treated as null.
            m_notNull = (value != null);

			if (m_notNull)
			{
				m_value = new byte[value.Length];
				// The caller's array is copied, so later changes to it do not reach this value.
				Array.Copy(value, m_value, value.Length);
			}
			else
			{
				m_value = null;
			}

            pdApiExit(1653u);
        }

		internal DB2Binary(DB2Blob value)
		{
			m_notNull = !value.IsNull;
			if (m_notNull)
			{
				// Stores whatever array value.InternalBytes returns; no copy is made here, so the
				// bytes may be shared with the source object.
				m_value = value.InternalBytes;
			}
			else
			{
				m_value = null;
			}
		}

		internal DB2Binary(DB2RowId value)
		{
			m_notNull = !value.IsNull;
			if (m_notNull)
			{
				// Same as the DB2Blob constructor: adopts the row ID's internal array without
				// copying it here.
				m_value = value.InternalBytes;
			}
			else
			{
				m_value = null;
			}
		}

		/// <summary>
		/// Returns the stored array itself rather than a copy, so a write through it changes every
		/// DB2Binary that shares that array. It is null when the value is null.
		/// </summary>
		internal byte[] InternalBytes
		{
			get
			{
				return m_value;
			}
		}

		public byte[] Value
		{
			get
			{
                pdApiEntry(1654u);

				// The exit trace is written with return code -1 before the exception is thrown,
				// which keeps entry and exit records paired.
				if (!m_notNull)
				{
                    pdApiExitRC(1654u, -1);
                    throw ADP.TraceException(new DB2NullValueException());
				}

				Int32 cb = m_value.Length;
				// Returns a fresh copy each call, so callers cannot alter the stored bytes through
				// the result.
				byte[] ret = new byte[cb];
				Array.Copy(m_value, ret, cb);

                pdApiExit1(1654u, 0, PD_TYPE_SINT, 0, cb);

                return ret;
			}
		}

		internal Int32 Length
		{
			get
			{
				// Unlike Value, this check throws without writing any trace records.
				if (!m_notNull)
				{
					throw ADP.TraceException(new DB2NullValueException());
				}
				return m_value.Length;
			}
		}

		public bool IsNull
		{
			get
			{
                pdApiEntry(1655u);
                pdApiExit1(1655u, 0, PD_TYPE_BOOL, 0, !(m_notNull));
                // Negates m_notNull, so a default or Null instance gives true.
                return !m_notNull;
			}
		}

		// Unary operators
		public static explicit operator byte[] (DB2Binary source)
		{
            // Goes through Value, so a null DB2Binary throws DB2NullValueException here rather
            // than returning a null array.
            pdApiEntry(1656u);
            byte[] value = source.Value;
            pdApiExit1(1656u, 0, PD_TYPE_SINT, 0, value == null ? 0 : value.Length);
            return value;
		}

		/// <summary>
		/// A null array converts to a null DB2Binary instead of throwing; a non-null array is
		/// copied by the constructor.
		/// </summary>
		public static implicit operator DB2Binary(byte[] source)
		{
            pdApiEntry1(1657u, PD_TYPE_SINT, 0, source == null ? 0 : source.Length);
            DB2Binary binary = new DB2Binary(source);
            pdApiExit1(1657u, 0, PD_TYPE_STRING, 0, binary);
            return binary;
		}

		public override string ToString()
		{
            pdApiEntry(1658u);
			string s;

			if (m_notNull)
			{
				Int32 cb = m_value.Length;
				// Capacity is two characters per byte, which matches the two hex digits appended
				// for each byte.
				StringBuilder strBuilder = new StringBuilder(m_value.Length * 2);

				for (int i = 0; i < cb; i++)
				{
					// Each byte becomes two uppercase hex digits; for example {0x0A, 0xFF} gives
					// "0AFF", and an empty array gives an empty string.
					strBuilder.Append(m_value[i].ToString("X2"));
				}
				s = strBuilder.ToString();
			}
			else
			{
				// A null value prints as the literal word Null rather than returning null.
				s = "Null";
			}


            pdApiExit1(1658u, 0, PD_TYPE_STRING, 0, s);
			return s;
		}

        // DB2 internal usage
        // the code below is used for internal trace to generate DB2 internal
        // trace entries.
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        /// <summary>
        /// The two category values differ only in bit 0, so after shifting, an external and an
        /// internal ID for the same function number differ by 1 &lt;&lt; 16 = 65536.
        /// </summary>
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        // shift for category, component and product
        internal static uint ECF_ID_CAT_SHIFT  = 16;
        /// <summary>
        /// Category occupies bits 16 to 18, component bits 19 to 26 and product bits 27 and up; the
        /// function number must stay below 65536 to keep out of the category bits.
        /// </summary>
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        // probe type
        internal static uint PD_TYPE_BOOL   = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT   = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;  // decimal is 35, (signed long long)
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xA9DEB03;

        // Fully qualified product ID as ECF category NMP, External API
        // is shifted 3 byte, 27 bit
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            // Combines the fields with OR after shifting them. For example NMP_API_ID(1653) gives
            // 1653 | (3 << 16) | (84 << 19) | (3 << 27) = 1653 + 196608 + 44040192 + 402653184 =
            // 446891637.
            return ((func) | ((cat) << (int)ECF_ID_CAT_SHIFT) | ((comp) << (int)ECF_ID_COMP_SHIFT) | ((prod) << (int)ECF_ID_PROD_SHIFT));
        }

        // external entrypoints for FNC ID
        internal static uint NMP_API_ID(uint fnc)
        {
            // Builds IDs in the external API category; every pdApi helper routes its function
            // number through here.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        // internal entrypoints ( utility functions e.g. GetLobLocator ...
        internal static uint NMP_FNC_ID(uint fnc)
        {
            // Builds IDs in the internal category; the pdFnc helpers route through here, so the
            // same number as an external ID lands 65536 lower.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /* 
          The pdApiXXX functions handle the external entry point in DB2 internal trace. 
          The reason to handle external entry point trace and internal calling trace 
          separately is to flatten the hierachy of DB2 internal trace and present a
		  matched external calling sequence. 
        */
        /* external API trace */
        internal static void pdApiEntry(uint fnc)
        {
            // Each numbered variant passes type, size and data triples unchanged to the DB2Trace
            // method with the matching count; only the ID is computed here.
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1,
            uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3,
            uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
            uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5,
            uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
                t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        internal static void pdApiExit(uint fnc)
        {
            ulong ReasonCode = 0;
            // The reason code is always 0 in these helpers; only rc varies, and plain pdApiExit
            // also fixes rc at 0.
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, ReasonCode);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            ulong ReasonCode = 0;
            // Used on failure paths such as Value on a null instance, where rc is -1.
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, ReasonCode);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, ReasonCode, t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1,
            uint t2, int s2, object d2)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, ReasonCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, ReasonCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData(uint fnc, uint probe)
        {
            // A data probe with no payload still sends a string record, here an empty string.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3,
            uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }


        /*
          The pdFncXXX functions handle the internal entry point in DB2 internal trace. 
        */
        /* internal trace fill everything in order */
        internal static void pdFncEntry(uint fnc)
        {
            // Internal-category counterparts of the pdApi helpers, with the same argument order
            // and pass-through behaviour.
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1,
            uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
            uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1,
            uint t2, int s2, object oData2, uint t3, int s3, object oData3,
            uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
            uint t2, int s2, object oData2, uint t3, int s3, object oData3,
            uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, ReasonCode);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            ulong ReasonCode = 0;
            // The caller supplies rc, while the reason code stays 0 as in the external helpers.
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, ReasonCode);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, ReasonCode, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
            uint t2, int s2, object d2)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, ReasonCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong ReasonCode = 0;
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, ReasonCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData(uint fnc, uint probe)
        {
            // The no-payload internal probe sends the literal text PROBE ONLY, where the external
            // one sends an empty string.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3,
            uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1,
            uint t2, int s2, object d2, uint t3, int s3, object d3,
            uint t4, int s4, object d4,
            uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            // Sends only the ID and probe number; the ID is built with NMP_API_ID, so it carries
            // the external category.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }

    }

}
