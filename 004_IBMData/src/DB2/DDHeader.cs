/*
 * Mirrors a native descriptor header field for field. With sequential layout, reordering, adding
 * or resizing any field shifts every later offset.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  #region _DD Structures
  [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct DDHeader
    {
        /// <summary>
        /// Marshaled inline as exactly 8 bytes rather than as a pointer to an array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)] internal byte[] eyeCatcher;
        internal IntPtr pExtension;
        internal Int32 pad1;
        internal UInt32 numAllocVals;
        internal UInt32 numVals;
        internal UInt32 numExtDtaVals;
        internal UInt32 numNonNullExtDtaVals;
        internal Int32 sqlam;
        internal UInt32 typDefNam;
        internal UInt32 maxRowSize;
        internal UInt32 flags;
        internal UInt16 codepage;
        internal UInt16 singleByteCP;
        internal UInt16 doubleByteCP;
        internal UInt16 xmlCP;
    }
  #endregion
}
