//
//    DB2Buffer
//        represents a result set buffer returned from the server
//
using System;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  //////////////////////////////////////////////////////////////////////////
  // DB2Buffer
  //
  //////////////////////////////////////////////////////////////////////////
  sealed internal partial class DB2DataBuffer
  {                        
    /// <summary>
    /// Binds the buffer to the command's statement handle and fills the type-dispatch table that
    /// ReadData uses.
    /// </summary>
    internal DB2DataBuffer (DB2Command command)
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if (bPDTraceOn)
        DB2Trace.PDEntry( 446824668 );
      
      m_command = command;
      m_hStmt = command.GetStatementHandle();

      // The slot numbers are DDtype values with the nullable bit cleared. Types that must never
      // reach this level map to ReadInvalid, so they throw UnknownDB2Type instead of misreading
      // the buffer.
      m_ReadMethodList[ 0 ]    = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 1 ]    = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 2 ]    = new ReadDataSpecific(this.ReadInt32BE);
      m_ReadMethodList[ 4 ]    = new ReadDataSpecific(this.ReadInt32LE);
      m_ReadMethodList[ 6 ]    = new ReadDataSpecific(this.ReadInt16BE);
      m_ReadMethodList[ 8 ]    = new ReadDataSpecific(this.ReadInt16LE);
      m_ReadMethodList[ 10 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 12 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 14 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 16 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 18 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 20 ]   = new ReadDataSpecific(this.ReadDouble370);
      m_ReadMethodList[ 22 ]   = new ReadDataSpecific(this.ReadDoubleIEEEBE);
      m_ReadMethodList[ 24 ]   = new ReadDataSpecific(this.ReadDoubleIEEELE);
      m_ReadMethodList[ 26 ]   = new ReadDataSpecific(this.ReadSingle370);
      m_ReadMethodList[ 28 ]   = new ReadDataSpecific(this.ReadSingleIEEEBE);
      m_ReadMethodList[ 30 ]   = new ReadDataSpecific(this.ReadSingleIEEELE);
      m_ReadMethodList[ 32 ]   = new ReadDataSpecific(this.ReadPackedDecimal);       // Packed decimal
      // This slot is out of numeric order but is still an even DDtype slot inside the 122-entry
      // table.
      m_ReadMethodList[ 116 ]  = new ReadDataSpecific(this.ReadDecimalFloat);        // IEEE decimal float library datatype
      m_ReadMethodList[ 34 ]   = new ReadDataSpecific(this.ReadZonedDecimal);        // Zoned decimal
      m_ReadMethodList[ 36 ]   = new ReadDataSpecific(this.ReadZoned2Decimal);       // Zoned decimal
      m_ReadMethodList[ 38 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 40 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 42 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 43 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 44 ]   = new ReadDataSpecific(this.ReadInt64BE);
      m_ReadMethodList[ 46 ]   = new ReadDataSpecific(this.ReadInt64LE);
      m_ReadMethodList[ 48 ]   = new ReadDataSpecific(this.ReadBlobLocator);
      m_ReadMethodList[ 50 ]   = new ReadDataSpecific(this.ReadClobLocator);
      m_ReadMethodList[ 52 ]   = new ReadDataSpecific(this.ReadDbClobLocator);
      m_ReadMethodList[ 54 ]   = new ReadDataSpecific(this.ReadRowId);
      m_ReadMethodList[ 56 ]   = new ReadDataSpecific(this.ReadDate);
      m_ReadMethodList[ 58 ]   = new ReadDataSpecific(this.ReadTime);
      m_ReadMethodList[ 60 ]   = new ReadDataSpecific(this.ReadTimestamp);
      m_ReadMethodList[ 62 ]   = new ReadDataSpecific(this.ReadFixedBinary);
      m_ReadMethodList[ 64 ]   = new ReadDataSpecific(this.ReadVarBinary);
      m_ReadMethodList[ 66 ]   = new ReadDataSpecific(this.ReadVarBinary);
      m_ReadMethodList[ 68 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 70 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 72 ]   = new ReadDataSpecific(this.ReadFixedChar);
      m_ReadMethodList[ 74 ]   = new ReadDataSpecific(this.ReadVarChar);
      m_ReadMethodList[ 76 ]   = new ReadDataSpecific(this.ReadVarChar);
      m_ReadMethodList[ 78 ]   = new ReadDataSpecific(this.ReadFixedGraphic);
      m_ReadMethodList[ 80 ]   = new ReadDataSpecific(this.ReadVarGraphic);
      m_ReadMethodList[ 82 ]   = new ReadDataSpecific(this.ReadVarGraphic);
      m_ReadMethodList[ 84 ]   = new ReadDataSpecific(this.ReadFixedChar);
      m_ReadMethodList[ 86 ]   = new ReadDataSpecific(this.ReadVarChar);
      m_ReadMethodList[ 88 ]   = new ReadDataSpecific(this.ReadVarChar);
      m_ReadMethodList[ 90 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 92 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 94 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 96 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 98 ]   = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 100 ]  = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 102 ]  = new ReadDataSpecific(this.ReadLobOrXml);
      m_ReadMethodList[ 104 ]  = new ReadDataSpecific(this.ReadLobOrXml);
      m_ReadMethodList[ 106 ]  = new ReadDataSpecific(this.ReadLobOrXml);
      m_ReadMethodList[ 108 ]  = new ReadDataSpecific(this.ReadLobOrXml);
      m_ReadMethodList[ 110 ]  = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 112 ]  = new ReadDataSpecific(this.ReadInvalid);
      m_ReadMethodList[ 114 ]  = new ReadDataSpecific(this.ReadLobOrXml);
      m_ReadMethodList[ 118 ]  = new ReadDataSpecific(this.ReadFixedBinary);
      m_ReadMethodList[ 120 ]  = new ReadDataSpecific(this.ReadVarBinary);

      if (bPDTraceOn)
        DB2Trace.PDExit( 446824668, 0, trace );

    }

    // constants for client conversion buffers
    private const int CLIENT_CONV_SMALL_SCRATCH_SIZE  = 256;
    private const int CLIENT_CONV_BIG_SCRATCH_SIZE    = 65536;
    private const uint DRDA_TYPDEFNAM_INTEL           = 2;
    private const uint DRDA_TYPDEFNAM_IEEE            = 3;

    // fetch parameters to be passed to db2
    unsafe private DB2FetchScrollParameters m_fetchParams;

    // handle to row buffer
    private IntPtr m_hRow;

    // buffer length in bytes
    private int m_iBytesLeft = 0;

    // pointer to the data buffer
    unsafe byte* m_pDataBuffer = null;

    // This DD specifies the columns in m_pBuffer
    //  It is allocated by db2
    //  It is blank when a DB2DataBuffer object becomes the output
    //  from a statement
    internal DB2DataDescriptor m_outputDD = null;
    private DB2DataDescriptor m_insertedRowsDD = null;
    private bool m_bInsertedRowsDDIsComplete = false;
    // Reference to command which created this data buffer
    private DB2Command m_command = null;

    // Handle to statement in use
    private IntPtr m_hStmt = IntPtr.Zero;

    // ADO.NET client-side conversion control block pointer
    unsafe private Sqlocvcbx* m_pConvCB = null;

    // Conversion scratch buffers: small and large buffers
    unsafe byte* m_pScratchBuffer = null;
    unsafe byte* m_pScratch2Buffer = null;
    unsafe byte* m_pBigScratchBuffer = null;

    // GetData related structures
    // ADO.NET GetData() info structure
    DB2GetDataInfo              m_getDataInfo = null;
    // Locator support for GetData() overflow
    DB2LocatorInfo              m_locatorInfo = null;
    // GetData column mask
    DB2GetDataColumnMask        m_getDataColMask = null;
    // DataInfoList structure
    DB2DataInfoList  m_dataInfoList = null;

    // This variable indicates if a fetch has been issued becore for a scrollable cursor (scrolling has not yet begun)
    bool m_haveFetched = false;
    // Indicates the cursor is pointing before the first row
    bool m_BOF = true;

    // Indicates the cursor is pointing after the last row
    bool m_EOF = false;

    // Indicates if the row is deleted
    bool m_isDeletedRow = false;

    // Indicates if the row is added
    bool m_isAddedRow = false;

    // Indicates the cursor name
    string m_cursorName = null;

    // Indicates the cursor type
    DB2CursorType m_cursorType = DB2CursorType.ForwardOnly;

    // Indicates the number of rows read successfully
    int m_numRowsRead = 0;

    // Indicates the number of rows to fetch
    int m_rowsetSize = 1;

    /// <summary>
    /// Reads one column value from the current data buffer position into the wrapper and advances
    /// past it.
    /// </summary>
    delegate void ReadDataSpecific(DB2DataWrapper dataWrapper, DDEntry ddEntry);

    /// <summary>
    /// Indexed by DDtype with the low (nullable) bit cleared, so only even slots up to 120 are
    /// filled. An unfilled slot is null, and invoking it throws NullReferenceException.
    /// </summary>
    ReadDataSpecific[] m_ReadMethodList = new ReadDataSpecific[122];

    internal IntPtr CurrentRowHandle
    {
      get {return m_hRow;}
    }

    internal bool IsBOF () { return m_BOF;}

    // Column Information
    //
    unsafe internal bool Fetch ()
    {
      bool bRetVal = false;

      DB232.RETCODE cliRetCode;

      // call Fetch from db2 client package

      CLI_GETDATAINFO* pDB2GetDataInfo = null;
      CLIENT_LOCATOR_INFO* pDB2LocatorInfo = null;
      CLI_COLUMNMASK* pDB2ColumnMask = null;
      db2UCDataInfoList* pDB2DataInfoList = null;

      cliRetCode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchADONET(m_hStmt, out pDB2GetDataInfo, out pDB2LocatorInfo, out pDB2ColumnMask, out pDB2DataInfoList, out m_pConvCB, out m_pScratchBuffer, out m_pBigScratchBuffer, out m_iBytesLeft, out m_pDataBuffer);


      // success with info, return status of operation and
      //  error/warning information
      if (cliRetCode == DB232.RETCODE.SUCCESS)
      {
        bRetVal = true;
      }
      else if (cliRetCode == DB232.RETCODE.SUCCESS_WITH_INFO)
      {
        bRetVal = true;
        m_command.Connection.HandleErrorNoThrow (m_hStmt, DB232.SQL_HANDLE.STMT, cliRetCode);
      }

      // tolerated errors (e.g. DRDA-TOLERATED-ERROR-TO-FETCH-PAST-EOC)
      //   e.g. code 20237 "Scrolling not allowed on non-scrollable cursor or is not valid when the plan or package was bound with NOFOR."
      else if (cliRetCode == DB232.RETCODE.TOLERATED_ERROR)
      {
        // handle tolerated errors
        if (m_command.Connection.infoMessageEventHandler != null)
        {
          DB2ErrorCollection errors;
          errors = DB232.GetDiagErrors( m_hStmt, DB232.SQL_HANDLE.STMT, cliRetCode );
          m_command.Connection.OnInfoMessage( new DB2InfoMessageEventArgs( errors ) );
        }
        // set cliRetCode to NO_DATA after processing of tolerated error,
        // so that control will flow to standard NO_DATA return handling
        cliRetCode = DB232.RETCODE.NO_DATA;
      }

      // handle errors
      else if (cliRetCode != DB232.RETCODE.NO_DATA)
      {
        m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, cliRetCode);
      }

      // after each fetch, create a new DB2 buffer object to contain
      //  the most recent results from the server
      // buffer length is the length in bytes of the row data in the
      //  buffer (db2 client initializes this variable)

      if (bRetVal)
      {
        // initialize get data info structure
        if ( m_getDataInfo == null )
          m_getDataInfo = new DB2GetDataInfo ( pDB2GetDataInfo );
        else
          m_getDataInfo.GetDataInfoPtr = pDB2GetDataInfo;

        // initialize locator info structure
        if ( m_locatorInfo == null )
          m_locatorInfo = new DB2LocatorInfo ( pDB2LocatorInfo );
        else
          m_locatorInfo.LocatorInfoPtr = pDB2LocatorInfo;

        // initialize column mask structure
        if (m_getDataColMask == null)
          m_getDataColMask = new DB2GetDataColumnMask(pDB2ColumnMask);
        else
          m_getDataColMask.GetDataColMaskPtr = pDB2ColumnMask;

        // initialize data info list structure
        if ( m_dataInfoList == null )
          m_dataInfoList = new DB2DataInfoList (m_hStmt, pDB2DataInfoList);
        else
          m_dataInfoList.DataInfoListPtr = pDB2DataInfoList;

        // initialize column descriptors
        // (could be stored per batch rather than per row if profiling shows this to be a bottleneck)

        IntPtr pUnlatchToken = IntPtr.Zero;

        // The statement is latched while its descriptors are read. The finally block releases the
        // latch even if building the descriptor throws.
        try
        {
          IntPtr pDD = IntPtr.Zero;
          IntPtr ippIDD = IntPtr.Zero;
          IntPtr pIRDD = IntPtr.Zero;
          IntPtr pCursorName = IntPtr.Zero;

          short iRC = UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET (m_hStmt, 1, out pUnlatchToken, out pDD, out ippIDD, out pIRDD, out pCursorName);

          // A missing descriptor or a nonzero return code turns the fetch into a failure even
          // though rows arrived.
          if (pDD != IntPtr.Zero && iRC == 0)
            m_outputDD = new DB2DataDescriptor (pDD);
          else
            bRetVal = false;
          if (pCursorName != IntPtr.Zero)
            m_cursorName = Marshal.PtrToStringAnsi(pCursorName);
        }
        finally
        {
          if (pUnlatchToken != IntPtr.Zero)
            UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(pUnlatchToken);
        }
      }

      // if there is a calling reader (as opposed to a rowset),
      //  and this is the first fetch on the buffer, set BOF to false
      if (m_BOF)
      {
        if (bRetVal)
          m_BOF = false;
      }

      // set value to return to caller
      return bRetVal;

    }  // Fetch

    internal int RowSetSize
    {
      get {return m_rowsetSize;}
    }

    /// <summary>
    /// True once as many rows have been consumed by GetRowData as the rowset size requested.
    /// </summary>
    internal bool EndOfRowset()
    {
      return m_rowsetSize == m_numRowsRead;
    }

    internal bool IsDeletedRow
    {
      get {return m_isDeletedRow;}
      set {m_isDeletedRow = value;}
    }

    internal bool IsAddedRow
    {
      get {return m_isAddedRow;}
    }

    internal DB2DataDescriptor InsertedRowsDD
    {
      get {return m_insertedRowsDD;}
    }

    internal DB2CursorType CursorType
    {
      set {m_cursorType = value;}
    }

    internal string CursorName
    {
      get {return m_cursorName;}
    }

    /// <summary>
    /// Chooses FetchScroll First while still before the first row, and Relative 0 afterwards. Both
    /// use the current rowset size.
    /// </summary>
    internal bool FetchNext()
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if(bPDTraceOn)
        DB2Trace.PDEntry( 446825169 );

      try
      {
        // Fetch next depends on the current state
        //
        // if the previous call was a successful fetch, do the next fetch
        //
        // if the previous call was an unsuccessful fetch (and
        // this is a scrollable cursor), back up to the FIRST row
        //
        if (!m_BOF)
        {
          // FetchNext used the same code path as FetchRelative(1) because
          // the conditions controlling these fetch methods are similar and
          // some of them cancel each other out (i.e. they are not needed).
          // The main difference is the call to the native FetchScroll()
          // will pass a BOF flag. Therefore, we don't need the FetchNext()
          // function at all.
          return FetchScroll( FetchType.Relative, 0, m_rowsetSize );
        }
        else
        {
          return FetchScroll( FetchType.First, 0, m_rowsetSize );
        }
      }
      finally
      {
        if(bPDTraceOn)
          DB2Trace.PDExit( 446825169, 0, trace );
      }

    }

    /// <summary>
    /// The offsets are in rows and scale with the rowset size. With a rowset size of 10, the offset
    /// is -20 normally and -19 after the end of data was reached.
    /// </summary>
    internal bool FetchPrevious()
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if(bPDTraceOn)
        DB2Trace.PDEntry( 446825170 );

      try
      {
        // Fetch previous depends on the current state
        //
        // if the previous call was a successful fetch, back the row
        // up 2 positions to get the prior row
        //
        // if the previous call was an unsuccessful fetch, back the row
        // up 1 position to get back to the last row
        //
        if (!m_EOF)
        {
          return FetchScroll( FetchType.Relative, -2*m_rowsetSize, m_rowsetSize );
        }
        else
        {
          return FetchScroll( FetchType.Relative, ((-2)*m_rowsetSize) + 1, m_rowsetSize );
        }
      }
      finally
      {
        if(bPDTraceOn)
          DB2Trace.PDExit( 446825170, 0, trace );
      }

    }

    /// <summary>
    /// The offset is reduced by one before FetchScroll, except for a negative offset after end of
    /// data. Offset 3 passes 2. Offset -3 passes -4, or -3 at EOF.
    /// </summary>
    internal bool FetchRelative(long offset)
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if(bPDTraceOn)
        DB2Trace.PDEntry( 446825171 );

      try
      {
        if (offset < 0)
        {
          // If the previous call was a successful fetch, back the row
          // up 'N' rows + 1 to get the prior row
          //
          // if the previous call was an unsuccessful fetch, back the row
          // up 'N' positions to get back to the last row
          //
          if (!m_EOF)
            return FetchScroll( FetchType.Relative, offset - 1, m_rowsetSize );
          else
            return FetchScroll( FetchType.Relative, offset, m_rowsetSize );
        }
        else
        {
          // Used the FetchNext algorithm here.
          // The reason we back the row up (offset - 1) is so the RetCode value
          // is returned to the FetchNext() call in only 1 place inside
          // FetchScroll()
          return FetchScroll( FetchType.Relative, offset - 1, m_rowsetSize );
        }
      }
      finally
      {
        if(bPDTraceOn)
          DB2Trace.PDExit( 446825171, 0, trace );
      }

    }

    // This function is similar to FetchRelative(), except this funciton
    // supports dynamic cursors. Instead of backing the row up n from where
    // it currently is, this function relies on the engine (where the cursor
    // is declared as dynamic) to figure out where the n row is from the current
    // cursor position, or from BOF, or from EOF.
    internal bool FetchRelativeDynamic(long offset)
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if(bPDTraceOn)
        DB2Trace.PDEntry( 446825172 );

      try
      {
        // Get the number of rows to back (handle idiosyncracies about 1-based vs.
        // 0-based row management).
        if (offset < 0)
        {
          // If the previous call was a successful fetch, back the row
          // up 'N' rows + 1 to get the prior row
          //
          // if the previous call was an unsuccessful fetch, back the row
          // up 'N' positions to get back to the last row
          //
          if (!m_EOF)
            return FetchScroll( FetchType.Relative, offset - 1, m_rowsetSize );

          // At EOF the cursor already sits one past the last row, so the extra step back is not
          // applied.
          return FetchScroll( FetchType.Relative, offset, m_rowsetSize );
        }

        // First and Relative(1) fetch the same row for dynamic cursors (result is: first row)
        // since there is nothing to be relative to.
        if (m_BOF && m_haveFetched)
          return FetchScroll( FetchType.Relative, offset, m_rowsetSize );

        // Going forward, we have to adust the offset to always fetch what the user expects.
        // Typically, by backing the cursor up 1 row and fetching the next row (i.e. the
        // requested row within the count passed to this function). Note that the offset
        // is always an offset from the front of the cursor, not the current row within
        // the cursor).
        return FetchScroll( FetchType.Relative, offset - 1, m_rowsetSize );
      }
      finally
      {
        if(bPDTraceOn)
          DB2Trace.PDExit( 446825172, 0, trace );
      }

    }

    /// <summary>
    /// Clears every native pointer so that nothing from the previous result is read before the next
    /// Fetch fills them again. It then rebuilds the scroll parameters, and iSize tells the native
    /// side the size of the structure passed.
    /// </summary>
    unsafe internal void Reset (bool scrollable, bool skipDeleted)
    {
      m_pConvCB = null;
      m_pScratchBuffer = null;
      m_pScratch2Buffer = null;
      m_pBigScratchBuffer = null;
      m_pDataBuffer = null;
      m_iBytesLeft  = 0;

      m_outputDD = null;
      m_bInsertedRowsDDIsComplete = false;
      m_insertedRowsDD = null;
      m_fetchParams.fetchInfo.Initialize(scrollable);
      m_fetchParams.iSize = sizeof(DB2FetchScrollParameters);
      m_fetchParams.hStmt = m_hStmt;
      m_fetchParams.bSkipDeleted  = (byte)(skipDeleted ? 1 : 0);
    }

    /// <summary>
    /// Absolute positions are shifted by one, so page offset 1 passes 0. The new rowset size stays
    /// in effect for later FetchNext, FetchPrevious and FetchRelative calls.
    /// </summary>
    internal bool FetchPage(long offset, int numRows)
    {
      // Always set m_rowsetSize which is equal to rowsetSize passed in while other
      // FetchScroll parameters are only necessary for Command Behavior of KeyInfo.
      m_rowsetSize = numRows;
      return FetchScroll( FetchType.Absolute, offset - 1, numRows );
    }

    /// <summary>
    /// Fetches and then walks past whole rows without decoding them, leaving the buffer at row
    /// startRow. rowsRead starts at 1 because Fetch has already positioned on the first row. The
    /// loop therefore consumes startRow-1 rows.
    /// </summary>
    unsafe internal bool SkipRowData ( int startRow )
    {
      bool bPDTraceOn = DB2Trace.IsTraceOn();
      ulong trace = 0;
      if(bPDTraceOn)
        DB2Trace.PDEntry( 446825516 );
      // number of rows read from the beginning of the result set
      int rowsRead = 1;

      // set value to return to caller
      bool bRetVal = Fetch();

      if (bRetVal)
      {
        for(;rowsRead!=startRow; rowsRead++)
        {
          // each row consists of row marker and column data
          // call ADO.NET version of get first buffer, which returns a bool
          // in this case
          //
          if ( m_iBytesLeft == 0 )
          {
            if ( !GetFirstDataBuffer() )
            {
              // Abort...
              bRetVal = false;
              break;
            }
          }

          // consume the row marker (if any) and return the next one
          if ( GetSByte() >= 0 )
          {
            // there's no SQLCA, so fabricate booleans for these values...
            // Need to call ParseSqlca here as the ADO.NET okenizer doesn't
            // handle the SQLDA.  Also the SQLCA needs to be passed so SQLCODE
            // can be processed.
            if (!ParseSqlca ( ))
            {
              // Abort...
              bRetVal = false;
              break;
            }
          }
          // A negative row marker means no row follows, so the skip stops with false.
          if (GetSByte() < 0)
          {
            bRetVal = false;
            break;
          }

          // get each column in the row

          int iList = m_outputDD.numVals;

          for (int iCol = 0; iCol < iList; iCol++)
          {
            DDEntry pCurDE = m_outputDD [ iCol ];
            ushort DDtype = pCurDE.DDtype;

            // For nullable columns a negative indicator byte means NULL, and no data bytes follow
            // it.
            if ( ( DDtype & 0x0001 ) != 0)
            {
              if ( GetSByte() < 0 )
              {
                // Null is indicated, read next column
                continue;
              }
            }

            int iCopyLength;

            switch ((DDTypes)(pCurDE.DDtype & 0xfffe))
            {
              // Integer data
              case DDTypes.SQLDD_INT4_BE:
              case DDTypes.SQLDD_INT4_LE:
                iCopyLength = 4;
                break;
              case DDTypes.SQLDD_INT2_BE:
              case DDTypes.SQLDD_INT2_LE:
                iCopyLength = 2;
                break;

              // Floating point data
              case DDTypes.SQLDD_FLT8_370:
              case DDTypes.SQLDD_FLT8_IEEE_BE:
              case DDTypes.SQLDD_FLT8_IEEE_LE:
                iCopyLength = 8;
                break;
              case DDTypes.SQLDD_FLT4_370:
              case DDTypes.SQLDD_FLT4_IEEE_BE:
              case DDTypes.SQLDD_FLT4_IEEE_LE:
                iCopyLength = 4;
                break;
              case DDTypes.SQLDD_INT8_BE:
              case DDTypes.SQLDD_INT8_LE:
                iCopyLength = 8;
                break;

              // Locator strings
              case DDTypes.SQLDD_LOBBLOC:
              case DDTypes.SQLDD_LOBCLOC:
              case DDTypes.SQLDD_LOBCDBCSLOC:
                iCopyLength = 4;
                break;

              // LOB and XML data
              case DDTypes.SQLDD_LOBBYTES:
              case DDTypes.SQLDD_LOBCSBCS:
              case DDTypes.SQLDD_LOBCDBCS:
              case DDTypes.SQLDD_LOBCMIXED:
              case DDTypes.SQLDD_XMLSTR_EXTENC:
                // get the indicator (normal 4 byte length or extended 8 byte length)
                if (pCurDE.DDExtDtaLenSize == 9)
                {
                  byte indicator = GetByte ( );
                  long dL = GetInt64BE();
                  // Lengths above Int32.MaxValue cannot be skipped with int arithmetic, so they
                  // throw.
                  if ( dL > Int32.MaxValue )
                    throw ADP.TraceException( new System.Data.DataException ( "iDataLength = " + dL ) );
                  if ( indicator == 1 )
                    iCopyLength = (int) dL;
                  else if ( indicator == 3 )
                    iCopyLength = 8;
                  else
                    iCopyLength = 0;
                }
                else
                  iCopyLength = pCurDE.DDExtDtaLenSize;

                break;

              // Datetime
              case DDTypes.SQLDD_DATE:
                iCopyLength = 10;
                break;
              case DDTypes.SQLDD_TIME:
                iCopyLength = 8;
                break;
              case DDTypes.SQLDD_TIMESTAMP:
                iCopyLength = 26;
                break;

              // Decimal
              case DDTypes.SQLDD_DECIMAL:
              case DDTypes.SQLDD_ZONED:
              case DDTypes.SQLDD_ZONED2:
                // The precision is taken from byte 2 of DDlen in memory order. Packed decimal
                // takes precision/2+1 bytes, zoned forms take one byte per digit.
                fixed( uint *pCurLen = &pCurDE.DDlen)
                {
                  byte *pLen = (byte *) pCurLen;
                  iCopyLength = *(pLen + 2);
                }
                if ((DDTypes)(pCurDE.DDtype & 0xfffe) == DDTypes.SQLDD_DECIMAL)
                  iCopyLength = (iCopyLength / 2) + 1;
                break;

              // Fixed length data
              case DDTypes.SQLDD_FBYTES:
              case DDTypes.SQLDD_FCSBCS:
              case DDTypes.SQLDD_FCDBCS:
              case DDTypes.SQLDD_FCMIXED:
                iCopyLength = (int)pCurDE.DDlen;
                break;

              // Variable length data (also handle rowid here)
              case DDTypes.SQLDD_ROWID:
              case DDTypes.SQLDD_VBYTES:
              case DDTypes.SQLDD_LVBYTES:
              case DDTypes.SQLDD_VCSBCS:
              case DDTypes.SQLDD_LVCSBCS:
              case DDTypes.SQLDD_VCMIXED:
              case DDTypes.SQLDD_LVCMIXED:
              {
                // get the 2-byte length
                iCopyLength =GetInt16BE();
                break;
              }
              case DDTypes.SQLDD_VCDBCS:
              case DDTypes.SQLDD_LVCDBCS:
              {
                // get the 2-byte DBCS char length
                iCopyLength= GetInt16BE()*2;
                break;
              }
              // exceptional cases which should not be returned to this level
              case DDTypes.SQLDD_INVALID:
              case DDTypes.SQLDD_INVALID2:
              case DDTypes.SQLDD_NINT4_BE:
              case DDTypes.SQLDD_NINT4_LE:
              case DDTypes.SQLDD_NINT2_BE:
              case DDTypes.SQLDD_NINT2_LE:
              case DDTypes.SQLDD_NINT1_BE:
              case DDTypes.SQLDD_INT1_LE:
              case DDTypes.SQLDD_NINT1_LE:
              case DDTypes.SQLDD_FLT16_370:
              case DDTypes.SQLDD_NFLT16_370:
              case DDTypes.SQLDD_FLT16_IEEE_BE:
              case DDTypes.SQLDD_NFLT16_IEEE_BE:
              case DDTypes.SQLDD_FLT16_IEEE_LE:
              case DDTypes.SQLDD_NFLT16_IEEE_LE:
              case DDTypes.SQLDD_NFLT8_370:
              case DDTypes.SQLDD_NFLT8_IEEE_BE:
              case DDTypes.SQLDD_NFLT8_IEEE_LE:
              case DDTypes.SQLDD_NFLT4_370:
              case DDTypes.SQLDD_NFLT4_IEEE_BE:
              case DDTypes.SQLDD_NFLT4_IEEE_LE:
              case DDTypes.SQLDD_NDECIMAL:
              case DDTypes.SQLDD_NZONED:
              case DDTypes.SQLDD_NZONED2:
              case DDTypes.SQLDD_NNUMCHAR:
              case DDTypes.SQLDD_RSETLOC_BE:
              case DDTypes.SQLDD_NRSETLOC_BE:
              case DDTypes.SQLDD_RSETLOC_LE:
              case DDTypes.SQLDD_NRSETLOC_LE:
              case DDTypes.SQLDD_NINT8_BE:
              case DDTypes.SQLDD_NINT8_LE:
              case DDTypes.SQLDD_NLOBBLOC:
              case DDTypes.SQLDD_NLOBCLOC:
              case DDTypes.SQLDD_NLOBCDBCSLOC:
              case DDTypes.SQLDD_NROWID:
              case DDTypes.SQLDD_NDATE:
              case DDTypes.SQLDD_NTIME:
              case DDTypes.SQLDD_NTIMESTAMP:
              case DDTypes.SQLDD_NFBYTES:
              case DDTypes.SQLDD_NVBYTES:
              case DDTypes.SQLDD_NLVBYTES:
              case DDTypes.SQLDD_NNTBYTES:
              case DDTypes.SQLDD_NTSBCS:
              case DDTypes.SQLDD_NNTSBCS:
              case DDTypes.SQLDD_NFCSBCS:
              case DDTypes.SQLDD_NVCSBCS:
              case DDTypes.SQLDD_NLVCSBCS:
              case DDTypes.SQLDD_NFCDBCS:
              case DDTypes.SQLDD_NVCDBCS:
              case DDTypes.SQLDD_NLVCDBCS:
              case DDTypes.SQLDD_NFCMIXED:
              case DDTypes.SQLDD_NVCMIXED:
              case DDTypes.SQLDD_NLVCMIXED:
              case DDTypes.SQLDD_NNTMIXED:
              case DDTypes.SQLDD_PASLSBYTES:
              case DDTypes.SQLDD_NPASLSBYTES:
              case DDTypes.SQLDD_PASLSSBCS:
              case DDTypes.SQLDD_NPASLSSBCS:
              case DDTypes.SQLDD_PASLSMIXED:
              case DDTypes.SQLDD_NPASLSMIXED:
              case DDTypes.SQLDD_SBCSDLINK:
              case DDTypes.SQLDD_NSBCSDLINK:
              case DDTypes.SQLDD_MIXEDDLINK:
              case DDTypes.SQLDD_NMIXEDDLINK:
              case DDTypes.SQLDD_NLOBBYTES:
              case DDTypes.SQLDD_NLOBCSBCS:
              case DDTypes.SQLDD_NLOBCDBCS:
              case DDTypes.SQLDD_NLOBCMIXED:
              case DDTypes.SQLDD_NBOOL:
              case DDTypes.SQLDD_XMLSTR_INTENC:
              case DDTypes.SQLDD_NXMLSTR_INTENC:
              // Any type not handled above throws, because its byte length is unknown and skipping
              // it would misalign every column after it.
              default:
                throw ODC.UnknownDB2Type(DB2DataDescriptor.DDTypeToDB2Type(pCurDE.DDtype));
            }

            if (m_iBytesLeft >= iCopyLength)
            {
              // All we need to do here is adjust - increment - the m_pDataBuffer pointer to where the next
              // column's data begins. The comment below was invalid - the m_pBuffer sbyte pointer is no longer use.
              //
              // fast out if we have all the data in the buffer, ignore column info
              // this support is aggressive in that it assumes column sizing based on clear buffer alignment
              // - m_pBuffer is guaranteed to be valid here but may be NULL
              IncrementDataBuffer(iCopyLength);
            }
            else
            {
              // A column can span buffers. Whatever remains in the current buffer is consumed, the
              // next buffer is requested, and this repeats until the rest of the column fits.
              bool bCopied = false;
              while (!bCopied)
              {
                // complete/continue buffer read and other status processing
                if (m_iBytesLeft < iCopyLength)
                {
                  // we do not have it all, copy what we can into receiving buffer
                  iCopyLength -= m_iBytesLeft;
                  // adjust m_pDataBuffer pointer to where the next column begins in m_pBuffer.
                  IncrementDataBuffer(m_iBytesLeft);
                  // get next data buffer
                  GetNextDataBuffer();
                  // The comment below isn't correct - what actually happens in SQLGetNextDataBufferADONET is
                  // m_pDataBuffer will either be set to NULL, in which case the module ABENDS - if successful the
                  // m_pDataBuffer will be the next row in the m_pBuffer buffer.
                }
                else
                {
                  // we have it, copy it into receiving buffer
                  IncrementDataBuffer(iCopyLength);
                  // all done!
                  bCopied = true;
                } // we have it
              }// while not copied
            } // we complete, append as much as possible or copy from buffer
          }
      }
      }// for each row retrievd from the server

      if(bPDTraceOn)
        DB2Trace.PDExit1( 446825516, 0, trace, 32, 0, bRetVal );
      return bRetVal;
    }
    // GetRowData function is called after Fetch
    //                         and returns whole row data in each enumerator

    // IncrementDataBuffer maintains the ADO.NET tokenizer by tracking how much
    // data has been copied from the buffer.
    private unsafe void IncrementDataBuffer(int iBytes)
    {
      m_pDataBuffer += iBytes;
      m_iBytesLeft -= iBytes;
    } // IncrementDataBuffer

    /// <summary>
    /// Starts at a new row block. It returns false on no data or a tolerated error, and hands every
    /// other failure to HandleError.
    /// </summary>
    unsafe private bool GetFirstDataBuffer ( )
    {
      bool bRetVal = true;
      m_pDataBuffer = null;
      m_iBytesLeft = 0;
      DB232.RETCODE retCode;
      retCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead, out m_iBytesLeft, out m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount);

      if (retCode == DB232.RETCODE.TOLERATED_ERROR)
      {
        if (m_command.Connection.infoMessageEventHandler != null)
        {
          DB2ErrorCollection errors;
          errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, retCode);
          m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(errors));
        }
        retCode = DB232.RETCODE.NO_DATA;
      }

      if (retCode == DB232.RETCODE.NO_DATA)
        bRetVal = false;
      else
      {
        switch(retCode)
        {
          case DB232.RETCODE.SUCCESS:
          case DB232.RETCODE.SUCCESS_WITH_INFO:
            break;
          default:
            m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retCode);
            break;
        }
      }
      return bRetVal;
    }
    /// <summary>
    /// Like GetFirstDataBuffer, but a tolerated error ends up at HandleError as no data, because
    /// callers need the bytes to continue.
    /// </summary>
    unsafe private void GetNextDataBuffer ( )
    {
      m_pDataBuffer = null;
      m_iBytesLeft = 0;
      DB232.RETCODE retCode;
      retCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(m_hStmt, m_numRowsRead, out m_iBytesLeft, out m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount);

      if (retCode == DB232.RETCODE.TOLERATED_ERROR)
      {
        if (m_command.Connection.infoMessageEventHandler != null)
        {
          DB2ErrorCollection errors;
          errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, retCode);
          m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(errors));
        }
        retCode = DB232.RETCODE.NO_DATA;
      }

      switch(retCode)
      {
        case DB232.RETCODE.SUCCESS:
        case DB232.RETCODE.SUCCESS_WITH_INFO:
          break;
        default:
          m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retCode);
          break;
      }
    }
    /// <summary>
    /// Lets the native side consume the SQLCA in place. The byte count and pointer are passed by
    /// reference so that they move past it.
    /// </summary>
    unsafe private bool ParseSqlca ( )
    {
      bool bRetVal = true;
      DB232.RETCODE retCode;
      retCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLParseSqlcaADONET(m_hStmt, ref m_iBytesLeft, ref m_pDataBuffer, m_dataInfoList.RowSetEXTDTACount, m_fetchParams.IsEOF);

      if (retCode == DB232.RETCODE.NO_DATA)
        bRetVal = false;
      else
      {
        switch(retCode)
        {
          case DB232.RETCODE.SUCCESS:
          case DB232.RETCODE.SUCCESS_WITH_INFO:
            break;
          default:
            m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, retCode);
            break;
        }
      }
      return bRetVal;
    }

    // This function is used to copy from data where a data element is spanned across multiple data buffers
    unsafe private void ReadBytesSpanBuffers(byte * pTargetBuffer, int iCopyLength)
    {
      bool bCopied = false;
      while ( !bCopied )
      {
        // complete/continue buffer read and other status processing
        if ( m_iBytesLeft < iCopyLength )
        {
          // we do not have it all, copy what we can into receiving buffer
          for ( int i = 0; i < m_iBytesLeft; i++ )
            pTargetBuffer[i] = m_pDataBuffer[i];
          iCopyLength -= m_iBytesLeft;
          pTargetBuffer += m_iBytesLeft;
          IncrementDataBuffer ( m_iBytesLeft );
          GetNextDataBuffer ( );
        }
        else
        {
          // we have it, copy it into receiving buffer
          for ( int i = 0; i < iCopyLength; i++ )
            pTargetBuffer[i] = m_pDataBuffer[i];
          IncrementDataBuffer ( iCopyLength );
          // all done!
          bCopied = true;
        }
      }

    }

    // Manual 'get' functions for main data buffer
    unsafe private sbyte GetSByte ( )
    {
      sbyte sbyteRetVal = 0;
      if (m_iBytesLeft >= 1 )
      {
        sbyteRetVal = (sbyte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      else
      {
        // complete/continue buffer read and other status processing
        GetNextDataBuffer();
        sbyteRetVal = (sbyte)*m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      return sbyteRetVal;
    }

    unsafe private byte GetByte ( )
    {
      byte byteRetVal = 0;
      if (m_iBytesLeft >= 1 )
      {
        byteRetVal = *m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      else
      {
        // complete/continue buffer read and other status processing
        GetNextDataBuffer();
        byteRetVal = *m_pDataBuffer;
        IncrementDataBuffer(1);
      }
      return byteRetVal;
    }

    /// <summary>
    /// The big-endian value is assembled from four bytes: 00 00 01 02 gives 258. When the value
    /// spans buffers it goes through the scratch buffer.
    /// </summary>
    unsafe private Int32 GetInt32BE ( )
    {
      Int32 intRetVal;
      if ( m_iBytesLeft >= 4 )
      {
        intRetVal = (*m_pDataBuffer << 24) | (*(m_pDataBuffer+1) << 16) | (*(m_pDataBuffer+2) << 8) | *(m_pDataBuffer+3);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        intRetVal = (*m_pScratchBuffer << 24) | (*(m_pScratchBuffer+1) << 16) | (*(m_pScratchBuffer+2) << 8) | *(m_pScratchBuffer+3);
      }

      return intRetVal;
    }

    /// <summary>
    /// The result is cast to Int16, so a length prefix of FF FF reads as -1.
    /// </summary>
    unsafe private Int16 GetInt16BE ( )
    {
      Int16 int16RetVal;
      if ( m_iBytesLeft >= 2 )
      {
        int16RetVal = (Int16)((*m_pDataBuffer << 8) | *(m_pDataBuffer+1));
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        int16RetVal = (Int16)((*m_pScratchBuffer << 8) | *(m_pScratchBuffer+1));
      }
      return int16RetVal;
    }

    unsafe private void ReadInt16BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 2)
      {
        dataWrapper.Int16Value = (Int16)((*m_pDataBuffer << 8) | *(m_pDataBuffer+1));
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        dataWrapper.Int16Value = (Int16)((*m_pScratchBuffer << 8) | *(m_pScratchBuffer+1));
      }
    }

    /// <summary>
    /// Little-endian: bytes 02 01 give 258.
    /// </summary>
    unsafe private void ReadInt16LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 2)
      {
        dataWrapper.Int16Value = (Int16)((*(m_pDataBuffer + 1) << 8) | *m_pDataBuffer);
        IncrementDataBuffer(2);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 2);
        dataWrapper.Int16Value = (Int16)((*(m_pScratchBuffer + 1) << 8) | *m_pScratchBuffer);
      }
    }

    unsafe private void ReadInt32BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 4)
      {
        dataWrapper.Int32Value = (*m_pDataBuffer << 24) | (*(m_pDataBuffer+1) << 16) | (*(m_pDataBuffer+2) << 8) | *(m_pDataBuffer+3);
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        dataWrapper.Int32Value = (*m_pScratchBuffer << 24) | (*(m_pScratchBuffer+1) << 16) | (* (m_pScratchBuffer+2) << 8) | *(m_pScratchBuffer+3);
      }
    }

    unsafe private void ReadInt32LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      if (m_iBytesLeft >= 4)
      {
        dataWrapper.Int32Value = (*(m_pDataBuffer + 3) << 24) | (*(m_pDataBuffer + 2) << 16) | (*(m_pDataBuffer + 1) << 8) | *m_pDataBuffer;
        IncrementDataBuffer(4);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        dataWrapper.Int32Value = (*(m_pScratchBuffer + 3) << 24) | (*(m_pScratchBuffer + 2) << 16) | ( *(m_pScratchBuffer + 1) << 8) | *m_pScratchBuffer;
      }
    }

    /// <summary>
    /// Eight bytes in the 370 floating-point format are converted by GetDoubleFromFloat370. Spanned
    /// values are assembled in the scratch buffer first.
    /// </summary>
    unsafe private void ReadDouble370(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      byte * pData;
      if (m_iBytesLeft >= 8)
      {
        pData = m_pDataBuffer;
        IncrementDataBuffer(8);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, 8);
        pData = m_pScratchBuffer;
      }
      dataWrapper.DoubleValue = GetDoubleFromFloat370(pData, 8);
    }

    void ReadFixedChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, (int)ddEntry.DDlen);
    }

    void ReadVarChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, GetInt16BE());
    }

    /// <summary>
    /// DDlen counts double-byte characters, so the byte length is twice DDlen.
    /// </summary>
    void ReadFixedGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, ((int)ddEntry.DDlen)*2);
    }

    /// <summary>
    /// The 2-byte prefix counts double-byte characters and is doubled to get bytes.
    /// </summary>
    void ReadVarGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      ReadString(dataWrapper, ddEntry, GetInt16BE()*2);
    }

    void ReadFixedBinary(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes((int)ddEntry.DDlen);
    }

    void ReadVarBinary(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes(GetInt16BE());
    }

    /// <summary>
    /// A row ID is read like variable binary but tagged as RowId for the wrapper.
    /// </summary>
    void ReadRowId(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      dataWrapper.BytesValue = GetBytes(GetInt16BE());
      dataWrapper.DWType = DWTypes.RowId;
    }

    /// <summary>
    /// Returns a new array of exactly iSourceBytes bytes. A length of zero always takes the first
    /// branch, so &amp;byteArray[0] is reached only for a non-empty array.
    /// </summary>
    unsafe private byte[] GetBytes(int iSourceBytes)
    {
      byte[] byteArray = new byte[iSourceBytes];
      if (m_iBytesLeft >= iSourceBytes)
      {
        // fast out if we have all the data in the buffer, ignore column
        // info this support is aggressive in that it assumes column sizing
        // based on clear buffer alignment
        // - m_pBuffer is guaranteed to be valid here but may be NULL
        for ( int i = 0; i < iSourceBytes; i++)
          byteArray[i] = m_pDataBuffer[i];
        IncrementDataBuffer(iSourceBytes);
      } // fast out
      else
      {
        fixed(byte* pTargetBuffer = &byteArray[0])
        {
          ReadBytesSpanBuffers(pTargetBuffer, iSourceBytes);
        }
      }

      return byteArray;
    }

    /// <summary>
    /// Reads a LOB or XML column. First it reads the length prefix according to DDExtDtaLenSize (9,
    /// 4, 2 or 8 bytes). Then it registers the column in the data info list and either copies
    /// inline data or records the expected stream length.
    /// </summary>
    unsafe void ReadLobOrXml(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      //  get the indicator (normal 4 byte length or extended 8 byte length)
      byte indicator = 2;
      // iDataLength is the bytes we will leave pDataBuffer positioned at after ReadBytes
      int iDataLength = 0;
      // iStreamLength is the expected size of the stream i.e. DataLength or 0 if the stream will contain the actual data
      int iStreamLength = 0;
      DB2Type db2Type = DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype);
      // Current dataWrapper could be reused.
      dataWrapper.DisposeLob();
      if (ddEntry.DDExtDtaLenSize == 9)
      {
        indicator = GetByte ( );
        long dL = GetInt64BE();
        if ( dL > Int32.MaxValue )
          throw ADP.TraceException( new System.Data.DataException ( "iDataLength = " + dL ) );
        iDataLength = (int) dL;
      }
      else if (ddEntry.DDExtDtaLenSize == 4)
      {
        iDataLength = GetInt32BE();
      }
      else  if (ddEntry.DDExtDtaLenSize == 2)
      {
        iDataLength = GetInt16BE();
      }
      else if (ddEntry.DDExtDtaLenSize == 8)
      {
        long dL = GetInt64BE();
        if ( dL > Int32.MaxValue )
          throw ADP.TraceException( new System.Data.DataException ( "iDataLength = " + dL ) );
        iDataLength = (int) dL;
      }
      else
      {
        // Any other length size throws, because the number of prefix bytes would be unknown.
        throw ADP.TraceException( new System.Data.DataException ( "DDExtDtaLenSize = " + ddEntry.DDExtDtaLenSize ) );
      }

      // Adjust data length to Byte length, because 'data' will be a byte array until we can convert it later.
      if (db2Type == DB2Type.DbClob)
        iStreamLength = iDataLength * 2;
      else
        iStreamLength = iDataLength;
      unsafe
      {
        byte* streamAddress ;
        // Every LOB or XML column is registered here, including empty ones. RowSetEXTDTACount then
        // drives SQLFetchLobsADONET after the row.
        m_dataInfoList.Add(dataWrapper.m_iCol, indicator, iStreamLength, out streamAddress);
        // An empty value gets an empty array or string, not DBNull.
        if (iStreamLength == 0)
        {
          // Table columns have no flags in them so EmptyStrings are long vs. populated with indicator flags.
          // empty strings are special, they return 0 length and no data
          if(db2Type == DB2Type.Xml)
            dataWrapper.XmlBytesValue = new byte[0];
          else if(db2Type == DB2Type.Blob)
            dataWrapper.LobBytesValue = new byte[0];
          else
            dataWrapper.LobStringValue = string.Empty;
        }
        // if 1 populate the data in the column
        else if (indicator == 1)
        {
          if(db2Type == DB2Type.Xml)
            dataWrapper.XmlBytesValue = GetBytes(iStreamLength);
          else if(db2Type == DB2Type.Blob)
            dataWrapper.LobBytesValue = GetBytes(iStreamLength);
          else
            ReadLobString(dataWrapper, ddEntry, iStreamLength);
        }
        // if 2  The LOB or XML file reference exceeds 32KB. The client must use SQLETDataBlockIndLength to retrieve the 8-byte XML or LOB file reference.
        // if 3 , the LOB locator (exceeds 32KB) will be retrieved via SQLETDataBlockIndLength (8 bytes), in ePDQ, legacy drda are still 4 bytes
        else
        {
          // Save off expected stream size in case the user retrieves the stream after this row has been advanced.
          // This is okay because the user has had the opportunity to retrieve the stream and depose these values.
          if(db2Type == DB2Type.Xml)
            dataWrapper.XmlStreamLength = iStreamLength;
          else if(db2Type == DB2Type.Blob)
            dataWrapper.BinaryStreamLength = iStreamLength;
          else
            dataWrapper.CharacterStreamLength = iStreamLength;

          // For indicator 3, the 8-byte reference is copied into the slot the data info list
          // returned. Other indicators leave no reference bytes to read here.
          if (indicator == 3)
          {
            if (m_iBytesLeft >= 8)
            {
              for(int iCntr = 0; iCntr < 8; iCntr++)
                streamAddress[iCntr] = m_pDataBuffer[iCntr];

              // all done!
              IncrementDataBuffer(8);
            } // we have it
            else
            {
              ReadBytesSpanBuffers(streamAddress, 8);
            }
          }
        } // not empty string
      }
    }

    /// <summary>
    /// Decodes a packed decimal column. Byte 2 of DDlen in memory order holds the precision and
    /// byte 3 holds the scale. The column takes precision/2+1 bytes: two digits per byte, with the
    /// last low nibble holding the sign. For example, precision 5 and scale 2 with bytes 12 34 5C
    /// come out as "+0123.45".
    /// </summary>
    unsafe private void ReadPackedDecimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iLength, iScale;

      fixed ( uint *pLenScale = &ddEntry.DDlen)
      {
        byte *pLen = (byte *) pLenScale;
        iLength = *(pLen + 2);
        iScale = *(pLen + 3);
      }

      // Precision 5 gives 3 bytes, which hold 5 digits and the sign nibble. Precision 4 also gives
      // 3 bytes, and its leading digit nibble is a pad digit.
      int iCopyLength = ((iLength / 2) + 1);
      byte * pData;
      int iCntr = 0;
      if (m_iBytesLeft >= iCopyLength)
      {
        pData = m_pDataBuffer;
        IncrementDataBuffer(iCopyLength);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
        pData = m_pScratchBuffer;
      }
      // The char array holds the sign, a leading '0', every digit nibble and the separator. For
      // precision 5 that is 5+3 = 8 chars.
      int iNonBlankScratch =(iLength / 2 * 2) +1;
      char[] cDecimalPoint = new char[iNonBlankScratch + 3];
      int iOffset = 2;
      // Only a 0xD sign nibble counts as negative. Every other sign nibble is read as positive.
      if((pData[iCopyLength - 1] & 0x0F) == 0x0D)
        cDecimalPoint[0] = '-';
      else
        cDecimalPoint[0] = '+';
      // The leading '0' keeps the separator from landing in the sign slot when the scale equals
      // the number of digits.
      cDecimalPoint[1] = '0';

      // Every byte but the last gives two digits. The last byte gives only its high nibble,
      // because its low nibble is the sign.
      while (iCntr < (iCopyLength- 1))
      {
        cDecimalPoint[iOffset++] = (char) (((pData[iCntr] & (byte)0xF0) >> 4) + (byte)0x30);
        cDecimalPoint[iOffset++] = (char) ((pData[iCntr] & (byte)0x0F) + (byte)0x30);
        iCntr++;
      }

      cDecimalPoint[iOffset++] = (char) (((pData[iCntr] & (byte)0xF0) >> 4) + (byte)0x30);

      //Insert the decimal point
      for ( iCntr = iScale; iCntr > 0; iCntr--)
      {
          cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
          iOffset--;
      }
      // The separator comes from the current culture, so the string DB2Decimal receives depends on
      // the thread's culture.
      char[] separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
      cDecimalPoint[iOffset] = separator[0];
      dataWrapper.DB2DecimalValue = new DB2Decimal(cDecimalPoint, iScale);
    }
    /// <summary>
    /// A decimal float takes DDlen bytes, and the same DDlen selects the DecimalContext.
    /// </summary>
    unsafe private void ReadDecimalFloat(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      // Get data from buffer
      DecimalNumber dnDecimalNumber;

      if ( m_iBytesLeft >= ddEntry.DDlen )
      {
        dnDecimalNumber = new DecimalNumber(m_pDataBuffer, 0, (ushort) ddEntry.DDlen );
        IncrementDataBuffer((int) ddEntry.DDlen);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, (int) ddEntry.DDlen);
        dnDecimalNumber = new DecimalNumber(m_pScratchBuffer, 0, (ushort) ddEntry.DDlen);
      }

      DecimalContext dctDecimalContext = new DecimalContext( (byte) ddEntry.DDlen );
      dataWrapper.DB2DecimalFloatValue = new DB2DecimalFloat(dnDecimalNumber, dctDecimalContext);
    }

    /// <summary>
    /// CLOB locators are 4 bytes, little-endian. A stream length of -1 marks the value as
    /// locator-backed. The locator is queued in m_locatorInfo in column order.
    /// </summary>
    unsafe void ReadClobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int locatorValue;
      if (m_iBytesLeft >= 4)
      {
        locatorValue = (*(m_pDataBuffer+3) << 24) | (*(m_pDataBuffer+2) << 16) | (*(m_pDataBuffer+1) << 8) | *m_pDataBuffer;
        IncrementDataBuffer(4);
      } else {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        locatorValue = (*(m_pScratchBuffer+3) << 24) | (*(m_pScratchBuffer+2) << 16) | (*(m_pScratchBuffer+1) << 8) | *m_pScratchBuffer;
      }
      dataWrapper.DisposeLob();
	  // With a null stream length, we will only be able to retrieve the string value.
      dataWrapper.CharacterStreamLength = -1;
      m_locatorInfo.AddClobLocator(locatorValue);
    }

    /// <summary>
    /// BLOB locators are 4 bytes, little-endian. A stream length of -1 marks the value as
    /// locator-backed.
    /// </summary>
    unsafe void ReadBlobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int locatorValue;
      if (m_iBytesLeft >= 4)
      {
        locatorValue = (*(m_pDataBuffer+3) << 24) | (*(m_pDataBuffer+2) << 16) | (*(m_pDataBuffer+1) << 8) | *m_pDataBuffer;
        IncrementDataBuffer(4);
      } else {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        locatorValue = (*(m_pScratchBuffer+3) << 24) | (*(m_pScratchBuffer+2) << 16) | (*(m_pScratchBuffer+1) << 8) | *m_pScratchBuffer;
      }
      dataWrapper.DisposeLob();
	  // With a null stream length, we will only be able to retrieve the value as an Object (ADODB.Recordset).
      dataWrapper.BinaryStreamLength  = -1;
      m_locatorInfo.AddBlobLocator(locatorValue);

    }

    /// <summary>
    /// DBCLOB locators are 4 bytes, little-endian. They are handled like CLOB locators but
    /// registered through AddDbClobLocator.
    /// </summary>
    unsafe void ReadDbClobLocator(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int locatorValue;
      if (m_iBytesLeft >= 4)
      {
        locatorValue = (*(m_pDataBuffer+3) << 24) | (*(m_pDataBuffer+2) << 16) | (*(m_pDataBuffer+1) << 8) | *m_pDataBuffer;
        IncrementDataBuffer(4);
      } else {
        ReadBytesSpanBuffers(m_pScratchBuffer, 4);
        locatorValue = (*(m_pScratchBuffer+3) << 24) | (*(m_pScratchBuffer+2) << 16) | (*(m_pScratchBuffer+1) << 8) | *m_pScratchBuffer;
      }
      dataWrapper.DisposeLob();
	  // With a null stream length, we will only be able to retrieve the string value.
      dataWrapper.CharacterStreamLength = -1;
      m_locatorInfo.AddDbClobLocator(locatorValue);

    }

    /// <summary>
    /// Decodes a zoned decimal column with one digit per byte. Every byte but the last must be
    /// 0xF0..0xF9. The last byte carries the sign in its high nibble and a digit in its low nibble.
    /// For example, scale 1 with bytes F1 F2 D3 gives "-012.3".
    /// </summary>
    unsafe private void ReadZonedDecimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iLength, iScale;

      fixed ( uint *pLenScale = &ddEntry.DDlen)
      {
        byte *pLen = (byte *) pLenScale;
        iLength = *(pLen + 2);
        iScale = *(pLen + 3);
      }
      int iCopyLength = (iLength);
      byte * pData;
      int iCntr = 0;
      if (m_iBytesLeft >= iCopyLength)
      {
        pData = m_pDataBuffer;
        IncrementDataBuffer(iCopyLength);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
        pData = m_pScratchBuffer;
      }

      iCntr = 0;
      while (iCntr < (iCopyLength - 1))
      {
        // A byte outside 0xF0..0xF9 is not a zoned digit, so the whole value is rejected as an
        // invalid cast.
        if ((pData[iCntr] < 240) || (pData[iCntr] > 249))
          throw ADP.InvalidCast();
        iCntr++;
      }

      // The last byte's high nibble must be a sign value of at least 0xA0, and its low nibble must
      // be a digit 0..9.
      if ( ((pData[iCntr] & 0xF0) < 0xA0) || ((pData[iCntr] & 0x0F) > 9) )
        throw ADP.InvalidCast();

      // The array size is the digit count plus sign, leading '0' and separator.
      char[] cDecimalPoint = new char[iLength + 3];
      int iOffset = 2;
      // look at the last byte
        //a) if sign is 0xB0 or 0xD0-> -
        //b) otherwise -> +
      if( ( (pData[iCntr] & 0xF0) == 0xB0 ) || ( (pData[iCntr] & 0xF0) == 0xD0 ))
        cDecimalPoint[0] = '-';
      else
        cDecimalPoint[0] = '+';
      cDecimalPoint[1] = '0';

      iCntr = 0;
      while (iCntr < iCopyLength)
      {
        cDecimalPoint[iOffset++] = (char)((pData[iCntr++]  & (byte)0x0F) +(byte)0x30);
      }
      //Insert the decimal point
      for (iCntr = iScale; iCntr > 0; iCntr--)
      {
          cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
          iOffset--;
      }
      char[] separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
      cDecimalPoint[iOffset] = separator[0];
      dataWrapper.DB2DecimalValue = new DB2Decimal(cDecimalPoint, iScale);
    }

    /// <summary>
    /// Decodes the second zoned form, where every byte but the last is an ASCII digit 0x30..0x39.
    /// The last byte keeps its digit in the low nibble, and bit 0x40 marks a negative value. For
    /// example, scale 2 with bytes 31 32 73 gives "-01.23".
    /// </summary>
    unsafe private void ReadZoned2Decimal(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      int iLength, iScale;

      fixed ( uint *pLenScale = &ddEntry.DDlen)
      {
        byte *pLen = (byte *) pLenScale;
        iLength = *(pLen + 2);
        iScale = *(pLen + 3);
      }
      int iCopyLength = (iLength);
      byte * pData;
      int iCntr = 0;
      if (m_iBytesLeft >= iCopyLength)
      {
        pData = m_pDataBuffer;
        IncrementDataBuffer(iCopyLength);
      }
      else
      {
        ReadBytesSpanBuffers(m_pScratchBuffer, iCopyLength);
        pData = m_pScratchBuffer;
      }

      iCntr = 0;
      while (iCntr < (iCopyLength- 1))
      {
        if ((pData[iCntr] < 48 ) || (pData[iCntr]> 57))
          throw ADP.InvalidCast();

        iCntr++;
      }

      if ((pData[iCntr] &0x0F)>9)
        throw ADP.InvalidCast();

      char[] cDecimalPoint = new char[iLength + 3];
      int iOffset = 2;
      // look at the last byte
      //a) if bit 0x40 is set -> -
      //b) otherwise -> +
      if( (pData[iCntr] & 0x40) == 0x40 )
          cDecimalPoint[0] = '-';
      else
        cDecimalPoint[0] = '+';
      cDecimalPoint[1] = '0';

      iCntr = 0;
      while (iCntr < iCopyLength)
      {
        cDecimalPoint[iOffset++] = (char)((pData[iCntr++] & (byte)0x0F) +(byte)0x30);
      }
      //Insert the decimal point
      for ( iCntr = iScale; iCntr > 0; iCntr--)
      {
          cDecimalPoint[iOffset] = cDecimalPoint[iOffset-1];
          iOffset--;
      }
      char[] separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
      cDecimalPoint[iOffset] = separator[0];
      dataWrapper.DB2DecimalValue = new DB2Decimal(cDecimalPoint, iScale);
    }


    /// <summary>
    /// Slot for types that must not appear in a row. It throws rather than guess a length.
    /// </summary>
    private void ReadInvalid(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      throw ODC.UnknownDB2Type(DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype));
    }
    /// <summary>
    /// The low bit of DDtype only flags a nullable column. Clearing it makes the nullable and
    /// non-nullable variants of a type share one reader.
    /// </summary>
    private void ReadData(DB2DataWrapper dataWrapper, DDEntry ddEntry)
    {
      m_ReadMethodList[ddEntry.DDtype & 0xfffe].Invoke(dataWrapper, ddEntry);
    }


  //////////////////////////////////////////////////////////////////////////
  // GetRowData
  //
  //////////////////////////////////////////////////////////////////////////
    internal bool GetRowData ( DB2DataWrapperCollection dataWrappers, DB2DataDescriptor outputDD)
    {
      // clear info and locator structures
      m_getDataInfo.Reset();

      // Client API: We need to reuse the Column Mask in the locator info structure
      //
      DB232.RETCODE cliRetCode = m_locatorInfo.Reset( m_hStmt );

      // initialize column mask before each row processed
      m_getDataColMask.Reset();

      // clar data info list
      m_dataInfoList.Reset();

      // An empty buffer at the start of a row means a new block must be requested. No more data
      // returns false.
      if (m_iBytesLeft == 0 && !GetFirstDataBuffer())
        return false;

      // consume the row marker (if any) and return the next one
      if (GetSByte() >= 0)
      {
        // there's no SQLCA, so fabricate booleans for these values...
        // Need to call ParseSqlca here as the ADO.NET okenizer doesn't
        // handle the SQLDA.
        if (!ParseSqlca ( ))
          return false;
      }

      // exit if after the last row (x'FF' returned by DB2)
      // with client tokenizer, sbyte is negative in this case
      if (GetSByte() < 0)
      {
        // exception algorithm for keyset sensitive in ADO.NET
        if (m_cursorType != DB2CursorType.Keyset)
          throw ADP.DataReaderNoData();
        else
        {
          m_isDeletedRow = true;
          return true;
        }
      }

      int iList = outputDD.numVals;

      for (int iCol = 0;iCol < iList;iCol++)
      {
        DDEntry pCurDE = outputDD[iCol];
        ushort DDtype = pCurDE.DDtype;

        if ( ( DDtype & 0x0001 ) != 0)
        {
          if ( GetSByte() < 0 )
          {
            // indicate null
            dataWrappers[iCol].DBNullValue = true;
            // A NULL LOB or XML column is still registered, so the data info list stays aligned
            // with the column positions.
            if(DB2DataDescriptor.GetDDTypeInfo(DDtype).IsLobOrXml())
            {
              dataWrappers[iCol].DisposeLob();
              m_dataInfoList.AddNullValue(iCol);
            }
            else if(DB2DataDescriptor.GetDDTypeInfo(DDtype).IsLocator())
            {
              // A NULL locator still takes a slot, so later locators keep their column order.
              dataWrappers[iCol].DisposeLob();
              m_locatorInfo.AddNullLocator();
            }
          }
          else
          {
            ReadData(dataWrappers[iCol], pCurDE);
          }
        }
        else
        {
          ReadData(dataWrappers[iCol], pCurDE);
        }
      }// for each Column

      // do final piece of batch after all columns of the row have been processed
      if (m_dataInfoList.RowSetEXTDTACount > 0)
      {
        cliRetCode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchLobsADONET(m_hStmt, m_dataInfoList.RowSetEXTDTACount);

        if (cliRetCode != DB232.RETCODE.SUCCESS)
          m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, cliRetCode);
      }

      // increment m_numRowsRead to signify this row has been read
      m_numRowsRead++;
      return true;
    }
  }
}
