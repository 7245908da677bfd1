/*
 * A flags enum with a single bit, 0x01. Any new member needs its own distinct bit.
 */
using System;

namespace IBM.Data.DB2
{
  #region Enumerations

  [Flags]
    internal enum RowStatus
    {
        m_isAddedRow            = 0x01
    }

  #endregion
}
