/*
 * Packed to 1, so there is no implicit padding. The fields add up to 4+4+2+2+2+1+1 = 16 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria {
[StructLayout(LayoutKind.Sequential, Pack=1,CharSet = CharSet.Ansi)]
unsafe public struct DDValue {
internal Int32 DDExtent;
internal UInt32 DDlen;
internal UInt16 DDtype;
internal UInt16 DDcodepage;
internal UInt16 DDExtDtaLenSize;
internal Byte pad1;
internal Byte pad2;
}}
