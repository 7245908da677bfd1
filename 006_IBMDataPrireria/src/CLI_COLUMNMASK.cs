/*
 * Pairs a 64-bit size with an int, in default sequential layout.
 */
namespace IBM.Data {
internal struct CLI_COLUMNMASK {
internal long iSize;
internal int info;
}}
