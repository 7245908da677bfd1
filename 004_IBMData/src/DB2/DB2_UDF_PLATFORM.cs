/*
 * Platform codes with fixed numbers. The values skip many integers, so code must not assume a
 * contiguous range or iterate by incrementing.
 */
namespace IBM.Data.DB2
{
  #region DB2_UDF_PLATFORM
  public enum DB2_UDF_PLATFORM
  {
    SQLUDF_PLATFORM_UNKNOWN     = 0,
    SQLUDF_PLATFORM_OS2         = 1,
    SQLUDF_PLATFORM_WINDOWS     = 3,
    SQLUDF_PLATFORM_AIX         = 4,
    SQLUDF_PLATFORM_NT          = 5,
    SQLUDF_PLATFORM_HP          = 6,
    SQLUDF_PLATFORM_SUN         = 7,
    SQLUDF_PLATFORM_OS390       = 8,
    SQLUDF_PLATFORM_SNI         = 13,
    SQLUDF_PLATFORM_WINDOWS95   = 15,
    SQLUDF_PLATFORM_SCO         = 16,
    SQLUDF_PLATFORM_LINUX       = 18,
    SQLUDF_PLATFORM_DYNIX       = 19,
    SQLUDF_PLATFORM_LINUX390    = 24,
    SQLUDF_PLATFORM_LINUXZ64    = 25,
    SQLUDF_PLATFORM_LINUXIA64   = 26,
    SQLUDF_PLATFORM_LINUXPPC    = 27,
    SQLUDF_PLATFORM_LINUXPPC64  = 28,
    SQLUDF_PLATFORM_LINUXAMD64  = 29,
    SQLUDF_PLATFORM_AS400       = 400,
    /// <summary>
    /// This has the same value as SQLUDF_PLATFORM_OS390 (8), so converting 8 back to a name may
    /// give either one.
    /// </summary>
    SQLUDF_PLATFORM_MVS         = 8,
  }
  #endregion
}
