/*
 * Nullable wrappers for DB2 string, large-object, binary, row-id and REAL370 values, plus the
 * exception types they throw. The struct wrappers treat their default instance as null, and their
 * Value getters throw DB2NullValueException in that state. DB2Clob and DB2Blob either cache all of
 * their data, which can then be read any number of times, or hold a stream or uncached buffer that
 * allows one access style. The first call decides that style: Value drains the data once, while
 * GetChars or GetBytes keep streaming forward. Mixing the two styles throws NoMoreData, and
 * marking an uncached object OutOfScope drops its data.
 */
using System ;
using System.Data ;
using System.Data.Common ;
using System.Data.SqlTypes;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
#region DB2String
  /// <summary>
  /// Null is encoded by m_notNull alone, so default(DB2String), Null and new DB2String(null) all
  /// behave the same.
  /// </summary>
  public struct DB2String : INullable 
  {
    private string  m_value ;
    private bool    m_notNull;
   
    /// <summary>
    /// Constructs an instance of DB2String.
    /// </summary>
    /// <param name="value">String value for the instance.</param>
    public DB2String(string value) {
      m_value = value;
      m_notNull = (value == null)? false: true;
    }
    
    /// <summary>
    /// Get the string value for this instance.
    /// </summary>
	  public string Value 
    {
      get
      {
        // A non-null DB2String can still hold an empty string; only a null reference counts as
        // null.
        if( !m_notNull )
          throw ADP.TraceException(new DB2NullValueException());
        return m_value;
      }
	  }

    /// <summary>
    /// Check if this instance is null.
    /// </summary>
    public bool IsNull 
    {
      get
      {
        return !m_notNull;
      }
    }

    /// <summary>
    /// Null data for DB2String.
    /// </summary>
    public static readonly DB2String Null = new DB2String();

    #region Casting
    /// <summary>
    /// Converts a DB2String object to a string.
    /// </summary>
    public static explicit operator string(DB2String source) {
		  // Goes through Value, so casting a null instance throws DB2NullValueException rather
		  // than returning null.
		  return source.Value;
    }

    /// <summary>
    /// Converts a string to DB2String.
    /// </summary>
    public static implicit operator DB2String(string source) {
		  // A null string converts to a null DB2String rather than throwing.
		  return new DB2String(source);
    }
    #endregion
    
    #region Utility operations
    public override string ToString() 
    {
      // A stored string that is literally "Null" prints the same as a null instance.
      if (!m_notNull)
        return "Null";
      else
        return m_value;
    }
    #endregion
  }
#endregion //DB2String

