//user name spaces

using System; //basic C# namespace
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  ///  
  /// Describes SmallInt
  /// SqlType:  SMALLINT
  /// Range:  2 byte(short) integer, range from  -32,768 to 32,767
  /// 
  /// DB2 SmallInt supports three states: value (C# number), null, invalid.
  /// C# SmallInt supports two states: value and null.
  /// Here, the Null field represents null, C# exceptions are used to represent invalid.
  /// 
  /// Goals
  /// Compatibility with C SmallInt
  /// Distinguish null and invalid states
  /// Do not loss any performance comparing with C#'s native data types
  /// 
  /// </summary>
  public struct DB2Int16 : INullable
  {
    // data
    private short m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Int16) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull; // false if null

    /// <summary>
    /// Constant representing a Null value for DB2Int16</summary>
    public static readonly DB2Int16 Null = new DB2Int16();


    /// <summary>
    /// Constant representing zero</summary>
    public static readonly DB2Int16 Zero = new DB2Int16(0);

    /// <summary>
    /// Constant representing the largest possible value for DB2Int16</summary>
    public static readonly DB2Int16 MaxValue = new DB2Int16(Int16.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for DB2Int16</summary>
    public static readonly DB2Int16 MinValue = new DB2Int16(Int16.MinValue);

    /// <summary>Parse</summary>
    /// <param name="szInt16">Int16  to convert to a DB2Int16</param>
    /// <returns>A DB2Int16 constructed from the passed s</returns>
    public static DB2Int16 Parse(string szInt16)
    {
      // A null reference is rejected here. The text "Null" is accepted only after Int16.Parse has
      // already failed on it.
      if (null == szInt16)
        throw ADP.ArgumentNull("szInt16");

      try
      {
        return new DB2Int16(Int16.Parse(szInt16));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szInt16 == "Null") return Null;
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
    public DB2Int16(Int16 value)
    {
      this.m_value = value;
      this.m_notNull = true;
    }

    /* ----------------------------------------
    * public properties of DataTypeStruct
    */
    /// <summary>
    /// Gets the Int16 value.
    /// </summary>

    public Int16 Value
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
    public static explicit operator Int16(DB2Int16 source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    public static implicit operator DB2Int16(Int16 source)
    {
      return new DB2Int16(source);
    }

    /// <summary>
    /// Returns a string representation of the DB2Int16. If IsNull is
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
  } // DB2Int16

} //IBM.Data.DB2Types
