namespace IBM.Data.DB2.iSeries
{
  using System;

  ///<summary>
  ///Represents a single precision floating point number.  Single precision
  ///floats are approximation arithmetic values, which means that while 
  ///adding or substracting floating point values, precision may be lost.  
  ///<seealso cref="iDB2Double">iSeries Double</seealso>
  ///</summary>
  public struct iDB2Real : IiDB2Nullable, System.IComparable
  {
    ///<summary>
    ///Represents the largest possible value of iDB2Real.  This field is read-only.
    ///</summary>
    public static readonly iDB2Real MaxValue = new iDB2Real(3.4028235E+38f);

    ///<summary>
    ///Represents the smallest possible value of iDB2Real.  This field is read-only.
    ///</summary>
    public static readonly iDB2Real MinValue = new iDB2Real(-3.4028235E+38f);

    ///<summary>
    ///Represents a null value that can be assigned to the Value of an iDB2Real object.  This field is read-only.
    ///</summary>
    public static readonly iDB2Real Null = new iDB2Real(true);

    /// <summary>
    /// Zero
    /// </summary>
    public static readonly iDB2Real Zero = new iDB2Real(0.0f);

    // Attributes
    private bool m_notNull;
    /// <summary>
    /// Meaningful only when m_notNull is true; it stays 0 for null, which keeps GetHashCode steady.
    /// </summary>
    private float m_value;

