/*
 * Implicit values run from 0 to 21 in declaration order, matching the trailing comments. Invalid,
 * at zero, is the default, so reordering members changes every number after it.
 */
using System;

namespace IBM.Data.Prireria
{
internal enum DWTypes
{
Invalid = 0, /*  0 */
Int16, /*  1 */
Int32, /*  2 */
Int64, /*  3 */
Single, /*  4 */
Double, /*  5 */
DateTime, /*  6 */
TimeSpan, /*  7 */
String, /*  8 */
Bytes, /*  9 */
XmlBytes, /* 10 */
CharacterStream,/* 11 */
BinaryStream, /* 12 */
XmlStream, /* 13 */
IfxDecimal, /* 14 */
IfxDecimalFloat, /* 15 */
IfxDateTime, /* 16 */
IfxReal370, /* 17 */
RowId, /* 18 */
IfxDateTimeExt, /* 19 */
IfxDateTimeOffset, /* 20 */
DateTimeOffset /* 21 */
}}