#region DB2Clob
  /// <summary>
  /// A character large object whose text comes from a cached string, from an uncached string, or
  /// from a DB2CharacterStream that is read on demand.
  /// </summary>
  public class DB2Clob : INullable {
    /// <summary>
    /// Holds the whole text when caching; without caching it holds text only when the object was
    /// built from a string with cacheData false.
    /// </summary>
    private string m_value = null ;
    /// <summary>
    /// Set only in non-caching mode and cleared once Value or RequestCacheData drains it.
    /// </summary>
    private DB2CharacterStream m_stream = null ;
    private bool  m_IsNull = true;
    /// <summary>
    /// Records the first access style, None, NonStreaming or Streaming, which then locks out the
    /// other style for uncached data.
    /// </summary>
    private GetFunctions m_getFunctionUsed = GetFunctions.None;
	  private bool m_bIsOutOfScope = false;
    /// <summary>
    /// Index of the last character copied by GetChars from an uncached string; it starts at -1 so
    /// the first read may begin at index 0.
    /// </summary>
    private int m_iLastPos = -1;
    private bool m_cacheData = false ;
    
    
    /// <summary>
    /// With cacheData true, the whole stream is read into a string at once and the stream is not
    /// kept; otherwise the stream is kept for later reads.
    /// </summary>
    internal DB2Clob(DB2CharacterStream stream, bool cacheData)
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry1(446891210u, 
          32u, 
          0, 
          cacheData) ;
      }
      m_cacheData = cacheData;
      if (!cacheData)
      {
        m_stream = stream;
      }
      else
      {
        m_value = stream.GetString() ;
      }
      m_IsNull = false ;

      if (trcOn)
      {
        DB2Trace.PDExit(446891210u, 
          0, 
          traceFlags) ;
      }

    }

    #region Constructors
    /// <summary>
    /// A null argument leaves the object null with caching off; any other string is cached and can
    /// be read repeatedly.
    /// </summary>
    public DB2Clob(string value)
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891211u) ;
      }

      if (value != null)
      {
        m_value = value;
        m_cacheData = true;
        m_IsNull = false;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891211u, 
          0, 
          traceFlags) ;
      }
    }

    /// <summary>
    /// With cacheData false the string is treated like an uncached stream: Value returns it once,
    /// and GetChars must read it in ascending order.
    /// </summary>
    internal DB2Clob(string value, bool cacheData)
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891262u) ;
      }

      if (value != null)
      {
        m_value = value;
        m_cacheData = cacheData;
        m_IsNull = false;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891262u, 
          0, 
          traceFlags) ;
      }
    }

    internal DB2Clob(DB2String value)
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891245u) ;
      }

      // A null DB2String gives a null DB2Clob; otherwise its string is cached.
      m_IsNull = value.IsNull ;
      if (!m_IsNull)
      {
        m_cacheData = true ;
        m_value = value.Value ;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891245u, 
          0, 
          traceFlags) ;
      }
    }

    /// <summary>
    /// Leaves every field at its initializer, so the object is null, which is the state the shared
    /// Null instance uses.
    /// </summary>
    internal DB2Clob()
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891212u) ;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891212u, 
          0, 
          traceFlags) ;
      }
    }
    #endregion

	  /// <summary>
	  /// Prefers the stream's length while a stream is held; otherwise it reports the length of the
	  /// string.
	  /// </summary>
	  internal int Length
	  {
		  get
		  {
			  if (m_stream != null)
				  return m_stream.Length;

			  return m_value.Length;
		  }
	  }

    #region Public Methods
    /// <summary>
    /// Check if this instance is null.
    /// </summary>
    public bool IsNull 
    {
      get
      {
        return m_IsNull;
      }
    }

    /// <summary>
    /// Turns on caching only if nothing has been read yet; once Value or GetChars has run, the call
    /// does nothing and the object stays uncached.
    /// </summary>
    internal void RequestCacheData()
    {
      if (!m_cacheData)
      {
        if (m_getFunctionUsed == GetFunctions.None)
        {
          m_cacheData = true;
          if (m_stream != null)
          {
            // The stream is drained into m_value and released, so later reads use the cached
            // string.
            m_value = m_stream.GetString();
            m_stream = null;
            return;
          }
        }
      }
    }

    public bool CacheData
    {
      get
      {
        return m_cacheData;
      }
    }

    /// <summary>
    /// When set to true, the CLOB object will not be able to access 
    /// its data since the underlying native resources get free'd.
    /// </summary>
    internal bool OutOfScope
    {
      get
      {
        return m_bIsOutOfScope;
      }
      set
      {
        m_bIsOutOfScope = value;
        // Only uncached data is dropped; cached text stays readable. Setting the flag back to
        // false does not restore what was dropped.
        if (m_bIsOutOfScope && !m_cacheData)
        {
          m_stream = null;
          m_value = null;
        }
      }
    }
    #endregion
    #region Utility operations
    public override string ToString() 
    {
      // On an uncached object this consumes the single Value read, so a later Value or GetChars
      // call throws NoMoreData.
      return (m_IsNull ? "Null": Value);
    }
    /// <summary>
    /// Returns the string value.
    /// </summary>
    public string Value
    {
      get 
      {
        bool trcOn = DB2Trace.IsTraceOn() ;
        ulong traceFlags = 0 ;

        if (trcOn)
        {
          DB2Trace.PDEntry2(446891213u, 
            32u, 
            0, 
            m_bIsOutOfScope, 
            32u, 
            0, 
            m_cacheData) ;
        }

        try
        {
          // The checks run in a fixed order: null, then cached data, then scope, then access
          // style; cached text is returned regardless of scope or earlier reads.
          if(m_IsNull)
            throw ADP.TraceException(new DB2NullValueException());

          if (m_cacheData)
          {
            return m_value;
          }
          if (!m_bIsOutOfScope)
          {
            // The first uncached read claims NonStreaming, so a second Value call or a later
            // GetChars throws NoMoreData.
            if (m_getFunctionUsed == GetFunctions.None)
            {
              m_getFunctionUsed = GetFunctions.NonStreaming;
              string str = null ;
              if (m_stream != null)
              {
                // The drained text is returned but not stored, so dropping the stream makes this
                // the only read.
                str = m_stream.GetString();
                m_stream = null;
              }
              else if (m_value != null)
              {
                str = m_value ;
              }
              return str;
            } 
            else 
            {
              // Reached when Value already ran, or when GetChars has already started streaming.
              throw ADP.DB2_NoMoreData() ;
            }
          }
          else 
          {
           // OutOfScope is true
           throw ADP.DB2_ObjectNotAccessibleFromCurrentRow() ;    
          }
        }
        finally
        {
          if (trcOn)
          {
            DB2Trace.PDExit1(446891213u, 
              0, 
              traceFlags, 
              5u,
              0,
              m_value != null ? m_value.Length.ToString() : "is null");
          }
        }
      }
    }

    /// <summary>
    /// Copies characters starting at dataIndex into buffer at bufferIndex and returns the count
    /// copied. A null buffer returns the total length instead, and a length of 0 returns 0.
    /// </summary>
    public long GetChars(long dataIndex, char[] buffer, 
                int bufferIndex, int length) 
    {

	          bool trcOn = DB2Trace.IsTraceOn() ;
        ulong traceFlags = 0 ;

          if (trcOn)
          {
            DB2Trace.PDEntry5(446891214u, 
              32u, 
              0, 
              m_bIsOutOfScope, 
              5u, 
              0, 
              dataIndex.ToString(), 
              1u, 
              0, 
              buffer, 
              11u, 
              0, 
              bufferIndex, 
              11u, 
              0, 
              length) ;
          }
          if (trcOn)
          {
            DB2Trace.PDData2(446891214u, 
              10u, 
              32u, 
              0, 
              m_cacheData, 
              11u, 
              0, 
              m_iLastPos) ;
          }
          long lDataRead = 0 ;
          try
          {
            // Validation happens in a fixed order: null, a dataIndex above Int32.MaxValue, a
            // negative bufferIndex or length, then the null-buffer and zero-length shortcuts, then
            // a bufferIndex past the end of the buffer.
            if(m_IsNull)
                 throw ADP.TraceException(new DB2NullValueException());

            /* Check data index for max allocated size */
            if (dataIndex > Int32.MaxValue)
                 throw ADP.InvalidSourceBufferIndex(0, dataIndex);

            /* Check Destination buffer and length */
            if (bufferIndex < 0)
                  throw ADP.ArgumentOutOfRange("bufferIndex");
            
            if (length < 0)
                  throw ADP.ArgumentOutOfRange("length");

            /* If buffer is null, return the length of current object; if length is 0, return 0 */
            if (buffer == null)
              return Length;
            else if (length == 0)
              return 0;

            /* If bufferIndex exceeds buffer length, throw Invalid Index exception */
            if (bufferIndex >= buffer.Length)     // can not be == as we require space to have  length >= 1
                  throw ADP.ArgumentOutOfRange("bufferIndex");
            
            // The cast is in range because values above Int32.MaxValue were rejected; a negative
            // index passes through to the branch checks.
            int dataIndex32 = (int)dataIndex;
            if (m_cacheData)
            {
              #region##COMMENT##
              if (trcOn)
              {
                traceFlags |= 0x1 ;
              }
              #endregion##COMMENT##
              // dataIndex may equal the text length, which copies nothing and returns 0.
              if (dataIndex32 < 0 || dataIndex32 > m_value.Length)
                    throw ADP.ArgumentOutOfRange ("dataIndex");
              // Copies what remains, capped by length; for text of length 10, dataIndex 7 and
              // length 5, it copies 3 characters and returns 3.
              lDataRead = Math.Min(m_value.Length - dataIndex32, length);
              if (trcOn)
              {
                DB2Trace.PDData1(446891214u, 
                  50u, 
                  11u, 
                  0, 
                  lDataRead) ;
              }
              // String.CopyTo throws ArgumentOutOfRangeException if bufferIndex plus the count
              // runs past the end of buffer.
              m_value.CopyTo(dataIndex32, buffer, bufferIndex, (int)lDataRead);
            }
            else
            {
              #region##COMMENT##
              if (trcOn)
              {
                traceFlags |= 0x2 ;
              }
              #endregion##COMMENT##
              if (!m_bIsOutOfScope)
              {

                #region##COMMENT##
                if (trcOn)
                {
                  traceFlags |= 0x4 ;
                }
                #endregion##COMMENT##
                // Streaming calls may repeat, but once Value has claimed NonStreaming, any
                // GetChars call on uncached data fails.
                if (m_getFunctionUsed == GetFunctions.None ||
                  m_getFunctionUsed == GetFunctions.Streaming)
                {
                  m_getFunctionUsed = GetFunctions.Streaming;
                  #region##COMMENT##
                  if (trcOn)
                  {
                    traceFlags |= 0x8 ;
                  }
                  #endregion##COMMENT##
                  if (m_stream != null)
                  {
                    #region##COMMENT##
                    if (trcOn)
                    {
                      traceFlags |= 0x10 ;
                    }
                    #endregion##COMMENT##
                    // The stream reads the chunk itself and returns the count; no position
                    // tracking happens here.
                    lDataRead = m_stream.ReadChars(dataIndex32, buffer, bufferIndex, length);
                  }
                  else 
                  {
                    #region##COMMENT##
                    if (trcOn)
                    {
                      traceFlags |= 0x20 ;
                    }
                    #endregion##COMMENT##
                    // Uncached string data is forward-only: each call must start after the last
                    // character already copied.
                    if (dataIndex32 > m_iLastPos)
                    {
                      #region##COMMENT##
                      if (trcOn)
                      {
                        traceFlags |= 0x40 ;
                      }
                      #endregion##COMMENT##
                      lDataRead = Math.Min(m_value.Length - dataIndex32, length);
                      if (trcOn)
                      {
                        DB2Trace.PDData1(446891214u, 
                          60u, 
                          11u, 
                          0, 
                          lDataRead) ;
                      }
                      m_value.CopyTo((int)dataIndex32, buffer, bufferIndex, (int)lDataRead);
                      // For example, copying 5 characters from index 0 sets m_iLastPos to 4, so
                      // the next call must use dataIndex 5 or more.
                      m_iLastPos = dataIndex32 + (int)lDataRead - 1;
                    }
                    else        
                    // Throw exception.    
                    throw ADP.NonSeqByteAccess(dataIndex32, m_iLastPos, 
                      "GetChars"); 
                    
                  }

                } 
                else
                    // Don't allow for Non streaming as that would cause old 
                    //stream object to be overwritten.
                    throw ADP.DB2_NoMoreData();
              }
              else 
              {
                // OutOfScope is true
                throw ADP.DB2_ObjectNotAccessibleFromCurrentRow() ;    
              }
            }
          }
          finally
          {
            if (trcOn)
            {
              DB2Trace.PDExit1(446891214u, 
                0, 
                traceFlags, 
                11u,
                0,
                lDataRead) ;
            }
          }

          return lDataRead ;
     }

    #endregion

    /// <summary>
    /// A shared null instance; reading its Value or GetChars throws DB2NullValueException.
    /// </summary>
    public static readonly DB2Clob Null = new DB2Clob();
  }
  #endregion

  #region DB2Binary
  /// <summary>
  ///DB2Binary corresponds with the DB2 BINARY data types. 
  ///It is mapped with the DB2 CHAR FOR BIT DATA data type.
  /// </summary>
  #region##EXTRACT##
  public struct DB2Binary : INullable
  #endregion##EXTRACT##
  {
    /// <summary>
    /// Each instance owns its array: the public constructor copies its input and Value returns a
    /// copy, although the DB2Blob and DB2RowId constructors share the source's array.
    /// </summary>
    private byte[]   m_value ;
    private bool     m_notNull;

#region##COMMENT##
#pragma warning disable 1591
    /// <summary>
    /// Copies byteLen bytes from native memory into a new managed array; a null pointer gives a
    /// null value.
    /// </summary>
    internal unsafe DB2Binary(byte *value, int byteLen)
    {

      if (value != null)
      {
        m_notNull = true;
        m_value = new byte[byteLen];
        for (int i = byteLen - 1; i >=0; --i)
          m_value[i] = value[i];
      }
      else
      {
        m_value = null;
        m_notNull = false;
      }   
    }
#pragma warning restore 1591
#endregion##COMMENT##

    /// <summary>
    /// Constructor for DB2Binary that takes a byte[].
    /// </summary>
    /// <param name="value">The binary will be constructed from this byte[].</param>
    #region##EXTRACT##
    public DB2Binary(byte[] value)
    #endregion##EXTRACT##
    {
      // A null array gives a null instance; any other array, including an empty one, is copied so
      // later changes by the caller do not affect it.
      m_notNull = (value == null) ? false : true;
      if (value != null)
      {
        m_value = new byte[value.Length];
        System.Array.Copy(value, m_value, value.Length);
      }
      else
        m_value = null;
    }
    /// <summary>
    /// Shares the blob's array without copying; reading InternalBytes also drains any stream the
    /// blob still holds.
    /// </summary>
    internal DB2Binary(DB2Blob value)
    {
      m_notNull = !value.IsNull;
      if (m_notNull)
        m_value = value.InternalBytes;
      else
        m_value = null;
    }

    internal DB2Binary(DB2RowId value)
    {
      m_notNull = !value.IsNull;
      if (m_notNull)
        m_value = value.InternalBytes;
      else
        m_value = null;
    }

    internal byte[] InternalBytes
    {
      get
      { 
        return m_value;
      }
    }
        
    /// <summary>
    /// Returns a fresh copy on each call, so callers cannot change the stored bytes.
    /// </summary>
    public byte[] Value
    {
      get
      {
        if(!m_notNull)
          throw ADP.TraceException(new DB2NullValueException());

        int length = m_value.Length;
        byte[] value = new byte[length];
        System.Array.Copy(m_value, value, length);
        return value;
      }
    }

    internal int Length
    {
      get
      {
        return m_value.Length;
      }
    }

    public bool IsNull
    {
      get {
        return !m_notNull;
      }
    }
    #region##EXTRACT##
    public static explicit operator byte[] (DB2Binary source) => source.Value;
    #endregion##EXTRACT##

    #region##EXTRACT##
    public static implicit operator DB2Binary (byte[] source) => new DB2Binary(source);
    #endregion##EXTRACT##

    #region##EXTRACT##
    public override string ToString() 
    #endregion##EXTRACT##
    {
      // A null value prints as "Null"; otherwise each byte becomes two uppercase hex digits, so
      // {0x0A, 0xFF} prints as 0AFF.
      if (!m_notNull)
        return "Null";

      int byteLen = m_value.Length;
      // The capacity is two characters per byte, which is exactly the size of the result.
      System.Text.StringBuilder builder = new System.Text.StringBuilder(m_value.Length * 2);
      for (int i = 0; i < byteLen; i++)
      {  
        builder.Append(m_value[i].ToString("X2"));
      }
      return builder.ToString();
    }

    public static readonly DB2Binary Null = new DB2Binary();
  }
