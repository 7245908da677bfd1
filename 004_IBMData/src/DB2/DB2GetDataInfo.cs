/*
 * Wraps a pointer to a native CLI_GETDATAINFO struct and puts its fields back to a start state
 * with Reset.
 */
using System.Data.Common;
using System.Security;

namespace IBM.Data.DB2 {
	internal sealed class DB2GetDataInfo {
    private unsafe CLI_GETDATAINFO* m_pGetDataInfo = null;

    /// <summary>
    /// The pointer is stored as given; Reset writes through it, so it must point to a live struct.
    /// </summary>
    unsafe internal DB2GetDataInfo (CLI_GETDATAINFO* pGetDataInfo)
    {
      this.GetDataInfoPtr = pGetDataInfo;
    }

    unsafe internal CLI_GETDATAINFO * GetDataInfoPtr
    {
      set {m_pGetDataInfo = value;}
    }
    // Reset the getdata struct
    unsafe internal void Reset()
    {
      m_pGetDataInfo->fState = 0;
      m_pGetDataInfo->iTotalBytes = 0;
      m_pGetDataInfo->iTotalBytesOut = 0;
      m_pGetDataInfo->iBytesProcessed = 0;
      m_pGetDataInfo->iBytesReturned = 0;
      // Row and column go to -1, unlike the other fields, which go to 0.
      m_pGetDataInfo->iRowGetData = -1;
      m_pGetDataInfo->iColGetData = -1;
      m_pGetDataInfo->iSourceCodePage = 0;
      m_pGetDataInfo->iTargetCodePage = 0;
      m_pGetDataInfo->cbNullTerminate = 0;
      m_pGetDataInfo->fCPConv = 0;
      m_pGetDataInfo->fHexConv = 0;
    }
	}
}
