using System;

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// This structure is an immutable boxed representation of the DB2 CHAR column type.
	/// The easiest way to think about it is to view it as a Visual Basic <c>String</c>
	/// wrapped up in a class to allow <c>NULL</c> for its value. NULLness can be
	/// verified using the <c>IsNull</c> property and the actual <c>String</c> value is
	/// obtained using the <c>Value</c> property.
	/// </summary>
	public struct iDB2Char : IiDB2Nullable, IComparable
	{
    /// <summary>
    /// The maximum length of an iDB2Char value.
    /// </summary>
    public static readonly int MaxLength = 32766;

    /// <summary>
    /// The maximum length of a nullable iDB2Char value.
    /// </summary>
    public static readonly int MaxLengthNullable = MaxLength-1;

    /// <summary>
    /// Tells whether or not the <c>string</c> referred to by this instance is NULL or not.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// The <c>string</c> referred to by this instance OR <c>NULL</c>.
    /// </summary>
    private string m_value;

    #region Construction
    /// <summary>
    /// Constructs an <c>iDB2Char</c> structure from an actual <c>string</c> value. Note
    /// that passing <c>NULL</c> to this constructor results in an instance whose
    /// <c>IsNull</c> property returns <c>true</c>.
    /// </summary>
    /// <param name="data">The actual <c>string</c> value to construct this instance from.</param>
    public iDB2Char(string data)
    {
      // No length check is made here, so strings longer than MaxLength are accepted. An empty
      // string is a non-null value.
      if(data != null)
      {
        m_value = data;
        m_notNull = true;
      }
      else
      {
        m_value = null;
        m_notNull = false;
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the <c>string</c> held in this structure if this instance is <b>NOT</b>
    /// <c>NULL</c>. If it is <c>NULL</c>, however, an exception will be thrown. Always
    /// use the <c>IsNull</c> property to confirm the existence of a <c>string</c> before
    /// accessing this property.
    /// </summary>
    /// <exception cref="IBM.Data.DB2.iSeries.iDB2NullValueException">Always thrown when accessing this property if the <c>IsNull</c> property returns <c>true</c></exception>
    public string Value
    {
      get
      {
        if(m_notNull)
        {
          // Strings are immutable, so returning the reference cannot change this value.
          return m_value;
        }
        else
        {
          throw new iDB2NullValueException("iDB2Char");
        }
      }
    }
    
    /// <summary>
    /// Tells whether or not this instance contains <c>NULL</c>.
    /// </summary>
    public bool IsNull
    {
      get
      {
        return !m_notNull;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Displays the value of this instance as a <c>string</c> which returns <b>Null</b> if
    /// this structure contains a NULL value.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // An empty string is shown as itself, not as "Null".
      return (!m_notNull || m_value == null) ? "Null" : m_value;
    }
    #endregion

    #region Operators
    /// <summary>
    /// Allows implicit construction of an <c>iDB2Char</c> value from a <c>string</c> value.
    /// </summary>
    /// <param name="i">The <c>string</c> to construct a new <c>iDB2Char</c> from.</param>
    /// <returns>A new <c>iDB2Char</c>.</returns>
    public static implicit operator iDB2Char(string i)
    {
      return new iDB2Char(i);
    }

    /// <summary>
    /// Allows implicit extraction of the <c>string</c> value contained in this instance.
    /// It really doesn't need to be implicit, but it looks nicer that way.
    /// </summary>
    /// <param name="i">The instance referred to on the right side of the <c>string</c> assignment operator.</param>
    /// <returns>The <c>string</c> contained by this instance.</returns>
    /// <exception cref="IBM.Data.DB2.iSeries.iDB2NullValueException">Thrown when the right side of the assignment operator is an <c>iDB2Char</c> instance containing NULL.</exception>
    public static implicit operator string(iDB2Char i)
    {
      // Throws iDB2NullValueException when the value is null, so it never returns a null string.
      return i.Value;
    }

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2VarChar</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2VarChar</c>.</returns>
    public static explicit operator iDB2VarChar(iDB2Char i)
    {
      // Reading Value throws for a null source, so a null never converts into a null target.
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2CharBitData</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2CharBitData</c>.</returns>
    public static explicit operator iDB2CharBitData(iDB2Char i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2VarCharBitData</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2VarCharBitData</c>.</returns>
    public static explicit operator iDB2VarCharBitData(iDB2Char i)
    {
      return new iDB2VarCharBitData(i.Value);
    }    

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2Graphic</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2Graphic</c>.</returns>
    public static explicit operator iDB2Graphic(iDB2Char i)
    {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2VarGraphic</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2VarGraphic</c>.</returns>
    public static explicit operator iDB2VarGraphic(iDB2Char i)
    {
      return new iDB2VarGraphic(i.Value);
    }  

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2Clob</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2Clob</c>.</returns>
    public static explicit operator iDB2Clob(iDB2Char i)
    {
      return new iDB2Clob(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2Char</c> to an <c>iDB2DbClob</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2Char</c> to convert.</param>
    /// <returns>A new <c>iDB2DbClob</c>.</returns>
    public static explicit operator iDB2DbClob(iDB2Char i)
    {
      return new iDB2DbClob(i.Value);
    }
    
    /// <summary>
    /// Compares the current instance with another <c>iDB2Char</c> structure.
    /// </summary>
    /// <param name="obj">The <c>iDB2Char</c> to compare with.</param>
    /// <returns>Zero if the values are the same, otherwise a negative or positive value.</returns>
    public int CompareTo(Object obj)
    {
      if(obj == null)
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        }
        throw new ArgumentException(MPResourceManager.NullCompareValue);
      }

      // The type must match exactly, so a boxed iDB2VarChar is rejected.
      if(obj.GetType() != typeof(iDB2Char))
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "Object is not an iDB2Char object.");
        }
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Char).ToString()), "obj");
      }

      // Null sorts before every non-null value, and two nulls compare equal.
      if(!m_notNull)
      {
        iDB2Char tstChar = (iDB2Char)obj;
        if(tstChar.IsNull)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }

      iDB2Char fm_obj = (iDB2Char)obj;
      if(fm_obj.IsNull)
      {
        return 1;
      }

      // Uses string.CompareTo, which is culture-sensitive for the current culture and is not an
      // ordinal comparison. Trailing blanks are significant, so "A" and "A " differ.
      return m_value.CompareTo(((iDB2Char)obj).Value);
    }

    /// <summary>
    /// Determine if two objects are equal to one another.
    /// </summary>
    /// <param name="obj">The second object to compare this with.</param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      // Returns false instead of throwing for null or a different type.
      if(obj == null || obj.GetType() != typeof(iDB2Char))
      {
        return false;
      }

      return (CompareTo(obj) == 0);
    }

    /// <summary>
    /// Comparison of two values for equality. Includes support for
    /// comparing null values. If both values are null, the equality operator
    /// returns true. If one value is null, it returns false.
    /// </summary>
    /// <param name="x">The first value to be compared.</param>
    /// <param name="y">The second value to be compared.</param>
    /// <returns>True or false.</returns>
    public static bool operator == (iDB2Char x, iDB2Char y)
    {
      // Nulls are settled here so CompareTo is only called on two non-null values.
      if(x.IsNull && y.IsNull)
      {
        return true;
      }
      else if(x.IsNull || y.IsNull)
      {
        return false;
      }
      else
      {
        return (x.CompareTo(y) == 0);
      }
    }

    /// <summary>
    /// Comparison of two values for inequality. Includes support for
    /// comparing null values. If both values are null, the inequality operator
    /// returns false. If one value is null, it returns true.
    /// </summary>
    /// <param name="x">The first value to be compared.</param>
    /// <param name="y">The second value to be compared.</param>
    /// <returns>True or false.</returns>
    public static bool operator != (iDB2Char x, iDB2Char y)
    {
      if(x.IsNull && y.IsNull)
      {
        return false;
      }
      else if(x.IsNull || y.IsNull)
      {
        return true;
      }
      else
      {
        return !(x.CompareTo(y) == 0);
      }
    }

    /// <summary>
    /// Gets the hash code for the iDB2Char.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Gives 0 for a null value, including default(iDB2Char).
      if(m_value == null)
      {
        return 0;
      }

      return m_value.GetHashCode();
    }
    #endregion
 
    #region Variables
    /// <summary>
    /// A null instance of an <c>iDB2Char</c> structure for use when storing NULLs.
    /// </summary>
    public static readonly iDB2Char Null = new iDB2Char(true);
    #endregion

    #region Construction
    /// <summary>
    /// Private constructor for internal use only through the static <c>Null</c> field.
    /// </summary>
    /// <param name="isNull"></param>
    private iDB2Char(bool isNull)
    {
      m_value = null;
      // Passing true leaves m_notNull false, matching default(iDB2Char).
      m_notNull = !isNull;
    }
    #endregion
	}
}
