/*
 * Two high-order flag bits, 0x10000000 and 0x20000000.
 */
using System;
namespace IBM.Data.Prireria
{
[Flags]
internal enum IfxPrepareProperty
{
DescribeInputExtended = 0x10000000,
DescribeInputRegular = 0x20000000
}}
