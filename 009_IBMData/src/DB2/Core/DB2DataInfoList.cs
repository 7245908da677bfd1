using System;
using System.Security;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Registers the LOB and XML values of the current row in the statement's native data info
  /// list, which the native side owns and allocates (iAllocated records from info onward). A value
  /// whose data does not follow inline in the row (data type other than 1, length above zero) is
  /// chained as external data; RowSetEXTDTACount counts those since the last Reset, and the row
  /// reader fetches them with SQLFetchLobsADONET.
  /// </summary>
  [SecuritySafeCritical]
  internal sealed unsafe class DB2DataInfoList
  {
    private const byte InlineData = 1;

    private readonly IntPtr m_hStmt;
    private db2UCDataInfoList* m_pDataInfoList;
    private uint m_rowSetEXTDTACount;

    internal DB2DataInfoList(IntPtr hStmt, db2UCDataInfoList* pDataInfoList)
    {
      m_hStmt = hStmt;
      m_pDataInfoList = pDataInfoList;
    }

    internal db2UCDataInfoList* DataInfoListPtr
    {
      set { m_pDataInfoList = value; }
    }

    internal uint RowSetEXTDTACount
    {
      get { return m_rowSetEXTDTACount; }
    }

    /// <summary>Empties the list for the next row, on the native side too.</summary>
    internal void Reset()
    {
      m_rowSetEXTDTACount = 0;
      UnsafeNativeMethods.DB232.SQLClearDataInfoListADONET(m_hStmt);
    }

    /// <summary>
    /// Takes the next record for column iCol. pBytes points at the record's 8-byte program
    /// reference, where the reader stores a locator.
    /// </summary>
    internal void Add(int iCol, byte dataType, int length, out byte* pBytes)
    {
      db2UCDataInfo* pInfo = NextRecord(iCol);
      pInfo->sourceInfo.uiMode = dataType;
      pInfo->sourceInfo.iSourceLength = length;
      if (length == 0)
      {
        pInfo->sourceInfo.bfFlags |= (uint)db2UCDataSourceInfoFlags.DB2_UC_DATASOURCEINFO_FLAG_ZERO_LENGTH;
      }
      else if (dataType != InlineData)
      {
        if (m_pDataInfoList->pLastExtDta == null)
          m_pDataInfoList->pFirstExtDta = pInfo;
        else
          m_pDataInfoList->pLastExtDta->pNextExtDta = pInfo;
        m_pDataInfoList->pLastExtDta = pInfo;
        m_rowSetEXTDTACount++;
      }
      pBytes = (byte*)&pInfo->sourceInfo.prgRef;
    }

    /// <summary>A null LOB or XML value still takes its record, so later columns stay aligned.</summary>
    internal void AddNullValue(int iCol)
    {
      db2UCDataInfo* pInfo = NextRecord(iCol);
      pInfo->sourceInfo.bfFlags |= (uint)db2UCDataSourceInfoFlags.DB2_UC_DATASOURCEINFO_FLAG_NULL_VALUE;
    }

    private db2UCDataInfo* NextRecord(int iCol)
    {
      if (m_pDataInfoList->iUsed >= m_pDataInfoList->iAllocated)
      {
        throw ADP.TraceException(new System.Data.DataException("iUsed = " + m_pDataInfoList->iUsed.ToString()));
      }
      db2UCDataInfo* pInfo = &m_pDataInfoList->info + m_pDataInfoList->iUsed;
      m_pDataInfoList->iUsed++;
      *pInfo = default(db2UCDataInfo);
      pInfo->sourceInfo.iCol = iCol;
      return pInfo;
    }
  }
}