    /// <summary>
    /// Initialzies a new instance of the iDB2Real class.
    /// </summary>
    public iDB2Real(string strValue)
    {
      if (strValue != null)
      {
        // Parsed with the current culture. Malformed text throws FormatException, and on .NET
        // Framework text beyond the float range throws OverflowException.
        m_value = float.Parse(strValue);
        m_notNull = true;
      }
      else
      {
        // null
        m_value = 0;
        // Only a null reference gives a null value; empty text reaches float.Parse in the branch
        // above and throws.
        m_notNull = false;
      }
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Real class.
    /// </summary>
    public iDB2Real(float sglValue)
    {
      m_value = sglValue;
      m_notNull = true;
    }

    ///<summary>
    ///Gets the value of this object as a float structure.  If <see cref="IsNull"/> returns true, then
    ///Value throws an iDB2NullValueException when read.
    ///</summary>
    public float Value
    {
      get
      {
        if (m_notNull) return m_value;
        else throw new iDB2NullValueException("iDB2Real");
      }
    }

    ///<summary>
    ///Gets a Boolean value that indicates whether this iDB2Real is null.
    ///</summary>
    public bool IsNull
    {
      get
      {
        return (!m_notNull);
      }
    }

    ///<summary>
    ///Converts the value of this iDB2Real object to its equivalent string representation.
    ///</summary>
    public override string ToString()
    {
      if (!m_notNull) return "Null";

      return (m_value.ToString());
    }

    ///<summary>
    ///Opeator implicitly converts a float value to an iDB2Real.
    ///</summary>
    public static implicit operator iDB2Real(float i)
    {
      return new iDB2Real(i);
    }

    ///<summary>
    ///Operator implicitly converts an iDB2Real value to a float value.
    ///</summary>
    public static implicit operator float(iDB2Real i)
    {
      // Throws iDB2NullValueException on a null value.
      return i.Value;
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to a short value.
    ///</summary>
    public static explicit operator Int16(iDB2Real i)
    {
      return Convert.ToInt16(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an int value.
    ///</summary>
    public static explicit operator Int32(iDB2Real i)
    {
      // Rounds to even; NaN, infinities and out-of-range values throw OverflowException.
      return Convert.ToInt32(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to a long value.
    ///</summary>
    public static explicit operator Int64(iDB2Real i)
    {
      return Convert.ToInt64(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to a decimal value.
    ///</summary>
    public static explicit operator decimal(iDB2Real i)
    {
      // Convert.ToDecimal keeps at most 7 significant digits and throws OverflowException for NaN,
      // infinities or values beyond the decimal range.
      return Convert.ToDecimal(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to a double value.
    ///</summary>
    public static explicit operator double(iDB2Real i)
    {
      return Convert.ToDouble(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2Integer value.
    ///</summary>
    public static explicit operator iDB2Integer(iDB2Real i)
    {
      return new iDB2Integer(Convert.ToInt32(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2BigInt value.
    ///</summary>
    public static explicit operator iDB2BigInt(iDB2Real i)
    {
      return new iDB2BigInt(Convert.ToInt64(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2SmallInt value.
    ///</summary>
    public static explicit operator iDB2SmallInt(iDB2Real i)
    {
      return new iDB2SmallInt(Convert.ToInt16(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2Decimal value.
    ///</summary>
    public static explicit operator iDB2Decimal(iDB2Real i)
    {
      // Goes through decimal, so a float too large for decimal throws even though iDB2Decimal
      // could hold it.
      return new iDB2Decimal(Convert.ToDecimal(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2Numeric value.
    ///</summary>
    public static explicit operator iDB2Numeric(iDB2Real i)
    {
      return new iDB2Numeric(Convert.ToDecimal(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2DecFloat16 value.
    ///</summary>
    public static explicit operator iDB2DecFloat16(iDB2Real i)
    {
      return new iDB2DecFloat16(Convert.ToDecimal(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2DecFloat34 value.
    ///</summary>
    public static explicit operator iDB2DecFloat34(iDB2Real i)
    {
      return new iDB2DecFloat34(Convert.ToDecimal(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Real value to an iDB2Double value.
    ///</summary>
    public static explicit operator iDB2Double(iDB2Real i)
    {
      return new iDB2Double(Convert.ToDouble(i.Value));
    }

    ///<summary>
    ///Compares this instance to a specified value and returns an indication 
    ///of their relative values.
    ///</summary>
    public int CompareTo(object obj)
    {
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      if (typeof(iDB2Real) != obj.GetType())
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Real object.");
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Real).ToString()), "obj");
      }

      // At this point, the only remaining case where 0 should be returned is 
      // when this.IsNull && ((iDB2Real)obj).IsNull

      iDB2Real temp;
      // Nulls sort before every value and equal each other.
      if (!m_notNull)
      {
        temp = ((iDB2Real)obj);
        if (temp.IsNull) return 0; else return -1;
      }
      else
      {
        temp = ((iDB2Real)obj);
        if (temp.IsNull) return 1;
      }

      // float.CompareTo treats NaN as equal to NaN and smaller than every other value.
      return (m_value.CompareTo(((iDB2Real)obj).Value));
    }

    ///<summary>
    ///Compares two iDB2Real structures. The result specifies whether the values of the two structures are equal.
    ///</summary>
    public override bool Equals(object obj)
    {
      if (obj == null ||
          typeof(iDB2Real) != obj.GetType()) return false;

      return (CompareTo(obj) == 0);
    }

    ///<summary>
    ///Compares two iDB2Real structures for equality, where the specified parameters are of the 
    ///iDB2Real value type.
    ///</summary>
    public static bool operator ==(iDB2Real x, iDB2Real y)
    {
      // Two nulls are equal here, which matches CompareTo.
      if ((x.IsNull) && (y.IsNull)) return true;
      if ((x.IsNull) || (y.IsNull)) return false;

      return (x.CompareTo(y) == 0);
    }

    ///<summary>
    ///Compares two iDB2Real structures for inequality, where the specified parameters are of the 
    ///iDB2Real value type.
    ///</summary>
    public static bool operator !=(iDB2Real x, iDB2Real y)
    {
      if ((x.IsNull) && (y.IsNull)) return false;
      if ((x.IsNull) || (y.IsNull)) return true;

      return (!(x.CompareTo(y) == 0));
    }

    ///<summary>
    ///Returns the hash code for this object, based on the stored float value.
    ///This value is bound to be the same for two objects that represent the same value.
    /// </summary>
    public override int GetHashCode()
    {
      // Null hashes the stored 0, so it collides with Zero, which is allowed because the two are
      // not equal.
      return m_value.GetHashCode();
    }

    // *********************
    // ** Private Methods **
    // *********************

    private iDB2Real(bool isNull)
    {
      m_value = 0f;
      m_notNull = !isNull;
    }
  }
}
