#pragma warning disable 3021

namespace IBM.Data.DB2
{

using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.XPath;

/// <summary>
/// Represents an adapter/wrapper for the IBM.Data.DB2 .NET Data Provider
/// adapter class for XPathDocument objects.
/// </summary>
///
/// <remarks>
/// <para>You can use the <see cref="IBM.Data.DB2.DB2XmlAdapter"/> object to query a result set in
/// the form of an XPathDocument Object. It combines the features of IBM.Data.DB2 .NET
/// Data Provider class, <b>DB2Command</b> class, and <b>XPathDocument</b> object
/// to populate an XPathDocument Object. Pass an instance of a <see cref="IBM.Data.DB2.DB2Connection"/>
/// object to the <see cref="DB2XmlAdapter(DB2Connection)" /> constructor.
/// The XPathDocument Object can be populated with data from the database
/// using the XQuery/SQLQuery.
///</para>
/// </remarks>
public sealed class DB2XmlAdapter
{

    private DB2Connection _conn;


    internal static uint ECF_ID_CAT_INTERNAL_API = 2;

    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;


    // DB2 product ID
    internal static uint PROD_DB2 = 3;

    // .NET component ID (codes assigned by ECF team)
    internal static uint SQLT_NMP = 84;

    // definition of ECF ID structure
    internal static uint ECF_ID_CAT_SHIFT = 16;

    internal static uint ECF_ID_COMP_SHIFT = 19;

    internal static uint ECF_ID_PROD_SHIFT = 27;

    internal static uint PD_TYPE_BOOL = 34;   // boolean

    internal static uint PD_TYPE_STRING = 6;  // string value

    internal static uint PD_TYPE_SINT = 13;   // a signed integer, char, short, int, long, long long

    internal static uint PD_TYPE_UINT = 3;    // an unsigned integer, byte, unsigned short, uint, ulong

    internal static uint PD_TYPE_PTR = 1;    // pointer

    internal static uint PD_TYPE_HEXDUMP = 4;    // hexadecimal dump

    internal static uint PD_TYPE_DECIMAL = 35;     // decimal byte array

    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;


    // Creates an ECF ID based on product, component, category and function
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
        // Packs four fields into one uint: function in the low 16 bits, category from bit 16,
        // component from bit 19, product from bit 27. For example product 3, component 84,
        // category 3, function 460 gives 460 | (3 << 16) | (84 << 19) | (3 << 27) = 460 + 196608 +
        // 44040192 + 402653184 = 446890444. A function above 65535 or a category above 7 spills
        // into the next field.
        return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
    }

