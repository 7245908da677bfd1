using System;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// The field order is fixed by the native consumer and must not be changed.
	/// </summary>
	unsafe internal struct IfxBulkCopyFirstRowParameters
	{
		internal int iSize;

		// Disable command timeout or not.
		internal int bDisableTimeout;
		internal int iOrgCommandTimeout;
		
		internal int iNumParams;
		internal IntPtr hStmt;

		// The insert statement.
		internal char* pInsertStmt;
		internal IfxParamInfo* prgParamInfo;
	}//end class IfxBulkCopyFirstRowParameters

}//namespace IBM.Data.Prireria
