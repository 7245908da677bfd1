/*
 * Explicit-layout value cell. Offsets 0 to 7 hold the indicator, the error number and two type
 * codes. Offset 8 is a union in which every scalar view shares the same bytes, and a pointer sits
 * at offset 16.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Explicit)]
	internal struct MpDcData
	{
		[FieldOffset(0)]
		internal Int16 indicator;
		[FieldOffset(2)]
		internal Int16 errorNum;
		[FieldOffset(4)]
		internal DcPcTypes pcType;
		[FieldOffset(6)]
		internal DcSqlTypes hostType;
		[FieldOffset(8)]
		internal byte data;
		[FieldOffset(8)]
		internal sbyte sbyte_t;
		[FieldOffset(8)]
		internal byte byte_t;
		[FieldOffset(8)]
		internal short short_t;
		[FieldOffset(8)]
		internal ushort ushort_t;
		[FieldOffset(8)]
		internal int int_t;
		[FieldOffset(8)]
		internal uint uint_t;
		[FieldOffset(8)]
		internal Int64 int64_t;
		[FieldOffset(8)]
		internal UInt64 uint64_t;
		[FieldOffset(8)]
		internal float float_t;
		[FieldOffset(8)]
		internal double double_t;
		/// <summary>
		/// length shares its bytes with int_t and uint_t, so setting it overwrites those views. The
		/// largest views, Int64, UInt64 and double, fill offsets 8 to 15 and end exactly where
		/// pointer begins.
		/// </summary>
		[FieldOffset(8)]
		internal UInt32 length;
		[FieldOffset(16)]
		internal IntPtr pointer;
	}
}
