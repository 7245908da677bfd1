/*
 * Wraps one DB2Command so callers can run XQuery text and get the result back as an XmlReader or a
 * Stream. It also provides static helpers that tag trace calls with packed identifiers. The
 * constructor builds the command on the given connection and marks it as an XML command.
 * CommandText keeps the caller's query and passes it to the command with an "xquery " prefix,
 * RootTag writes straight into the command's root field, and the two Execute methods forward to
 * the command. Each public member brackets its work with entry and exit trace calls keyed by a
 * small function number, which NMP_API_ID packs with fixed product, component and category values
 * before handing it to DB2Trace.
 */
using System;
using System.Xml;
using System.IO;

namespace IBM.Data.DB2
{
    public sealed class InternalClass1
    {
        /// <summary>
        /// Prefix put in front of every query the CommandText setter passes on; the trailing space
        /// keeps the keyword apart from the caller's first token.
        /// </summary>
        private const String XQUERY = "xquery ";
        /// <summary>
        /// The caller's query without the prefix, which is what the getter hands back; it stays
        /// null until the setter first succeeds.
        /// </summary>
        private string m_xqueryText;
        /// <summary>
        /// The single command created in the constructor; the query text, the root tag and all
        /// execution live on this object.
        /// </summary>
        private DB2Command m_cmd;

        /// <summary>
        /// Category values for ECF_ID_PACK: 2 is used by the pdFnc helpers through NMP_FNC_ID, and
        /// 3 by the pdApi helpers through NMP_API_ID.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        /// <summary>
        /// Bit offsets for packing: category starts at bit 16, component at 19 and product at 27,
        /// so category has three bits and component eight, and a function number must stay below
        /// 65536 to keep clear of the category bits.
        /// </summary>
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// Type tags passed as the t argument of each (type, size, data) triple in the trace
        /// helpers; the calls in this class use only PD_TYPE_STRING, with size 0.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

        public
        InternalClass1(DB2Connection connection)
        {
            // Logs the connection object as the entry datum before the command is built.
            pdApiEntry1(0x12e, PD_TYPE_STRING, 0, (Object)connection);
            // The command starts with empty text and gets its real text only when CommandText is
            // assigned.
            m_cmd = new DB2Command("", connection);
            // The XML-command flag is set once here, before any query text or execution reaches
            // the command.
            m_cmd._bIsXmlCommand = true;
            pdApiExit(0x12e);
        }

        public string
        CommandText
        {
            get
            {
                pdApiEntry(0x130);
                // The exit trace records the raw field before the null check, so a trace can show
                // null while the caller receives String.Empty.
                pdApiExit1(0x130, 0, PD_TYPE_STRING, 0, (Object)m_xqueryText);
                if (m_xqueryText == null)
                    return String.Empty;
                return m_xqueryText;
            }
            set
            {
                pdApiEntry1(0x131, PD_TYPE_STRING, 0, (Object)value);
                // The prefix check is case-insensitive and runs before the null check; "xQuery for
                // $x in ..." and even "XQUERYX" throw, while text with leading spaces before the
                // keyword passes.
                if (null != value && value.ToUpperInvariant().StartsWith("XQUERY"))
                {
                    pdTraceCodePath(1);
                    throw ADP.InvalidXmlCommandText(value);
                }

                // Null and empty strings are rejected, but whitespace-only text passes this check.
                if (null == value || 0 == value.Length)
                {
                    pdTraceCodePath(2);
                    throw ADP.CommandTextRequired("ExecuteXmlReader");
                }
                // Only a changed value touches the command. For example, "for $d in
                // db2-fn:xmlcolumn(...) return $d" becomes command text "xquery for $d in ..."
                // while m_xqueryText keeps the unprefixed form.
                if (m_xqueryText != value)
                {
                    m_xqueryText = value;
                    m_cmd.CommandText = XQUERY + value;
                }
                // Reached only when neither check threw, so a rejected value leaves an entry trace
                // with no matching exit.
                pdApiExit(0x131);
            }
        }

        public string RootTag
        {
            get
            {
                pdApiEntry(0x18d);
                // As with CommandText, the trace sees the stored value before null is turned into
                // String.Empty.
                pdApiExit1(0x18d, 0, PD_TYPE_STRING, 0, (Object)m_cmd._xmlRoot);

                if (null == m_cmd._xmlRoot)
                    return String.Empty;
                return m_cmd._xmlRoot;
            }
            set
            {
                pdApiEntry1(0x18e, PD_TYPE_STRING, 0, (Object)value);

                // Null and empty skip the check and are stored as-is, which clears the root; the
                // getter then reports String.Empty.
                if (null != value && 0 < value.Length)
                {
                    // Any angle bracket is rejected: "rows" is stored, but "<rows>" or "a>b"
                    // throws and leaves the old root in place.
                    if ((-1 != value.IndexOf("<")) || (-1 != value.IndexOf(">")))
                    {
                        pdTraceCodePath(1);
                        throw ADP.InvalidRootTag(value);
                    }
                }
                m_cmd._xmlRoot = value;
                pdApiExit(0x18e);
            }
        }


