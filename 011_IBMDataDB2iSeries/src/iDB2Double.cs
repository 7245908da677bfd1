namespace IBM.Data.DB2.iSeries
{
  ///************************************************************************** 
  /// <summary>
  /// iDB2Double is an iDB2Double type conforming to iSeriesSQL types.  It is 
  /// functionally equivalent to the double type but adds code to conform to 
  /// iSeriesSQL types.
  /// </summary>
  ///***************************************************************************
  public struct iDB2Double : IiDB2Nullable, System.IComparable
  {

    /// <summary>A value of iDB2Double that is Null.</summary>
    public static readonly iDB2Double Null = new iDB2Double(true);

    /// <summary>The max value for iDB2Double.</summary>
    public static readonly iDB2Double MaxValue = new iDB2Double(1.7976931348623157E+308);

    /// <summary>The min value for iDB2Double.</summary>
    public static readonly iDB2Double MinValue = new iDB2Double(-1.7976931348623157E+308);

    /// <summary>The value zero for iDB2Double.</summary>
    public static readonly iDB2Double Zero = new iDB2Double(0.0);

    //m_notNull is used to test if the iDB2Double is null
    bool m_notNull;

    //This is the real value stored by the iDB2Double object.  Everything else is a 
    //method or property to access m_value.
    double m_value;


    /// <summary>
    /// Constructor for iDB2Double
    /// </summary>
    /// <param name="strValue">String containing the value</param>
    public iDB2Double(string strValue)
    {
      // A null string yields a Null instance instead of an exception. Any other string goes
      // through double.Parse with the current culture, so malformed text throws there.
      if (strValue != null)
      {
        //Change to double
        m_value = double.Parse(strValue);
        // Only a successfully parsed string marks the instance as holding a value.
        m_notNull = true;
      }
      else
      {
        //Is null
        m_value = 0;
        // The zero stored here is never exposed, because Value throws while m_notNull is false.
        m_notNull = false;
      }
    }

    /// <summary>
    /// Constructor for iDB2Double
    /// </summary>
    /// <param name="dblValue">The double value assigned</param>
    public iDB2Double(double dblValue)
    {
      // Every double is accepted as a value, including NaN and the infinities; only the private
      // constructor or a null string produces Null.
      m_value = dblValue;
      m_notNull = true;
    }

    /// <summary>
    /// This is reached only through the static Null field; true gives a Null instance and false
    /// gives a non-null zero.
    /// </summary>
    private iDB2Double(bool isNull)
    {
      //If we are a Null value, set m_notNull to false.
      m_value = 0;

      // The flag is stored inverted so that default(iDB2Double) and new iDB2Double() come out as
      // Null, since a bool field defaults to false.
      m_notNull = !isNull;
    }


    /// <summary>
    /// Returns the double value for this iDB2Double.  Throws a NullValueException
    /// if the value is null.
    /// </summary>
    /// <exception cref="iDB2NullValueException">If value is Null</exception>
    public double Value
    {
      // Every conversion operator below reads through this getter, so converting a Null instance
      // to anything throws iDB2NullValueException.
      get
      {
        //Check for null.  Throw iSeriesNullValueException if Null.
        if (m_notNull)
          return m_value;
        else
          throw new iDB2NullValueException("iDB2Double");
      }
    }

    /// <summary>
    /// Returns whether the iDB2Double is a Null value or not.
    /// </summary>
    public bool IsNull
    {
      // Null reports as true here while the hidden m_value stays 0.
      get { return !m_notNull; }
    }


    /// <summary>
    /// Returns a string representation of this iDB2Double.
    /// </summary>
    /// <returns>A string representation of this iDB2Double</returns>
    public override System.String ToString()
    {
      // A Null instance prints the literal text "Null" rather than throwing, so ToString is always
      // safe to call for display.
      if (m_notNull)
        return m_value.ToString();
      else
        return "Null";
    }

    /// <summary>
    /// Casts from a double to an iDB2Double. Will automatically convert a double to an
    /// iDB2Double containing the same value.
    /// </summary>
    /// <param name="i">The double to convert to an iDB2Double</param>
    /// <returns>A new iDB2Double containing the same value</returns>
    public static implicit operator iDB2Double(double i)
    {
      // This conversion never produces Null; a Null has to be assigned from the static Null field.
      return new iDB2Double(i);
    }

    /// <summary>
    /// Casts from iDB2Double to a double.  Will automatically convert an iDB2Double to a
    /// double containing the same value.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to a double</param>
    /// <returns>A new double containing the same value</returns>
    public static implicit operator double(iDB2Double i)
    {
      // Although this conversion is implicit, it throws iDB2NullValueException when the source is
      // Null.
      return i.Value;
    }

    /// <summary>
    /// Casts from an iDB2Double to a short.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to a short</param>
    /// <returns>A new short containing the same value</returns>
    public static explicit operator short(iDB2Double i)
    {
      // Convert.ToInt16 rounds to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4.
      // Values outside -32768 to 32767, and NaN, throw OverflowException.
      return System.Convert.ToInt16(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2Double to an int.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an int</param>
    /// <returns>A new int containing the same value</returns>
    public static explicit operator int(iDB2Double i)
    {
      // This rounds half to even in the same way, and throws OverflowException outside the Int32
      // range.
      return System.Convert.ToInt32(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2Double to a long.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to a long</param>
    /// <returns>A new long containing the same value</returns>
    public static explicit operator long(iDB2Double i)
    {
      // This rounds half to even, and throws OverflowException outside the Int64 range.
      return System.Convert.ToInt64(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2Double to a decimal.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to a decimal</param>
    /// <returns>A new decimal containing the same value</returns>
    public static explicit operator decimal(iDB2Double i)
    {
      // Convert.ToDecimal throws OverflowException beyond about ±7.9E+28, so MaxValue and MinValue
      // cannot be cast. The result is rounded to at most 15 significant digits.
      return System.Convert.ToDecimal(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2Double to a float.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to a float</param>
    /// <returns>A new float containing the same value</returns>
    public static explicit operator float(iDB2Double i)
    {
      // Narrowing to float does not throw; magnitudes above about 3.4E+38 become infinity, and
      // precision drops to about 7 digits.
      return System.Convert.ToSingle(i.Value);
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2Integer.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2Integer</param>
    /// <returns>A new iDB2Integer containing the same value</returns>
    public static explicit operator iDB2Integer(iDB2Double i)
    {
      // The value is rounded half to even before it is wrapped, and the result is never Null.
      return new iDB2Integer(System.Convert.ToInt32(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2BigInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2BigInt</param>
    /// <returns>A new iDB2BigInt containing the same value</returns>
    public static explicit operator iDB2BigInt(iDB2Double i)
    {
      // The value is rounded half to even into the Int64 range before it is wrapped.
      return new iDB2BigInt(System.Convert.ToInt64(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2SmallInt.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2SmallInt</param>
    /// <returns>A new iDB2SmallInt containing the same value</returns>
    public static explicit operator iDB2SmallInt(iDB2Double i)
    {
      // The value is rounded half to even and must fit in Int16, or OverflowException is thrown.
      return new iDB2SmallInt(System.Convert.ToInt16(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2Decimal.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2Decimal</param>
    /// <returns>A new iDB2Decimal containing the same value</returns>
    public static explicit operator iDB2Decimal(iDB2Double i)
    {
      // This is limited by the decimal range, so large doubles throw OverflowException before the
      // iDB2Decimal is built.
      return new iDB2Decimal(System.Convert.ToDecimal(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2Numeric.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2Numeric</param>
    /// <returns>A new iDB2Numeric containing the same value</returns>
    public static explicit operator iDB2Numeric(iDB2Double i)
    {
      // The same decimal range limit applies here as for iDB2Decimal.
      return new iDB2Numeric(System.Convert.ToDecimal(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2DecFloat16.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2DecFloat16</param>
    /// <returns>A new iDB2DecFloat16 containing the same value</returns>
    public static explicit operator iDB2DecFloat16(iDB2Double i)
    {
      // The value passes through decimal first, so doubles beyond the decimal range throw even
      // though DECFLOAT(16) could hold them.
      return new iDB2DecFloat16(System.Convert.ToDecimal(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2DecFloat34.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2DecFloat34</param>
    /// <returns>A new iDB2DecFloat34 containing the same value</returns>
    public static explicit operator iDB2DecFloat34(iDB2Double i)
    {
      // The decimal step limits the range here as well, far below what DECFLOAT(34) allows.
      return new iDB2DecFloat34(System.Convert.ToDecimal(i.Value));
    }

    /// <summary>
    /// Casts from an iDB2Double to an iDB2Real.  Will convert if possible, otherwise
    /// an exception will be thrown.
    /// </summary>
    /// <param name="i">The iDB2Double to convert to an iDB2Real</param>
    /// <returns>A new iDB2Real containing the same value</returns>
    public static explicit operator iDB2Real(iDB2Double i)
    {
      // Like the float cast, out-of-range values become infinity instead of throwing.
      return new iDB2Real(System.Convert.ToSingle(i.Value));
    }

    #region IComparable members

    /// <summary>
    /// CompareTo a given obj.
    /// </summary>
    public int CompareTo(object obj)
    {
      //If the value passed in is null, throw an exception stating we can't
      //compare a null value.
      if (obj == null)
      {
        // A null reference is rejected here. This differs from a Null iDB2Double, which is ordered
        // normally further down.
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }

      //If the object is not an iDB2Double object, throw an exception stating we can only
      //compare against an iDB2Double object.
      if (obj.GetType() != typeof(iDB2Double))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Double object.");
        // Only an exact iDB2Double match is allowed, so a boxed double or any other numeric type
        // is rejected with ArgumentException.
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Double).ToString()), "obj");
      }

      // The ordering rule is that Null sorts before every non-null value and two Nulls compare
      // equal. This lets Null instances sort without throwing.
      if (!m_notNull)
      {
        //If obj is null, return 0, else -1
        iDB2Double valToCompare = (iDB2Double)obj;
        // Returns 0 for Null against Null and -1 for Null against a value.
        return valToCompare.IsNull ? 0 : -1;
      }
      else if (((iDB2Double)obj).IsNull)
      {
        //If the base value is not null and the val to compare is, return 1.
        return 1;
      }
      else
      {
        //We know neither are null, so do the compare.
        return m_value.CompareTo(((iDB2Double)obj).Value);
      }
    }
    #endregion IComparable members

    #region Equality Checks

    /// <summary>
    /// Determines whether the specified Object is equal to the Current iDB2Double.
    /// </summary>
    /// <param name="obj">The Object to compare with the current iDB2Double</param>
    /// <returns>true if the specified Object is equal to the Current iDB2Double; otherwise, false</returns>
    public override bool Equals(object obj)
    {
      //Check that the value we got passed in is not null and is an iDB2Double object
      if ((obj == null) || (obj.GetType() != typeof(iDB2Double)))
      {
        // Equals answers false for a null reference or a foreign type, where CompareTo would
        // throw.
        return false;
      }
      else {
        //Do the check
        return this.CompareTo(obj) == 0;
      }
    }

    /// <summary>
    /// Returns true if x == y.  Checks for NULLs as well.
    /// </summary>
    /// <param name="x">A column which to compare</param>
    /// <param name="y">A column which to compare with</param>
    public static bool operator ==(iDB2Double x, iDB2Double y)
    {
      //Check for Nulls in both x and y and return true if both Null
      if (x.IsNull && y.IsNull)
      {
        // Two Null operands are treated as equal, matching CompareTo, so Null == iDB2Double.Null
        // is the reliable test.
        return true;
      }
      //Check for Null in x or y, but not both.  Return false is only one is null
      else if (x.IsNull || y.IsNull)
      {
        // Exactly one Null operand means the values are unequal. The order of checks matters
        // because CompareTo is only reached when both operands hold values.
        return false;
      }
      else
      {
        //x and y are both not Null, so do a CompareTo
        return x.CompareTo(y) == 0;
      }
    }

    /// <summary>
    /// Returns true if x != y 
    /// </summary>
    /// <param name="x">An item which to compare</param>
    /// <param name="y">An item which to compare with</param>
    public static bool operator !=(iDB2Double x, iDB2Double y)
    {
      //Check for Nulls in both x and y and return false if both Null.
      //CompareTo would return that they are equal, but we are doing a !=,
      //so we need to return false
      if (x.IsNull && y.IsNull)
      {
        // This must stay the exact inverse of ==, so two Nulls are not unequal.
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
      // A Null instance hashes like Zero because its hidden value is 0. This is allowed, since
      // hashes only have to agree for equal values.
      return m_value.GetHashCode();
    }

    #endregion Equality Checks
  }
}
