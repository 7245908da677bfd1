using System;

namespace IBM.Data.DB2.iSeries
{
  /// <summary> 
  /// iDB2Blob is a structure that represents a variable length 
  /// binary value to the iSeries of a maximum length of 2,147,483,647 bytes. It may 
  /// contain the value of "Null", which is equivalent to a database null state.
  /// </summary>
  public struct iDB2Blob : IiDB2Nullable, IComparable
  {
    /// <summary>
    /// The maximum length of an iDB2Blob value.
    /// </summary>
    public static readonly int MaxLength = int.MaxValue;
    /// <summary>
    /// 15 MB, which is 15 * 1024 * 1024 = 15,728,640 bytes. This limit is not checked by this
    /// structure.
    /// </summary>
    internal static readonly int MaxLengthPreV5R1 = 15 * 1024 * 1024; // V4R5 and below

    /// <summary>
    /// Holds a private copy when built from the public constructor, but the caller's own array when
    /// built by the provider constructor.
    /// </summary>
    private byte[] m_value;		// The byte array value held in this structure.
    /// <summary>
    /// Stored inverted so that default(iDB2Blob), with every field zeroed, is a database null.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Constructor for converting a byte array into an iDB2Blob value.
    /// </summary>
    /// <param name="bytes">The array of bytes to wrap inside this structure.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="bytes"/> exceeds  
    /// the maximum length.</exception>
    public iDB2Blob(byte[] bytes)
    {
      // Both fields are assigned first because a struct constructor must set them on every path.
      m_value = null;
      m_notNull = false;

      // A null array yields a null value. An empty array is a valid non-null value.
      if(bytes != null)
      {
        if(bytes.Length > MaxLength)
        {
          if(iDB2Trace.Logging)
          {
            iDB2Trace.Log(this, "iDB2Blob(Byte[]) - Argument is larger than the maximum allowed length.");
          }
          throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooLong);
        }
        // For large objects this copy doubles the memory held while the caller's array is still
        // alive.
        m_value = new byte[bytes.Length];
        m_notNull = true;
        Array.Copy(bytes, m_value, bytes.Length);
      }

      return;
    }

		/// <summary>
		/// Constructor (not allowed). Provided for System.Data.OleDb.OleDbType support.
		/// </summary>
    /// <param name="strValue">The string value that we cannot use to initialized this object.</param>
		/// <exception cref="System.NotSupportedException">if a non-null value is passed in.</exception>
    public iDB2Blob(string strValue)
    {
      m_value= null;
      m_notNull= false;
      
      // For the LOB data types, a null string is OK. We just assume that they
      // would rather have Null than an exception. Bug 3422 occurs otherwise.
      if(strValue == null)
      {
        // A null string gives the same result as Null.
        return;
      }
      
      if(iDB2Trace.Logging)
      {
        iDB2Trace.Log("iDB2Blob(String) - Cannot initialize an iDB2Blob value from a String.");
      }
      // Any non-null string is rejected.
      throw new NotSupportedException(MPResourceManager.CannotInitializeWithString(typeof(iDB2Blob).ToString()));
    }

