using System;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// iDB2DecFloat16 is a iDB2DecFloat type conforming to iSeriesSQL types.  
  /// It is functionally equivalent to the Decimal type but adds code to
  /// conform to iSeriesSQL types.
  /// </summary>
  public struct iDB2DecFloat16 : 
      IiDB2Nullable,
      System.IComparable
      {

    /// <summary>The Max possible value for iDB2DecFloat16</summary>
    public static readonly iDB2DecFloat16 MaxValue = new iDB2DecFloat16(MPDataConverter.LocalizeInvariantString("9.999999999999999E+384"));
    /// <summary>The Min possible value for iDB2DecFloat16</summary>
    public static readonly iDB2DecFloat16 MinValue = new iDB2DecFloat16(MPDataConverter.LocalizeInvariantString("-9.999999999999999E+384"));
    /// <summary>iDB2DecFloat16 null value</summary>
    public static readonly iDB2DecFloat16 Null = new iDB2DecFloat16(true);
    /// <summary>The value zero for iDB2DecFloat16</summary>
    public static readonly iDB2DecFloat16 Zero = new iDB2DecFloat16("0");

    /// <summary>
    /// iDB2DecFloat structure containing our functions to access data
    /// as the proper data type.
    /// </summary>
    iDB2DecFloat m_base;

    /// <summary>
    /// Constructor for an iDB2DecFloat16.
    /// </summary>
    /// <param name="decValue">A decimal containing the value for iDB2DecFloat16</param>
    public iDB2DecFloat16(decimal decValue)
    {
      // The type tag tells the shared iDB2DecFloat base which precision to apply; this wrapper
      // keeps no other state.
      m_base = new iDB2DecFloat(decValue, iDB2DbType.iDB2DecFloat16);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat16.
    /// </summary>
    /// <param name="strValue">A string containing the value for iDB2DecFloat16</param>
    public iDB2DecFloat16(string strValue)
    {
      // Parsing, including handling of a null string and of values outside the decimal range, is
      // left to iDB2DecFloat.
      m_base = new iDB2DecFloat(strValue, iDB2DbType.iDB2DecFloat16);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat16.
    /// </summary>
    /// <param name="dblValue">A double containing the value for iDB2DecFloat16</param>
    public iDB2DecFloat16(double dblValue)
    {
      // Conversion from double is delegated to the base, which is tagged for 16 digits.
      m_base = new iDB2DecFloat(dblValue, iDB2DbType.iDB2DecFloat16);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat16.
    /// </summary>
    /// <param name="intValue">An int containing the value for iDB2DecFloat16</param>
    public iDB2DecFloat16(int intValue)
    {
      // The int is handed to the base unchanged.
      m_base = new iDB2DecFloat(intValue, iDB2DbType.iDB2DecFloat16);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat16.
    /// </summary>
    /// <param name="intValue">A long containing the value for iDB2DecFloat16</param>
    public iDB2DecFloat16(long intValue)
    {
      // The long is handed to the base unchanged.
      m_base = new iDB2DecFloat(intValue, iDB2DbType.iDB2DecFloat16);
    }

    /// <summary>
    /// Returns the decimal value for this iDB2DecFloat16.  Throws a NullValueException
    /// if the value is null.
    /// </summary>
    public decimal Value
    {
      get
      {
        // The Null check happens here so that a Null always raises iDB2NullValueException naming
        // this type, before the base is read.
        if (!IsNull)
        {
          // This path can only return values that the base holds as a decimal.
          return m_base.Value;
        }
        else
        {
          throw new iDB2NullValueException("iDB2DecFloat16");
        }
      }
    }

    /// <summary>
    /// Returns whether the iDB2DecFloat16 is a Null value or not.
    /// </summary>
    public bool IsNull
    {
      // Null state belongs entirely to m_base. default(iDB2DecFloat16) has a default m_base, so
      // its null state depends on that structure's default.
      get { return m_base.IsNull; }
    }

    #region Object Members
    /// <summary>
    /// Returns a string representation of this iDB2DecFloat16.
    /// </summary>
    /// <returns>A string representation of this iDB2DecFloat16</returns>
    public override String ToString()
    {
      //Return the base's ToString
      return m_base.ToString();
    }
    #endregion Object Members

    #region Conversion Operators and Functions

    /// <summary>
    /// Casts from a decimal to an iDB2DecFloat16. Will automatically convert a decimal to an
    /// iDB2DecFloat16 containing the same value.
    /// </summary>
    /// <param name="i">The decimal to convert to an iDB2DecFloat16</param>
    /// <returns>A new iDB2DecFloat16 containing the same value</returns>
    public static implicit operator iDB2DecFloat16(decimal i)
    {
      // Because this is implicit, any decimal can be assigned directly, and the result is never
      // Null.
      return new iDB2DecFloat16(i);
    }

    /// <summary>
    /// Casts from iDB2DecFloat16 to a decimal.  Will automatically convert an iDB2DecFloat16 to a
    /// decimal containing the same value.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a decimal</param>
    /// <returns>A new decimal containing the same value</returns>
    public static implicit operator decimal(iDB2DecFloat16 i)
    {
      // This conversion is implicit yet throws on Null.
      return i.Value;
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to a string.  Will automatically convert an iDB2DecFloat16 to a
    /// string representing the same value.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a string</param>
    /// <returns>A new string representing the same value</returns>
    public static implicit operator string(iDB2DecFloat16 i)
    {
      // Converting to string never goes through Value, so a Null converts to the base's text
      // instead of throwing.
      return i.ToString();
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to a short.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a short</param>
    /// <returns>A new short containing the same value</returns>
    public static explicit operator short(iDB2DecFloat16 i)
    {
      // This rounds half to even and throws OverflowException outside the Int16 range.
      return System.Convert.ToInt16(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an int.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an int</param>
    /// <returns>A new int containing the same value</returns>
    public static explicit operator int(iDB2DecFloat16 i)
    {
      // This rounds half to even and throws OverflowException outside the Int32 range.
      return System.Convert.ToInt32(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to a long.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a long</param>
    /// <returns>A new long containing the same value</returns>
    public static explicit operator long(iDB2DecFloat16 i)
    {
      // This rounds half to even and throws OverflowException outside the Int64 range.
      return System.Convert.ToInt64(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to a float.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a float</param>
    /// <returns>A new float containing the same value</returns>
    public static explicit operator float(iDB2DecFloat16 i)
    {
      // DECFLOAT(16) reaches 9.999999999999999E+384, while decimal stops near 7.9E+28. Only values
      // the base marks as fitting take the direct path; larger ones are reparsed from their text.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return System.Convert.ToSingle(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to a string and then to a float.
        return System.Convert.ToSingle(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to a double.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to a double</param>
    /// <returns>A new double containing the same value</returns>
    public static explicit operator double(iDB2DecFloat16 i)
    {
      // This uses the same split as the float cast. For example, 1E+100 goes through the string
      // path and arrives as the double 1E+100.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return System.Convert.ToDouble(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to a string and then to a double.
        return System.Convert.ToDouble(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2Integer.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2Integer</param>
    /// <returns>A new iDB2Integer containing the same value</returns>
    public static explicit operator iDB2Integer(iDB2DecFloat16 i)
    {
      // This is not split on fit: values outside the decimal range depend on what Value does for
      // them.
      return new iDB2Integer(System.Convert.ToInt32(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2BigInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2BigInt</param>
    /// <returns>A new iDB2BigInt containing the same value</returns>
    public static explicit operator iDB2BigInt(iDB2DecFloat16 i)
    {
      // Rounds half to even into the Int64 range.
      return new iDB2BigInt(System.Convert.ToInt64(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2SmallInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2SmallInt</param>
    /// <returns>A new iDB2SmallInt containing the same value</returns>
    public static explicit operator iDB2SmallInt(iDB2DecFloat16 i)
    {
      // Rounds half to even into the Int16 range.
      return new iDB2SmallInt(System.Convert.ToInt16(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2Decimal.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2Decimal</param>
    /// <returns>A new iDB2Decimal containing the same value</returns>
    public static explicit operator iDB2Decimal(iDB2DecFloat16 i)
    {
      // Values that do not fit in a decimal are handed to iDB2Decimal as text, which decides
      // whether it accepts them.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2Decimal(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2Decimal from a string.
        return new iDB2Decimal(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2Numeric.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2Numeric</param>
    /// <returns>A new iDB2Numeric containing the same value</returns>
    public static explicit operator iDB2Numeric(iDB2DecFloat16 i)
    {
      // Large values are sent to iDB2Numeric as text, the same way as for iDB2Decimal.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2Numeric(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2Numeric from a string.
        return new iDB2Numeric(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2DecFloat34.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2DecFloat34</param>
    /// <returns>A new iDB2DecFloat34 containing the same value</returns>
    public static explicit operator iDB2DecFloat34(iDB2DecFloat16 i)
    {
      // Widening to 34 digits goes through text whenever the value exceeds the decimal range, so
      // magnitude is not clipped by decimal.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2DecFloat34(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2DecFloat34 from a string.
        return new iDB2DecFloat34(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2Real.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2Real</param>
    /// <returns>A new iDB2Real containing the same value</returns>
    public static explicit operator iDB2Real(iDB2DecFloat16 i)
    {
      // Values beyond the decimal range are converted from text; the 16 digits are reduced to
      // float precision either way.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2Real(System.Convert.ToSingle(i.Value));
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2Real from a string.
        return new iDB2Real(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat16 to an iDB2Double.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat16 to convert to an iDB2Double</param>
    /// <returns>A new iDB2Double containing the same value</returns>
    public static explicit operator iDB2Double(iDB2DecFloat16 i)
    {
      // Values outside the decimal range are built with the iDB2Double string constructor, which
      // parses with the current culture.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2Double(System.Convert.ToDouble(i.Value));
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2Double from a string.
        return new iDB2Double(i.ToString());
      }
    }

    /// <summary>
    /// Returns the base for this iDB2DecFloat16.  This is used to perform the proper
    /// conversions from the raw value in the base to the proper Decimal.
    /// </summary>
    /// <returns>This iDB2DecFloat16's iDB2DecFloat structure.</returns>
    internal iDB2DecFloat GetBase()
    {
      // This exposes the shared structure so internal code can read the raw value, including
      // values the decimal Value property cannot represent.
      return m_base;
    }

    #endregion Conversion Operators and Functions

    #region IComparable members

    /// <summary>
    /// CompareTo a given obj.
    /// </summary>
    /// <param name="obj">Item to compare against</param>
    /// <returns>A compare value of -1,0,1 if &lt;,==,&gt;.</returns>
    public int CompareTo(object obj)
    {
      //If the value to be compared is null, exception, we cannot compare this.
      if (obj == null)
      {
        // A null reference is refused here, unlike a Null iDB2DecFloat16, which has a defined
        // order.
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }

      //If the type of val passed in is not of type iDB2DecFloat16, throw an exception
      //as we only know how to compare 2 iDB2DecFloat16's.
      if (obj.GetType() != typeof(iDB2DecFloat16))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2DecFloat16 object.");
        // An exact type match is required, so an iDB2DecFloat34 or a boxed decimal is rejected
        // rather than converted.
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2DecFloat16).ToString()), "obj");
      }

      // Null sorts before every value and two Nulls compare equal, so the base comparison only
      // ever sees two non-null operands.
      if (this.IsNull)
      {
        //If the value being passed in is not Null, return -1 as we are smaller since we are Null
        //Else return 0 as we are Null and obj is also null so we are all the same.
        iDB2DecFloat16 valToCompare = (iDB2DecFloat16)obj;
        // Returns 0 for Null against Null and -1 for Null against a value.
        return valToCompare.IsNull ? 0 : -1;
      }
      else if (((iDB2DecFloat16)obj).IsNull)
      {
        //If the base value is not null and the val to compare is, return 1.
        return 1;
      }
      else
      {
        //We know neither are null, so do a simple compare
        return m_base.CompareTo(obj);
      }
    }
    #endregion IComparable members

    #region Equality Checks

    /// <summary>
    /// Determines whether the specified Object is equal to the Current iDB2DecFloat16.
    /// </summary>
    /// <param name="obj">The Object to compare with the current iDB2DecFloat16.</param>
    /// <returns>true if the specified Object is equal to the Current iDB2DecFloat16; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
      //Check that the value we got passed in is not null and is an iDB2DecFloat16
      if ((obj == null) || (obj.GetType() != typeof(iDB2DecFloat16)))
      {
        // Equals returns false instead of throwing for null or a foreign type.
        return false;
      }
      else
      {
        //Do the check
        return this.CompareTo((iDB2DecFloat16)obj) == 0;
      }
    }

    /// <summary>
    /// Returns true if x == y.  Checks for Nulls as well.
    /// </summary>
    /// <param name="x">A column which to compare</param>
    /// <param name="y">A column which to compare with</param>
    public static bool operator ==(iDB2DecFloat16 x, iDB2DecFloat16 y)
    {
      //Check for Nulls in both x and y and return true if both Null
      if (x.IsNull && y.IsNull)
      {
        // Two Nulls are equal, which keeps this operator consistent with CompareTo returning 0.
        return true;
      }
      //Check for Null in x or y, but not both.  Return false is only one is null
      else if (x.IsNull || y.IsNull)
      {
        // This check must come before CompareTo, so that exactly one Null operand gives false.
        return false;
      }
      else
      {
        //x and y are both not NULL, so do a CompareTo
        return x.CompareTo(y) == 0;
      }
    }

    /// <summary>
    /// Returns true if x != y 
    /// </summary>
    /// <param name="x">An item which to compare</param>
    /// <param name="y">An item which to compare with</param>
    public static bool operator !=(iDB2DecFloat16 x, iDB2DecFloat16 y)
    {
      //Check for Nulls in both x and y and return false if both Null.
      //CompareTo would return that they are equal, but we are doing a !=,
      //so we need to return false
      if (x.IsNull && y.IsNull)
      {
        // This operator must stay the inverse of ==, so two Nulls return false.
        return false;
      }
      //Check for Null in x or y, but not both.  Return true if only one is null.
      //Nulls are not equal to anything.  Return true.
      else if (x.IsNull || y.IsNull)
      {
        // One Null and one value are always unequal.
        return true;
      }
      else
      {
        //x and y are both not Null, so do a CompareTo and return the != value.
        //Equal will show as a 0 and we need to return false for that.
        return !(x.CompareTo(y) == 0);
      }
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance.</returns>
    public override int GetHashCode()
    {
      //If using the base object, if the object is Null nothing set, will throw an exception for
      //trying to access null values.
      if (this.IsNull)
      {
        // Null returns a fixed 0 without touching the base, so hashing a Null never throws.
        return 0;
      }
      else
      {
        //If the value stored is decimal or not, we can ToString the value and have a good hash code.
        return m_base.ToString().GetHashCode();
      }
    }

    #endregion Equality Checks

    /// <summary>
    /// Private construction of iDB2DecFloat16 object if we are null.
    /// </summary>
    private iDB2DecFloat16(bool isNull)
    {
      // The flag is forwarded to the base, together with the 16-digit tag, and the base records
      // the null state.
      m_base = new iDB2DecFloat(isNull, iDB2DbType.iDB2DecFloat16);
    }
  }
}
