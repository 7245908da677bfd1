namespace IBM.Data.DB2.iSeries
{
  using System;

  ///<summary>
  ///Represents a variable precision decimal value.  Value Types of this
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
  public struct iDB2Decimal : IiDB2Nullable, System.IComparable
  {
    ///<summary>
    ///Represents the largest possible value of iDB2Decimal.  This field is read-only.
    ///</summary>
    public static readonly iDB2Decimal MaxValue = new iDB2Decimal("999999999999999999999999999999999999999999999999999999999999999");

    ///<summary>
    ///Represents the smallest possible value of iDB2Decimal.  This field is read-only.
    ///</summary>
    public static readonly iDB2Decimal MinValue = new iDB2Decimal("-999999999999999999999999999999999999999999999999999999999999999");

    ///<summary>
    ///Represents a null value that can be assigned to the Value of an iDB2Decimal object.  This field is read-only.
    ///</summary>
    public static readonly iDB2Decimal Null = new iDB2Decimal(true);

    /// <summary>
    /// Zero
    /// </summary>
    public static readonly iDB2Decimal Zero = new iDB2Decimal(0);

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
    /// Initializes a new instance of the iDB2Decimal class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This constructor accepts a String as its argument.  The string
    /// must conform to the formatting convention of the current culture.
    /// In addition, scientfic notation can be used for decimal values.  
    /// For example, this means that 325.5E+3 (325,500) is a permissable value.
    /// An E can be uppercase or lowercase.  If the E is not followed by + or -, then
    /// the E convention is not used.
    /// </para>
    /// <para>
    /// For example, "325.5" is a valid decimal value unless the E is not followed
    /// by + or -.  If it is, the iDB2Decimal will attempt to create a value of
    /// 325500.
    /// </para>
    /// </remarks>
    public iDB2Decimal(string strValue)
    {
      // The string is trimmed and parsed by the current culture; null gives a null value, empty or
      // blank text throws ArgumentException, a bad format throws FormatException, and more than 63
      // significant digits throws ArgumentOutOfRangeException.
      m_base = new iDB2DecNumeric(strValue, iDB2DbType.iDB2Decimal);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Decimal class.
    /// </summary>
    public iDB2Decimal(decimal decValue)
    {
      // A decimal always fits, so the value is kept directly and never goes through string
      // parsing.
      m_base = new iDB2DecNumeric(decValue, iDB2DbType.iDB2Decimal);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Decimal class.
    /// </summary>
    public iDB2Decimal(double dblValue)
    {
      // The double is turned into text with the current culture and then parsed as a string, so it
      // gets the same 63-digit range check as string input.
      m_base = new iDB2DecNumeric(dblValue, iDB2DbType.iDB2Decimal);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Decimal class.
    /// </summary>
    public iDB2Decimal(int intValue)
    {
      // An int always fits into a decimal, so no range check is needed.
      m_base = new iDB2DecNumeric(intValue, iDB2DbType.iDB2Decimal);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2Decimal class.
    /// </summary>
    public iDB2Decimal(Int64 int64Value)
    {
      // A long always fits into a decimal, so no range check is needed.
      m_base = new iDB2DecNumeric(int64Value, iDB2DbType.iDB2Decimal);
    }

    ///<summary>
    ///Gets the value of this object as a Decimal structure.  If <see cref="IsNull"/> returns true, then
    ///Value throws an iDB2NullValueException when read.
    ///</summary>
    public decimal Value
    {
      get
      {
        // A non-null value that fits in no decimal, such as MaxValue, throws OverflowException
        // from the base here; ToString still returns its full digits.
        if (!IsNull) return m_base.Value;
        else throw new iDB2NullValueException("iDB2Decimal");
      }
    }

    ///<summary>
    ///Gets a Boolean value that indicates whether this iDB2Decimal is null.
    ///</summary>
    public bool IsNull
    {
      get
      {
        return (m_base.IsNull);
      }
    }

    ///<summary>
    ///Converts the value of this iDB2Decimal object to its equivalent string representation.
    ///</summary>
    public override string ToString()
    {
      // A null value gives the text "Null", not an empty string.
      return m_base.ToString();
    }

    ///<summary>
    ///Opeator implicitly converts a decimal value to an iDB2Decimal.
    ///</summary>
    public static implicit operator iDB2Decimal(decimal i)
    {
      return new iDB2Decimal(i);
    }

    ///<summary>
    ///Operator implicitly converts an iDB2Decimal value to a decimal value.
    ///</summary>
    public static implicit operator decimal(iDB2Decimal i)
    {
      // Reading Value throws on a null value, so this conversion throws too; it can also overflow
      // for values wider than decimal.
      return i.Value;
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to a short value.
    ///</summary>
    public static explicit operator Int16(iDB2Decimal i)
    {
      // Convert.ToInt16 rounds any fraction to even and throws OverflowException outside the Int16
      // range.
      return Convert.ToInt16(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an int value.
    ///</summary>
    public static explicit operator Int32(iDB2Decimal i)
    {
      return Convert.ToInt32(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to a long value.
    ///</summary>
    public static explicit operator Int64(iDB2Decimal i)
    {
      return Convert.ToInt64(i.Value);
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to a float value.
    ///</summary>
    public static explicit operator float(iDB2Decimal i)
    {
      // Values too wide for decimal are parsed from their culture-formatted text, which avoids the
      // overflow that reading Value would throw.
      if (i.m_base.ValueFitsIntoDecimal) return Convert.ToSingle(i.Value);
      else return Convert.ToSingle(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to a double value.
    ///</summary>
    public static explicit operator double(iDB2Decimal i)
    {
      // Same route as the float conversion: wide values go through text in the current culture.
      if (i.m_base.ValueFitsIntoDecimal) return Convert.ToDouble(i.Value);
      else return Convert.ToDouble(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2Integer value.
    ///</summary>
    public static explicit operator iDB2Integer(iDB2Decimal i)
    {
      // Rounds to even; values outside the Int32 range throw OverflowException.
      return new iDB2Integer(Convert.ToInt32(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2BigInt value.
    ///</summary>
    public static explicit operator iDB2BigInt(iDB2Decimal i)
    {
      return new iDB2BigInt(Convert.ToInt64(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2SmallInt value.
    ///</summary>
    public static explicit operator iDB2SmallInt(iDB2Decimal i)
    {
      return new iDB2SmallInt(Convert.ToInt16(i.Value));
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2Numeric value.
    ///</summary>
    public static explicit operator iDB2Numeric(iDB2Decimal i)
    {
      // Wide values pass as culture-formatted text, so all 63 digits survive without going through
      // decimal.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Numeric(i.Value);
      else return new iDB2Numeric(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2DecFloat16 value.
    ///</summary>
    public static explicit operator iDB2DecFloat16(iDB2Decimal i)
    {
      // Values too wide for decimal are passed on as culture-formatted text.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2DecFloat16(i.Value);
      else return new iDB2DecFloat16(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2DecFloat34 value.
    ///</summary>
    public static explicit operator iDB2DecFloat34(iDB2Decimal i)
    {
      // Values too wide for decimal are passed on as culture-formatted text.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2DecFloat34(i.Value);
      else return new iDB2DecFloat34(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2Real value.
    ///</summary>
    public static explicit operator iDB2Real(iDB2Decimal i)
    {
      // Wide values go through text, so the iDB2Real string constructor parses them with
      // float.Parse.
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Real(Convert.ToSingle(i.Value));
      else return new iDB2Real(i.ToString());
    }

    ///<summary>
    ///Operator explicitly converts an iDB2Decimal value to an iDB2Double value.
    ///</summary>
    public static explicit operator iDB2Double(iDB2Decimal i)
    {
      if (i.m_base.ValueFitsIntoDecimal) return new iDB2Double(Convert.ToDouble(i.Value));
      else return new iDB2Double(i.ToString());
    }

    ///<summary>
    ///Opeator implicitly converts an iDB2Decimal value to a String value.
    ///</summary>
    public static implicit operator string(iDB2Decimal i)
    {
      // A null value becomes the text "Null", not a null reference.
      return i.ToString();
    }

    /// <summary>
    /// Gives the base to iDB2DecNumeric.CompareTo, which must reach the other operand's fields.
    /// </summary>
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
      // A C# null throws here, while a database-null iDB2Decimal is a valid argument that sorts
      // first.
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      // The type must match exactly; an iDB2Numeric is rejected here even though the base could
      // compare it.
      if (typeof(iDB2Decimal) != obj.GetType())
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Decimal object.");
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Decimal).ToString()), "obj");
      }

      // Nulls sort before every value and equal each other, so sorting works without reading
      // Value, which would throw on null.
      if (IsNull)
      {
        iDB2Decimal val = ((iDB2Decimal)obj);
        if (val.IsNull) return 0;
        else return -1;
      }
      else if (((iDB2Decimal)obj).IsNull) return 1;

      // The boxed obj is passed on because the base unboxes it to read the other operand's base.
      return (m_base.CompareTo(obj));
    }

    ///<summary>
    ///Compares two iDB2Decimal structures. The result specifies whether the values of the two structures are equal.
    ///</summary>
    public override bool Equals(object obj)
    {
      // Unlike CompareTo, a null reference or another type gives false rather than an exception.
      if (obj == null ||
          typeof(iDB2Decimal) != obj.GetType()) return false;

      return (CompareTo(obj) == 0);
    }

    ///<summary>
    ///Compares two iDB2Decimal structures for equality, where the specified parameters are of the 
    ///iDB2Decimal value type.
    ///</summary>
    public static bool operator ==(iDB2Decimal x, iDB2Decimal y)
    {
      // Two nulls are equal here, unlike SQL, so this matches CompareTo and Equals.
      if ((x.IsNull) && (y.IsNull)) return true;
      if ((x.IsNull) || (y.IsNull)) return false;

      return (x.CompareTo(y) == 0);
    }

    ///<summary>
    ///Compares two iDB2Decimal structures for inequality, where the specified parameters are of the 
    ///iDB2Decimal value type.
    ///</summary>
    public static bool operator !=(iDB2Decimal x, iDB2Decimal y)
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
      // Null hashes to 0. Other values hash their culture-formatted text, so the same value can
      // hash differently under another culture.
      if (IsNull) return 0;
      else return m_base.ToString().GetHashCode();
    }

    // *********************
    // ** Private Methods **
    // *********************

    private iDB2Decimal(bool isNull)
    {
      // Only used for the static Null field.
      m_base = new iDB2DecNumeric(isNull, iDB2DbType.iDB2Decimal);
    }
  }
}
