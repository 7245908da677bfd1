/*
 * Sequential values 0 to 5; First is the default.
 */
namespace IBM.Data.Prireria
{
internal enum FetchDirection
{
First = 0x00,
Last = 0x01,
Next = 0x02,
Previous = 0x03,
Relative = 0x04,
Absolute = 0x05
}
}
