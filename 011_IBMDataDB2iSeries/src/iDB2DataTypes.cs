namespace  IBM.Data.DB2.iSeries
{
  using System;
  using System.Runtime;

  /// <summary>
  /// Represents a 64-bit integer (long) that can be null.
  /// </summary>
  public struct iDB2BigInt : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The flag is stored as "not null" so that default(iDB2BigInt), with every field false, is a
    /// null value.
    /// </summary>
    private bool m_notNull;
    private Int64 m_value;

    // constructor for not null values
    /// <summary>
    /// iDB2BigInt Constructor
    /// </summary>
    /// <param name="int64Value">Int64 or long value</param>
    public iDB2BigInt(Int64 int64Value)
    {
      m_value = int64Value;
      m_notNull = true;
    }

    /// <summary>
    /// iDB2BigInt Constructor
    /// </summary>
    /// <param name="strValue">String value</param>
    public iDB2BigInt(string strValue)
    {
      if (strValue != null)
      {
        m_notNull = true;
        // Int64.Parse throws on empty, non-numeric or out-of-range text; only a null string
        // produces a null value.
        m_value = Int64.Parse(strValue);
      }
      else
      {
        m_notNull = false;
        m_value = 0;
      }
    }

    // This private constructor sets this structure to the NULL value.

    private iDB2BigInt(bool isNull)
    {
      m_value = 0;
      // Passing true yields the null value; only the static Null field uses this constructor.
      m_notNull = !isNull;
    }

    // This property returns the contents of this structure.  This property can
    //  throw an iDB2NullValueException Exception if the caller is trying to access
    //  the contents of a structure that's set to null.

    /// <summary>
    /// Property Value. 
    /// </summary>
    /// <remarks>
    /// If value is null, then throw iDB2NullValueException, 
    /// else return value.
    /// </remarks>
    public Int64 Value
    {
      get
      {
        if (m_notNull)
          return m_value;
        // Reading Value on a null instance always throws, so every cast operator below that reads
        // Value throws on null as well.
        throw new iDB2NullValueException("iDB2BigInt");
      }
    }

    // This property specifies whether this structure is null or not.  
    /// <summary>
    /// Property IsNull. 
    /// </summary>
    /// <remarks>
    /// If m_notNull is false, then true, else false.
    /// </remarks>
    public bool IsNull
    {
      get
      {
        // If m_notNull is false, then this structure IS null, so return true.
        // If m_notNull is true, then this structure is NOT null, so return false.
        return !m_notNull;
      }
    }

    /// <summary>Display the struct in a user friendly way</summary>
    // This method returns a string representation of this structure.
    public override string ToString()
    {
      // If this structure is null, return "Null", else return the string
      //   representation of the integer contained in this structure.
      if (!m_notNull)
        return "Null";

      return m_value.ToString();
    }

    ///////////////////////////////////////////////////////////////////////////
    // PUBLIC CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Casting operator from iDB2BigInt to Int64
    /// </summary>
    public static implicit operator Int64(iDB2BigInt i) {return i.Value;}

    /// <summary>
    /// Casting operator from Int64 to iDB2BigInt
    /// </summary>
    public static implicit operator iDB2BigInt(Int64 i) {return new iDB2BigInt(i);}


    /// <summary>
    /// Casting operator from iDB2BigInt to Int16
    /// </summary>
    public static explicit operator Int16(iDB2BigInt i){return (Convert.ToInt16(i.Value));}

    /// <summary>
    /// Casting operator from iDB2BigInt to Int32
    /// </summary>
    public static explicit operator Int32(iDB2BigInt i){return(Convert.ToInt32(i.Value));}

    /// <summary>
    /// Casting operator from iDB2BigInt to Decimal
    /// </summary>
    public static explicit operator Decimal(iDB2BigInt i){return(Convert.ToDecimal(i.Value));} 

    /// <summary>
    /// Casting operator from iDB2BigInt to Single
    /// </summary>
    public static explicit operator Single(iDB2BigInt i){return(Convert.ToSingle(i.Value));}

    /// <summary>
    /// Casting operator from iDB2BigInt to Double
    /// </summary>
    public static explicit operator Double(iDB2BigInt i){return(Convert.ToDouble(i.Value));}

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2Integer
    /// </summary>
    public static explicit operator iDB2Integer(iDB2BigInt i) {return new iDB2Integer(Convert.ToInt32(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2SmallInt
    /// </summary>
    public static explicit operator iDB2SmallInt(iDB2BigInt i) { return new iDB2SmallInt(Convert.ToInt16(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2Decimal
    /// </summary>
    public static explicit operator iDB2Decimal(iDB2BigInt i) { return new iDB2Decimal(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2Numeric
    /// </summary>
    public static explicit operator iDB2Numeric(iDB2BigInt i) { return new iDB2Numeric(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2DecFloat16
    /// </summary>
    public static explicit operator iDB2DecFloat16(iDB2BigInt i) { return new iDB2DecFloat16(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2DecFloat34
    /// </summary>
    public static explicit operator iDB2DecFloat34(iDB2BigInt i) { return new iDB2DecFloat34(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2Real
    /// </summary>
    public static explicit operator iDB2Real(iDB2BigInt i) { return new iDB2Real(Convert.ToSingle(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2BigInt to iDB2Double
    /// </summary>
    public static explicit operator iDB2Double(iDB2BigInt i) { return new iDB2Double(Convert.ToDouble(i.Value)); }

    ///////////////////////////////////////////////////////////////////////////
    // END CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////


    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>an integer less than 0 if x&lt;y, 0 if x==y, or an integer greater than 0 if x&gt;y</returns>
    public int CompareTo(Object obj)
    {
      // A null reference is rejected, but a boxed instance whose IsNull is true is accepted and
      // ordered below.
      if (obj == null) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        }
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }
        

      if (obj.GetType() != typeof(iDB2BigInt)) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "Object is not an iDB2BigInt object.");
        }
        throw new ArgumentException(
                       MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2BigInt).ToString()), 
                       "obj");
      }
      
      // Null sorts before any non-null value, and two nulls compare equal. For example,
      // Null.CompareTo(Zero) is -1 and Zero.CompareTo(Null) is 1.
      if (!m_notNull)
      {
        // This instance is Null
        iDB2BigInt x = (iDB2BigInt)obj;
        if (x.IsNull)
          return 0;
        // Can't compare to a null value...always less than a not null value.
        return -1;
      }

      iDB2BigInt temp = (iDB2BigInt)obj;
      if (temp.IsNull)
        return 1;
      // Can't compare to a null value...always less than a not null value.

      return m_value.CompareTo(((iDB2BigInt)obj).Value);
    }

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>true if x==y, else false</returns>
    public override Boolean Equals(Object obj)
    {
      // A different type returns false here rather than letting CompareTo throw.
      if ((obj == null) || (obj.GetType() != typeof(iDB2BigInt)))
        return false;
      return CompareTo(obj) == 0;
    }

    // This method is used in user code to compare two iDB2BigInt.  

    /// <summary>
    /// Equality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x==y, else false</returns>
    public static Boolean operator == (iDB2BigInt x, iDB2BigInt y)
    {
      // The null checks come first because CompareTo would otherwise decide the result; two nulls
      // are equal and a null never equals a value.
      if (x.IsNull && y.IsNull)
        return true;
      if (x.IsNull || y.IsNull)
        return false;
      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Inequality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x!=y, else false</returns>
    public static Boolean operator != (iDB2BigInt x, iDB2BigInt y)
    {
      if (x.IsNull && y.IsNull)
        return false;
      if (x.IsNull || y.IsNull)
        return true;
      return !(x.CompareTo(y) == 0);
    }

    // This method is necessary for the comparison
    /// <summary>Required since we're overriding Equals().  See .NET Docs for details</summary>
    public override int GetHashCode() { return m_value.GetHashCode(); }

    // This static field is read-only, it cannot be modified by user code.

    /// <summary>The null value of an iDB2BigInt</summary>
    public static readonly iDB2BigInt Null = new iDB2BigInt(true);

    /// <summary>The maximum value of an iDB2BigInt</summary>
    public static readonly iDB2BigInt MaxValue = new iDB2BigInt(0x7FFFFFFFFFFFFFFF);

    /// <summary>The minimum value of an iDB2BigInt</summary>
    public static readonly iDB2BigInt MinValue = new iDB2BigInt(unchecked(((Int64)0x8000000000000000)));

    /// <summary>The zero value of an iDB2BigInt</summary>
    public static readonly iDB2BigInt Zero = new iDB2BigInt(0);
  }

  /// <summary>
  /// Represents a 32-bit integer that can be null.
  /// </summary>
  public struct iDB2Integer : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The flag is stored as "not null" so that default(iDB2Integer) is a null value.
    /// </summary>
    private bool m_notNull;
    private Int32 m_value;

    // constructor for not null values

    /// <summary>
    /// iDB2Integer Constructor
    /// </summary>
    /// <param name="intValue">int value</param>
    public iDB2Integer(int intValue)
    {
      m_value = intValue;
      m_notNull = true;
    }

    /// <summary>
    /// iDB2Integer Constructor
    /// </summary>
    /// <param name="strValue">string value</param>
    public iDB2Integer(string strValue)
    {
      if (strValue != null)
      {
        m_notNull = true;
        // Int32.Parse throws on empty, non-numeric or out-of-range text; only a null string
        // produces a null value.
        m_value = System.Int32.Parse(strValue);
      }
      else
      {
        m_notNull = false;
        m_value = 0;
      }
    }

    // This private constructor sets this structure to the NULL value.

    private iDB2Integer(bool isNull)
    {
      m_value = 0;
      m_notNull = !isNull;
    }

    // This property returns the contents of this structure.  This property can
    //  throw an iDB2NullValueException Exception if the caller is trying to access
    //  the contents of a structure that's set to null.

    /// <summary>
    /// Property Value. 
    /// </summary>
    /// <remarks>
    /// If value is null, then throw iDB2NullValueException, 
    /// else return value.
    /// </remarks>
    public Int32 Value
    {
      get
      {
        if (m_notNull)
          return m_value;
        // Reading Value on a null instance always throws, so every cast operator below that reads
        // Value throws on null as well.
        throw new iDB2NullValueException("iDB2Integer");
      }
    }

    // This property specifies whether this structure is null or not.  

    /// <summary>
    /// Property IsNull. 
    /// </summary>
    /// <remarks>
    /// If m_notNull is false, then true, else false.
    /// </remarks>
    public bool IsNull
    {
      get
      {
        // If m_notNull is false, then this structure IS null, so return true.
        // If m_notNull is true, then this structure is NOT null, so return false.
        return !m_notNull;
      }
    }


    /// <summary>Display the struct in a user friendly way</summary>
    // This method returns a string representation of this structure.
    public override string ToString()
    {
      // If this structure is null, return "Null", else return the string
      //   representation of the integer contained in this structure.
      if (!m_notNull)
        return "Null";
      return m_value.ToString();
    }


    ///////////////////////////////////////////////////////////////////////////
    // PUBLIC CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Casting operator from Int32 to iDB2Integer
    /// </summary>
    public static implicit operator iDB2Integer(Int32 i) { return new iDB2Integer(i); }
  
    /// <summary>
    /// Casting operator from iDB2Integer to Int32
    /// </summary>
    public static implicit operator Int32(iDB2Integer i) { return i.Value; }

    /// <summary>
    /// Casting operator from iDB2Integer to Int16
    /// </summary>
    public static explicit operator Int16(iDB2Integer i) {return (Convert.ToInt16(i.Value));}

    /// <summary>
    /// Casting operator from iDB2Integer to Int64
    /// </summary>
    public static explicit operator Int64(iDB2Integer i) {return(Convert.ToInt64(i.Value));}

    /// <summary>
    /// Casting operator from iDB2Integer to Decimal
    /// </summary>
    public static explicit operator Decimal(iDB2Integer i) {return(Convert.ToDecimal(i.Value));}

    /// <summary>
    /// Casting operator from iDB2Integer to Single
    /// </summary>
    public static explicit operator Single(iDB2Integer i) {return(Convert.ToSingle(i.Value));}

    /// <summary>
    /// Casting operator from iDB2Integer to Double
    /// </summary>
    public static explicit operator Double(iDB2Integer i) {return(Convert.ToDouble(i.Value));}

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2BigInt
    /// </summary>
    public static explicit operator iDB2BigInt(iDB2Integer i) {return new iDB2BigInt(Convert.ToInt64(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2SmallInt
    /// </summary>
    public static explicit operator iDB2SmallInt(iDB2Integer i) { return new iDB2SmallInt(Convert.ToInt16(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2Decimal
    /// </summary>
    public static explicit operator iDB2Decimal(iDB2Integer i) { return new iDB2Decimal(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2Numeric
    /// </summary>
    public static explicit operator iDB2Numeric(iDB2Integer i) { return new iDB2Numeric(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2DecFloat16
    /// </summary>
    public static explicit operator iDB2DecFloat16(iDB2Integer i) { return new iDB2DecFloat16(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2DecFloat34
    /// </summary>
    public static explicit operator iDB2DecFloat34(iDB2Integer i) { return new iDB2DecFloat34(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2Real
    /// </summary>
    public static explicit operator iDB2Real(iDB2Integer i) { return new iDB2Real(Convert.ToSingle(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2Integer to iDB2Double
    /// </summary>
    public static explicit operator iDB2Double(iDB2Integer i) { return new iDB2Double(Convert.ToDouble(i.Value)); }
    ///////////////////////////////////////////////////////////////////////////
    // END CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>an integer less than 0 if x&lt;y, 0 if x==y, or an integer greater than 0 if x&gt;y</returns>
    public int CompareTo(Object obj)
    {
      if (obj == null) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        }
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }
      if (obj.GetType() != typeof(iDB2Integer)) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "Object is not an iDB2Integer object.");
        }
        throw new ArgumentException(
                       MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Integer).ToString()), 
                       "obj");
      }

      // Null sorts before any non-null value, and two nulls compare equal.
      if (!m_notNull)
      {
        // This instance is Null
        iDB2Integer x = (iDB2Integer)obj;
        if (x.IsNull)
          return 0;
        // Can't compare to a null value...always less than a not null value.
        return -1;
      }

      iDB2Integer temp = (iDB2Integer)obj;
      if (temp.IsNull)
        return 1;
      // Can't compare to a null value...always less than a not null value.

      return m_value.CompareTo(((iDB2Integer)obj).Value);
    }

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>true if x==y, else false</returns>
    public override Boolean Equals(Object obj)
    {
      if ((obj == null) || (obj.GetType() != typeof(iDB2Integer)))
        return false;
      return CompareTo(obj) == 0;
    }

    // This method is used in user code to compare two iDB2Integer.  

    /// <summary>
    /// Equality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x==y, else false</returns>
    public static Boolean operator == (iDB2Integer x, iDB2Integer y)
    {
      // Two nulls are equal and a null never equals a value; these checks must run before
      // CompareTo.
      if (x.IsNull && y.IsNull)
        return true;
      if (x.IsNull || y.IsNull)
        return false;
      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Inequality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x!=y, else false</returns>
    public static Boolean operator != (iDB2Integer x, iDB2Integer y)
    {
      if (x.IsNull && y.IsNull)
        return false;
      if (x.IsNull || y.IsNull)
        return true;
      return !(x.CompareTo(y) == 0);
    }

    // This method is necessary for the comparison

    /// <summary>Required since we're overriding Equals().  See .NET Docs for details</summary>
    public override int GetHashCode() { return m_value.GetHashCode(); }

    // This static field is read-only, it cannot be modified by user code.
    
    /// <summary>The null value of an iDB2Integer</summary>
    public static readonly iDB2Integer Null = new iDB2Integer(true);

    /// <summary>The maximum value of an iDB2Integer</summary>
    public static readonly iDB2Integer MaxValue = new iDB2Integer(0x7FFFFFFF);

    /// <summary>The minimum value of an iDB2Integer</summary>
    public static readonly iDB2Integer MinValue = new iDB2Integer(unchecked(((int)0x80000000)));

    /// <summary>The zero value of an iDB2Integer.</summary>
    public static readonly iDB2Integer Zero = new iDB2Integer(0);
  }

  /// <summary>
  /// Represents a 16-bit integer (short) that can be null.
  /// </summary>
  public struct iDB2SmallInt : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The flag is stored as "not null" so that default(iDB2SmallInt) is a null value.
    /// </summary>
    private bool m_notNull;
    private Int16 m_value;

    // constructor for not null values

    /// <summary>
    /// iDB2SmallInt Constructor
    /// </summary>
    /// <param name="int16Value">short or Int16 value</param>
    public iDB2SmallInt(Int16 int16Value)
    {
      m_value = int16Value;
      m_notNull = true;
    }

    /// <summary>
    /// iDB2SmallInt Constructor
    /// </summary>
    /// <param name="strValue">string value</param>
    public iDB2SmallInt(string strValue)
    {
      if (strValue != null)
      {
        m_notNull = true;
        // Int16.Parse throws for text outside -32768..32767, such as "40000", and on empty or
        // non-numeric text.
        m_value = Int16.Parse(strValue);
      }
      else
      {
        m_notNull = false;
        m_value = 0;
      }
    }

    // This private constructor sets this structure to the NULL value.

    private iDB2SmallInt(bool isNull)
    {
      m_value = 0;
      m_notNull = !isNull;
    }

    // This property returns the contents of this structure.  This property can
    //  throw an iDB2NullValueException Exception if the caller is trying to access
    //  the contents of a structure that's set to null.

    /// <summary>
    /// Property Value. 
    /// </summary>
    /// <remarks>
    /// If value is null, then throw iDB2NullValueException, 
    /// else return value.
    /// </remarks>
    public Int16 Value
    {
      get
      {
        if (m_notNull)
          return m_value;
        // Reading Value on a null instance always throws, so every cast operator below that reads
        // Value throws on null as well.
        throw new iDB2NullValueException("iDB2SmallInt");
      }
    }

    // This property specifies whether this structure is null or not.  

    /// <summary>
    /// Property IsNull. 
    /// </summary>
    /// <remarks>
    /// If m_notNull is false, then true, else false.
    /// </remarks>
    public bool IsNull
    {
      get
      {
        // If m_notNull is false, then this structure IS null, so return true.
        // If m_notNull is true, then this structure is NOT null, so return false.
        return !m_notNull;
      }
    }


    /// <summary>Display the struct in a user friendly way</summary>
    // This method returns a string representation of this structure.
    public override string ToString()
    {
      // If this structure is null, return "Null", else return the string
      //   representation of the integer contained in this structure.
      if (!m_notNull)
        return "Null";
      return m_value.ToString();
    }

    ///////////////////////////////////////////////////////////////////////////
    // PUBLIC CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Casting operator from Int16 to iDB2SmallInt
    /// </summary>
    public static implicit operator iDB2SmallInt(Int16 i) {return new iDB2SmallInt(i); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to Int16
    /// </summary>
    public static implicit operator Int16(iDB2SmallInt i) {return i.Value;}

    /// <summary>
    /// Casting operator from iDB2SmallInt to Int32
    /// </summary>
    public static explicit operator Int32(iDB2SmallInt i){return(Convert.ToInt32(i.Value));}

    /// <summary>
    /// Casting operator from iDB2SmallInt to Int64
    /// </summary>
    public static explicit operator Int64(iDB2SmallInt i){return(Convert.ToInt64(i.Value));}

    /// <summary>
    /// Casting operator from iDB2SmallInt to Decimal
    /// </summary>
    public static explicit operator Decimal(iDB2SmallInt i){return(Convert.ToDecimal(i.Value));}

    /// <summary>
    /// Casting operator from iDB2SmallInt to Single
    /// </summary>
    public static explicit operator Single(iDB2SmallInt i){return(Convert.ToSingle(i.Value));}

    /// <summary>
    /// Casting operator from iDB2SmallInt to Double
    /// </summary>
    public static explicit operator Double(iDB2SmallInt i){return(Convert.ToDouble(i.Value));}

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2Integer
    /// </summary>
    public static explicit operator iDB2Integer(iDB2SmallInt i) {return new iDB2Integer(Convert.ToInt32(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2BigInt
    /// </summary>
    public static explicit operator iDB2BigInt(iDB2SmallInt i) {return new iDB2BigInt(Convert.ToInt64(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2Decimal
    /// </summary>
    public static explicit operator iDB2Decimal(iDB2SmallInt i) { return new iDB2Decimal(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2Numeric
    /// </summary>
    public static explicit operator iDB2Numeric(iDB2SmallInt i) { return new iDB2Numeric(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2DecFloat16
    /// </summary>
    public static explicit operator iDB2DecFloat16(iDB2SmallInt i) { return new iDB2DecFloat16(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2DecFloat34
    /// </summary>
    public static explicit operator iDB2DecFloat34(iDB2SmallInt i) { return new iDB2DecFloat34(Convert.ToDecimal(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2Real
    /// </summary>
    public static explicit operator iDB2Real(iDB2SmallInt i) { return new iDB2Real(Convert.ToSingle(i.Value)); }

    /// <summary>
    /// Casting operator from iDB2SmallInt to iDB2Double
    /// </summary>
    public static explicit operator iDB2Double(iDB2SmallInt i) { return new iDB2Double(Convert.ToDouble(i.Value)); }
    ///////////////////////////////////////////////////////////////////////////
    // END CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////


    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>an integer less than 0 if x&lt;y, 0 if x==y, or an integer greater than 0 if x&gt;y</returns>
    public int CompareTo(Object obj)
    {
      if (obj == null) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        }
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      if (obj.GetType() != typeof(iDB2SmallInt)) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "Object is not an iDB2SmallInt object.");
        }
        throw new ArgumentException(
                       MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2SmallInt).ToString()), 
                       "obj");
      }
      
      // Null sorts before any non-null value, and two nulls compare equal.
      if (!m_notNull)
      {
        // This instance is Null
        iDB2SmallInt x = (iDB2SmallInt)obj;
        if (x.IsNull)
          return 0;
        // Can't compare to a null value...always less than a not null value.
        return -1;
      }

      iDB2SmallInt temp = (iDB2SmallInt)obj;
      if (temp.IsNull)
        return 1;
      // Can't compare to a null value...always less than a not null value.

      return m_value.CompareTo(((iDB2SmallInt)obj).Value);
    }

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>true if x==y, else false</returns>
    public override Boolean Equals(Object obj)
    {
      if ((obj == null) || (obj.GetType() != typeof(iDB2SmallInt)))
        return false;
      return CompareTo(obj) == 0;
    }

    // This method is used in user code to compare two iDB2SmallInt.  

    /// <summary>
    /// Equality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x==y, else false</returns>
    public static Boolean operator == (iDB2SmallInt x, iDB2SmallInt y)
    {
      // Two nulls are equal and a null never equals a value; these checks must run before
      // CompareTo.
      if (x.IsNull && y.IsNull)
        return true;
      if (x.IsNull || y.IsNull)
        return false;
      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Inequality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x!=y, else false</returns>
    public static Boolean operator != (iDB2SmallInt x, iDB2SmallInt y)
    {
      if (x.IsNull && y.IsNull)
        return false;
      if (x.IsNull || y.IsNull)
        return true;
      return !(x.CompareTo(y) == 0);
    }

    // This method is necessary for the comparison
    /// <summary>Required since we're overriding Equals().  See .NET Docs for details</summary>
    public override int GetHashCode() { return m_value.GetHashCode(); }

    // This static field is read-only, it cannot be modified by user code.
    
    /// <summary>The null value of an iDB2SmallInt or a Int16 (short)</summary>
    public static readonly iDB2SmallInt Null = new iDB2SmallInt(true);

    /// <summary>The maximum value of an iDB2SmallInt or a Int16 (short)</summary>
    public static readonly iDB2SmallInt MaxValue = new iDB2SmallInt(0x7FFF);

    /// <summary>The minimum value of an iDB2SmallInt or a Int16 (short)</summary>
    public static readonly iDB2SmallInt MinValue = new iDB2SmallInt(unchecked(((short)0x8000)));

    /// <summary>The zero value of an iDB2SmallInt</summary>
    public static readonly iDB2SmallInt Zero = new iDB2SmallInt(0);   
  }

  /// <summary>
  ///  Represents a Boolean (1/0) that can be null.
  /// </summary>
  /// <remarks>
  /// The Value of Null returns false
  /// The Value of True returns true
  /// The Value of False returns false
  /// </remarks>
  public struct iDB2Boolean : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The flag is stored as "not null" so that default(iDB2Boolean) is a null value.
    /// </summary>
    private bool m_notNull;
    private Boolean m_value;

    // constructor for not null values

    /// <summary>
    /// iDB2Boolean Constructor
    /// </summary>
    /// <param name="boolValue">boolean value</param>
    public iDB2Boolean(Boolean boolValue)
    {
      m_value = boolValue;
      m_notNull = true;
    }

    /// <summary>
    /// iDB2Boolean Constructor
    /// </summary>
    /// <param name="strValue">string value</param>
    public iDB2Boolean(string strValue)
    {
      if (strValue != null)
      {
        m_notNull = true;
        string str;
        // ToUpper uses the current culture, so matching is case-insensitive; for example, "yes",
        // "Yes" and "YES" all give true.
        str=strValue.ToUpper();
        // Only the listed spellings are accepted. Surrounding spaces are not trimmed, and anything
        // else, including an empty string, throws a conversion exception.
        if (str.Equals("1"))
          m_value = true;
        else if (str.Equals("T"))
          m_value = true;
        else if (str.Equals("TRUE"))
          m_value = true;
        else if (str.Equals("ON"))
          m_value = true;
        else if (str.Equals("YES"))
          m_value = true;
        else if (str.Equals("Y"))
          m_value = true;
        else if (str.Equals("0"))
          m_value = false;
        else if (str.Equals("F"))
          m_value = false;
        else if (str.Equals("FALSE"))
          m_value = false;
        else if (str.Equals("OFF"))
          m_value = false;
        else if (str.Equals("NO"))
          m_value = false;
        else if (str.Equals("N"))
          m_value = false;
        else
          throw new iDB2ConversionException("NOT BOOLEAN:" + strValue);
      }
      else
      {
        m_notNull = false;
        m_value = false;
      }
    }

    // This private constructor sets this structure to the NULL value.

    private iDB2Boolean(bool isNull, bool isNull2)
    {
      // The second parameter only gives this constructor a signature distinct from the public
      // Boolean one. Nothing shown calls it; Null is built from a null string instead.
      m_value = false;
      m_notNull = !isNull;
    }

    // This property returns the contents of this structure.  This property can
    //  throw an iDB2NullValueException Exception if the caller is trying to access
    //  the contents of a structure that's set to null.

    /// <summary>
    /// Property Value. 
    /// </summary>
    /// <remarks>
    /// If value is null, then throw iDB2NullValueException, 
    /// else return value.
    /// </remarks>
    public Boolean Value
    {
      get
      {
        if (m_notNull)
          return m_value;
        // Reading Value on a null instance always throws, despite the type remarks saying Null
        // returns false.
        throw new iDB2NullValueException("iDB2Boolean");
      }
    }

    // This property specifies whether this structure is null or not.  

    /// <summary>
    /// Property IsNull. 
    /// </summary>
    /// <remarks>
    /// If m_notNull is false, then true, else false.
    /// </remarks>
    public bool IsNull
    {
      get
      {
        // If m_notNull is false, then this structure IS null, so return true.
        // If m_notNull is true, then this structure is NOT null, so return false.
        return !m_notNull;
      }
    }


    /// <summary>Display the struct in a user friendly way</summary>
    // This method returns a string representation of this structure.
    public override string ToString()
    {
      if (!m_notNull)
        return "Null";
      // A non-null value prints as "1" or "0" rather than "True" or "False".
      if (m_value)
        return "1";
      return "0";
    }


    ///////////////////////////////////////////////////////////////////////////
    // PUBLIC CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Casting operator from Boolean to iDB2Boolean
    /// </summary>
    public static implicit operator iDB2Boolean(Boolean i)
    { return new iDB2Boolean(i); }

    /// <summary>
    /// Casting operator from Int16 to iDB2Boolean
    /// </summary>
    public static implicit operator iDB2Boolean(Int16 i) 
    {
        // Any nonzero Int16 maps to true; for example, both 1 and -5 give true.
        if (i == 0)
            return new iDB2Boolean(false);
        else
            return new iDB2Boolean(true);
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to Boolean
    /// </summary>
    public static implicit operator Boolean(iDB2Boolean i) {return i.Value;}
    
    /// <summary>
    /// Casting operator from iDB2Boolean to Int16
    /// </summary>
    public static implicit operator Int16(iDB2Boolean i) 
    {
        // The implicit conversion reads Value, so it throws on null.
        if (i.Value == true)
            return (Convert.ToInt16(1));
        return (Convert.ToInt16(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to Int32
    /// </summary>
    public static explicit operator Int32(iDB2Boolean i)
    {
        if (i.Value == true)
            return (Convert.ToInt32(1));
        return (Convert.ToInt32(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to Int64
    /// </summary>
    public static explicit operator Int64(iDB2Boolean i)
    {
        if (i.Value == true)
            return (Convert.ToInt64(1));
        return (Convert.ToInt64(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to Decimal
    /// </summary>
    public static explicit operator Decimal(iDB2Boolean i)
    {
        if (i.Value == true)
            return (Convert.ToDecimal(1));
        return (Convert.ToDecimal(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to Single
    /// </summary>
    public static explicit operator Single(iDB2Boolean i)
    {
        if (i.Value == true)
            return (Convert.ToSingle(1));
        return (Convert.ToSingle(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to iDB2Integer
    /// </summary>
    public static explicit operator iDB2Integer(iDB2Boolean i) 
    {
        if (i.Value == true)
            return (new iDB2Integer(1));
        return (new iDB2Integer(0));
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to iDB2BigInt
    /// </summary>
    public static explicit operator iDB2BigInt(iDB2Boolean i) 
    {
        if (i.Value == true)
            return new iDB2BigInt(1);
        return new iDB2BigInt(0);
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to iDB2Decimal
    /// </summary>
    public static explicit operator iDB2Decimal(iDB2Boolean i) 
    {
        if (i.Value == true)
            return new iDB2Decimal(1);
        return new iDB2Decimal(0);
    }

    /// <summary>
    /// Casting operator from iDB2Boolean to iDB2Numeric
    /// </summary>
    public static explicit operator iDB2Numeric(iDB2Boolean i) 
    {
        if (i.Value == true)
            return new iDB2Numeric(1);
        return new iDB2Numeric(0);
    }

    ///////////////////////////////////////////////////////////////////////////
    // END CASTING OPERATORS
    ///////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>an integer less than 0 if x&lt;y, 0 if x==y, or an integer greater than 0 if x&gt;y</returns>

    public int CompareTo(Object obj)
    {
      if (obj == null) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        }
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      if (obj.GetType() != typeof(iDB2Boolean)) {
        if (iDB2Trace.Logging) {
          iDB2Trace.Log(this, "Object is not an iDB2Boolean object.");
        }
        throw new ArgumentException(
                       MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Boolean).ToString()), 
                       "obj");
      }
      
      if (!m_notNull)
      {
        // This instance is Null
        iDB2Boolean x = (iDB2Boolean)obj;
        if (x.IsNull)
          return 0;
        // Can't compare to a null value...always less than a not null value.
        return -1;
      }

      iDB2Boolean temp = (iDB2Boolean)obj;
      if (temp.IsNull)
        return 1;
      // Can't compare to a null value...always less than a not null value.

      return m_value.CompareTo(((iDB2Boolean)obj).Value);
    }

    /// <summary>
    /// Compare two objects.
    /// </summary>
    /// <param name="obj">Object to be compared</param>
    /// <returns>true if x==y, else false</returns>
    public override Boolean Equals(Object obj)
    {
      if ((obj == null) || (obj.GetType() != typeof(iDB2Boolean)))
        return false;
      return CompareTo(obj) == 0;
    }

    // This method is used in user code to compare two iDB2Boolean.  

    /// <summary>
    /// Equality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x==y, else false</returns>
    public static Boolean operator == (iDB2Boolean x, iDB2Boolean y)
    {
      // Two nulls are equal and a null never equals a value; these checks must run before
      // CompareTo.
      if (x.IsNull && y.IsNull)
        return true;
      if (x.IsNull || y.IsNull)
        return false;
      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Inequality Operator
    /// </summary>
    /// <param name="x">Left side object</param>
    /// <param name="y">Right side object</param>
    /// <returns>true if x!=y, else false</returns>
    public static Boolean operator != (iDB2Boolean x, iDB2Boolean y)
    {
      if (x.IsNull && y.IsNull)
        return false;
      if (x.IsNull || y.IsNull)
        return true;
      return !(x.CompareTo(y) == 0);
    }

    // This method is necessary for the comparison
    /// <summary>Required since we're overriding Equals().  See .NET Docs for details</summary>
    public override int GetHashCode() { return m_value.GetHashCode(); }

    // This static field is read-only, it cannot be modified by user code.
    
    /// <summary>The null value of an iDB2Boolean</summary>
    public static readonly iDB2Boolean Null = new iDB2Boolean((string)null);

    /// <summary>The value for true of an iDB2Boolean</summary>
    public static readonly iDB2Boolean True = new iDB2Boolean(true);

    /// <summary>The value for false of an iDB2Boolean</summary>
    public static readonly iDB2Boolean False = new iDB2Boolean(false);
  }
}
