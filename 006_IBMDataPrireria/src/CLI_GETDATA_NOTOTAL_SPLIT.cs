/*
 * Embedded as the last field of CLI_GETDATAINFO. It holds six single bytes, then two 64-bit sizes,
 * in sequential order.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data
{
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct CLI_GETDATA_NOTOTAL_SPLIT
{
internal Byte szSplitString1;
internal Byte szSplitString2;
internal Byte szSplitString3;
internal Byte szSplitString4;
internal Byte szSplitString5;
internal Byte szSplitString6;
private Int64 iSplitStringSize;
private Int64 iAlreadyWrittenSize;
}}
