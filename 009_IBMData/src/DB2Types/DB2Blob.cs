/*
 * Holds one binary large object value, either as a byte array kept in memory (cached mode) or as a
 * DB2BinaryStream read on demand (non-cached mode). The constructor picks the mode, and
 * RequestCacheData can still switch to cached mode before the first read. In non-cached mode Value
 * and GetBytes are rival one-way paths: whichever runs first is recorded in m_getFunctionUsed and
 * the other then throws a no-more-data error. Value also drops the bytes after handing out one
 * copy. Marking an uncached blob OutOfScope discards its data, and the Read overloads are thin
 * cursor wrappers over GetBytes. The static helpers at the end pack trace ids and forward entry,
 * exit and data probes to DB2Trace.
 */
using System;
using System.IO;

namespace IBM.Data.DB2Types
{
  using IBM.Data.DB2;

  sealed public class DB2Blob : DB2SmartLOB, INullable
  {
    /* Public Fields */
    public static readonly DB2Blob Null = new DB2Blob();

    /* Private fields */
    private byte[]                    m_value;
    /// <summary>
    /// Set only by the stream constructor in non-cached mode. It is cleared as soon as its bytes
    /// are pulled into m_value, so at most one of the two sources is live after a pull.
    /// </summary>
    private DB2BinaryStream      m_stream;
    /// <summary>
    /// Records which read path was taken first in non-cached mode: NonStreaming for Value,
    /// Streaming for GetBytes. Each path compares it with Undefined before claiming it.
    /// </summary>
    private GetFunctions              m_getFunctionUsed;
    /// <summary>
    /// Starts true, so any constructor that never sets it, including the one used for Null, yields
    /// a null blob.
    /// </summary>
    private bool                      m_IsNull = true;
    private bool                      m_bIsOutOfScope;
    private bool                      m_cacheData;
    /// <summary>
    /// End offset of the last GetBytes copy, and -1 before any read. The Read overloads treat -1 as
    /// 0, and the non-cached in-memory branch of GetBytes uses it to forbid reading backwards.
    /// </summary>
    private int                       m_iLastPos = -1;

    /// <summary>
    /// Read only by InternalOperation1.
    /// </summary>
    internal Int16  m_testFlag;

    /* Methods for private use */
    internal DB2Blob(DB2BinaryStream stream, bool cacheData)
    {
      // Internal constructors trace with pdFnc helpers, which are tagged as internal API. Public
      // members use pdApi helpers, which are tagged as external API.
      pdFncEntry(1238);

      m_cacheData = cacheData;

      // Depending on whether "cacheData" is requested as true or false
      // we either get a stream or we save the value; this is to allow
      // "on demand fetching" for performance

      if (cacheData == false)
      {
        m_stream = stream;
      }
      else
      {
        // Cached mode drains the whole stream at once and does not keep the stream, so later reads
        // never touch it.
        m_value = stream.GetBytes();
      }

      // A blob built from a stream is never null, whatever the mode.
      m_IsNull = false;

      pdFncExit(1238);
    }

    /* Methods for private use */
    [System.Security.SecuritySafeCritical ]
    unsafe internal DB2Blob(byte* value, int byteLen, bool cacheData)
    {
      // Copies byteLen bytes from native memory, from the last byte down to the first. The pointer
      // must address at least byteLen readable bytes. A null pointer leaves a null blob with
      // m_cacheData false.
      pdFncEntry(1275);

      if (value != null)
      {
        m_IsNull = false;
        m_cacheData = cacheData;
        m_value = new byte[byteLen];

        for (int i = byteLen-1; i>=0; --i)
        {
            m_value[i] = value[i];
        }
      }

      pdFncExit(1275);
    }

    public DB2Blob(byte[] value)
    {
      // Logs the incoming length, or 0 for a null array.
      pdApiEntry1(1239, PD_TYPE_SINT, 0, value != null ? value.Length : 0);

      if (value != null)
      {
        m_cacheData = true;
        m_value = new byte[value.Length];
        // The caller's array is copied, so changing it later does not affect this blob. A null
        // array leaves the blob null.
        Array.Copy(value, m_value, value.Length);
        m_IsNull = false;
      }

      pdApiExit(1239);
    }

