/*
 * Shares names with FetchDirection but not numbers, so casting between them mismatches.
 */
namespace IBM.Data.Prireria
{
internal enum FetchType
{
First = 0x02,
Last = 0x03,
Absolute = 0x05,
Relative = 0x06,
}}
