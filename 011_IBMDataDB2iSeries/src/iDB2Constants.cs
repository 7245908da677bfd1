/*
 * Holds the server version thresholds that the provider compares with a connection's
 * ServerVersion, a list of CCSIDs, and limits and error codes taken from the native library. The
 * native values are static readonly fields filled by the static constructor. The first use of any
 * member of the class therefore triggers CwbDc.GetConstants. If that call throws, the runtime
 * reports a TypeInitializationException and the class cannot be used afterwards.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;

    /// <summary>
    /// Limits and codes of the native data access library, read once from it through
    /// CwbDc.GetConstants, plus the server versions the provider checks for.
    /// </summary>
    internal static class iDB2Constants
    {
        // Server versions: version and release in the second and third bytes (0x050400 = V5R4).
        internal const int VRM_V5R1 = 0x050100;
        internal const int VRM_V5R2 = 0x050200;
        internal const int VRM_V5R3 = 0x050300;
        internal const int VRM_V5R4 = 0x050400;
        internal const int VRM_V7R1 = 0x070100;
        internal const int VRM_V7R2 = 0x070200;

        // Double-byte CCSIDs: two bytes a character, no shift states.
        internal static readonly int[] doubleByteCcsidList = { 300, 834, 835, 837, 1200, 4396, 4930, 13488, 16684 };

        /// <summary>
        /// These are set at run time, not compile time, so they cannot appear as case labels or in
        /// other constant expressions.
        /// </summary>
        internal static readonly int CWB_CONNECTION_TIMED_OUT;
        internal static readonly int CWB_USER_TIMEOUT;
        internal static readonly int CWBCO_MAX_USER_ID;
        internal static readonly int CWBCO_MAX_PASSWORD;
        internal static readonly int CWBCO_CONNECT_TIMEOUT_DEFAULT;
        internal static readonly int CWBCO_CONNECT_TIMEOUT_MAX;
        internal static readonly int CWBDC_MAX_QSYS_NAME_LEN;
        internal static readonly int CWBDC_MAX_RDBNAME_LEN;
        internal static readonly int CWBNL_CP_CLIENT_UNICODE;
        internal static readonly int CWBDB_ERR_INV_CONVERSION;
        internal static readonly int CWBDB_ERR_OVERFLOW;
        internal static readonly int CWBDB_ERR_DATA_TRUNCATED;
        internal static readonly int CWBDB_ERR_CLAMPED;
        internal static readonly int CWBDB_ERR_UNDERFLOW;
        internal static readonly int CWBDB_ERR_INSUFFICIENT_STORAGE;
        internal static readonly int CWBDB_ERR_SUBNORMAL;
        internal static readonly string CWBDC_DLL_FILE_VERSION;

        static iDB2Constants()
        {
            MpDcConstants c = new MpDcConstants();
            // The struct is passed by ref and filled by the native call; its values are then
            // copied field by field below.
            CwbDc.GetConstants(ref c);
            CWB_CONNECTION_TIMED_OUT = c.CWB_CONNECTION_TIMED_OUT;
            CWB_USER_TIMEOUT = c.CWB_USER_TIMEOUT;
            CWBCO_MAX_USER_ID = c.CWBCO_MAX_USER_ID;
            CWBCO_MAX_PASSWORD = c.CWBCO_MAX_PASSWORD;
            CWBCO_CONNECT_TIMEOUT_DEFAULT = c.CWBCO_CONNECT_TIMEOUT_DEFAULT;
            CWBCO_CONNECT_TIMEOUT_MAX = c.CWBCO_CONNECT_TIMEOUT_MAX;
            // This field's name differs from its source: it is filled from c.CWBDC_QSYS_NAME_LEN.
            CWBDC_MAX_QSYS_NAME_LEN = c.CWBDC_QSYS_NAME_LEN;
            CWBDC_MAX_RDBNAME_LEN = c.CWBDC_MAX_RDBNAME_LEN;
            CWBNL_CP_CLIENT_UNICODE = c.CWBNL_CP_CLIENT_UNICODE;
            CWBDB_ERR_INV_CONVERSION = c.CWBDB_ERR_INV_CONVERSION;
            CWBDB_ERR_OVERFLOW = c.CWBDB_ERR_OVERFLOW;
            CWBDB_ERR_DATA_TRUNCATED = c.CWBDB_ERR_DATA_TRUNCATED;
            CWBDB_ERR_CLAMPED = c.CWBDB_ERR_CLAMPED;
            CWBDB_ERR_UNDERFLOW = c.CWBDB_ERR_UNDERFLOW;
            CWBDB_ERR_INSUFFICIENT_STORAGE = c.CWBDB_ERR_INSUFFICIENT_STORAGE;
            CWBDB_ERR_SUBNORMAL = c.CWBDB_ERR_SUBNORMAL;
            CWBDC_DLL_FILE_VERSION = c.CWBDC_DLL_FILE_VERSION;
        }
    }
}