    /// <summary>
    /// Constructor for internal use only. The array is not copied.
    /// </summary>
    /// <param name="calledByProvider"></param>
    /// <param name="bytes">The array of bytes to wrap inside this structure.</param>
    internal iDB2Blob(bool calledByProvider, byte[] bytes) 
    {
      // NOTE: this is a constructor that should only be called internally by the provider.

      if(bytes.Length > MaxLength)
      {
        // A null array is not checked on this path and fails on the Length access above.
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log("iDB2Blob constructor - Value is too large to fit into an iDB2Blob.");
        }
        throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooLong);
      }

      // The array is shared without copying, which avoids a second allocation for large data. The
      // provider must not change it afterwards.
      m_value = bytes;
      m_notNull = true;
    }

    /// <summary>
    /// Compares the current instance with another iDB2Blob structure and returns an integer 
    /// indicating whether the current instance precedes, follows, or occurs in the same position in the sort order, as the value parameter.
    /// </summary>
    /// <param name="obj">An iDB2Blob to compare with the current iDB2Blob.</param>
    /// <exception cref="ArgumentException"> An object that is not an iDB2Blob was passed in.</exception>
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
      if(obj.GetType() != typeof(iDB2Blob))
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "Object is not an iDB2Blob object.");
        }
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Blob).ToString()), "obj");
      }

      // Null sorts before every non-null value, and two nulls compare equal.
      if(!m_notNull)
      {
        iDB2Blob tstNull = (iDB2Blob)obj;
        if(tstNull.IsNull)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }

      iDB2Blob fm_obj = (iDB2Blob)obj;
      if(fm_obj.IsNull)
      {
        return 1;
      }

      byte[] value2 = ((iDB2Blob)obj).Value;
      int retValue = 0;

      // Length decides first, so large values of different sizes compare without scanning any
      // bytes.
      if(m_value.Length < value2.Length)
      {
        return -1;
      }
      if(m_value.Length > value2.Length)
      {
        return 1;
      }

      // Arrays of equal length are ordered by the first differing unsigned byte. Equal values cost
      // a full scan.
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
      if(obj == null || obj.GetType() != typeof(iDB2Blob))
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
    public static bool operator == (iDB2Blob x, iDB2Blob y)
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
    public static bool operator != (iDB2Blob x, iDB2Blob y)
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
    /// This explicit operator converts an iDB2Blob to an iDB2Binary.
    /// </summary>
    /// <param name="i">The iDB2Blob in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2Binary(iDB2Blob i)
    {
      // A non-null value larger than 32766 bytes throws ArgumentOutOfRangeException in the
      // iDB2Binary constructor.
      return new iDB2Binary(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Blob to an iDB2VarBinary.
    /// </summary>
    /// <param name="i">The iDB2Blob in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2VarBinary(iDB2Blob i)
    {
      return new iDB2VarBinary(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Blob to an iDB2CharBitData.
    /// </summary>
    /// <param name="i">The iDB2Blob in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2CharBitData(iDB2Blob i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2Blob to an iDB2VarCharBitData.
    /// </summary>
    /// <param name="i">The iDB2Blob in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2VarCharBitData(iDB2Blob i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// This implicit operator converts a byte array to an iDB2Blob.
    /// </summary>
    /// <param name="i">The byte array in question.</param>
    /// <returns>A new iDB2Blob holding a copy of the bytes.</returns>
    public static implicit operator iDB2Blob(byte[] i)
    {
      return new iDB2Blob(i);
    }

    /// <summary>
    /// Allows an developer to easily get and set iDB2Blob objects directly from/to
    /// byte arrays.
    /// </summary>
    /// <param name="i">The iDB2Blob input object.</param>
    /// <returns>A byte array representation of the input object.</returns>
    public static implicit operator byte[] (iDB2Blob i)
    {
      // Throws for a null value. Otherwise it returns the stored array itself.
      return i.Value;
    }

    /// <summary>
    /// Gets the hash code for the iDB2Blob.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Gives 0 for a null value, including default(iDB2Blob).
      if(m_value == null)
      {
        return 0;
      }

      int hash = m_value.Length;
      for(int i=0; i<m_value.Length; i++)
      {
        hash = unchecked(hash * 31 + m_value[i]);
      }
      return hash;
    }

    /// <summary>
    /// Gets the iDB2Blob as an array of bytes.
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
        throw new iDB2NullValueException("iDB2Blob");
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


    /// <summary> Iternal constructor. Allows creation of a Null iDB2Blob. </summary>

    private iDB2Blob(bool isNull)
    {
      m_value  = null;
      // Passing true leaves m_notNull false, matching default(iDB2Blob).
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
    /// Null iDB2Blob value. When returned to the user, represents a database null value.
    /// </summary>
    public static readonly iDB2Blob Null = new iDB2Blob(true);
  };
}
