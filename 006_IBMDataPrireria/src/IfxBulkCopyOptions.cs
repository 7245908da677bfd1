/*
 * Default is zero; the other options are single bits 1, 2 and 4.
 */
using System;

namespace IBM.Data.Prireria
{
	[Flags]
	public enum IfxBulkCopyOptions
	{
		Default		= 0,

		KeepIdentity= 1 << 0,

		TableLock	= 1 << 1,

        Truncate    = 1 << 2
	}
}//namespace IBM.Data.Prireria
