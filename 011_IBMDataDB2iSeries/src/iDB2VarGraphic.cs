using System;

namespace IBM.Data.DB2.iSeries {
  ///<summary>
  /// Equivalent to the SQLVARGRAPHIC SQLType.
  ///</summary>
  public struct iDB2VarGraphic : IiDB2Nullable, IComparable {
    /// <summary>
    /// A string value with a separate null flag. default(iDB2VarGraphic) is null because m_notNull
    /// starts false.
    /// </summary>
    private bool    m_notNull;
    private string  m_value;

    /// <overloads>Initializes an instance of this type.</overloads>
    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> structure.
    /// </summary>
    /// <param name="strValue">A <see cref="System.String"/> object. If <c>strValue</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2VarGraphic(string strValue) {
      if (strValue != null) {
        // The string is stored without checking it against MaxLength.
        m_value  = strValue;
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
          throw new iDB2NullValueException("iDB2VarGraphic");
        }
      }
    }


		/// <summary>
		///  The maximum length of data that fits into a <c>iDB2VarGraphic</c> object, in characters.
		/// </summary>
		public static readonly int MaxLength = 16370;

    /// <summary>
    /// The maximum length of data that fits into a nullable <c>iDB2VarGraphic</c> object, in characters.  This is the maximum value of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic.MaxLength"/> property less one.
    /// </summary>
    public static readonly int MaxLengthNullable = 16369;

    /// <summary>
    ///  Represents a <c>null</c> value that can be assigned to the <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic.Value"/> property of an instance of <c>iDB2VarGraphic</c>.
    /// </summary>
    public static readonly iDB2VarGraphic Null = new iDB2VarGraphic(true);

    /// <summary>
    /// Indicates whether this iDB2VarGraphic has a null value.
    /// </summary>
    /// <value>Returns <c>true</c> if this iDB2VarGraphic is null.</value>
    public bool IsNull {
      get {
        return !m_notNull;
      }
    }
    /// <summary>
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to a <see cref="System.String"/> value.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    public override string ToString() {
      // A null instance returns the literal text "Null".
      if (m_value == null || m_notNull == false) {
        return "Null";
      }
      return m_value;
    }

    #region Implicit Converstion Operators

    /// <summary>
    /// Provides implicit converstion from a string to <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static implicit operator iDB2VarGraphic(string i) {
      return new iDB2VarGraphic(i);
    }

    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to a string.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static implicit operator string(iDB2VarGraphic i) {
      // This conversion throws for a null instance, unlike ToString(), which returns "Null".
      return i.Value;
    }

    #endregion

    #region Explicit Converstion Operators

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Char"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2Char(iDB2VarGraphic i) {
      // Value throws for a null instance, so each explicit conversion below throws on null.
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarChar"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2VarChar(iDB2VarGraphic i) {
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2CharBitData(iDB2VarGraphic i) {
      // The result is a string-backed iDB2CharBitData with ccsid 0.
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2VarCharBitData(iDB2VarGraphic i) {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Graphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2Graphic(iDB2VarGraphic i) {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2Clob(iDB2VarGraphic i) {
      return new iDB2Clob(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/> to <see cref="IBM.Data.DB2.iSeries.iDB2DbClob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.</param>
    public static explicit operator  iDB2DbClob(iDB2VarGraphic i) {
      return new iDB2DbClob(i.Value);
    }

    #endregion

    #region IComparable Members

    /// <summary>
    /// Compares this instance to a specified UDT object and returns an integer that indicates whether the value of this instance is less than, equal to or, or greater than the value of the specified object.
    /// </summary>
    /// <param name="obj">An object to compare, or a <c>null</c>  value.</param>
    /// <returns>An integer that indicates the relationship of this instance to <c>obj</c>: less than zero, the value of this instance is less than the value of <c>obj</c>; zero, the value of this instance is equal to the value of <c>obj</c>; or greater than zero, the value of this instance is greater than the value of <c>obj</c>. For more information, see the <see cref="System.IComparable.CompareTo">IComparable.CompareTo</see> method reference page. </returns>
    /// <exception cref="System.ArgumentException">The value of the <c>obj</c> parameter cannot be null, has to be an UDT instance of the correct type.</exception>
    public int CompareTo(object obj) {
      // A null reference throws, while a null-valued instance sorts below every non-null value and
      // equals another null.
      if (obj == null) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      } 
      else if (obj.GetType() != typeof(iDB2VarGraphic)) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2VarGraphic object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2VarGraphic).ToString()), "obj");
      }
      if (!m_notNull) {
        iDB2VarGraphic xvar = (iDB2VarGraphic)obj;
        if(xvar.IsNull) {
          return 0;
        }
        else {
          return -1; 
        }
      }

      iDB2VarGraphic xobj = (iDB2VarGraphic)obj;
      if(xobj.IsNull) { 
        return 1; 
      }
      // The comparison uses String.CompareTo, which is culture-sensitive, not ordinal.
      return m_value.CompareTo(((iDB2VarGraphic)obj).Value);
    }

    #endregion

    #region Object Overloads

    /// <summary>
    /// Determines if the two objects are the same
    /// </summary>
    /// <param name="obj">obj to be compared to this object</param>
    /// <returns>if the two objects ar the same</returns>
    /// <seealso cref="M:System.Object.Equals(System.Object)"/>
    public override bool Equals(object obj) {
      // Another type or a null reference returns false instead of the exception CompareTo would
      // throw.
      if (obj == null || obj.GetType() != typeof(iDB2VarGraphic)) {
        return false;
      }
      return CompareTo(obj) == 0;
    }

    #endregion

    #region Comparison Operator Overloads

    /// <summary>
    /// Determines if two <see cref="iDB2VarGraphic"/> objects are equal
    /// </summary>
    /// <param name="x">first object</param>
    /// <param name="y">second object</param>
    /// <returns>boolean value indicating if the objects are equal or not</returns>
    public static bool operator ==(iDB2VarGraphic x, iDB2VarGraphic y) {
      // Two nulls are equal and a null never equals a non-null, so CompareTo is reached only when
      // both sides hold a value.
      if (x.IsNull && y.IsNull) {
        return true;
      }

      if (x.IsNull || y.IsNull) {
        return false;
      }

      return x.CompareTo(y) == 0;
    }

    /// <summary>
    /// Determines if two <see cref="iDB2VarGraphic"/> objects are not equal.
    /// </summary>
    /// <param name="x">first object</param>
    /// <param name="y">second object</param>
    /// <returns>boolean value indicating if the objects are not equal or not</returns>
    public static bool operator !=(iDB2VarGraphic x, iDB2VarGraphic y) {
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
    private iDB2VarGraphic(bool isNull) { 

      m_value   = null; 
      m_notNull = !isNull; 
    }
  }
}
