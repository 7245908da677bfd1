using System;

namespace IBM.Data.DB2.iSeries
{
	/// <summary> 
	/// iDB2VarBinary is a structure that represents a variable length 
	/// binary value to the iSeries of a maximum length of 32740 bytes. It may 
  /// contain the value of "Null", which is equivalent to a database null state.
  /// </summary>
  public struct iDB2VarBinary : IiDB2Nullable, IComparable
	{
    /// <summary>
    /// The maximum length of an iDB2VarBinary value.
    /// </summary>
    public static readonly int MaxLength = 32740;
    /// <summary>
    /// The maximum length of a nullable iDB2VarBinary value.
    /// </summary>
    public static readonly int MaxLengthNullable = MaxLength-1;

    /// <summary>
    /// Holds a private copy when built from the public constructor, but the caller's own array when
    /// built by the provider constructor.
    /// </summary>
    private byte[] m_value;		// The byte array value held in this structure.
    /// <summary>
    /// Stored inverted so that default(iDB2VarBinary), with every field zeroed, reads as a database
    /// null, the same as Null.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// Constructor for converting a byte array into an iDB2VarBinary value.
    /// </summary>
    /// <param name="bytes">The array of bytes to wrap inside this structure.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="bytes"/> exceeds  
    /// 32,740 bytes in length.</exception>
    public iDB2VarBinary(byte[] bytes)
    {
      // Both fields are assigned first because a struct constructor must set them on every path.
      m_value = null;
      m_notNull = false;

      // A null array yields a null value instead of an exception.
      if(bytes != null)
      {
        // The limit is inclusive: 32740 bytes is accepted and 32741 throws. An empty array is a
        // valid non-null value.
        if(bytes.Length > MaxLength)
        {
          if(iDB2Trace.Logging)
          {
            iDB2Trace.Log(this, "iDB2VarBinary(Byte[]) - Argument is larger than the maximum allowed length.");
          }
          throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooLong);
        }
        // The bytes are copied, so later changes to the caller's array do not affect this value.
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
    public iDB2VarBinary(string strValue)
    {
      m_value= null;
      m_notNull= false;
      
      // For the LOB data types, a null string is OK. We just assume that they
      // would rather have Null than an exception. Bug 3422 occurs otherwise.
      if(strValue == null)
      {
        // A null string gives the same result as Null, so string-typed parameters can still carry
        // a database null.
        return;
      }

      if(iDB2Trace.Logging)
      {
        iDB2Trace.Log(this, "iDB2VarBinary(String) - Cannot initialize an iDB2VarBinary value from a String.");
      }
      // Any non-null string is rejected, including an empty one.
      throw new NotSupportedException(MPResourceManager.CannotInitializeWithString(typeof(iDB2VarBinary).ToString()));
    }

    /// <summary>
    /// Constructor for internal use only. The array is not copied.
    /// </summary>
    /// <param name="calledByProvider"></param>
    /// <param name="bytes">The array of bytes to wrap inside this structure.</param>
    internal iDB2VarBinary(bool calledByProvider, byte[] bytes) 
    {
      // NOTE: this is a constructor that should only be called internally by the provider.

      if(bytes.Length > MaxLength)
      {
        // A null array is not checked on this path and fails on the Length access above.
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log("iDB2VarBinary - Value is too large to fit into an iDB2VarBinary.");
        }
        throw new ArgumentOutOfRangeException("bytes", (object)bytes, MPResourceManager.ArgumentTooLong);
      }

      // The array is shared, not copied, so the provider must not change it afterwards.
      m_value = bytes;
      m_notNull = true;
    }

    /// <summary>
    /// Compares the current instance with another iDB2VarBinary structure and returns an integer 
    /// indicating whether the current instance precedes, follows, or occurs in the same position in the sort order, as the value parameter.
    /// </summary>
    /// <param name="obj">An iDB2VarBinary to compare with the current iDB2VarBinary.</param>
    /// <exception cref="ArgumentException"> An object that is not an iDB2VarBinary was passed in.</exception>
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

