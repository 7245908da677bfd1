/*
 * Four distinct flag bits, 1, 2, 4 and 8, combinable.
 */
using System;

namespace IBM.Data.Prireria
{
[Flags]
internal enum IfxCmdProperty
{
ExecNonQuery = 1,
ExecReader = 2,
Prepared = 4,
AbortOnOptValueChg = 8
}}
