namespace IBM.Data.DB2Types
{
  using System;
  using System.Data.SqlTypes;

  using IBM.Data.DB2;

  /// <summary>
  /// Date - Date value for DB2
  /// </summary> 
  public struct DB2Date : INullable
  {
    #region Fields

    /// <summary>
    /// Null for DB2Date.
    /// </summary> 
    public static readonly DB2Date Null = new DB2Date();

    /// <summary>
    /// Max date value for DB2Date.
    /// </summary> 
    public static readonly DB2Date MaxValue = new DB2Date(DateTime.MaxValue);

    /// <summary>
    /// Min date value for DB2Date.
    /// </summary> 
    public static readonly DB2Date MinValue = new DB2Date(DateTime.MinValue);

    // The data value
    private DateTime m_value;

    // Flag to indicate it is not null
    private bool m_notNull;

    #endregion

    #region Public Methods

    /// <summary>
    /// Parse a string to DB2Date.
    /// </summary>
    /// <param name="szDate">String to parse.</param>
    /// <returns>DB2Date value.</returns>
    public static DB2Date Parse(string szDate)
    {
      // Every exit from Parse reports a return code to the trace. The codes are 0 on success, -3
      // for null input, -1 for unparsable text and -2 for any other failure.
      pdApiEntry1(1623, PD_TYPE_STRING, 0, szDate);
      // The null check sits before the try block so that the ArgumentNull exception reaches the
      // caller directly instead of going through the catch below.
      if (szDate == null)
      {
        pdApiExitRC(1623, -3);
        throw ADP.ArgumentNull("szDate");
      }

      try
      {
        // DateTime.Parse follows the current culture, and the constructor then drops any time of
        // day the text carries.
        DB2Date Result = new DB2Date(DateTime.Parse(szDate));
        pdApiExit1(1623, 0, PD_TYPE_STRING, 0, Result);

        return Result;
      }
      catch (Exception e)
      {
        // The literal "Null" is checked only after parsing has failed. This lets the output of
        // ToString on a null value parse back to DB2Date.Null.
        if (szDate == "Null")
        {
          DB2Date Result = DB2Date.Null;
          pdApiExit1(1623, 0, PD_TYPE_STRING, 0, Result);

          return Result;
        }
        else if (e is FormatException)
        {
          pdApiExitRC(1623, -1);
          // Any FormatException is replaced by the library's own format exception, so the caller
          // does not see the framework exception type.
          throw ADP.TraceException(new DB2FormatException());
        }
        else
        {
          pdApiExitRC(1623, -2);
          // Other failures, such as an out-of-range date, keep their original exception, wrapped
          // for tracing.
          throw ADP.TraceException(e);
        }
      }
    }

