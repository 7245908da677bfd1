/*
 * Implicit values 0 to 5, with None as the default.
 */
namespace IBM.Data.Prireria
{
internal enum GetFunctions
{
None,
Streaming,
NonStreaming,
GetBytes,
GetString,
GetXmlReader
}}
