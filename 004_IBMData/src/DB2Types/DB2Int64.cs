//user name spaces

using System; //basic C# namespace
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  ///  
  /// Describes a DB2Int64
  /// SqlType:  BIGINT
  /// Range:  8 byte(long) integer, range from  -9,223,372,036,854,775,808  to 9,223,372,036,854,775,807
  /// 
  /// DB2Int64 supports three states: value (C# number), null, invalid.
  /// C# Int64 supports two states: value and null.
  /// Here, the Null field represents null, C# exceptions are used to represent invalid.
  /// 
  /// Goals
  /// Compatibility with C LongInt
  /// Distinguish null and invalid states
  /// Do not loss any performance comparing with C#'s native data types
  /// 
  /// </summary>
  public struct DB2Int64 : INullable
  {
    // data
    private Int64 m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Int64) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Constant representing a Null value for DB2Int64</summary>
    public static readonly DB2Int64 Null = new DB2Int64();


    /// <summary>
    /// Constant representing zero</summary>
    public static readonly DB2Int64 Zero = new DB2Int64(0);

    /// <summary>
    /// Constant representing the largest possible value for DB2Int64</summary>
    public static readonly DB2Int64 MaxValue = new DB2Int64(Int64.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for DB2Int64</summary>
    public static readonly DB2Int64 MinValue = new DB2Int64(Int64.MinValue);

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="szInt64">The szInt64  to be Parsed into a DB2Int64</param>
    /// <returns>A DB2Int64 constructed from the passed tring </returns>
    public static DB2Int64 Parse(string szInt64)
    {
      // A null reference is rejected here. The text "Null" is accepted only after Int64.Parse has
      // already failed on it.
      if (null == szInt64)
        throw ADP.ArgumentNull("szInt64");

      try
      {
        return new DB2Int64(Int64.Parse(szInt64));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szInt64 == "Null") return Null;
        // A format error becomes DB2FormatException. Other failures, such as OverflowException for
        // out-of-range text, are rethrown unchanged.
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());
        
        throw ADP.TraceException(e);
      }
    }
   

    /// <summary>
    /// Constructor
    /// </summary>
    public DB2Int64(Int64 value)
    {
      this.m_value = value;
      this.m_notNull = true;
    }

    /* ----------------------------------------
    * public properties of DataTypeStruct
    */
    /// <summary>
    /// Gets the Int64 value.
    /// </summary>
    public Int64 Value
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
    public static explicit operator Int64(DB2Int64 source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    public static implicit operator DB2Int64(Int64 source)
    {
      return new DB2Int64(source);
    }


    /// <summary>
    /// Returns a string representation of the DB2Int64. If IsNull is
    /// true, then "Null" is returned.
    /// </summary>
    public override string ToString()
    {

      if (!this.m_notNull)
        return "Null";
      else
        return this.m_value.ToString();
    }

    // ---------------------------------
  } // DB2Int64

} //IBM.Data.DB2Types