    // Create an externally-visible ECF API ID
    internal static uint NMP_API_ID(uint fnc)
    {
        // External category 3 marks identifiers for public entry points such as the constructor
        // and the fill methods.
        return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    // Create an internal-only ECF API ID
    internal static uint NMP_FNC_ID(uint fnc)
    {
        // Internal category 2 marks identifiers for internal routines such as the resolver's
        // overrides.
        return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    // Writes an ECF entry record without input variables
    internal static void pdApiEntry(uint fnc)
    {
        DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    // Writes an ECF entry record with 1 input variable
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
        DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    // Writes an ECF entry record with 2 input variables
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF entry record with 3 input variables
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF entry record with 4 input variables
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
        DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF entry record with 5 input variables
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
        DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    // Writes an ECF entry record with 7 input variables
    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6,
        uint t7, int s7, object d7)
    {
        DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    // Writes an ECF exit record
    internal static void pdApiExit(uint fnc)
    {
        // The third exit argument is always zero in these helpers.
        ulong p = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc), 0, p);
    }

    // Writes an ECF exit record, with return code
    internal static void pdApiExitRC(uint fnc, int rc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc), rc, p);
    }

    // Writes an ECF exit record, with return code, with 1 output variable
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
        ulong p = 0;

        DB2Trace.PDExit1(NMP_API_ID(fnc), rc, p, t1, s1, d1);
    }

    // Writes an ECF exit record, with return code, with 2 output variables
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        ulong p = 0;

        DB2Trace.PDExit2(NMP_API_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF exit record, with return code, with 3 output variables
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
        uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        ulong p = 0;

        DB2Trace.PDExit3(NMP_API_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record
    internal static void pdApiData(uint fnc, uint probe)
    {
        // A probe with no variables writes an empty string as its single value.
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }

    // Writes an ECF data-only record with 1 input variable
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    // Writes an ECF data-only record with 2 input variables
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF data-only record with 3 input variables
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record with 4 input variables
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3,
        uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF entry record without input variables
    internal static void pdFncEntry(uint fnc)
    {
        DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    // Writes an ECF entry record with 1 input variable
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
        DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    // Writes an ECF entry record with 2 input variables
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
        DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    // Writes an ECF entry record with 3 input variables
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
        uint t3, int s3, object oData3)
    {
        DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    // Writes an ECF entry record with 4 input variables
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
        DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    // Writes an ECF entry record with 5 input variables
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
              uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
        DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    // Writes an ECF exit record
    internal static void pdFncExit(uint fnc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, p);
    }

    // Writes an ECF exit record, with return code
    internal static void pdFncExitRC(uint fnc, int rc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, p);
    }

    // Writes an ECF exit record, with return code, with 1 output variable
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
        ulong p = 0;

        DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, p, t1, s1, d1);
    }

    // Writes an ECF exit record, with return code, with 2 output variables
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        ulong p = 0;

        DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF exit record, with return code, with 3 output variables
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
              uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        ulong p = 0;

        DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record
    internal static void pdFncData(uint fnc, uint probe)
    {
        // A probe with no variables still writes one string value, the fixed text "PROBE ONLY".
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    // Writes an ECF data-only record with 1 input variable
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    // Writes an ECF data-only record with 2 input variables
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF data-only record with 3 input variables
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record with 4 input variables
    internal static void pdFncData4(uint fnc, uint probe,
                                    uint t1, int s1, object d1, uint t2, int s2, object d2,
                                    uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF data-only record with 5 input variables
    internal static void pdFncData5(uint fnc, uint probe,
                                    uint t1, int s1, object d1, uint t2, int s2, object d2,
                                    uint t3, int s3, object d3, uint t4, int s4, object d4,
                                    uint t5, int s5, object d5)
    {
        DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    // Writes an ECF stack trace record
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
        // This stack trace uses the external category although it is a function-level helper, so
        // its identifier differs from pdFncEntry's for the same function number.
        DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    // Writes an ECF CodePath trace
    internal static void pdTraceCodePath(uint nbit)
    {
    }

    /// <summary>
    /// This is the constructor for DB2XmlAdapter
    /// </summary>
    /// <param name="conn">DB2Connection</param>
    public DB2XmlAdapter(DB2Connection conn)
    {
        // The connection is traced as a string value with size 0; it is stored without a null
        // check, so a null connection only fails later when a fill method calls CreateCommand.
        pdApiEntry1(460, PD_TYPE_STRING, 0, conn);

        _conn = conn;

        pdApiExit(460);
    }


    /// <summary>
    /// Fills an XPathDocument object with the result of the sql-select query
    /// </summary>
    /// <param name="command">SQL statement to be executed</param>
    /// <returns>XPathDocument Object</returns>
    public XPathDocument FillSQL(String command)
    {
        pdApiEntry1(461, PD_TYPE_STRING, 0, command);

        // The command belongs to the adapter's connection, so that connection must be open before
        // the call.
        DB2Command cmd = _conn.CreateCommand();
        cmd.CommandText = command;
        XmlReader xrdr = null;
        XPathDocument xpd;
        try
        {
          xrdr = cmd.ExecuteXmlReader();
          // The document reads the whole XML result into memory during construction, so the reader's
          // data is fully consumed before the method returns.
          xpd = new XPathDocument(xrdr);
        }
        finally
        {
          if (xrdr != null)
            xrdr.Close();
          cmd.Dispose();
        }

        // The exit record is written only on success; if the query or XML load throws, no exit
        // record follows the entry record.
        pdApiExit(461);
        return xpd;
    }

    /// <summary>
    /// Fills an XPathDocument object with the result of the xquery. Xquery should be a valid XQuery
    /// expression.
    /// </summary>
    /// <param name="xpd">Receives the XPathDocument Object</param>
    /// <param name="xquery">String containing the XQuery</param>
    public void InternalMethod1(out XPathDocument xpd, string xquery)
    {
        pdApiEntry1(660, PD_TYPE_STRING, 0, xquery);

        // The XQuery is run through InternalClass1 rather than a DB2Command, and the out value is
        // only assigned when the query and load succeed.
        InternalClass1 cmd = new InternalClass1(_conn);
        cmd.CommandText = xquery;
        XmlReader xrdr = cmd.ExecuteXmlReader();
        try
        {
          xpd = new XPathDocument(xrdr);
        }
        finally
        {
          xrdr.Close();
        }

        pdApiExit(660);
    }


}


// Internal Class XsrComponent - corresponding to DB2YRSCOMPONENT
internal sealed class DB2XsrComponent
{

    internal long _objectId;

    internal string _objectSchema;

    internal string _objectName;

    internal string _targetNamespace;

    internal string _schemaLocation;

    internal long _componentId;

    internal byte[] _component;       // XML content

    internal string _hType;

    /// <summary>
    /// Set only when the component's content is read as a stream, never cleared.
    /// </summary>
    internal bool _bConsumed;


    internal DB2XsrComponent(long objectId, string objectSchema, string objectName,
                                string targetNamespace, string schemaLocation,
                                long componentId, byte[] component, string hType)
    {
        _objectId = objectId;

        _objectSchema = objectSchema;

        _objectName = objectName;

        _targetNamespace = targetNamespace;

        _schemaLocation = schemaLocation;

        _componentId = componentId;

        _component = component;

        _hType = hType;

        _bConsumed = false;
    }

    /// <summary>
    /// Each read returns a new stream over the same byte array and marks the component consumed; a
    /// null component array makes the MemoryStream constructor throw.
    /// </summary>
    public Stream ComponentAsStream
    {
        get
        {

            _bConsumed = true;

            return (new MemoryStream(_component));
        }
    }

    public bool IsPrimaryDoc()
    {
        // A component counts as primary only when its type text begins with "P"; a null type is
        // never primary.
        if (null != _hType && _hType.StartsWith("P"))
        {
            return true;
        }
        return false;
    }

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // The trace text lists the type, object identifier, schema, name, target namespace and
        // schema location, separated by commas.
        sb.Append(_hType + ", " + _objectId + "," + _objectSchema + "," + _objectName + ", "
                   + _targetNamespace + ", " + _schemaLocation);

        return sb.ToString();
    }


}

// Internal Class DB2Resolver - implements a schema resolver

internal sealed class DB2Resolver : XmlUrlResolver
{

    internal static uint ECF_ID_CAT_INTERNAL_API = 2;

    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;


    // DB2 product ID
    internal static uint PROD_DB2 = 3;

    // .NET component ID (codes assigned by ECF team)
    internal static uint SQLT_NMP = 84;

    // definition of ECF ID structure
    internal static uint ECF_ID_CAT_SHIFT = 16;

    internal static uint ECF_ID_COMP_SHIFT = 19;

    internal static uint ECF_ID_PROD_SHIFT = 27;

    internal static uint PD_TYPE_BOOL = 34;   // boolean

    internal static uint PD_TYPE_STRING = 6;  // string value

    internal static uint PD_TYPE_SINT = 13;   // a signed integer, char, short, int, long, long long

    internal static uint PD_TYPE_UINT = 3;    // an unsigned integer, byte, unsigned short, uint, ulong

    internal static uint PD_TYPE_PTR = 1;    // pointer

    internal static uint PD_TYPE_HEXDUMP = 4;    // hexadecimal dump

    internal static uint PD_TYPE_DECIMAL = 35;     // decimal byte array

    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;


    // Creates an ECF ID based on product, component, category and function
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
        // Same packing as in the adapter: function in bits 0 to 15, category from bit 16,
        // component from bit 19, product from bit 27. These shifts must stay equal to the
        // adapter's so that identifiers from both classes decode the same way.
        return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
    }

    // Create an externally-visible ECF API ID
    internal static uint NMP_API_ID(uint fnc)
    {
        return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    // Create an internal-only ECF API ID
    internal static uint NMP_FNC_ID(uint fnc)
    {
        return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    // Writes an ECF entry record without input variables
    internal static void pdApiEntry(uint fnc)
    {
        DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    // Writes an ECF entry record with 1 input variable
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
        DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    // Writes an ECF entry record with 2 input variables
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF entry record with 3 input variables
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF entry record with 4 input variables
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
        DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF entry record with 5 input variables
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
        DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    // Writes an ECF entry record with 7 input variables
    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6,
        uint t7, int s7, object d7)
    {
        DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    // Writes an ECF exit record
    internal static void pdApiExit(uint fnc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc), 0, p);
    }

    // Writes an ECF exit record, with return code
    internal static void pdApiExitRC(uint fnc, int rc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc), rc, p);
    }

    // Writes an ECF exit record, with return code, with 1 output variable
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
        ulong p = 0;

        DB2Trace.PDExit1(NMP_API_ID(fnc), rc, p, t1, s1, d1);
    }

    // Writes an ECF exit record, with return code, with 2 output variables
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        ulong p = 0;

        DB2Trace.PDExit2(NMP_API_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF exit record, with return code, with 3 output variables
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
        uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        ulong p = 0;

        DB2Trace.PDExit3(NMP_API_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record
    internal static void pdApiData(uint fnc, uint probe)
    {
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }

    // Writes an ECF data-only record with 1 input variable
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    // Writes an ECF data-only record with 2 input variables
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF data-only record with 3 input variables
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record with 4 input variables
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3,
        uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF entry record without input variables
    internal static void pdFncEntry(uint fnc)
    {
        DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    // Writes an ECF entry record with 1 input variable
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
        DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    // Writes an ECF entry record with 2 input variables
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
        DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    // Writes an ECF entry record with 3 input variables
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
        uint t3, int s3, object oData3)
    {
        DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    // Writes an ECF entry record with 4 input variables
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
        DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    // Writes an ECF entry record with 5 input variables
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
              uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
        DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    // Writes an ECF exit record
    internal static void pdFncExit(uint fnc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, p);
    }

    // Writes an ECF exit record, with return code
    internal static void pdFncExitRC(uint fnc, int rc)
    {
        ulong p = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, p);
    }

    // Writes an ECF exit record, with return code, with 1 output variable
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
        ulong p = 0;

        DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, p, t1, s1, d1);
    }

    // Writes an ECF exit record, with return code, with 2 output variables
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        ulong p = 0;

        DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF exit record, with return code, with 3 output variables
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
              uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        ulong p = 0;

        DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, p, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record
    internal static void pdFncData(uint fnc, uint probe)
    {
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    // Writes an ECF data-only record with 1 input variable
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    // Writes an ECF data-only record with 2 input variables
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    // Writes an ECF data-only record with 3 input variables
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
        uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    // Writes an ECF data-only record with 4 input variables
    internal static void pdFncData4(uint fnc, uint probe,
                                    uint t1, int s1, object d1, uint t2, int s2, object d2,
                                    uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    // Writes an ECF data-only record with 5 input variables
    internal static void pdFncData5(uint fnc, uint probe,
                                    uint t1, int s1, object d1, uint t2, int s2, object d2,
                                    uint t3, int s3, object d3, uint t4, int s4, object d4,
                                    uint t5, int s5, object d5)
    {
        DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    // Writes an ECF stack trace record
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
        // As in the adapter, the stack trace identifier uses the external category, unlike the
        // other pdFnc helpers.
        DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    // Writes an ECF CodePath trace
    internal static void pdTraceCodePath(uint nbit)
    {
    }

    private List<DB2XsrComponent> _xsrComponentList;

    internal DB2XsrComponent _currentComponent;

    internal Uri _currentBaseUri;

    internal string _currentRelativeUriString;

    /// <summary>
    /// The list is held by reference, so components added or removed by the caller later are seen
    /// by GetEntity.
    /// </summary>
    internal DB2Resolver(List<DB2XsrComponent> xsrComponentList)
    {
        _xsrComponentList = xsrComponentList;
    }

    public override Uri ResolveUri(Uri baseUri, string relativeUri)
    {
        pdFncEntry(1287);

        // A current component must be set before schema resolution starts; without it the relative
        // location for GetEntity would be saved with no document to resolve against.
        if (null == _currentComponent)
        {
            throw ADP.ArgumentNull("Current Component");
        }

        // Both values are kept for the GetEntity call that follows for the same import.
        _currentBaseUri = baseUri;

        _currentRelativeUriString = relativeUri;

        pdFncExit(1287);

        // The returned URI is the plain base resolution; only the saved relative string drives
        // matching in GetEntity.
        return base.ResolveUri(baseUri, relativeUri);
    }

    // return stream
    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
    {
        pdFncEntry(1286);

        // The current component's identifier and location are needed below, so resolution cannot
        // go on without it.
        if (null == _currentComponent)
        {
            throw ADP.ArgumentNull("Current Component");
        }

        // Without the component list nothing can be matched, so the call fails rather than falling
        // through to the base resolver.
        if (null == _xsrComponentList)
        {
            throw ADP.ArgumentNull("xsrComponentList");
        }

        // Zero means no match yet; 1, 2 or 3 records which of the three location tests found the
        // component.
        short pass = 0;

        foreach (DB2XsrComponent xsrc in _xsrComponentList)
        {
            // The component being processed is skipped, so a document never resolves to itself
            // even when a location matches its own.
            if (xsrc._componentId != _currentComponent._componentId)
            {
                // Each candidate location is traced under identifier 1287 with probe 10 before the
                // tests run.
                pdFncData1(1287, 10, PD_TYPE_STRING, 0, xsrc._schemaLocation);

                // First test: the stored location equals the absolute URI handed in by the XML
                // reader, which covers a location imported as a fully qualified URI.
                if (String.Compare(xsrc._schemaLocation, absoluteUri.AbsoluteUri, StringComparison.InvariantCulture) == 0)
                {
                    pdTraceCodePath(1);
                    pass = 1;
                } // location was imported as a fully qualified URI
                else if (String.Compare(xsrc._schemaLocation, _currentRelativeUriString, StringComparison.InvariantCulture) == 0)
                {
                    pdTraceCodePath(2);
                    pass = 2;
                }  // location was imported as a relative URI
                else
                {   // location imported was relative to the path of the current doc
                    string culpritDocForThePath = _currentComponent._schemaLocation;
                    Uri baseUriForCurrent;
                    // The base is the current location's folder, up to and with its last slash. A
                    // location with no slash, or whose folder is not an absolute URI, gives no base
                    // to resolve against, so this third test is simply not passed.
                    if (Uri.TryCreate(culpritDocForThePath.Substring(0, culpritDocForThePath.LastIndexOf("/") + 1), UriKind.Absolute, out baseUriForCurrent))
                    {
                        // The relative string used here is the one saved by the latest ResolveUri
                        // call, so ResolveUri must run before GetEntity for the same import, or this
                        // matches against a stale or null location.
                        Uri absoluteUriForCurrent = base.ResolveUri(baseUriForCurrent, _currentRelativeUriString);

                        // This third test ignores case, while the two tests above use
                        // invariant-culture comparison, so a stored location can match here when it
                        // fails both earlier tests on case alone.
                        if (string.Compare(xsrc._schemaLocation, absoluteUriForCurrent.AbsoluteUri, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            pdTraceCodePath(3);
                            pass = 3;
                        }
                    }
                }

                // The first component in list order that passes any test wins; later components
                // with the same location are never returned.
                if (pass > 0)
                {
                    pdFncExit(1286);
                    // Reading this property sets the component's consumed flag, so a matched
                    // component is marked consumed before its bytes reach the reader.
                    return xsrc.ComponentAsStream;
                }
            }
        }

        pdFncExit(1286);

        // With no match in the list, the base resolver loads the URI itself, so an unmatched
        // import reaches whatever the absolute URI points at.
        return base.GetEntity(absoluteUri, role, ofObjectToReturn);
    }


}


} // End of Namespace
