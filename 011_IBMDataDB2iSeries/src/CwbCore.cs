/*
 * Declares native entry points in cwbcore.dll, bound by ordinal rather than by name, for code page
 * conversion, walking a list of system names and reading a host's version and release. Each call
 * returns a uint status that the caller must check, and no managed logic runs between the caller
 * and the native code.
 */
namespace IBM.Data.DB2.iSeries
{
	using System;
	using System.Runtime.InteropServices;

	// CwbCore definitions
	[System.Security.SuppressUnmanagedCodeSecurity]
    internal class CwbCore 
	{

		/// <summary>
		/// Three overloads share this ordinal and differ only in how the two buffers are marshaled.
		/// Here both are raw pointers, so the caller owns both buffers and keeps them valid for the
		/// call.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#3071", CharSet=CharSet.Unicode)]
		internal static extern
		uint cwbNL_ConvertCodePagesEx (
			uint		sourceCodePage,
			uint		targetCodePage,
			uint		sourceLength,           
			uint		targetLength,
			IntPtr		sourceBuffer,	       	// pointer to source	
			IntPtr		targetBuffer,	        // pointer to target	 
			ref uint	numberOfErrors,
			ref uint	positionOfFirstError,
			ref uint	requiredLen,
			IntPtr		errorHandle);

		/// <summary>
		/// The source is a managed byte array, which the marshaler pins for the duration of the
		/// call; the target stays a raw pointer.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#3071", CharSet=CharSet.Unicode)]
		internal static extern
		uint cwbNL_ConvertCodePagesEx (
			uint		sourceCodePage,
			uint		targetCodePage,	
			uint		sourceLength,
			uint		targetLength,
			byte[]		sourceBuffer,
			IntPtr		targetBuffer,
			ref uint	numberOfErrors,
			ref uint	positionOfFirstError,
			ref uint	requiredLen,
			IntPtr		errorHandle);	

		/// <summary>
		/// The target is a byte array; blittable arrays are pinned rather than copied, so the
		/// native writes land in the caller's array.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#3071", CharSet=CharSet.Unicode)]
		internal static extern
		uint cwbNL_ConvertCodePagesEx (
			uint		sourceCodePage,
			uint		targetCodePage,
			uint		sourceLength,
			uint		targetLength,
			IntPtr		sourceBuffer,
			byte[]		targetBuffer,
			ref uint	numberOfErrors,
			ref uint	positionOfFirstError,	
			ref uint	requiredLen,
			IntPtr		errorHandle);

		/// <summary>
		/// listHandle receives a new handle, which is later released with
		/// cwbCO_DeleteSysListHandle.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#1")]
        internal static extern
        uint cwbCO_CreateSysListHandle(
			ref IntPtr	listHandle, 
			IntPtr		errHandle);

		[DllImport("cwbcore.dll", EntryPoint="#2")]
        internal static extern
        uint cwbCO_DeleteSysListHandle(
            IntPtr		listHandle);

		/// <summary>
		/// Reports through listSize the number of names held by a handle from
		/// cwbCO_CreateSysListHandle.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#3")]
        internal static extern
        uint cwbCO_GetSysListSize(
			IntPtr		listHandle, 
			ref uint	listSize);

		/// <summary>
		/// The name is written into the buffer of systemName. bytesNeeded returns the size required
		/// when bufferSize is too small.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#101", CharSet=CharSet.Unicode)]
        internal static extern
        uint cwbCO_GetNextSysName(
            IntPtr		listHandle, 
			System.Text.StringBuilder	systemName,
			uint		bufferSize,
			ref uint	bytesNeeded);

		/// <summary>
		/// CharSet.Unicode marshals systemName as UTF-16, and the version and release come back
		/// through the ref arguments.
		/// </summary>
		[DllImport("cwbcore.dll", EntryPoint="#109", CharSet=CharSet.Unicode)]
        internal static extern
		uint cwbCO_GetHostVersion(
			string		systemName, 
			ref uint	hostVersion, 
			ref uint	hostRelease);

    }
}
