/*
 * A nullable wrapper for a DB2 date, time or timestamp value that stores a DateTime plus an
 * optional preformatted string. Values come from Parse, from the DateTime constructor and its
 * implicit conversion, from a native-buffer constructor that adds sub-second digits, or from a
 * string constructor that only takes the hour-24 form. The default instance, exposed as Null, has
 * m_notNull false, so Value throws DB2NullValueException and ToString returns "Null". ToString
 * fills m_value on its first call unless a constructor already set it. Hour-24 instances keep
 * their original text because DateTime has no hour 24.
 */
using System; 
using System.Data.Common; 
using System.Data.SqlTypes ;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles ;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Runtime.Versioning ;
using IBM.Data.DB2;
#region##EXTRACT##
namespace IBM.Data.DB2Types
{
#endregion##EXTRACT##
  /// <summary>
  /// DB2TimeStamp represents the native IBM.Data.DB2.DB2_TIMESTAMP structure.
  /// </summary>
  #region##EXTRACT##
  public struct DB2TimeStamp : INullable
  #endregion##EXTRACT##
  {

    /// <summary>
    /// Text form returned by ToString; null until ToString formats m_dtvalue, except for hour-24
    /// instances, where it holds the input string.
    /// </summary>
    string m_value ;
    DateTime m_dtvalue;
    /// <summary>
    /// False only in the default instance, so default(DB2TimeStamp) and Null both read as null.
    /// </summary>
    bool m_notNull ;
    /// <summary>
    /// When true, ToString uses the fixed yyyy-MM-dd-HH.mm.ss.ffffff layout; when false, it uses
    /// the current culture's short date pattern.
    /// </summary>
    bool m_isTimeStamp;
    /// <summary>
    /// Set only by the string constructor; it makes Value and the explicit DateTime cast throw
    /// InvalidCastException, because m_dtvalue then holds only the date at midnight.
    /// </summary>
    bool m_is24hrFormat;

    /// <summary>
    /// Convert the given string to DB2TimeStamp object. The expected types are D, TS, DT, T
    /// </summary>
    #region##EXTRACT##
    public static DB2TimeStamp Parse(string szTimestamp)
    #endregion##EXTRACT##
    {
    #region##COMMENT##
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;
      if (trcOn)
      {
        DB2Trace.PDEntry1(446891247u, 
                          5u, 
                          0, 
                          szTimestamp);
      }
    #endregion##COMMENT##

      try
      {
        DateTime dtvalue;
        try
        {
          // The culture-aware parse runs first; the DB2 dash-and-dot layout is tried only after it
          // throws.
          dtvalue = DateTime.Parse(szTimestamp);
        }
        catch(System.Exception exception)
        {
          #region##COMMENT##
          if (trcOn)
          {
             traceFlags |= 0x1 ;
          }
        #endregion##COMMENT##
          // Only a FormatException leads to the fallback paths; any other exception, such as the
          // one a null argument raises, is rethrown unchanged at the else branch.
          if(exception is System.FormatException)
          {
            // Accepts the literal that ToString returns for a null instance, so "Null" parses back
            // to Null.
            if(szTimestamp == "Null")
            {
              return DB2TimeStamp.Null;
            }
            else
            {
              // Support parsing V7 formats.
              try
              {
                #region##COMMENT##
                if (trcOn)
                {
                   traceFlags |= 0x2 ;
                }
         
              #endregion##COMMENT##
                // Accepts lengths 19 and 21 through 26, meaning whole seconds with no fraction, or
                // one to six fraction digits; length 20, which would end on a bare dot, is
                // rejected.
                if ((20 < szTimestamp.Length && szTimestamp.Length <= 26) || (szTimestamp.Length == 19))
                {
                  string format = "yyyy-MM-dd-HH.mm.ss.ffffff";
        
                  // Trims the pattern to the input length, so a 22-character input gives
                  // yyyy-MM-dd-HH.mm.ss.ff and a 19-character input gives yyyy-MM-dd-HH.mm.ss.
                  if(szTimestamp.Length!=26)
                    format = format.Remove(szTimestamp.Length, format.Length-szTimestamp.Length);
                  try
                  {
                    dtvalue = DateTime.ParseExact(szTimestamp,format,null);
                  }
                  catch(Exception e)
                  {    
                    #region##COMMENT##
                    if(trcOn)
                    {
                      DB2Trace.PDData1(446891247u, 10u, 5u, 0,
                        e.Message);
                      traceFlags |= 0x4 ;
                    }

                  #endregion##COMMENT##
                    // Falls back to the string constructor, which accepts only a 26-character
                    // value ending in 24.00.00.000000; any other input throws DB2FormatException
                    // there, and the catch below replaces it with a new one.
                    return new DB2TimeStamp(szTimestamp);
                  }
                }
                else 
                {
                  throw ADP.TraceException(new DB2FormatException());
                }
              }
              catch(Exception e)
              {
                #region##COMMENT##
                if(trcOn)
                {
                  DB2Trace.PDData1(446891247u, 30u, 5u, 0,
                    e.Message);
                  traceFlags |= 0x8 ;
                }

              #endregion##COMMENT##
                // Every failure inside the fallback, including the explicit throw above and one
                // from the string constructor, surfaces as a fresh DB2FormatException.
                throw ADP.TraceException(new DB2FormatException());       
              }
            #region##COMMENT##
              if (trcOn)
              {
                 traceFlags |= 0x10 ;
              }
            #endregion##COMMENT##
            }  
          }
          else
          {
            #region##COMMENT##
            if (trcOn)
            {
               traceFlags |= 0x20 ;
            }
          #endregion##COMMENT##
            throw exception;
          }
        }
          #region##COMMENT##
          if (trcOn)
          {
             traceFlags |= 0x40 ;
          }
        #endregion##COMMENT##
        // Reached after either DateTime.Parse or ParseExact succeeds; the DateTime constructor
        // marks the result as a timestamp.
        return new DB2TimeStamp(dtvalue);
      }
      finally
      {
        #region##COMMENT##
        if (trcOn)
        {
          DB2Trace.PDExit(446891247u, 0, traceFlags) ;
        }
      #endregion##COMMENT##
      }
    }

    public static readonly DB2TimeStamp Null = new DB2TimeStamp();
    /// <summary>
    /// MaxValue and MinValue come from the DateTime constructor, so both format in the timestamp
    /// layout.
    /// </summary>
    public static readonly DB2TimeStamp MaxValue = new DB2TimeStamp(System.DateTime.MaxValue);
    public static readonly DB2TimeStamp MinValue = new DB2TimeStamp(System.DateTime.MinValue);

    public DB2TimeStamp(DateTime dtvalue)
    {
#region##COMMENT##
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry1(446891248u, 
          5u, 
          0, 
          dtvalue.ToString());
      }

#endregion##COMMENT##
      // Every value built from a DateTime, including implicit conversions, is treated as a full
      // timestamp.
      m_isTimeStamp = true;
      m_is24hrFormat = false;
      m_dtvalue = dtvalue;
      
      m_value = null  ;
      m_notNull = true ;
#region##COMMENT##
      if (trcOn)
      {
        DB2Trace.PDExit1(446891248u, 
          0, 
          traceFlags, 
          5u, 
          0, 
          m_value) ;
      }
#endregion##COMMENT##
    }

