using System;

namespace IBM.Data.DB2.iSeries
{	
	/// <summary>
	/// This structure is an immutable boxed representation of the DB2 VARCHAR column type.
	/// The easiest way to think about it is to view it as a Visual Basic <c>String</c>
	/// wrapped up in a class to allow <c>NULL</c> for its value. NULLness can be
	/// verified using the <c>IsNull</c> property and the actual <c>String</c> value is
	/// obtained using the <c>Value</c> property.
	/// </summary>
	public struct iDB2VarChar : IiDB2Nullable, IComparable
	{
    /// <summary>
    /// The maximum length of an iDB2VarChar value.
    /// </summary>
    public static readonly int MaxLength = 32740;

    /// <summary>
    /// The maximum length of a nullable iDB2VarChar value.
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
    /// Constructs an <c>iDB2VarChar</c> structure from an actual <c>string</c> value. Note
    /// that passing <c>NULL</c> to this constructor results in an instance whose
    /// <c>IsNull</c> property returns <c>true</c>.
    /// </summary>
    /// <param name="data">The actual <c>string</c> value to construct this instance from.</param>
    public iDB2VarChar(string data)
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
          throw new iDB2NullValueException("iDB2VarChar");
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
    /// This implicit operator converts a <c>string</c> to an <c>iDB2VarChar</c>.
    /// </summary>
    /// <param name="i">The <c>string</c> in question.</param>
    /// <returns>A new <c>iDB2VarChar</c>.</returns>
    public static implicit operator iDB2VarChar(string i)
    {
      return new iDB2VarChar(i);
    }

    /// <summary>
    /// Allows implicit extraction of the <c>string</c> value contained in this instance.
    /// It really doesn't need to be implicit, but it looks nicer that way.
    /// </summary>
    /// <param name="i">The instance referred to on the right side of the <c>string</c> assignment operator.</param>
    /// <returns>The <c>string</c> contained by this instance.</returns>
    /// <exception cref="IBM.Data.DB2.iSeries.iDB2NullValueException">Thrown when the right side of the assignment operator is an <c>iDB2VarChar</c> instance containing NULL.</exception>
    public static implicit operator string(iDB2VarChar i)
    {
      // Throws iDB2NullValueException when the value is null, so it never returns a null string.
      return i.Value;
    }

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2Char</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2Char</c>.</returns>
    public static explicit operator iDB2Char(iDB2VarChar i)
    {
      // Reading Value throws for a null source, so a null never converts into a null target.
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2CharBitData</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2CharBitData</c>.</returns>
    public static explicit operator iDB2CharBitData(iDB2VarChar i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2VarCharBitData</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2VarCharBitData</c>.</returns>
    public static explicit operator iDB2VarCharBitData(iDB2VarChar i)
    {
      return new iDB2VarCharBitData(i.Value);
    }    

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2Graphic</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2Graphic</c>.</returns>
    public static explicit operator iDB2Graphic(iDB2VarChar i)
    {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2VarGraphic</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2VarGraphic</c>.</returns>
    public static explicit operator iDB2VarGraphic(iDB2VarChar i)
    {
      return new iDB2VarGraphic(i.Value);
    }  

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2Clob</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2Clob</c>.</returns>
    public static explicit operator iDB2Clob(iDB2VarChar i)
    {
      return new iDB2Clob(i.Value);
    }

    /// <summary>
    /// Converts an <c>iDB2VarChar</c> to an <c>iDB2DbClob</c>.
    /// </summary>
    /// <param name="i">The <c>iDB2VarChar</c> to convert.</param>
    /// <returns>A new <c>iDB2DbClob</c>.</returns>
    public static explicit operator iDB2DbClob(iDB2VarChar i)
    {
      return new iDB2DbClob(i.Value);
    }

    /// <summary>
    /// Compares the current instance with another <c>iDB2VarChar</c> structure.
    /// </summary>
    /// <param name="obj">The <c>iDB2VarChar</c> to compare with.</param>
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

      // The type must match exactly, so a boxed iDB2Char is rejected.
      if(obj.GetType() != typeof(iDB2VarChar))
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "Object is not an iDB2VarChar object.");
        }
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2VarChar).ToString()), "obj");
      }

      // Null sorts before every non-null value, and two nulls compare equal.
      if(!m_notNull)
      {
        iDB2VarChar tstVarChar = (iDB2VarChar)obj;
        if(tstVarChar.IsNull)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }

      iDB2VarChar fm_obj = (iDB2VarChar)obj;
      if(fm_obj.IsNull)
      {
        return 1;
      }

      // Uses the culture-sensitive string.CompareTo. Trailing blanks count, so "A" and "A " are
      // not equal.
      return m_value.CompareTo(((iDB2VarChar)obj).Value);
    }

    /// <summary>
    /// Determine if two objects are equal to one another.
    /// </summary>
    /// <param name="obj">The second object to compare this with.</param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      // Returns false instead of throwing for null or a different type.
      if(obj == null || obj.GetType() != typeof(iDB2VarChar))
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
    public static bool operator == (iDB2VarChar x, iDB2VarChar y)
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
    public static bool operator != (iDB2VarChar x, iDB2VarChar y)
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
    /// Gets the hash code for the iDB2VarChar.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Gives 0 for a null value, including default(iDB2VarChar).
      if(m_value == null)
      {
        return 0;
      }

      return m_value.GetHashCode();
    }
    #endregion
 
    #region Variables
    /// <summary>
    /// A null instance of an <c>iDB2VarChar</c> structure for use when storing NULLs.
    /// </summary>
    public static readonly iDB2VarChar Null = new iDB2VarChar(true);
    #endregion

    #region Construction
    /// <summary>
    /// Private constructor for internal use only through the static <c>Null</c> field.
    /// </summary>
    /// <param name="isNull"></param>
    private iDB2VarChar(bool isNull)
    {
      m_value = null;
      // Passing true leaves m_notNull false, matching default(iDB2VarChar).
      m_notNull = !isNull;
    }
    #endregion
	}
}
