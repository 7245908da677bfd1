/*
 * Two 64-bit positions and two 32-bit fields, default sequential layout.
 */
using System;

namespace IBM.Data {
internal struct CSM_LOBPOSN {
internal UInt64 iRow;
internal UInt64 iColumn;
internal UInt32 bfFlags;
internal UInt32 uiDDFMode;
}}
