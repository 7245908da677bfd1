/*
 * Holds one XML value, either as a UTF-8 byte array or as a DB2BinaryStream that is read on
 * demand, and hands it out as bytes, as a string or through an XmlReader. In cache mode the bytes
 * stay in memory and can be read repeatedly, even after OutOfScope is set. Without caching, the
 * first retrieval method is recorded in m_getFunctionUsed, and calling a different one later
 * throws DB2_NoMoreData. Whole-value reads also clear m_value once it has been used. When tracing
 * is on, each method records the branch it took as bits in bDebugFlags.
 */
namespace IBM.Data.DB2Types
{
  using System;
  using System.Text;
  using System.Xml;
  using IBM.Data.DB2;
  public class DB2Xml : INullable
  {
    /// <summary>
    /// Holds the whole value when cached or once the stream has been pulled in, and is set to null
    /// after a one-shot read without caching.
    /// </summary>
    private byte[] m_value=null;
    /// <summary>
    /// Index of the last byte handed out by sequential uncached GetBytes reads over m_value. The
    /// value -1 means nothing has been read yet, so the first read may start at 0.
    /// </summary>
    private int m_iLastPos=-1;
    /// <summary>
    /// UTF-16 string decoded from m_value, kept only in cache mode so that repeated GetString calls
    /// skip the conversion.
    /// </summary>
    private string m_stringValue=null;
    private bool m_isNull = false;
    private DB2BinaryStream m_stream=null;
    private bool m_cacheData=false;
    /// <summary>
    /// Records which retrieval method first claimed uncached data. Only Streaming may be used again
    /// after that.
    /// </summary>
    private GetFunctions m_getFunctionUsed = GetFunctions.None;
    private bool m_bIsOutOfScope=false;

    /// <summary>
    /// A null input marks the value as SQL null rather than empty. Cache mode stays off, so the
    /// single-read rules apply.
    /// </summary>
    internal DB2Xml (byte[] inputValue)
    {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry(446825524u);
      ulong bDebugFlags = 0;
      if(inputValue != null)
        {
          if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
           m_value = inputValue ;
        }
        else
        {
          if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
           m_isNull = true ;
        }
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446825524u, 0, bDebugFlags);
    }

