using System;

namespace IBM.Data.DB2
{
	using System.Runtime.InteropServices;

  /// <summary>
  /// Also fixed at 48 bytes, so both views share the same size when overlaid in db_cdpg.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Size=48)]
    public struct db2_mvs_cdpg
    {
        [FieldOffset(0)] public Int32 ascii_sbcs;             /* ascii single byte data         */
        [FieldOffset(4)] public Int32 ascii_dbcs;             /* ascii double byte data         */
        [FieldOffset(8)] public Int32 ascii_mixed;            /* ascii mixed data               */
        [FieldOffset(12)] public Int32 ebcdic_sbcd;           /* ebcdic single byte data        */
        [FieldOffset(16)] public Int32 ebcdic_dbcs;           /* ebcdic double byte data        */
        [FieldOffset(20)] public Int32 ebcdic_mixed;          /* ebcdic mixed data              */
        [FieldOffset(24)] public Int32 encoding_scheme;       /* dbms tcp encoding scheme       */
        [FieldOffset(28)] public byte reserved;
    }
}
