using System;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Set iSize to the size of this struct so that the native side can identify its version.
	/// </summary>
	unsafe internal struct IfxBulkCopyOneRowParameters
	{
		// Size of this structure.
		internal int iSize;				

		// number of parameters in the parameter array
		internal int iNumParams;				

		internal IntPtr hStmt;

		// pointer to an array of IfxParamInfo definitions
		internal IfxParamInfo* prgParamInfo;
	}//end class IfxBulkCopyOneRowParameters

}//namespace IBM.Data.Prireria
