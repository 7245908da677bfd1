using System;

namespace IBM.Data.DB2.iSeries {
  /// <summary>
  /// Equivalent to the SQLCHARBITDATA SQLType.
  /// </summary>
  public struct iDB2CharBitData : IiDB2Nullable, IComparable {
    /// <summary>
    /// A struct that holds either bytes (m_isBytes true, m_value set) or a string with an optional
    /// ccsid (m_isBytes false, m_stringValue set). m_notNull decides nullness on its own, so
    /// default(iDB2CharBitData) is null because every field starts at false, zero or null.
    /// </summary>
    private bool    m_notNull;
    private ushort	m_ccsid;
    /// <summary>
    /// m_jobCCSID is set only by the internal byte constructor. ToString() falls back to it when
    /// m_ccsid is zero.
    /// </summary>
    private ushort	m_jobCCSID;
    private bool    m_isBytes;
    private byte[]  m_value;
    private string  m_stringValue;


    /// <overloads>Initializes an instance of this type.</overloads>
    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> structure with the specified binary value.
    /// </summary>
    /// <param name="data">A byte array. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2CharBitData(byte[] data) {
      m_ccsid    = 0;
      m_jobCCSID = 0;
      m_stringValue = null;
      if (data != null) {
        // The caller's array is copied, so later changes to data do not alter this value. This
        // constructor does not check MaxLength.
        m_value = new byte[data.Length];
        Array.Copy(data, m_value, data.Length);
        m_notNull	= true;
        m_isBytes   = true;
      }
      else {
        m_value	= null;
        m_notNull = false;
        m_isBytes = false;
      }
    }


    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> structure with the specified string value.
    /// </summary>
    /// <param name="data">A <see cref="System.String"/> object. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    public iDB2CharBitData(string data) {
      m_ccsid    = 0;
      m_jobCCSID = 0;
      m_isBytes  = false;
      m_value   = null;
      if (data != null) {
        // The string is kept as given. It becomes bytes only when Value is read, and with ccsid 0
        // here.
        m_stringValue = data;
        m_notNull = true;
      }
      else { 
        m_stringValue = null; 
        m_notNull = false; 
      }
    }

    /// <summary>
    /// Initializes an instance of the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> structure with the specified string value and ccsid.
    /// </summary>
    /// <param name="data">A <see cref="System.String"/> object. If <c>data</c> is <c>null</c> or a null reference (<c>Nothing</c> in Visual Basic), then the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData.IsNull"/> property will be set to <c>true</c>.</param>
    /// <param name="ccsid">An integer entire value that defines the CCSID of the value as it is stored on the system.</param>
    public iDB2CharBitData(string data, int ccsid) {
      m_ccsid    = 0;
      m_jobCCSID = 0;
      m_isBytes  = false;
      m_value    = null;
      if (data != null) {
        m_stringValue = data;
        // The cast to ushort keeps the low 16 bits, so a negative or oversized ccsid is stored as
        // a different number. For example, -1 becomes 65535 and 65537 becomes 1.
        m_ccsid    = (ushort)ccsid;
        m_notNull = true;
      }
      else { 
        m_stringValue = null; 
        m_notNull = false; 
      }
    }

    /// <summary>
    /// This constructor keeps the caller's array without copying it, and it is the only constructor
    /// that enforces MaxLength. bytes must not be null, because Length is read before any check.
    /// </summary>
    internal iDB2CharBitData(bool calledByProvider, byte[] bytes) {
      m_isBytes     = true;
      m_notNull     = true;
      m_ccsid       = 0;
      m_jobCCSID    = 0;
      m_stringValue = null;

      // Values longer than MaxLength (32766) are rejected. A length of exactly 32766 is accepted.
      if (bytes.Length > MaxLength) {
        if (iDB2Trace.Logging) iDB2Trace.Log("iDB2CharBitData - Value is too large to fit into an iDB2CharBitData.");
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
        // Nullness is checked first, so a null instance always throws and never returns a null
        // array.
        if (!m_notNull) {
          throw new iDB2NullValueException("iDB2CharBitData");
        }
        else if (m_isBytes) {
          // For byte-backed values the stored array is returned directly, so a caller who changes
          // it changes this instance.
          return m_value;
        }
        else {
          // For string-backed values a new array is built on every read, so two reads return
          // different array objects.
          return MPDataConverter.ConvertStringToBytes(m_stringValue, m_ccsid);
        }
      }
    }

		/// <summary>
		///  The maximum length of data that fits into a <c>iDB2CharBitData</c> object, in characters.
		/// </summary>
		public static readonly int MaxLength = 32766;

    /// <summary>
    /// The maximum length of data that fits into a nullable <c>iDB2CharBitData</c> object, in characters.  This is the maximum value of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData.MaxLength"/> property less one.
    /// </summary>
    public static readonly int MaxLengthNullable = 32765;
		

    /// <summary>
    ///  Represents a <c>null</c> value that can be assigned to the <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData.Value"/> property of an instance of <c>iDB2CharBitData</c>.
    /// </summary>
    public static readonly iDB2CharBitData Null = new iDB2CharBitData(true);

    /// <summary>
    /// Indicates whether this iDB2CharBitData has a null value.
    /// </summary>
    /// <value>Returns <c>true</c> if this iDB2CharBitData is null.</value>
    public bool IsNull {
      get {
        return !m_notNull;
      }
    }

    /// <summary>
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to a <see cref="System.String"/> value.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    public override string ToString() {
      // Text is produced from whichever form the value holds. A null instance returns the literal
      // text "Null" instead of throwing.
      if (m_isBytes == true) {
        if (m_value == null || m_notNull == false) {
          return "Null";
        } 
        else {
          // The explicit ccsid wins over the job ccsid. When both are zero, the converter is
          // called without a ccsid.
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
    /// Converts an instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to a <see cref="System.String"/> value based on the ccsid passed in.
    /// </summary>
    /// <returns>Returns a <see cref="System.String"/> value.</returns>
    /// <param name="ccsid">An integer entire value that defines the CCSID of the value as it is stored on the system.</param>
    public string ToString(int ccsid) {
      if (m_isBytes == true) {
        if (m_value == null || m_notNull == false) {
          return "Null";
        } 
        else {
          // The ccsid argument applies only to byte-backed values. String-backed values return the
          // stored string whatever ccsid is passed.
          if (ccsid == 0) {
            return MPDataConverter.ConvertBytesToString(m_value, m_value.Length);
          } 
          else {
            // The cast to ushort keeps the low 16 bits of ccsid, the same as in the
            // string-and-ccsid constructor.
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
    /// Compares this instance to a specified UDT object and returns an integer that indicates whether the value of this instance is less than, equal to or, or greater than the value of the specified object.
    /// </summary>
    /// <param name="obj">An object to compare, or a <c>null</c>  value.</param>
    /// <returns>An integer that indicates the relationship of this instance to <c>obj</c>: less than zero, the value of this instance is less than the value of <c>obj</c>; zero, the value of this instance is equal to the value of <c>obj</c>; or greater than zero, the value of this instance is greater than the value of <c>obj</c>. For more information, see the <see cref="System.IComparable.CompareTo">IComparable.CompareTo</see> method reference page. </returns>
    /// <exception cref="System.ArgumentException">The value of the <c>obj</c> parameter cannot be null, has to be an UDT instance of the correct type.</exception>
    public int CompareTo(object obj) {   
      // A null reference is rejected with an exception, while a null-valued iDB2CharBitData is
      // compared normally: null sorts below every non-null value and equals another null.
      if (obj == null) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }
      else if (obj.GetType() != typeof(iDB2CharBitData)) {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2CharBitData object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2CharBitData).ToString()), "obj");
      }
      if (!m_notNull) {
        iDB2CharBitData xvar = (iDB2CharBitData)obj;
        if(xvar.IsNull) {
          return 0;
        }
        else {
          return -1; 
        }
      }

      iDB2CharBitData xobj = (iDB2CharBitData)obj;
      if(xobj.IsNull) { 
        return 1; 
      }

      // Both sides are compared as bytes through Value. A string-backed side is therefore
      // converted with its own ccsid first.
      byte[] objValue  = this.Value;
      byte[] compValue = ((iDB2CharBitData)(obj)).Value;
      int temp = 0;

      // A shorter value always sorts first, whatever its bytes. For example, {0xFF} sorts below
      // {0x00, 0x00}.
      if (compValue.Length > objValue.Length) {
        return -1;
      }
      else if (compValue.Length < objValue.Length) {
        return 1;
      }

      // Equal lengths are compared byte by byte as unsigned values, and the first difference
      // decides the result.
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
    /// Determines if the two objects are the same
    /// </summary>
    /// <param name="obj">obj to be compared to this object</param>
    /// <returns>if the two objects ar the same</returns>
    /// <seealso cref="M:System.Object.Equals(System.Object)"/>
    public override bool Equals(object obj) {
      // Any other type or a null reference gives false instead of the exception CompareTo would
      // throw.
      if (obj == null || obj.GetType() != typeof(iDB2CharBitData)) {
        return false;
      }
      return CompareTo(obj) == 0;
    }

    #endregion

    #region Comparison Operator Overloads

    /// <summary>
    /// Determines if two <see cref="iDB2CharBitData"/> objects are equal
    /// </summary>
    /// <param name="x">first object</param>
    /// <param name="y">second object</param>
    /// <returns>boolean value indicating if the objects are equal or not</returns>
    public static bool operator ==(iDB2CharBitData x, iDB2CharBitData y) {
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
    /// Determines if two <see cref="iDB2CharBitData"/> objects are not equal.
    /// </summary>
    /// <param name="x">first object</param>
    /// <param name="y">second object</param>
    /// <returns>boolean value indicating if the objects are not equal or not</returns>
    public static bool operator !=(iDB2CharBitData x, iDB2CharBitData y) {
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
    /// Provides implicit converstion from a byte array to <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.
    /// </summary>
    /// <param name="i">A byte array.</param>
    public static implicit operator iDB2CharBitData(byte[] i) {
      return new iDB2CharBitData(i);
    }
    
    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to a byte array.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static implicit operator byte[](iDB2CharBitData i) {
      return i.Value;
    }
    
    /// <summary>
    /// Provides implicit converstion from a string to <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.
    /// </summary>
    /// <param name="i">A <see cref="System.String"/> value.</param>
    public static implicit operator iDB2CharBitData(string i) {
      return new iDB2CharBitData(i);
    }

    /// <summary>
    /// Provides implicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to a string.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static implicit operator string(iDB2CharBitData i) {
      // The configured ccsid is used only when CharBitDataAsString is on and the ccsid is not -1.
      // Otherwise the conversion uses ToString(), so a null instance converts to the text "Null"
      // rather than a null string.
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
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Binary"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2Binary(iDB2CharBitData i) {
      // Value throws iDB2NullValueException for a null instance, so converting a null instance
      // this way throws.
      return new iDB2Binary(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarBinary"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2VarBinary(iDB2CharBitData i) {
      return new iDB2VarBinary(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Blob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2Blob(iDB2CharBitData i) {
      return new iDB2Blob(i.Value);
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Char"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2Char(iDB2CharBitData i) {
      // A null instance becomes an iDB2Char holding the text "Null", not a null iDB2Char. The same
      // holds for every ToString-based conversion below.
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Char(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Char(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarChar"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2VarChar(iDB2CharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2VarChar(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2VarChar(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarCharBitData"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2VarCharBitData(iDB2CharBitData i) {
      // The raw fields are passed through so that bytes stay bytes and the string keeps its ccsid.
      // For a null instance, the null m_stringValue gives a null result. Only m_ccsid carries
      // over, so a byte-backed value loses its m_jobCCSID.
      if (i.m_isBytes) { 
        return new iDB2VarCharBitData(i.m_value);
      }
      else {
        return new iDB2VarCharBitData(i.m_stringValue, i.m_ccsid);
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Graphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2Graphic(iDB2CharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Graphic(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Graphic(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2VarGraphic"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2VarGraphic(iDB2CharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2VarGraphic(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2VarGraphic(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2Clob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2Clob(iDB2CharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2Clob(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2Clob(i.ToString());
      }
    }

    /// <summary>
    /// Provides explicit converstion from <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/> to <see cref="IBM.Data.DB2.iSeries.iDB2DbClob"/>.
    /// </summary>
    /// <param name="i">An instance of <see cref="IBM.Data.DB2.iSeries.iDB2CharBitData"/>.</param>
    public static explicit operator  iDB2DbClob(iDB2CharBitData i) {
      if (iDB2ProviderSettings.CharBitDataAsString && iDB2ProviderSettings.CharBitDataCcsid != -1) { 
        return new iDB2DbClob(i.ToString(iDB2ProviderSettings.CharBitDataCcsid));
      }
      else {
        return new iDB2DbClob(i.ToString());
      }
    }

    #endregion

    /// <summary>
    /// The hash code for the value
    /// </summary>
    /// <returns>The hash code</returns>
    public override int GetHashCode() {
      // The hash comes from the bytes that Value returns, so instances that Equals reports as
      // equal hash the same. A null instance hashes to 0.
      if (!m_notNull)
        return 0;
      int hash = 17;
      foreach (byte b in Value) hash = unchecked(hash * 31 + b);
      return hash;
    }

    // used by Null to build null object
    private iDB2CharBitData(bool isNull) { 

      m_value   = null; 
      m_notNull = !isNull; 
      m_ccsid   = 0; 
      m_isBytes = false; 
      m_jobCCSID = 0;
      m_stringValue = null; 
    }

    /// <summary>
    /// This constructor copies the bytes and records the job ccsid, which ToString() uses when
    /// m_ccsid is zero. It performs no MaxLength check, and byteValue must not be null.
    /// </summary>
    internal iDB2CharBitData(byte[] byteValue, ushort jobCCSID) {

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
