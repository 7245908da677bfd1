/*
 * Holds a character large object either cached as one string or read on demand from an
 * IfxCharacterStream, and hands it out through Value, GetChars and the two Read overloads. Cached
 * text can be read any number of times in any order. Uncached data allows one access style,
 * recorded in m_getFunctionUsed: a single whole-text read through Value, or chunked reads through
 * GetChars, which are forward-only when no stream is held. RequestCacheData switches to caching
 * only before the first read. Setting OutOfScope drops uncached data, and m_iLastPos lets the Read
 * overloads continue where GetChars stopped.
 */
namespace IBM.Data.Prireria
{
  using System;
  using System.Data;
 
  using System.Data.SqlTypes;
 
  /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/IfxClob/classDescription/*' />
  public class IfxClob : IfxSmartLOB, INullable
  {
    /// <summary>
    /// Whole text when cached, or the uncached text of a clob built from a string without caching;
    /// null for a null clob or after OutOfScope released uncached data.
    /// </summary>
    private string               m_value                      = null;
    /// <summary>
    /// Source for an uncached clob; Value sets it to null after reading it whole through GetString.
    /// </summary>
    private IfxCharacterStream   m_stream                     = null;
    private bool                 m_IsNull                     = true;
    /// <summary>
    /// Access style of an uncached clob: None until the first read, then NonStreaming after Value
    /// or Streaming after GetChars; the other style is refused from then on.
    /// </summary>
    private GetFunctions         m_getFunctionUsed            = GetFunctions.None;
    private bool                 m_bIsOutOfScope              = false;
    /// <summary>
    /// Index just past the last character GetChars copied, or -1 before any copy; the Read
    /// overloads treat -1 as 0.
    /// </summary>
    private int                  m_iLastPos                   = -1;
    /// <summary>
    /// True when m_value holds the whole text, which lifts the one-style and forward-only rules.
    /// </summary>
    private bool                 m_cacheData                  = false;

    /// <summary>
    /// Returned as-is by InternalOperation1.
    /// </summary>
    internal short m_testFlag = 0;

    internal IfxClob(IfxCharacterStream stream, bool cacheData)
    {
      // Tracing is only looked up while the runtime is not shutting down, so during shutdown the
      // member runs with tracing off; the same pattern opens every traced member in these files.
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxClob_Constructor_IfxCharacterStream, IfxTrace.TraceType.False, 0, cacheData);

      m_cacheData                         = cacheData;
      // With caching the stream is read to a string at once and not kept, so cacheData true needs
      // a non-null stream; without caching the stream is stored and read on first access.
      if (!cacheData)
        m_stream = stream;
      else
        m_value = stream.GetString();

      m_IsNull = false;

      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_Constructor_IfxCharacterStream, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/IfxClob/value/*' />
	public IfxClob (string value)
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxClob_Constructor_value, IfxTrace.TraceType.Always,
                          0, null != value ? value.Length : 0);
      if (null != value)                  // Else IsNull = true
      {
        m_value                           = value;
        // A clob built from a public string is always cached, so Value and GetChars may be called
        // repeatedly.
        m_cacheData                       = true;
        m_IsNull                          = false;
      }

      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_Constructor_value, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    internal IfxClob (string value, bool cacheData)
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Constructor_value_cacheData);

      if (null != value)                  // Else IsNull = true
      {
        m_value                           = value;
        // With cacheData false no stream is kept, so Value can be read once and GetChars takes the
        // in-memory forward-only branch.
        m_cacheData                       = cacheData;
        m_IsNull                          = false;
      }

      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_Constructor_value_cacheData, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    internal IfxClob(IfxString value)
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Constructor_IfxString);

      // IsNull is read first because IfxString.Value throws for a null value.
      m_IsNull                            = value.IsNull;
      if (!m_IsNull)                      // Else IsNull = true
      {
        m_cacheData                       = true;
        m_value                           = value.Value;
      }

      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_Constructor_IfxString, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    /// <summary>
    /// Leaves every field at its initializer, which gives a null clob; the Null field is built this
    /// way.
    /// </summary>
    internal IfxClob()
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Constructor);

      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_Constructor, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    internal int Length
    {
      get
      {
        if (m_IsNull) {
          throw ADP.TraceException(new IfxNullValueException());
          }

        // Stream length for an uncached clob with a stream, otherwise the string length; a null
        // clob throws, and Size and EstimatedSize inherit that.
        if (m_stream != null)
          return m_stream.Length;
        else
          return m_value.Length;
      }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/IsNull/*' />
	public override bool IsNull {
      get {
        bool bTraceOn                     = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex                      = 0;

        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Get_IsNull);

        if (bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxClob_Get_IsNull, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.False, 0, m_IsNull);
        return m_IsNull;
        }
      }

    /// <summary>
    /// Converts to caching only if no read has fixed an access style yet; after Value or GetChars
    /// the call does nothing, since the stream may already be used.
    /// </summary>
    internal void RequestCacheData()
    {
      if (!m_cacheData)
        {
        if (m_getFunctionUsed == GetFunctions.None)
          {
          m_cacheData                     = true;
          // An uncached clob built from a string has no stream, so its existing m_value simply
          // becomes the cached copy.
          if (m_stream != null)
            {
            m_value                       = m_stream.GetString();
            m_stream                      = null; // stream read from the beginning no longer needed
            }
          }
        }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/IfxClob/CacheData/*' />
	public bool CacheData
    {
      get
      {
        bool bTraceOn                     = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex                      = 0;

        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Get_CacheData);

        if (bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxClob_Get_CacheData, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.False, 0, m_cacheData);
        return m_cacheData;
      }
    }
    // Also note that if we leave scope we don't try to cache data
    internal bool OutOfScope
    {
      get
      {
        return m_bIsOutOfScope;
      }
      set
      {
        m_bIsOutOfScope                   = value;
        // Only uncached data is dropped; cached text stays readable, while Value or GetChars on an
        // uncached clob now throw the not-accessible error.
        if (m_bIsOutOfScope && !m_cacheData)
        {
          m_stream                        = null;
          m_value                         = null;
        }
      }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/ToString/*' />
	public override string ToString()
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_ToString);
      if (bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxClob_ToString, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
      // Goes through Value, so on an uncached clob it uses up the single whole-text read and a
      // later Value or GetChars call throws no-more-data.
      return ( m_IsNull ? "Null" : Value );
    }

    // Property: Value
    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/Value/*' />
	public string Value
    {
      get
      {
        bool bTraceOn                     = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex                      = 0;

        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxClob_Get_Value);

        if (bTraceOn)
          IfxTrace.PDData2(IfxTrace.ProbeIDs.IfxClob_Get_Value, 10, IfxTrace.TraceType.False, 0, m_bIsOutOfScope, IfxTrace.TraceType.False, 0, m_cacheData);
        try {
          if (m_IsNull)
            {
            throw ADP.TraceException(new IfxNullValueException());
            }
          // Cached text is returned on every call without touching m_getFunctionUsed.
          if (m_cacheData)
            {
            return m_value;
            }
          else
            {
            if (!m_bIsOutOfScope)
              {
              // Only the first access of an uncached clob may take the whole text; a second Value
              // call, or one after GetChars, ends in Ifx_NoMoreData.
              if (m_getFunctionUsed == GetFunctions.None)
                {
                m_getFunctionUsed             = GetFunctions.NonStreaming;
                string retval                 = null;
				
                if (m_stream != null)
                  {
                  retval = m_stream.GetString();
                  m_stream = null; // Stream read from the beginning. No longer needed
                  }
                else if (null != m_value)
                  {
                  retval = m_value;
                  }

                return retval;
                }
              else
                {
                throw ADP.Ifx_NoMoreData();
                }
              }
            else
              {
              throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
              }
            }
          }
        finally {
          // The exit probe runs on both return and throw, logging the length of m_value or that it
          // is null.
          if (bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxClob_Get_Value, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                             IfxTrace.TraceType.Always, 0, null != m_value ? m_value.Length.ToString() : "is null");
          }
		}
	}
    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/GetChars/*' />
	public long GetChars(long dataIndex, char[] buffer, int bufferIndex, int length)
    {
      bool bTraceOn                       = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex                        = 0;

      if (bTraceOn)
        IfxTrace.PDEntry4(IfxTrace.ProbeIDs.IfxClob_GetChars, IfxTrace.TraceType.Always,
                          0, dataIndex, IfxTrace.TraceType.Always, 0, buffer, IfxTrace.TraceType.Always,
                          0, bufferIndex, IfxTrace.TraceType.Always, 0, length);
      if (bTraceOn)
        IfxTrace.PDData3(IfxTrace.ProbeIDs.IfxClob_GetChars, 10, IfxTrace.TraceType.False, 0, m_bIsOutOfScope,
                         IfxTrace.TraceType.False, 0, m_cacheData, IfxTrace.TraceType.Always, 0, m_iLastPos);

      // Characters copied, or the total length when buffer is null; the finally block logs it.
      long retval                         = 0;
      try {
        if (m_IsNull)
          {
          throw ADP.TraceException(new IfxNullValueException());
          }
        // These checks run before the null-buffer exit, so a null clob, an index beyond
        // Int32.MaxValue or a negative bufferIndex or length fails even when only the size is
        // asked for.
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

        // If they pass in a null, we return the total size
        if (null == buffer)
          {
          return Length;
          }

        // If they don't want anything, just return 0!
        if (length == 0)
          return 0;

        // bufferIndex is only bounded by the buffer's size after the null-buffer and zero-length
        // exits.
        if (!(bufferIndex < buffer.Length))
          {
          throw ADP.ArgumentOutOfRange("bufferIndex");
          }

        int index                         = (int)dataIndex;

        if (m_cacheData)
          {
          // iIndex gathers bits for the path taken, logged by the exit probe: 0x1 cached, 0x2
          // uncached, 0x4 in scope, 0x8 streaming allowed, 0x10 stream read, 0x20 in-memory read,
          // 0x40 forward copy.
          if (bTraceOn)
            iIndex                        |= 0x1;
          // dataIndex may equal the length, which copies nothing and returns 0.
          if (index < 0 || index > m_value.Length)
            {
            throw ADP.ArgumentOutOfRange("dataIndex");
            }
          // Copies the smaller of what is left and what was asked: with 10 chars, dataIndex 7 and
          // length 5 gives 3 chars and m_iLastPos becomes 10. Cached reads may come in any order.
          retval = Math.Min(m_value.Length  - index, (long)length);
          if (bTraceOn)
            IfxTrace.PDData1(IfxTrace.ProbeIDs.IfxClob_GetChars, 50, IfxTrace.TraceType.Always, 0, retval);  // number of chars to read
          m_value.CopyTo(index, buffer, bufferIndex, (int)retval);
          m_iLastPos = index + (int)retval;
          }
        else
          {
          if (bTraceOn)
            iIndex                        |= 0x2;
          if (!m_bIsOutOfScope)
            {
            if (bTraceOn)
              iIndex                      |= 0x4;
            // GetChars may repeat in streaming mode but not after Value took the whole text;
            // choosing Streaming here also makes any later Value call throw.
            if (m_getFunctionUsed == GetFunctions.None ||
                m_getFunctionUsed == GetFunctions.Streaming)
              {
              if (bTraceOn)
                iIndex                    |= 0x8;
              m_getFunctionUsed           = GetFunctions.Streaming;

              if (m_stream != null)
                {
                if (bTraceOn)
                  iIndex                  |= 0x10;
                // The stream does the positioning; m_iLastPos becomes the requested index plus the
                // count it returned.
                retval = m_stream.ReadChars(index, buffer, bufferIndex, length);
                m_iLastPos = index + (int)retval;
                }
              else
                {
                // This is the seekable memory case. So just do a standard GetChars in this case
                if (bTraceOn)
                  iIndex                  |= 0x20;
                if (bTraceOn)
                  IfxTrace.PDData1(IfxTrace.ProbeIDs.IfxClob_GetChars, 60, IfxTrace.TraceType.Always, 0, null != m_value ? m_value.Length.ToString() : "is null");
                // Without a stream the string is read forward only: after copying 0 to 4,
                // m_iLastPos is 5, so dataIndex 3 throws NonSeqByteAccess while 5 or 8 proceeds;
                // the first read may start anywhere since m_iLastPos is -1.
                if (null != m_value)
                {
                  // Validate we read from the beginning or from where we stopped
                    if (index >= m_iLastPos)
                    {
                     if (bTraceOn)
                      iIndex              |= 0x40;
                    retval = Math.Min(m_value.Length - index, (long)length);
                    if (bTraceOn)
                      IfxTrace.PDData1(IfxTrace.ProbeIDs.IfxClob_GetChars, 70, IfxTrace.TraceType.Always, 0, retval);  // number of chars to read
                    m_value.CopyTo(index, buffer, bufferIndex, (int)retval);
                    m_iLastPos = index + (int)retval;
                    }
                    else
                     throw ADP.NonSeqByteAccess(index, m_iLastPos, "GetChars");
                }
                else
                  {
                  // We have neither a cacheData object or a stream...
                  ADP.TraceException(new Exception("m_value == null"));
                  }
                }
              }
            else
              {
              // Reached when Value already took the whole text of this uncached clob.
              throw ADP.Ifx_NoMoreData();
              }
            }
          else
            {
            // Reached after OutOfScope released the uncached data.
            throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
            }
          }
        } // try
      finally {
        if (bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxClob_GetChars, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.Always, 0, retval);
        }
      return retval;
    }

    public short InternalOperation1()
    {
      return m_testFlag;
    }

    public override bool IsOpen {
      get {
        return !m_bIsOutOfScope;        // IsOpen really means are we still available for action
        }
    }

    public override long EstimatedSize {
      get {
        // The data type's length is this value
        return Length;
        }
      // Assigned values are discarded; the estimate always comes from the current length.
      set {
        }
    }

    public override long Size {
      get {
        return Length;
        }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/IfxClob/value1/*' />
	public IfxClob(IfxConnection connection)
    : base(connection)
    {
      // Starts null and nothing here fills m_value or m_stream, so Length, Value and GetChars
      // throw the null-value exception.
      m_IsNull = true;
    }

    /// <summary>
    /// Continues from m_iLastPos, taking 0 before any read, and asks for at most the rest: with
    /// length 10, last position 6 and an 8-char buffer it reads 4; the next call asks for 0 and
    /// returns 0.
    /// </summary>
    public long Read(char[] buff) {
      long remainRead = Math.Min(buff.Length, (Length - (m_iLastPos == -1 ? 0 : m_iLastPos)));
      return GetChars(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, (int)remainRead);
    }

    public long Read(char[] buff, long buffOffset, long numCharsToRead, long smartLOBOffset, IfxSmartLOBWhence whence) {

      long tempPosition = 0;

      // Turns the whence-relative offset into an absolute char index: with length 10, End and
      // offset -3 give 7; a whence not listed leaves 0.
      switch (whence) {
        case IfxSmartLOBWhence.Begin:
          tempPosition                      = smartLOBOffset;
        break;
        case IfxSmartLOBWhence.Current:
          tempPosition                      = smartLOBOffset + (m_iLastPos == -1 ? 0 : m_iLastPos);
        break;
        case IfxSmartLOBWhence.End:
          tempPosition                      = smartLOBOffset + Length;
        break;
      }

      // buffOffset and numCharsToRead are cast to int; GetChars then applies its checks, including
      // the forward-only rule for an uncached in-memory clob.
      return GetChars(tempPosition, buff, (int)buffOffset, (int)numCharsToRead);
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxClob"]/Null/*' />
    public static readonly IfxClob Null = new IfxClob();
    }
}
