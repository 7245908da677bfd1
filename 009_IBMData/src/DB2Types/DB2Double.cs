/*
 * Wraps a double together with a not-null flag so that a database double value can carry SQL NULL,
 * and writes an entry record and an exit record around each public method and property. Values
 * come in through the constructor, the implicit conversion from double, or Parse, and all three
 * pass through the constructor's check against NaN and infinity. Values go out through Value, the
 * explicit conversion to double, or ToString. The default struct value is the null value, because
 * the flag starts as false. Each trace call passes a small function number that ECF_ID_PACK
 * combines with fixed product, component and category codes into one 32-bit id before it reaches
 * DB2Trace.
 */
using System;
using System.Data.SqlTypes;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Represents a variable-length numeric value to be read or stored in a 
  /// DB2 database.
  /// </summary>
#pragma warning disable 09001003
#pragma warning disable 00601002
  public struct DB2Double : INullable
  {
    //Component 
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    /// <summary>
    /// Category codes: 3 marks the records from the pdApi* wrappers (through NMP_API_ID), and
    /// ECF_ID_CAT_INTERNAL_API, which is 2, marks the records from the pdFnc* wrappers (through
    /// NMP_FNC_ID).
    /// </summary>
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;
    
    //Component shifts
    internal static uint ECF_ID_CAT_SHIFT = 16;
    /// <summary>
    /// These shift fields hold the same amounts that ECF_ID_PACK writes directly as the literals
    /// 16, 19 and 27.
    /// </summary>
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    
    //Data types
    internal static uint PD_TYPE_BOOL = 34 ;
    /// <summary>
    /// Type tags passed as the t arguments of trace calls to describe the value that follows. For
    /// instance, Parse tags its input string with PD_TYPE_STRING and the constructor tags its
    /// double with PD_TYPE_DECIMAL.
    /// </summary>
    internal static uint PD_TYPE_STRING = 6 ;
    internal static uint PD_TYPE_SINT = 13 ;
    internal static uint PD_TYPE_UINT = 3 ;
    internal static uint PD_TYPE_PTR = 1 ;
    internal static uint PD_TYPE_HEXDUMP = 4 ;
    internal static uint PD_TYPE_DECIMAL = 35 ;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    /// <summary>
    /// default(DB2Double) is the null value: m_notNull is false and m_value is 0, so IsNull is true
    /// and reading Value throws.
    /// </summary>
    public static readonly DB2Double Null = new DB2Double();

    public static readonly DB2Double Zero = new DB2Double(0);

    /// <summary>
    /// Equal to double.MaxValue; MinValue is its negation. Both pass the constructor's NaN and
    /// infinity check.
    /// </summary>
    public static readonly DB2Double MaxValue = new DB2Double(1.7976931348623157E+308);

    public static readonly DB2Double MinValue = new DB2Double(-1.7976931348623157E+308);

    private double m_value;
    /// <summary>
    /// Stored as "not null" rather than "is null" so that the zero-initialised default struct reads
    /// as null.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Turns text into a DB2Double with Double.Parse under the current culture, so text from
    /// ToString round-trips only within the same culture. The return codes traced on exit are 0 on
    /// success, -1 for a format error, -2 for any other failure and -3 for a null argument.
    /// </summary>
    public static DB2Double Parse(string szDouble)
    {
      
      // The raw input is logged before the null check, so a null argument still produces an entry
      // record.
      pdApiEntry1(1607, PD_TYPE_STRING, 0, szDouble);

      // Check if szDouble is actually NULL
      if (szDouble != null)
      {
        try
        {
          // Text such as "Null" fails here with a FormatException and is handled in the catch.
          // Text that parses to NaN or infinity gets past Double.Parse, but the constructor then
          // throws, and that exception also lands in the catch.
          DB2Double value = new DB2Double(Double.Parse(szDouble));
          pdApiExit1(1607, 0, PD_TYPE_STRING, 0, value);

          return value;
        }
        catch (System.Exception e)
        {
          // The literal "Null" written by ToString maps back to the null value. The comparison is
          // ordinal and case-sensitive, so "null" or "NULL" falls through to the FormatException
          // branch and becomes a DB2FormatException.
          if (szDouble == "Null")
          {
            DB2Double nullVal = Null;
            pdApiExit1(1607, 0, PD_TYPE_STRING, 0, nullVal);

            return nullVal;
          }
          else if (e is System.FormatException)
          {
            pdApiExitRC(1607, -1);
            throw ADP.TraceException(new DB2FormatException());
          }
          else
          {
            // Any exception other than a FormatException keeps its own type: it is traced with -2
            // and handed to ADP.TraceException rather than being turned into a DB2FormatException.
            pdApiExitRC(1607, -2);
            throw ADP.TraceException(e);
          }
        }
      }
      else
      {
        // A null reference is reported as an argument error. Only the exact string "Null" yields
        // the null value.
        pdApiExitRC(1607, -3);
        throw ADP.ArgumentNull("szDouble");
      }
    }

    // constructor
    public DB2Double(double value)
    {
      pdApiEntry1(1608, PD_TYPE_DECIMAL, 0, value);

      // NaN and both infinities are refused here. This check is the single gate for Parse, the
      // implicit conversion, Zero, MaxValue and MinValue.
      if (Double.IsNaN(value) || Double.IsInfinity(value))
        throw ADP.Overflow();
      else
      {
        m_value = value;
        m_notNull = true;
      }

      pdApiExit(1608);
    }

    public double Value
    {
      get
      {
        pdApiEntry(1609);
        // m_notNull is set only in this constructor, alongside m_value, so a null instance always
        // holds 0. Reading Value from a null instance throws DB2NullValueException, and the exit
        // record logs rc -1 with that 0.
        if (!m_notNull)
        {
          pdApiExit1(1609, -1, PD_TYPE_DECIMAL, 0, m_value);
          throw ADP.TraceException(new DB2NullValueException());
        }

        pdApiExit1(1609, 0, PD_TYPE_DECIMAL, 0, m_value);
        return m_value;
      }
    }

    public bool IsNull
    {
      get
      {
        pdApiEntry(1610);
        // There is no failure path here, so the exit record always carries rc 0 with the boolean
        // result.
        pdApiExit1(1610, 0, PD_TYPE_BOOL, 0, !m_notNull);
        return !m_notNull;
      }
    }

    // casting operators

    public static explicit operator double(DB2Double source)
    {
      pdApiEntry1(1611, PD_TYPE_STRING, 0, source);

      // Goes through Value, so converting the null DB2Double to double throws
      // DB2NullValueException instead of yielding 0.
      double d = ((DB2Double)source).Value;
      pdApiExit1(1611, 0, PD_TYPE_DECIMAL, 0, d);

      return d;
    }

    /// <summary>
    /// Although implicit, this conversion can throw, because the constructor rejects NaN and
    /// infinity; for example, DB2Double x = double.NaN fails.
    /// </summary>
    public static implicit operator DB2Double(double source)
    {
      pdApiEntry1(1612, PD_TYPE_DECIMAL, 0, source);

      DB2Double value = new DB2Double(source);
      pdApiExit1(1612, 0, PD_TYPE_STRING, 0, value);

      return value;
    }

    // methods

    public override string ToString()
    {
      pdApiEntry(1613);

      string str;

      // A null instance prints "Null", the text Parse accepts back; any other value uses
      // double.ToString under the current culture.
      if (!m_notNull)
        str = "Null";
      else
        str = m_value.ToString();

      pdApiExit1(1613, 0, PD_TYPE_STRING, 0, str);

      return str;
    }

    //Convert components    
    static internal uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      // Places func in bits 0 to 15, cat from bit 16, comp from bit 19 and prod from bit 27, with
      // no masking, so a func of 65536 or more would spill into cat. Example: NMP_API_ID(1607) =
      // 1607 | 3<<16 | 84<<19 | 3<<27 = 1607 + 196608 + 44040192 + 402653184 = 446891591.
      return func | (cat << 16)
             | (comp << 19) 
             | (prod << 27);
    }

    /// <summary>
    /// Builds the id for the pdApi* wrappers, using the external-API category 3.
    /// </summary>
    static internal uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Builds the id for the pdFnc* wrappers, using the internal-API category 2. For the same fnc
    /// the two ids differ only in bit 16: NMP_FNC_ID(1607) is 446891591 - 65536 = 446826055.
    /// </summary>
    static internal uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    //Trace method    
    static internal void pdApiEntry(uint fnc) 
    {
      // The pdApi* wrappers pass each (type tag, size, value) triple straight to DB2Trace under
      // the external-API id. The number at the end of each name is the count of triples.
      DB2Trace.PDEntry(NMP_API_ID(fnc)); 
    }

    static internal void pdApiEntry1(uint fnc, uint t1, int s1, object d1) 
    { 
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1); 
    }

    static internal void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2) 
    { 
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);      
    }

    static internal void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                     uint t3, int s3, object d3) 
    { 
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3); 
    }

    static internal void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                     uint t3, int s3, object d3, uint t4, int s4, object d4) 
    { 
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); 
    }

    static internal void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                     uint t3, int s3, object d3, uint t4, int s4, object d4, 
                                     uint t5, int s5, object d5) 
    { 
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);      
    }

    static internal void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                     uint t3, int s3, object d3, uint t4, int s4, object d4, 
                                     uint t5, int s5, object d5, uint t6, int s6, object d6, 
                                     uint t7, int s7, object d7 )
    { 
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, 
                        t5, s5, d5, t6, s6, d6, t7, s7, d7 ); 
    }

    /// <summary>
    /// Exit wrappers pass the return code followed by a fixed 0 to DB2Trace. pdApiExit always
    /// reports rc 0.
    /// </summary>
    static internal void pdApiExit(uint fnc) 
    { 
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, 0); 
    }

    static internal void pdApiExitRC(uint fnc, int rc) 
    { 
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, 0); 
    }

    static internal void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1) 
    { 
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, 0, t1, s1, d1); 
    }

    static internal void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
    { 
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2); 
    }

    static internal void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                   uint t3, int s3, object d3 ) 
    { 
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
    }

    /// <summary>
    /// Writes a probe-only data record whose payload is an empty string, whereas pdFncData sends
    /// "PROBE ONLY".
    /// </summary>
    static internal void pdApiData(uint fnc, uint probe ) 
    { 
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty); 
    }

    static internal void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1 ) 
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1); 
    }

    static internal void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
    { 
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2 ); 
    }

    static internal void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                   uint t3, int s3, object d3 ) 
    { 
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
    }

    static internal void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                   uint t3, int s3, object d3, uint t4, int s4, object d4 ) 
    { 
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 ); 
    }

    /// <summary>
    /// The pdFnc* wrappers follow the same pattern as the pdApi* wrappers but build their ids with
    /// NMP_FNC_ID.
    /// </summary>
    static internal void pdFncEntry(uint fnc) 
    { 
      DB2Trace.PDEntry(NMP_FNC_ID(fnc)); 
    }

    static internal void pdFncEntry1(uint fnc, uint t1, int s1, object oData1) 
    { 
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1 ); 
    }

    static internal void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, 
                                    uint t2, int s2, object oData2 ) 
    { 
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2 ); 
    }

    static internal void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, 
                                     uint t2, int s2, object oData2, 
                                     uint t3, int s3, object oData3 ) 
    { 
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3 ); 
    }

    static internal void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, 
                                     uint t3, int s3, object oData3, uint t4, int s4, object oData4 )
    { 
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4 ); 
    }

    static internal void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, 
                                     uint t3, int s3, object oData3, uint t4, int s4, object oData4, 
                                     uint t5, int s5, object oData5 )
    { 
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, 
                        t5, s5, oData5 ); 
    }

    static internal void pdFncExit(uint fnc) 
    { 
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, 0 ); 
    }

    static internal void pdFncExitRC(uint fnc, int rc) 
    { 
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, 0 ); 
    }

    static internal void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1) 
    { 
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1 ); 
    }

    static internal void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2) 
    { 
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2 ); 
    }

    static internal void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                    uint t3, int s3, object d3) 
    { 
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2, t3, s3, d3); 
    }

    static internal void pdFncData(uint fnc, uint probe) 
    { 
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY"); 
    }

    static internal void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1) 
    { 
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1 ); 
    }

    static internal void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) 
    { 
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2 ); 
    }

    static internal void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                    uint t3, int s3, object d3 ) 
    { 
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
    }

    static internal void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                    uint t3, int s3, object d3, uint t4, int s4, object d4 ) 
    { 
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 ); 
    }

    static internal void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                    uint t3, int s3, object d3, uint t4, int s4, object d4, 
                                    uint t5, int s5, object d5) 
    { 
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 ); 
    }

    /// <summary>
    /// Unlike the other pdFnc* wrappers, this one builds its id with NMP_API_ID, so its records
    /// carry the external-API category.
    /// </summary>
    static internal void pdFncStackTrace(uint fnc, uint probe) 
    { 
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe ); 
    }

    static internal void pdTraceCodePath(uint nbit)
    {
    }
  } //DB2Double
#pragma warning restore 00601002
#pragma warning restore 09001003
} //namespace IBM.Data.DB2Types
