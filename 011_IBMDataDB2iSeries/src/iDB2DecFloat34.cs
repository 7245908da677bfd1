using System;

namespace IBM.Data.DB2.iSeries
{

  /// <summary>
  /// iDB2DecFloat34 is a iDB2DecFloat type conforming to iSeriesSQL types.  
  /// It is functionally equivalent to the Decimal type but adds code to
  /// conform to iSeriesSQL types.
  /// </summary>
  public struct iDB2DecFloat34 :
      IiDB2Nullable,
      System.IComparable
      {

    /// <summary>The Max possible value for iDB2DecFloat34</summary>
    public static readonly iDB2DecFloat34 MaxValue = new iDB2DecFloat34(MPDataConverter.LocalizeInvariantString("9.999999999999999999999999999999999E+6144"));
    /// <summary>The Min possible value for iDB2DecFloat34</summary>
    public static readonly iDB2DecFloat34 MinValue = new iDB2DecFloat34(MPDataConverter.LocalizeInvariantString("-9.999999999999999999999999999999999E+6144"));
    /// <summary>iDB2DecFloat34 null value</summary>
    public static readonly iDB2DecFloat34 Null = new iDB2DecFloat34(true);
    /// <summary>The value zero for iDB2DecFloat34</summary>
    public static readonly iDB2DecFloat34 Zero = new iDB2DecFloat34("0");

    /// <summary>
    /// iDB2DecFloat structure containing our functions to access data
    /// as the proper data type.
    /// </summary>
    iDB2DecFloat m_base;

    /// <summary>
    /// Constructor for an iDB2DecFloat34.
    /// </summary>
    /// <param name="decValue">A decimal containing the value for iDB2DecFloat34</param>
    public iDB2DecFloat34(decimal decValue)
    {
      // The 34-digit tag selects the base's precision handling; this wrapper keeps no other state.
      m_base = new iDB2DecFloat(decValue, iDB2DbType.iDB2DecFloat34);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat34.
    /// </summary>
    /// <param name="strValue">A string containing the value for iDB2DecFloat34</param>
    public iDB2DecFloat34(string strValue)
    {
      // Parsing, including null strings and values beyond the decimal range, is left to
      // iDB2DecFloat.
      m_base = new iDB2DecFloat(strValue, iDB2DbType.iDB2DecFloat34);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat34.
    /// </summary>
    /// <param name="dblValue">A double containing the value for iDB2DecFloat34</param>
    public iDB2DecFloat34(double dblValue)
    {
      // Conversion from double is delegated to the base, which is tagged for 34 digits.
      m_base = new iDB2DecFloat(dblValue, iDB2DbType.iDB2DecFloat34);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat34.
    /// </summary>
    /// <param name="intValue">An int containing the value for iDB2DecFloat34</param>
    public iDB2DecFloat34(int intValue)
    {
      // The int is handed to the base unchanged.
      m_base = new iDB2DecFloat(intValue, iDB2DbType.iDB2DecFloat34);
    }

    /// <summary>
    /// Constructor for an iDB2DecFloat34.
    /// </summary>
    /// <param name="intValue">A long containing the value for iDB2DecFloat34</param>
    public iDB2DecFloat34(long intValue)
    {
      // The long is handed to the base unchanged.
      m_base = new iDB2DecFloat(intValue, iDB2DbType.iDB2DecFloat34);
    }

    /// <summary>
    /// Returns the decimal value for this iDB2DecFloat34.  Throws a NullValueException
    /// if the value is null.
    /// </summary>
    public decimal Value
    {
      get
      {
        //Get the proper value from the iDB2DecFloat structure, or we will get an error.
        if (!IsNull)
        {
          // This is reached only for non-null values; the base supplies the decimal form.
          return m_base.Value;
        }
        else
        {
          // The exception names this type rather than the shared base.
          throw new iDB2NullValueException("iDB2DecFloat34");
        }
      }
    }

    /// <summary>
    /// Returns whether the iDB2DecFloat34 is a Null value or not.
    /// </summary>
    public bool IsNull
    {
      // Null state lives only in m_base, so a default struct's null state depends on the base's
      // default.
      get { return m_base.IsNull; }
    }

    #region Object Members
    /// <summary>
    /// Returns a string representation of this iDB2DecFloat34.
    /// </summary>
    /// <returns>A string representation of this iDB2DecFloat34</returns>
    public override String ToString()
    {
      //Return the base's ToString
      return m_base.ToString();
    }
    #endregion Object Members

    #region Conversion Operators and Functions

    /// <summary>
    /// Casts from a decimal to an iDB2DecFloat34. Will automatically convert a decimal to an
    /// iDB2DecFloat34 containing the same value.
    /// </summary>
    /// <param name="i">The decimal to convert to an iDB2DecFloat34</param>
    /// <returns>A new iDB2DecFloat34 containing the same value</returns>
    public static implicit operator iDB2DecFloat34(decimal i)
    {
      // Any decimal converts implicitly and never produces Null.
      return new iDB2DecFloat34(i);
    }

    /// <summary>
    /// Casts from iDB2DecFloat34 to a decimal.  Will automatically convert an iDB2DecFloat34 to a
    /// decimal containing the same value.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a decimal</param>
    /// <returns>A new decimal containing the same value</returns>
    public static implicit operator decimal(iDB2DecFloat34 i)
    {
      // This conversion is implicit yet throws on Null.
      return i.Value;
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to a string.  Will automatically convert an iDB2DecFloat34 to a
    /// string representing the same value.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a string</param>
    /// <returns>A new string representing the same value</returns>
    public static implicit operator string(iDB2DecFloat34 i)
    {
      // This reads ToString, not Value, so a Null converts to text without throwing.
      return i.ToString();
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to a short.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a short</param>
    /// <returns>A new short containing the same value</returns>
    public static explicit operator short(iDB2DecFloat34 i)
    {
      // This rounds half to even and throws OverflowException outside the Int16 range.
      return System.Convert.ToInt16(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to an int.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an int</param>
    /// <returns>A new int containing the same value</returns>
    public static explicit operator int(iDB2DecFloat34 i)
    {
      // This rounds half to even and throws OverflowException outside the Int32 range.
      return System.Convert.ToInt32(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to a long.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a long</param>
    /// <returns>A new long containing the same value</returns>
    public static explicit operator long(iDB2DecFloat34 i)
    {
      // This rounds half to even and throws OverflowException outside the Int64 range.
      return System.Convert.ToInt64(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to a float.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a float</param>
    /// <returns>A new float containing the same value</returns>
    public static explicit operator float(iDB2DecFloat34 i)
    {
      // DECFLOAT(34) reaches about 1E+6145, far past decimal. Values the base marks as not fitting
      // are converted from their text.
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
    /// Casts from an iDB2DecFloat34 to a double.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to a double</param>
    /// <returns>A new double containing the same value</returns>
    public static explicit operator double(iDB2DecFloat34 i)
    {
      // Magnitudes beyond the double range can only reach this through the string path, where the
      // current culture is used to parse.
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
    /// Casts from an iDB2DecFloat34 to an iDB2Integer.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2Integer</param>
    /// <returns>A new iDB2Integer containing the same value</returns>
    public static explicit operator iDB2Integer(iDB2DecFloat34 i)
    {
      // This is not split on fit: values outside the decimal range depend on what Value does for
      // them.
      return new iDB2Integer(System.Convert.ToInt32(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to an iDB2BigInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2BigInt</param>
    /// <returns>A new iDB2BigInt containing the same value</returns>
    public static explicit operator iDB2BigInt(iDB2DecFloat34 i)
    {
      // Rounds half to even into the Int64 range.
      return new iDB2BigInt(System.Convert.ToInt64(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to an iDB2SmallInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2SmallInt</param>
    /// <returns>A new iDB2SmallInt containing the same value</returns>
    public static explicit operator iDB2SmallInt(iDB2DecFloat34 i)
    {
      // Rounds half to even into the Int16 range.
      return new iDB2SmallInt(System.Convert.ToInt16(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to an iDB2Decimal.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2Decimal</param>
    /// <returns>A new iDB2Decimal containing the same value</returns>
    public static explicit operator iDB2Decimal(iDB2DecFloat34 i)
    {
      // Values too large for a decimal are passed as text, and iDB2Decimal decides whether to
      // accept them.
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
    /// Casts from an iDB2DecFloat34 to an iDB2Numeric.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2Numeric</param>
    /// <returns>A new iDB2Numeric containing the same value</returns>
    public static explicit operator iDB2Numeric(iDB2DecFloat34 i)
    {
      // Large values are passed to iDB2Numeric as text, the same way as for iDB2Decimal.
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
    /// Casts from an iDB2DecFloat34 to an iDB2DecFloat16.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2DecFloat16</param>
    /// <returns>A new iDB2DecFloat16 containing the same value</returns>
    public static explicit operator iDB2DecFloat16(iDB2DecFloat34 i)
    {
      // Narrowing from 34 to 16 digits is delegated to the iDB2DecFloat16 constructors. The text
      // path carries magnitudes beyond the decimal range, such as 1E+300.
      if (i.m_base.m_valueFitsIntoDecimal)
      {
        return new iDB2DecFloat16(i.Value);
      }
      else
      {
        //Value can not fit into a Decimal, so convert to an iDB2DecFloat16 from a string.
        return new iDB2DecFloat16(i.ToString());
      }
    }

    /// <summary>
    /// Casts from an iDB2DecFloat34 to an iDB2Real.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2Real</param>
    /// <returns>A new iDB2Real containing the same value</returns>
    public static explicit operator iDB2Real(iDB2DecFloat34 i)
    {
      // Values beyond the decimal range are converted from text; precision drops to about 7 digits
      // either way.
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
    /// Casts from an iDB2DecFloat34 to an iDB2Double.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2DecFloat34 to convert to an iDB2Double</param>
    /// <returns>A new iDB2Double containing the same value</returns>
    public static explicit operator iDB2Double(iDB2DecFloat34 i)
    {
      // Values outside the decimal range are built with the iDB2Double string constructor.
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
    /// Returns the base for this iDB2DecFloat34.  This is used to perform the proper
    /// conversions from the raw value in the base to the proper Decimal.
    /// </summary>
    /// <returns>This iDB2DecFloat34's iDB2DecFloat structure.</returns>
    internal iDB2DecFloat GetBase()
    {
      // This exposes the shared structure for internal conversions that need more than the decimal
      // Value.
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
        // A null reference is refused here, unlike a Null iDB2DecFloat34, which has a defined
        // order.
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }

      //If the type of val passed in is not of type iDB2DecFloat34, throw an exception
      //as we only know how to compare 2 iDB2DecFloat34's.
      if (obj.GetType() != typeof(iDB2DecFloat34))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2DecFloat34 object.");
        // An exact type match is required, so an iDB2DecFloat16 or a boxed decimal is rejected.
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2DecFloat34).ToString()), "obj");
      }

      // Null sorts before every value and two Nulls compare equal, so the base comparison only
      // sees non-null operands.
      if (this.IsNull)
      {
        //If the value being passed in is not Null, return -1 as we are smaller since we are Null
        //Else return 0 as we are Null and obj is also null so we are all the same.
        iDB2DecFloat34 valToCompare = (iDB2DecFloat34)obj;
        // Returns 0 for Null against Null and -1 for Null against a value.
        return valToCompare.IsNull ? 0 : -1;
      }
      else if (((iDB2DecFloat34)obj).IsNull)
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
    /// Determines whether the specified Object is equal to the Current iDB2DecFloat34.
    /// </summary>
    /// <param name="obj">The Object to compare with the current iDB2DecFloat34.</param>
    /// <returns>true if the specified Object is equal to the Current iDB2DecFloat34; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
      //Check that the value we got passed in is not null and is an iDB2DecFloat34
      if ((obj == null) || (obj.GetType() != typeof(iDB2DecFloat34)))
      {
        // Equals returns false instead of throwing for null or a foreign type.
        return false;
      }
      else
      {
        //Do the check
        return this.CompareTo((iDB2DecFloat34)obj) == 0;
      }
    }

    /// <summary>
    /// Returns true if x == y.  Checks for Nulls as well.
    /// </summary>
    /// <param name="x">A column which to compare</param>
    /// <param name="y">A column which to compare with</param>
    public static bool operator ==(iDB2DecFloat34 x, iDB2DecFloat34 y)
    {
      //Check for Nulls in both x and y and return true if both Null
      if (x.IsNull && y.IsNull)
      {
        // Two Nulls are equal, consistent with CompareTo returning 0.
        return true;
      }
      //Check for Null in x or y, but not both.  Return false is only one is null
      else if (x.IsNull || y.IsNull)
      {
        // Exactly one Null operand gives false before CompareTo is reached.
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
    public static bool operator !=(iDB2DecFloat34 x, iDB2DecFloat34 y)
    {
      //Check for Nulls in both x and y and return false if both Null.
      //CompareTo would return that they are equal, but we are doing a !=,
      //so we need to return false
      if (x.IsNull && y.IsNull)
      {
        // This must stay the inverse of ==, so two Nulls return false.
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
        // Null returns a fixed 0 without reading the base, so hashing a Null never throws.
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
    /// Private construction of iDB2DecFloat34 object if we are null.
    /// </summary>
    private iDB2DecFloat34(bool isNull)
    {
      // The flag is forwarded to the base, together with the 34-digit tag, and the base records
      // the null state.
      m_base = new iDB2DecFloat(isNull, iDB2DbType.iDB2DecFloat34);
    }

  }
}
