using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  #region DDValue
  /// <summary>
  /// One flowed descriptor value as the native side fills it: the fields of a descriptor record
  /// (DB2DataDescriptor.ReadDDValue) in the same order, without its reserved word.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
    public struct DDValue
    {
        internal int DDExtent;
        internal UInt32 DDlen;
        /// <summary>
        /// Holds a DDTypes value, kept as 16 bits to match the native field.
        /// </summary>
        internal UInt16 DDtype;
        internal UInt16 DDcodepage;
        internal UInt16 DDExtDtaLenSize;
        internal UInt16 DDstringUnitBits;
        internal uint DDflags;
    }
  #endregion

}
