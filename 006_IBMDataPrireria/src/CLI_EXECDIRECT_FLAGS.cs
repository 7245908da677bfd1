/*
 * Three distinct flag bits, 1, 2 and 4, combinable with OR.
 */
using System;

namespace IBM.Data {
[Flags]
internal enum CLI_EXECDIRECT_FLAGS {
MORERESULTS = 0x01,
UPDATABLE = 0x02,
BATCHSTMT = 0x04
}}