        public XmlReader
        ExecuteXmlReader()
        {
            pdApiEntry(0x18f);

            // Uses whatever text and root the properties have placed on m_cmd; if this call
            // throws, the exit trace below is skipped.
            XmlReader r = m_cmd.ExecuteXmlReader();

            pdApiExit(0x18f);
            return r;
        }

        public Stream
        ExecuteStream()
        {
            pdApiEntry(0x198);

            // Same forwarding as ExecuteXmlReader, returning the command's stream result without
            // touching it.
            Stream r = m_cmd.ExecuteStream();

            pdApiExit(0x198);
            return r;
        }

        /// <summary>
        /// ORs the four parts into one id. For example, prod 3, comp 84, cat 3 and func 0x12e give
        /// 0x18000000 | 0x2A00000 | 0x30000 | 0x12E = 0x1AA3012E. Because the parts are combined
        /// with OR, an oversized part bleeds into its neighbour's bits.
        /// </summary>
        internal static uint ECF_ID_PACK (uint prod, uint comp, uint cat, uint func)
        {
          return (((func) | ((cat)<<(int)ECF_ID_CAT_SHIFT) |
            ((comp)<<(int)ECF_ID_COMP_SHIFT) | ((prod)<<(int)ECF_ID_PROD_SHIFT)));
        }