    /// <summary>
    /// DB2Date constructor.
    /// </summary>
    /// <param name="value">DateTime value.</param>
    public DB2Date(DateTime value)
    {
      pdApiEntry1(1624, PD_TYPE_STRING, 0, value);
      // Only year, month and day are kept, so the stored value always has a time of day of
      // midnight. For example, 5 March 14:30 is stored as 5 March 00:00.
      m_value = new DateTime(value.Year, value.Month, value.Day);
      // A default-constructed struct leaves this flag false, which is why new DB2Date() and
      // DB2Date.Null are the null value.
      m_notNull = true;
      pdApiExit(1624);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// DateTime value.
    /// </summary>
    public DateTime Value
    {
      get
      {
        pdApiEntry(1625);

        // Reading Value on the null value throws rather than returning the default DateTime, so
        // callers must test IsNull first.
        if (m_notNull == false)
        {
          pdApiExit1(1625, -1, PD_TYPE_STRING, 0, m_value);
          throw ADP.TraceException(new DB2NullValueException());
        }

        pdApiExit1(1625, 0, PD_TYPE_STRING, 0, m_value);
        return m_value;
      }
    }

    /// <summary>
    /// Indicates the value is null.
    /// </summary>
    public bool IsNull
    {
      get
      {
        pdApiEntry(1626);

        pdApiExit1(1626, 0, PD_TYPE_BOOL, 0, !m_notNull);
        return (!m_notNull);
      }
    }

    #endregion

    #region Public Operators

    /// <summary>
    /// Convert DB2Date to DateTime
    /// </summary>
    /// <param name="source">Date value</param>
    /// <returns>Converted DateTime value</returns>
    public static explicit operator DateTime(DB2Date source)
    {
      pdApiEntry1(1627, PD_TYPE_STRING, 0, source);
      // Goes through Value, so an explicit cast of DB2Date.Null throws instead of producing
      // DateTime.MinValue.
      DateTime result = source.Value;
      pdApiExit1(1627, 0, PD_TYPE_STRING, 0, result);
      return result;
    }

    /// <summary>
    /// Convert DateTime to DB2Date
    /// </summary>
    /// <param name="source">DateTime value</param>
    /// <returns>Converted DB2Date value</returns>
    public static implicit operator DB2Date(DateTime source)
    {
      pdApiEntry1(1628, PD_TYPE_STRING, 0, source);

      // Implicit conversion silently drops the time of day, because it goes through the truncating
      // constructor.
      DB2Date Result = new DB2Date(source);
      pdApiExit1(1628, 0, PD_TYPE_STRING, 0, Result);

      return Result;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Convert the value to string.
    /// </summary>
    /// <returns>String of the value.</returns>
    public override string ToString()
    {
      pdApiEntry(1629);
      string Result;

      // The text "Null" matches the literal that Parse accepts, so a null value round-trips
      // through strings.
      if (m_notNull == false)
      {
        Result =  "Null";
      }
      else
      {
        System.Globalization.DateTimeFormatInfo dtFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
        // The output depends on the current culture's short date pattern, so parsing it back is
        // reliable only under the same culture.
        Result = m_value.ToString(dtFormat.ShortDatePattern);
      }

      pdApiExit1(1629, 0, PD_TYPE_STRING, 0, Result);
      return Result;
    }
    #endregion

    #region Constants

    internal static uint ECF_ID_CAT_INTERNAL_API = 0x0002;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 0x0003;
    internal static uint PROD_DB2 = 0x0003;
    internal static uint SQLT_NMP = 0x54;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    internal static uint PD_TYPE_BOOL = 0x22;
    internal static uint PD_TYPE_STRING = 0x6;
    internal static uint PD_TYPE_SINT = 0xD;
    internal static uint PD_TYPE_UINT = 0x3;
    internal static uint PD_TYPE_PTR = 0x1;
    internal static uint PD_TYPE_HEXDUMP = 0x4;
    internal static uint PD_TYPE_DECIMAL = 0x23;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0x0AA00003;

    #endregion Constants

    #region Static Methods

    /// <summary>
    /// Probe: Given a function and component, pack them into an identifier used in
    /// functions such as PDEntry.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      // The fields occupy separate bit ranges. func uses bits 0-15, cat uses bits 16-18, comp uses
      // bits 19-26 and prod uses bits 27 and up. A func of 65536 or more, or a cat above 7, would
      // overlap the next field. For example, NMP_API_ID(1623) is 0x657 | 0x30000 | 0x2A00000 |
      // 0x18000000 = 0x1AA30657.
      return ((func) | ((cat) << (int)ECF_ID_CAT_SHIFT) |
                        ((comp) << (int)ECF_ID_COMP_SHIFT) |
                        ((prod) << (int)ECF_ID_PROD_SHIFT));
    }

    /// <summary>
    /// Probe: Returns an API function ID for the given nmp functions.
    /// </summary>
    internal static uint NMP_API_ID(uint fnc)
    {
      // API entry points use the external category. The internal variant below differs only in the
      // category bits, so the same function number gives two distinct identifiers.
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Probe: Returns a non-API function ID for the given nmp functions.
    /// </summary>
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    #endregion Static Methods

    #region PD Tracing Wrapper Method

    /// <summary>
    /// Probe: Called on entry to an API function with no arguments.
    /// </summary>
    internal static void pdApiEntry(uint fnc)
    {
      // Every public member calls a matching entry and exit pair with the same function number. A
      // new member should pick an unused number so that trace records stay distinct.
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 1 argument.
    /// </summary>
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 2 arguments.
    /// </summary>
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 3 arguments.
    /// </summary>
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 4 arguments.
    /// </summary>
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2, uint t3, int s3, object d3,
                                     uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 5 arguments.
    /// </summary>
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2, uint t3, int s3, object d3,
                                     uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    /// <summary>
    /// Probe: Called on entry to an API function with 7 arguments.
    /// </summary>
    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2, uint t3, int s3, object d3,
                                     uint t4, int s4, object d4, uint t5, int s5, object d5,
                                     uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    /// <summary>
    /// Probe: Called on API function exit with no arguments.
    /// </summary>
    internal static void pdApiExit(uint fnc)
    {
      // The thread identifier passed to the trace is always zero here.
      UInt64 threadID = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, threadID);
    }

    /// <summary>
    /// Probe: Called on API function exit with no arguments.
    /// </summary>
    internal static void pdApiExitRC(uint fnc, int rc)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, threadID);
    }