    #region##COMMENT##
#pragma warning disable 1591       
    /// <summary>
    /// When timestamp is true, three ASCII digits at offsets 23 to 25 of the native buffer are
    /// converted to ticks and added to dtvalue; when false, dtvalue is stored unchanged.
    /// </summary>
    internal unsafe DB2TimeStamp(byte *pInputBuffer, DateTime dtvalue, bool timestamp)
    {
      m_isTimeStamp = timestamp;
      m_is24hrFormat = false;
      m_dtvalue = dtvalue;

      m_value = null;

      if(timestamp==true)
      {
        // Subtracting 0x30 turns an ASCII digit into its value; with digits 4, 5 and 6 this gives
        // 4*10000 + 5*1000 + 6*100 = 45600 ticks.
        long ticks = (*(pInputBuffer + 23) - 0x30) * 10000;
        ticks += (*(pInputBuffer + 24)-0x30) * 1000;
        ticks += (*(pInputBuffer + 25)-0x30) * 100;

        // DateTime is immutable, so the new value that AddTicks returns is assigned back to
        // m_dtvalue.
        m_dtvalue = m_dtvalue.AddTicks(ticks);
      }

      m_notNull = true ;
    }
#pragma warning restore 1591 
    #endregion##COMMENT##

    /// <summary>
    /// Builds the hour-24 form only: the input must be exactly 26 characters and its time part must
    /// be 24.00.00.000000, otherwise it throws DB2FormatException.
    /// </summary>
    internal DB2TimeStamp(string szTimeStamp)
    {
#region##COMMENT##
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry1(446825724u, 
          5u, 
          0, 
          szTimeStamp) ;
      }

#endregion##COMMENT##
      if (szTimeStamp.Length == 26)
      {
        // The first 11 characters hold the date and its trailing dash, and the remaining 15 hold
        // the time and fraction.
        string year = szTimeStamp.Substring(0, 11);
        string s_24 = szTimeStamp.Substring(11, 15);
        if (s_24 == "24.00.00.000000")
        {
          try
          {
            // Parsing the date alone keeps the DateTime at midnight of that day, because DateTime
            // cannot hold hour 24.
            m_dtvalue = System.DateTime.ParseExact(year, "yyyy-MM-dd-", null);
          }
          catch (System.Exception e)
          {
  #region##COMMENT##
            if (trcOn)
            {
              DB2Trace.PDData1(446825724u, 
                50u, 
                5u, 
                0, 
                e.Message );
            }
  #endregion##COMMENT##
            throw ADP.TraceException(new DB2FormatException());
          }
        }
        else
          throw ADP.TraceException(new DB2FormatException());
          
        m_isTimeStamp = true;
        m_is24hrFormat = true;
        // Keeping the input verbatim makes ToString return the original hour-24 text rather than
        // the stored midnight value.
        m_value = szTimeStamp;
        m_notNull = true;
      }
      else
        throw ADP.TraceException(new DB2FormatException());
#region##COMMENT##
      if (trcOn)
      {
        DB2Trace.PDExit(446825724u, 
          0, 
          traceFlags) ;
      }
#endregion##COMMENT##
    }

    /// <summary>
    /// Returns the stored DateTime without the null and hour-24 checks that Value makes.
    /// </summary>
    internal System.DateTime InternalDateTime
    {
      get
      {
        return m_dtvalue;
      }
    }

    public System.DateTime Value
    {
      get
      {
        // Null is checked before the hour-24 flag, so a null value always reports
        // DB2NullValueException.
        if (!m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
          
        if (m_is24hrFormat)
          throw ADP.TraceException(new InvalidCastException());
        
        return m_dtvalue;
      }
    }

    internal bool Is24hrFormat
    {
      get
      {
        return m_is24hrFormat;
      }
    }

    public bool IsNull {
      get {
        return !m_notNull;
      }
    }

    // Casting
    #region##EXTRACT##
    public static explicit operator System.DateTime(DB2TimeStamp source) => source.Value;
    #endregion##EXTRACT##

    #region##EXTRACT##
    /// <summary>
    /// Every DateTime converts without error, and the result formats as a full timestamp.
    /// </summary>
    public static implicit operator DB2TimeStamp(System.DateTime source) => new DB2TimeStamp(source);
    #endregion##EXTRACT##

    // Utility operations (such as sorting, nullability)
    #region##EXTRACT##
    public override string ToString()
    #endregion##EXTRACT##
    {
      // Returns the literal "Null", which Parse maps back to Null.
      if (!m_notNull)
        return "Null";
     
/* check for type first, if it is timestamp return in yyyy-MM-dd-HH.mm.ss.ffffff, otherwise return based on locale*/
      if ( m_value == null )
      {
        // For example, a DateTime holding 13:05:09.1234567 formats its fraction as 123456, because
        // ffffff keeps six digits and drops the seventh.
        if (m_isTimeStamp)
          m_value = m_dtvalue.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");               
        else
        {
          // Date-only values follow the current culture, so the same value can print differently
          // on different machines.
          DateTimeFormatInfo dfi = CultureInfo.CurrentCulture.DateTimeFormat;
          m_value = m_dtvalue.ToString(dfi.ShortDatePattern);
        }
      }
      return m_value;      
    }
  }

} // namespace IBM.Data.DB2Types
