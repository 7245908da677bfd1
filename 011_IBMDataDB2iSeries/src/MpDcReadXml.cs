/*
 * Sequential struct for one XML read: column number, locator, offset, source and destination
 * CCSIDs, and a buffer pointer with its length, plus fields for the amount read and the actual
 * size.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct MpDcReadXml
	{
		internal UInt32 length;
		internal UInt32 offset;
		internal UInt32 columnNumber;
		internal UInt32 xmlLocator;
		internal UInt16 sourceCcsid;
		internal UInt16 destCcsid;
		/// <summary>
		/// Marshalled as one byte, so the offset of data depends on this choice.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		internal bool xmlIsDoubleByte;
		internal IntPtr data;
		internal UInt32 dataLength;
		internal UInt32 amountRead;
		internal UInt32 actualSize;
		[MarshalAs(UnmanagedType.U1)]
		internal bool allowUnsupportedChar;
	}
}
