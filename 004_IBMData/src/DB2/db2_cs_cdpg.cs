using System;

namespace IBM.Data.DB2
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// Explicit size 48 pads past dummy, so the struct is always 48 bytes to match db2_mvs_cdpg in
  /// the db_cdpg union.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Size=48)]
    public struct db2_cs_cdpg
    {
        [FieldOffset(0)] public Int32 sbcs;                   /* single byte data code page    */
        [FieldOffset(4)] public Int32 dbcs;                   /* double byte data code page    */
        [FieldOffset(8)] public Int32 comp;                   /* composite code page           */
        [FieldOffset(12)] public byte dummy;
    }
}
