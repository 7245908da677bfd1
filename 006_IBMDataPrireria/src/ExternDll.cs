/*
 * Gathers native library file names into string constants, one per library, so each name is
 * spelled in one place; nothing here loads a library.
 */
using System.Security;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
	internal class ExternDll
	{
		public const string Kernel  = "kernel32.dll";
		public const string IfxAPP = "db2app64.dll";
		public const string IfxLocale = "db2locale64.dll";
		public const string IfxSys = "db2sys64.dll";
		public const string IfxLicm = "db2licm64.dll";
		public const string IfxOLEDB = "ibmdadb264.dll";
		public const string Advapi  = "advapi32.dll";
	}
}
