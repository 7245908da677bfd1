/*
 * Values 1 to 3; default zero names no member.
 */
namespace IBM.Data.Prireria
{
internal enum DecimalType
{
Packed = 1,
Zoned = 2,
Zoned2 = 3
}}
