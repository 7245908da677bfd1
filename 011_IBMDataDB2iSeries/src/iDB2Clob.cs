using System;

namespace IBM.Data.DB2.iSeries {
  /// <summary>
  /// Equivalent to the SQLCLOBLOCATOR SQLType.
  /// </summary>
  public struct iDB2Clob : IiDB2Nullable, IComparable {
    /// <summary>
    /// A string value with a separate null flag. default(iDB2Clob) is null because m_notNull starts
    /// false.
    /// </summary>
    private bool    m_notNull;
    private string  m_value;


    /// <overloads>Initializes an instance of this type.</overloads>
    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2Clob" /> structure.
    /// </summary>
    /// <param name="data">A <see cref="System.String"/> object. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2Clob.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2Clob(string data) {
      if (data != null) {
        // The string is stored as given, and its length is not checked against MaxLength or
        // MaxLengthPreV5R1.
        m_value  = data;
        m_notNull = true;
      }
      else {
        m_value   = null;
        m_notNull = false;
      }
    }


    /// <summary>
    /// Gets either the value of the instance or throws an exception if the value of this instance is <c>null</c>. If null is present <see cref="iDB2NullValueException"/> is thrown, otherwise returns the value of the structure.
    /// </summary>
    /// <value>The value of the structure.</value>
    /// <exception cref="iDB2NullValueException">The value of this instance is <c>null</c>.</exception>
    public string Value {
      get {
        // A null instance throws instead of returning a null string.
        if (m_notNull) {
          return m_value;
        }
        else {
          throw new iDB2NullValueException("iDB2Clob");
        }
      }
    }


		/// <summary>
		///  The maximum length of data that fits into a <c>iDB2Clob</c> object, in characters.
		/// </summary>
		public static readonly int MaxLength = System.Int32.MaxValue; //2,147,483,647
		
    /// <summary>
    /// This limit is 15728640, which is 15 * 1024 * 1024. It is internal and is not read anywhere
    /// in this struct.
    /// </summary>
    internal static readonly int MaxLengthPreV5R1 = 15728640; //15 * 1024 * 1024;

    /// <summary>
    ///  Represents a <c>null</c> value that can be assigned to the <see cref="IBM.Data.DB2.iSeries.iDB2Clob.Value"/> property of an instance of <c>iDB2Clob</c>.
    /// </summary>
    public static readonly iDB2Clob Null = new iDB2Clob(true);

    /// <summary>
    /// Indicates whether this iDB2Clob has a null value.
    /// </summary>
    /// <value>Returns <c>true</c> if this iDB2Clob is null.</value>
    public bool IsNull {
      get {
        return !m_notNull;
      }
    }

    /// <summary>
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to a <see cref="System.String"/> value.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    public override string ToString() {
      // A null instance returns the literal text "Null".
      if (m_notNull == false || m_value == null) {
        return "Null";
      }
      return m_value;
    }

    #region Implicit Converstion Operators

    /// <summary>
    /// Provides implicit converstion from a string to <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.
    /// </summary>
    /// <param name="i">A <see cref="System.String"/> value.</param>
    public static implicit operator iDB2Clob(string i) {
      return new iDB2Clob(i);
    }

    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to a string.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static implicit operator string(iDB2Clob i) {
      // This conversion throws for a null instance, unlike ToString(), which returns "Null".
      return i.Value;
    }

    #endregion

