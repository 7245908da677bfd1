/*
 * A 32-bit mask followed by four length-and-pointer pairs, laid out sequentially so that field
 * order sets the native offsets. Each length field sits directly before its pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
/// <summary>
/// See <see cref="IfxNmpSetiInfoSettings"/>
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct IfxNmpSetiInfo
{
internal Int32 bitMask;
internal Int32 ClientUserLen;
internal IntPtr ClientUser;
internal Int32 WkstnNameLen;
internal IntPtr WkstnName;
internal Int32 AccStrLen;
internal IntPtr AccStr;
internal Int32 ApplNameLen;
internal IntPtr ApplName;
}
}
