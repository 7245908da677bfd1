using System;
using System.Data;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// .Net representation of an IDS Character Large object
    /// </summary>
    public class IfxClob : IfxSmartLOB, INullable
    {
        /// <summary>
        /// m_value holds the whole CLOB text when the data is cached, or when the streaming path
        /// has no stream; it is cleared when the object goes out of scope uncached.
        /// </summary>
        private String m_value = null;
        /// <summary>
        /// Only set for uncached CLOBs; once the full text is pulled out by Value or
        /// RequestCacheData the stream is dropped, so a stream is read in full at most once.
        /// </summary>
        private IfxCharacterStream m_stream = null;

        private bool m_IsNull = true;
        /// <summary>
        /// Records which access style has been used on an uncached CLOB; once Value takes the data,
        /// no further reads are allowed, and streaming reads lock out Value.
        /// </summary>
        private GetFunctions m_getFunctionUsed = GetFunctions.None;
        private bool m_bIsOutOfScope = false;
        /// <summary>
        /// -1 means nothing has been read yet; after a cached or stream read it is the index just
        /// past the last char returned.
        /// </summary>
        private int m_iLastPos = -1;
        private bool m_cacheData = false;
        internal short m_testFlag = 0;

        /// <summary>
        /// a dummy default constructor for null CLOBs
        /// </summary>
        internal IfxClob()
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d11);
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d11, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Constructor, given an IfxCharacterStream, of whether or not to cache the
        /// data from the stream
        /// </summary>
        ///<param name="stream">IfxCharacterStream value coming from a source</param>
        ///<param name="cacheData">Whether or not to cache the IfxCharacterStream</param>
        internal IfxClob(IfxCharacterStream stream, bool cacheData)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry1(0x1a800d0f, 34, 0, cacheData);
            }

            // Caching reads the whole stream now, so the text stays usable after the cursor moves;
            // otherwise only the stream is kept and reads must happen while in scope.
            m_cacheData = cacheData;
            if (!cacheData)
            {
                m_stream = stream;
            }
            else
            {
                m_value = stream.GetString();
            }
            m_IsNull = false;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d0f, 0, t_uTraceMask);
            }
        }

        ///<summary>
        ///Constructor which takes in a string as input
        ///</summary>
        ///<param name="value">input string value</param>
        public IfxClob(string value)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d10);
            }

            // A null string leaves the CLOB null, so Value and Length throw rather than returning
            // null.
            if (value != null)
            {
                m_value = value;
                m_cacheData = true;
                m_IsNull = false;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d10, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Constructor similar to the public one but can also take in
        /// cachedata value as a flag
        /// </summary>
        ///<param name="value">input string value</param>
        ///<param name="cacheData">external cache data flag</param>
        internal IfxClob(string value, bool cacheData)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d43);
            }

            if (value != null)
            {
                m_value = value;
                m_cacheData = cacheData;
                m_IsNull = false;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d43, 0, t_uTraceMask);
            }
        }
        
        /// <summary>
        /// Constructor to construct from an IfxString value
        /// </summary>
        /// <param name="value"></param>
        internal IfxClob(IfxString value)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d32);
            }

            // Non-null IfxString values are always cached, since no stream stands behind them.
            m_IsNull = value.IsNull;
            if (!m_IsNull)
            {
                m_cacheData = true;
                m_value = value.Value;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d32, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Always builds a null CLOB; the connection argument is not kept.
        /// </summary>
        public IfxClob(IfxConnection connection)
        {
            m_IsNull = true;
        }

        ~IfxClob()
        {
        }

        /// <summary>
        /// Sequential read from the last position: a first call starts at 0, later calls continue
        /// where the previous GetChars ended.
        /// </summary>
        public long Read(char[] buff)
        {
            // The whole buffer is requested; GetChars returns only what remains from the position.
            long iReadLen = buff.Length;
            return GetChars((m_iLastPos == -1) ? 0 : m_iLastPos,
                         buff, 0, (int)iReadLen);
        }

        /// <summary>
        /// Whence picks the base for smartLOBOffset: Begin is 0, Current is the last read position
        /// (0 before any read), End is the current length.
        /// </summary>
        public long Read(char[] buff, long buffOffset, long numCharsToRead, long smartLOBOffset, IfxSmartLOBWhence whence)
        {
            long pos = 0;

            switch (whence)
            {
                case IfxSmartLOBWhence.Begin:
                    pos = smartLOBOffset;
                    break;

                case IfxSmartLOBWhence.Current:
                    pos = smartLOBOffset + ((m_iLastPos == -1) ? 0 : m_iLastPos);
                    break;

                case IfxSmartLOBWhence.End:
                    // Length throws on a null CLOB, so End positioning needs a non-null value.
                    pos = smartLOBOffset + Length;
                    break;
            }

            // Casting to int truncates offsets and counts above Int32.MaxValue; GetChars then
            // checks the range only for cached data.
            return GetChars(pos, buff, (int)buffOffset, (int)numCharsToRead);
        }

        ///<summary>
        /// Gets the current length of the CLOB
        ///</summary>
        internal int Length
        {
            get
            {
                if (m_IsNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }

                // An uncached CLOB reports the stream's length; once the stream has been consumed
                // into m_value, the string's length is used.
                if (m_stream != null)
                {
                    return m_stream.Length;
                }
                else
                {
                    return m_value.Length;
                }
            }
        }

        ///<summary>
        ///Gets the boolean value indicating is this a NULL CLOB
        ///</summary>
        public override bool IsNull
        {
            get
            {
                return m_IsNull;
            }
        }

        /// <summary>
        /// This function request that we cache the data that is contained in the CLOB.
        /// By doing so, I will forgo the restrictive access to the data that is imposed
        /// on a class that doesn't cached out its data.
        /// </summary>
        internal void RequestCacheData()
        {
            // Caching is refused after any read through Value or GetChars, because by then the
            // stream may be partly or fully consumed.
            if (!m_cacheData)  //  Only cache if it's not already cached
            {
                if (m_getFunctionUsed == GetFunctions.None)
                {
                    //  The CLOB is still in scope!
                    m_cacheData = true;
                    if (m_stream != null)   //  It's using a stream
                    {
                        m_value = m_stream.GetString();
                        m_stream = null;
                    }
                }
            }
        }

        /// <summary>
        /// public readback for whether the data is cached or not
        /// </summary>
        public bool CacheData
        {
            get
            {
                return m_cacheData;
            }
        }

        /// <summary>
        /// This property sets a flag to signal that the object is no longer visible to
        /// the current cursor.  In addition, if data is not cached, set the data to null
        /// so that GC will pick the object up.
        /// </summary>
        internal bool OutOfScope
        {
            set
            {
                // Going out of scope drops uncached data, so later reads throw instead of reading
                // from a row the cursor has left; cached data stays readable.
                m_bIsOutOfScope = value;
                if (m_bIsOutOfScope)
                {
                    //  Is the object cached?  If not, we need to set it to null
                    if (!m_cacheData)
                    {
                        m_stream = null;
                        m_value = null;
                    }
                }
            }
            get
            {
                return m_bIsOutOfScope;
            }
        }

        public override string ToString()
        {
            // Value throws on null, so null is handled here first.
            return m_IsNull ? "Null" : this.Value;
        }

        /// <summary>
        /// Return the string value to caller.
        /// </summary>
        /// <returns></returns>
        public string Value
        {
            get
            {
                bool t_bIsTraceOn = IfxTrace.IsTraceOn();
                ulong t_uTraceMask = 0;
                if (t_bIsTraceOn)
                {
                    IfxTrace.PDEntry2(0x1a800d12, 34, 0, m_bIsOutOfScope, 34, 0, m_cacheData);
                }

                try
                {
                    if (m_IsNull)
                    {
                        throw ADP.TraceException(new IfxNullValueException());
                    }

                    //  We need to check if the CLOB is cached.  If so, we can return it to
                    //  caller, no matter if the CLOB is accessable or not!
                    //
                    if (m_cacheData)
                    {
                        // Cached data may be returned any number of times, even after the cursor
                        // has moved on.
                        return m_value;
                    }

                    //  Check to see if it's still in scope
                    if (!m_bIsOutOfScope)
                    {
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            // Marking non-streaming use first means a second Value call or a later
                            // GetChars throws no-more-data, since the stream has been used up.
                            m_getFunctionUsed = GetFunctions.NonStreaming;
                            String strLocal = null;

                            if (m_stream != null)
                            {
                                strLocal = m_stream.GetString();
                                // The stream is released after one full read; the text is kept in
                                // m_value so the length stays available.
                                m_value = strLocal;
                                m_stream = null;
                            }
                            else if(m_value != null)
                            {
                                strLocal = m_value;
                            }

                            return strLocal;

                        }
                        else
                        {
                            //   Error no more data to read
                            throw ADP.Ifx_NoMoreData();
                        }
                    }
                    else
                    {
                        //  Error object is not accessable
                        throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
                    }
                }
                finally
                {
                    if (t_bIsTraceOn)
                    {
                        // The trace shows the m_value length, or that it is null.
                        IfxTrace.PDExit1(0x1a800d12, 0, t_uTraceMask, 6, 0, (m_value != null) ? m_value.Length.ToString() : "is null");
                    }
                }
            }
        }

        /// <summary>
        /// Similar to the function GetBytes found in the IfxDataReader, this
        /// function gives back the data requested by the user
        /// </summary>
        /// <param name="dataIndex">Index to start retrieving data</param>
        /// <param name="buffer">Location to place the data</param>
        /// <param name="bufferIndex">bufferIndex to start the data in buffer</param>
        ///<param name="length">MAX length of data we want to retrieve</param>
        public long GetChars(long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;
            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry5(0x1a800d13, 34, 0, m_bIsOutOfScope, 6, 0, dataIndex.ToString(), 1, 0, buffer, 13, 0, bufferIndex, 13, 0, length);
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDData2(0x1a800d13, 10, 34, 0, m_cacheData, 13, 0, m_iLastPos);
            }

            long iReadLen = 0;

            try
            {
                if (m_IsNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                // Indexes are handled as int below, so anything over Int32.MaxValue is rejected
                // here.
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
                //  Caller wants to know the current length of the lob
                if (buffer == null)
                {
                    return this.Length;
                }
                //  Caller wants no data for some reason
                if (length == 0)
                {
                    return 0;
                }
                // Only the start index is checked; if bufferIndex + length passes the end of the
                // buffer, CopyTo throws.
                if (bufferIndex >= buffer.Length)
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }

                int iIndex = (int)dataIndex;

                //  Do a check to see determine wether the data is cached or not.
                if (m_cacheData)
                {
                    //  If the data is cached, do the simple copy
                    if (t_bIsTraceOn)
                    {
                        t_uTraceMask |= 1;
                    }

                    // dataIndex equal to the length is allowed and copies nothing, e.g. index 5 on
                    // a 5-char value gives a read length of 0.
                    if (iIndex < 0 || iIndex > m_value.Length)
                    {
                        throw ADP.ArgumentOutOfRange("dataIndex");
                    }

                    // Clamped to what remains, e.g. value length 10, index 7 and length 5 copy 3
                    // chars.
                    iReadLen = Math.Min(m_value.Length - iIndex, length);

                    if (t_bIsTraceOn)
                    {
                        IfxTrace.PDData1(0x1a800d13, 50, 13, 0, iReadLen);
                    }

                    m_value.CopyTo(iIndex, buffer, bufferIndex, (int)iReadLen);
                    m_iLastPos = iIndex + (int)iReadLen;
                }
                else
                {
                    //  If the data is not cached, do the stream read
                    if (t_bIsTraceOn)
                    {
                        t_uTraceMask |= 2;
                    }

                    //  Check to see if it's still in scope
                    if (!m_bIsOutOfScope)
                    {
                        if (t_bIsTraceOn)
                        {
                            t_uTraceMask |= 4;
                        }

                        //  Check to see if we either have a cursor that has not used any non-streaming API
                        //  to access the underlying data.
                        if (m_getFunctionUsed == GetFunctions.None ||
                            m_getFunctionUsed == GetFunctions.Streaming)
                        {
                            if (t_bIsTraceOn)
                            {
                                t_uTraceMask |= 8;
                            }

                            m_getFunctionUsed = GetFunctions.Streaming;
                            if (m_stream != null)
                            {
                                if (t_bIsTraceOn)
                                {
                                    t_uTraceMask |= 16;
                                }

                                iReadLen = m_stream.ReadChars(iIndex, buffer, bufferIndex, length);
                                // The stream may return fewer chars than asked; the position moves
                                // by what was actually read.
                                m_iLastPos = iIndex + (int)iReadLen;
                            }
                            else
                            {
                                if (t_bIsTraceOn)
                                {
                                    t_uTraceMask |= 32;
                                }

                                // Without a stream, reads over an uncached value must move
                                // forward; an index before the last recorded position is
                                // refused as non-sequential.
                                if (iIndex >= Math.Max(m_iLastPos, 0))
                                {
                                    if (t_bIsTraceOn)
                                    {
                                        t_uTraceMask |= 64;
                                    }

                                    iReadLen = Math.Min(m_value.Length - iIndex, length);

                                    if (t_bIsTraceOn)
                                    {
                                        IfxTrace.PDData1(0x1a800d13, 60, 13, 0, iReadLen);
                                    }

                                    m_value.CopyTo(iIndex, buffer, bufferIndex, (int)iReadLen);
                                    // Like the other paths this stores the index just past the
                                    // last char copied, so the next read may start there; e.g.
                                    // index 0 with 4 chars leaves 4, and index 4 is then accepted.
                                    m_iLastPos = iIndex + (int)iReadLen;
                                }
                                else
                                {
                                    //'
                                    //'  Error nonsequential requests for chars
                                    //'
                                    throw ADP.NonSeqByteAccess(iIndex, m_iLastPos, "GetChars");
                                }
                            }
                        }
                        else
                        {
                            //'
                            //'  Error no more data to read
                            //'
                            throw ADP.Ifx_NoMoreData();
                        }

                    }
                    else
                    {
                        //'
                        //'  Error data is not accessable
                        //'
                        throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
                    }
                }                
            }
            finally
            {
                if (t_bIsTraceOn)
                {
                    IfxTrace.PDExit1(0x1a800d13, 0, t_uTraceMask, 13, 0, iReadLen);
                }
            }
            //  Return to caller the number of bytes actually copied
            return iReadLen;
        }

        #region IfxClob internal test methods

        /// <summary>
        /// Returns member value for m_testFlag
        /// </summary>
        public short InternalOperation1()
        {
            // Exposes the internal test flag; nothing here changes it.
            return m_testFlag;
        }

        #endregion

        #region IfxSmartLOB Functions

        public override bool IsOpen
        {
            get
            {
                // Open means the cursor has not marked this CLOB out of scope, even for cached
                // data.
                return !m_bIsOutOfScope;
            }
        }

        /// <summary>
        /// Gets the estimated size (in bytes) of the object to be created.
        /// </summary>
        public override long EstimatedSize
        {
            get
            {
                // Reports chars, not bytes, and throws on a null CLOB.
                return Length;
            }

            // Assignments are ignored; the size always follows the current data.
            set
            {
            }
        }

        /// <summary>
        /// Gets the current size of the CLOB/ BLOB data.
        /// </summary>
        public override long Size
        {
            get
            {
                return Length;
            }
        }

        #endregion IfxSmartLOB Functions

        /// <summary>
        /// Shared null instance, built by the no-argument constructor, so IsNull is true.
        /// </summary>
        public static readonly IfxClob Null = new IfxClob();
    }
}
