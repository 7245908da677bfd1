//user name spaces

using System; //basic C# namespace
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Describes SQL.Double.
  /// Sql Type: Double
  /// Range:  8 byte(double) float point number of -1.79E + 308 through 1.79E + 308.
  /// 
  /// </summary>
  public struct DB2Double : INullable
  {
    private double m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Double) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull; // false if null

    /// <summary>
    /// Constant representing a Null value for Data Type DB2Double </summary>
    public static readonly DB2Double Null = new DB2Double();

    /// <summary>
    /// Constant representing zero</summary>
    public static readonly DB2Double Zero = new DB2Double(0);

    /// <summary>
    /// Constant representing the largest possible value for Data Type DB2Double</summary>
    public static readonly DB2Double MaxValue = new DB2Double(Double.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for Data Type DB2Double</summary>
    public static readonly DB2Double MinValue = new DB2Double(Double.MinValue);

    /// <summary>Parse</summary>
    /// <param name="szDouble">Double  to convert to a DB2Double</param>
    /// <returns>A DB2Double constructed from the passed string</returns>
    public static DB2Double Parse(string szDouble)
    {
      // A null reference is rejected here. The text "Null" is accepted only after Double.Parse has
      // already failed on it.
      if (null == szDouble)
        throw ADP.ArgumentNull("szDouble");

      try
      {
        return new DB2Double(Double.Parse(szDouble));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szDouble == "Null") return Null;
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());

        throw ADP.TraceException(e);
      }
    }
   
    /// <summary>
    /// Constructor for DB2Double
    /// </summary>
    /// <param name="value">Double value to be assigned to constructed object</param>
    public DB2Double(double value)
    {
      // NaN and the infinities are rejected, so every non-null DB2Double holds a finite double.
      // The implicit conversion from double throws for them as well.
      if (Double.IsNaN(value) || Double.IsInfinity(value))
        throw ADP.Overflow();

      this.m_value = value;
      this.m_notNull = true;
    }


    /* ----------------------------------------
	* public properties of DB2Types.DB2Double
	*/
    /// <summary>
    /// Gets the Double value.
    /// </summary>
    public double Value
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
     * public methods of DB2Double
     */
    /// <summary>
    /// Cast to retrieve broken down value
    /// </summary>
    public static explicit operator double(DB2Double source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values
    /// </summary>
    public static implicit operator DB2Double(double source)
    {
      return new DB2Double(source);
    }

    /// <summary>
    /// Returns a string representation of the DB2Double. If IsNull is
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
  } // DB2Double

} //IBM.Data.DB2Types
