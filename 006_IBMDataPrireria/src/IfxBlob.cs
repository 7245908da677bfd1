using System;
using System.Data;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// .Net representation of BLOB
    /// </summary>
    public class IfxBlob : IfxSmartLOB, INullable
    {
        /// <summary>
        /// Holds the whole BLOB when cached; when uncached it is filled from the stream for one
        /// Value call and cleared afterward.
        /// </summary>
        private byte[] m_value = null;
        /// <summary>
        /// Length of an uncached BLOB's bytes after Value has released them; -1 until then.
        /// </summary>
        private int m_releasedLength = -1;
        /// <summary>
        /// Only set for uncached BLOBs; set to null once its bytes have been pulled into m_value.
        /// </summary>
        private IfxBinaryStream m_stream = null;

        private bool m_IsNull = true;
        /// <summary>
        /// Records which access style has been used on an uncached BLOB; Value and streaming
        /// GetBytes exclude each other.
        /// </summary>
        private GetFunctions m_getFunctionUsed = GetFunctions.None;
        private bool m_bIsOutOfScope = false;
        /// <summary>
        /// -1 means nothing has been read yet; cached and stream reads store the index just past
        /// the last byte returned.
        /// </summary>
        private int m_iLastPos = -1;
        private bool m_cacheData = false;
        internal short m_testFlag = 0;

        #region IfxBlob Methods

        /// <summary>
        /// A dummy default constructor for NULL Blobs
        /// </summary>
        internal IfxBlob()
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d16);
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d16, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// A constructor given a stream
        /// </summary>
        /// <param name="stream">IfxStream value coming from a source</param>
        /// <param name="cacheData">Whether or not to cache the IfxStream</param>
        internal IfxBlob(IfxBinaryStream stream, bool cacheData)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d14);
            }

            // Caching reads the whole stream now so the bytes survive the cursor moving on;
            // otherwise only the stream is kept.
            m_cacheData = cacheData;
            if (!cacheData)
            {
                m_stream = stream;
            }
            else
            {
                m_value = stream.GetBytes();
            }
            m_IsNull = false;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d14, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Public constructor to create Blob objects from a pointer.
        /// </summary>
        internal unsafe IfxBlob(byte* value, int byteLen, bool cacheData)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d39);
            }

            // A null pointer leaves the BLOB null and uncached.
            if (value != null)
            {
                m_IsNull = false;
                m_cacheData = cacheData;
                m_value = new byte[byteLen];
                // Copies byteLen bytes from native memory; the caller must make sure the pointer
                // covers that many.
                for (int i = byteLen - 1; i >= 0; i--)
                {
                    m_value[i] = value[i];
                }
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d39, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Public constructor to create Blob objects from bytes.
        /// </summary>
        public IfxBlob(byte[] value)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d15);
            }

            if (value != null)
            {
                m_cacheData = true;
                m_value = new byte[value.Length];
                // Copied so that changes to the caller's array do not affect the BLOB.
                Array.Copy(value, m_value, value.Length);
                m_IsNull = false;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d15, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Converts an IfxBinary structure to an IfxBlob.
        /// </summary>
        internal IfxBlob(IfxBinary db2Binary)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d30);
            }

            m_IsNull = db2Binary.IsNull;
            if (!m_IsNull)
            {
                // Shares the IfxBinary array without copying; it is always treated as cached.
                m_value = db2Binary.InternalBytes;
                m_cacheData = true;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d30, 0, t_uTraceMask);
            }
        }

        /// <summary>
        /// Converts an IfxRowId structure to an IfxBlob.
        /// </summary>
        internal IfxBlob(IfxRowId db2RowId)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;

            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry(0x1a800d31);
            }

            m_IsNull = db2RowId.IsNull;
            if (!m_IsNull)
            {
                // Shares the row-id array without copying; it is always treated as cached.
                m_value = db2RowId.InternalBytes;
                m_cacheData = true;
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDExit(0x1a800d31, 0, t_uTraceMask);
            }
        }

        internal int Length
        {
            get
            {
                if (m_IsNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }

                // Uses the stream length until the stream is consumed, then the array length, or
                // the length recorded when Value released the array.
                if (m_stream != null)
                {
                    return m_stream.Length;
                }
                else if (m_value == null && m_releasedLength >= 0)
                {
                    return m_releasedLength;
                }
                else
                {
                    return m_value.Length;
                }
            }
        }

        public override bool IsNull
        {
            get
            {
                return m_IsNull;
            }
        }

        /// <summary>
        /// This function request that we cache the data that is contained in the BLOB.
        /// By doing so, I will forgo the restrictive access to the data that is imposed
        /// on a class that doesn't cached out its data.
        /// </summary>
        internal void RequestCacheData()
        {
            if (!m_cacheData)  //  Only cache if it's not already cached
            {
                // Caching is refused after any read, since the stream may already be consumed.
                if (m_getFunctionUsed == GetFunctions.None)
                {
                    //  The BLOB is still in scope!
                    m_cacheData = true;
                    if (m_stream != null)   //  It's using a stream
                    {
                        m_value = m_stream.GetBytes();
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
                // Leaving scope drops uncached data so later reads throw; cached bytes stay
                // available.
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

        /// <summary>
        /// Allow IfxDataReader to attach to current cached bytes in sqlnet
        /// </summary>
        internal void Attach(byte[] inBytes, bool cacheData)
        {
            // Takes inBytes without copying; a null array makes the BLOB null.
            m_cacheData = cacheData;
            m_value = inBytes;
            if (m_value != null)
            {
                m_IsNull = false;
            }
            else
            {
                m_IsNull = true;
            }
        }

        /// <summary>
        /// Internal method used to prevent data corruption
        /// </summary>
        internal byte[] InternalBytes
        {
            get
            {
                // Reading a pending stream here consumes it for good, but m_getFunctionUsed is
                // left unchanged.
                if (m_stream != null)   // streaming             
                {
                    m_value = m_stream.GetBytes();
                    m_stream = null; 

                }
                return m_value;
            }

        }

        /// <summary>
        /// Allows the conversion of IfxBlob right back to IfxBinary.
        /// </summary>
        internal IfxBinary ToIfxBinary()
        {
            return new IfxBinary(this);
        }

        /// <summary>
        /// Allows the conversion of IfxBlob right back to IfxRowId.
        /// </summary>
        internal IfxRowId ToIfxRowId()
        {
            return new IfxRowId(this);
        }

        /// <summary>
        /// a string representation of the class
        /// </summary>
        public override string ToString()
        {
            // Value throws on null, so null is handled before the hex loop.
            if (m_IsNull)
            {
                return "Null";
            }

            // Going through Value means that for uncached data this consumes the one permitted
            // non-streaming read.
            byte[] byteArr = this.Value;
            int byteLen = byteArr.Length;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(byteArr.Length * 2);

            for (int i = 0; i < byteLen; i++)
            {
                sb.Append(byteArr[i].ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a copy of the BLOB data.
        /// </summary>
        /// <returns></returns>
        public byte[] Value
        {
            get
            {
                bool t_bIsTraceOn = IfxTrace.IsTraceOn();
                ulong t_uTraceMask = 0;
                if (t_bIsTraceOn)
                {
                    IfxTrace.PDEntry2(0x1a800d17, 34, 0, m_bIsOutOfScope, 34, 0, m_cacheData);
                }

                try
                {
                    if (m_IsNull)
                    {
                        throw ADP.TraceException(new IfxNullValueException());
                    }

                    //  We need to check if the BLOB is cached.  If so, we can return it to
                    //  caller, no matter if the BLOB is accessable or not!
                    //
                    if (!m_cacheData)
                    {
                        //  Check to see if it's still in scope
                        if (!m_bIsOutOfScope)
                        {
                            if (m_getFunctionUsed == GetFunctions.None)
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
                    // For an uncached BLOB with neither stream nor array, m_value is null here and
                    // this line throws.
                    int byteLen = m_value.Length;
                    byte[] t_value = new byte[byteLen];
                    Array.Copy(m_value, t_value, byteLen);
                    // Uncached bytes are let go after being copied out, so they are not kept in
                    // memory; a second Value call is refused as no-more-data anyway.
                    if (!m_cacheData)
                    {
                        m_releasedLength = byteLen;
                        m_value = null;
                    }
                    return t_value;
                }
                finally
                {
                    if (t_bIsTraceOn)
                    {
                        IfxTrace.PDExit1(0x1a800d17, 0, t_uTraceMask, 6, 0, (m_value != null) ? m_value.Length.ToString() : "is null");
                    }
                }
            }
        }

        /// <summary>
        /// Conceptually similar to SqlDataReader's GetBytes function
        /// </summary>
        /// <param name="dataIndex">Index to start retrieving data</param>
        /// <param name="buffer">Location to place the data</param>
        /// <param name="bufferIndex">bufferIndex to start the data in buffer</param>
        /// <param name="length">MAX length of data we want to retrieve</param>
        public long GetBytes(long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool t_bIsTraceOn = IfxTrace.IsTraceOn();
            ulong t_uTraceMask = 0;
            if (t_bIsTraceOn)
            {
                IfxTrace.PDEntry5(0x1a800d18, 34, 0, m_bIsOutOfScope, 6, 0, dataIndex.ToString(), 1, 0, buffer, 13, 0, bufferIndex, 13, 0, length);
            }

            if (t_bIsTraceOn)
            {
                IfxTrace.PDData1(0x1a800d18, 10, 34, 0, m_cacheData);
            }

            long iReadLen = 0;

            try
            {
                if (m_IsNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                // Indexes are handled as int below, so larger offsets are rejected.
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
                // Only the start index is checked; a count that runs past the buffer end makes
                // Array.Copy throw.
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

                    // An index equal to the length is allowed and copies 0 bytes.
                    if (iIndex < 0 || iIndex > m_value.Length)
                    {
                        throw ADP.ArgumentOutOfRange("dataIndex");
                    }

                    // Clamped to the remaining bytes, e.g. 10 bytes, index 8 and length 4 copy 2.
                    iReadLen = Math.Min(m_value.Length - iIndex, length);

                    if (t_bIsTraceOn)
                    {
                        IfxTrace.PDData1(0x1a800d18, 50, 13, 0, iReadLen);
                    }

                    Array.Copy(m_value, iIndex, buffer, bufferIndex, (int)iReadLen);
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
                            // Set before the stream is read, so a later Value call throws even if
                            // this read fails.
                            m_getFunctionUsed = GetFunctions.Streaming;

                            if (t_bIsTraceOn)
                            {
                                t_uTraceMask |= 8;
                            }

                            if (m_stream != null)
                            {
                                if (t_bIsTraceOn)
                                {
                                    t_uTraceMask |= 16;
                                }

                                iReadLen = m_stream.ReadBytes(iIndex, buffer, bufferIndex, length);
                                // Moves by the count the stream actually delivered.
                                m_iLastPos = iIndex + (int)iReadLen;
                            }
                            else
                            {
                                if (t_bIsTraceOn)
                                {
                                    t_uTraceMask |= 32;
                                }

                                // Without a stream, reads must move forward from the last recorded
                                // position.
                                if (iIndex >= m_iLastPos)
                                {
                                    if (t_bIsTraceOn)
                                    {
                                        t_uTraceMask |= 64;
                                    }

                                    iReadLen = Math.Min(m_value.Length - iIndex, length);

                                    if (t_bIsTraceOn)
                                    {
                                        IfxTrace.PDData1(0x1a800d18, 60, 13, 0, iReadLen);
                                    }

                                    Array.Copy(m_value, iIndex, buffer, bufferIndex, (int)iReadLen);
                                    // Stores the index just past the last byte copied, so the
                                    // next call may begin there.
                                    m_iLastPos = iIndex + (int)iReadLen;
                                }
                                else
                                {
                                    //'
                                    //'  Error nonsequential requests for bytes
                                    //'
                                    throw ADP.NonSeqByteAccess(iIndex, m_iLastPos, "GetBytes");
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
                    IfxTrace.PDExit1(0x1a800d18, 0, t_uTraceMask, 13, 0, iReadLen);
                }
            }
            //  Return to caller the number of bytes actually copied
            return iReadLen;
        }
        #endregion IfxBlob Methods

        #region IfxBlob internal test methods

        /// <summary>
        /// Returns member value for m_testFlag
        /// </summary>
        public short InternalOperation1()
        {
            // Returns the internal test flag; nothing here changes it.
            return m_testFlag;
        }

        #endregion

        #region IfxSmartLOB Functions

        public override bool IsOpen
        {
            get
            {
                // True until the reader marks the BLOB out of scope, cached or not.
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
                // Throws on a null BLOB, through Length.
                return Length;
            }

            // Assignments are ignored.
            set
            {
            }
        }

        /// <summary>
        /// Gets the current size of the BLOB data.
        /// </summary>
        public override long Size
        {
            get
            {
                return Length;
            }
        }

        /// <summary>
        /// Always builds a null BLOB; the connection argument is not kept.
        /// </summary>
        public IfxBlob(IfxConnection connection)
        {
            m_IsNull = true;
        }

        ~IfxBlob()
        {
        }

        /// <summary>
        /// Sequential read that continues from the last position, starting at 0 on the first call.
        /// </summary>
        public long Read(byte[] buff)
        {
            // Asks for a full buffer; GetBytes limits it to the bytes that remain.
            long iReadLen = buff.Length;
            return GetBytes((m_iLastPos == -1) ? 0 : m_iLastPos,
                         buff, 0, (int)iReadLen);
        }

        /// <summary>
        /// Begin counts from 0, Current from the last read position (0 before any read), End from
        /// the current length, which throws if null.
        /// </summary>
        public long Read(byte[] buff, long buffOffset, long numBytesToRead, long smartLOBOffset, IfxSmartLOBWhence whence)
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
                    pos = smartLOBOffset + Length;
                    break;
            }
            // Offsets and counts are cast to int without range checks here.
            return GetBytes(pos, buff, (int)buffOffset, (int)numBytesToRead);
        }

        #endregion IfxSmartLOB Functions

        /// <summary>
        /// Shared null BLOB from the no-argument constructor.
        /// </summary>
        public static readonly IfxBlob Null = new IfxBlob();
    }
}
