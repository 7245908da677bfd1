//user name spaces

using System; //basic C# namespace
using System.Globalization;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  ///  
  /// Describes a DB2Time
  /// SqlType:  TIME
  /// Range: 00:00:00 through 24:00:00
  /// 
  /// DB2Time supports three states: value, null, invalid.
  /// C# DB2Time supports two states: value and null.
  /// Here, the Null field represents null, C# exceptions are used to represent invalid.
  /// 
  /// DB2Time Constructors::
  /// DB2Time( TimeSpan )
  /// DB2Time =  TimeSpan  (C# implicit)
  /// 
  /// TimeSpan Constructors::
  /// TimeSpan( long ticks )
  /// TimeSpan( int hours, int minutes, int seconds )
  /// TimeSpan( int days, int hours, int minutes, int seconds ) - This format is not supported as DB2 is using the other format
  /// 
  /// Goals
  /// Compatibility with C DB2Time
  /// Distinguish null and invalid states
  /// Do not loss any precision comparing with C#'s native data types
  /// </summary>
  public struct DB2Time : INullable
  {
    private TimeSpan m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Time) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull; 
      /// <summary>
      /// Constant representing a Null value for DB2Time
      /// </summary>
    public readonly static DB2Time Null ;

    /// <summary>
    /// Constant representing the largest possible value for DB2Time
    /// </summary>
    public readonly static DB2Time MaxValue = new DB2Time(new TimeSpan(864000000000));

    /// <summary>
    /// Constant representing the smallest possible value for DB2Time
    /// </summary>
    public readonly static DB2Time MinValue = new DB2Time(new TimeSpan(0));

    /// <summary>Parse</summary>
    /// <param name="szTime">Time to convert to a DB2Time</param>
    /// <returns>DB2Time constructed from the passed string</returns>
    public static DB2Time Parse(string szTime)
    {
      if (null == szTime)
        throw ADP.ArgumentNull("szTime");

      try
      {
        TimeSpan ts =  TimeSpan.Parse(szTime);
        // This enforces the same 0 to 24 hour range as the constructor, so out-of-range text is
        // reported as a format error.
        if( ts < MinValue.Value || ts > MaxValue.Value )
           throw ADP.TraceException(new DB2FormatException());

        return new DB2Time(ts);
      }
      catch (System.Exception e)
      {
        if (szTime == "Null") return Null;
        // TimeSpan.Parse rejects "24:00:00" since 24 is not a valid hour, so that exact text is
        // mapped to MaxValue here.
        if (szTime == "24:00:00") return MaxValue;
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());

        throw ADP.TraceException(e);
      }
    }

    /* ----------------------------------------
    * public properties of DataTypeStruct
    */
    /// <summary>
    /// Gets the DB2Time value.
    /// </summary>
    public TimeSpan Value
    {
      get
      {
        if (!this.m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
        else
          return m_value;
      }
    }

    /// <summary>
    /// Gets a boolean value indicating whether a Null value is represented by this object.
    /// </summary>
    public bool IsNull
    {
      get { return (!m_notNull); }
    }

    // ---------------------------------

    /* ----------------------------------------
     * public methods of DataTypeStruct
     */
    /// <summary>
    /// Cast to retrieve broken down value
    /// </summary>
    /// <param name="source">DB2Time being cast</param>
    /// <returns>TimeSpan version of the DB2Time object</returns>
    public static explicit operator TimeSpan(DB2Time source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    /// <param name="source">TimeSpan to be convered to DB2Time</param>
    /// <returns>DB2Time constructed from the passed TimeSpan</returns>
    public static implicit operator DB2Time(TimeSpan source)
    {
      return new DB2Time(source);
    }

    /// <summary>
    /// Formats the DB2Time according to the format defined for this culture.
    /// </summary>
    /// <value>A string containing the formatted DB2Time.</value>

    public override string ToString()
    {
      if (!this.m_notNull)
        return "Null";
      else
      {
        DateTimeFormatInfo dfi = CultureInfo.CurrentCulture.DateTimeFormat;
        string separator = dfi.TimeSeparator;
          
        // A full 24 hours would show as 00 in Hours, so it is written out as 24:00:00 explicitly.
        if( m_value == MaxValue.Value )
           return String.Format("24{0}00{0}00",separator);

        // Hours, minutes and seconds are always two digits, joined by the culture's time
        // separator. Fractions of a second are not shown.
        return  String.Format("{0:D2}{3}{1:D2}{3}{2:D2}",m_value.Hours,m_value.Minutes,m_value.Seconds,separator);
      }
    }
    /// <summary>
    /// Constructor for DB2Time
    /// </summary>
    /// <param name="value">Value is a TimeSpan(hours, minutes,seconds)</param>
    /// <exception cref="DB2FormatException">value does not contain a valid representation of a DB2Time</exception>
    public DB2Time(TimeSpan value)
    {
        // Negative spans and spans longer than 24 hours are rejected. Fractions of a second are
        // kept.
        if(value.Ticks < 0 || value.Ticks > 864000000000)
          throw ADP.TraceException(new DB2FormatException());        
    
        this.m_value = value;
        this.m_notNull = true;
    }
   // --------------------------------------------------------------
  } // DB2Time
} //IBM.Data.DB2Types