    /* Constructor to allow creation of the static field(Null) */
    internal DB2Blob()
    {
      pdFncEntry(1240);
      pdFncExit(1240);
    }

    internal DB2Blob(DB2Binary db2Binary)
    {
      pdFncEntry(1266);
      // A null DB2Binary gives a null blob. Otherwise its bytes are adopted and cached mode is
      // forced.
      m_IsNull = db2Binary.IsNull;

      // Note that if the DB2Binary is a Null Value, we will have a null DB2Blob as well
      // Otherwise, it will receive the internal bytes from the DB2Binary and we will force
      // the caching of the data.

      if (m_IsNull == false)
      {
        m_value       = db2Binary.InternalBytes;
        m_cacheData   = true;
      }

      pdFncExit(1266);
    }

    internal DB2Blob(DB2RowId db2RowId)
    {
      pdFncEntry(1267);
      // Same rule as the DB2Binary constructor: null maps to null, and anything else is adopted in
      // cached mode.
      m_IsNull = db2RowId.IsNull;

      // Note that if the DB2RowId is a Null Value, we will have a null DB2Blob as well
      // Otherwise, it will receive the internal bytes from the DB2RowId and we will force
      // the caching of the data.

      if (m_IsNull == false)
      {
        m_value       = db2RowId.InternalBytes;
        m_cacheData   = true;
      }

      pdFncExit(1267);
    }

    /* public methods */
    internal int Length
    {
      get
      {
        // The result stays -1 when neither source is set. That happens, for example, after
        // OutOfScope has cleared an uncached, non-null blob.
        int len = -1;

        if (m_IsNull == true)
        {
          throw ADP.TraceException(new DB2NullValueException());
        }

        // At least one of the members (stream or data) should be valid
        // which is verified by the previous "if"

        if (m_stream != null)
        {
          // The stream is checked first, so a live stream's length wins over any bytes in m_value.
          len = m_stream.Length;
        }
        else if (m_value != null)
        {
          len = m_value.Length;
        }

        return len;
      }
    }

    public override bool IsNull
    {
      get
      {
        pdApiEntry(1659);
        pdApiExit1(1659, 0, PD_TYPE_BOOL, 0, m_IsNull);
        return m_IsNull;
      }
    }

    internal void RequestCacheData()
    {
      // Takes effect only while the blob is uncached and no read path has been chosen. Once
      // GetBytes or Value has run, the request is ignored and the blob stays in non-cached mode.
      if (m_cacheData == false && m_getFunctionUsed == GetFunctions.Undefined)
      {
        m_cacheData = true;

        // If GetBytes has not been called so far, the Value property is the 1st function
        // to be called and that stage enforces Data caching (for performance gains)

        if (m_stream != null)
        {
          // Pulling the stream here means later Value and GetBytes calls take the cached branches
          // and can be repeated freely.
          m_value = m_stream.GetBytes();
          m_stream = null;
        }
      }
    }

    public bool CacheData
    {
      get
      {
        pdApiEntry(1660);
        pdApiExit1(1660, 0, PD_TYPE_BOOL, 0, m_cacheData);
        return m_cacheData;
      }
    }

    internal bool OutOfScope
    {
      get
      {
        return m_bIsOutOfScope;
      }
      set
      {
        // Cached data survives going out of scope. Only uncached data is dropped, and setting the
        // flag back to false does not bring it back.
        m_bIsOutOfScope = value;
        if (m_bIsOutOfScope == true && m_cacheData == false)
        {
          // If the data is not cached and is out of scope we cannot access the 
          // stream, or the cached value (while on other situation this would be
          // allowed by "on demand fetching" for performance gains

          m_stream = null;
          m_value  = null;
        }
      }
    }

    internal void Attach(byte[] inBytes, bool cacheData)
    {
      // Replaces the bytes and derives the null flag from them: a null array makes the blob null.
      // m_stream is left as it is, so a live stream still wins in Length and would overwrite these
      // bytes in InternalBytes.
      m_cacheData = cacheData;
      m_value     = inBytes;

      if (m_value != null)
      {
        m_IsNull = false;
      }
      else
      {
        m_IsNull = true;
      }
    }