    #region Explicit Converstion Operators

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Char"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2Char(iDB2Clob i) {
      // Value throws for a null instance, so each explicit conversion below throws on null. No
      // length check is made against the smaller target types.
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarChar"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2VarChar(iDB2Clob i) {
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2CharBitData(iDB2Clob i) {
      // The result is a string-backed iDB2CharBitData with ccsid 0.
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2VarCharBitData(iDB2Clob i) {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Graphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2Graphic(iDB2Clob i) {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2VarGraphic(iDB2Clob i) {
      return new iDB2VarGraphic(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/> to <see cref="IBM.Data.DB2.iSeries.iDB2DbClob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.</param>
    public static explicit operator  iDB2DbClob(iDB2Clob i) {
      return new iDB2DbClob(i.Value);
    }

    #endregion

    #region IComparable Members

    /// <summary>
    /// Compares this instance to a specified UDT object  and returns an integer that indicates whether the value of this instance is less than, equal to, or greater than the value of the specified object.
    /// </summary>
    /// <param name="obj">An object to compare, or a <c>null</c>  value.</param>
    /// <returns>An integer that indicates the relationship of this instance to <c>obj</c>: less than zero, the value of this instance is less than the value of <c>obj</c>; zero, the value of this instance is equal to the value of <c>obj</c>; or greater than zero, the value of this instance is greater than the value of <c>obj</c>. For more information, see the <see cref="System.IComparable.CompareTo">IComparable.CompareTo</see> method reference page. </returns>
    /// <exception cref="System.ArgumentException">The value of the <c>obj</c> parameter, cannot be null, has to be an UDT instance of the correct type.</exception>
    public int CompareTo(object obj) {
      // A null reference throws, while a null-valued instance sorts below every non-null value and
      // equals another null.
      if (obj == null) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }
      else if (obj.GetType() != typeof(iDB2Clob)) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Clob object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Clob).ToString()), "obj");
      }
      if (!m_notNull) {
        iDB2Clob xvar = (iDB2Clob)obj;
        if(xvar.IsNull) {
          return 0;
        }
        else {
          return -1; 
        }
      } 

      iDB2Clob xobj = (iDB2Clob)obj;
      if(xobj.IsNull) { 
        return 1; 
      }
      // The comparison uses String.CompareTo, which is culture-sensitive, not ordinal.
      return m_value.CompareTo(((iDB2Clob)obj).Value);
    }

    #endregion

    #region Object Overloads

    /// <summary>
    /// Indicates whether this instance of <see cref="iDB2Clob"/> and a specified object are equal.
    /// </summary>
    /// <returns><c>true</c> if this instance of <see cref="iDB2Clob"/> and <c>obj</c> are equal; otherwise, <c>false</c>. Also returns false if <c>obj</c> is <c>null</c> (<c>Nothing</c> in Visual Basic) or is not of type <see cref="iDB2Clob"/>.</returns>
    /// <param name="obj">The object to evaluate for equality.</param>
    /// <seealso cref="M:System.Object.Equals(System.Object)"/>
    public override bool Equals(object obj) {
      // Another type or a null reference returns false instead of the exception CompareTo would
      // throw.
      if (obj == null || obj.GetType() != typeof(iDB2Clob)) {
        return false;
      }
      return CompareTo(obj) == 0;
    }

    #endregion

    #region Comparison Operator Overloads

    /// <summary>
    /// Equality operator overload.
    /// </summary>
    /// <param name="x">The <b>iDB2Clob</b> value on the left side of the equality operator.</param>
    /// <param name="y">The <b>iDB2Clob</b> value on the right side of the equality operator.</param>
    /// <returns><c>true</c> if an only if the value of <c>x</c> is equal to the value of <c>y</c>; otherwise <c>false</c>.</returns>
    public static bool operator ==(iDB2Clob x, iDB2Clob y) {
      // Two nulls are equal and a null never equals a non-null, checked before CompareTo.
      if (x.IsNull && y.IsNull) {
        return true;
      }

      if (x.IsNull || y.IsNull) {
        return false;
      }

      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Not Equal operator overload.
    /// </summary>
    /// <param name="x">The <b>iDB2Clob</b> value on the left side of the not equal operator.</param>
    /// <param name="y">The <b>iDB2Clob</b> value on the right side of the not equal operator.</param>
    /// <returns><c>true</c> if and only if the value of <c>x</c> is not equal to the value of <c>y</c>; otherwise <c>false</c>.</returns>
    public static bool operator !=(iDB2Clob x, iDB2Clob y) {
      if (x.IsNull && y.IsNull) {
        return false;
      }
      if (x.IsNull || y.IsNull) {
        return true;
      }
      return !(x.CompareTo(y) == 0);
    }
    #endregion

    /// <summary>
    /// The hash code for this value
    /// </summary>
    /// <returns>The hash code for this value</returns>
    public override int GetHashCode() {
      // The hash is 0 for a null instance and otherwise comes from the string. Culture-based
      // equality can still treat strings with different hashes as equal.
      if (m_value == null)
        return 0;
      return m_value.GetHashCode();
    }

    // used by Null to build null object
    private iDB2Clob(bool isNull) { 

      m_value   = null; 
      m_notNull = !isNull; 
    }
  }
}
