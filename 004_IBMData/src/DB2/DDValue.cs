using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  #region DDValue
  /// <summary>
  /// The fixed 6-byte padding belongs to the native descriptor layout and keeps the struct size
  /// constant.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
    public struct DDValue
    {
        internal UInt32 DDlen;
        /// <summary>
        /// Holds a DDTypes value, kept as 16 bits to match the native field.
        /// </summary>
        internal UInt16 DDtype;
        internal UInt16 DDcodepage;
        internal UInt16 DDExtDtaLenSize;
        internal byte pad1;
        internal byte pad2;
        internal byte pad3;
        internal byte pad4;
        internal byte pad5;
        internal byte pad6;
    }
  #endregion

}
