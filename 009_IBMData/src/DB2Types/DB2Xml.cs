using System;
using System.Data;
using System.Text;
using System.Xml;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <include file='EntXml.Doc.xml' path='EntDocs/Class[@name="DB2Xml"]/*' />
  public sealed class DB2Xml : INullable
  {
    /// <summary>
    /// Holds the whole value whenever it is in memory: set by the byte[] constructors, by a cached
    /// stream, or by pulling a stream in on the first get call. It is cleared after a single
    /// non-cached read or when the row goes out of scope.
    /// </summary>
    private byte[] m_value;
    private string m_stringValue;
    private bool m_isNull;
    private DB2BinaryStream m_stream;
    private bool m_cacheData;
    GetFunctions m_getFunctionUsed;
    private bool m_bIsOutOfScope;
    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/Null/*' />
    public static readonly DB2Xml Null = new DB2Xml((byte[])null);
    internal short m_testFlag;
    /// <summary>
    /// -1 means no in-memory chunk has been read yet.
    /// </summary>
    private int m_iLastPos = -1;

    internal static uint ECF_ID_CAT_INTERNAL_API = 2u;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;
    internal static uint PROD_DB2 = 3u;
    internal static uint SQLT_NMP = 84u;
    internal static uint ECF_ID_CAT_SHIFT = 16u;
    internal static uint ECF_ID_COMP_SHIFT = 19u;
    internal static uint ECF_ID_PROD_SHIFT = 27u;
    internal static uint PD_TYPE_BOOL = 34u;
    internal static uint PD_TYPE_STRING = 6u;
    internal static uint PD_TYPE_SINT = 13u;
    internal static uint PD_TYPE_UINT = 3u;
    internal static uint PD_TYPE_PTR = 1u;
    internal static uint PD_TYPE_HEXDUMP = 4u;
    internal static uint PD_TYPE_DECIMAL = 35u;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923u;

    /// <summary><c>DB2Xml</c> Constructor <c>DB2Xml(byte[])</c>.</summary>

    /// <param name="inputValue"><c>byte[]</c><para>A DB2 XML value represented as a byte[].</para></param> 
    internal DB2Xml(byte[] inputValue)
    {

      pdFncEntry(1083u);

      if (inputValue != null)
      {
        pdTraceCodePath(1);
        m_value = inputValue;
      }
      else
      {
        pdTraceCodePath(2);
        m_isNull = true;
      }

      pdFncExit(1083u);

    }

    /// <summary><c>DB2Xml</c> Constructor <c>DB2Xml(byte[],bool)</c>.</summary>

    /// <param name="inputValue"><c>byte[]</c><para>A DB2 XML value represented as a byte[].</para></param> 
    /// <param name="cacheData"><c>bool</c><para>A bool signifying whether data should be cached.</para></param> 
    internal DB2Xml(byte[] inputValue, bool cacheData)
    {
      pdFncEntry(1264u);

      if (inputValue != null)
      {
        pdTraceCodePath(1);
        m_value = inputValue;
      }
      else
      {
        pdTraceCodePath(2);
        m_isNull = true;
      }

      m_cacheData = cacheData;

      pdFncExit(1264u);

    }

    /// <summary><c>DB2Xml</c> Constructor <c>DB2Xml(DB2BinaryStream,bool)</c>.</summary>

    /// <param name="dataStream"><c>DB2BinaryStream</c><para>A stream holding the DB2 XML value.</para></param> 
    /// <param name="cacheData"><c>bool</c><para>A bool signifying whether data should be cached.</para></param> 
    internal DB2Xml(DB2BinaryStream dataStream, bool cacheData)
    {
      // When not caching, the stream is kept and read lazily by the first get call.
      pdFncEntry(1265u);

      m_cacheData = cacheData;
      if (cacheData == false)
      {
        // Not caching the data
        pdTraceCodePath(1);
        m_stream = dataStream;
      }
      else
      {
        // Cache the data
        pdTraceCodePath(2);
        // Caching reads the whole stream into memory and closes it at once, so no stream is kept.
        m_value = dataStream.GetBytes();
        dataStream.Close();
        m_stream = null;
      }

      pdFncExit(1265u);
    }

    //Added for udt::read
    internal void Attach(byte[] inputValue, bool cacheData)
    {
      // Replaces the bytes, the cache flag and the null flag, and drops the string memoised from
      // the old bytes. The stream, the get-function state and the last read position are left
      // unchanged.
      m_value = inputValue;
      m_stringValue = null;
      m_cacheData = cacheData;

      if (inputValue != null)
        m_isNull = false;
      else
        m_isNull = true;
    }

    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/IsNull/*' />
    public bool IsNull
    {
      get
      {
        pdApiEntry1(1084u, PD_TYPE_BOOL, 0, m_isNull);

        pdApiExit(1084u);

        return m_isNull;
      }
    }

    internal byte[] InternalBytes
    {
      get
      {
        // Only traces the stream-present case and still returns m_value, which may be null while a
        // stream is held.
        if (m_stream != null)
          ADP.TraceException(new Exception("m_stream != null"));

        return m_value;
      }
    }

    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/GetBytes/*' />
    internal long GetBytes(
      long dataIndex,
      byte[] buffer,
      int bufferIndex,
      int length)
    {
      pdFncEntry5(1269u,
        PD_TYPE_BOOL, 0, m_bIsOutOfScope,
        PD_TYPE_STRING, 0, dataIndex.ToString(),
        PD_TYPE_PTR, 0, buffer,
        PD_TYPE_SINT, 0, bufferIndex,
        PD_TYPE_SINT, 0, length);
      pdFncData3(1269u, 10u,
        PD_TYPE_BOOL, 0, m_cacheData,
        PD_TYPE_SINT, 0, m_iLastPos, PD_TYPE_PTR, 0, m_value);

      long bytesRead = 0;

      try
      {
        if (m_isNull)
          throw ADP.TraceException(new DB2NullValueException());

        // GetBytes supports large indices
        if (dataIndex > int.MaxValue)
          throw ADP.InvalidSourceBufferIndex(0, dataIndex);
        if (bufferIndex < 0)
          throw ADP.ArgumentOutOfRange(nameof(bufferIndex));
        if (length < 0)
          throw ADP.ArgumentOutOfRange(nameof(length));

        // GetBytes returns the lenght of the object if buffer is specified as null
        if (buffer == null)
          return Length;

        // return 0 bytes copied is no buffer space 
        if (length == 0)
          return 0;

        if (bufferIndex >= buffer.Length)
          throw ADP.ArgumentOutOfRange(nameof(bufferIndex));

        int iDataIndex = (int)dataIndex;

        if (m_cacheData)
        {
          pdTraceCodePath(1);

          // All data is already in m_value.    
          if (m_value != null)
          {

            if (iDataIndex < 0 || iDataIndex > m_value.Length)
              throw ADP.ArgumentOutOfRange(nameof(dataIndex));

            // Copies at most what remains after dataIndex. For example, a 10-byte value read at
            // index 7 with length 5 copies 3 bytes, and an index equal to the length copies 0. The
            // caller's buffer must have room from bufferIndex, or Array.Copy throws.
            bytesRead = Math.Min(m_value.Length - iDataIndex, length);
            pdFncData1(1269u, 50u,
              PD_TYPE_SINT, 0, bytesRead);
            Array.Copy(m_value, iDataIndex, buffer, bufferIndex, (int)bytesRead);
          }
          else
          {
            throw ADP.TraceException(new DB2NullValueException());
          }
        }
        else if (m_bIsOutOfScope == false)
        {
          // Either stream or m_value has the data.
          if (m_getFunctionUsed == GetFunctions.Undefined || m_getFunctionUsed == GetFunctions.Streaming)
          {
            // Eigher this function or previous functions of Streaming category can be used.
            m_getFunctionUsed = GetFunctions.Streaming;

            if (m_stream != null)
            {
              pdTraceCodePath(2);

              bytesRead = m_stream.ReadBytes(iDataIndex, buffer, bufferIndex, length);
            }
            else
            {
              pdTraceCodePath(3);

              // Data is already in the mem (m_value).
              if (m_value != null)
              {
                // Non-cached in-memory reads must move forward only. Each call has to start past
                // the last byte of the previous one. With m_iLastPos starting at -1, the first
                // read may start at 0. After reading 100 bytes from 0, m_iLastPos is 99, so the
                // next dataIndex must be at least 100, and rereading any earlier byte throws.
                if (iDataIndex > m_iLastPos)
                {
                  bytesRead = Math.Min(m_value.Length - iDataIndex, length);
                  pdFncData1(1269u, 60u,
                    PD_TYPE_SINT, 0, bytesRead);
                  Array.Copy(m_value, iDataIndex, buffer, bufferIndex, (int)bytesRead);
                  // Records the last byte index copied. For example, index 100 with 50 bytes read
                  // sets it to 149.
                  m_iLastPos = iDataIndex + (int)bytesRead - 1;
                }
                else
                {
                  throw ADP.NonSeqByteAccess(iDataIndex, m_iLastPos, "GetBytes");
                }
              }
              else
              {
                throw ADP.TraceException(new DB2NullValueException());
              }
            }
          }
          else
          {
            throw ADP.DB2_NoMoreData();
          }
        }
        else
        {
          throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
        }

        return bytesRead;
      }
      finally
      {
        pdFncExit1(1269u, 0,
          PD_TYPE_SINT, 0, bytesRead);
      }
    }

    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/GetBytesStep2/*' />
    public byte[] GetBytes()
    {
      pdApiEntry(1085u);

      pdApiData2(1085u, 10u,
        PD_TYPE_BOOL, 0, m_bIsOutOfScope,
        PD_TYPE_BOOL, 0, m_cacheData);

      try
      {
        if (m_isNull)
          throw ADP.TraceException(new DB2NullValueException());

        // Checking outofscope makes no sence if data is in m_value. 
        if (m_bIsOutOfScope == false)
        {
          // Following does not apply : If data is cached data is already in m_value
          // Either stream or m_value has the data.

          // If user has explicitly specified m_cacheData then
          //   data already is in m_value

          // If m_getFunctionUsed not called then
          //   Data is in either m_stream or m_value.
          //   m_value has to be null because function has never been called.

          // Else raise an error

          if (m_cacheData)
            pdTraceCodePath(1);
          else if (m_getFunctionUsed == GetFunctions.Undefined)
          {
            // The value is claimed before the stream is read, so a failure inside the stream read
            // still leaves the value consumed.
            m_getFunctionUsed = GetFunctions.GetBytes;

            if (m_stream != null)
            {
              pdTraceCodePath(2);

              // Data is in Stream
              m_value = m_stream.GetBytes();
              m_stream = null;
            }
          }
          else
          {
  
            throw ADP.DB2_NoMoreData();
          }
        }
        else
        {
          // If we have cached data then we need not throw and exception.      
          if (m_cacheData)
            pdTraceCodePath(4);
          else
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
        }

        // The caller gets a copy, so changes to it never reach the cached bytes. For non-cached
        // data the internal array is released after a single read.
        byte[] valueCopy = null;

        if (m_value != null)
        {
          valueCopy = new byte[m_value.Length];
          System.Array.Copy(m_value, valueCopy, m_value.Length);

          if (m_cacheData == false)
            m_value = null;
        }

        return valueCopy;
      }
      finally
      {
        pdApiExit(1085u);
      }
    }

    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/GetString/*' />
    public String GetString()
    {
      pdApiEntry(1086u);

      pdApiData2(1086u, 10u,
        PD_TYPE_BOOL, 0, m_bIsOutOfScope,
        PD_TYPE_BOOL, 0, m_cacheData);

      try
      {
        if (m_isNull)
          throw ADP.TraceException(new DB2NullValueException());

        // We don't want Outofscope argument if we're cached.
        if (m_bIsOutOfScope == false)
        {

          // Checking for cachedata==true seems obvious but this is also useful 
          // if the user has used some low level method other than getstring.
          // In that case we want to put the data into m_value if for some reason
          // the user makes a call to getstring.

          // If cache data cached data is already there.
          if (m_cacheData)
          {
            if (m_stringValue != null)
            {
              pdTraceCodePath(1);
              return m_stringValue;
            }

            // String data is not in the mem.
            pdTraceCodePath(2);
            // The stored bytes are UTF-8. They are converted to UTF-16 and then decoded, and the
            // result is memoised so later cached calls return the same string.
            byte[] utf16bytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
            m_stringValue = Encoding.Unicode.GetString(utf16bytes);
            return m_stringValue;
          }

          if (m_getFunctionUsed == GetFunctions.Undefined)
          {
            // Either stream or m_value has the data.
            pdTraceCodePath(4);

            if (m_stream != null)
            {
              // If buffer is not in the mem, get the content of stream into mem.
              m_value = m_stream.GetBytes();
              m_stream = null;
            }
            // Otherwise the data is already in mem by means of the constructor.
            // In either case convert the buffer into string.
            byte[] utf16bytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
            string strValue = Encoding.Unicode.GetString(utf16bytes);

            // A non-cached string is produced once. The bytes are released and the string is not
            // kept.
            m_getFunctionUsed = GetFunctions.GetString;
            m_value = null;
            return strValue;
          }
          else
          {

            throw ADP.DB2_NoMoreData();
          }
        }
        else
        {
          // If we have cached data then we need not throw and exception.      
          if (m_cacheData)
          {
            if (m_stringValue != null)
            {
              pdTraceCodePath(6);
              return m_stringValue;
            }
            else
            {
              // String data is not in the mem.
              pdTraceCodePath(7);
              byte[] utf16bytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
              m_stringValue = Encoding.Unicode.GetString(utf16bytes);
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
        pdApiExit(1086u);
      }
    }

    /// <include file='EntXml.Doc.xml' path='EntDocs/Members[@name="DB2Xml"]/GetXmlReader/*' />
    public XmlReader GetXmlReader()
    {
      pdApiEntry(1087u);

      pdApiData2(1087u, 10u,
        PD_TYPE_BOOL, 0, m_bIsOutOfScope,
        PD_TYPE_BOOL, 0, m_cacheData);

      try
      {
        if (m_isNull)
          throw ADP.TraceException(new DB2NullValueException());

        // We don't want Outofscope argument if we're cached.
        if (m_bIsOutOfScope == false)
        {
          if (m_cacheData)
          {
            // Cached Data is already there.
            pdTraceCodePath(1);
          }
          else if (m_getFunctionUsed == GetFunctions.Undefined)
          {
            // Either stream or m_value has the data.
            pdTraceCodePath(2);

            if (m_stream != null)
            {
              // If data is not in the mem, get the content of stream into mem
              m_value = m_stream.GetBytes();
              m_stream = null;
            }
            m_getFunctionUsed = GetFunctions.GetXmlReader;
          }
          else
          {
  
            throw ADP.DB2_NoMoreData();
          }
        }
        else
        {
          // If we have cached data then we need not throw and exception.      
          if (m_cacheData)
          {
            // no implicit refetch for cacheData.
            pdTraceCodePath(4);
          }
          else
          {
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
          }
        }

        // The reader is built over m_value before the field is cleared. The reader keeps its own
        // reference, so clearing the field afterwards only drops this object's hold on the bytes.
        DB2XmlTextReader reader = new DB2XmlTextReader(new DB2Stream(m_value));

        if (m_cacheData == false)
          m_value = null;

        return reader;
      }
      finally
      {
        pdApiExit(1087u);
      }
    }


    /// <summary>
    /// Caching can only be switched on before any get call has claimed the value. A pending stream
    /// is pulled fully into memory so the value stays readable after the row moves on.
    /// </summary>
    internal void RequestCacheData()
    {
      if (!m_cacheData && m_getFunctionUsed == GetFunctions.Undefined)
      {
        m_cacheData = true;
        if (m_stream != null)
        {
          m_value = m_stream.GetBytes();
          m_stream = null;
        }
      }
    }



    /// <summary><c>CacheData</c> public get property.</summary>
    /// <returns><c>bool</c> for caching data.</returns>
    public bool CacheData
    {
      get
      {
        pdApiEntry(1759u);
        pdApiExit1(1759u, 0,
          PD_TYPE_BOOL, 0, m_cacheData);
        return m_cacheData;
      }

    }


    internal bool OutOfScope
    {
      set
      {
        // Non-cached data is dropped once the row is left, and every getter then throws
        // not-accessible. Cached data stays and remains readable.
        m_bIsOutOfScope = value;

        // if buffers are not wanted, GC them
        if (m_bIsOutOfScope && m_cacheData == false)
        {
          m_stream = null;
          m_value = null;
        }
      }

      get
      {
        return m_bIsOutOfScope;
      }
    }

    /// <returns>Returns the length of the data in bytes, or -1 if no data is held.</returns>
    internal int Length
    {
      get
      {
        // The stream length takes precedence over the in-memory bytes. -1 means neither is held,
        // for example after a non-cached read or after leaving scope.
        if (m_stream != null)
          return m_stream.Length;
        else if (m_value != null)
          return m_value.Length;

        return -1;
      }
    }

    /// <summary>Returns the internal test flag.</summary>
    public short InternalOperation1()
    {
      return m_testFlag;
    }

    /// <summary>
    /// Packs a trace id as func in bits 0-15, cat from bit 16, comp from bit 19 and prod from bit
    /// 27. The shifts are written as literals equal to the ECF_ID_*_SHIFT fields, so editing those
    /// fields does not change the packing. A func of 65536 or more would run into the cat bits. For
    /// example, NMP_API_ID(1084) = 3&lt;&lt;27 | 84&lt;&lt;19 | 3&lt;&lt;16 | 1084 = 402653184 +
    /// 44040192 + 196608 + 1084 = 446891068.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return func | (cat << 16) | (comp << 19) | (prod << 27);
    }

    internal static uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(uint fnc)
    {
      // Exit traces always report error code 0.
      ulong errorCode = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, errorCode);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, errorCode);
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1);
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }

    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    internal static void pdFncExit(uint fnc)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, errorCode);
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, errorCode);
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1);
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong errorCode = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    /// <summary>
    /// Has an empty body, so every code-path marker call does nothing.
    /// </summary>
    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }

}
