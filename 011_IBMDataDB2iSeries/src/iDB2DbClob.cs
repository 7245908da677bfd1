using System;
using System.Data;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// Represents a variable-length character string used to store large character twice byte character string objects(Clobs) in an iSeries server.
  /// <para>The value can be a maximum of 1,073,741,823 bytes (499,999,999 characters) long if the iSeries server's release level is V5R1, V5R2, V5R3, or V5R4. 
  /// If the iSeries server's release level is pre-V5R1, it can be a maximum of 7,864,320 bytes (3,932,160 characters) long. </para>
  /// Like the SQL_TYPE_DBCLOB type, this structure can contain both single and double-byte characters. 
  /// The length of the string can be any value that is not larger than the maximum length of the value. 
  /// <para>If the string is shorter than the maximum length supported, it is padded with EBCDIC blanks. </para>
  /// <para>Values of this type implement the iDB2Nullable interface, and as such can be null. 
  /// Similarly, the IsNull property may be used to verify whether the instance has a NULL value.</para>
  /// </summary>
  public struct iDB2DbClob : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// Limit for servers older than V5R1; MaxLength below covers later releases. Nothing in this
    /// struct checks a value against either limit.
    /// </summary>
    internal static readonly int MaxLengthPreV5R1 = 7864320;

    /// <summary>
    /// The largest possible value that can be stored in an instance of this type. 
    /// <para>Server runtime error will result if a value larger than this maximum length is returned from the server.</para>
    /// </summary>
    public static readonly int MaxLength = 1073741823;

    //
    // Data members
    //
    private bool m_notNull;     // m_value is meaningfull if and only if this is true
    /// <summary>
    /// Holds the text only while m_notNull is true; the Null instance and a null-string
    /// construction both leave it null.
    /// </summary>
    private string m_value;

    //
    // Constructor
    //
    /// <summary>
    /// Creates a new instance of the iDB2DbClob structure with a supplied string.
    /// </summary>
    /// <param name="data">The initial value of the iDB2DbClob instance.</param>
    public iDB2DbClob(string data)
    {
      // A null string gives a NULL instance rather than an exception, so the implicit string
      // conversion maps null to iDB2DbClob.Null semantics.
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
    // Properties:    Value, IsNull
    //
    /// <summary>
    /// Gets the value of the iDB2DbClob instance.
    /// <para>If the IsNull property is true, a iDB2NullValueException is thrown.</para>
    /// </summary>
    public string Value
    {
      get
      {
        // Reading Value on a NULL instance throws, so callers must test IsNull first; ToString is
        // the only member that reports NULL without throwing.
        if (m_notNull) return m_value;
        else throw new iDB2NullValueException("iDB2DbClob");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the iDB2DbClob instance is NULL.
    /// <para>This property must be examined before using the instance, to prevent a iDB2DbClobNull.iDB2NullValueException from being thrown.</para>
    /// If the property is not checked, and the instance is NULL, then the Value property will throw an exception. 
    /// </summary>
    public bool IsNull
    {
      get { return !m_notNull; }
    }

    /// <summary>
    /// Returns a string representation of this iDB2DbClob instance. 
    /// </summary>
    /// <returns>A string representation of this iDB2DbClob instance. </returns>
    public override string ToString()
    {
      // Returns the literal text "Null" for a NULL instance, so an empty string and NULL print
      // differently but a stored value of "Null" prints the same as NULL.
      if ((!m_notNull) || (m_value == null)) return "Null";
      else return m_value;
    }

    /// <summary>
    /// Converts the supplied string to an iDB2DbClob instance.
    /// </summary>
    /// <param name="i">A string that represents a iDB2DbClob instance.</param>
    /// <returns>A iDB2DbClob instance that has a value of i.</returns>
    public static implicit operator iDB2DbClob(string i)
    {
      return new iDB2DbClob(i);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob instance to a string representation. 
    /// </summary>
    /// <param name="i">A iDB2DbClob instance that represents a string.</param>
    /// <returns>A string with a value the same as the value of i.</returns>
    public static implicit operator string(iDB2DbClob i)
    {
      // Throws iDB2NullValueException for a NULL instance, so this implicit conversion can fail at
      // runtime.
      return i.Value;
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob to a iDB2Char instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2Char instance that represents i</returns>
    public static explicit operator iDB2Char(iDB2DbClob i)
    {
      // The target is built from Value, so converting a NULL instance throws instead of producing
      // a NULL target; the same holds for every explicit conversion below.
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob to a iDB2VarChar instance.
    /// Must be explicit because Varchar could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2VarChar instance that represents i</returns>
    public static explicit operator iDB2VarChar(iDB2DbClob i)
    {
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob to a iDB2CharBitData instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2CharBitData instance that represents i</returns>
    public static explicit operator iDB2CharBitData(iDB2DbClob i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob instance to a iDB2VarCharBitData instance.
    /// Must be explicit because Varchar could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob to convert</param>
    /// <returns>A iDB2VarCharBitData instance that represents i</returns>
    public static explicit operator iDB2VarCharBitData(iDB2DbClob i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob instance to a iDB2Graphic instance.
    /// Must be explicit because Graphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2Graphic instance that represents i</returns>
    public static explicit operator iDB2Graphic(iDB2DbClob i)
    {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob instance to a iDB2VarGraphic instance.
    /// Must be explicit because VarGraphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2VarGraphic instance that represents i</returns>
    public static explicit operator iDB2VarGraphic(iDB2DbClob i)
    {
      return new iDB2VarGraphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2DbClob instance to a iDB2Clob instance.
    /// Must be explicit because Clob could be to small.
    /// </summary>
    /// <param name="i">A iDB2DbClob instance to convert</param>
    /// <returns>A iDB2Clob instance that represents i</returns>
    public static explicit operator iDB2Clob(iDB2DbClob i)
    {
      return new iDB2Clob(i.Value);
    }

    //
    // Methods:    CompareTo, Equals, =, !=, HashCode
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
      // A null reference is rejected rather than ordered, which differs from the usual IComparable
      // convention of placing null first.
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }
      // Requires the exact type; a boxed value of any other provider type is rejected even if its
      // text matches.
      if (obj.GetType() != typeof(iDB2DbClob))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2DbClob object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2DbClob).ToString()), "obj");
      }

      // NULL orders before any non-NULL value and two NULLs compare equal, e.g. Null.CompareTo(new
      // iDB2DbClob("a")) is -1.
      if (!m_notNull)
      {
        iDB2DbClob objObj = (iDB2DbClob)obj;
        if (objObj.IsNull) return 0;
        else return -1;
      }
      else
      {
        iDB2DbClob thisObj = (iDB2DbClob)obj;
        if (thisObj.IsNull) return 1;
        else
        {
          // Ordering uses the culture-sensitive string.CompareTo, so results can vary with the
          // current culture.
          return m_value.CompareTo(((iDB2DbClob)obj).Value);
        }
      }
    }

    /// <summary>
    /// Determines whether the supplied object is equal to this iDB2DbClob instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>True iff the objects are equal, false otherwise.</returns>
    public override bool Equals(object obj)
    {
      // Equals returns false instead of throwing for null or another type, then reuses CompareTo
      // so it also treats two NULLs as equal.
      if ((obj == null) || (obj.GetType() != typeof(iDB2DbClob))) return false;
      return (CompareTo(obj) == 0);
    }

    /// <summary>
    /// Compares two objects for equality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2DbClob instance to check for equality.</param>
    /// <param name="y">A iDB2DbClob instance to check for equality.</param>
    /// <returns>True iff the objects are equal.</returns>
    public static bool operator ==(iDB2DbClob x, iDB2DbClob y)
    {
      // Pre-Everett, SqlXml object did not define null semantics.
      // In Everett, it was decided that, in keeping with the rest of the
      // SqlTypes, to treat null as a null value.
      // Since changing the semantics is a behaviour change, in order to
      // preserve compat with old apps, we hack it here so that "null == null"
      // returns true.

      if (x.IsNull && y.IsNull) return true;

      // After the both-NULL case, exactly one side is NULL here, so they differ.
      if (x.IsNull || y.IsNull) return false;

      // CompareTo boxes y; both sides are known non-NULL, so this reduces to a string comparison.
      return (x.CompareTo(y) == 0);
    }

    /// <summary>
    /// Compares two objects for inequality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2DbClob instance to check for inequality.</param>
    /// <param name="y">A iDB2DbClob instance to check for inequality.</param>
    /// <returns></returns>
    public static bool operator !=(iDB2DbClob x, iDB2DbClob y)
    {
      // Pre-Everett, SqlXml object did not define null semantics.
      // In Everett, it was decided that, in keeping with the rest of the
      // SqlTypes, to treat null as a null value.
      // Since changing the semantics is a behaviour change, in order to
      // preserve compat with old apps, we hack it here so that "null != null"
      // returns false.
      if (x.IsNull && y.IsNull) return false;

      // Mirror of ==: exactly one NULL side means the values differ.
      if (x.IsNull || y.IsNull) return true;

      // Kept as the exact negation of == so the two operators never disagree.
      return !(x.CompareTo(y) == 0);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Hash code for this instance.</returns>
    public override int GetHashCode()
    {
      // NULL instances always have a null m_value and hash to 0, which matches Equals treating all
      // NULLs as equal.
      if (m_value == null)
        return 0;

      return m_value.GetHashCode();
    }


    //
    // Private constructor to create null value.
    //
    private iDB2DbClob(bool isNull)
    {
      // Only the Null field uses this constructor, with isNull true, so m_notNull ends up false.
      m_value = null;
      m_notNull = !isNull;
    }

    //
    // Null
    //
    /// <summary>
    /// Represents a NULL iDB2DbClob instance.
    /// </summary>
    public static readonly iDB2DbClob Null = new iDB2DbClob(true);
  }
}