#endregion DB2Binary

#region DB2Blob
  /// <summary>
  /// The byte counterpart of DB2Clob: it holds cached bytes, an uncached buffer, or a
  /// DB2BinaryStream, under the same one-style access rule and scope rule.
  /// </summary>
  public class DB2Blob : INullable {
    private byte[]   m_value = null;
    /// <summary>
    /// Kept only when not caching; Value, RequestCacheData and InternalBytes drain it and then set
    /// it to null.
    /// </summary>
    private DB2BinaryStream m_stream = null ;
    private bool     m_IsNull = true;
    private GetFunctions m_getFunctionUsed = GetFunctions.None;
	private bool m_bIsOutOfScope = false;
    /// <summary>
    /// Index of the last byte copied by GetBytes from an uncached buffer; it starts at -1 so the
    /// first read may begin at 0.
    /// </summary>
    private int      m_iLastPos = -1;
    private bool m_cacheData = false ;

    internal DB2Blob(DB2BinaryStream stream, bool cacheData)
    {

      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891215u) ;
      }

      // With cacheData true, all bytes are read from the stream now; otherwise the stream is kept
      // for on-demand reads.
      m_cacheData = cacheData;
      if (!cacheData)
      {
        m_stream = stream;
      }
      else
      {
        m_value = stream.GetBytes();
      }
      m_IsNull = false ;

      if (trcOn)
      {
        DB2Trace.PDExit(446891215u, 
          0, 
          traceFlags) ;
      }
    }

