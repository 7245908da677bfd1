/*
 * Public server type codes, some of them sparse, such as Char1 at 1001 and the intervals at 1400
 * and 1499. Char, at zero, is the default.
 */
using System;
using System.Collections.Generic;

namespace IBM.Data.Prireria
{
public enum IfxType {
Char             = 0,
Char1            = 1001,
SmallInt         = 1,
Integer          = 2,
Float            = 3,
SmallFloat       = 4,
Decimal          = 5,
Serial           = 6,
Date             = 7,
Money            = 8,
Null             = 9,
DateTime         = 10,
Byte             = 11,
Text             = 12,
VarChar          = 13,
IntervalYearMonth= 1400,
IntervalDayFraction = 1499,
NChar            = 15,
NVarChar         = 16,
Int8             = 17,
Serial8          = 18,
Set              = 19,
MultiSet         = 20,
List             = 21,
Row              = 22,
SQLUDTVar        = 40,
SQLUDTFixed      = 41,
LVarChar        = 101,
Blob            = 110,
Clob            = 111,
SmartLOBLocator = 112,
Boolean         = 126,
Other           = 99,
Invalid         = 200,
/// <summary>
/// BigInt equals Int8 (17), Real equals SmallFloat (4), and LongVarChar equals LVarChar (101). Such
/// pairs compare equal, and converting the value to a name may yield either member.
/// </summary>
BigInt          = 17,
Real            = 4,
Double          = 205,
Numeric         = 208,
Time            = 210,
Timestamp       = 211,
LongVarChar     = 101,
Binary          = 215,
VarBinary       = 216,
LongVarBinary   = 217,
Graphic         = 218,
VarGraphic      = 219,
LongVarGraphic  = 220,
DbClob          = 223,
Datalink        = 224,
RowId           = 225,
Xml             = 226,
Real370   = 227,
DecimalFloat   = 228,
DynArray = 229

}}
