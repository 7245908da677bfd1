/*
 * Builds a list of LOB locator entries inside a native CLIENT_LOCATOR_INFO block that is reached
 * through a stored pointer. Reset sets the used count to zero. Each Add method writes the entry at
 * index iUsed and then increments it, so entries are appended in call order. Each entry pairs a
 * locator value with a bitmask of type and unbound flags.
 */
using System;
using System.Security;

using int32 = System.Int32;
using uint32 = System.UInt32;
using short16 = System.Int16;
using ushort16 = System.UInt16;
using ptrint64 = System.IntPtr;
using void16 = System.IntPtr;
using tchar = System.Char;

namespace IBM.Data.DB2
{
    [SecuritySafeCritical]
    internal sealed class DB2LocatorInfo
    {
        #region Constants
        /// <summary>
        /// Single-bit flags combined with OR in the Add methods; for example, a BLOB entry gets 0x2
        /// | 0x8 = 0xA.
        /// </summary>
        private const uint CLIENT_LOCATOR_BITMASK_CLOB = 0x1;
        private const uint CLIENT_LOCATOR_BITMASK_BLOB = 0x2;
        private const uint CLIENT_LOCATOR_BITMASK_DBCLOB = 0x4;
        private const uint CLIENT_LOCATOR_BITMASK_UNBOUND = 0x8;
        #endregion

        #region Fields
        private unsafe CLIENT_LOCATOR_INFO* m_pLocatorInfo = null;
        #endregion

        #region Constructors
        unsafe internal DB2LocatorInfo(CLIENT_LOCATOR_INFO* pLocatorInfo)
        {
            LocatorInfoPtr = pLocatorInfo;
        }
        #endregion

        #region Properties
        internal unsafe CLIENT_LOCATOR_INFO* LocatorInfoPtr
        {
            set
            {
                m_pLocatorInfo = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// hStmt is not used here, and the returned code is always the cast of 0.
        /// </summary>
        internal unsafe DB232.RETCODE Reset(ptrint64 hStmt)
        {
            int rc = 0;
            m_pLocatorInfo->iUsed = 0;
            return (DB232.RETCODE)rc;
        }
        unsafe internal void AddNullLocator()
        {
            // A null entry gets value 0 and bitmask 0, so it has no type bit and no unbound bit.
            m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = 0U;
            m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = 0U;
            // Incrementing only after both fields are written keeps iUsed equal to the number of
            // filled entries.
            m_pLocatorInfo->iUsed++;
        }
        unsafe internal void AddBlobLocator(int iLocatorValue)
        {
            // The lobPart sent in is int
            m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue;
            // The int is cast to uint bit for bit, so -1 is stored as 0xFFFFFFFF.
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
        #endregion
    }
}
