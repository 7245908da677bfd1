/*
 * Holds a binary large object that is either cached in a byte array or read on demand from an
 * IfxBinaryStream, and is null when it holds no data. When caching is off, the first read chooses
 * a mode: Value pulls the whole stream into memory once and then clears its buffer, while GetBytes
 * and Read copy pieces at given offsets. m_getFunctionUsed stops the two modes from being mixed.
 * m_iLastPos records where the last piece ended; Read uses it as its next start, and it stops
 * reads from going backwards over an in-memory array in streaming mode. Setting OutOfScope drops
 * uncached data, after which Value and GetBytes throw. RequestCacheData switches to caching only
 * before any read has happened.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Text;
    using System.IO;
    using System.Security;

    public class IfxBlob : IfxSmartLOB, INullable
    {
        /// <summary>
        /// A shared instance made by the parameterless constructor, so IsNull is true and no data
        /// is held.
        /// </summary>
        public static readonly IfxBlob Null = new IfxBlob();

        // This byte[] is used as a cached byte[]/ data stream.  Heavy Client may use this such that they will not have to load the LOB data from the database each time the column is accessed for the current row.
        // When the row is accessed again for a new iterator then this byte[] will be nulled out and the data will either be loaded into this byte[] by accessing the bytestream or stream likely and loaded into
        // this byte[] again.
        private byte[] m_value = null;

        // If Value or ToString() is accessed the this byte[] will be populated as local cached array and this 
        // variable will be set to null.
        private IfxBinaryStream m_stream = null;
        /// <summary>
        /// Starts true; only constructors or Attach calls that are given actual data clear it.
        /// </summary>
        private bool m_IsNull = true; 

        // This variable will not allow the value byte[] to be accessed if either the Value byte[] is accessed after the Stream/ByteStream has been accessed and vise versa.  
        private GetFunctions m_getFunctionUsed = GetFunctions.None;
        
        /// <summary>
        /// Set through OutOfScope; while it is true and caching is off, Value and GetBytes throw
        /// instead of reading.
        /// </summary>
        private bool m_bIsOutOfScope = false;
        /// <summary>
        /// Holds -1 until a GetBytes call copies data; after that it is the data offset just past
        /// the last byte copied, so reading 100 bytes from offset 0 leaves it at 100.
        /// </summary>
        private int m_iLastPos = -1;
        
        // This is a cached variable that is set by the user to cache LOB in 1 Fetch to avoid multiple calls to the server to acess the LOB data if its being accessed multiple times or operations being performed on the data like 
        // Value or ToByteArray().  
        private bool m_cacheData = false;
        /// <summary>
        /// Returned by InternalOperation1 and never set by this class.
        /// </summary>
        internal short m_testFlag = 0;

        internal IfxBlob(IfxBinaryStream stream, bool cacheData)
        {
	        // get the trace level and control flag

            bool blTraceOn;
            if (!Environment.HasShutdownStarted)
            {
                blTraceOn = IfxTrace.IsTraceOn();
            }
            else
            {
                blTraceOn = false;
            }

            ulong scopeID = 0;

	        if(blTraceOn) 
            {
                IfxTrace.PDEntry(446825686u);
	        }

	        // With caching on, the whole stream is read now and no stream is kept; otherwise the
	        // stream is held and read only when data is requested.
	        m_cacheData = cacheData;
	        if (!cacheData)
            {
                this.m_stream = stream;
	        }
            else
            {
		        // stream must be non-null here, because GetBytes is called on it directly.
		        this.m_value= stream.GetBytes();
	        }
	        // Both branches mark the blob non-null, even if the stream holds no bytes.
	        this.m_IsNull = false;

            if (blTraceOn)
            {
		        IfxTrace.PDExit(446825686u, 0, scopeID);
            }
        }

        [SecuritySafeCritical]
        internal unsafe IfxBlob(byte* value, int byteLen, bool cacheData) 
        {
            // get the trace level and control flag

            bool blTraceOn;
            if (!Environment.HasShutdownStarted)
            {
                blTraceOn = IfxTrace.IsTraceOn();
            }
            else
            {
                blTraceOn = false;
            }

            ulong scopeID = 0;

	        if (blTraceOn) 
            {
                IfxTrace.PDEntry(446825723u);
	        }

            // A zero pointer leaves every field at its default, giving a null blob with caching
            // off.
            if (((IntPtr)value) != IntPtr.Zero)
            {
                m_cacheData = cacheData;
                this.m_value = new byte[byteLen];
                this.m_IsNull = false;
                // Copies byteLen bytes from native memory into a managed array, so the blob stays
                // usable after that memory is freed.
                for (int i = byteLen - 1; i >= 0; i--)
                {
                    this.m_value[i] = value[i];
                }
            }

            if (blTraceOn)
            {
		        IfxTrace.PDExit(446825723u, 0, scopeID);
            }
        }
       
        public IfxBlob(byte[] value)
        {
            // get the trace level and control flag
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891223u, 0xd, 0, (object)((value != null) ? value.Length : 0));
            }

            // A null argument leaves the blob null. Otherwise the data is copied and caching is
            // turned on, so Value and GetBytes can read from memory any number of times.
            if (value != null)
            {
                this.m_cacheData = true;

                this.m_value = new byte[value.Length];
                Array.Copy(value, this.m_value, value.Length);
                this.m_IsNull = false;
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit(446891223u, 0, scopeID);
            }
        }

        /// <summary>
        /// Leaves the blob null, with no data and caching off; the static Null is built this way.
        /// </summary>
        internal IfxBlob()
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446825688u);
            }
            if (blTraceOn)
            {
                IfxTrace.PDExit(446825688u, 0, scopeID);
            }
        }

        internal IfxBlob(IfxBinary db2Binary)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446825714u);
            }
            this.m_IsNull = db2Binary.IsNull;
            if (!this.m_IsNull)
            {
                // Shares the IfxBinary's array instead of copying it, and turns caching on because
                // the data is already in memory.
                this.m_value = db2Binary.InternalBytes;
                this.m_cacheData = true;
            }
            if (blTraceOn)
            {
                IfxTrace.PDExit(446825714u, 0, scopeID);
            }
        }

        internal IfxBlob(IfxRowId db2RowId)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446825715u);
            }
            this.m_IsNull = db2RowId.IsNull;
            if (!this.m_IsNull)
            {
                // Works like the IfxBinary constructor: the row id's array is shared, not copied,
                // and caching is turned on.
                this.m_value = db2RowId.InternalBytes;
                this.m_cacheData = true;
            }
            if (blTraceOn)
            {
                IfxTrace.PDExit(446825715u, 0, scopeID);
            }
        }

        /// <summary>
        /// Throws on a null blob. For a live stream it asks the stream for its length; otherwise it
        /// uses the in-memory array. It returns -1 when neither is present, for example after Value
        /// on an uncached blob has cleared its buffer, or after OutOfScope has released the data.
        /// </summary>
        internal int Length
        {
            get
            {
                int iLength = -1;

                if (m_IsNull)
                    throw ADP.TraceException(new IfxNullValueException());
                
                if (this.m_stream != null)
                {
                    iLength = this.m_stream.Length;
                } else if (m_value != null)
                {
                    iLength = this.m_value.Length;
                }

                return iLength;
            }
        }

        public override bool IsNull
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891643u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891643u, 0, scopeID, 0x22, 0, (object)this.m_IsNull);
                }

                return this.m_IsNull;
            }
        }
        /// <summary>
        /// Turns caching on only if no Value or GetBytes call has chosen a mode yet; once reading
        /// has started it does nothing. When a stream is held, it is read fully into memory and
        /// dropped, so later reads come from the array.
        /// </summary>
        internal void RequestCacheData() 
        {
	        if (!m_cacheData) 
	        {
                // Check the state. User is allowed to
		        // request cached data explicitly, only if
		        // none of the APIs (GetBytes() etc.)
		        // were invoked before this function call.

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
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891644u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891644u, 0, scopeID, 0x22, 0, (object)this.m_cacheData);
                }

                return this.m_cacheData;
            }
        }

        internal bool OutOfScope
        {
            get
            {
                return this.m_bIsOutOfScope;
            }
            set
            {
                this.m_bIsOutOfScope = value;
                // Cached data is kept so it stays readable out of scope. Uncached data and its
                // stream are dropped, after which Length returns -1.
                if (this.m_bIsOutOfScope && !this.m_cacheData)
                {
                    // Release the resources if not in use anymore.
                    this.m_stream = null;
                    this.m_value = null;
                }
            }
        }

        /// <summary>
        /// Replaces the held array with inBytes without copying it, and sets the null flag from
        /// whether inBytes is null; any held stream and the chosen read mode are left as they are.
        /// </summary>
        internal void Attach(byte[] inBytes, bool cacheData)
        {
            m_cacheData = cacheData;
            this.m_value = inBytes;
            if (this.m_value != null)
            {
                this.m_IsNull = false;
            }
            else
            {
                this.m_IsNull = true;
            }
        }

        internal byte[] InternalBytes
        {
            // This is used internally only. Users of this class could be changing
            // the values of the actual bytes, and we don't want them to
            // change the Blob.
            get
            {
                // On first access, loads a held stream fully and drops it, so later calls return
                // the same array without going back to the stream; this does not set
                // m_getFunctionUsed.
                if (m_stream != null)
                {
                    m_value = m_stream.GetBytes();

					m_stream = null;
				}
                return m_value;
            }
        }

        /// <summary>
        /// Shares this blob's array with the new value; on a stream-backed blob, InternalBytes
        /// first loads the whole stream.
        /// </summary>
        internal IfxBinary ToIfxBinary()
        {
	        return new IfxBinary(this);
        }

        /// <summary>
        /// Shares the array in the same way as ToIfxBinary, loading a held stream first.
        /// </summary>
        internal IfxRowId ToIfxRowId()
        {
	        return new IfxRowId(this);
        }

        public override string ToString()
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891645u);
            }

            int localValueLength = 0;
            string returnValue;

            if (this.m_IsNull)
            {
                returnValue = "Null";
            }
            else
            {
                // Goes through Value, so on an uncached blob this uses up the single whole read,
                // and a later Value or GetBytes throws; out of scope it throws just as Value does.
                byte[] localValue = this.Value;
                int byteCount = localValue.Length;
                StringBuilder tempStringBuilder = new StringBuilder(localValue.Length * 2);

                for (int i = 0; i < byteCount; i++)
                {
                    // Two uppercase hex digits per byte, so the three bytes 0x01, 0xAB, 0x00 give
                    // "01AB00".
                    tempStringBuilder.Append(localValue[i].ToString("X2"));
                }

                localValueLength = byteCount;
                returnValue = tempStringBuilder.ToString();
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891645u, 0, scopeID, 0xd, 0, (object)localValueLength);
            }

            return returnValue;
        }

        public byte[] Value
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891225u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDData2(446891225u, 10, 0x22, 0, (object)this.m_bIsOutOfScope, 0x22, 0, (object)this.m_cacheData);
                }

                try
                {
                    if (this.m_IsNull)
                    {
                        throw ADP.TraceException(new IfxNullValueException());
                    }

                    // An uncached blob allows one whole read. The first call sets NonStreaming and
                    // loads the stream; any later call, or a call after GetBytes, throws
                    // no-more-data.
                    if (!m_cacheData)
                    {
                        if (!m_bIsOutOfScope)
                        {
                            if (m_getFunctionUsed == GetFunctions.None)
                            {
                                m_getFunctionUsed = GetFunctions.NonStreaming;
                                // The stream is loaded once and then released; if no stream is
                                // held, m_value is used as attached.
                                if (m_stream != null)
                                {
                                    m_value = m_stream.GetBytes();

                                    m_stream = null;
                                }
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

                    // returning a copy because we don't want the user
                    // to be able to change the lob
                    int length = m_value.Length;
                    // Returns a copy so callers cannot change the held bytes.
                    byte[] returnValue = new byte[length];

					Array.Copy(this.m_value, returnValue, length);

                    // Without caching, the buffer is released after the copy, so the data is
                    // handed out only once.
                    if (!m_cacheData)
                    {
                        m_value = null;
                    }

                    return returnValue;
                }
                finally
                {
                    if (blTraceOn)
                    {
                        IfxTrace.PDExit1(446891225u, 0, scopeID, 6, 0, m_value != null ? m_value.Length.ToString() : "is null");
                    }
                }
            }
        }

        public long GetBytes(long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry4(446891226u, 6, 0, dataIndex.ToString(), 1, 0, (buffer != null) ? buffer.ToString() : "is null", 0xd, 0, (object)bufferIndex, 0xd, 0, (object)length);
            }

            if (blTraceOn)
            {
                IfxTrace.PDData2(446891226u, 10, 0x22, 0, (object)this.m_bIsOutOfScope, 0x22, 0, (object)this.m_cacheData);
            }

            long returnValue = 0;

            try
            {
                if (this.m_IsNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                // dataIndex must fit in an int because it is cast to one below; negative values
                // are rejected later, in the cached branch.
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
                // A null buffer returns Length instead of copying anything; this check comes after
                // the sign checks but before any check against the buffer's bounds.
                if (buffer == null)
                {
                    return this.Length;
                }
                if (length == 0)
                {
                    return 0;
                }
                // bufferIndex must point inside buffer, so an empty buffer with a non-zero length
                // throws here.
                if (!(bufferIndex < buffer.Length))
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }

                int currentPosition = (int)dataIndex;

                if (this.m_cacheData)
                {
                    if (blTraceOn)
                    {
                        scopeID = scopeID | 0x1;
                    }

                    // In cached mode any offset from 0 up to the data length is accepted, and
                    // reads may go backwards; an offset equal to the length copies nothing.
                    if (currentPosition < 0 || currentPosition > m_value.Length)
                        throw ADP.ArgumentOutOfRange("dataIndex");
                        
                    // Copies whichever is smaller, what remains or what was asked for. With 10
                    // bytes held, dataIndex 7 and length 5, three bytes are copied and m_iLastPos
                    // becomes 10.
                    returnValue = Math.Min(m_value.Length - currentPosition, length);
                    if (blTraceOn)
                    {
                        IfxTrace.PDData1(446891226u, 50, 0xd, 0, (object)returnValue);
                    }
                    Array.Copy(
                        m_value,
                        currentPosition,
                        buffer,
                        bufferIndex,
                        (int)returnValue);
                    m_iLastPos = (int)(currentPosition + returnValue);
                } else {
                    if (blTraceOn)
                    {
                        scopeID = scopeID | 0x2;
                    }

                    if (!m_bIsOutOfScope)
                    {
                        if (blTraceOn)
                        {
                            scopeID = scopeID | 0x4;
                        }

                        // The first GetBytes on an uncached blob fixes streaming mode. Value after
                        // that, or GetBytes after Value, throws no-more-data.
                        if ((m_getFunctionUsed == GetFunctions.None) || (m_getFunctionUsed == GetFunctions.Streaming))
                        {
                            m_getFunctionUsed = GetFunctions.Streaming;
                            if (blTraceOn)
                            {
                                scopeID = scopeID | 0x8;
                            }

                            if (m_stream != null)
                            {
                                if (blTraceOn)
                                {
                                    scopeID = scopeID | 0x10;
                                }

                                // Reads from the stream at the given offset; the count the stream
                                // returns becomes the result and moves m_iLastPos forward.
                                returnValue = m_stream.ReadBytes(
                                    (int)currentPosition,
                                    buffer,
                                    bufferIndex,
                                    length);
                                m_iLastPos = (int)(currentPosition + returnValue);
                            }
                            else
                            {
                                if (blTraceOn)
                                {
                                    scopeID = scopeID | 0x20;
                                }
                                
                                if (blTraceOn)
                                {
                                    IfxTrace.PDData1(
                                        446891226u,
                                        55,
                                        0x1,
                                        0,
                                        this.m_value);
                                }

                                // With no stream but an in-memory array, a read must not start
                                // before the point where the last one ended. An offset equal to
                                // m_iLastPos continues, a larger one skips ahead, and a smaller
                                // one throws.
                                if (m_value != null)
                                {
                                    if (currentPosition >= m_iLastPos)
                                    {
                                        if (blTraceOn)
                                        {
                                            scopeID = scopeID | 0x40;
                                        }
                                        // Uses the same clipping as the cached branch, so offset 4
                                        // into 10 bytes with length 20 copies 6 bytes.
                                        returnValue = Math.Min(m_value.Length - currentPosition, length);
                                        if (blTraceOn)
                                        {
                                            IfxTrace.PDData1(446891226u, 60, 0xd, 0, (object)returnValue);
                                        }
                                        Array.Copy(m_value, currentPosition, buffer, bufferIndex, returnValue);
                                        m_iLastPos = (int)(currentPosition + returnValue);
                                    }
                                    else
                                    {
                                        throw ADP.NonSeqByteAccess(currentPosition, m_iLastPos, "GetBytes");
                                    }
                                }
                                else
                                {
                                    ADP.TraceException(new Exception("m_value == null"));
                                }
                            }

                        } else {
                            throw ADP.Ifx_NoMoreData();
                        }
                    } else {
                        throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
                    } // outOfScope
                } // cacheData
            } finally {
                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891226u, 0, scopeID, 0xd, 0, (object)returnValue);
                }
            } // try
            // Returns the number of bytes copied, which can be less than length near the end of
            // the data.
            return returnValue;
        }

        public short InternalOperation1()
        {
            // Returns m_testFlag, which this class never sets.
            return m_testFlag;
        }  


        // Added for Smart LOB
        public override bool IsOpen
        {
            get
            {
                // True until OutOfScope is set.
                return (!m_bIsOutOfScope);
            }
        }

        public override long EstimatedSize
        {
            get
            {
                // Reports the current Length; the setter ignores the value it is given.
                return Length;
            }
            set
            {
            }
        }

        public override long Size
        {
            get
            {
                // Same as Length, including the exception on a null blob and -1 once the data has
                // been released.
                return Length;
            }
        }

        /// <summary>
        /// Default IfxBlob constructor
        /// </summary>
        /// <param name="connection">IfxConnection to use</param>
        public IfxBlob(IfxConnection connection)
        {
            // Creates a null blob with no data and no stream.
            m_IsNull = true;
        }

        public long Read(byte[] buff)
        {
            long read;
            
            // Asks for as many bytes as buff holds.
            long totalRead = buff.Length;
            
            // Continues from where the last GetBytes stopped, or from 0 before any read. For
            // example, two Read calls with a 4-byte buffer on 10 bytes return 4 and 4 and cover
            // offsets 0 to 7.
            read = GetBytes(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, (int)totalRead);

            return read;
        }

        public long Read(byte[] buff, long buffOffset, long numBytesToRead, long smartLOBOffset, IfxSmartLOBWhence whence)
        {
            long ifxDataOffset = 0, read = 0;
            // Turns whence and the offset into an absolute data offset. Begin uses smartLOBOffset
            // directly, Current adds it to the end of the last read (0 before any read), and End
            // adds it to Length, so -3 from the end of 10 bytes gives 7. Any other whence value
            // leaves the offset at 0.
            switch (whence)
            {
                case IfxSmartLOBWhence.Begin:
                    ifxDataOffset = (long)smartLOBOffset;
                    break;
                case IfxSmartLOBWhence.Current:
                    ifxDataOffset = (long)smartLOBOffset + (m_iLastPos == -1 ? 0 : m_iLastPos);
                    break;
                case IfxSmartLOBWhence.End:
                    ifxDataOffset = (long)smartLOBOffset + this.Length;
                    break;
            }

            // The offsets are cast to int, and GetBytes then applies all of its range, null and
            // mode checks.
            read = GetBytes(ifxDataOffset, buff, (int)buffOffset, (int)numBytesToRead);

            
            return read;
        }
    }
}