        /// <summary>
        /// Id for public entry points: fixed product and component values with the external
        /// category 3. Every pdApi helper and pdFncStackTrace packs through this.
        /// </summary>
        internal static uint NMP_API_ID (uint fnc)
        {
          return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Same packing with the internal category 2, so function 0x12e here yields 0x1AA2012E
        /// instead of 0x1AA3012E.
        /// </summary>
        internal static uint NMP_FNC_ID (uint fnc)
        {
          return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /// <summary>
        /// Entry record with no data, used by the property getters and the Execute methods.
        /// </summary>
        internal static void pdApiEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        /// <summary>
        /// Entry record carrying one (type, size, data) triple; the higher-numbered variants only
        /// add more triples in the same order.
        /// </summary>
        internal static void pdApiEntry1(uint fnc, uint t1, Int32 s1, object d1)
        {

            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2)
        {

            DB2Trace.PDEntry2(NMP_API_ID(fnc),
                    t1, s1, d1,
                    t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc),
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3,
                    uint t4, Int32 s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc),
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3,
                    t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3,
                    uint t4, Int32 s4, object d4,
                    uint t5, Int32 s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc),
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3,
                    t4, s4, d4,
                    t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3,
                    uint t4, Int32 s4, object d4,
                    uint t5, Int32 s5, object d5,
                    uint t6, Int32 s6, object d6,
                    uint t7, Int32 s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc),
                    t1, s1, d1,
                    t2, s2, d2,
                    t3, s3, d3,
                    t4, s4, d4,
                    t5, s5, d5,
                    t6, s6, d6,
                    t7, s7, d7);
        }

        internal static void pdApiExit(uint fnc)
        {
            // The exit value is always zero here; only the return code varies between exit
            // helpers.
            UInt64 val=0;
            // Writes return code 0, which the public members use on their normal exit.
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, val);
        }

        internal static void pdApiExitRC(uint fnc, Int32 rc)
        {
            UInt64 val = 0;
            // Lets the caller supply a nonzero return code in place of the fixed 0.
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, val);
        }

        internal static void pdApiExit1(uint fnc, Int32 rc, uint t1, Int32 s1, object d1)
        {
            UInt64 v=0;
           
            // Exit record with one datum; the getters use it to log the value they return.
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, v,
                    t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, Int32 rc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2)
        {
            UInt64 v = 0;               

            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, v,
                    t1, s1, d1,
                    t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, Int32 rc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3)
        {
            UInt64 v = 0;
           
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, v,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3);
        }

        internal static void pdApiData(uint fnc, uint probe)
        {
            
            // A probe record with no real datum: it sends an empty string under the string type so
            // PDData1 still receives a triple.
            DB2Trace.PDData1(NMP_API_ID(fnc), probe,
                        PD_TYPE_STRING, 0, String.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe,
                    uint t1, Int32 s1, object d1)
        {

            DB2Trace.PDData1(NMP_API_ID(fnc), probe,
                        t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe,
                        t1, s1, d1,
                        t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3,
                    uint t4, Int32 s4, object d4)
        {

            DB2Trace.PDData4(NMP_API_ID(fnc), probe,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3,
                        t4, s4, d4);
        }

        /// <summary>
        /// The pdFnc family mirrors the pdApi helpers but packs with NMP_FNC_ID, so a given
        /// function number gets the internal-category id.
        /// </summary>
        internal static void pdFncEntry(uint fnc){
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc,
                    uint t1, Int32 s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1,oData1);
        }

        internal static void pdFncEntry2(uint fnc,
                    uint t1, Int32 s1, object oData1,
                    uint t2, Int32 s2, object oData2)
        {

            DB2Trace.PDEntry2(NMP_FNC_ID(fnc),
                    t1, s1, oData1,
                    t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc,
                    uint t1, Int32 s1, object oData1,
                    uint t2, Int32 s2, object oData2,
                    uint t3, Int32 s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc),
                    t1, s1, oData1,
                    t2, s2, oData2,
                    t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc,
                    uint t1, Int32 s1, object oData1,
                    uint t2, Int32 s2, object oData2,
                    uint t3, Int32 s3, object oData3,
                    uint t4, Int32 s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                    t1, s1, oData1,
                    t2, s2, oData2,
                    t3, s3, oData3,
                    t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc,
                    uint t1, Int32 s1, object oData1,
                    uint t2, Int32 s2, object oData2,
                    uint t3, Int32 s3, object oData3,
                    uint t4, Int32 s4, object oData4,
                    uint t5, Int32 s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, 
                    t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, 
                    t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            UInt64 v=0; 
            // Internal exit record with return code 0 and value 0, matching pdApiExit.
            DB2Trace.PDExit(NMP_FNC_ID(fnc),0,v); 

        }

        internal static void pdFncExitRC(uint fnc, Int32 rc)
        {
            UInt64 v=0; 
            // Internal exit with a caller-chosen return code.
            DB2Trace.PDExit(NMP_FNC_ID(fnc),rc,v);
        }

       internal static void pdFncExit1(uint fnc, Int32 rc, uint t1, Int32 s1, object d1)
        {
            UInt64 v=0; 
 
            // Internal exit carrying one datum after the return code.
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc,v, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, Int32 rc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2)
        {
            UInt64 v=0; 
            // Internal exit with two (type, size, data) triples.
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc,v,
                    t1, s1, d1,
                    t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, Int32 rc,
                    uint t1, Int32 s1, object d1,
                    uint t2, Int32 s2, object d2,
                    uint t3, Int32 s3, object d3)
        {
            UInt64 v=0; 
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc,v,
                                    t1, s1, d1,
                                    t2, s2, d2,
                                    t3, s3, d3);
        }

        internal static void pdFncData(uint fnc, uint probe)
        {
            // Unlike pdApiData, which sends an empty string, this probe-only record sends the
            // literal "PROBE ONLY" as its string payload.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
                                    PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, Int32 s1, object d1)
        {
            // Internal probe record with one datum under the given probe number.
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
                                    t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe,
                                    uint t1, Int32 s1, object d1,
                                    uint t2, Int32 s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe,
                                    t1, s1, d1,
                                    t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe,
                                    uint t1, Int32 s1, object d1,
                                    uint t2, Int32 s2, object d2,
                                    uint t3, Int32 s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe,
                                    t1, s1, d1,
                                    t2, s2, d2,
                                    t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe,
                                    uint t1, Int32 s1, object d1,
                                    uint t2, Int32 s2, object d2,
                                    uint t3, Int32 s3, object d3,
                                    uint t4, Int32 s4, object d4)
        {

            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe,
                                    t1, s1, d1,
                                    t2, s2, d2,
                                    t3, s3, d3,
                                    t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe,
                                    uint t1, Int32 s1, object d1,
                                    uint t2, Int32 s2, object d2,
                                    uint t3, Int32 s3, object d3,
                                    uint t4, Int32 s4, object d4,
                                    uint t5, Int32 s5, object d5)
        {
            // The widest internal data record here, passing five triples through unchanged.
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe,
                                    t1, s1, d1,
                                    t2, s2, d2,
                                    t3, s3, d3,
                                    t4, s4, d4,
                                    t5, s5, d5);
        }
        
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {

            // Stack trace record for the given function and probe, packed through NMP_API_ID like
            // the pdApi helpers.
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(UInt32 nbit)
        {
        }

    }

}