#region##COMMENT##
#pragma warning disable 1591

    /// <summary>
    /// Copies byteLen bytes from native memory; a null pointer leaves the blob null with caching
    /// off. With cacheData false, the copied bytes are read through the uncached, one-style rules.
    /// </summary>
    internal unsafe DB2Blob(byte *value, int byteLen, bool cacheData)
    {

      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891252u) ;
      }

      if (value != null)
      {
        m_IsNull = false;
        m_cacheData = cacheData;
        m_value = new byte[byteLen];
        for (int i = byteLen - 1; i >=0; --i)
          m_value[i] = value[i];
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891252u, 
          0, 
          traceFlags) ;
      }
    }
#pragma warning restore 1591
#endregion##COMMENT##

    /// <summary>
    /// A null array leaves the blob null; any other array is copied and cached, so it can be read
    /// repeatedly.
    /// </summary>
    public DB2Blob(byte[] value)
    {
      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891216u) ;
      }

      if (value != null)
      {
        m_cacheData = true;
        m_value = new byte[value.Length];
        System.Array.Copy(value, m_value, value.Length);
        m_IsNull = false;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891216u, 
          0, 
          traceFlags) ;
      }
    }

#region##COMMENT##
#pragma warning disable 1591
    internal DB2Blob()
    {

      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891217u) ;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891217u, 
          0, 
          traceFlags) ;
      }

    }
