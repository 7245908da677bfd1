/*
 * Sequential Unicode struct that describes one column as native code reports it: its SQL type,
 * length, scale, precision, CCSIDs, LOB and XML details, and its updatability, searchability,
 * identity and index flags. The name fields are raw IntPtr values, not strings, so they are not
 * converted during marshalling.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct MpDcHostColumnInfo
	{
		internal DcSqlTypes sqlType;
		/// <summary>
		/// Marshalled as one byte; the same holds for the other bool fields in this struct.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		internal bool isNullable;
		internal UInt32 length;
		internal UInt16 scale;
		internal UInt16 precision;
		internal UInt16 ccsid;
		internal UInt16 convCcsid;
		internal DcParameterType pmType;
		internal UInt32 lobLocator;
		[MarshalAs(UnmanagedType.U1)]
		internal bool isOptimisticUpdateColumn;
		internal UInt32 maxLobSize;
		internal UInt16 dateTimeFormat;
		internal UInt16 dateTimeSeparator;
		internal IntPtr colName;
		/// <summary>
		/// Raw UInt16 codes whose width matches the ushort underlying type of DcUpdatable and
		/// DcSearchable.
		/// </summary>
		internal UInt16 updateable;
		internal UInt16 searchable;
		internal UInt16 identity;
		internal UInt16 generationMode;
		internal UInt16 partOfAnyIndex;
		internal UInt16 loneUniqueIndex;
		internal UInt16 partOfUniqueIndex;
		internal DcSqlTypes xmlLocatorType;
		[MarshalAs(UnmanagedType.U1)]
		internal bool xmlIsDoubleByte;
		internal IntPtr labelName;
		internal IntPtr baseColumnName;
		internal IntPtr baseTableName;
		internal IntPtr baseLibraryName;
	}
}