    /// <summary>
    /// Probe: Called on API function exit with 1 argument.
    /// </summary>
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, threadID, t1, s1, d1);
    }

    /// <summary>
    /// Probe: Called on API function exit with 2 arguments.
    /// </summary>
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1,
                                                      uint t2, int s2, object d2)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, threadID, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe: Called on API function exit with 3 arguments.
    /// </summary>
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
                                                      uint t2, int s2, object d2,
                                                      uint t3, int s3, object d3)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, threadID, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe: Called within an API function to trace empty object.
    /// </summary>
    internal static void pdApiData(uint fnc, uint probe)
    {
      // An empty string stands in for the data so the single-object trace call can be reused
      // without a payload.
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
    }

    /// <summary>
    /// Probe: Called within an API function to trace an object.
    /// </summary>
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    /// <summary>
    /// Probe: Called within an API function to trace two objects.
    /// </summary>
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe: Called within an API function to trace three objects.
    /// </summary>
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe: Called within an API function to trace four objects.
    /// </summary>
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2, uint t3, int s3, object d3,
                                    uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with no arguments.
    /// </summary>
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with 1 argument.
    /// </summary>
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with 2 arguments.
    /// </summary>
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with 3 arguments.
    /// </summary>
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with 4 arguments.
    /// </summary>
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    /// <summary>
    /// Probe: Called on entry to an internal function with 5 arguments.
    /// </summary>
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4,
                                     uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3,
                         t4, s4, oData4, t5, s5, oData5);
    }
    /// <summary>
    /// Probe: Called on exit from an internal function with no arguments.
    /// </summary>
    internal static void pdFncExit(uint fnc)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, threadID);
    }

    /// <summary>
    /// Probe: Called on exit from an internal function with return code.
    /// </summary>
    internal static void pdFncExitRC(uint fnc, int rc)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, threadID);
    }

    /// <summary>
    /// Probe: Called on exit from an internal function with 1 argument.
    /// </summary>
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, threadID, t1, s1, d1);
    }

    /// <summary>
    /// Probe: Called on exit from an internal function with 2 arguments.
    /// </summary>
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
                                                      uint t2, int s2, object d2)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, threadID, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe: Called on exit from an internal function with 3 arguments.
    /// </summary>
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
                                                      uint t2, int s2, object d2,
                                                      uint t3, int s3, object d3)
    {
      UInt64 threadID = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, threadID, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with no objects.
    /// </summary>
    internal static void pdFncData(uint fnc, uint probe)
    {
      // The fixed text marks a probe that carries no data of its own.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with 1 object.
    /// </summary>
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with 2 objects.
    /// </summary>
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1,
                                                          uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with 3 objects.
    /// </summary>
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
                                                          uint t2, int s2, object d2,
                                                          uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with 4 objects.
    /// </summary>
    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
                                                          uint t2, int s2, object d2,
                                                          uint t3, int s3, object d3,
                                                          uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    /// <summary>
    /// Probe: Called within an internal function to trace with 5 objects.
    /// </summary>
    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1,
                                                          uint t2, int s2, object d2,
                                                          uint t3, int s3, object d3,
                                                          uint t4, int s4, object d4,
                                                          uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    /// <summary>
    /// Probe: Called within an API function to show an internal stacktrace
    /// </summary>
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      // The stack trace is keyed with the API identifier even though the name says Fnc.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    /// <summary>
    /// Probe: Mark code path using bit number
    /// </summary>
    internal static void pdTraceCodePath(uint nbit)
    {
    }

    #endregion PD Tracing Wrapper Method
  }
}
