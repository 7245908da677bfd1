/*
 * NONE is zero; the other three are distinct combinable bits.
 */
using System;
namespace IBM.Data {
[Flags]
internal enum CLI_SQLDD_KIND {
NONE = 0,
OUTPUT = 0x01,
COLINFO = 0x02,
PARAMINFO = 0x04
}}
