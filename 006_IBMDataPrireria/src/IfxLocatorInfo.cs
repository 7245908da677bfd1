using System;

namespace IBM.Data.Prireria
{
  ///<summary> 
  ///class <B>IfxLocatorInfo</B> - wrapper class for
  ///the CLI locator structure. Typemaps source to
  ///target dotnet types as per Section 2.8 of the
  ///DB2.NET Design Guide.  Handles alignment issues 
  ///during typemaps to machine types.
  ///</summary>
  internal sealed class IfxLocatorInfo
  {
    const uint CLIENT_LOCATOR_BITMASK_CLOB = (uint)1;
    const uint CLIENT_LOCATOR_BITMASK_BLOB = (uint)2;
    const uint CLIENT_LOCATOR_BITMASK_DBCLOB = (uint)4;
    const uint CLIENT_LOCATOR_BITMASK_UNBOUND = (uint)8;

    private unsafe CLIENT_LOCATOR_INFO *m_pLocatorInfo = null;

    internal unsafe IfxLocatorInfo(CLIENT_LOCATOR_INFO* pLocatorInfo)
    {
      LocatorInfoPtr = pLocatorInfo;
    }

    /// <summary>
    /// Pointer to locatorInfo structure set by application.
    /// </summary>
    internal unsafe CLIENT_LOCATOR_INFO* LocatorInfoPtr
    {
      set { m_pLocatorInfo = value; }
    }

    ///<summary>
    ///method <B>Reset</B> -  clears locatorInfo.
    ///</summary>
    internal unsafe Ifx32.RETCODE Reset(IntPtr hStmt)
    {
      Ifx32.RETCODE sqlRetCode = Ifx32.RETCODE.SUCCESS;
      m_pLocatorInfo->iUsed = 0;
      return sqlRetCode;
    }

    // The Add methods do not check capacity: the native list must have room for entry iUsed.
    // Each entry is one type bit OR-ed with the unbound bit.
    internal unsafe void AddNullLocator()
    {
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = 0U;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = 0U;
      m_pLocatorInfo->iUsed++;
    }

    internal unsafe void AddBlobLocator(int iLocatorValue)
    {
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_BLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }

    internal unsafe void AddClobLocator(int iLocatorValue)
    {
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_CLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }

    internal unsafe void AddDbClobLocator(int iLocatorValue)
    {
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
      m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = CLIENT_LOCATOR_BITMASK_DBCLOB | CLIENT_LOCATOR_BITMASK_UNBOUND;
      m_pLocatorInfo->iUsed++;
    }
  }
}
