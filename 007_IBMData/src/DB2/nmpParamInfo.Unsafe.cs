/*
 * Describes one command parameter's binding and manages the unmanaged memory behind it. Each
 * instance points into a block with one of two layouts: a data-length slot, an indicator slot and
 * then the data; or, for array binding, arrays of lengths and indicators, a cardinality slot and
 * then the element data. EnsureAlloc frees and reallocates from a memory pool when the current
 * block is too small, and UseNativeBuffer carves the pointers out of the new block.
 * FreeNativeMemory returns an owned block and clears every pointer.
 */
namespace IBM.Data.Db2
{
  using System;
  using System.Data;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Security.Permissions;

  [StructLayout(LayoutKind.Sequential)]
  [SecuritySafeCritical] internal unsafe struct DB2ParamInfo
  {
    /// <summary>
    /// The bytes ahead of single-value data: an 8-byte length slot at offset 0 and an 8-byte
    /// indicator at offset 8.
    /// </summary>
    internal const int NATIVE_BUFFER_USE_SIZE = 16;
    internal int iDb2ParamInfoSize;
    internal byte iDirection;
    internal byte cType;
    internal short ddType;
    internal int iSize;
    internal byte iPrecision;
    internal byte iScale;
    internal byte bHasOwnMemory;
    internal byte pad1;

    /// <summary>
    /// Reads and writes go straight through piIndicator, so a buffer must be attached first. In
    /// array mode this touches only the first element's indicator.
    /// </summary>
    internal long iIndicator
    {
      get { return *(long*)piIndicator; }
      set { *(long*)piIndicator = value; }
    }

    internal long iDataLength
    {
      get { return *(long*)piDataLength; }
      set { *(long*)piDataLength = value; }
    }

    internal int iBufferSize;

    internal IntPtr piDataLength;
    internal IntPtr piIndicator;
    internal IntPtr pData;

    internal int iCol;

    internal long iCardinality;

    /// <summary>
    /// The address is held as a long rather than an IntPtr. Cardinality dereferences it, so that
    /// property works only after the array form of UseNativeBuffer has run.
    /// </summary>
    long piCardinality;
    internal long Cardinality
    {
      get { return *(long*)piCardinality; }
      set { *(long*)piCardinality = value; }
    }

    /// <summary>
    /// Single-value layout. For a bufferSize of 20: length at +0, indicator at +8, data at +16, and
    /// the caller's pointer moves forward 36 bytes to the next free region.
    /// </summary>
    internal void UseNativeBuffer(ref byte* pNativeBuffer, int bufferSize)
    {
      piDataLength = (IntPtr)pNativeBuffer;
      piIndicator = (IntPtr)(pNativeBuffer + 8);
      pData = (IntPtr)(pNativeBuffer + NATIVE_BUFFER_USE_SIZE);
      iBufferSize = bufferSize;
      pNativeBuffer += bufferSize + NATIVE_BUFFER_USE_SIZE;
    }

    internal void UseNativeBuffer(ref byte* pNativeBuffer, int iArrayLength, int elementBufferSize,
      bool bIsFixedSizeType, bool bBulkCmd)
    {
      // Lengths and indicators are rounded up to an even count of 8-byte slots; for 3 elements
      // that is 24 + 8 = 32 bytes. A fixed-size type needs only one length slot, so overhead is 8
      // + 32 + 8 = 48, with indicators at +8, cardinality at +40 and data at +48. Otherwise
      // overhead is 32 + 32 + 8 = 72, with indicators at +32, cardinality at +64 and data at +72.
      int iLengthsByteSize = iArrayLength * 8 + 8 * (iArrayLength % 2);
      int iOverheadBytes = (bIsFixedSizeType ? 8 : iLengthsByteSize);
      iOverheadBytes += iLengthsByteSize + 8;
      piDataLength = (IntPtr)pNativeBuffer;
      piIndicator = (IntPtr)(pNativeBuffer + (bIsFixedSizeType ? 8 : iLengthsByteSize));
      piCardinality = (long)(pNativeBuffer + iOverheadBytes - 8);
      pData = (IntPtr)(pNativeBuffer + iOverheadBytes);
      iBufferSize = elementBufferSize;
      // Bulk commands record a cardinality of 0 and others record the array length. The array
      // EnsureAlloc compares against this value on its next call.
      iCardinality = (bBulkCmd ? 0 : iArrayLength);
      pNativeBuffer += iOverheadBytes + elementBufferSize * iArrayLength;
    }

    /// <summary>
    /// Copies the pointer set, buffer size, cardinality and ownership flag from another instance,
    /// so both refer to the same block.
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

    /// <summary>
    /// An alias for piDataLength, which starts the block in both layouts and so doubles as the
    /// allocation's base address.
    /// </summary>
    internal IntPtr NativeBuffer
    {
      get { return piDataLength; }
      set { piDataLength = value; }
    }

    [SecuritySafeCritical]
    internal void FreeNativeMemory()
    {
      if (NativeBuffer != IntPtr.Zero && bHasOwnMemory != 0)
      {
        try
        {
          if (DB2ConnPool._hEnvMemPool != IntPtr.Zero)
          {
            // The field is cleared before the native free, so the struct no longer holds the
            // address even if the call throws. Exceptions go to HandleUnknownErrors instead of
            // propagating.
            IntPtr pTemp = NativeBuffer;
            NativeBuffer = IntPtr.Zero;
            UnsafeNativeMethods.DB232.nmpFreeMem(pTemp, "C:\\ProgramData\\CliDriverPipeline\\signing\\work\\2026-10-16_023544\\clones\\src\\IBM.Data.Db2\\nmpParamInfo.cs", 266u);

          }
        }
        catch (Exception _e) { DB2ConnPool.HandleUnknownErrors("nmpFreeMem trapped freeing NativeBuffer in DB2ParamInfo.FreeNativeMemory", _e, true); } // don't let exception escape
      }
      // Pointers and sizes are reset whether or not anything was freed, so a block the struct does
      // not own is simply detached.
      piDataLength = IntPtr.Zero;
      piIndicator = IntPtr.Zero;
      pData = IntPtr.Zero;
      iBufferSize = 0;
      bHasOwnMemory = 0;
      piCardinality = 0;
      iCardinality = 0;
    }

    [SecuritySafeCritical]
    internal void EnsureAlloc(IntPtr memPool, int iByteLength)
    {
      // Reallocates when the data area is too small, or when the struct is in array mode, because
      // the single-value layout must replace the array one.
      if (iBufferSize < iByteLength || iCardinality > 0)
      {
        long iLength = 0;
        long iIndicator = 0;
        // Length and indicator carry over to the new block only when the old block was a
        // single-value buffer. Array-mode values are dropped.
        if (iCardinality == 0 && piDataLength != IntPtr.Zero)
        {
          iLength = *(long*)piDataLength;
          iIndicator = *(long*)piIndicator;
        }
        FreeNativeMemory();
        IntPtr pSQLIndVarPtr = IntPtr.Zero;
        // Requests the data size plus the 16-byte header. A nonzero status from the allocator
        // becomes a traced OutOfMemoryException.
        if (UnsafeNativeMethods.DB232.nmpAllocMem(memPool, (iByteLength + DB2ParamInfo.NATIVE_BUFFER_USE_SIZE), ref pSQLIndVarPtr, "C:\\ProgramData\\CliDriverPipeline\\signing\\work\\2026-10-16_023544\\clones\\src\\IBM.Data.Db2\\nmpParamInfo.cs", 308u) != 0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }
        byte* ptr;
        ptr = (byte*)pSQLIndVarPtr;
        UseNativeBuffer(ref ptr, iByteLength);
        bHasOwnMemory = 1;
        if (iCardinality == 0)
        {
          *(long*)piDataLength = iLength;
          *(long*)piIndicator = iIndicator;
        }
        // A cardinality of 0 marks the struct as being in single-value mode.
        iCardinality = 0;

      }
    }

    [SecuritySafeCritical]
    internal void EnsureAlloc(IntPtr memPool, int iArrayLength, int iElementByteLength,
      bool bIsFixedSizeType, bool bBulkCmd)
    {
      // Keeps the current block only if it was built for at least this many elements and each
      // element slot is large enough.
      if (iCardinality < iArrayLength || iBufferSize < iElementByteLength)
      {
        FreeNativeMemory();

        int iLengthsByteSize = iArrayLength * 8 + 8 * (iArrayLength % 2);
        int iCardinalityByteSize = 8;
        // This total matches how far UseNativeBuffer advances the pointer. For example, 3
        // variable-size elements of 10 bytes need 32 + 32 + 8 + 30 = 102 bytes.
        int iTotalBuffByteSize = (bIsFixedSizeType ? 8 : iLengthsByteSize) + iLengthsByteSize + iCardinalityByteSize + (iArrayLength * iElementByteLength);
        IntPtr pSQLIndVarPtr = IntPtr.Zero;
        if (UnsafeNativeMethods.DB232.nmpAllocMem(memPool, iTotalBuffByteSize, ref pSQLIndVarPtr, "C:\\ProgramData\\CliDriverPipeline\\signing\\work\\2026-10-16_023544\\clones\\src\\IBM.Data.Db2\\nmpParamInfo.cs", 363u) != 0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }
        byte* ptr;
        ptr = (byte*)pSQLIndVarPtr;
        UseNativeBuffer(ref ptr, iArrayLength, iElementByteLength, bIsFixedSizeType, bBulkCmd);
        bHasOwnMemory = 1;

      }
    }


    internal void SetDataAtExec(DB2ParameterCollection paramColl, int allocSize)
    {
      // Output parameters get a buffer of allocSize. Other directions keep their existing buffer,
      // which must already hold at least four bytes for the column number written next.
      if (iDirection == (byte)ParameterDirection.Output)
      {
        EnsureAlloc(DB2ConnPool._hEnvMemPool, allocSize);
      }
      // DB2 does not return parameter position, so let's store
      // in our buffer so we can recover at SQL_NEED_DATA time
      *(Int32*)pData = iCol;
      iDataLength = -2L;
      iIndicator = -2L;
      // Tells the owning collection that at least one parameter supplies its data at execution
      // time.
      paramColl._bDataAtExecParams = true;
    }
  }
}
