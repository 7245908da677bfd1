/*
 * Two flags for statement preparation. They are distinct high bits, so both can be set together.
 */
using System;

using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
    #region Property Bags
  [Flags]
    internal enum DB2PrepareProperty
{
    DescribeInputRegular        = 0x20000000,
    DescribeInputExtended       = 0x10000000,
}
  #endregion
}
