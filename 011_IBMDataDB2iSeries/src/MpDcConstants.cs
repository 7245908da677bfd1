/*
 * Sequential struct that holds integer limits and error codes, followed by one Unicode string.
 * Unmanaged fields are matched by position, not by name, so the declared order has to match the
 * native layout exactly. Adding a field anywhere but at the end moves every field after it.
 */
namespace IBM.Data.DB2.iSeries
{
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct MpDcConstants
	{
		internal int CWB_CONNECTION_TIMED_OUT;
		internal int CWB_USER_TIMEOUT;
		internal int CWBCO_MAX_USER_ID;
		internal int CWBCO_MAX_PASSWORD;
		internal int CWBCO_CONNECT_TIMEOUT_DEFAULT;
		internal int CWBCO_CONNECT_TIMEOUT_MAX;
		internal int CWBDC_QSYS_NAME_LEN;
		internal int CWBDC_MAX_RDBNAME_LEN;
		internal int CWBNL_CP_CLIENT_UNICODE;
		internal int CWBNL_ERR_CNV_ERR_STATUS;
		internal int CWBDB_ERR_INV_CONVERSION;
		internal int CWBDB_ERR_UNEXPECTED;
		internal int CWBDB_ERR_OVERFLOW;
		internal int CWBDB_ERR_DATA_TRUNCATED;
		internal int CWBDB_ERR_INEXACT;
		internal int CWBDB_ERR_INV_OPERATION;
		internal int CWBDB_ERR_CLAMPED;
		internal int CWBDB_ERR_INV_CONTEXT;
		internal int CWBDB_ERR_UNDERFLOW;
		internal int CWBDB_ERR_INSUFFICIENT_STORAGE;
		internal int CWBDB_ERR_SUBNORMAL;
		/// <summary>
		/// As the only string field, it is marshalled as a pointer to a wide-character string and
		/// sits after all the int fields.
		/// </summary>
		internal string CWBDC_DLL_FILE_VERSION;
	}
}