    internal byte[] InternalBytes
    {
      get
      {
        // Drains any live stream into m_value first. It then returns the held array itself, not a
        // copy, and checks neither the null flag nor the read path.
        if (m_stream != null)
        {
          m_value  = m_stream.GetBytes();
          m_stream = null;
        }
        return m_value;
      }
    }

    internal DB2Binary ToDB2Binary()
    {
      // Conversion builds the other type from this blob. The constructors above handle the reverse
      // direction.
      return new DB2Binary(this);
    }

    internal DB2RowId ToDB2RowId()
    {
      return new DB2RowId(this);
    }
 
    public override String ToString()
    {
      pdApiEntry(1661);

      int     cnt = 0;
      String  result;

      if (m_IsNull == true)
      {
        // A null blob prints as the word Null instead of throwing.
        result = "Null";
      }
      else
      {
        // Goes through Value, so in non-cached mode printing uses up the single Value read, and
        // later Value or GetBytes calls throw.
        byte[]          rawData = Value;
        int             rawLen  = rawData.Length;
        System.Text.StringBuilder    sb = new System.Text.StringBuilder(rawData.Length * 2);

        for (int i = 0; i < rawLen; i++)
        {
          // Two uppercase hex digits per byte: the bytes 0x0A, 0xFF give "0AFF", and cnt becomes 2
          // for the trace.
          sb.Append(rawData[i].ToString("X2"));
        }

        cnt    = rawLen;
        result = sb.ToString();
      }

      pdApiExit1(1661, 0, PD_TYPE_SINT, 0, cnt);

      return result;
    }

