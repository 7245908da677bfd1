//user name spaces

using System; //basic C# namespace
using System.Globalization;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  ///  
  /// Describes a DB2Date
  /// SqlType: DATE
  /// Range:  4 digit year, 2 digit month, 2 digit day. The range is January 1, 0001 through December 31, 9999.
  /// 
  /// DB2Date supports three states: value, null, invalid.
  /// C# DateTime supports two states: value and null.
  /// Here, the Null field represents null, C# exceptions are used to represent invalid.
  /// 
  /// DB2Date Constructors::
  /// DB2Date( DateTime )
  /// DB2Date = DateTime (C# implicit)
  /// 
  /// DateTime Constructors::
  /// DateTime( long ticks )
  /// DateTime( int year, int month, int day )
  /// DateTime( int year, int month, int day, Calendar calendar 
  /// DateTime( string dateTimeString )
  /// 
  /// Goals
  /// Compatibility with C Date
  /// Distinguish null and invalid states
  /// Do not loss any precision comparing with C#'s native data types
  /// </summary>
  ///
  /// 
  public partial struct DB2Date : INullable
  {

    private DateTime m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Date) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull; // false if null

    /// <summary>
    /// Constant representing a Null value for DB2Date</summary>
    public readonly static DB2Date Null ;

    /// <summary>
    /// Constant representing the largest possible value for DB2Date</summary>
    public readonly static DB2Date MaxValue = new DB2Date(DateTime.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for DB2Date</summary>
    public readonly static DB2Date MinValue = new DB2Date(DateTime.MinValue);

    /// <summary>Parse</summary>
    /// <param name="szDate">Date to convert to a DB2Date</param>
    /// <returns>DB2Date constructed from the passed string</returns>
    public static DB2Date Parse(string szDate)
    {
      if (null == szDate)
        throw ADP.ArgumentNull("szDate");

      try
      {
        // The date is parsed with the current culture's rules. Any time of day in the text is kept
        // in m_value.
        return new DB2Date(DateTime.Parse(szDate));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szDate == "Null") return Null;
        // A format error becomes DB2FormatException. Other failures are rethrown unchanged.
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());
        
        throw ADP.TraceException(e);
      }
    }
   

    /* ----------------------------------------
    * public properties of DataTypeStruct
    */
    /// <summary>
    /// Gets the DateTime value.
    /// </summary>
    /// <value></value>
    public DateTime Value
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
    public static explicit operator DateTime(DB2Date source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    public static implicit operator DB2Date(DateTime source)
    {
      return new DB2Date(source);
    }

    /// <summary>
    /// Formats the DB2Date according to the format defined for this culture.
    /// </summary>
    /// <value>A string containing the formatted DB2Date.</value>
    public override string ToString()
    {
      if (!this.m_notNull)
        return "Null";
      else
      {
        DateTimeFormatInfo dfi = CultureInfo.CurrentCulture.DateTimeFormat;

        // Only the short date pattern is written, so any time part is dropped from the text. The
        // output depends on the culture, so it may not parse the same way under a different
        // culture.
        return m_value.ToString(dfi.ShortDatePattern);
      }
    }
    // ---------------------------------
  } // DB2Date

} //IBM.Data.DB2Types
