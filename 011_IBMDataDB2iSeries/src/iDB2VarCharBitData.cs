using System;

namespace IBM.Data.DB2.iSeries {
  ///<summary>
  /// Equivalent to the SQLVARCHARBITDATA SQLType.
  ///</summary>
  public struct iDB2VarCharBitData : IiDB2Nullable, IComparable {
    /// <summary>
    /// This struct has the same two-form layout as iDB2CharBitData: bytes, or a string with a
    /// ccsid. m_notNull alone decides nullness, so default(iDB2VarCharBitData) is null.
    /// </summary>
    private bool    m_notNull;
    private ushort	m_ccsid;
    /// <summary>
    /// m_jobCCSID is set only by the internal byte constructor and is used by ToString() when
    /// m_ccsid is zero.
    /// </summary>
    private ushort	m_jobCCSID;
    private bool    m_isBytes;
    private byte[]  m_value;
    private string  m_stringValue;


    /// <overloads>Initializes an instance of this type.</overloads>
    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> structure with the specified binary value.
    /// </summary>
    /// <param name="data">A byte array. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2VarCharBitData(byte[] data) {
      m_ccsid    = 0;
      m_jobCCSID = 0;
      m_stringValue = null;
      if (data != null) {
        // The caller's array is copied and its length is not checked against MaxLength.
        m_value = new byte[data.Length];
        Array.Copy(data, m_value, data.Length);
        m_isBytes   = true;
        m_notNull = true;
      }
      else {
        m_value	    = null;
        m_isBytes   = false;
        m_notNull = false;
      }
    }


    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> structure with the specified string value.
    /// </summary>
    /// <param name="data">A <see cref="System.String"/> object. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2VarCharBitData(string data) {
      m_ccsid    = 0;
      m_jobCCSID = 0;
      m_isBytes  = false;
      m_value    = null;
      if (data != null) {
        // The string is stored as given and converted to bytes with ccsid 0 each time Value is
        // read.
        m_stringValue = data;
        m_notNull = true;
      }
      else {
        m_stringValue = null;
        m_notNull = false;
      }
    }


    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> structure with the specified string value and ccsid.
    /// </summary>
    /// <param name="data">A <see cref="System.String"/> object. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    /// <param name="ccsid">An integer entire value that defines the CCSID of the value as it is stored on the system.</param>
    public iDB2VarCharBitData(string data, int ccsid) {
      m_jobCCSID = 0;
      m_isBytes  = false;
      m_value    = null;
      if (data != null) {
        m_stringValue = data;
        // The cast to ushort keeps the low 16 bits, so -1 is stored as 65535.
        m_ccsid    = (ushort)ccsid;
        m_notNull = true;
      }
      else {
        m_stringValue = null;
        // m_ccsid is cleared here and not before the branch, so both branches must assign it for
        // the struct constructor to compile.
        m_ccsid    = 0; 
        m_notNull = false;
      }
    }

    /// <summary>
    /// This constructor keeps the caller's array without copying it, and it is the only constructor
    /// that enforces MaxLength. bytes must not be null.
    /// </summary>
    internal iDB2VarCharBitData(bool calledByProvider, byte[] bytes) {
      m_isBytes     = true;
      m_notNull     = true;
      m_ccsid       = 0;
      m_jobCCSID    = 0;
      m_stringValue = null;

      // The limit is 32740 bytes, which is 26 fewer than the fixed-length type's 32766. A length
      // of exactly 32740 is accepted.
      if (bytes.Length > MaxLength) {
        if (iDB2Trace.Logging) iDB2Trace.Log("iDB2VarCharBitData - Value is too large to fit into an iDB2VarCharBitData.");
        throw new System.ArgumentOutOfRangeException("bytes", bytes, MPResourceManager.ArgumentTooLong); 
      }
      m_value = bytes;
    }

    /// <summary>
    /// Gets the value as a byte array.  If either the string value or the ccsid value are set then the bytes value is not used, a new byte array is generated based on the string and ccsid values.
    /// </summary>
    /// <value>Returns a byte array.  If either the string value or the ccsid value are set then the bytes value is not used, a new byte array is generated based on the string and ccsid values.</value>
    /// <exception cref="iDB2NullValueException">The value of this instance is <c>null</c>.</exception>
    public byte [] Value {
      get {
        // A null instance always throws here and never yields a null array.
        if (!m_notNull) {
          throw new iDB2NullValueException("iDB2VarCharBitData");
        }
        else if (m_isBytes) {
          // The stored array is returned directly, so changes a caller makes to it reach this
          // instance.
          return m_value;
        }
        else {
          // A string-backed value builds a new array on every read, using the stored ccsid.
          return MPDataConverter.ConvertStringToBytes(m_stringValue, m_ccsid);
        }
      }
    }

		/// <summary>
		///  The maximum length of data that fits into a <c>iDB2VarCharBitData</c> object, in characters.
		/// </summary>
		public static readonly int MaxLength = 32740;

    /// <summary>
    /// The maximum length of data that fits into a nullable <c>iDB2VarCharBitData</c> object, in characters.  This is the maximum value of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData.MaxLength"/> property less one.
    /// </summary>
    public static readonly int MaxLengthNullable = 32739;
		

    /// <summary>
    ///  Represents a <c>null</c> value that can be assigned to the <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData.Value"/> property of an instance of <c>iDB2VarCharBitData</c>.
    /// </summary>
    public static readonly iDB2VarCharBitData Null = new iDB2VarCharBitData(true);

    /// <summary>
    /// Indicates whether this iDB2VarCharBitData has a null value.
    /// </summary>
    /// <value>Returns <c>true</c> if this iDB2VarCharBitData is null.</value>
    public bool IsNull {
      get {
        return !m_notNull;
      }
    }


    /// <summary>
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to a <see cref="System.String"/> value.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    public override string ToString() {
      // A null instance returns the literal text "Null" instead of throwing.
      if (m_isBytes == true) {
        if (m_value == null || m_notNull == false) {
          return "Null";
        } 
        else {
          // An explicit ccsid takes priority over the job ccsid. When both are zero, the converter
          // runs without a ccsid.
          ushort jccsid = m_ccsid;
          if (jccsid == 0) jccsid = m_jobCCSID;
          if (jccsid == 0) {
			      return MPDataConverter.ConvertBytesToString(m_value, m_value.Length);
          } 
          else {
            return MPDataConverter.ConvertBytesToString(m_value, m_value.Length, jccsid);
          }
        }
      }
      else {
        if (m_stringValue == null || m_notNull == false) {
          return "Null";
        }
        else {
          return m_stringValue;
        }
      }
    }


    /// <summary>
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to a <see cref="System.String"/> value based on the ccsid passed in.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    /// <param name="ccsid">An integer entire value that defines the CCSID of the value as it is stored on the system.</param>
    public string ToString(int ccsid) {
      if (m_isBytes == true) {
        if (m_value == null || m_notNull == false) {
          return "Null";
        } 
        else {
          // The ccsid argument affects only byte-backed values. String-backed values return the
          // stored string unchanged.
          if (ccsid == 0) {
            return MPDataConverter.ConvertBytesToString(m_value, m_value.Length);
          } 
          else {
            return MPDataConverter.ConvertBytesToString(m_value, m_value.Length, (ushort)ccsid);
          }
        }
      }
      else {
        if (m_stringValue == null || m_notNull == false) {
          return "Null";
        }
        else {
          return m_stringValue;
        }
      }
    }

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
      else if (obj.GetType() != typeof(iDB2VarCharBitData)) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2VarCharBitData object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2VarCharBitData).ToString()), "obj");
      }
      if (!m_notNull) {
        iDB2VarCharBitData xvar = (iDB2VarCharBitData)obj;
        if(xvar.IsNull) {
          return 0;
        }
        else {
          return -1; 
        }
      }

      iDB2VarCharBitData xobj = (iDB2VarCharBitData)obj;
      if(xobj.IsNull) { 
        return 1; 
      }

      // Both sides are compared in byte form, so a string-backed side is first converted with its
      // own ccsid.
      byte[] objValue  = this.Value;
      byte[] compValue = ((iDB2VarCharBitData)(obj)).Value;
      int temp = 0;

      // Length decides first, so a shorter value always sorts below a longer one. For example,
      // {0x09} sorts below {0x00, 0x00}.
      if (compValue.Length > objValue.Length) {
        return -1;
      }
      else if (compValue.Length < objValue.Length) {
        return 1;
      }


      // Equal lengths are compared byte by byte as unsigned values, and the first difference wins.
      for (int i = 0; i < objValue.Length; ++i) {
        if ((temp = objValue[i].CompareTo(compValue[i])) != 0) { 
          return temp;
        }
      }
      return 0;
    }

    #endregion

    #region Object Overloads

    /// <summary>
    /// Indicates whether this instance of <see cref="iDB2VarCharBitData"/> and a specified object are equal.
    /// </summary>
    /// <returns><c>true</c> if this instance of <see cref="iDB2VarCharBitData"/> and <c>obj</c> are equal; otherwise, <c>false</c>. Also returns false if <c>obj</c> is <c>null</c> (<c>Nothing</c> in Visual Basic) or is not of type <see cref="iDB2VarCharBitData"/>.</returns>
    /// <param name="obj">The object to evaluate for equality.</param>
    /// <seealso cref="M:System.Object.Equals(System.Object)"/>
    public override bool Equals(object obj) {
      // Another type or a null reference returns false instead of the exception CompareTo would
      // throw.
      if (obj == null || obj.GetType() != typeof(iDB2VarCharBitData)) {
        return false;
      }
      return CompareTo(obj) == 0;
    }

    #endregion

    #region Comparison Operator Overloads

    /// <summary>
    /// Equality operator overload.
    /// </summary>
    /// <param name="x">The <b>iDB2VarCharBitData</b> value on the left side of the equality operator.</param>
    /// <param name="y">The <b>iDB2VarCharBitData</b> value on the right side of the equality operator.</param>
    /// <returns><c>true</c> if an only if the value of <c>x</c> is equal to the value of <c>y</c>; otherwise <c>false</c>.</returns>
    public static bool operator ==(iDB2VarCharBitData x, iDB2VarCharBitData y) {
      // Two nulls compare equal, and one null against a non-null compares unequal, before
      // CompareTo is reached.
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
    /// <param name="x">The <b>iDB2VarCharBitData</b> value on the left side of the not equal operator.</param>
    /// <param name="y">The <b>iDB2VarCharBitData</b> value on the right side of the not equal operator.</param>
    /// <returns><c>true</c> if and only if the value of <c>x</c> is not equal to the value of <c>y</c>; otherwise <c>false</c>.</returns>
    public static bool operator !=(iDB2VarCharBitData x, iDB2VarCharBitData y) {
      if (x.IsNull && y.IsNull) {
        return false;
      }
      if (x.IsNull || y.IsNull) {
        return true;
      }
      return !(x.CompareTo(y) == 0);
    }    

    #endregion

    #region Implicit Converstion Operators

    /// <summary>
    /// Provides implicit converstion from a byte array to <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.
    /// </summary>
    /// <param name="i">A byte array.</param>
    public static implicit operator iDB2VarCharBitData(byte[] i) {
      return new iDB2VarCharBitData(i);
    }

    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to a byte array.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static implicit operator byte[](iDB2VarCharBitData i) {
      return i.Value;
    }

    /// <summary>
    /// Provides implicit converstion from a string to <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.
    /// </summary>
    /// <param name="i">A <see cref="System.String"/> value.</param>
    public static implicit operator iDB2VarCharBitData(string i) {
      return new iDB2VarCharBitData(i);
    }

    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to a string.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static implicit operator string(iDB2VarCharBitData i) {
      // The configured ccsid is used only when CharBitDataAsString is on and the ccsid is not -1.
      // Otherwise ToString() is used, so a null instance converts to the text "Null".
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return i.ToString(iDB2ProviderSettings.CharBitDataCcsid); 
      }
      else {
        return i.ToString(); 
      }
    }

    #endregion

    #region Explicit Converstion Operators

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Binary"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2Binary(iDB2VarCharBitData i) {
      // Value throws for a null instance, so converting a null instance this way throws.
      return new iDB2Binary(i.Value);
    }


    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarBinary"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2VarBinary(iDB2VarCharBitData i) {
      return new iDB2VarBinary(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Blob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2Blob(iDB2VarCharBitData i) {
      return new iDB2Blob(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Char"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2Char(iDB2VarCharBitData i) {
      // A null instance becomes an iDB2Char holding the text "Null". The same holds for every
      // ToString-based conversion below.
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Char(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Char(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarChar"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2VarChar(iDB2VarCharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2VarChar(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2VarChar(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator  iDB2CharBitData(iDB2VarCharBitData i) {
      // The raw fields are passed through so the value keeps its form and ccsid. A byte-backed
      // value loses m_jobCCSID, and the new byte-array constructor does not check the fixed type's
      // MaxLength.
      if (i.m_isBytes) { 
        return new iDB2CharBitData(i.m_value);
      }
      else {
        return new iDB2CharBitData(i.m_stringValue, i.m_ccsid);
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Graphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2Graphic(iDB2VarCharBitData i) {
       if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Graphic(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Graphic(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2VarGraphic(iDB2VarCharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2VarGraphic(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2VarGraphic(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2Clob(iDB2VarCharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Clob(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Clob(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2DbClob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.</param>
    public static explicit operator iDB2DbClob(iDB2VarCharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2DbClob(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2DbClob(i.ToString());
      }
    }

    #endregion

    /// <summary>
    /// The hash code for this value
    /// </summary>
    /// <returns>The hash code for this value</returns>
    public override int GetHashCode() {
      // The hash comes from the byte contents that CompareTo uses, and is 0 for null values.
      if (!m_notNull)
        return 0;
      byte[] bytes = Value;
      int hash = bytes.Length;
      for (int i = 0; i < bytes.Length; ++i)
        hash = unchecked(hash * 31 + bytes[i]);
      return hash;
    }

    // used by Null to build null object
    private iDB2VarCharBitData(bool isNull) { 

      m_value   = null; 
      m_notNull = !isNull; 
      m_ccsid   = 0; 
      m_jobCCSID = 0;
      m_isBytes = false; 
      m_stringValue = null; 
    }

    /// <summary>
    /// This constructor copies the bytes and records the job ccsid used by ToString(). It performs
    /// no MaxLength check, and byteValue must not be null.
    /// </summary>
    internal iDB2VarCharBitData(byte[] byteValue, ushort jobCCSID) {
      m_value = new byte[byteValue.Length];
      Array.Copy(byteValue, m_value, byteValue.Length);
      m_notNull = true;
      m_ccsid   = 0; 
      m_isBytes = true; 
      m_jobCCSID = jobCCSID;
      m_stringValue = null; 
    }

    internal bool IsBytes() {
      return m_isBytes;
    } 
  }
}
