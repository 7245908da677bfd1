namespace IBM.Data.DB2
{
  /// <summary>
  /// <b>Description:</b><br></br>
  /// A wrapper for the CSM_LOBPOSN C structure.
  /// This class has been added as the CLR does not know how to create
  /// arrays of structure pointers - of which CSM_LOBPOSN is one.
  /// </summary>

  internal sealed class DB2CsmLobPosnInfo
  {
    /// <summary>
    /// Flags for bfFlags: a CSM buffer, processed, and zero length.
    /// </summary>
    private const uint DB2UC_CCB_LOBPOSN_BUFFER_CSM       = 0x00000001;
    private const uint DB2UC_CCB_LOBPOSN_PROCESSED        = 0x00000002;
    private const uint DB2UC_CCB_LOBPOSN_ZERO_LENGTH      = 0x00000004;

    // Constructor for the class
    //
    //
    internal unsafe DB2CsmLobPosnInfo(CSM_LOBPOSN *pCsmLobPosn)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong  bitbucket = 0;

      if ( bTrace ) DB2Trace.PDEntry ( 446825109u ) ;

      CsmLobPosnInfoPtr = pCsmLobPosn;
      m_uiNumNonNullLobs = 0;
      m_iUsed = 0;

      if (bTrace) DB2Trace.PDExit (
                          446825109u,
                          0,
                          bitbucket ) ;

      return;
    }

    internal unsafe CSM_LOBPOSN* CsmLobPosnInfoPtr
    {
      set
      {
        m_pCsmLobPosn = value;
      }
      get
      {
        return m_pCsmLobPosn;
      }
    }

    // Reset the CSM_LOBPOSN array, internal counters..
    // This is done when the Reader/Binary/Stream/TextReader is cleaned up.
    internal void Reset()
    {
      m_iUsed = 0;
      m_uiNumNonNullLobs = 0;
    }

    //
    // Return how many lobs are present in the CSM_LOBPOSN
    //
    internal uint NumLobs
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong  bitbucket = 0;

        if ( bTrace ) DB2Trace.PDEntry1 (
                            446825113u,
                            3u,
                            0,
                            (object)m_uiNumNonNullLobs) ;
        
        if (bTrace) DB2Trace.PDExit (
                            446825113u,
                            0,
                            bitbucket ) ;
    
        return m_uiNumNonNullLobs;
      }
    }

    //
    // Add a Xml to the list of LOBS 
    //
    internal unsafe void AddXml( int column)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong  bitbucket = 0;

      if ( bTrace ) DB2Trace.PDEntry1 (
                          446825110u,
                          11u,
                          0,
                          column) ;

      // These write at m_iUsed with no bounds check, so the caller must make sure the native array
      // has room. Column numbers are stored 1-based.
      m_pCsmLobPosn[m_iUsed].iRow = 1;             // Xml is always on the first row
      m_pCsmLobPosn[m_iUsed].iColumn = (uint)(column + 1);
      m_pCsmLobPosn[m_iUsed].bfFlags = DB2UC_CCB_LOBPOSN_BUFFER_CSM;
      // m_uiNumNonNullLobs counts filled entries, while m_iUsed counts every entry used.
      m_uiNumNonNullLobs++;
      m_iUsed++;

      if (bTrace) DB2Trace.PDExit1 (
                          446825110u,
                          0,
                          bitbucket,
                          11u,
                          0,
                          (object)m_iUsed ) ;

      return;
    }

    //
    // Add a zero length Xml to the list of LOBS 
    //
    internal unsafe void AddZeroLenXml( int column)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong  bitbucket = 0;

      if ( bTrace ) DB2Trace.PDEntry1 (
                          446825111u,
                          11u,
                          0,
                          column) ;

      m_pCsmLobPosn[m_iUsed].iRow = 1;             // Xml is always on the first row
      m_pCsmLobPosn[m_iUsed].iColumn = (uint)(column + 1);
      // A zero-length value still counts as a non-null lob, and the ZERO_LENGTH flag tells it
      // apart.
      m_pCsmLobPosn[m_iUsed].bfFlags = DB2UC_CCB_LOBPOSN_BUFFER_CSM | DB2UC_CCB_LOBPOSN_ZERO_LENGTH;
      m_uiNumNonNullLobs++;
      m_iUsed++;

      if (bTrace) DB2Trace.PDExit1 (
                          446825111u,
                          0,
                          bitbucket,
                          11u,
                          0,
                          (object)m_iUsed ) ;

      return;
    }

    // AddNullXml - add a Null Xml to the Lob list
    internal unsafe void AddNullXml( int column )
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong  bitbucket = 0;

      if ( bTrace ) DB2Trace.PDEntry1 (
                          446825112u,
                          11u,
                          0,
                          column) ;
      
      m_pCsmLobPosn[m_iUsed].iRow = 1;                // Xml is always row 1
      m_pCsmLobPosn[m_iUsed].iColumn = (uint)( column + 1);  // Xml column # is origColumn+1
      // A null takes up an entry slot but is not counted by NumLobs.
      m_pCsmLobPosn[m_iUsed].bfFlags = 0;             // Nulls are noted in the indicator var
      m_iUsed++;

      if (bTrace) DB2Trace.PDExit1 (
                          446825112u,
                          0,
                          bitbucket,
                          11u,
                          0,
                          (object)m_iUsed ) ;

      return;
    }

    //
    // Variables
    //
    internal unsafe CSM_LOBPOSN* m_pCsmLobPosn = null;
    private uint m_uiNumNonNullLobs = 0;
    private int m_iUsed = 0;
  }
}
