using System;
using System.Data;
using System.Text;
using System.Xml.Schema;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// Represents a variable-length character string used to store XML objects in an iSeries server.
  /// <para>The value can be a maximum of 2GB bytes (integer max which includes some xml headers) long.
  /// A value will result in a server error (unless a smaller length is set by the <see cref="iDB2Parameter.Size"/> property
  /// of the parameter.</para>
  /// The length of the string can be any value that is not larger than the maximum length of the value. 
  /// <para>Values of this type implement the iDB2Nullable interface, and as such can be null. 
  /// Similarly, the IsNull property may be used to verify whether the instance has a NULL value.</para>
  /// </summary>
  public struct iDB2Xml : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The largest possible value that can be stored in an instance of this type. 
    /// <para>Any value set to this instance that exceeds this length will result in a server error.</para>
    /// </summary>
    public static readonly int MaxLength = 2147483647;

    //
    // Data members
    //
    private bool m_notNull;		// m_value is meaningfull if and only if this is true
    /// <summary>
    /// Text form with any leading XML declaration removed; filled lazily from m_byteValue when
    /// needed.
    /// </summary>
    private string m_stringValue;
    /// <summary>
    /// Raw bytes in the encoding named by m_ccsid; filled lazily from the text by GetBytes when the
    /// value was built from a string.
    /// </summary>
    private byte[] m_byteValue; // EBCDIC format if needed
    /// <summary>
    /// Identifies the encoding of m_byteValue and is passed as the source code page to
    /// cwbNL_ConvertCodePagesEx.
    /// </summary>
    private UInt16 m_ccsid;

    //
    // Constructor
    //
    /// <summary>
    /// Creates a new instance of the iDB2Xml structure with a supplied string.
    /// </summary>
    /// <param name="data">The initial value of the iDB2Xml instance.</param>
    public iDB2Xml(string data)
    {
      m_byteValue = null;
      m_stringValue = null;
      // The string constructor stores 1202; convertStringToByteArray produces little-endian UTF-16
      // bytes to match it.
      m_ccsid = 1202;
      if (data != null)
      {
        // check if there is a an XML header
        int index = (-1);
        int len = data.Length;
        if (len >= 1)
        {
          char ch = data[0];
          // BitConverter uses machine byte order, so on little-endian hosts U+FEFF gives FF FE;
          // the check matches a leading byte-order mark.
          byte[] b = BitConverter.GetBytes(ch);
          if (b[0] == 0xff && b[1] == 0xfe)
          {
            //BOM FFFE indicates the start of the xml header
            index = 0;
          }
        }
        // The declaration is only looked for in the first 20 characters, e.g. after a BOM or a
        // little leading text; a declaration starting later is kept.
        if (data.IndexOf("<?xml version=", 0, (len < 20 ? len : 20)) >= 0)
          index = data.IndexOf('>'); // end of xml header
        // len > index always holds when index came from IndexOf, so Substring(index + 1) may give
        // an empty string when '>' is last.
        if ((index >= 0) && (len > index))
          m_stringValue = data.Substring(index + 1);
        // No header was stripped, so the text is kept as given.
        if (m_stringValue == null)
          m_stringValue = data;
        m_notNull = true;
      }
      else
      {
        m_stringValue = null;
        m_notNull = false;
      }
    }

    //
    /// <summary>
    /// Creates a new instance of the iDB2Xml structure with a supplied byte[].
    /// </summary>
    /// <param name="data">The initial value of the iDB2Xml instance.</param>
    public iDB2Xml(byte[] data)
    {
      m_stringValue = null;
      // Bytes default to 1208 unless the first two bytes show UTF-16; at least two bytes are
      // needed to detect it.
      m_ccsid = 1208;
      if (data != null)
      {
        m_byteValue = data;
        m_notNull = true;
        // check for BOM
        int len = data.Length;
        if (len >= 2)
        {
          if (data[0] == 0xff && data[1] == 0xfe)
          {
            // utf16-LE
            m_ccsid = 1202;
          }
          else if (data[0] == 0xfe && data[1] == 0xff)
          {
            // utf16-BE
            m_ccsid = 1200;
          }
          else if (data[0] == 0x00 && data[1] == 0x3c)
          {
            // utf16-BE without BOM
            m_ccsid = 1200;
          }
          else if (data[0] == 0x3c && data[1] == 0x00)
          {
            // utf16-LE without BOM
            m_ccsid = 1202;
          }
        }
      }
      else
      {
        m_byteValue = null;
        m_notNull = false;
      }
    }

    //
    // Internal constructor for the provider that does not have to convert
    // the data 
    //
    internal iDB2Xml(bool calledByProvider, byte[] bytes, UInt16 ccsid)
    {
      // value will not be validated, GetBytes method will need to be called by the provider.
      // the get accesor for Value will call the convertByteArrayToString method.
      m_stringValue = null;
      // The ccsid is taken as given; the bytes are neither checked nor converted until Value or
      // ToString needs text.
      m_ccsid = ccsid;
      // byte[].Length is an int, so it can never exceed int.MaxValue (MaxLength) and this branch
      // is not reachable.
      if (bytes.Length > MaxLength)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log("iDB2Xml constructor - Value is too large to fit into an iDB2Xml.");
        // Accessing bytes.Length first means a null array throws NullReferenceException before
        // this check.
        throw new System.ArgumentOutOfRangeException("bytes", bytes, MPResourceManager.ArgumentTooLong);
      }
      else
      {
        m_byteValue = bytes;
        m_notNull = true;
      }
    }

    //
    // Properties:	Value, IsNull
    //
    /// <summary>
    /// Gets the value of the iDB2Xml instance.
    /// <para>If the IsNull property is true, a iDB2NullValueException is thrown.</para>
    /// </summary>
    public string Value
    {
      get
      {
        if (m_notNull == true)
        {
          // The conversion result is cached in this copy of the struct only; a copy taken earlier
          // converts again on its own.
          if (m_stringValue == null)
            m_stringValue = convertByteArrayToString(ref m_byteValue, m_ccsid);
          return (m_stringValue);
        }
        else throw new iDB2NullValueException("iDB2Xml");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the iDB2Xml instance is NULL.
    /// <para>This property must be examined before using the instance, to prevent a iDB2XmlNull.iDB2NullValueException from being thrown.</para>
    /// If the property is not checked, and the instance is NULL, then the Value property will throw an exception. 
    /// </summary>
    public bool IsNull
    {
      get { return !m_notNull; }
    }

    /// <summary>
    /// Converts a byte array to a string
    /// </summary>
    /// <param name="byteArray">The byte array to convert.</param>
    /// <param name="ccsid">The EBCDIC or UNICODE ccsid of the byte array.</param>
    /// <returns>A string of the value held in the byte array.</returns>
    private string convertByteArrayToString(ref byte[] byteArray, UInt16 ccsid)
    {
      int byteArrayLength = byteArray.Length;
      // An empty array gives an empty string without calling the converter.
      if (byteArrayLength == 0)
      {
        return (String.Empty);
      }
      bool isDoubleByteCcsid = false;
      foreach (int dbccsid in iDB2Constants.doubleByteCcsidList)
      {
        if (ccsid == dbccsid)
        {
          isDoubleByteCcsid = true;
          break;
        }
      }
      // Output buffer in bytes: the same size for double-byte input, double otherwise. E.g. 10
      // single-byte chars need 20 bytes of UTF-16.
      int strLen = isDoubleByteCcsid ? byteArrayLength : byteArrayLength * 2;
      uint affectedChars = 0;
      uint unconverted = 0;
      uint firstError = 0;
      // Unmanaged buffer; it must be freed on every path, which is why each branch below calls
      // FreeHGlobal.
      IntPtr strPtr = Marshal.AllocHGlobal(strLen);
      uint rc;
      try
      {
        // Converts from the stored ccsid to 1202 (UTF-16) into strPtr.
        rc = CwbCore.cwbNL_ConvertCodePagesEx((uint)ccsid, 1202u, (uint)byteArrayLength, (uint)strLen,
                    byteArray, strPtr, ref affectedChars, ref firstError, ref unconverted, IntPtr.Zero);
      }
      catch (Exception e)
      {
        // Free before rethrowing, since the finally-less try leaves the buffer otherwise owned by
        // nobody.
        Marshal.FreeHGlobal(strPtr);
        String msg1 = "Exception calling cwbNL_ConvertCodePagesEx from iDB2Xml.ConvertByteArrayToString.";
        throw new iDB2DCFunctionErrorException(e, msg1);
      }
      if (rc != 0)
      {		// conversion failed
        Marshal.FreeHGlobal(strPtr);
        if (iDB2Trace.Logging) iDB2Trace.Log("iDB2Xml.ConvertByteArrayToString - Conversion error: rc = "
            + rc.ToString() + ", number of errors = " + affectedChars.ToString() + ", position of first error = "
            + firstError.ToString());
        // A nonzero return code surfaces as InvalidCastException, so callers reading Value may see
        // that type on bad data.
        throw new System.InvalidCastException(MPResourceManager.BinaryToStringConversionError);
      }
      else
      {    // no error 
        // The count reported in unconverted is treated as a byte count and halved to get UTF-16
        // characters.
        byteArrayLength = ((int)unconverted) / 2;
        // Passing null to TrimEnd removes trailing whitespace, which includes padding left in the
        // buffer.
        string returnString = Marshal.PtrToStringUni(strPtr, byteArrayLength).TrimEnd((Char[])null);
        Marshal.FreeHGlobal(strPtr);
        int index = (-1);
        byteArrayLength = returnString.Length;
        if (byteArrayLength >= 1)
        {
          char ch = returnString[0];
          byte[] b = BitConverter.GetBytes(ch);
          if (b[0] == 0xff && b[1] == 0xfe)
          {
            //BOM FFFE indicates the start of the xml header
            index = 0;
          }
        }
        // Same header stripping as the string constructor: a declaration within the first 20
        // characters is removed up to the first '>'.
        if (returnString.IndexOf("<?xml version=", 0, (byteArrayLength < 20 ? byteArrayLength : 20)) >= 0)
          index = returnString.IndexOf('>'); // end of xml header
        if ((index >= 0) && (byteArrayLength > index))
          returnString = returnString.Substring(index + 1);
        return (returnString);
      }
    }

    /// <summary>
    /// Converts a string to a byte array.  This is used to convert the stored string 
    /// value into UNICODE bytes when the GetBytes method is called.  
    /// </summary>
    /// <param name="str">The string to convert.</param>
    /// <returns>UNICODE equivalent byte array.</returns>
    private byte[] convertStringToByteArray(ref string str)
    {
      int strLength = str.Length;
      // Two bytes per char; e.g. "ab" becomes 4 bytes, in machine byte order from BitConverter.
      byte[] retBytes = new byte[strLength * 2];
      for (int i = 0; i < strLength; i++)
      {
        byte[] tempBytes = BitConverter.GetBytes(str[i]);
        Array.Copy(tempBytes, 0, retBytes, (i * 2), tempBytes.Length);
      }
      return (retBytes);
    }

    /// <summary>
    /// Returns a string representation of this iDB2Xml instance. 
    /// </summary>
    /// <returns>A string representation of this iDB2Xml instance. </returns>
    public override string ToString()
    {
      // Unlike Value, this does not throw on NULL, returning the text "Null".
      if (!m_notNull)
        return "Null";
      else
      {
        if (m_stringValue == null)
          m_stringValue = convertByteArrayToString(ref m_byteValue, m_ccsid);
        return (m_stringValue);
      }
    }

    /// <summary>
    /// Resturns a byte array representing this iDB2Xml instance.
    /// <para>The stored string is converted to a UNICODE byte array if the value
    /// was not set with a byte array.</para>
    /// </summary>
    /// <returns>A byte array representation of this iDB2Xml instance. </returns>
    public byte[] GetBytes()
    {
      // Throws on NULL, so the implicit byte[] conversion also throws for a NULL instance.
      if (!m_notNull)
        throw new iDB2NullValueException("iDB2Xml");
      // Bytes are generated from the text only when the value came from a string; later calls
      // return the same array.
      if (m_byteValue == null)
        m_byteValue = convertStringToByteArray(ref m_stringValue);
      // The stored array itself is returned, so changes to it by the caller alter this instance.
      return m_byteValue;
    }


    /// <summary>
    /// Returns a string representation of this iDB2Xml instance 
    /// with the corresponding data removed from the new string. 
    /// <para> For example, an iDB2Xml is constructed with a input string such is
    ///   &lt;?xml version="1.0" encoding="ibm-37"?>&lt;Catalog>....&lt;/Catalog> </para>
    /// In this case GetString will return
    ///   &lt;Catalog>....&lt;/Catalog>  
    /// </summary>
    /// <returns>A string representation of this iDB2Xml instance. </returns>
    public string GetString()
    {
      // Same behavior as ToString: "Null" for a NULL instance instead of an exception.
      if (!m_notNull)
        return "Null";

      if (m_stringValue == null)
        m_stringValue = convertByteArrayToString(ref m_byteValue, m_ccsid);
      return (m_stringValue);
    }

    //
    // Conversion operators
    // 
    /// <summary>
    /// Converts the supplied string to an iDB2Xml instance.
    /// </summary>
    /// <param name="i">A string that represents a iDB2Xml instance.</param>
    /// <returns>A iDB2Xml instance that has a value of i.</returns>
    public static implicit operator iDB2Xml(string i)
    {
      return new iDB2Xml(i);
    }

    /// <summary>
    /// Converts the supplied byte[] to an iDB2Xml instance.
    /// </summary>
    /// <param name="b">A byte[] that represents a iDB2Xml instance.</param>
    /// <returns>A iDB2Xml instance that is represented by b.</returns>
    public static implicit operator iDB2Xml(byte[] b)
    {
      return new iDB2Xml(b);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a string representation. 
    /// </summary>
    /// <param name="i">A iDB2Xml instance that represents a string.</param>
    /// <returns>A string with a value the same as the value of i.</returns>
    public static implicit operator string(iDB2Xml i)
    {
      return i.Value;
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a byte[] representation. 
    /// </summary>
    /// <param name="i">A iDB2Xml instance.</param>
    /// <returns>A byte[] with a value same as that represented by i.</returns>
    public static implicit operator byte[](iDB2Xml i)
    {
      return i.GetBytes();
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml to a iDB2Char instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2Char instance that represents i</returns>
    public static explicit operator iDB2Char(iDB2Xml i)
    {
      return new iDB2Char(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml to a iDB2VarChar instance.
    /// Must be explicit because Varchar could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2VarChar instance that represents i</returns>
    public static explicit operator iDB2VarChar(iDB2Xml i)
    {
      return new iDB2VarChar(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml to a iDB2CharBitData instance.
    /// Must be explicit because Char could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2CharBitData instance that represents i</returns>
    public static explicit operator iDB2CharBitData(iDB2Xml i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a iDB2VarCharBitData instance.
    /// Must be explicit because Varchar could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml to convert</param>
    /// <returns>A iDB2VarCharBitData instance that represents i</returns>
    public static explicit operator iDB2VarCharBitData(iDB2Xml i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a iDB2Graphic instance.
    /// Must be explicit because Graphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2Graphic instance that represents i</returns>
    public static explicit operator iDB2Graphic(iDB2Xml i)
    {
      return new iDB2Graphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a iDB2VarGraphic instance.
    /// Must be explicit because VarGraphic could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2VarGraphic instance that represents i</returns>
    public static explicit operator iDB2VarGraphic(iDB2Xml i)
    {
      return new iDB2VarGraphic(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml to a iDB2Clob instance.
    /// Must be explicit because Clob could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2Clob instance that represents i</returns>
    public static explicit operator iDB2Clob(iDB2Xml i)
    {
      return new iDB2Clob(i.Value);
    }

    /// <summary>
    /// Converts the value of the supplied iDB2Xml instance to a iDB2DbClob instance.
    /// Must be explicit because DbClob could be to small.
    /// </summary>
    /// <param name="i">A iDB2Xml instance to convert</param>
    /// <returns>A iDB2DbClob instance that represents i</returns>
    public static explicit operator iDB2DbClob(iDB2Xml i)
    {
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
      if (obj == null)
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
        throw new System.ArgumentException(MPResourceManager.NullCompareValue);
      }
      if (obj.GetType() != typeof(iDB2Xml))
      {
        if (iDB2Trace.Logging) iDB2Trace.Log(this, "Object is not an iDB2Xml object.");
        throw new System.ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Xml).ToString()), "obj");
      }

      if (!m_notNull)
      {
        iDB2Xml objObj = (iDB2Xml)obj;
        if (objObj.IsNull) return 0;
        else return -1;
      }
      else
      {
        iDB2Xml thisObj = (iDB2Xml)obj;
        if (thisObj.IsNull) return 1;
        else
        {
          // Compares through Value so a byte-only instance is converted first; comparison is
          // culture-sensitive and sees text with the header removed.
          return Value.CompareTo(((iDB2Xml)obj).Value);
        }
      }
    }

    /// <summary>
    /// Determines whether the supplied object is equal to this iDB2Xml instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>True iff the objects are equal, false otherwise.</returns>
    public override bool Equals(object obj)
    {
      // Returns false for null or another type, then treats two NULLs as equal.
      if ((obj == null) || (obj.GetType() != typeof(iDB2Xml))) return false;
      return (CompareTo(obj) == 0);
    }

    /// <summary>
    /// Compares two objects for equality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2Xml instance to check for equality.</param>
    /// <param name="y">A iDB2Xml instance to check for equality.</param>
    /// <returns>True iff the objects are equal.</returns>
    public static bool operator ==(iDB2Xml x, iDB2Xml y)
    {
      // Pre-Everett, SqlXml object did not define null semantics.
      // In Everett, it was decided that, in keeping with the rest of the
      // SqlTypes, to treat null as a null value.
      // Since changing the semantics is a behaviour change, in order to
      // preserve compat with old apps, we hack it here so that "null == null"
      // returns true.

      if (x.IsNull && y.IsNull) return true;

      // Exactly one side is NULL here.
      if (x.IsNull || y.IsNull) return false;

      // Both sides are non-NULL and are compared as converted text.
      return (x.CompareTo(y) == 0);
    }

    /// <summary>
    /// Compares two objects for inequality.
    /// <para>Note that System.Data.SqlTypes.SqlDbType.Null == System.Data.SqlTypes.SqlDbType.Null evaluates to True in this structure,
    /// in contrast to System.Data.SqlTypes.SqlDbType implementation in the dotnet framework.</para>
    /// 
    /// </summary>
    /// <param name="x">A iDB2Xml instance to check for inequality.</param>
    /// <param name="y">A iDB2Xml instance to check for inequality.</param>
    /// <returns></returns>
    public static bool operator !=(iDB2Xml x, iDB2Xml y)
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
      // Testing m_notNull instead of the text, because a non-NULL value may hold only bytes; all
      // NULLs hash to 0.
      if (!m_notNull)
        return 0;

      // Hashing uses the converted text so that instances built from bytes or from a string
      // holding the same text hash alike.
      if (m_stringValue == null)
        m_stringValue = convertByteArrayToString(ref m_byteValue, m_ccsid);
      return m_stringValue.GetHashCode();
    }

    //
    // Private constructor to create null value.
    //
    private iDB2Xml(bool isNull)
    {
      m_stringValue = null;
      m_byteValue = null;
      m_notNull = !isNull;
      // The ccsid here is never used, since a NULL instance never converts.
      m_ccsid = 1208;
    }

    //
    // Null
    //
    /// <summary>
    /// Represents a NULL iDB2Xml instance.
    /// </summary>
    public static readonly iDB2Xml Null = new iDB2Xml(true);
  }
}
