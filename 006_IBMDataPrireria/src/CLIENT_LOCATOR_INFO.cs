/*
 * Sequential native layout: three 64-bit counters, then a pointer to CLI_LOCATOR_ELEMENT entries.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data
{
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct CLIENT_LOCATOR_INFO {
internal Int64 iLocatorsPerRow;
internal Int64 iAlloc;
internal Int64 iUsed;
internal unsafe CLI_LOCATOR_ELEMENT * pLocatorList;
}}
