/*
 * Mirrors a native header in sequential layout packed to 8, so reordering fields shifts the
 * offsets that native code expects.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria {
[StructLayout(LayoutKind.Sequential, Pack=8, CharSet = CharSet.Ansi)]
unsafe internal struct DDHeader {
/// <summary>
/// Marshalled inline as exactly eight bytes, not as a pointer.
/// </summary>
[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
internal byte[] eyeCatcher;

internal IntPtr pExtension;

internal UInt64 maxRowSize;

internal UInt32 numAllocVals;
	
internal UInt32 numVals;

internal UInt32 numExtDtaVals;

internal UInt32 numNonNullExtDtaVals;

internal UInt32 numSqlArrayVals;

internal Int32 sqlam;

internal UInt32 typDefNam;

internal UInt32 flags;

internal UInt16 codepage;

internal UInt16 singleByteCP;

internal UInt16 doubleByteCP;

internal UInt16 xmlCP;
}}