#pragma warning restore 1591
#endregion##COMMENT##
    /// <summary>
    /// Shares the DB2Binary's array without copying and marks it cached; a null DB2Binary gives a
    /// null blob.
    /// </summary>
    internal DB2Blob(DB2Binary db2Binary)
    {

      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891243u) ;
      }

      m_IsNull = db2Binary.IsNull;
      if (!m_IsNull)
      {
        m_value = db2Binary.InternalBytes ;
        m_cacheData = true ;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891243u, 
          0, 
          traceFlags) ;
      }
    }

    /// <summary>
    /// Shares the row id's array in the same way, so both objects refer to the same bytes.
    /// </summary>
    internal DB2Blob(DB2RowId db2RowId)
    {

      bool trcOn = DB2Trace.IsTraceOn() ;
      ulong traceFlags = 0 ;

      if (trcOn)
      {
        DB2Trace.PDEntry(446891244u) ;
      }

      m_IsNull = db2RowId.IsNull;
      if (!m_IsNull)
      {
        m_value = db2RowId.InternalBytes ;
        m_cacheData = true ;
      }

      if (trcOn)
      {
        DB2Trace.PDExit(446891244u, 
          0, 
          traceFlags) ;
      }
    }

	  /// <summary>
	  /// Prefers the stream's length while a stream is held; otherwise it reports the length of the
	  /// array.
	  /// </summary>
	  internal int Length
	  {
		  get
		  {
			  if (m_stream != null)
				  return m_stream.Length;

			  return m_value.Length;
		  }
	  }

    #region Public Methods
    /// <summary>
    /// Check if this instance is null.
    /// </summary>
    public bool IsNull 
    {
      get
      {
        return m_IsNull;
      }
    }

    /// <summary>
    /// Switches to caching only while nothing has been read; the stream, if any, is drained into
    /// m_value and released.
    /// </summary>
    internal void RequestCacheData()
    {
      if (!m_cacheData)
      {
        if (m_getFunctionUsed == GetFunctions.None)
        {
          m_cacheData = true;
          if (m_stream != null)
          {
            m_value = m_stream.GetBytes();
            m_stream = null;
          }
        }
      }
    }
    public bool CacheData
    {
      get
      {
        return m_cacheData;
      }
    }

#region##COMMENT##
#pragma warning disable 1591
    /// <summary>
    /// When set to true, the BLOB object will not be able to access 
    /// its data since the underlying native resources get free'd.
    /// </summary>
    internal bool OutOfScope
    {
      get
      {
        return m_bIsOutOfScope;
      }
      set
      {
        // As with DB2Clob, only uncached data is dropped, and clearing the flag does not bring it
        // back.
        m_bIsOutOfScope = value;
        if (m_bIsOutOfScope && !m_cacheData)
        {
          m_stream = null;
          m_value = null;
        }
      }
    }

    /// <summary>
    /// Replaces the value and caching mode directly; a null array makes the blob null. Any stream
    /// that is held is left as it is.
    /// </summary>
    internal void Attach(byte[] inBytes, bool cacheData)
    {
      m_cacheData = cacheData;
      m_value = inBytes;
      if (m_value == null)
        m_IsNull = true;
      else
        m_IsNull = false;
    }

    /// <summary>
    /// Drains any held stream into m_value, so the bytes stay available after this call, and
    /// returns the stored array without copying it.
    /// </summary>
    internal byte[] InternalBytes
    {
      get
      {
        if (m_stream != null)
        {
          m_value = m_stream.GetBytes();
          m_stream = null;
        }
        return m_value;
      }
    }

    /// <summary>
    /// The result shares this blob's array through InternalBytes, as does ToDB2RowId.
    /// </summary>
    internal DB2Binary ToDB2Binary()
    {
      return new DB2Binary(this);
    }
