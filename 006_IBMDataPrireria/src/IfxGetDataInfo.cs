namespace IBM.Data.Prireria
{
  ///<summary> 
  ///class <B>IfxGetDataInfo</B> - wrapper class for
  ///the CLI getdata structure. Typemaps source to
  ///target dotnet types as per Section 2.8 of the
  ///DB2.NET Design Guide.  Handles alignment issues 
  ///during typemaps to machine types.
  ///</summary>
  internal sealed class IfxGetDataInfo
  {
    private unsafe CLI_GETDATAINFO *m_pGetDataInfo = null;


    internal unsafe IfxGetDataInfo(CLI_GETDATAINFO* pGetDataInfo)
    {
      GetDataInfoPtr = pGetDataInfo;
    }

    /// <summary>
    /// Pointer to outputBuffer structure set by application
    /// </summary>
    internal unsafe CLI_GETDATAINFO* GetDataInfoPtr
    {
      set { m_pGetDataInfo = value; }
    }

    /// <summary>
    /// resets all of the CLI_GETDATAINFO fields so that we can call
    /// SQLGetData again without it returning the SQLSTATE for a concurrent
    /// CLI call (i.e. 21504 - attempted concurrent operation)
    /// </summary>
    internal unsafe void Reset()
    {
      m_pGetDataInfo->fState = 0;
      m_pGetDataInfo->iTotalBytes = 0;
      m_pGetDataInfo->iTotalBytesOut = 0;
      m_pGetDataInfo->iBytesProcessed = 0;
      m_pGetDataInfo->iBytesReturned = 0;
      // -1 marks that no row or column is in progress. The other counters and flags return to
      // zero.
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
