using System;

namespace IBM.Data.DB2.iSeries
{
	/// <summary> 
	/// iDB2Rowid represents a variable length value from type ROWID
  /// maximum length of 40 bytes. It may 
  /// contain the value of "Null", which is equivalent to a database null state.
  /// </summary>
  public struct iDB2Rowid : IiDB2Nullable, IComparable
	{
    /// <summary>
    /// The maximum length of an iDB2Rowid value.
    /// </summary>
    public static readonly int MaxLength = 40;

    /// <summary>
    /// The minimum length of an iDB2Rowid value.
    /// </summary>
    public static readonly int MinLength = 26;

    /// <summary>
    /// Holds a private copy of the caller's bytes, made by the byte-array constructor.
    /// </summary>
    private byte[] m_value;		// The byte array value held in this structure.
    /// <summary>
    /// Stored inverted so that default(iDB2Rowid), with every field zeroed, is a database null.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Constructor for converting a byte array into an iDB2Rowid value.
    /// </summary>
    /// <param name="bytes">The array of bytes to wrap inside this structure.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="bytes"/> exceeds  
    /// 40 bytes in length.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="bytes"/> less than 
    /// 26 bytes in length.</exception>
    public iDB2Rowid(byte[] bytes)
    {
      // Both fields are assigned first because a struct constructor must set them on every path.
      m_notNull = false;
      m_value = null;

      // A null array yields a null value. Any non-null array must be between 26 and 40 bytes, both
      // limits inclusive.
      if(bytes != null)
      {
        // The maximum is checked before the minimum, so for an out-of-range array only one of the
        // two errors is ever reported.
        if(bytes.Length > MaxLength)
        {
          if(iDB2Trace.Logging)
          {
            iDB2Trace.Log(this, "Argument is longer than the maximum allowed.");
          }
          throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooLong);
        }
        // The minimum also rules out an empty array. For example, a 25-byte array throws here.
        if(bytes.Length < MinLength)
        {
          if(iDB2Trace.Logging)
          {
            iDB2Trace.Log(this, "Argument is shorter than the minimum length.");
          }
          throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooShort);          
        }
        m_value = new byte[bytes.Length];
        m_notNull= true;
        // The bytes are copied, so later changes to the caller's array do not affect this value.
        bytes.CopyTo(m_value, 0);
      }
    }

		/// <summary>
		/// Constructor (not allowed).
		/// </summary>
    /// <param name="strValue">The string value that we cannot use to initialized this object.</param>
		/// <exception cref="System.NotSupportedException">if a non-null value is passed in.</exception>
    public iDB2Rowid(string strValue)
    {
      m_notNull = false;
      m_value = null;
 
      // For the LOB data types, a null string is OK. We just assume that they
      // would rather have Null than an exception. Bug 3422 occurs otherwise.
      if(strValue == null)
      {
        // A null string gives the same result as Null.
        return;
      }
      
      if(iDB2Trace.Logging)
      {
        iDB2Trace.Log(this, "Cannot initialize an iDB2Rowid value from a String.");
      }
      // Any non-null string is rejected.
      throw new NotSupportedException(MPResourceManager.CannotInitializeWithString(typeof(iDB2Rowid).ToString()));
    }

    /// <summary>
    /// Compares the current instance with another iDB2Rowid structure and returns an integer 
    /// indicating whether the current instance precedes, follows, or occurs in the same position in the sort order, as the value parameter.
    /// </summary>
    /// <param name="obj">An iDB2Rowid to compare with the current iDB2Rowid.</param>
    /// <exception cref="ArgumentException"> An object that is not an iDB2Rowid was passed in.</exception>
    /// <exception cref="ArgumentException"> null was passed in.</exception>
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

      // The type must match exactly.
      if(obj.GetType() != typeof(iDB2Rowid))
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "Object is not an iDB2Rowid object.");
        }
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Rowid).ToString()), "obj");
      }

      // Null sorts before every non-null value, and two nulls compare equal.
      if(!m_notNull)
      {
        iDB2Rowid tstRowid = (iDB2Rowid)obj;
        if(tstRowid.IsNull)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }

      iDB2Rowid fm_obj = (iDB2Rowid)obj;
      if(fm_obj.IsNull)
      {
        return 1;
      }

      byte[] value2 = ((iDB2Rowid)obj).Value;
      int retValue = 0;

      // Length decides first. For example, a 26-byte row ID sorts before any 27-byte one.
      if(m_value.Length < value2.Length)
      {
        return -1;
      }
      if(m_value.Length > value2.Length)
      {
        return 1;
      }

      // Row IDs of equal length are ordered by the first differing unsigned byte.
      for(int i=0; i<m_value.Length; i++)
      {
        if((retValue = m_value[i].CompareTo(value2[i])) != 0)
        {
          return retValue;
        }
      }

      return 0;
    }

    /// <summary>
    /// Determine if two objects are equal to one another.
    /// </summary>
    /// <param name="obj">The second object to compare this with.
    /// </param>
    /// <returns>true, if the two objects are equal. false otherwise.</returns>
    public override bool Equals(object obj)
    {
      // Returns false instead of throwing for null or a different type.
      if(obj == null || obj.GetType() != typeof(iDB2Rowid))
      {
        return false;
      }

      return (CompareTo(obj) == 0);
    }

    /// <summary>
    /// Comparison of two values for equality. Includes support for
    /// comparing null values.
    /// </summary>
    /// <param name="x">The first value to be compared.</param>
    /// <param name="y">The second value to be compared.</param>
    /// <returns>True if both values are equal.  If both values are null,
    /// this method returns true. If only one value is null,
    /// this method returns false.</returns>
    public static bool operator == (iDB2Rowid x, iDB2Rowid y)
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
    /// comparing null values.
    /// </summary>
    /// <param name="x">The first value to be compared.</param>
    /// <param name="y">The second value to be compared.</param>
    /// <returns>True if the two values are not equal.  If both values are
    /// null, this method returns false. If only one value is null,
    /// this method returns true.</returns>
    public static bool operator != (iDB2Rowid x, iDB2Rowid y)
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
        return (x.CompareTo(y) != 0);
      }
    }

    /// <summary>
    /// Allows an developer to easily get and set iDB2Rowid objects directly from/to
    /// byte arrays.
    /// </summary>
    /// <param name="i">The iDB2Rowid input object.</param>
    /// <returns>A byte array representation of the input object.</returns>
    public static implicit operator byte[] (iDB2Rowid i)
    {
      // Throws for a null value. Otherwise it returns the stored array itself.
      return i.Value;
    }

    /// <summary>
    /// This explicit operator converts an iDB2Rowid to an iDB2Binary.
    /// </summary>
    /// <param name="i">The iDB2Rowid in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2Binary(iDB2Rowid i)
    {
      // A row ID is at most 40 bytes, so a non-null value always fits here. A null source throws
      // when Value is read.
      return new iDB2Binary(i.Value);
    }
   
    /// <summary>
    /// This explicit operator converts an iDB2Rowid to an iDB2VarBinary.
    /// </summary>
    /// <param name="i">The iDB2Rowid in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2VarBinary(iDB2Rowid i)
    {
      return new iDB2VarBinary(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Rowid to an iDB2Blob.
    /// </summary>
    /// <param name="i">The iDB2Rowid in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2Blob(iDB2Rowid i)
    {
      return new iDB2Blob(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Rowid to an iDB2CharBitData.
    /// </summary>
    /// <param name="i">The iDB2Rowid in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2CharBitData(iDB2Rowid i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Rowid to an iDB2VarCharBitData.
    /// </summary>
    /// <param name="i">The iDB2Rowid in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2VarCharBitData(iDB2Rowid i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Gets the hash code for the iDB2Rowid.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Gives 0 for a null value, including default(iDB2Rowid).
      if(m_value == null)
      {
        return 0;
      }

      int hash = m_value.Length;
      unchecked
      {
        for(int i=0; i<m_value.Length; i++)
        {
          hash = hash * 31 + m_value[i];
        }
      }
      return hash;
    }

    /// <summary>
    /// Gets the iDB2Rowid as an array of bytes.
    /// </summary>
    public byte[] Value
    {
      get
      {
        if(m_notNull)
        {
          // The stored array is returned directly, not copied.
          return m_value;
        }
        throw new iDB2NullValueException("iDB2Rowid");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the value in this structure is null value.
    /// </summary>
    public bool IsNull
    {
      get
      {
        return !m_notNull;
      }
    }


    /// <summary> Iternal constructor. Allows creation of a Null iDB2Rowid. </summary>

    private iDB2Rowid(bool isNull)
    {
      m_value  = null;
      // Passing true leaves m_notNull false, matching default(iDB2Rowid).
      m_notNull = !isNull;
    }

    /// <summary>
    /// Returns the string representation of this structure
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      if (!m_notNull ||
          (m_value == null))
          return "Null";
      return MPDataConverter.ConvertBytesToString(m_value, m_value.Length);
    }

    /// <summary>
    /// Null iDB2Rowid value. When returned to the user, represents a database null value.
    /// </summary>
    public static readonly iDB2Rowid Null = new iDB2Rowid(true);
	};
}
