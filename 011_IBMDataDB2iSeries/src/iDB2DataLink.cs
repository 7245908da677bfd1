using System;
using System.Data;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// Represents a variable-length DATALINK string used to store Datalink objects in an iSeries server.
  /// <para>The length must be less than or equal to 32,717 characters. If the string is 
  /// shorter than the maximum length supported, it is padded with EBCDIC blanks.</para>
  /// <para>Like the SQL_TYPE_CHAR type, this structure can contain both single and double-byte characters. </para>
  /// <para>Values of this type implement the iDB2Nullable interface, and as such can be null. 
  /// Similarly, the IsNull property may be used to verify whether the instance has a NULL value.</para>
  /// </summary>
  public struct iDB2DataLink : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The largest possible value that can be stored in an instance of this type. 
    /// <para>Any value set to this instance that exceeds this length will result in a server error.</para>
    /// </summary>
    public static readonly int MaxLength = 32717;

    //
    // Data members
    //
    private bool m_notNull;		// m_value is meaningfull if and only if this is true
    /// <summary>
    /// Meaningful only while m_notNull is true; null whenever the instance is NULL.
    /// </summary>
    private string m_value;

    //
    // Constructor
    //
    /// <summary>
    /// Creates a new instance of the iDB2DataLink structure with a supplied string.
    /// </summary>
    /// <param name="data">The initial value of the iDB2DataLink instance.</param>
    public iDB2DataLink(string data)
    {
      // A null string yields a NULL instance rather than an exception.
      if (data != null)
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

    //
    // Properties:	Value, IsNull
    //
    /// <summary>
    /// Gets the value of the iDB2DataLink instance.
    /// <para>If the IsNull property is true, a iDB2NullValueException is thrown.</para>
    /// </summary>
    public string Value
    {
      get
      {
        // Reading Value on a NULL instance throws, so check IsNull first.
        if (m_notNull) return m_value;
        else throw new iDB2NullValueException("iDB2DataLink");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the iDB2DataLink instance is NULL.
    /// <para>This property must be examined before using the instance, to prevent a iDB2DataLink.iDB2NullValueException from being thrown.</para>
    /// If the property is not checked, and the instance is NULL, then the Value property will throw an exception. 
    /// </summary>
    public bool IsNull
    {
      get { return !m_notNull; }
    }

    /// <summary>
    /// Returns a string representation of this iDB2DataLink instance. 
    /// </summary>
    /// <returns>A string representation of this iDB2DataLink instance. </returns>
    public override string ToString()
    {
      // Returns the text "Null" for a NULL instance, which cannot be told apart from a stored
      // value of "Null".
      if ((!m_notNull) || (m_value == null)) return "Null";
      else return m_value;
    }

    //
    // Conversion operators
    // 
    /// <summary>
    /// Converts the value of the supplied iDB2DataLink instance to a string representation. 
    /// </summary>
    /// <param name="i">A iDB2DataLink instance that represents a string.</param>
    /// <returns>A string with a value the same as the value of i.</returns>
    public static implicit operator string(iDB2DataLink i)
    {
      // There is no implicit conversion from string into this type, only out of it; this one
      // throws on a NULL instance.
      return i.Value;
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink to a iDB2Char instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2Char instance that represents i</returns>
    public static explicit operator iDB2Char(iDB2DataLink i)
    {
      // Built from Value, so converting a NULL instance throws instead of producing a NULL target;
      // the same holds for every explicit conversion below.
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink to a iDB2VarChar instance.
    /// Must be explicit because VarChar could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2VarChar instance that represents i</returns>
    public static explicit operator iDB2VarChar(iDB2DataLink i)
    {
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink to a iDB2CharBitData instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2CharBitData instance that represents i</returns>
    public static explicit operator iDB2CharBitData(iDB2DataLink i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink instance to a iDB2VarCharBitData instance.
    /// Must be explicit because VarChar could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink to convert</param>
    /// <returns>A iDB2VarCharBitData instance that represents i</returns>
    public static explicit operator iDB2VarCharBitData(iDB2DataLink i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink instance to a iDB2Graphic instance.
    /// Must be explicit because Graphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2Graphic instance that represents i</returns>
    public static explicit operator iDB2Graphic(iDB2DataLink i)
    {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink instance to a iDB2VarGraphic instance.
    /// Must be explicit because VarGraphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2VarGraphic instance that represents i</returns>
    public static explicit operator iDB2VarGraphic(iDB2DataLink i)
    {
      return new iDB2VarGraphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink to a iDB2Clob instance.
    /// Must be explicit because Clob could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2Clob instance that represents i</returns>
    public static explicit operator iDB2Clob(iDB2DataLink i)
    {
      return new iDB2Clob(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DataLink instance to a iDB2DbClob instance.
    /// Must be explicit because DbClob could be to small.
    /// </summary>
    /// <param name="i">A iDB2DataLink instance to convert</param>
    /// <returns>A iDB2DbClob instance that represents i</returns>
    public static explicit operator iDB2DbClob(iDB2DataLink i)
    {
      // The result is NULL only if Value were null, which cannot happen because Value throws on
      // NULL first.
      return new iDB2DbClob(i.Value);
    }

    //
    // Methods:	CompareTo, Equals, =, !=, HashCode
    //
    /// <summary>
    /// Compares the value of this instance to a specified object that contains a specified String value, and returns an integer that indicates whether this instance is less than, equal to, or greater than the specified object.
    /// </summary>
    /// <param name="obj">A object to compare, or null.</param>
    /// <returns><list type="table">
    ///     <listheader>
    ///       <term>Value</term> 
    ///       <description>Description</description> 
    ///     </listheader>
    ///     <item>
    ///       <term>Less than zero</term> 
    ///       <description>This instance is less than value.</description> 
    ///     </item>
    ///     <item>
    ///       <term>Zero</term> 
    ///       <description>This instance is equal to value.</description> 
    ///     </item>
    ///     <item>
    ///       <term>Greater than zero</term> 
    ///       <description>This instance is greater than value, value is a null reference, or this instance is a null reference.</description> 
    ///     </item>
    ///   </list>
    /// </returns>
    public int CompareTo(object obj)
    {
      // A null reference is rejected rather than ordered first.
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }
      // Requires the exact type; other provider string types are rejected.
      if (obj.GetType() != typeof(iDB2DataLink))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2DataLink object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2DataLink).ToString()), "obj");
      }

      // NULL orders before any non-NULL value and two NULLs compare equal.
      if (!m_notNull)
      {
        iDB2DataLink objObj = (iDB2DataLink)obj;
        if (objObj.IsNull) return 0;
        else return -1;
      }
      else
      {
        iDB2DataLink thisObj = (iDB2DataLink)obj;
        if (thisObj.IsNull) return 1;
        else
        {
          // Ordering uses the culture-sensitive string.CompareTo.
          return m_value.CompareTo(((iDB2DataLink)obj).Value);
        }
      }
    }

    /// <summary>
    /// Determines whether the supplied object is equal to this iDB2DataLink instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>True iff the objects are equal, false otherwise.</returns>
    public override bool Equals(object obj)
    {
      // Returns false instead of throwing for null or another type, and then treats two NULLs as
      // equal through CompareTo.
      if ((obj == null) || (obj.GetType() != typeof(iDB2DataLink))) return false;
      return (CompareTo(obj) == 0);
    }

    /// <summary>
    /// Compares two objects for equality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2DataLink instance to check for equality.</param>
    /// <param name="y">A iDB2DataLink instance to check for equality.</param>
    /// <returns>True iff the objects are equal.</returns>
    public static bool operator ==(iDB2DataLink x, iDB2DataLink y)
    {
      // Pre-Everett, SqlXml object did not define null semantics.
      // In Everett, it was decided that, in keeping with the rest of the
      // SqlTypes, to treat null as a null value.
      // Since changing the semantics is a behaviour change, in order to
      // preserve compat with old apps, we hack it here so that "null == null"
      // returns true.

      if (x.IsNull && y.IsNull) return true;

      // Exactly one side is NULL at this point.
      if (x.IsNull || y.IsNull) return false;

      // Both sides are non-NULL, so this is a plain string comparison.
      return (x.CompareTo(y) == 0);
    }

    /// <summary>
    /// Compares two objects for inequality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2DataLink instance to check for inequality.</param>
    /// <param name="y">A iDB2DataLink instance to check for inequality.</param>
    /// <returns></returns>
    public static bool operator !=(iDB2DataLink x, iDB2DataLink y)
    {
      // Pre-Everett, SqlXml object did not define null semantics.
      // In Everett, it was decided that, in keeping with the rest of the
      // SqlTypes, to treat null as a null value.
      // Since changing the semantics is a behaviour change, in order to
      // preserve compat with old apps, we hack it here so that "null != null"
      // returns false.
      if (x.IsNull && y.IsNull) return false;

      // Exactly one side is NULL, so the values differ.
      if (x.IsNull || y.IsNull) return true;

      // The exact negation of == so the two operators stay consistent.
      return !(x.CompareTo(y) == 0);
    }


    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Hash code for this instance.</returns>
    public override int GetHashCode()
    {
      // A NULL instance hashes to 0, consistent with all NULLs being equal.
      if (m_value == null)
        return 0;

      return m_value.GetHashCode();
    }

    //
    // Private constructor to create null value.
    //
    private iDB2DataLink(bool isNull)
    {
      // Used only by the Null field, so m_notNull is false.
      m_value = null;
      m_notNull = !isNull;
    }

    //
    // Null
    //
    /// <summary>
    /// Represents a NULL iDB2DataLink instance.
    /// </summary>
    public static readonly iDB2DataLink Null = new iDB2DataLink(true);
  }
}