    public byte[] Value
    {
      get
      {
        pdApiEntry(1241);
        pdApiData2(1241, 10, PD_TYPE_BOOL, 0, m_bIsOutOfScope, 
                             PD_TYPE_BOOL, 0, m_cacheData);

        try
        {
          // A null blob throws on every read path, whatever the mode.
          if (m_IsNull == true)
          {
            throw ADP.TraceException(new DB2NullValueException());
          }

          if (m_cacheData == false)
          {
            if (m_bIsOutOfScope == false)
            {
              // The first Value call in non-cached mode claims the NonStreaming path and pulls the
              // stream into m_value. A second call finds the path already set and throws
              // no-more-data.
              if (m_getFunctionUsed == GetFunctions.Undefined)
              {
                m_getFunctionUsed = GetFunctions.NonStreaming;
                if (m_stream != null)
                {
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
              throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
            }
          }

          // Every call returns a fresh copy, so callers cannot change the held bytes.
          int   len = m_value.Length;
          byte[]  v = new byte[len];

          Array.Copy(m_value, v, len);

          if (m_cacheData == false)
          {
            // In non-cached mode the held bytes are dropped after this one copy. Only the returned
            // array still holds the data.
            m_value = null;
          }

          return v;
        }
        finally
        {
          // Runs on success and on throw. It logs the held length, or "is null" when the bytes are
          // gone.
          pdApiExit1(1241, 0, PD_TYPE_STRING, 0, m_value != null ? m_value.Length.ToString() : "is null");
        }
      }
    } //Value

    public long GetBytes(long dataIndex, byte[] buffer,
                              int bufferIndex, int length)
    {
      pdApiEntry4(1242, PD_TYPE_STRING, 0, dataIndex.ToString(), 
                        PD_TYPE_PTR,     0, buffer != null ? buffer.ToString() : "is null", 
                        PD_TYPE_SINT,    0, bufferIndex, 
                        PD_TYPE_SINT,    0, length);
      pdApiData2(1242, 10, PD_TYPE_BOOL, 0, m_bIsOutOfScope, 
                           PD_TYPE_BOOL, 0, m_cacheData);

      long rc = 0;

      try
      {
        // The checks run in this order. Null blob, then too large an offset, then negative
        // bufferIndex or length. A null buffer then returns the total length without copying, and
        // a zero length returns 0 before bufferIndex is checked against the buffer.
        if (m_IsNull == true)
        {
          throw ADP.TraceException(new DB2NullValueException());
        }

        // Only offsets above Int32.MaxValue are rejected here. A negative offset passes on to the
        // branch checks.
        if (dataIndex > Int32.MaxValue)
        {
          throw ADP.InvalidSourceBufferIndex(0, dataIndex);
        }

        if (bufferIndex < 0)
        {
          throw ADP.ArgumentOutOfRange("bufferIndex");
        }

        if (length < 0)
        {
          throw ADP.ArgumentOutOfRange("length");
        }

        if (buffer == null)
        {
          // Lets a caller ask for the total size by passing a null buffer, before sizing a real
          // one.
          return this.Length;
        }

        if (length == 0)
        {
          return 0;
        }

        if (bufferIndex >= buffer.Length)
        {
          throw ADP.ArgumentOutOfRange("bufferIndex");
        }

        // The cast is safe because offsets above Int32.MaxValue were rejected above.
        int srcIndex = (int)dataIndex;

        if (m_cacheData == true)
        {
          // Caching was requested by the user (for performance) so we just copy
          // the already cached data into the user buffer

          pdTraceCodePath(1);

          // An offset equal to the length is allowed and copies 0 bytes, which is the end-of-data
          // result.
          if (srcIndex < 0 || srcIndex > m_value.Length)
          {
            throw ADP.ArgumentOutOfRange("dataIndex");
          }

          // Copies whatever remains, up to length. With 10 bytes, dataIndex 4 and length 100, rc
          // is min(6, 100) = 6, bytes 4 to 9 are copied, and m_iLastPos becomes 10. Array.Copy
          // throws if buffer lacks rc slots from bufferIndex onward.
          rc = Math.Min(m_value.Length - srcIndex, length);
          pdApiData1(1242, 50, PD_TYPE_SINT, 0, rc);
          Array.Copy(m_value, srcIndex, buffer, bufferIndex, (int)rc);
          m_iLastPos  = srcIndex + (int)rc;
        }
        else
        {
          pdTraceCodePath(2);

          if (m_bIsOutOfScope == false)
          {
            pdTraceCodePath(3);

            // GetBytes can be called again and again in streaming mode, but only if Value has not
            // already claimed the non-cached path.
            if (m_getFunctionUsed == GetFunctions.Undefined || m_getFunctionUsed == GetFunctions.Streaming)
            {
              m_getFunctionUsed = GetFunctions.Streaming;
              pdTraceCodePath(4);
              if (m_stream != null)
              {
                // Caching was not requested, so we try to read the data from the
                // stream (it should be initialized)

                pdTraceCodePath(5);
                // The stream does the positioning. Its returned count moves the cursor that Read
                // and the forward-only check use.
                rc = m_stream.ReadBytes(srcIndex, buffer, bufferIndex, length);
                m_iLastPos  = srcIndex + (int)rc;
              }
              else
              {
                // Caching was not requested, so we try to read the data from the
                // cached value

                pdTraceCodePath(6);
                pdApiData1(1242, 55, PD_TYPE_PTR, 0, m_value);
                if (m_value != null)
                {
                  // Reading bytes in sequence..
                  if (srcIndex >= m_iLastPos)
                  {
                    pdTraceCodePath(7);
                    rc = Math.Min(m_value.Length - srcIndex, length);
                    pdApiData1(1242, 60, PD_TYPE_SINT, 0, rc);
                    Array.Copy(m_value, srcIndex, buffer, bufferIndex, (int)rc);
                    m_iLastPos  = srcIndex + (int)rc;
                  }
                  else
                  {
                    throw ADP.NonSeqByteAccess(srcIndex, m_iLastPos, "GetBytes");
                  }
                }
                else
                {
                  // The exception is only passed to trace and not thrown, so the call falls
                  // through and returns 0.
                  ADP.TraceException(new System.Exception("m_value == null"));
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
        }

        return rc;
      }
      finally
      {
        pdApiExit1(1242, 0, PD_TYPE_SINT, 0, rc);
      }
    } //GetBytes


    public Int16 InternalOperation1()
    {
      return m_testFlag;
    }

    public override bool IsOpen
    {
      get
      {
        // Open simply means not marked out of scope; the mode is not considered.
        return !m_bIsOutOfScope;
      }
    }

    public override long EstimatedSize
    {
      get
      {
        // Reads Length, so it throws for a null blob. The setter ignores what it is given.
        return Length;
      }
      set
      {
      }
    }

    /// <summary>
    /// Each member marked Obsolete in this class throws NotImplementedException, on get and on set
    /// alike.
    /// </summary>
    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override int ExtentSize
    {
      get
      {
        throw new System.NotImplementedException();   
      }
      set
      {
        throw new System.NotImplementedException();   
      }
    }


    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override long MaxBytes
    {
      get
      {
        throw new System.NotImplementedException();   
      }
      set
      {
        throw new System.NotImplementedException();   
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override string SBSpace
    {
      get
      {
        throw new System.NotImplementedException();   
      }
      set
      {
        throw new System.NotImplementedException();   
      }                 
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override long Position
    {
      get
      {
        throw new System.NotImplementedException();   
      }
      set
      {
        throw new System.NotImplementedException();   
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override long Seek(long offset, DB2SmartLOBWhence whence)
    {
      throw new System.NotImplementedException();   
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override int LastAccessTime
    {
      get
      {
        throw new System.NotImplementedException();   
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override int LastChangeTime
    {
      get
      {
        throw new System.NotImplementedException();   
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override int LastModificationTime
    {
      get
      {
        throw new System.NotImplementedException();   
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override int ReferenceCount
    {
      get
      {
        throw new System.NotImplementedException();   
      }
    }


    public override long Size
    {
      get
      {
        // Same as Length: it throws for a null blob and is -1 when both sources are gone.
        return this.Length;
      }
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override void Truncate(long offset)
    {
      throw new System.NotImplementedException();
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override string ToFile(string filename, FileMode mode, DB2SmartLOBFileLocation fileLocation)
    {
      throw new System.NotImplementedException();
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public override void FromFile(string filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation)
    {
      throw new System.NotImplementedException();
    }

    public DB2Blob ( DB2Connection connection ) 
    {
      // The connection is not used. The result is a null blob, like Null.
      this.m_IsNull = true;
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public DB2Blob (DB2Connection connection, DB2SmartLOBLocator locator ) 
    {
      throw new System.NotImplementedException();
    }

    public long Read(Byte[] buff)
    {
      // Reads from the cursor to the end, limited by the buffer size. With Length 10, m_iLastPos 6
      // and an 8-byte buffer, 4 bytes are read from offset 6. GetBytes then moves the cursor to
      // 10, so the next call reads 0 bytes.
      long numBytesRead = System.Math.Min(buff.Length, (this.Length - (m_iLastPos == -1 ? 0 : m_iLastPos)));

      return this.GetBytes((m_iLastPos == -1 ? 0 : m_iLastPos), buff, 0, (int) numBytesRead);
    }

    public long Read(Byte[] buff, long buffOffset, long numBytesToRead, 
                        long smartLOBOffset, DB2SmartLOBWhence whence)
    {
      long pos = 0;

      // Any other whence value leaves pos at 0, which means the start.
      switch (whence)
      {
        case DB2SmartLOBWhence.Begin:
          pos = smartLOBOffset;
          break;
        case DB2SmartLOBWhence.Current:
          pos = smartLOBOffset+(m_iLastPos == -1 ? 0 : m_iLastPos);
          break;
        case DB2SmartLOBWhence.End:
          // End is relative to the total length, so with Length 10 an offset of -3 reads from
          // position 7.
          pos = smartLOBOffset+this.Length;
          break;
      }

      // The long buffer offset and count are narrowed to int here, and GetBytes applies all the
      // range checks.
      return this.GetBytes(pos, buff, (int)buffOffset, (int) numBytesToRead);
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public long Write(Byte[] buff)
    {
      throw new System.NotImplementedException();
    }

    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public long Write(Byte[] buff, long buffOffset, long numBytesToWrite, 
                        long smartLOBOffset, DB2SmartLOBWhence whence)
    {
      throw new System.NotImplementedException();
    }

    /* ECF helper functions */
    internal const uint ECF_ID_CAT_INTERNAL_API = 2;
    internal const uint ECF_ID_CAT_EXTERNAL_API = 3;

    internal const uint PROD_DB2                = 3;

    internal const uint SQLT_NMP                = 84;     /* .NET OLEDB/ADO.NET Provider */

    internal const uint ECF_ID_CAT_SHIFT  = 16;  /* Bit 16-18 = Category ID */
    internal const uint ECF_ID_COMP_SHIFT = 19;  /* Bit 19-26 = Component ID */
    internal const uint ECF_ID_PROD_SHIFT = 27;  /* Bit 27-31 = Product ID */

    /// <summary>
    /// Packs the category into bits 16 to 18, the component into bits 19 to 26 and the product into
    /// bits 27 to 31. func is ORed in without a mask, so it stays clear of the category bits only
    /// below 65536. For NMP_API_ID(1239): 3&lt;&lt;27 + 84&lt;&lt;19 + 3&lt;&lt;16 + 1239 =
    /// 402653184 + 44040192 + 196608 + 1239 = 446891223.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return (uint)((uint)(func | (cat << (int)ECF_ID_CAT_SHIFT)  | 
                          (comp << (int)ECF_ID_COMP_SHIFT) | 
                          (prod << (int)ECF_ID_PROD_SHIFT)));
    }

    internal static uint NMP_API_ID(uint fnc)
    {
      // The API and function ids differ only in category, 3 for external and 2 for internal, so
      // the same function number traces distinctly on each side.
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

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                             uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                             uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                             uint t3, int s3, object d3, uint t4, int s4, object d4,
                                             uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                             uint t3, int s3, object d3, uint t4, int s4, object d4,
                                             uint t5, int s5, object d5, uint t6, int s6, object d6,
                                             uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
                          t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(uint fnc)
    {
      // Every exit helper passes a zero core reference to DB2Trace. The helpers with no rc also
      // pass 0 as the return code.
      ulong core_ref = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, core_ref);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, core_ref);
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, core_ref, t1, s1, d1);
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, core_ref, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                             uint t3, int s3, object d3)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, core_ref, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
    }

    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,uint t2, int s2, object d2,
                                             uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,uint t2, int s2, object d2,
                                             uint t3, int s3, object d3,uint t4, int s4, object d4)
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

    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
                                          uint t2, int s2, object oData2,
                                          uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1,
                                          uint t2, int s2, object oData2,
                                          uint t3, int s3, object oData3,
                                          uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
                                          uint t2, int s2, object oData2,
                                          uint t3, int s3, object oData3,
                                          uint t4, int s4, object oData4,
                                          uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4,
                              t5, s5, oData5);
    }

    internal static void pdFncExit(uint fnc)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, core_ref);
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, core_ref);
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, core_ref, t1, s1, d1);
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
                                          uint t2, int s2, object d2)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, core_ref, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
                                          uint t2, int s2, object d2,
                                          uint t3, int s3, object d3)
    {
      ulong core_ref = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, core_ref, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData(uint fnc, uint probe)
    {
      // A probe with no data of its own logs the fixed text PROBE ONLY as its payload.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(uint fnc, uint probe,
                                  uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdFncData2(uint fnc, uint probe,
                                  uint t1, int s1, object d1,
                                  uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3(uint fnc, uint probe,
                                  uint t1, int s1, object d1,
                                  uint t2, int s2, object d2,
                                  uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData4(uint fnc, uint probe,
                                  uint t1, int s1, object d1,
                                  uint t2, int s2, object d2,
                                  uint t3, int s3, object d3,
                                  uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncData5(uint fnc, uint probe,
                                  uint t1, int s1, object d1,
                                  uint t2, int s2, object d2,
                                  uint t3, int s3, object d3,
                                  uint t4, int s4, object d4,
                                  uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
                                         t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      // Stack traces are tagged with the external API id, the same as the pdApi helpers.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    /// <summary>
    /// The body is empty, so the numbered calls in GetBytes only mark paths in the source and do
    /// nothing at runtime.
    /// </summary>
    internal static void pdTraceCodePath(uint nbit)
    {
      // Useful during debugging to see an "execution path"
    }

    /* ECF trace data types */
    internal static uint PD_TYPE_BOOL                  =  34;
    /// <summary>
    /// Type codes passed as t1..tn, telling DB2Trace how to format the matching data argument.
    /// </summary>
    internal static uint PD_TYPE_STRING                =  6;
    internal static uint PD_TYPE_SINT                  = 13;
    internal static uint PD_TYPE_UINT                  =  3;
    internal static uint PD_TYPE_PTR                   =  1;
    internal static uint PD_TYPE_HEXDUMP               =  4;
    internal static uint PD_TYPE_DECIMAL               = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING  = 178257923;

  } // DB2Blob
}
