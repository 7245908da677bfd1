using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Sequential layout: the offset comments give the 32-bit/64-bit positions the native side
    /// reads, so fields must not be reordered or resized.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.Security.SecuritySafeCritical]
    internal struct DB2ParamInfo
    {
        internal int iDb2ParamInfoSize;             // Offset 0
        internal byte iDirection;                   // Offset 4
        internal byte cType;                        // Offset 5
        internal short ddType;                      // Offset 6
        internal int iSize;                         // Offset 8
        internal byte iPrecision;                   // Offset 12
        internal byte iScale;                       // Offset 13
        internal byte bHasOwnMemory;                // Offset 14
        internal byte pad1;                         // Offset 15
        /// <summary>
        /// Bytes reserved at the head of a scalar buffer: the data length at offset 0, the
        /// indicator at offset 8, and the data from offset 16.
        /// </summary>
        internal const int NATIVE_BUFFER_USE_SIZE = 16;
        internal int iBufferSize;                   // Offset 16
        internal IntPtr piDataLength;               // Offset 20/24
        internal IntPtr piIndicator;                // Offset 24/32
        internal IntPtr pData;                      // Offset 28/40
        internal int iCol;                          // Offset 32/48
        internal int iCardinality;                  // Offset 36/52

        /// <summary>
        /// Set only by the array form of UseNativeBuffer; reading Cardinality while it is zero
        /// dereferences a null pointer.
        /// </summary>
        private IntPtr piCardinality;               // Offset 40/56

        // use only when native memory has been allocated for the param.
        internal int iIndicator
        {
            get
            {
                return Marshal.ReadInt32(piIndicator);
            }
            set
            {
                Marshal.WriteInt32(piIndicator, value);
            }
        }

        // use only when native memory has been allocated for the param.
        internal int iDataLength
        {
            get
            {
                return Marshal.ReadInt32(piDataLength);
            }
            set
            {
                Marshal.WriteInt32(piDataLength, value);
            }
        }

        // use only when native memory has been allocated for the param.
        internal int Cardinality
        {
            get
            {
                return Marshal.ReadInt32(piCardinality);
            }

            set
            {
                Marshal.WriteInt32(piCardinality, value);
            }
        }

        // for LOB parameter, we use the above space to store pointer to locator, and indicator.
        // we need to allocate native memory for the data.
        internal unsafe void UseNativeBuffer(ref byte* pNativeBuffer, int bufferSize)
        {
            piDataLength = (IntPtr)pNativeBuffer;
            piIndicator = (IntPtr)(pNativeBuffer + 8);
            pData = (IntPtr)(pNativeBuffer + NATIVE_BUFFER_USE_SIZE);
            iBufferSize = bufferSize;
            // Moves the caller's cursor past the header and the data, so several parameters can be
            // laid out one after another in a single block.
            pNativeBuffer += (bufferSize + NATIVE_BUFFER_USE_SIZE);
        }

        // Automatically allocate native memory for arrays of values
        internal unsafe void UseNativeBuffer(ref byte* pNativeBuffer, int iArrayLength, int elementBufferSize, bool bIsFixedSizeType, bool bBulkCmd)
        {
            // One int per element, rounded up to a multiple of 8 bytes. For example 3 elements
            // give 12 + 4 = 16 bytes and 4 elements give 16.
            int iOneArraySize = iArrayLength * sizeof(int) + ((iArrayLength % 2) * 4);
            // Fixed-size types get a single 8-byte length slot followed by the indicator array;
            // other types get one length array and one indicator array. The cardinality slot comes
            // right after them.
            int pDataOffset = bIsFixedSizeType ? iOneArraySize + sizeof(long) : (iOneArraySize * 2);
            piDataLength = (IntPtr)pNativeBuffer;
            piIndicator = (IntPtr)(pNativeBuffer + (bIsFixedSizeType ? 8 : iOneArraySize));
            piCardinality = (IntPtr)(pNativeBuffer + pDataOffset);
            pData = (IntPtr)(pNativeBuffer + pDataOffset + 8);
            iBufferSize = elementBufferSize;
            // A bulk command starts at zero and sets the cardinality later, once an array has been
            // bound.
            iCardinality = bBulkCmd ? 0 : iArrayLength; // bulk command will reset this value to 0 (to indicate no array has been set yet.
            // Advances past the lengths, indicators, the 8-byte cardinality slot and iArrayLength
            // elements of elementBufferSize bytes each.
            pNativeBuffer += pDataOffset + 8 + (elementBufferSize * iArrayLength);
        }

        /// <summary>
        /// Shares the other parameter's buffer, including its ownership flag, so both structs must
        /// not free the same memory.
        /// </summary>
        internal void ReUseNativeBuffer(ref DB2ParamInfo paramInfo)
        {
            piDataLength = paramInfo.piDataLength;
            piIndicator = paramInfo.piIndicator;
            pData = paramInfo.pData;
            iBufferSize = paramInfo.iBufferSize;
            bHasOwnMemory = paramInfo.bHasOwnMemory;
            piCardinality = paramInfo.piCardinality;
            iCardinality = paramInfo.iCardinality;
        }

        internal IntPtr NativeBuffer
        {
            get
            {
                return piDataLength;
            }
            set
            {
                piDataLength = value;
            }
        }

        // free native memory we have allocated for the param.
        [System.Security.SecuritySafeCritical]
        internal void FreeNativeMemory()
        {
            // Memory is freed only when this struct owns it. The pointer is cleared before the
            // free so a failing free cannot leave a dangling pointer behind.
            if ((NativeBuffer != IntPtr.Zero) && (bHasOwnMemory != 0))
            {
                try
                {
                    // When the environment pool is gone the memory is not freed here, but the
                    // fields are still reset below.
                    if (DB2ConnPool._hEnvMemPool != IntPtr.Zero)
                    {
                        IntPtr pNativeBuffer = NativeBuffer;
                        NativeBuffer = IntPtr.Zero;     // reset the pointer
                        UnsafeNativeMethods.DB232.nmpFreeMem(pNativeBuffer, "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2\\nmpParamInfo.cs", 252u);
                    }

                }
                catch (Exception e)
                {
                    DB2ConnPool.HandleUnknownErrors("nmpFreeMem trapped freeing NativeBuffer in DB2ParamInfo.FreeNativeMemory", e, true);
                }
            }
            piDataLength = IntPtr.Zero;
            piIndicator = IntPtr.Zero;
            pData = IntPtr.Zero;
            iBufferSize = 0;
            bHasOwnMemory = (byte)0;
            // Values relating to arrays of values parameters:
            piCardinality = IntPtr.Zero;
            iCardinality = 0;
        }

        [System.Security.SecuritySafeCritical]
        internal unsafe void EnsureAlloc(IntPtr memPool, int iByteLength)
        {
            // Array buffers are always replaced by a scalar one, even when they are large enough,
            // because their layout differs.
            if (iBufferSize < iByteLength || iCardinality > 0)
            {
                int iOriginalLength = 0;
                int iOriginalIndicator = 0;
                // Length and indicator are carried over only from a scalar buffer; an array
                // buffer's values are not kept.
                if (iCardinality == 0 && piDataLength != IntPtr.Zero)
                {
                    iOriginalLength = Marshal.ReadInt32(piDataLength);
                    iOriginalIndicator = Marshal.ReadInt32(piIndicator);
                }

                FreeNativeMemory();

                IntPtr nativeBuffer = IntPtr.Zero;

                // The header is added to the requested length, matching what UseNativeBuffer
                // consumes.
                if (0 != UnsafeNativeMethods.DB232.nmpAllocMem(memPool, iByteLength + NATIVE_BUFFER_USE_SIZE, ref nativeBuffer, "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2\\nmpParamInfo.cs", 294u))
                {
                    throw ADP.TraceException(new OutOfMemoryException());
                }

                // set our buffer
                byte* pNativeBuffer = (byte*)nativeBuffer;
                UseNativeBuffer(ref pNativeBuffer, iByteLength);
                bHasOwnMemory = 1;
                if (iCardinality == 0)
                {
                    Marshal.WriteInt32(piDataLength, iOriginalLength);
                    Marshal.WriteInt32(piIndicator, iOriginalIndicator);
                }
                iCardinality = 0;       // There's no array for this parameter yet.
            }
        }

        [System.Security.SecuritySafeCritical]
        internal unsafe void EnsureAlloc(IntPtr memPool, int iArrayLength, int iElementByteLength, bool bIsFixedSizeType, bool bBulkCmd)
        {
            // Reallocates when either the element count or the element size grows; smaller
            // requests reuse the existing buffer.
            if ((iCardinality < iArrayLength) || (iBufferSize < iElementByteLength))
            {
                // If our parameter buffer is too small, we need to allocate a larger buffer.  
                // We don't care if values are copied from our old (too small) buffer to our new (larger) buffer.
                // We can just free and re-allocate our buffer.
                FreeNativeMemory();
                int iOneArraySize = iArrayLength * sizeof(int) + ((iArrayLength % 2) * 4);
                // Equals the span UseNativeBuffer advances: the indicator offset, one indicator
                // array, the 8-byte cardinality slot and the element data.
                int iParamInfoSize = (bIsFixedSizeType ? 8 : iOneArraySize) + iOneArraySize + 8 + iArrayLength * iElementByteLength;
                IntPtr nativeBuffer = IntPtr.Zero;

                if (0 != UnsafeNativeMethods.DB232.nmpAllocMem(memPool, iParamInfoSize, ref nativeBuffer,
                        "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2\\nmpParamInfo.cs", 349u))
                {
                    throw ADP.TraceException(new OutOfMemoryException());
                }

                // set our buffer
                byte* pNativeBuffer = (byte*)nativeBuffer;
                UseNativeBuffer(ref pNativeBuffer, iArrayLength, iElementByteLength, bIsFixedSizeType, bBulkCmd);
                bHasOwnMemory = 1;
            }
        }

        // Set information necessary for Data At Exec processing in SQLPutData.  Note: we should not be doing a CDA 
        // if either a CALL with parameters is being executed or a prepared parameterized statement is being used.
        internal unsafe void SetDataAtExec(DB2ParameterCollection paramColl, int allocSize)
        {
            // We don't have a single buffer because this information is stored in the parameter collection, but we will allocate as much space as 
            // we are provided (up to the size of the memory pool).
            if (2 == iDirection)
            {
                EnsureAlloc(DB2ConnPool._hEnvMemPool, allocSize);
            }
            // Because we change this field in the next line before copying the input data to our memory blocks, it needs to come AFTER the EnsureAlloc call.
            Marshal.WriteInt32(pData, iCol);
            // A value of -2 in both length and indicator marks the value as supplied later in
            // pieces.
            iDataLength = -2;
            iIndicator = -2;
            paramColl._bDataAtExecParams = true;
        }
    }
}
