/*
 * Both members overlay offset 0 in 48 bytes, so writing one overwrites the other.
 */
namespace IBM.Data.DB2
{
  using System.Runtime.InteropServices;

  [StructLayout(LayoutKind.Explicit, Size=48)]
  public struct db_cdpg
    {
        [FieldOffset(0)] public db2_cs_cdpg cdpg_cs;
        [FieldOffset(0)] public db2_mvs_cdpg cdpg_mvs;
    }
}