#pragma warning restore 1591
#endregion##COMMENT##

    internal DB2RowId ToDB2RowId()
    {
      return new DB2RowId(this);
    }
    #endregion

    #region Utility operations
    public override string ToString() 
    {
      if (m_IsNull)
        return "Null";

      // Goes through Value, so on an uncached blob it uses the single read and later reads throw
      // NoMoreData.
      byte[] sourceValue = Value;
      int byteLen = sourceValue.Length;
      System.Text.StringBuilder builder = new System.Text.StringBuilder(sourceValue.Length * 2);
      for (int i = 0; i < byteLen; i++)
      {  
        builder.Append(sourceValue[i].ToString("X2"));
      }
      return builder.ToString();

    }

    public byte[] Value
    {
      get
      {
        bool trcOn = DB2Trace.IsTraceOn() ;
        ulong traceFlags = 0 ;

        if (trcOn)
        {
          DB2Trace.PDEntry2(446891218u, 
            32u, 
            0, 
            m_bIsOutOfScope, 
            32u, 
            0, 
            m_cacheData) ;
        }

        try
        {
          if (m_IsNull)
          {
            throw ADP.TraceException(new DB2NullValueException());
          }

          // Cached bytes skip the scope and access checks and are copied out on every call.
          if (!m_cacheData)
          {
            #region##COMMENT##
            if (trcOn)
            {
              traceFlags |= 0x1 ;
            }
            #endregion##COMMENT##
            if (!m_bIsOutOfScope)
            {
              #region##COMMENT##
              if (trcOn)
              {
                traceFlags |= 0x2 ;
              }
              #endregion##COMMENT##
              // The first uncached read claims NonStreaming; a repeat call, or a call after
              // GetBytes, throws NoMoreData.
              if (m_getFunctionUsed == GetFunctions.None)
              {
                m_getFunctionUsed = GetFunctions.NonStreaming;
                if (m_stream != null)
                {
                  // The drained bytes are stored briefly in m_value so that the shared copy step
                  // below can return them.
                  m_value = m_stream.GetBytes();
                  m_stream = null;
                }
              } 
              else
                    throw ADP.DB2_NoMoreData();
            }
            else 
            {
              // OutOfScope is true
              throw ADP.DB2_ObjectNotAccessibleFromCurrentRow() ;    
            }
          }
          int length = m_value.Length;
          byte[] value = new byte[length];
          System.Array.Copy(m_value, value, length);
          // Uncached bytes are released after the copy, so this read is the only one.
          if (!m_cacheData)
            m_value = null;
          return value;
        }
        finally
        {
          if (trcOn)
          {
            DB2Trace.PDExit1(446891218u, 
              0, 
              traceFlags, 
              5u,
              0,
              m_value != null ? m_value.Length.ToString() : "is null");
          }
        }
      }
    }

    /// <summary>
    /// Mirrors DB2Clob.GetChars for bytes: the same argument checks, a null buffer returns the
    /// length, a length of 0 returns 0, and uncached data is read forward-only in the streaming
    /// style.
    /// </summary>
    public long GetBytes(long dataIndex, byte[]  buffer, 
                       int bufferIndex, int length) 
    {

        bool trcOn = DB2Trace.IsTraceOn() ;
        ulong traceFlags = 0 ;

        if (trcOn)
        {
          DB2Trace.PDEntry5(446891219u, 
            32u, 
            0, 
            m_bIsOutOfScope, 
            5u, 
            0, 
            dataIndex.ToString(), 
            1u, 
            0, 
            buffer, 
            11u, 
            0, 
            bufferIndex, 
            11u, 
            0, 
            length) ;
        }
        if (trcOn)
        {
          DB2Trace.PDData1(446891219u, 
            10u, 
            32u, 
            0, 
            m_cacheData) ;
        }
        long lDataRead = 0 ;
        try
        {       
          if(m_IsNull)
            throw ADP.TraceException(new DB2NullValueException());

          /* Check data index for max allocated size */
          if (dataIndex > Int32.MaxValue)
                throw ADP.InvalidSourceBufferIndex(0, dataIndex);

          /* Check Destination buffer and length */
          if (bufferIndex < 0)
                throw ADP.ArgumentOutOfRange("bufferIndex");
          
          if (length < 0)
                throw ADP.ArgumentOutOfRange("length");

          /* If buffer is null, return the length of current object */
          if (buffer == null)
            return Length;
          else
          /* If buffer is  not null and length is 0, return 0 */
          if (length == 0)
            return 0;
          /* If bufferIndex exceeds buffer length, throw Invalid Index exception */
          if (bufferIndex >= buffer.Length)     /* can not be == as we require space to have  length >= 1 */
                throw ADP.ArgumentOutOfRange("bufferIndex");

          int dataIndex32 = (int)dataIndex;
          if (m_cacheData)
          {
            #region##COMMENT##
            if (trcOn)
            {
              traceFlags |= 0x1 ;
            }
            #endregion##COMMENT##
            // dataIndex may equal the array length, which copies 0 bytes.
            if (dataIndex32 < 0 || dataIndex32 > m_value.Length )
                 throw ADP.ArgumentOutOfRange ("dataIndex");
            // For a 10-byte value read at dataIndex 8 with length 4, two bytes are copied and 2 is
            // returned.
            lDataRead = Math.Min(m_value.Length - dataIndex32, length);

            if (trcOn)
            {
              DB2Trace.PDData1(446891219u, 
                50u, 
                11u, 
                0, 
                lDataRead) ;
            }
            // Array.Copy throws an ArgumentException if bufferIndex plus the count runs past the
            // end of buffer.
            System.Array.Copy (m_value, (long)dataIndex32, buffer, bufferIndex, (long)lDataRead);
          }
          else
          {
            #region##COMMENT##
            if (trcOn)
            {
              traceFlags |= 0x2 ;
            }
            #endregion##COMMENT##
            if (!m_bIsOutOfScope)
            {
              #region##COMMENT##
              if (trcOn)
              {
                traceFlags |= 0x4 ;
              }
              #endregion##COMMENT##
              // Repeated streaming calls are allowed, but once Value has run on uncached data,
              // GetBytes throws NoMoreData.
              if (m_getFunctionUsed == GetFunctions.None ||
                m_getFunctionUsed == GetFunctions.Streaming)
              {
                  m_getFunctionUsed = GetFunctions.Streaming;
                #region##COMMENT##
                if (trcOn)
                {
                  traceFlags |= 0x8 ;
                }
                #endregion##COMMENT##
                if (m_stream != null)
                {
                  #region##COMMENT##
                  if (trcOn)
                  {
                    traceFlags |= 0x10 ;
                  }
                  #endregion##COMMENT##
                  lDataRead = m_stream.ReadBytes(dataIndex32, buffer, bufferIndex, length);
                }
                else 
                {
                  #region##COMMENT##
                  if (trcOn)
                  {
                    traceFlags |= 0x20 ;
                  }
                  #endregion##COMMENT##
                  // An uncached buffer can only be read forward; asking again for bytes at or
                  // before m_iLastPos throws NonSeqByteAccess.
                  if (dataIndex32 > m_iLastPos)
                  {
                    #region##COMMENT##
                    if (trcOn)
                    {
                      traceFlags |= 0x40 ;
                    }
                    #endregion##COMMENT##
                    lDataRead = Math.Min(m_value.Length - dataIndex32, length);
                    if (trcOn)
                    {
                      DB2Trace.PDData1(446891219u, 
                        60u, 
                        11u, 
                        0, 
                        lDataRead) ;
                    }
                  
                    System.Array.Copy(m_value, (long)dataIndex32, buffer, bufferIndex, (long)lDataRead);
                    // For example, copying 8 bytes from index 0 sets m_iLastPos to 7, so the next
                    // call must start at index 8 or later.
                    m_iLastPos = dataIndex32 + (int)lDataRead - 1;
                  }
                  else        
                  // Throw exception.    
                     throw ADP.NonSeqByteAccess (dataIndex32, m_iLastPos, 
                                        "GetBytes"); 
                }
              } 
              else
                    // Don't allow for Non streaming as that would cause old 
                     //stream object to be overwritten.
                     throw ADP.DB2_NoMoreData() ;
            }
            else 
            {
              // OutOfScope is true
              throw ADP.DB2_ObjectNotAccessibleFromCurrentRow() ;    
            }
          }
     
        }
        finally
        {
          if (trcOn)
          {
            DB2Trace.PDExit1(446891219u, 
              0, 
              traceFlags, 
              11u,
              0,
              lDataRead) ;
          }
        }
        return lDataRead;
    }
    #endregion
        
    /// <summary>
    /// A shared null blob; its Value and GetBytes throw DB2NullValueException.
    /// </summary>
    public static readonly DB2Blob Null = new DB2Blob();
	}