      // The type must match exactly, so other binary structures are rejected even when boxed.
      if(obj.GetType() != typeof(iDB2VarBinary))
      {
        if(iDB2Trace.Logging)
        {
          iDB2Trace.Log(this, "Object is not an iDB2VarBinary object.");
        }
        throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2VarBinary).ToString()), "obj");
      }

      // Null sorts before every non-null value, and two nulls compare equal.
      if(!m_notNull)
      {
        iDB2VarBinary tstNull = (iDB2VarBinary)obj;
        if(tstNull.IsNull)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }

      iDB2VarBinary fm_obj = (iDB2VarBinary)obj;
      if(fm_obj.IsNull)
      {
        return 1;
      }

      byte[] value2 = ((iDB2VarBinary)obj).Value;
      int retValue = 0;

      // Length decides first. For example, {255} sorts before {0,0}.
      if(m_value.Length < value2.Length)
      {
        return -1;
      }
      if(m_value.Length > value2.Length)
      {
        return 1;
      }

      // Arrays of equal length are ordered by the first differing unsigned byte.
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
      if(obj == null || obj.GetType() != typeof(iDB2VarBinary))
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
    public static bool operator == (iDB2VarBinary x, iDB2VarBinary y)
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
    public static bool operator != (iDB2VarBinary x, iDB2VarBinary y)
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
    /// Allows an developer to easily get and set iDB2VarBinary objects directly from/to
    /// byte arrays.
    /// </summary>
    /// <param name="i">The iDB2VarBinary input object.</param>
    /// <returns>A byte array representation of the input object.</returns>
    public static implicit operator byte[] (iDB2VarBinary i)
    {
      // Throws for a null value. Otherwise it returns the stored array itself.
      return i.Value;
    }

    /// <summary>
    /// This implicit operator converts a byte array to an iDB2VarBinary.
    /// </summary>
    /// <param name="i">The byte array in question.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="i"/> exceeds the maximum length.</exception>
    public static implicit operator iDB2VarBinary(byte[] i)
    {
      return new iDB2VarBinary(i);
    }

    /// <summary>
    /// This explicit operator converts an iDB2VarBinary to an iDB2Binary.
    /// </summary>
    /// <param name="i">The iDB2VarBinary in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2Binary(iDB2VarBinary i)
    {
      // A non-null value converts only if it fits iDB2Binary's limit, which is larger than this
      // type's limit. A null source throws when Value is read.
      return new iDB2Binary(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2VarBinary to an iDB2Blob.
    /// </summary>
    /// <param name="i">The iDB2VarBinary in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2Blob(iDB2VarBinary i)
    {
      return new iDB2Blob(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2VarBinary to an iDB2CharBitData.
    /// </summary>
    /// <param name="i">The iDB2VarBinary in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2CharBitData(iDB2VarBinary i)
    {
      return new iDB2CharBitData(i.Value);
    }

    /// <summary>
    /// This explicit operator converts an iDB2VarBinary to an iDB2VarCharBitData.
    /// </summary>
    /// <param name="i">The iDB2VarBinary in question.</param>
    /// <exception cref="iDB2NullValueException">If <paramref name="i"/> is null.</exception>
    public static explicit operator iDB2VarCharBitData(iDB2VarBinary i)
    {
      return new iDB2VarCharBitData(i.Value);
    }

    /// <summary>
    /// Gets the hash code for the iDB2VarBinary.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // Gives 0 for a null value, including default(iDB2VarBinary).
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
    /// Gets the iDB2VarBinary as an array of bytes.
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
        throw new iDB2NullValueException("iDB2VarBinary");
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


    /// <summary> Iternal constructor. Allows creation of a Null iDB2VarBinary. </summary>

    private iDB2VarBinary(bool isNull)
    {
      m_value  = null;
      // Passing true leaves m_notNull false, matching default(iDB2VarBinary).
      m_notNull = !isNull;
    }

    /// <summary>
    /// Returns the string representation of this structure
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // The m_value check also covers an instance that is not null but holds no array.
      if (!m_notNull ||
          (m_value == null))
          return "Null";
      return MPDataConverter.ConvertBytesToString(m_value, m_value.Length);
    }

    /// <summary>
    /// Null iDB2VarBinary value. When returned to the user, represents a database null value.
    /// </summary>
    public static readonly iDB2VarBinary Null = new iDB2VarBinary(true);
	};
}
