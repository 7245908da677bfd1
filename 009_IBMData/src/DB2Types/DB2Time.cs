namespace IBM.Data.DB2Types
{
  using System;
  using System.Data.SqlTypes;

  using IBM.Data.DB2;

  /// <summary>
  /// Time - Time value for DB2
  /// </summary> 
  public struct DB2Time : INullable
  {
    #region Fields

    /// <summary>
    /// Null for DB2Time.
    /// </summary> 
    public static readonly DB2Time Null = new DB2Time();

    /// <summary>
    /// Max time value for DB2Time.
    /// </summary> 
    public static readonly DB2Time MaxValue = new DB2Time(new TimeSpan(24, 0, 0));

    /// <summary>
    /// Min time value for DB2Time.
    /// </summary> 
    public static readonly DB2Time MinValue = new DB2Time(TimeSpan.Zero);

    // The data value
    private TimeSpan m_value;

    // Flag to indicate it is not null
    private bool m_notNull;

    #endregion

    #region Public Methods

    /// <summary>
    /// Parse a string to DB2Time.
    /// </summary>
    /// <param name="szTime">String to parse.</param>
    /// <returns>DB2Time value.</returns>
    public static DB2Time Parse(string szTime)
    {
      // Every exit from Parse reports a return code to the trace. The codes are 0 on success, -4
      // for null input, -1 and -2 for format problems and -3 for other failures.
      pdApiEntry1(1630, PD_TYPE_STRING, 0, szTime);
      // The null check sits before the try block so that the ArgumentNull exception is not handled
      // by the catch below.
      if (szTime == null)
      {
        pdApiExitRC(1630, -4);
        throw ADP.ArgumentNull("szTime");
      }

      try
      {
        // TimeSpan.Parse can accept text with a day part or a leading minus sign, so its result is
        // range-checked before use.
        TimeSpan time = TimeSpan.Parse(szTime);
        // The accepted range is inclusive at both ends, from 00:00:00 through exactly 24:00:00.
        if (time < DB2Time.MinValue.Value || time > DB2Time.MaxValue.Value)
        {
          pdApiExitRC(1630, -1);
          throw ADP.TraceException(new DB2FormatException());
        }

        // The constructor repeats the same range check, so any other path that builds a DB2Time
        // obeys it too.
        DB2Time Result = new DB2Time(time);
        pdApiExit1(1630, 0, PD_TYPE_STRING, 0, Result);

        return Result;
      }
      catch (Exception e)
      {
        // The literal "Null" is checked only after parsing has failed. This lets the output of
        // ToString on a null value parse back to DB2Time.Null.
        if (szTime == "Null")
        {
          DB2Time Result = DB2Time.Null;
          pdApiExit1(1630, 0, PD_TYPE_STRING, 0, Result);

          return Result;
        }
        else if (szTime == "24:00:00")
        {
          DB2Time Result = DB2Time.MaxValue;
          pdApiExit1(1630, 0, PD_TYPE_STRING, 0, Result);

          return Result;
        }
        else if (e is FormatException)
        {
          pdApiExitRC(1630, -2);
          // A framework FormatException is replaced by the library's own format exception.
          throw ADP.TraceException(new DB2FormatException());
        }
        else
        {
          pdApiExitRC(1630, -3);
          throw ADP.TraceException(e);
        }
      }
    }

    /// <summary>
    /// DB2Time constructor.
    /// </summary>
    /// <param name="value">TimeSpan value.</param>
    public DB2Time(TimeSpan value)
    {
      pdApiEntry1(1631, PD_TYPE_STRING, 0, value);
      // The comparison uses ticks, with the upper bound inclusive. TimeSpan.TicksPerDay, exactly
      // one day, is accepted, while one tick more or any negative value throws.
      if (value.Ticks < 0 || value.Ticks > TimeSpan.TicksPerDay)
      {
        pdApiExitRC(1631, -1);
        throw ADP.TraceException(new DB2FormatException());
      }

      // The value is stored unchanged, so fractions of a second are kept here even though ToString
      // does not show them.
      m_value = value;
      // A default-constructed struct leaves this flag false, so new DB2Time() and DB2Time.Null are
      // the null value.
      m_notNull = true;
      pdApiExit(1631);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// TimeSpan value.
    /// </summary>
    public TimeSpan Value
    {
      get
      {
        pdApiEntry(1632);

        // Reading Value on the null value throws, so callers must check IsNull before reading.
        if (m_notNull == false)
        {
          pdApiExit1(1632, -1, PD_TYPE_STRING, 0, m_value);
          throw ADP.TraceException(new DB2NullValueException());
        }

        pdApiExit1(1632, 0, PD_TYPE_STRING, 0, m_value);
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
        pdApiEntry(1633);

        pdApiExit1(1633, 0, PD_TYPE_BOOL, 0, !m_notNull);
        return (!m_notNull);
      }
    }

    #endregion

    #region Public Operators

    /// <summary>
    /// Convert DB2Time to TimeSpan
    /// </summary>
    /// <param name="source">Time value</param>
    /// <returns>Converted TimeSpan value</returns>
    public static explicit operator TimeSpan(DB2Time source)
    {
      pdApiEntry1(1634, PD_TYPE_STRING, 0, source);
      // Goes through Value, so an explicit cast of DB2Time.Null throws instead of yielding
      // TimeSpan.Zero.
      TimeSpan result = source.Value;
      pdApiExit1(1634, 0, PD_TYPE_STRING, 0, result);
      return result;
    }

    /// <summary>
    /// Convert TimeSpan to DB2Time
    /// </summary>
    /// <param name="source">TimeSpan value</param>
    /// <returns>Converted DB2Time value</returns>
    public static implicit operator DB2Time(TimeSpan source)
    {
      pdApiEntry1(1635, PD_TYPE_STRING, 0, source);
      // Implicit conversion can throw, because the constructor rejects negative spans and spans
      // longer than one day.
      DB2Time Result = new DB2Time(source);
      pdApiExit1(1635, 0, PD_TYPE_STRING, 0, Result);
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
      pdApiEntry(1636);

      string Result;
      // The text "Null" matches the literal that Parse accepts for the null value.
      if (m_notNull == false)
      {
        Result = "Null";
      }
      else
      {
        // Only the separator comes from the current culture. The field order and two-digit padding
        // are fixed.
        string strSeparator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
        // The full day needs its own case because its Hours component is 0 with Days equal to 1.
        // The general format would otherwise print 00:00:00 for it, which is the same as MinValue.
        if (m_value == DB2Time.MaxValue.Value)
        {
          Result = string.Format("24{0}00{0}00", strSeparator);
        }
        else
        {
          // Hours, minutes and seconds are each padded to two digits, and any fraction of a second
          // is dropped. For example, 9 hours, 5 minutes and 7.5 seconds with a colon separator
          // prints as 09:05:07.
          Result = string.Format("{0:D2}{3}{1:D2}{3}{2:D2}", m_value.Hours, m_value.Minutes,
                                                       m_value.Seconds, strSeparator);
        }
      }

      pdApiExit1(1636, 0, PD_TYPE_STRING, 0, Result);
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
      // bits 19-26 and prod uses bits 27 and up. Larger inputs would bleed into the neighbouring
      // field. For example, NMP_API_ID(1630) is 0x65E | 0x30000 | 0x2A00000 | 0x18000000 =
      // 0x1AA3065E.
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
      // category bits.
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
      // Each public member brackets its work with an entry call and an exit call that use the same
      // function number. A new member should take an unused number.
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
      // An empty string stands in for the data so the single-object trace call can serve a probe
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
