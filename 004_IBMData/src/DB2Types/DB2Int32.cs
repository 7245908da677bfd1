//user name spaces

using System; //basic C# namespace
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{

  /// <summary>
  ///  
  /// Describes DB2Int32
  /// SqlType: INTEGER
  /// Range: 4 byte(int) integer, range from  -2,147,483,648 to 2,147,483,647
  /// 
  /// DB2Int32 supports three states: value (C# number), null, invalid.
  /// C# DB2Int32 supports two states: value and null.
  /// Here, the Null field represents null, C# exceptions are used to represent invalid.
  /// 
  /// Goals
  /// Compatibility with C LongInt
  /// Distinguish null and invalid states
  /// Do not loss any performance comparing with C#'s native data types
  /// 
  /// </summary>

  public struct DB2Int32 : INullable
  {
    // data
    // int is 4 byte in C#
    private int m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Int32) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Constant representing a Null value for DB2Int32</summary>
    public static readonly DB2Int32 Null = new DB2Int32();


    /// <summary>
    /// Constant representing zero</summary>
    public static readonly DB2Int32 Zero = new DB2Int32(0);

    /// <summary>
    /// Constant representing the largest possible value for DB2Int32</summary>
    public static readonly DB2Int32 MaxValue = new DB2Int32(Int32.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for DB2Int32</summary>
    public static readonly DB2Int32 MinValue = new DB2Int32(Int32.MinValue);

    /// <summary>Parse</summary>
    /// <param name="szInt32">The szInt32  to be parsed into a DB2Int32</param>
    /// <returns>A DB2Int32 constructed from the passed tring</returns>
    public static DB2Int32 Parse(string szInt32)
    {
      // A null reference is rejected here. The text "Null" is accepted only after Int32.Parse has
      // already failed on it.
      if (null == szInt32)
        throw ADP.ArgumentNull("szInt32");

      try
      {
        return new DB2Int32(Int32.Parse(szInt32));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szInt32 == "Null") return Null;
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
    public DB2Int32(Int32 value)
    {
      this.m_value = value;
      this.m_notNull = true;
    }

    /* ----------------------------------------
    * public properties of DataTypeStruct
    */
    /// <summary>
    /// Gets the Int32 value.
    /// </summary>
    public Int32 Value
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
    public static explicit operator Int32(DB2Int32 source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    public static implicit operator DB2Int32(Int32 source)
    {
      return new DB2Int32(source);
    }

    /// <summary>
    /// Returns a string representation of the DB2Int32. If IsNull is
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
  } // DB2Int32

} //IBM.Data.DB2Types
