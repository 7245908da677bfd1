/*
 * Describes one bound parameter in sequential layout, with its length, indicator and data pointers
 * all inside a single native block. The length sits at offset 0, the indicator at 8, and the data
 * at 16. UseNativeBuffer carves such a slot out of a caller's running pointer and advances that
 * pointer. ReUseNativeBuffer shares another slot's block, ownership flag included. EnsureAlloc
 * swaps in a larger block owned by this struct, FreeNativeMemory releases an owned block, and
 * SetDataAtExec marks the value for streaming.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Data.SqlTypes;
namespace IBM.Data.Prireria
{
  /// <summary>
  /// This internal class provides parameter information for IfxParameter.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
    internal struct IfxParamInfo
  {
    /// <summary>
    /// Header bytes ahead of the data: the length field at offset 0 and the indicator at offset 8.
    /// </summary>
    internal const int NATIVE_BUFFER_USE_SIZE = 16;
    internal int iIfxParamInfoSize;
    internal byte iDirection;
    internal byte cType;
    internal short ddType;
    internal int iSize;
    internal Byte iPrecision;
    internal Byte iScale;
    //byte used internally to indicate if memory has been alloc.'d
    internal byte bHasOwnMemory;
    internal byte pad1;
    internal int iBufferSize;
    nint piDataLength;
    nint piIndicator;
    internal nint pData;
    /// <summary>
    /// SetDataAtExec writes this column number into the data area as the data-at-execute token.
    /// </summary>
    internal int iCol;

    /// <summary>
    /// Reads and writes through piIndicator, so a buffer must first be attached by UseNativeBuffer,
    /// ReUseNativeBuffer or EnsureAlloc.
    /// </summary>
    internal unsafe Int32 iIndicator
    {
      get { return *(Int32*)(void*)piIndicator; }
      set { *(Int32*)(void*)piIndicator = value; }
    }

    internal unsafe Int32 iDataLength
    {
      get { return *(Int32*)(void*)piDataLength; }
      set { *(Int32*)(void*)piDataLength = value; }
    }
    
    /// <summary>
    /// Example: with bufferSize 8 at address A, the length goes at A, the indicator at A+8 and the
    /// data at A+16, and pNativeBuffer moves on to A+24, where the next slot starts.
    /// </summary>
    internal unsafe void UseNativeBuffer(ref byte* pNativeBuffer, int bufferSize)
    {
      piDataLength = (IntPtr)pNativeBuffer;
      piIndicator = (IntPtr)((long)pNativeBuffer + 8);
      pData = (IntPtr)((long)pNativeBuffer + NATIVE_BUFFER_USE_SIZE);
      iBufferSize = bufferSize;

      pNativeBuffer = pNativeBuffer + (bufferSize + NATIVE_BUFFER_USE_SIZE);
    }
   
   
    internal void ReUseNativeBuffer(ref IfxParamInfo paramInfo) 
    {
      piDataLength = paramInfo.piDataLength;
      piIndicator = paramInfo.piIndicator;
      pData = paramInfo.pData;
      iBufferSize = paramInfo.iBufferSize;
      bHasOwnMemory = paramInfo.bHasOwnMemory;
      return ;
    }

    /// <summary>
    /// The block starts at the length field, so this pointer is also the address to free.
    /// </summary>
    internal nint NativeBuffer
    {
      get { return piDataLength; }
    }
   
    /// <summary>
    /// Only an owned block is freed, but the pointers and size are cleared either way, so a
    /// borrowed block is just detached.
    /// </summary>
    internal void FreeNativeMemory()
    {
      if (NativeBuffer != IntPtr.Zero && bHasOwnMemory != 0)
        try 
        {
          UnsafeNativeMethods.Ifx32.nmpFreeMem(NativeBuffer);
        }
        catch (Exception ex)
        {
          String sMsg = "nmpFreeMem trapped freeing NativeBuffer in IfxParamInfo.FreeNativeMemory";
          IfxConnPool.HandleUnknownErrors(sMsg, ex,true);
        }
      piDataLength = IntPtr.Zero;
      piIndicator  = IntPtr.Zero;
      pData        = IntPtr.Zero;
      iBufferSize = 0;
      bHasOwnMemory = 0;
    }

    /// <summary>
    /// Grows only when the current data area is smaller than iByteLength; an equal or smaller
    /// request keeps the buffer. The old length and indicator values are saved, the block is
    /// replaced with one of iByteLength + 16 bytes, and the saved values are written back.
    /// </summary>
    internal unsafe void EnsureAlloc(nint memPool, int iByteLength)
    {
      int iDataLength = 0, iIndicator = 0;
      if (iBufferSize < iByteLength)
      {
        if (piDataLength != IntPtr.Zero)
        {
          iDataLength = *(int*)(void*)piDataLength;
          iIndicator  = *(int*)(void*)piIndicator;
        }
      
        if (NativeBuffer != IntPtr.Zero && bHasOwnMemory != 0)
        {
          try
          {
        
            UnsafeNativeMethods.Ifx32.nmpFreeMem(NativeBuffer);
          
          }
          catch (Exception ex) 
          {
            String sMsg = "nmpFreeMem trapped freeing NativeBuffer in IfxParamInfo.EnsureAlloc";
            IfxConnPool.HandleUnknownErrors(sMsg, ex, true);
          }
          piDataLength = IntPtr.Zero;
          piIndicator  = IntPtr.Zero;
          pData        = IntPtr.Zero;
          iBufferSize = 0;
          bHasOwnMemory = 0;
        }
        nint pNativeBuffer = IntPtr.Zero;
        int rc =  UnsafeNativeMethods.Ifx32.nmpAllocMem(memPool,
                                                  iByteLength + NATIVE_BUFFER_USE_SIZE,
                                                  ref pNativeBuffer);
        // A failed allocation leaves no buffer if the old block was freed.
        if (rc != 0)
          throw ADP.TraceException(new OutOfMemoryException());

        // UseNativeBuffer advances this local copy, so the moved pointer is simply dropped.
        byte* pBuffer = (byte*)(void*)pNativeBuffer;
        UseNativeBuffer(ref pBuffer, iByteLength);

        bHasOwnMemory = 1;

        *(int*)(void*)piDataLength = iDataLength;
        *(int*)(void*)piIndicator  = iIndicator;
      }
    }
    // Marks the value as data-at-execute: the column number goes into the buffer and length and
    // indicator become -2.
    internal unsafe void SetDataAtExec(IfxParameterCollection paramColl, int allocSize)
    {
      // An input-output value keeps a buffer of its own, as large as given.
      if (2 == iDirection)
      {
        EnsureAlloc(IfxConnPool._hEnvMemPool, allocSize);
      }
      // Written after EnsureAlloc, which may move pData.
      Marshal.WriteInt32(pData, iCol);
      iDataLength = -2;
      iIndicator = -2;
      paramColl._bDataAtExecParams = true;
    }
  }

  // Parameter directions as IfxParamInfo.iDirection carries them (the native SQL_PARAM values).
  internal enum ParamInfo
  {
    IN = 1,
    IN_OUT = 2,
    OUT = 4
  }
}