#endregion //DB2Blob

#region DB2RowId
  /// <summary>
  /// A nullable byte wrapper for row identifiers; unlike DB2Binary, it has no public constructor
  /// and no implicit conversion from byte[].
  /// </summary>
  public struct DB2RowId : INullable
  {
    private byte[]   m_value ;
    private bool     m_notNull;
    /// <summary>
    /// Copies byteLen bytes from native memory; a null pointer gives a null row id.
    /// </summary>
    internal unsafe DB2RowId(byte *value, int byteLen)
    {
      if (value != null)
      {
        m_notNull = true;
        m_value = new byte[byteLen];
        for (int i = byteLen - 1; i >=0; --i)
          m_value[i] = value[i];
      }
      else
      {
        m_value = null;
        m_notNull = false;
      }   
    }    

/// <summary>
/// Constructor for DB2RowId that takes a byte[].
/// </summary>
/// <param name="value">The RowId will be constructed from this byte[].</param>
    
    internal DB2RowId(byte[] value) 
    {
      // Stores the caller's array itself rather than a copy, so later changes to that array show
      // through.
      m_value = value;
      m_notNull = (value == null) ? false : true;
    }

    /// <summary>
    /// Shares the blob's array, and reading InternalBytes drains any stream the blob still holds.
    /// </summary>
    internal DB2RowId(DB2Blob value)
    {
      m_notNull = !value.IsNull;
      if (m_notNull)
        m_value = value.InternalBytes;
      else
        m_value = null;
    }

    internal byte[] InternalBytes
    {
      get
      { 
        return m_value;
      }
    }

    /// <summary>
    /// Returns a copy on each call, so the stored array cannot be changed through this property.
    /// </summary>
    public byte[] Value
    {
      get
      {
        if(!m_notNull)
          throw ADP.TraceException(new DB2NullValueException());

        int length = m_value.Length;
        byte[] value = new byte[length];
        System.Array.Copy(m_value, value, length);
        return value;
      }
    }

    internal int Length
    {
      get
      {
        return m_value.Length;
      }
    }

    public bool IsNull
    {
      get {
        return !m_notNull;
      }
    }
    #region Casting
/// <summary>
/// Converts a DB2 ROWID object to a byte[].
/// </summary>
    public static explicit operator byte[] (DB2RowId source) {
      // Goes through Value, so casting a null row id throws DB2NullValueException.
      return source.Value;
    }

    #endregion

    #region Utility operations
    /// <summary>
    /// Prints each byte as two uppercase hex digits, or "Null" for a null row id.
    /// </summary>
    public override string ToString() 
    {
      if (!m_notNull)
        return "Null";

      int byteLen = m_value.Length;
      System.Text.StringBuilder builder = new System.Text.StringBuilder(m_value.Length * 2);
      for (int i = 0; i < byteLen; i++)
      {  
        builder.Append(m_value[i].ToString("X2"));
      }
      return builder.ToString();
    }
    #endregion

    public static readonly DB2RowId Null = new DB2RowId();
  }
  #endregion //DB2RowId

