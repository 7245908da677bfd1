/*
 * Wraps a 32-bit signed integer with a separate null flag, so an INTEGER value can be either a
 * number or database null. It converts between that wrapper, System.Int32 and text. The public
 * members open a trace record with a pdApiEntry helper under their own function number and close
 * it with a pdApiExit helper under the same number. The helpers pack that number with ECF_ID_PACK
 * and pass it to DB2Trace together with type, size and value triples. ToString writes "Null" for a
 * null instance and Parse maps that exact text back to the Null field, so the two round-trip.
 */
using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
    /// <summary>
    /// A structure to represent a variable-length SQLINTEGER datatype within a DB2 LUW server.
    /// The corresponding CLR datatype is System.Int32. The default value for this structure
    /// is DB2Int32.Null, which has its m_notNull member set to false.
    /// </summary>
    public struct DB2Int32 : INullable
    {
        // The supported member variables
        //
        private Int32 m_value;
        /// <summary>
        /// Kept inverted so that a zero-initialized struct, with this flag false, reads as database
        /// null. Only the value constructor sets it to true, and Value, IsNull and ToString all
        /// test it.
        /// </summary>
        private bool m_notNull;

        /// <summary>
        /// Parses the string value into an DB2Int32.
        /// </summary>
        /// <returns>An DB2Int32.</returns>
        public static DB2Int32 Parse(String szInt32)
        {
            // Tracing starts before the argument check, so even a null argument produces an entry
            // record and then an exit record.
            pdApiEntry1(1586, PD_TYPE_STRING, 0, szInt32);
            if (szInt32 == null)
            {
                // A null argument is reported with exit code -3. The catch below uses -1 for bad
                // format and -2 for other failures, while success exits use 0.
                pdApiExitRC(1586, -3);
                throw ADP.ArgumentNull("szInt32");
            }
            try
            {
                // Int32.Parse(string) uses NumberStyles.Integer with the current culture, so " +15
                // " parses to 15. "3000000000" exceeds 2147483647 and raises OverflowException,
                // which is handled in the catch's last branch.
                DB2Int32 result = new DB2Int32(Int32.Parse(szInt32));
                pdApiExit1(1586, 0, PD_TYPE_STRING, 0, result);
                return result;
            }
            catch (Exception ex)
            {
                // The exact, case-sensitive text "Null" is checked only once numeric parsing has
                // failed. Variants such as "NULL" or "Null " still end in an exception. This
                // branch accepts what ToString emits for a null instance.
                if (szInt32 == "Null")
                {
                    DB2Int32 result = Null;
                    pdApiExit1(1586, 0, PD_TYPE_STRING, 0, result);
                    return result;
                }
                else if (ex is FormatException)
                {
                    // Non-numeric text such as "12a" or "" becomes DB2FormatException rather than
                    // the framework FormatException.
                    pdApiExitRC(1586, -1);
                    throw ADP.TraceException(new DB2FormatException());
                }
                else
                {
                    // Other failures, for example the OverflowException from "3000000000" or
                    // "-2147483649", are passed on through ADP.TraceException after an exit with
                    // code -2.
                    pdApiExitRC(1586, -2);
                    throw ADP.TraceException(ex);
                }
            }
        }

        /// <summary>The Null property returns a DB2Int32 object set to null.</summary>
        public static readonly DB2Int32 Null = new DB2Int32();
        /// <summary>The Zero property returns a DB2Int32 object set to zero.</summary>
        public static readonly DB2Int32 Zero = new DB2Int32(0);
        /// <summary>The MaxValue property returns a DB2Int32 object set to the maximum value it can hold.</summary>
        public static readonly DB2Int32 MaxValue = new DB2Int32(2147483647);
        /// <summary>The MinValue property returns a DB2Int32 object set to the minimum value it can hold.</summary>
        public static readonly DB2Int32 MinValue = new DB2Int32(-2147483648);

        #region Constructors

        /// <summary>
        /// Creates an DB2Int32 with the specified value.
        /// </summary>
        /// <param name="value">The value held in the DB2Int32.</param>
        /// <returns>An DB2Int32 that holds the value passed in.</returns>
        public DB2Int32(Int32 value)
        {
            // Constructing a value is itself traced, so the Zero, MaxValue and MinValue
            // initializers and every implicit conversion each emit an entry and exit pair.
            pdApiEntry1(1587, PD_TYPE_SINT, 0, value);
            m_value = value;
            // Only this constructor makes an instance non-null. The Null field and
            // default(DB2Int32) never run it and keep the flag false.
            m_notNull = true;
            pdApiExit(1587);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value held in the DB2Int32.
        /// </summary>
        /// <returns>Retrieves the value that this object holds.</returns>
        public Int32 Value
        {
            get
            {
                pdApiEntry(1588);
                // Reading a null instance throws; it does not hand back the stored zero.
                if (!m_notNull)
                {
                    // Before throwing, the exit is logged with rc -1 and the stored field, which
                    // is 0 for a default instance.
                    pdApiExit1(1588, -1, PD_TYPE_SINT, 0, m_value);
                    throw ADP.TraceException(new DB2NullValueException());
                }
                else
                {
                    // On the normal path, rc 0 and the returned number are traced as the exit
                    // data.
                    pdApiExit1(1588, 0, PD_TYPE_SINT, 0, m_value);
                    return m_value;
                }
            }
        }

        /// <summary>
        /// Determines if the value held in the DB2Int32 is null.
        /// </summary>
        /// <value>Retrieves a boolean that indicates whether or not the value held in the DB2Int32 is null.</value>
        public bool IsNull
        {
            get
            {
                pdApiEntry(1589);
                pdApiExit1(1589, 0, PD_TYPE_BOOL, 0, !m_notNull);
                // The negated flag, so an instance built with new DB2Int32() reports true.
                return !m_notNull;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Casts the DB2Int32 to a System.Int32.
        /// </summary>
        /// <param name="source">The value held in the DB2Int32.</param>
        /// <returns>A System.Int32 that holds the value of source.</returns>
        public static explicit operator Int32(DB2Int32 source)
        {
            pdApiEntry1(1590, PD_TYPE_STRING, 0, source);
            // Reading source.Value makes a null source throw DB2NullValueException. Then only
            // Value's own exit is traced, not this operator's exit.
            int x = source.Value;
            pdApiExit1(1590, 0, PD_TYPE_SINT, 0, x);
            return x;
        }

        /// <summary>
        /// Casts the System.Int32 to an IBM.Data.DB2Types.DB2Int32.
        /// </summary>
        /// <param name="source">The value that we need to create an DB2Int32 with.</param>
        /// <returns>A DB2Int32 that holds the value of source.</returns>
        public static implicit operator DB2Int32(Int32 source)
        {
            pdApiEntry1(1591, PD_TYPE_SINT, 0, source);
            // Every int converts, so the result is never null. The conversion is implicit, so a
            // plain int can be passed wherever a DB2Int32 is expected.
            DB2Int32 x = new DB2Int32(source);
            pdApiExit1(1591, 0, PD_TYPE_STRING, 0, x);
            return x;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns a System.String representing the DB2Int32 structure.
        /// </summary>
        /// <returns>A System.String representing the DB2Int32.</returns>
        public override String ToString()
        {
            pdApiEntry(1592);
            String x;
            // A null instance renders as "Null", the one non-numeric text Parse accepts back.
            if (m_notNull == false)
            {
                x = "Null";
            }
            else
            {
                // Int32.ToString() with the current culture, for example -2147483648 becomes
                // "-2147483648".
                x = m_value.ToString();
            }
            // The resulting string is traced as the exit data with rc 0.
            pdApiExit1(1592, 0, PD_TYPE_STRING, 0, x);
            return x;
        }

        #endregion
        //
        // Trace infrastructure
        //
        internal static uint ECF_ID_CAT_INTERNAL_API = (UInt32)2;
        /// <summary>
        /// This category value goes into identifiers built by NMP_API_ID. The value-2 category just
        /// above is used by NMP_FNC_ID.
        /// </summary>
        internal static uint ECF_ID_CAT_EXTERNAL_API = (UInt32)3;
        /// <summary>
        /// The product and component values occupy the top fields of every identifier packed by
        /// NMP_API_ID and NMP_FNC_ID.
        /// </summary>
        internal static uint PROD_DB2 = (UInt32)3;
        internal static uint SQLT_NMP = (UInt32)84;
        /// <summary>
        /// These are the bit positions of the category, component and product fields. ECF_ID_PACK
        /// uses the same amounts, 16, 19 and 27, as literals.
        /// </summary>
        internal static uint ECF_ID_CAT_SHIFT = (UInt32)16;
        internal static uint ECF_ID_COMP_SHIFT = (UInt32)19;
        internal static uint ECF_ID_PROD_SHIFT = (UInt32)27;
        /// <summary>
        /// Type tags supplied as the type argument next to each traced value. Calls in this file
        /// use the boolean, string and signed-integer tags.
        /// </summary>
        internal static uint PD_TYPE_BOOL = (UInt32)34;
        internal static uint PD_TYPE_STRING = (UInt32)6;
        internal static uint PD_TYPE_SINT = (UInt32)13;
        internal static uint PD_TYPE_UINT = (UInt32)3;
        internal static uint PD_TYPE_PTR = (UInt32)1;
        internal static uint PD_TYPE_HEXDUMP = (UInt32)4;
        internal static uint PD_TYPE_DECIMAL = (UInt32)35;
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = (UInt32)178257923;
        /// <summary>
        /// ORs four fields into one identifier: func in bits 0 to 15, cat from bit 16, comp from
        /// bit 19 and prod from bit 27. The fields stay separate only while func is below 65536,
        /// cat below 8 and comp below 256.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod,
                   uint comp,
                   uint cat,
                   uint func)
        {
            // Example with prod 3, comp 84, cat 3 and func 1586: 402653184 + 44040192 + 196608 +
            // 1586 = 446891570. No bits overlap, so the OR gives the same sum.
            return (func | (cat << 16) | (comp << 19) | (prod << 27));
        }
        internal static uint NMP_API_ID(uint fnc)
        {
            // The external-API identifier behind every pdApi helper. For Parse's number 1586 it
            // evaluates to 446891570.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
        internal static uint NMP_FNC_ID(uint fnc)
        {
            // Identical packing with category 2, so 1586 yields 446826034. Every pdFnc helper uses
            // it.
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }
        /************************************
          API Entry:  no parameters
         ***********************************/
        internal static void pdApiEntry(uint fnc)
        {
            // Records an argument-free entry, as used by Value, IsNull and ToString.
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }
        /************************************
          API Entry:  1 parameters
         ************************************/
        internal static void pdApiEntry1(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1) // value
        {
            // Records an entry with one type, size and value triple. All callers in this file pass
            // size 0.
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }
        /************************************
          API Entry:  2 parameters
         ************************************/
        internal static void pdApiEntry2(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1, // value
                       uint t2, // type
                       int s2, // size
                       Object d2) // value
        {
            // Forwards two triples, in order, to DB2Trace.PDEntry2 under the external-API
            // identifier.
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1,
                 t2, s2, d2);
        }
        /************************************
          API Entry:  3 parameters
         ************************************/
        internal static void pdApiEntry3(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1, // value
                       uint t2, // type
                       int s2, // size
                       Object d2, // value
                       uint t3, // type
                       int s3, // size
                       Object d3) // value
        {
            // Forwards three triples in order to DB2Trace.PDEntry3.
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1,
                  t2, s2, d2,
                  t3, s3, d3);
        }
        /************************************
          API Entry:  4 parameters
         ************************************/
        internal static void pdApiEntry4(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1, // value
                       uint t2, // type
                       int s2, // size
                       Object d2, // value
                       uint t3, // type
                       int s3, // size
                       Object d3, // value
                       uint t4, // type
                       int s4, // size
                       Object d4) // value
        {
            // Forwards four triples in order to DB2Trace.PDEntry4.
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1,
                  t2, s2, d2,
                  t3, s3, d3,
                  t4, s4, d4);

        }
        /************************************
          API Entry:  5 parameters
         ************************************/
        internal static void pdApiEntry5(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1, // value
                       uint t2, // type
                       int s2, // size
                       Object d2, // value
                       uint t3, // type
                       int s3, // size
                       Object d3, // value
                       uint t4, // type
                       int s4, // size
                       Object d4, // value
                       uint t5, // type
                       int s5, // size
                       Object d5) // value
        {
            // Forwards five triples in order to DB2Trace.PDEntry5.
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1,
                  t2, s2, d2,
                  t3, s3, d3,
                  t4, s4, d4,
                  t5, s5, d5);

        }
        /************************************
          API Entry:  7 parameters
         ************************************/
        internal static void pdApiEntry7(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1, // value
                       uint t2, // type
                       int s2, // size
                       Object d2, // value
                       uint t3, // type
                       int s3, // size
                       Object d3, // value
                       uint t4, // type
                       int s4, // size
                       Object d4, // value
                       uint t5, // type
                       int s5, // size
                       Object d5, // value
                       uint t6, // type
                       int s6, // size
                       Object d6, // value
                       uint t7, // type
                       int s7, // size
                       Object d7) // value
        {
            // Forwards seven triples in order to DB2Trace.PDEntry7.
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1,
                  t2, s2, d2,
                  t3, s3, d3,
                  t4, s4, d4,
                  t5, s5, d5,
                  t6, s6, d6,
                  t7, s7, d7);
        }

        /************************************
          API Exit: no parameters
         ************************************/

        internal static void pdApiExit(uint fnc)
        {
            // The completion code passed to DB2Trace is zero in every exit helper; callers control
            // only rc and the data.
            ulong internal_cmpcode = 0;

            DB2Trace.PDExit(NMP_API_ID(fnc),
                0,
                internal_cmpcode);
        }
        /************************************
          API Exit: rc, internalcmpRC
         ************************************/

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            // Parse's failure exits go through here with rc -3, -1 or -2 and no result data.
            ulong internal_cmpcode = 0;

            DB2Trace.PDExit(NMP_API_ID(fnc),
                rc,
                internal_cmpcode);
        }
        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1
         ************************************/
        internal static void pdApiExit1(uint fnc,
                      int rc,
                      uint t1,
                      int s1,
                      Object d1)
        {
            // Exit with one result triple. Callers pass rc 0 with the result, or rc -1 from Value
            // when the instance is null.
            ulong internal_cmpcode = 0;

            DB2Trace.PDExit1(NMP_API_ID(fnc),
                 rc,
                 internal_cmpcode,
                 t1, s1, d1);
        }
        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1, t2, s2, d2
         ************************************/

        internal static void pdApiExit2(uint fnc,
                      int rc,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2)
        {
            // Sends rc, the zero completion code and two result triples to DB2Trace.PDExit2.
            ulong internal_cmpcode = 0;
            DB2Trace.PDExit2(NMP_API_ID(fnc),
                 rc,
                 internal_cmpcode,
                 t1, s1, d1,
                 t2, s2, d2);
        }
        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1, t2, s2, d2, t3, s3, d3
         ************************************/
        internal static void pdApiExit3(uint fnc,
                      int rc,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2,
                      uint t3,
                      int s3,
                      Object d3)
        {
            // Sends rc, the zero completion code and three result triples to DB2Trace.PDExit3.
            ulong internal_cmpcode = 0;
            DB2Trace.PDExit3(NMP_API_ID(fnc),
                 rc,
                 internal_cmpcode,
                 t1, s1, d1,
                 t2, s2, d2,
                 t3, s3, d3);
        }
        /************************************
          API Data: no parameters
         ************************************/
        internal static void pdApiData(uint fnc,
                     uint probe)
        {

            // A payload-free data probe, traced as an empty string tagged PD_TYPE_STRING alongside
            // the probe number.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe,
                      PD_TYPE_STRING, 0, string.Empty);
        }

        /************************************
          API Data:  1 parameters
         ************************************/

        internal static void pdApiData1(uint fnc,
                      uint probe,
                      uint t1, // type
                      int s1, // size
                      Object d1) // value
        {
            // A data probe with one triple, under the external-API identifier and the caller's
            // probe number.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }
        /************************************
          API Data:  2 parameters
         ************************************/
        internal static void pdApiData2(uint fnc,
                      uint probe,
                      uint t1, // type
                      int s1, // size
                      Object d1, // value
                      uint t2, // type
                      int s2, // size
                      Object d2) // value
        {
            // A data probe with two triples, forwarded to DB2Trace.PDData2.
            DB2Trace.PDData2(NMP_API_ID(fnc), probe,
                 t1, s1, d1,
                 t2, s2, d2);
        }
        /************************************
          API Data:  3 parameters
         ************************************/
        internal static void pdApiData3(uint fnc,
                      uint probe,
                      uint t1, // type
                      int s1, // size
                      Object d1, // value
                      uint t2, // type
                      int s2, // size
                      Object d2, // value
                      uint t3, // type
                      int s3, // size
                      Object d3) // value
        {
            // A data probe with three triples, forwarded to DB2Trace.PDData3.
            DB2Trace.PDData3(NMP_API_ID(fnc), probe,
                 t1, s1, d1,
                 t2, s2, d2,
                 t3, s3, d3);
        }
        /************************************
          API Data:  4 parameters
         ************************************/
        internal static void pdApiData4(uint fnc,
                      uint probe,
                      uint t1, // type
                      int s1, // size
                      Object d1, // value
                      uint t2, // type
                      int s2, // size
                      Object d2, // value
                      uint t3, // type
                      int s3, // size
                      Object d3, // value
                      uint t4, // type
                      int s4, // size
                      Object d4) // value
        {
            // A data probe with four triples, forwarded to DB2Trace.PDData4.
            DB2Trace.PDData4(NMP_API_ID(fnc), probe,
                 t1, s1, d1,
                 t2, s2, d2,
                 t3, s3, d3,
                 t4, s4, d4);
        }

        /************************************
          Function Entry:  no parameters
         ************************************/
        internal static void pdFncEntry(uint fnc)
        {
            // Mirrors pdApiEntry, but the identifier comes from NMP_FNC_ID, so its category field
            // is 2 rather than 3.
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        /************************************
          Function Entry:  1 parameter
         ************************************/
        internal static void pdFncEntry1(uint fnc,
                      uint t1,
                      int s1,
                      Object oData1)
        {
            // One-triple entry under the internal-function identifier.
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc),
                  t1, s1, oData1);
        }

        /************************************
          Function Entry:  2 parameters
         ************************************/
        internal static void pdFncEntry2(uint fnc,
                      uint t1,
                      int s1,
                      Object oData1,
                      uint t2,
                      int s2,
                      Object oData2)
        {
            // Two-triple internal entry, passed to DB2Trace.PDEntry2.
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc),
                  t1, s1, oData1,
                  t2, s2, oData2);
        }
        /************************************
          Function Entry:  3 parameters
         ************************************/
        internal static void pdFncEntry3(uint fnc,
                      uint t1,
                      int s1,
                      Object oData1,
                      uint t2,
                      int s2,
                      Object oData2,
                      uint t3,
                      int s3,
                      Object oData3)
        {
            // Three-triple internal entry, passed to DB2Trace.PDEntry3.
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc),
                  t1, s1, oData1,
                  t2, s2, oData2,
                  t3, s3, oData3);
        }
        /************************************
          Function Entry:  4 parameters
         ************************************/
        internal static void pdFncEntry4(uint fnc,
                      uint t1,
                      int s1,
                      Object oData1,
                      uint t2,
                      int s2,
                      Object oData2,
                      uint t3,
                      int s3,
                      Object oData3,
                      uint t4,
                      int s4,
                      Object oData4)
        {
            // Four-triple internal entry, passed to DB2Trace.PDEntry4.
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                  t1, s1, oData1,
                  t2, s2, oData2,
                  t3, s3, oData3,
                  t4, s4, oData4);
        }

        /************************************
          Function Entry:  5 parameters
         ************************************/
        internal static void pdFncEntry5(uint fnc,
                      uint t1,
                      int s1,
                      Object oData1,
                      uint t2,
                      int s2,
                      Object oData2,
                      uint t3,
                      int s3,
                      Object oData3,
                      uint t4,
                      int s4,
                      Object oData4,
                      uint t5,
                      int s5,
                      Object oData5)
        {
            // Five-triple internal entry, passed to DB2Trace.PDEntry5.
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                  t1, s1, oData1,
                  t2, s2, oData2,
                  t3, s3, oData3,
                  t4, s4, oData4,
                  t5, s5, oData5);
        }

        /************************************
          Function Exit: no parameters
         ************************************/
        internal static void pdFncExit(uint fnc)
        {
            ulong internal_cmpcode = 0;

            // Internal-function exit with rc 0 and completion code 0.
            DB2Trace.PDExit(NMP_FNC_ID(fnc),
                0,
                internal_cmpcode);
        }
        /************************************
          Function Exit: rc
         ************************************/
        internal static void pdFncExitRC(uint fnc, int rc)
        {
            ulong internal_cmpcode = 0;

            // Internal exit with a caller-supplied rc and no data.
            DB2Trace.PDExit(NMP_FNC_ID(fnc),
                rc,
                internal_cmpcode);
        }
        /************************************
          Function Exit: 1 parameter
         ************************************/
        internal static void pdFncExit1(uint fnc,
                      int rc,
                      uint t1, int s1, Object d1)
        {
            ulong internal_cmpcode = 0;

            // Internal exit with rc and one result triple.
            DB2Trace.PDExit1(NMP_FNC_ID(fnc),
                 rc,
                 internal_cmpcode,
                 t1, s1, d1);
        }
        /************************************
          Function Exit: 2 parameters
         ************************************/
        internal static void pdFncExit2(uint fnc,
                      int rc,
                      uint t1, int s1, Object d1,
                      uint t2, int s2, Object d2)
        {
            ulong internal_cmpcode = 0;
            // Internal exit with rc and two result triples.
            DB2Trace.PDExit2(NMP_FNC_ID(fnc),
                 rc, internal_cmpcode,
                 t1, s1, d1, t2, s2, d2);
        }
        /************************************
          Function Exit: 3 paramters
         ************************************/
        internal static void pdFncExit3(uint fnc,
                      int rc,
                      uint t1, int s1, Object d1,
                      uint t2, int s2, Object d2,
                      uint t3, int s3, Object d3)
        {
            ulong internal_cmpcode = 0;
            // Internal exit with rc and three result triples.
            DB2Trace.PDExit3(NMP_FNC_ID(fnc),
                 rc, internal_cmpcode,
                 t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        /************************************
        Function Data: no parameters
       ************************************/
        internal static void pdFncData(uint fnc,
                     uint probe)
        {
            // The placeholder payload here is "PROBE ONLY", where pdApiData sends an empty string.
            DB2Trace.PDData1(NMP_FNC_ID(fnc),
                    probe,
                    PD_TYPE_STRING, 0, "PROBE ONLY");
        }
        /************************************
          Function Data:  1 parameter
         ************************************/
        internal static void pdFncData1(uint fnc,
                      uint probe,
                      uint t1,
                      int s1,
                      Object d1)
        {
            // Internal data probe with one triple.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
                    t1, s1, d1);
        }
        /************************************
          Function Data:  2 parameters
         ************************************/
        internal static void pdFncData2(uint fnc,
                      uint probe,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2)
        {
            // Internal data probe with two triples.
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe,
                    t1, s1, d1,
                    t2, s2, d2);
        }
        /************************************
          Function Data:  3 parameters
         ************************************/
        internal static void pdFncData3(uint fnc,
                      uint probe,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2,
                      uint t3,
                      int s3,
                      Object d3)
        {
            // Internal data probe with three triples.
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe,
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3);
        }
        /************************************
          Function Data:  4 parameters
         ************************************/
        internal static void pdFncData4(uint fnc,
                      uint probe,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2,
                      uint t3,
                      int s3,
                      Object d3,
                      uint t4,
                      int s4,
                      Object d4)
        {
            // Internal data probe with four triples.
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe,
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3,
                    t4, s4, d4);
        }

        /************************************
          Function Data:  5 parameters
         ************************************/
        internal static void pdFncData5(uint fnc,
                      uint probe,
                      uint t1,
                      int s1,
                      Object d1,
                      uint t2,
                      int s2,
                      Object d2,
                      uint t3,
                      int s3,
                      Object d3,
                      uint t4,
                      int s4,
                      Object d4,
                      uint t5,
                      int s5,
                      Object d5)
        {
            // Internal data probe with five triples, forwarded in order to DB2Trace.PDData5.
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe,
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3,
                    t4, s4, d4,
                    t5, s5, d5);
        }

        /************************************
          Function Stack: no parameters
         ************************************/
        internal static void pdFncStackTrace(uint fnc,
                           uint probe)
        {
            // Asks DB2Trace for a stack trace record at the given probe. The identifier is packed
            // by NMP_API_ID with the external-API category.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }
    }
}
