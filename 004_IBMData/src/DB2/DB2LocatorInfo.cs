using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.DB2 {
  /// <summary>
  /// Appends locator entries to a native list; iUsed is both the entry count and the next free
  /// slot.
  /// </summary>
  internal sealed class DB2LocatorInfo {
    // In V8, locator value is passed as UINT value, add bitmask to locator to record locator
    // type
    const uint CLIENT_LOCATOR_BITMASK_CLOB = 0x00000001;
    const uint CLIENT_LOCATOR_BITMASK_BLOB = 0x00000002;
    const uint CLIENT_LOCATOR_BITMASK_DBCLOB = 0x00000004;
    const uint CLIENT_LOCATOR_BITMASK_UNBOUND = 0x00000008;
    private unsafe CLIENT_LOCATOR_INFO* m_pLocatorInfo = null;

    unsafe internal DB2LocatorInfo(CLIENT_LOCATOR_INFO* pLocatorInfo)
    {
      this.LocatorInfoPtr = pLocatorInfo;
    }

    unsafe internal CLIENT_LOCATOR_INFO* LocatorInfoPtr
    {
      set {m_pLocatorInfo = value;}
    }

    // Reset the locator struct
    unsafe internal DB232.RETCODE Reset(IntPtr hStmt)
    {
      // Since we are using internal locators, we only need to reset iUsed.
      DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;

      // Clearing the count is enough; old entries are overwritten by later Add calls, and hStmt is
      // unused.
      m_pLocatorInfo->iUsed = 0;
      return retcode;
    }

    /// <summary>
    /// Adds a zero value with no type bits, so the slot still counts as used and later entries keep
    /// their position.
    /// </summary>
    unsafe internal void AddNullLocator()
    {
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = 0U;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = 0U;
      m_pLocatorInfo->iUsed++;
    }
    /// <summary>
    /// Neither this nor the other Add methods checks capacity; the native list must have room for
    /// entry iUsed.
    /// </summary>
    unsafe internal void AddBlobLocator(int iLocatorValue)
    {
      // The lobPart sent in is int
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      // Each entry is one type bit OR-ed with the unbound bit, for example BLOB gives 0x2 | 0x8 =
      // 0xA.
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_BLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }
    unsafe internal void AddClobLocator(int iLocatorValue)
    {
      // The lobPart sent in is int
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_CLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }
    unsafe internal void AddDbClobLocator(int iLocatorValue)
    {
      // The lobPart sent in is int
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_DBCLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }
  }
}