#region DB2Real370
  /// <summary>
  /// A nullable double wrapper whose constructor refuses NaN and infinities, so every non-null
  /// instance holds a finite value.
  /// </summary>
  public struct DB2Real370 : INullable
  {
    private double m_value ;
    private bool m_notNull ;
    
    /// <summary>
    /// Converts the given string to a DB2Real370.
    /// </summary>
    /// <param name="szReal370">The string to convert.</param>
    /// <returns>A DB2Real370 holding the parsed value.</returns>
    public static DB2Real370 Parse(string szReal370)
    {
      // A null argument throws ArgumentNull; parsing uses Double.Parse with the current culture.
      if (szReal370 != null)
        {
          try
          {
            // The constructor runs inside the try as well, so an overflow it raises also lands in
            // the catch and is rethrown through TraceException.
            return new DB2Real370(Double.Parse(szReal370));
          }
          catch(System.Exception e)
          {
            // The text "Null", which ToString returns for a null value, maps back to Null and is
            // not treated as an error.
            if (szReal370 == "Null")
              return DB2Real370.Null;
          
            // Format errors become DB2FormatException; any other failure is passed on through
            // ADP.TraceException unchanged.
            if(e is System.FormatException)
            {
              throw ADP.TraceException(new DB2FormatException()) ;           
            }
            else
            {
              throw ADP.TraceException(e);
            }
          }
        }
        else
          throw ADP.ArgumentNull ("szReal370");
    }
    
    /// <summary>
    /// The default instance has m_notNull false, so Null reports IsNull and its Value throws.
    /// </summary>
    public static readonly DB2Real370 Null = new DB2Real370();

    ///<summary>
    ///
    ///The zero value for DB2Real370.
    ///</summary>
    public static readonly DB2Real370 Zero = new DB2Real370((double)0);

    ///<summary>
    ///
    ///The maximum value for DB2Real370.
    ///</summary>
    public static readonly DB2Real370 MaxValue = new DB2Real370(System.Double.MaxValue);

    ///<summary>
    ///
    ///The minimum value for DB2Real370.
    ///</summary>
    public static readonly DB2Real370 MinValue = new DB2Real370(System.Double.MinValue);

        #region Constructor
		public DB2Real370(double value) {
			// NaN and both infinities throw through ADP.Overflow, so an implicit conversion from
			// such a double also throws.
			if (double.IsNaN(value) || double.IsInfinity(value))
        throw ADP.Overflow();
			m_value = value;
			m_notNull = true;
		}
    #endregion

	  public double Value {
		  get {
        if(!m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
			  return m_value;
		  }
	  }

    public bool IsNull {
      get {
        return !m_notNull;
      }
    }

    #region Casting
    /// <summary>
    /// Goes through Value, so casting Null throws DB2NullValueException.
    /// </summary>
    public static explicit operator double(DB2Real370 source) {
		return source.Value;
    }

    public static implicit operator DB2Real370(double source) {
		return new DB2Real370(source);
    }
    #endregion

    #region Utility functions
    /// <summary>
    /// Non-null values use double.ToString, which follows the current culture, matching the culture
    /// Parse reads with.
    /// </summary>
    public override string ToString() 
    {
      if (!m_notNull)
        return "Null";
      else
        return m_value.ToString();;    
    }
    #endregion
  }
#endregion // DB2Real370

#region Exceptions
  /// <summary>
  /// Common base of the type errors below; its constructor is internal, so only this assembly can
  /// create these exceptions.
  /// </summary>
  public class DB2TypeException : System.SystemException
  {
      #region Constructors
      internal DB2TypeException(string message) : base(message)
      {
      }
      #endregion
  }

  public class DB2NullValueException : DB2TypeException
  {
    #region Constructors
    /// <summary>
    /// The parameterless form loads its message from the resource key DB2Types_NullValue, and the
    /// other form takes a message from the caller.
    /// </summary>
    internal DB2NullValueException(): base(Res.GetString("DB2Types_NullValue"))
    {
    }
    
    internal DB2NullValueException(string message) : base(message)
    {
    }
    #endregion
  }

  /// <summary>
  /// Takes its default message from the resource key DB2Types_TruncateValue.
  /// </summary>
  public class DB2TruncateException : DB2TypeException
  {
    #region Constructors
    internal DB2TruncateException(): base(Res.GetString("DB2Types_TruncateValue"))
    {
    }
    
    internal DB2TruncateException(string message) : base(message)
    {
    }
    #endregion
  }

  /// <summary>
  /// Thrown by the Parse methods for input they cannot read; its default message comes from the
  /// resource key DB2Types_InvalidFormat.
  /// </summary>
  public class DB2FormatException : DB2TypeException
  {
    #region Constructors
    internal DB2FormatException(): base(Res.GetString("DB2Types_InvalidFormat"))
    {
    }
    
    internal DB2FormatException(string message) : base(message)
    {
    }
    #endregion
  }
#endregion //Exceptions
}
