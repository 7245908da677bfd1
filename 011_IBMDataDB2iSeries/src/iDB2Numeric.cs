namespace IBM.Data.DB2.iSeries
{
  using System;

  ///<summary>
  ///Represents a variable precision numeric value.  Value Types of this
  ///Data Type are allowed to have between 1 to 63 significant digits, where
  ///significant digit is any digit and no trailing zeros after the decimal
  ///point.  The decimal digits are always exact, because there are no
  ///approximation arithmetic values involved.  This data type has a scale
  ///that is fixed at 0 to 63 and a precision that can vary from 1 to 63.
  ///This means, simply, that the data type can represent between 0 to 63
  ///digits after the decimal point and always 63 digits before.  For
  ///exaxmple, the value 123.456 requires a precision of 6 and a scale
  ///of 3.
  ///</summary>
  public struct iDB2Numeric : IiDB2Nullable, System.IComparable
  {
    ///<summary>
    ///Represents the largest possible value of iDB2Numeric.  This field is read-only.
    ///</summary>
    public static readonly iDB2Numeric MaxValue = new iDB2Numeric("999999999999999999999999999999999999999999999999999999999999999");

    ///<summary>
    ///Represents the smallest possible value of iDB2Numeric.  This field is read-only.
    ///</summary>
    public static readonly iDB2Numeric MinValue = new iDB2Numeric("-999999999999999999999999999999999999999999999999999999999999999");

    ///<summary>
    ///Represents a null value that can be assigned to the Value of an iDB2Numeric object.  This field is read-only.
    ///</summary>
    public static readonly iDB2Numeric Null = new iDB2Numeric(true);

    /// <summary>
    /// Zero
    /// </summary>
    public static readonly iDB2Numeric Zero = new iDB2Numeric(0);

    ///<summary>
    ///Represents the maximum digit precision that can be stored in this data type.  In this case,
    ///precision is not the size in bytes, as it is for a floating point data type.  This value is always 63.
    ///This field is read-only.
    ///</summary>
    public static readonly int MaxPrecision = 63;

    ///<summary>
    ///Represents the maximum scale that can be used in this data type.  Scale is the number of stored digits
    ///after the decimal point.  This value is always 63.
    ///This field is read-only.
    ///</summary>
    public static readonly int MaxScale = 63;

    // Attributes

    private iDB2DecNumeric m_base;

    /// <summary>
    /// Initializes a new instance of the iDB2Numeric class.
    /// </summary>
    public iDB2Numeric(string strValue)
    {
      // Same rules as iDB2Decimal: null gives a null value, blank text throws ArgumentException,
      // and more than 63 significant digits throws ArgumentOutOfRangeException.
      m_base = new iDB2DecNumeric(strValue, iDB2DbType.iDB2Numeric);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Numeric class.
    /// </summary>
    public iDB2Numeric(decimal decValue)
    {
      m_base = new iDB2DecNumeric(decValue, iDB2DbType.iDB2Numeric);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Numeric class.
    /// </summary>
    public iDB2Numeric(double dblValue)
    {
      // The double goes through its current-culture text, so it gets the same range check as
      // string input.
      m_base = new iDB2DecNumeric(dblValue, iDB2DbType.iDB2Numeric);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Numeric class.
    /// </summary>
    public iDB2Numeric(int intValue)
    {
      m_base = new iDB2DecNumeric(intValue, iDB2DbType.iDB2Numeric);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Numeric class.
    /// </summary>
    public iDB2Numeric(Int64 int64Value)
    {
      m_base = new iDB2DecNumeric(int64Value, iDB2DbType.iDB2Numeric);
    }

    ///<summary>
    ///Gets the value of this object as a Decimal structure.  If <see cref="IsNull"/> returns true, then
    ///Value throws an iDB2NullValueException when read.
    ///</summary>
    public decimal Value
    {
      get
      {
        // A non-null value wider than decimal throws OverflowException from the base; ToString
        // still gives its digits.
        if (!IsNull) return m_base.Value;
        else throw new iDB2NullValueException("iDB2Numeric");
      }
    }

    ///<summary>
    ///Gets a Boolean value that indicates whether this iDB2Numeric is null.
    ///</summary>
    public bool IsNull
    {
      get
      {
        return (m_base.IsNull);
      }
    }

    ///<summary>
    ///Converts the value of this iDB2Numeric object to its equivalent string representation.
    ///</summary>
    public override string ToString()
    {
      return m_base.ToString();
    }

    ///<summary>
    ///Opeator implicitly converts a decimal value to an iDB2Numeric.
    ///</summary>
    public static implicit operator iDB2Numeric(decimal i)
    {
      return new iDB2Numeric(i);
    }

    ///<summary>
    ///Operator implicitly converts an iDB2Numeric value to a decimal value.
    ///</summary>
    public static implicit operator decimal(iDB2Numeric i)
    {
      // Throws on a null value, and overflows for values that do not fit in a decimal.
      return i.Value;
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to a short value.
    ///</summary>
    public static explicit operator Int16(iDB2Numeric i)
    {
      // Rounds to even; values outside the Int16 range throw OverflowException.
      return Convert.ToInt16(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an int value.
    ///</summary>
    public static explicit operator Int32(iDB2Numeric i)
    {
      return Convert.ToInt32(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to a long value.
    ///</summary>
    public static explicit operator Int64(iDB2Numeric i)
    {
      return Convert.ToInt64(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to a float value.
    ///</summary>
    public static explicit operator float(iDB2Numeric i)
    {
      // Values too wide for decimal are parsed from culture-formatted text instead of through
      // Value, which would overflow.
      if (i.m_base.ValueFitsIntoDecimal) return Convert.ToSingle(i.Value);
      else return Convert.ToSingle(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to a double value.
    ///</summary>
    public static explicit operator double(iDB2Numeric i)
    {
      if (i.m_base.ValueFitsIntoDecimal) return Convert.ToDouble(i.Value);
      else return Convert.ToDouble(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2Integer value.
    ///</summary>
    public static explicit operator iDB2Integer(iDB2Numeric i)
    {
      return new iDB2Integer(Convert.ToInt32(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2BigInt value.
    ///</summary>
    public static explicit operator iDB2BigInt(iDB2Numeric i)
    {
      return new iDB2BigInt(Convert.ToInt64(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2SmallInt value.
    ///</summary>
    public static explicit operator iDB2SmallInt(iDB2Numeric i)
    {
      return new iDB2SmallInt(Convert.ToInt16(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2DecFloat16 value.
    ///</summary>
    public static explicit operator iDB2DecFloat16(iDB2Numeric i)
    {
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2DecFloat16(i.Value);
      else return new iDB2DecFloat16(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2DecFloat34 value.
    ///</summary>
    public static explicit operator iDB2DecFloat34(iDB2Numeric i)
    {
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2DecFloat34(i.Value);
      else return new iDB2DecFloat34(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2Decimal value.
    ///</summary>
    public static explicit operator iDB2Decimal(iDB2Numeric i)
    {
      // Wide values pass as text, so all 63 digits reach iDB2Decimal intact.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Decimal(i.Value);
      else return new iDB2Decimal(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2Real value.
    ///</summary>
    public static explicit operator iDB2Real(iDB2Numeric i)
    {
      // Wide values go through text and are parsed by float.Parse in iDB2Real.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Real(Convert.ToSingle(i.Value));
      else return new iDB2Real(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Numeric value to an iDB2Double value.
    ///</summary>
    public static explicit operator iDB2Double(iDB2Numeric i)
    {
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Double(Convert.ToDouble(i.Value));
      else return new iDB2Double(i.ToString());
    }

    ///<summary>
    ///Opeator implicitly converts an iDB2Numeric value to a String value.
    ///</summary>
    public static implicit operator string(iDB2Numeric i)
    {
      // A null value becomes the text "Null".
      return i.ToString();
    }

    internal iDB2DecNumeric GetBase()
    {
      return m_base;
    }

    ///<summary>
    ///Compares this instance to a specified value and returns an indication 
    ///of their relative values.
    ///</summary>
    public int CompareTo(object obj)
    {
      // A C# null throws; a database-null iDB2Numeric is allowed and sorts first.
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      // The type must match exactly; an iDB2Decimal is rejected even though the base could compare
      // it.
      if (typeof(iDB2Numeric) != obj.GetType())
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Numeric object.");
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Numeric).ToString()), "obj");
      }

      // Nulls sort first and equal each other; checked here because the base never looks at null
      // state.
      if (IsNull)
      {
        iDB2Numeric val = ((iDB2Numeric)obj);
        if (val.IsNull) return 0;
        else return -1;
      }
      else if (((iDB2Numeric)obj).IsNull) return 1;

      // The boxed obj is passed so the base can unbox it and read the other base.
      return (m_base.CompareTo(obj));
    }

    ///<summary>
    ///Compares two iDB2Numeric structures. The result specifies whether the values of the two structures are equal.
    ///</summary>
    public override bool Equals(object obj)
    {
      // A null reference or another type gives false instead of throwing.
      if (obj == null ||
          typeof(iDB2Numeric) != obj.GetType()) return false;

      return (CompareTo(obj) == 0);
    }

    ///<summary>
    ///Compares two iDB2Numeric structures for equality, where the specified parameters are of the 
    ///iDB2Numeric value type.
    ///</summary>
    public static bool operator ==(iDB2Numeric x, iDB2Numeric y)
    {
      // Two nulls count as equal, which keeps this consistent with Equals.
      if ((x.IsNull) && (y.IsNull)) return true;
      if ((x.IsNull) || (y.IsNull)) return false;

      return (x.CompareTo(y) == 0);
    }

    ///<summary>
    ///Compares two iDB2Numeric structures for inequality, where the specified parameters are of the 
    ///iDB2Numeric value type.
    ///</summary>
    public static bool operator !=(iDB2Numeric x, iDB2Numeric y)
    {
      if ((x.IsNull) && (y.IsNull)) return false;
      if ((x.IsNull) || (y.IsNull)) return true;

      return (!(x.CompareTo(y) == 0));
    }

    ///<summary>
    ///Returns the hash code for this object.  If the object is not null, the 
    ///hash code is based on the string representation of the value.  This value is 
    ///bound to be the same for two objects that represent the same value.
    /// </summary>
    public override int GetHashCode()
    {
      // Null hashes to 0; the text hash depends on the current culture.
      if (IsNull) return 0;
      else return m_base.ToString().GetHashCode();
    }

    // *********************
    // ** Private Methods **
    // *********************

    private iDB2Numeric(bool isNull)
    {
      m_base = new iDB2DecNumeric(isNull, iDB2DbType.iDB2Numeric);
    }
  }
}
