/*
 * Two distinct flag bits that can be combined with bitwise OR.
 */
using System;

namespace IBM.Data {
[Flags]
internal enum CLI_ALLOCSTMT_FLAGS {
IfxTRACE = 0x01,
NAMEDPARAM = 0x02
}}
