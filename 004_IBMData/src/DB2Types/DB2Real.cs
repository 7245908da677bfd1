//user name spaces

using System; //basic C# namespace
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  ///  
  /// Describes a DB2Types.DB2Real.
  /// Sql Type: REAL.
  /// Range: 4 byte(float) SqlReal accepts negative values between -3.40E + 38 and -1.18E - 38, 0 and positive values between 1.18E - 38 and 3.40E + 38.
  /// 
  /// </summary>
  public struct DB2Real : INullable
  {
    private float m_value;
    /// <summary>
    /// Because the flag means "not null", default(DB2Real) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull; // false if null

    /// <summary>
    /// Constant representing a Null value for Data Type Single</summary>
    public static readonly DB2Real Null = new DB2Real();

    /// <summary>
    /// Constant representing zero</summary>
    public static readonly DB2Real Zero = new DB2Real(0);

    /// <summary>
    /// Constant representing the largest possible value for Data Type Single</summary>
    public static readonly DB2Real MaxValue = new DB2Real(Single.MaxValue);

    /// <summary>
    /// Constant representing the smallest possible value for Data Type Single</summary>
    public static readonly DB2Real MinValue = new DB2Real(Single.MinValue);

    /// <summary>Parse</summary>
    /// <param name="szReal">Real  to convert to a DB2Real</param>
    /// <returns>A DB2Real constructed from the passed tring</returns>
    public static DB2Real Parse(string szReal)
    {
      // A null reference is rejected here. The text "Null" is accepted only after Single.Parse has
      // already failed on it.
      if (null == szReal)
        throw ADP.ArgumentNull("szReal");

      try
      {
        return new DB2Real(Single.Parse(szReal));
      }
      catch (System.Exception e)
      {
        // The literal "Null", the text ToString writes for a null value, parses back to Null.
        if (szReal == "Null") return Null;
        // A format error becomes DB2FormatException. The overflow raised by the constructor for
        // NaN or infinity is rethrown as is.
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());

        throw ADP.TraceException(e);
      }
      
    }

    /// <summary>
    /// Constructor for DB2Real
    /// </summary>     
    /// <param name="value">A single value to be associated with the DB2Real object</param>
    public DB2Real(float value)
    {
      // NaN and the infinities are rejected, so every non-null DB2Real holds a finite float. The
      // implicit conversion from float throws for them as well.
      if (Single.IsInfinity(value) || Single.IsNaN(value))
        throw ADP.Overflow();

      this.m_value = value;
      this.m_notNull = true;
    }


    /* ----------------------------------------
	* public properties of DB2Types.DB2Real
	*/
    /// <summary>
    /// Gets the Float value.
    /// </summary>
    public float Value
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
    ///  // m_notNull = false if Null 	
    ///  // m_notNull = true if NotNull 
    /// </summary>
    /// <value>Boolean</value>
    public bool IsNull
    {
      get { return (!m_notNull); }
    }

    // ---------------------------------

    /* ----------------------------------------
     * public methods of DataTypeStruct
     */
    /// <summary>
    /// Cast to retrieve broken down value.
    /// </summary>
    public static explicit operator float(DB2Real source)
    {
      return source.Value;
    }

    /// <summary>
    /// Cast to combine out of broken down values.
    /// </summary>
    public static implicit operator DB2Real(float source)
    {
      return new DB2Real(source);
    }

    /// <summary>
    /// Returns a string representation of the DB2Real. If IsNull is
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
  } // DB2Real

} //IBM.Data.DB2Types
