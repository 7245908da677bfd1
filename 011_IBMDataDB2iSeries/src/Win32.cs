/*
 * Declares the kernel32 GetModuleFileName import with SetLastError, so Marshal.GetLastWin32Error
 * can read a failure afterwards.
 */
namespace IBM.Data.DB2.iSeries
{
	using System;
	using System.Runtime.InteropServices;
	
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal class Win32
	{
		[DllImport("kernel32", SetLastError=true, CharSet=CharSet.Unicode)]
		internal static extern uint GetModuleFileName(
			IntPtr hmodule, 
			string buffer, 
			uint bufferLength);
	}
}