    internal DB2Xml (byte[] inputValue, bool cacheData)
    {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry(446825705u);
      ulong bDebugFlags = 0;
      if(inputValue != null)
      {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
        m_value = inputValue ;
      }
      else
      {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
        m_isNull = true ;
      }

        m_cacheData = cacheData;
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446825705u, 0, bDebugFlags);
    }

    /// <summary>
    /// With caching, the whole stream is read into m_value and closed at once. Without caching, the
    /// stream is kept and read lazily by the first retrieval call. m_isNull is left false on both
    /// paths.
    /// </summary>
    internal DB2Xml (DB2BinaryStream dataStream, bool cacheData)
    {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry(446825706u);
      ulong bDebugFlags = 0;
      m_cacheData = cacheData;
      if(!cacheData) {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
        m_stream = dataStream;
      }
      else
      {
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
        m_value = dataStream.GetBytes();
        dataStream.Close();
        m_stream = null;
      }
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446825706u, 0, bDebugFlags);
    }

    /// <summary>
    /// Replaces the bytes and drops the string memoised from the old ones, without touching
    /// m_getFunctionUsed, m_iLastPos or m_stream.
    /// </summary>
    internal void Attach(byte[] inputValue, bool cacheData)
    {
      m_value = inputValue;
      m_stringValue = null;
      m_cacheData = cacheData;

      if(inputValue != null)
        m_isNull = false ;
      else
        m_isNull = true ;
    }

    /// <summary>
    /// Shared instance with no bytes, so IsNull is true and every retrieval method throws
    /// DB2NullValueException on its first check.
    /// </summary>
    public static readonly DB2Xml Null =
        new DB2Xml((byte[])null);

    public bool IsNull {
      get {
        ulong bDebugFlags = 0;
        if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry1(446891061u, 32u, 0, m_isNull);
        if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446891061u, 0, bDebugFlags);
        return m_isNull;
      }
    }

    internal byte[] InternalBytes
    {
      get
      {
        return m_value;
      }
    }

    /// <summary>
    /// Copies up to length bytes starting at dataIndex into buffer at bufferIndex and returns the
    /// number copied. A null buffer only asks for the total size and returns Length, which can be
    /// -1. A zero length returns 0 before bufferIndex is checked against the buffer size.
    /// </summary>
    internal long GetBytes(long dataIndex, byte[] buffer, int bufferIndex, int length)
    {
      ulong bDebugFlags = 0;
      if (IBM.Data.DB2.DB2Trace.IsTraceOn())
        IBM.Data.DB2.DB2Trace.PDEntry5(446891246u, 32u, 0, m_bIsOutOfScope
        , 5u, 0, dataIndex.ToString()
        , 1u, 0, buffer
        , 11u, 0, bufferIndex
        , 11u, 0, length);

      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDData2(446891246u, 10u, 32u, 0, m_cacheData, 11u, 0, m_iLastPos);
      
      long charsRead = 0;

      try
      {
        if (m_isNull)
          throw ADP.TraceException (new DB2NullValueException ());

        if ( dataIndex > Int32.MaxValue )
          throw ADP.InvalidSourceBufferIndex (0, dataIndex);
        if ( bufferIndex < 0  )
          throw ADP.ArgumentOutOfRange("bufferIndex");
        if ( length < 0 )
          throw ADP.ArgumentOutOfRange("length");
        if ( null == buffer )
          return (long) this.Length;
        if (0 == length)
          return 0;
        if (bufferIndex >= buffer.Length)
          throw ADP.ArgumentOutOfRange("bufferIndex");

        // dataIndex has already been capped at Int32.MaxValue, so this narrowing keeps positive
        // offsets intact.
        int readIndex = (int)(long) dataIndex ;
        if (m_cacheData)
        {
          if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
          // A readIndex equal to the array length is accepted and copies nothing. For example,
          // with 10 cached bytes, dataIndex 6 and length 8, the count is min(4, 8) = 4 bytes.
          if (readIndex < 0 || readIndex > m_value.Length)
            throw ADP.ArgumentOutOfRange("dataIndex");
          charsRead = Math.Min(m_value.Length -  readIndex, length);
          if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDData1(446891246u, 50u, 11u, 0, charsRead);
          Array.Copy(m_value, readIndex, buffer, bufferIndex, (int) charsRead);
        }
        else if (!m_bIsOutOfScope)
        {
          // Offset reads may repeat in Streaming mode. Once GetBytes(), GetString or GetXmlReader
          // has claimed the data, this path throws DB2_NoMoreData.
          if ((GetFunctions.None == m_getFunctionUsed ) ||
              (GetFunctions.Streaming == m_getFunctionUsed))
          {
            m_getFunctionUsed = GetFunctions.Streaming;
            if (null != m_stream)
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
              charsRead = m_stream.ReadBytes(readIndex, buffer, bufferIndex , length);
            }
            else
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 4;
              // Without a stream the array can only be read forward. For example, after 4 bytes
              // are read from index 0, m_iLastPos is 3, so a later read starting at 2 throws
              // NonSeqByteAccess while a read at 4 or beyond succeeds.
              if (readIndex > m_iLastPos)
              {
                  charsRead = Math.Min(m_value.Length -  readIndex, length);
                  if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDData1(446891246u, 60u, 11u, 0, charsRead);
                  Array.Copy(m_value, readIndex, buffer, bufferIndex, (int) charsRead);
                  m_iLastPos = readIndex + (int) charsRead - 1;
              }
              else
                throw ADP.NonSeqByteAccess(readIndex, m_iLastPos, "GetBytes");
            }
          }
          else
            throw ADP.DB2_NoMoreData();
        }
        else
        {
          throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
        }
      }
      finally
      {
        if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit1(446891246u, 0, bDebugFlags, 11u, 0, charsRead);
      }
      return charsRead;
    }

    /// <summary>
    /// Returns a fresh copy of the whole value, so callers never hold the cached array itself.
    /// Without caching, it pulls the stream in, records GetBytes as the method used and clears
    /// m_value after copying, so a second call throws DB2_NoMoreData.
    /// </summary>
    public byte[] GetBytes()
    {
      ulong bDebugFlags = 0;
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry2(446891062u, 32u, 0, m_bIsOutOfScope
        , 32u, 0, m_cacheData);
      try
      {
        if (m_isNull)
          throw ADP.TraceException (new DB2NullValueException ());
        if (!m_bIsOutOfScope)
        {
          if (m_cacheData)
          {
            if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
          }
          else if (GetFunctions.None == m_getFunctionUsed)
          {
            m_getFunctionUsed = GetFunctions.GetBytes;
            if(null != m_stream)
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
              m_value = m_stream.GetBytes();
              m_stream = null;
            }
          }
          else
            throw ADP.DB2_NoMoreData();
        }
        else
        {
          if (m_cacheData)
          {
            if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 8;
          }
          else
          {
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
          }
        }
        // If m_value is null at this point, a null array is returned instead of an exception.
        byte[] bytes = null ;
        if(null != m_value)
        {
          bytes = new byte[m_value.Length];
          Array.Copy(m_value, bytes, m_value.Length);
          if (!m_cacheData)
            m_value = null;
        }
        return bytes;
      }
      finally
      {
       if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446891062u, 0, bDebugFlags);
      }
    }

    /// <summary>
    /// Decodes the value as UTF-8 by converting it to UTF-16 bytes and reading those back as a
    /// string. In cache mode the result is stored in m_stringValue and returned on later calls, in
    /// or out of scope. Without caching it works once, and m_value is dropped afterwards.
    /// </summary>
    public string GetString()
    {
      ulong bDebugFlags = 0;
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry2(446891063u, 32u, 0, m_bIsOutOfScope
        , 32u, 0, m_cacheData);
      try
      {
        if (m_isNull)
          throw ADP.TraceException (new DB2NullValueException ());
        if(!m_bIsOutOfScope)
        {
          if(m_cacheData)
          {
            // Implies data is being cached
            if (null!=m_stringValue)
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
              return m_stringValue;
            }
            else
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
              byte[] utf16EncodedBytes = Encoding.Convert(Encoding.UTF8,Encoding.Unicode,
                      m_value,  0, m_value.Length);
               m_stringValue = Encoding.Unicode.GetString(utf16EncodedBytes);
              return m_stringValue;
            }
           }
          else
          {
            if(GetFunctions.None == m_getFunctionUsed)
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 8;
              if (null!=m_stream)
              {
                // Buffer conversion for efficiency
                m_value = m_stream.GetBytes();
                m_stream = null;
              }

              byte [] utf16EncodedBytes = Encoding.Convert(Encoding.UTF8,Encoding.Unicode,
                    m_value,  0, m_value.Length);

              string stringVal =  Encoding.Unicode.GetString(utf16EncodedBytes);

              m_getFunctionUsed = GetFunctions.GetString;
              m_value = null; //so the data is not available through the client anymore.
              return stringVal;
            }
            else
              throw ADP.DB2_NoMoreData();
          }
        }
        else
        {
          if (m_cacheData)
          {
            // Implies data is being cached
            if (null!=m_stringValue)
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 32;
              return m_stringValue;
            }
            else
            {
              if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 64;
              byte [] utf16EncodedBytes = Encoding.Convert(
                Encoding.UTF8, Encoding.Unicode,
                m_value,  0, m_value.Length);

              m_stringValue =  Encoding.Unicode.GetString(utf16EncodedBytes);
              return m_stringValue;
            }
          }
          else
          {
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
          }
        }
      }
      finally
      {
       if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446891063u, 0, bDebugFlags);
      }
    }

    /// <summary>
    /// Builds a DB2XmlTextReader over a DB2Stream of m_value. Without caching, the stream is pulled
    /// in if needed and the method is recorded, so only one reader can be obtained. With caching,
    /// each call gets a new reader over the same array.
    /// </summary>
    public XmlReader GetXmlReader()
    {
      ulong bDebugFlags = 0;
      if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDEntry2(446891064u, 32u, 0, m_bIsOutOfScope
        , 32u, 0, m_cacheData);
      try
      {
        if (m_isNull)
          throw ADP.TraceException (new DB2NullValueException ());
        if(!m_bIsOutOfScope)
        {
          if(m_cacheData)
          {
            if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 1;
          }
          else if(GetFunctions.None == m_getFunctionUsed)
          {
            if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 2;
            if (null != m_stream)
            {
              // Buffer conversion for efficiency
              m_value = m_stream.GetBytes();
              m_stream = null;
            }
            m_getFunctionUsed = GetFunctions.GetXmlReader;
          }
          else
            throw ADP.DB2_NoMoreData();
        }
        else
        {
          if (m_cacheData)
          {
            if (IBM.Data.DB2.DB2Trace.IsTraceOn()) bDebugFlags |= 8;
          }
          else
          {
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
          }
        }
        DB2Stream innerStream = new DB2Stream(m_value);
        XmlReader reader = new DB2XmlTextReader(innerStream);

        // m_value is cleared only after DB2Stream has been constructed from it, so the returned
        // reader still has its data.
        if (!m_cacheData)
          m_value = null; //so the data is not available through the client anymore.

        return reader;
      }
      finally
      {
       if (IBM.Data.DB2.DB2Trace.IsTraceOn()) IBM.Data.DB2.DB2Trace.PDExit(446891064u, 0, bDebugFlags);
      }
    }

    /// <summary>
    /// Switches to cache mode only while caching is off and no retrieval method has run. Once a
    /// read has claimed the data, the call does nothing. A pending stream is pulled into m_value so
    /// that later reads can repeat.
    /// </summary>
    internal void RequestCacheData()
    {
      if((m_cacheData == false) && (GetFunctions.None == m_getFunctionUsed))
      {
        m_cacheData = true;
        if (null != m_stream)
        {
          // Buffer conversion for efficiency
          m_value = m_stream.GetBytes();
          m_stream = null;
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

    internal bool OutOfScope
    {
      get
      {
        return m_bIsOutOfScope;
      }
      // Setting true without caching discards both the stream and the bytes, so later retrievals
      // throw DB2_ObjectNotAccessibleFromCurrentRow. Cached data survives and stays readable.
      set
      {
        m_bIsOutOfScope = value;
        if(m_bIsOutOfScope && !m_cacheData)
        {
          m_stream = null;
          m_value = null;
        }
      }
    }

    /// <summary>
    /// Returns the size in bytes of the pending stream if there is one, otherwise of m_value,
    /// otherwise -1, as after a one-shot read has cleared m_value.
    /// </summary>
    internal int Length
    {
      get
      {
        if (m_stream!=null)
          return m_stream.Length;
        else if(m_value!=null)
          return m_value.Length;
        else
          return -1;
      }
    }
  }
}
