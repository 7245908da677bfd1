/*
 * None is zero; the four options are combinable single bits.
 */
using System;

namespace IBM.Data.Prireria
{
[Flags]
public enum IfxResultSetOptions
{
None = 0x00,
Scrollable = 0x01,
Sensitive = 0x02,
Updatable = 0x04,
SkipDeleted = 0x08,
}}
