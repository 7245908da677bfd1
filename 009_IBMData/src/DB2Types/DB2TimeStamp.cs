/*
 * Holds a nullable DB2 timestamp with 0 to 12 fractional-second digits. It keeps a DateTime down
 * to 100-nanosecond ticks, plus a zero-padded digit string for the whole fraction. Parse and the
 * numeric constructors funnel into the internal field constructor, which validates ranges,
 * special-cases hour 24 and converts the fraction to ticks. Value and the DateTime cast read the
 * DateTime back and refuse null, hour-24 and truncating values, while ToString builds and caches
 * the DB2 text form. Many public members bracket their work with entry and exit trace calls built
 * from packed function identifiers.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Security;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Represents a timestamp value that can be null.
  /// </summary>
  public struct DB2TimeStamp : INullable
  {
    /// <summary>
    /// Powers of ten from 10^0 to 10^12, indexed by a digit count to rescale a fraction between
    /// precisions or between fraction digits and DateTime ticks, which carry seven fractional
    /// digits.
    /// </summary>
    internal static long[] tsPOW = { 1L, 10L, 100L, 1000L, 10000L, 100000L, 1000000L, 10000000L, 100000000L,
                              1000000000L, 10000000000L, 100000000000L, 1000000000000L } ;

    /// <summary>
    /// Gets null <see cref="DB2TimeStamp"/>
    /// The value of the structure is set to Null.
    /// </summary>
    public static readonly DB2TimeStamp Null = new DB2TimeStamp();
    /// <summary>
    /// Gets the largest timestamp, 9999-12-31-24.00.00.000000000000.
    /// </summary>  
    public static readonly DB2TimeStamp MaxValue = new DB2TimeStamp(9999, 12, 31, 24, 0, 0, 0, 12);
    /// <summary>
    /// Gets the smallest timestamp, 0001-01-01-00.00.00.000000000000.
    /// </summary>  
    public static readonly DB2TimeStamp MinValue = new DB2TimeStamp(1, 1, 1, 0, 0, 0, 0, 12);

    /// <summary>
    /// These ECF, product and component values are fed to ECF_ID_PACK to build trace identifiers;
    /// the *_SHIFT fields hold the same shifts that ECF_ID_PACK writes as literals.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2u;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;
    internal static uint PROD_DB2 = 3u;
    internal static uint SQLT_NMP = 84u;
    internal static uint ECF_ID_CAT_SHIFT = 16u;
    internal static uint ECF_ID_COMP_SHIFT = 19u;
    internal static uint ECF_ID_PROD_SHIFT = 27u;
    /// <summary>
    /// PD_TYPE_* values tag the type of each value handed to the trace calls, such as a string, a
    /// signed integer or a bool.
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
    /// Cached text form, filled up front for the hour-24 case and otherwise built lazily by
    /// ToString.
    /// </summary>
    private String m_value;
    /// <summary>
    /// Raw DateTime including sub-second ticks; read it through m_dtvalue so that invalid data
    /// raises DB2FormatException.
    /// </summary>
    private DateTime m_dtvalue_;
    /// <summary>
    /// False in the default struct, so Null and any default(DB2TimeStamp) read as null.
    /// </summary>
    private bool m_notNull;
    /// <summary>
    /// False only when the zero-copy constructor is given timestamp false, which makes ToString use
    /// the culture's short date pattern.
    /// </summary>
    private bool m_isTimeStamp;
    /// <summary>
    /// Set when the value is hour 24 with zero minutes, seconds and fraction, which DateTime cannot
    /// hold.
    /// </summary>
    private bool m_is24hrFormat;
    /// <summary>
    /// Set when the fields form no real date and the constructor was told not to throw.
    /// </summary>
    private bool m_InvalidData;
    /// <summary>
    /// Number of fractional-second digits, 0 through 12.
    /// </summary>
    private int m_precision;
    /// <summary>
    /// Fraction digits zero-padded to the precision, e.g. "000123" for fraction 123 at precision 6;
    /// it can hold more digits than the ticks in m_dtvalue_ keep.
    /// </summary>
    private string m_fraction;
    /// <summary>
    /// When true, Value returns a DateTime even if fraction digits beyond the seventh are lost; it
    /// is set only from the internal constructor's WithTruncate argument.
    /// </summary>
    private bool m_bWithTruncate;

    #region DB2TimeStamp Implementation

    /// <summary>
    /// Parses a timestamp string of the form yyyy-MM-dd-HH.mm.ss.ffffff
    /// </summary>
    /// <param name="szTimestamp"></param>
    /// <param name="precision"></param>
    /// <returns></returns>
    public static DB2TimeStamp Parse(string szTimestamp, int precision)
    {
      // The entry trace runs before the argument checks, and the finally block below writes the
      // matching exit trace on every path that leaves the try.
      pdApiEntry2(1270u, PD_TYPE_STRING, 0, szTimestamp, PD_TYPE_SINT, 0, precision);
      try
      {
        // A null string is an error, while the literal text "Null" below yields the Null value.
        if (szTimestamp == null)
          throw ADP.TraceException(new ArgumentNullException());
        if ((precision < 0) || (precision > 12))
          throw ADP.TraceException(new ArgumentOutOfRangeException());
        // "Null" is the text ToString produces for a null value, so the two round-trip.
        if (szTimestamp.Equals("Null"))
          return Null;

        DateTime dtvalue;
        // DateTime carries only seven fractional digits, so the culture-dependent
        // DateTime.TryParse shortcut is tried only when the requested precision fits; the DateTime
        // constructor then cuts its result to the precision.
        if ((precision <= 7) && DateTime.TryParse(szTimestamp, out dtvalue))
          return new DB2TimeStamp(dtvalue, precision);

        int year = 0;
        int month = 0;
        int day = 0;
        int hour = 0;
        int minute = 0;
        int second = 0;
        long fraction = 0;
        int sepPos = 0;
        int part = 0;
        int start = 0;
        int length = szTimestamp.Length;
        string token;
        long number;

        while (sepPos != -1)
        {
          part++;
          if (part <= 3)
            sepPos = szTimestamp.IndexOf('-', start);
          else
            sepPos = szTimestamp.IndexOf('.', start);

          if (sepPos != -1)
          {
            if (length == sepPos)
              throw ADP.TraceException(new DB2FormatException());
            token = szTimestamp.Substring(start, sepPos - start);
            start = sepPos + 1;
            // Each field must parse as a long; an empty field, such as one between two adjacent
            // separators, or a non-numeric field raises DB2FormatException.
            if (!long.TryParse(token, out number))
              throw ADP.TraceException(new DB2FormatException());
            switch (part)
            {
              case 1:
                year = (int)number;
                break;
              case 2:
                month = (int)number;
                break;
              case 3:
                day = (int)number;
                break;
              case 4:
                hour = (int)number;
                break;
              case 5:
                minute = (int)number;
                break;
              case 6:
                second = (int)number;
                break;
              // A seventh field followed by yet another separator means too many fields.
              default:
                throw ADP.TraceException(new DB2FormatException());
            }
          }
          else
          {
            //...Last part of the string
            token = szTimestamp.Substring(start, length - start);
            if (!long.TryParse(token, out number))
              throw ADP.TraceException(new DB2FormatException());
            switch (part)
            {
              // Text without a fraction ends at the seconds field and keeps fraction 0.
              case 6:
                second = (int)number;
                break;
              case 7:
                {
                  // Brings the fraction to exactly precision digits by cutting extra digits and
                  // appending zeros for missing ones. At precision 6, "123" becomes 123 * tsPOW[3]
                  // = 123000, and "0000123" is cut to "000012", i.e. 12, which later prints as
                  // "000012".
                  int digits = token.Length;
                  if (digits > precision)
                    token = token.Substring(0, precision);
                  if (!long.TryParse(token, out number))
                  {
                    // At precision 0 the cut leaves an empty token, which does not parse, so the
                    // fraction becomes 0.
                    if (precision == 0)
                      number = 0;
                    else
                      throw ADP.TraceException(new DB2FormatException());
                  }
                  if (digits < precision)
                    number *= tsPOW[precision - digits];
                  fraction = number;
                  break;
                }
              // Text that ends on a date or hour field, such as a date with no time, is rejected.
              default:
                throw ADP.TraceException(new DB2FormatException());
            }
          }
        }

        try
        {
          // bTException is true, so an impossible date such as day 31 of a 30-day month throws
          // here instead of yielding an invalid-data value; any such error is reported as
          // DB2FormatException.
          return new DB2TimeStamp(year, month, day, hour, minute, second, fraction, precision, true, false);
        }
        catch
        {
          throw ADP.TraceException(new DB2FormatException());
        }
      }
      finally
      {
        pdApiExit(1270u);
      }
    }

    /// <summary>
    /// Parses a timestamp string with precision 6
    /// </summary>
    /// <param name="szTimestamp"></param>
    /// <returns></returns>
    public static DB2TimeStamp Parse(string szTimestamp)
    {
      // Uses the default precision of six digits.
      return Parse(szTimestamp, 6);
    }

    /// <summary>
    /// Constructor for timestamp value
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <param name="microsecond"></param>
    public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, int microsecond)
    {
      // Treats the last argument as a six-digit fraction and throws on an impossible date.
      this = new DB2TimeStamp(year, month, day, hour, minute, second, microsecond, 6, true, false);
    }

    /// <summary>
    /// Constructor for timestamp value
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <param name="fraction"></param>
    /// <param name="precision"></param>
    /// <param name="bTException">Throw exception in case of invalid data</param>
    /// <param name="WithTruncate">Allow truncation of the fraction while reading</param>
    internal DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long fraction, int precision, bool bTException, bool WithTruncate)
    {
      // Checks each field against its own range; whether the day exists in that month is left to
      // the DateTime constructor below. Hour 24 passes here and is handled as a special case.
      if ((year < 1) || (year > 9999))
        throw new ArgumentOutOfRangeException();
      if ((month < 1) || (month > 12))
        throw new ArgumentOutOfRangeException();
      if ((day < 1) || (day > 31))
        throw new ArgumentOutOfRangeException();
      if ((hour < 0) || (hour > 24))
        throw new ArgumentOutOfRangeException();
      if ((minute < 0) || (minute > 59))
        throw new ArgumentOutOfRangeException();
      if ((second < 0) || (second > 59))
        throw new ArgumentOutOfRangeException();
      if ((fraction < 0) || (fraction > 999999999999))
        throw new ArgumentOutOfRangeException();
      if ((precision < 0) || (precision > 12))
        throw new ArgumentOutOfRangeException();
      // The digit count comes from the number without leading zeros. So fraction 123 at precision
      // 6 is accepted and means .000123, while 1234567 at precision 6 throws.
      if ((0 < precision) && (fraction.ToString().Length > precision))
        throw new ArgumentOutOfRangeException();

      this.m_precision = precision;
      m_fraction = "0";
      m_InvalidData = false;
      m_isTimeStamp = true;
      m_notNull = true;
      m_bWithTruncate = WithTruncate;
      // "D" plus the precision pads the fraction with leading zeros to precision digits.
      string format = "D" + precision.ToString();
      // Only 24.00.00 with a zero fraction gets past hour 23 here; any other hour-24 value reaches
      // the DateTime constructor, which rejects hour 24.
      if ((hour == 24) && (minute == 0) && (second == 0) && (fraction == 0))
      {
        m_is24hrFormat = true;
        // The text is formatted up front because DateTime cannot express hour 24; ToString returns
        // this cached string.
        String outFormat = "{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}.{6:D" + precision.ToString() + "}";
        m_value = String.Format(outFormat, year, month, day, hour, minute, second, fraction);
        // The DateTime keeps only the date at midnight; Value and DB2TimeStamp_GetStringValue
        // refuse hour-24 values, so they never hand it out.
        m_dtvalue_ = new DateTime(year, month, day);
        m_fraction = fraction.ToString(format);
      }
      else
      {
        m_is24hrFormat = false;
        try
        {
          m_dtvalue_ = new DateTime(year, month, day, hour, minute, second);
        }
        catch (Exception e)
        {
          // With bTException false, an impossible date yields a non-null value flagged invalid,
          // whose DateTime access throws DB2FormatException later instead of now.
          if (bTException)
            throw e;
          else
          {
            m_dtvalue_ = DateTime.MaxValue;
            m_InvalidData = true;
            m_value = null;
            m_fraction = "0";
            m_precision = 0;
            m_bWithTruncate = false;
            return;
          }
        }
        long picosec = 0;
        // Converts the fraction to 100-nanosecond ticks, seven digits per second. At precision 12,
        // fraction 123456789012 gives 123456789012 / tsPOW[5] = 1234567 ticks; at precision 6,
        // fraction 123456 gives 123456 * tsPOW[1] = 1234560 ticks.
        if (precision > 7)
        {
          int j = precision - 7;
          picosec = (int)(fraction / tsPOW[j]);
        }
        else
        {
          int j = 7 - precision;
          picosec = (int)(fraction * tsPOW[j]);
        }
        // The string keeps every fraction digit, even when the ticks drop those past the seventh.
        m_fraction = fraction.ToString(format);
        m_dtvalue_ = m_dtvalue_.AddTicks(picosec);
        // Left null so ToString builds and caches the text on first use.
        m_value = null;
      }
    }

    /// <summary>
    /// Constructor for timestamp value
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <param name="picosecond"></param>
    public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long picosecond)
    {
      // Treats the last argument as a twelve-digit fraction; an impossible date produces an
      // invalid-data value instead of throwing.
      this = new DB2TimeStamp(year, month, day, hour, minute, second, picosecond, 12, false, false);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    /// <param name="picosecond"></param>
    /// <param name="precision"></param>
    public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long picosecond, int precision)
    {
      // picosecond is given in twelve-digit units, so it must be divisible by 10^(12 - precision).
      // At precision 6, 123456000000 becomes fraction 123456, while 123456789000 throws because
      // digits beyond the precision would be lost.
      if ((picosecond < 0) || (picosecond > 999999999999))
        throw new ArgumentOutOfRangeException();

      if (picosecond % tsPOW[12 - precision] == 0)
      {
        Int64 fraction = picosecond / tsPOW[12 - precision];
        this = new DB2TimeStamp(year, month, day, hour, minute, second, fraction, precision, false, false);
      }
      else
        throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Constructs the DB2TimeStamp from dot net DateTime
    /// </summary>
    /// <param name="dtvalue"></param>
    public DB2TimeStamp(DateTime dtvalue)
    {
      // Uses six fractional digits by default.
      this = new DB2TimeStamp(dtvalue, 6);
    }

    /// <summary>
    /// Constructs the DB2TimeStamp from dot net DateTime
    /// </summary>
    /// <param name="dtvalue"></param>
    /// <param name="precision"></param>
    public DB2TimeStamp(DateTime dtvalue, int precision)
    {
      pdApiEntry2(1271u, PD_TYPE_STRING, 0, dtvalue, PD_TYPE_SINT, 0, precision);
      if ((precision < 0) || (precision > 12))
        throw new ArgumentOutOfRangeException();
      m_InvalidData = false;
      m_isTimeStamp = true;
      m_is24hrFormat = false;
      m_dtvalue_ = dtvalue;
      m_value = null;
      m_notNull = true;
      m_precision = precision;
      m_fraction = "";
      m_bWithTruncate = false;
      // basedt rebuilds the value to whole seconds; the constructor used leaves its Kind
      // unspecified.
      DateTime basedt = new DateTime(dtvalue.Year, dtvalue.Month, dtvalue.Day, dtvalue.Hour, dtvalue.Minute, dtvalue.Second);
      // Ticks count from midnight of the first day, so the remainder modulo 10^7 is the sub-second
      // part, for example 1234567.
      long ticks = dtvalue.Ticks % tsPOW[7]; // no: of ticks in a second is constant : 10000000; 
      long pc1 = ticks;
      // pc1 becomes the fraction at the requested precision. At precision 9, 1234567 becomes
      // 123456700. At precision 3, the remainder 4567 is dropped from the ticks, leaving 1230000,
      // and pc1 is 1234567 / tsPOW[4] = 123. At precision 0 both become 0.
      if (precision >= 7)
      {
        pc1 *= tsPOW[precision - 7];
      }
      else if (precision < 7)
      {
        //...Remove every digit past the precision
        long remainder = ticks % tsPOW[7 - precision];
        ticks -= remainder;
        pc1 /= tsPOW[7 - precision];
      }
      // The stored DateTime is cut to the precision, so Value returns no more sub-second detail
      // than the fraction string shows.
      m_dtvalue = basedt.AddTicks(ticks);
      //...Calculate fraction part
      m_fraction = pc1.ToString("D" + precision.ToString());

      pdApiExit1(1271u, 0, PD_TYPE_STRING, 0, m_value);
    }

    #endregion DB2TimeStamp Implementation

    #region Zero copy ApI
    /// <summary>
    /// Internal constructor to create timestamp from native buffer
    /// This API avoids interop call and hence is a zero copy API
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe DB2TimeStamp(byte * pInputBuffer, DateTime dtvalue, bool timestamp)
    {
      // Fraction digits are read at fixed offsets 23 to 25 of the native buffer, so when timestamp
      // is true the buffer must hold at least 26 bytes.
      int i = 23;

      m_InvalidData = false;
      m_isTimeStamp = timestamp;
      m_is24hrFormat = false;
      m_dtvalue_ = dtvalue;
      m_value = null;
      // Precision is fixed at six whatever the buffer holds.
      m_precision = 6; // This constructor should be used only for timestamp(6)
      m_fraction = "0";
      m_bWithTruncate = false;
      // When timestamp is false, dtvalue is kept unchanged and ToString later formats only the
      // date.
      if (timestamp)
      {
        // Each byte is an ASCII digit turned into its value by subtracting 0x30, then weighted
        // 10000, 1000 and 100. The sum is added as ticks and also stored as the fraction string;
        // bytes '1','2','3' give 12300, stored as "012300".
        Int64 fraction = (pInputBuffer[i++] - 0x30) * 10000;
        fraction += ((pInputBuffer[i++] - 0x30) * 1000);
        fraction += ((pInputBuffer[i++] - 0x30) * 100);

        //...Calculate second fraction final value
        m_dtvalue_ = m_dtvalue_.AddTicks(fraction);

        //...Store 6 digits fractional second
        string format = "D6";
        m_fraction = fraction.ToString(format);
      }
      m_notNull = true;
    }
    #endregion

    #region Internal API
    /// <summary>
    /// Reads through m_dtvalue, so an invalid-data value throws DB2FormatException; unlike Value,
    /// it does not check for null, hour 24 or truncation.
    /// </summary>
    internal DateTime InternalDateTime
    {
      get { return m_dtvalue; }
    }

    /// <summary>
    /// Uses DateTime.ToString(), so the text follows the current culture rather than the DB2 form
    /// that ToString produces.
    /// </summary>
    internal String DB2TimeStamp_GetStringValue
    {
      get
      {
        if (!m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
        if (m_is24hrFormat)
          throw ADP.TraceException(new InvalidCastException());
        return m_dtvalue.ToString();
      }
    }
    #endregion Internal API

    #region Public properties

    /// <summary>
    /// Gets the contents of the DB2TimeStamp as DateTime
    /// </summary>
    /// <value>The DB2TimeStamp as DateTime</value>
    public DateTime Value
    {
      get
      {
        pdApiEntry(1638u);
        if (!m_notNull)
        {
          // Each refusal is traced with its own return code before the exception: -1 for null, -2
          // for hour 24 and -3 for truncation.
          pdApiExitRC(1638u, -1);
          throw ADP.TraceException(new DB2NullValueException());
        }
        if (m_is24hrFormat)
        {
          pdApiExitRC(1638u, -2);
          throw ADP.TraceException(new InvalidCastException());
        }
        // Above seven digits the DateTime has lost the tail of the fraction, so unless truncation
        // is allowed, every digit from the eighth on must be zero. At precision 9, fraction
        // "123456700" passes and "123456789" throws DB2TruncateException.
        if ((7 < m_precision) && (Int32.Parse(m_fraction.Substring(7, m_fraction.Length - 7)) != 0) && (!m_bWithTruncate))
        {
          pdApiExitRC(1638u, -3);
          throw ADP.TraceException(new DB2TruncateException());
        }
        DateTime value = m_dtvalue;
        pdApiExit1(1638u, 0, PD_TYPE_STRING, 0, value);
        return (value);
      }
    }

    /// <summary>
    /// Gets bool value to indicate whether this value is the hour 24 form
    /// </summary>
    /// <returns></returns>
    internal bool Is24hrFormat
    {
      get { return m_is24hrFormat; }
    }
    /// <summary>
    /// Gets whether the current value is null.
    /// </summary>
    public bool IsNull
    {
      get
      {
        pdApiEntry(1639u);
        pdApiExit1(1639u, 0, PD_TYPE_BOOL, 0, !m_notNull);
        return !m_notNull;
      }
    }
    /// <summary>
    /// Gets fractional timestamp
    /// </summary>
    internal string Fraction
    {
      // Zero-padded fraction digits without the leading point; at precision 0 this is "0", which
      // ToString leaves out.
      get { return this.m_fraction; }
    }
    /// <summary>
    /// Gets precision
    /// </summary>
    public int Precision
    {
      get
      {
        pdApiEntry(1640u);
        pdApiExit1(1640u, 0, PD_TYPE_SINT, 0, m_precision);
        return this.m_precision;
      }
    }
    #endregion

    #region Helper properties

    /// <summary>
    /// Every read of the DateTime outside the constructors goes through here, turning the
    /// invalid-data flag into DB2FormatException; the setter writes the field without checks.
    /// </summary>
    private DateTime m_dtvalue
    {
      get
      {
        if (m_InvalidData) // Date specified in the timestamp is not valid.
          throw ADP.TraceException(new DB2FormatException());
        return m_dtvalue_;
      }
      set { m_dtvalue_ = value; }
    }
    #endregion

    #region public casting operators

    /// <summary>
    /// Type casting from DB2TimeStamp to DateTime
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static explicit operator DateTime(DB2TimeStamp source)
    {
      pdApiEntry1(1641u, PD_TYPE_STRING, 0, source);
      // Delegates to Value, so the same null, hour-24 and truncation exceptions apply.
      DateTime value = source.Value;
      pdApiExit1(1641u, 0, PD_TYPE_STRING, 0, value);
      return (value);
    }
    /// <summary>
    /// Implicit type casting from DateTime to DB2TimeStamp
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static implicit operator DB2TimeStamp(DateTime source)
    {
      pdApiEntry1(1642u, PD_TYPE_STRING, 0, source);
      // Uses the DateTime constructor with precision 6, so ticks below the microsecond are
      // dropped.
      DB2TimeStamp target = new DB2TimeStamp(source);
      pdApiExit1(1642u, 0, PD_TYPE_STRING, 0, target);
      return (target);
    }
    #endregion public casting operators

    #region public methods

    /// <summary>
    /// Converts a DB2TimeStamp to a string
    /// </summary>
    /// <returns></returns>
    override public String ToString()
    {
      pdApiEntry(1643u);
      String value;

      // "Null" matches the literal that Parse maps back to Null.
      if (!m_notNull)
        value = "Null";
      else
      {
        // The text is built once and cached in m_value; because this is a struct, the cache lives
        // only in the copy ToString was called on.
        if (m_value == null)
        {
          if (m_isTimeStamp)
          {
            // Produces the DB2 form, with '-' between date and time and '.' between time parts,
            // then the fraction digits, e.g. ending "-12.30.45.123000" at precision 6. An
            // invalid-data value throws DB2FormatException here through m_dtvalue.
            m_value = m_dtvalue.ToString("yyyy-MM-dd-HH.mm.ss");
            if (m_precision > 0)
              m_value = m_value + "." + m_fraction;
          }
          else
          {
            // For date-only values, the current culture's short date pattern decides the layout.
            DateTimeFormatInfo fmtInfo = CultureInfo.CurrentCulture.DateTimeFormat;
            m_value = m_dtvalue.ToString(fmtInfo.ShortDatePattern);
          }
        }
        value = m_value;
      }
      pdApiExit1(1643u, 0, PD_TYPE_STRING, 0, value);
      return value;
    }

    #endregion

    #region Trace helpers

    /// <summary>
    /// Packs a trace identifier by OR: func sits in the low bits, cat is shifted to bit 16, comp to
    /// bit 19 and prod to bit 27. Example: NMP_API_ID(1270) = 1270 + 196608 + 44040192 + 402653184
    /// = 446891254.
    /// </summary>
    static internal uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return func | cat << 16 | comp << 19 | prod << 27;
    }

    /// <summary>
    /// API identifiers use the external-API category and FNC identifiers the internal one; both
    /// pack the same product and component.
    /// </summary>
    static internal uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    static internal uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Thin wrappers: the pdApi* helpers trace under external-API identifiers and the pdFnc*
    /// helpers under internal ones, passing each value with its PD_TYPE_* tag.
    /// </summary>
    static internal void pdApiEntry(uint fnc)
    {
      IBM.Data.DB2.DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    static internal void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      IBM.Data.DB2.DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    static internal void pdApiEntry2(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2)
    {
      IBM.Data.DB2.DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    static internal void pdApiEntry3(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3)
    {
      IBM.Data.DB2.DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    static internal void pdApiEntry4(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4)
    {
      IBM.Data.DB2.DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    static internal void pdApiEntry5(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4,
                                     uint t5, int s5, object d5)
    {
      IBM.Data.DB2.DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    static internal void pdApiEntry7(uint fnc, uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4,
                                     uint t5, int s5, object d5,
                                     uint t6, int s6, object d6,
                                     uint t7, int s7, object d7)
    {
      IBM.Data.DB2.DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    /// <summary>
    /// Exit helpers pass a code path of 0 together with the given return code, or 0 where none is
    /// given.
    /// </summary>
    static internal void pdApiExit(uint fnc)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit(NMP_API_ID(fnc), 0, codePath);
    }

    static internal void pdApiExitRC(uint fnc, int rc)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit(NMP_API_ID(fnc), rc, codePath);
    }

    static internal void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit1(NMP_API_ID(fnc), rc, codePath, t1, s1, d1);
    }

    static internal void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit2(NMP_API_ID(fnc), rc, codePath, t1, s1, d1, t2, s2, d2);
    }

    static internal void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit3(NMP_API_ID(fnc), rc, codePath, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// With no value to log, an empty string is sent as the data.
    /// </summary>
    static internal void pdApiData(uint fnc, uint probe)
    {
      IBM.Data.DB2.DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }

    static internal void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      IBM.Data.DB2.DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    static internal void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      IBM.Data.DB2.DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    static internal void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      IBM.Data.DB2.DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    static internal void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4)
    {
      IBM.Data.DB2.DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    static internal void pdFncEntry(uint fnc)
    {
      IBM.Data.DB2.DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    static internal void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      IBM.Data.DB2.DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    static internal void pdFncEntry2(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2)
    {
      IBM.Data.DB2.DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    static internal void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3)
    {
      IBM.Data.DB2.DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    static internal void pdFncEntry4(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4)
    {
      IBM.Data.DB2.DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    static internal void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4,
                                     uint t5, int s5, object oData5)
    {
      IBM.Data.DB2.DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    static internal void pdFncExit(uint fnc)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, codePath);
    }

    static internal void pdFncExitRC(uint fnc, int rc)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, codePath);
    }

    static internal void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, codePath, t1, s1, d1);
    }

    static internal void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, codePath, t1, s1, d1, t2, s2, d2);
    }

    static internal void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      ulong codePath = 0;
      IBM.Data.DB2.DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, codePath, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// The probe is logged with the fixed text "PROBE ONLY" as its data.
    /// </summary>
    static internal void pdFncData(uint fnc, uint probe)
    {
      IBM.Data.DB2.DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    static internal void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      IBM.Data.DB2.DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    static internal void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      IBM.Data.DB2.DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    static internal void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      IBM.Data.DB2.DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    static internal void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4)
    {
      IBM.Data.DB2.DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    static internal void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4,
                                    uint t5, int s5, object d5)
    {
      IBM.Data.DB2.DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    static internal void pdFncStackTrace(uint fnc, uint probe)
    {
      IBM.Data.DB2.DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    static internal void pdTraceCodePath(uint nbit)
    {
    }

    #endregion
  }  //...end class DB2TimeStamp

}  //...end namespace
