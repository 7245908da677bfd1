/*
 * Holds native library file names as compile-time constants; DB2APP, DB2Locale and DB2Sys all name
 * the same library.
 */
namespace IBM.Data.DB2
{
	/// <summary>
	/// The dependent libraries.
	/// </summary>
	internal class ExternDll
	{
		public const string Kernel	= "kernel32.dll";
		public const string DB2APP	= "db2app64.dll";
		public const string DB2Locale	= "db2app64.dll";
		public const string DB2Sys	= "db2app64.dll";
		public const string DB2Licm	= "db2licm64.dll";
		public const string DB2OLEDB	= "ibmdadb264.dll";
		public const string Advapi = "advapi32.dll";
	}
}
