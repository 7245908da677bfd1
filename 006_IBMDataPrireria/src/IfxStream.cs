using System;
using System.IO;
using System.Text;

// disable the 1591 warning
#pragma warning disable 1591

namespace IBM.Data.Prireria
{

    sealed class IfxStream : Stream
  {
    #region Constructors

    const int INIT_BUFFER_SIZE = 100;
    IfxDataReader m_datareader = null;
    int m_iCol = 0;
    int m_iSourceBufferPos = 0;
    int m_iRootTagStartPos = 0;
    int m_iRootTagEndPos = 0;
    int m_iInitBufPos = 0;
    byte[] m_bytes = null;
    byte[] m_initialBuf = null;
    byte[] m_rootTagStartBytes = null;
    byte[] m_rootTagEndBytes = null;
    bool m_bCloseDataReader = false;
    bool m_bEOF = false;
    bool m_bIsXml = false;
    bool m_bRootTagStart = false;
    bool m_bInitBufBytesRemain = false;

    internal IfxStream(IfxDataReader reader, int column,
                       bool bCloseDR, bool bIsXml)
    {
      pdFncEntry4 ( 205,
                    PD_TYPE_PTR, 0, reader,
                    PD_TYPE_SINT, 0, column,
                    PD_TYPE_BOOL, 0, bCloseDR,
                    PD_TYPE_BOOL, 0, bIsXml ) ;
      // Sanity check
      if (column < 0)
      {
        // Column bounds are checked both ways: negative here, and at or past FieldCount below.
        // Each throws IndexOutOfRange.
        throw ADP.IndexOutOfRange(column);
      }
      if (reader == null)
      {
        ADP.TraceException(new Exception("DataReader is null"));
      }

      if (column < reader.FieldCount)
      {
        m_datareader = reader;
        m_iCol = column;

        // Handling xml type columns
        if ((m_datareader.GetFieldType(m_iCol) != typeof(Byte[])) &&
            (m_datareader.GetIfxType(m_iCol) != IfxType.Xml))
        {
           // Only byte[] and XML columns are accepted.
           throw ADP.NotSupported();
        }
      }
      else
      {
        throw ADP.IndexOutOfRange(column);
      }

      //cache byte[] of the root tagSTART/End
      if (reader.RootTagStart != null && reader.RootTagEnd != null)
      {
        // Root tags are cached as little-endian UTF-16 and re-encoded on the first read to match
        // the content. Both tags must be set; if either is missing, the content passes through
        // unwrapped.
        m_rootTagStartBytes = Encoding.Unicode.GetBytes(reader.RootTagStart);
        m_rootTagEndBytes = Encoding.Unicode.GetBytes(reader.RootTagEnd);
      }

      m_bCloseDataReader = bCloseDR;
      m_bIsXml = bIsXml;

      pdFncExit ( 205 ) ;      
    }

    /// <summary>
    /// In buffer mode m_datareader stays null, so Read copies from m_bytes. No root tags are
    /// cached, so the content comes back without wrapping and without byte order mark or
    /// declaration handling.
    /// </summary>
    internal IfxStream(byte[] paramvalue)
    {
      pdFncEntry1 ( 1088,
                    PD_TYPE_PTR, 0, paramvalue );     
      // Sanity check
      if (paramvalue == null)
      {
        ADP.TraceException ( new Exception ( "IfxStream parameter byte[] is null" ) ) ;
      }

      m_bytes = paramvalue;
      pdFncData1 ( 1088, 10,
                   PD_TYPE_SINT, 0, ( paramvalue != null ? paramvalue.Length : 0 ) ) ;

      pdFncExit ( 1088 ) ;
    }

    #endregion

    #region Methods

      // Read the data with this method
      public override int Read(byte[] targetBuffer,
                        int offset, int count)
    {
      pdFncEntry2 ( 214,
                    PD_TYPE_SINT, 0, count,
                    PD_TYPE_SINT, 0, offset ) ;
      if (targetBuffer == null)
      {
        throw ADP.TraceException(new NullReferenceException());
      }

      if (offset < 0)
      {
        throw ADP.ArgumentOutOfRange("Offset");
      }

      if (count < 0)
      {
        throw ADP.ArgumentOutOfRange("Count");
      }

      int iRetCnt = 0;
      int iCols   = 0;
      int iCopyCnt = 0;
      int iMin = 0;
      string xmlStartString = "<?";
      string xmlEndString = "?>";
      Encoding srcEncoding = Encoding.Unicode;

      if (!m_bEOF)
      {
        //create initial trunk
        //1. check whether we need to process rootTag(ONLY for xml column)
        //2. detect FBBOM , Byte Order Mark  for unicode file
        if (m_iSourceBufferPos == 0 && m_rootTagStartBytes != null &&
                                       m_rootTagEndBytes != null)
        {
          // This block runs only while no source bytes have been read, and only when the reader
          // supplied both root tags. It reads at most min(count, 100) bytes into m_initialBuf to
          // look for a byte order mark and declaration before anything is written.
          iMin = Math.Min(count, INIT_BUFFER_SIZE);
          pdFncData1 ( 214, 10,
                       PD_TYPE_SINT, 0, iMin ) ;
          m_initialBuf = new byte[iMin];
          if (m_datareader != null)
          {
            // Get some bytes from database first
            pdTraceCodePath ( 1 ) ;
            iCols = (int)m_datareader.GetBytes(m_iCol,
                                               m_iSourceBufferPos,
                                               m_initialBuf, 0, iMin);
          }
          else
          {
            // Get some bytes from buffer first
            pdFncData1 ( 214, 15,
                         PD_TYPE_PTR, 0, m_bytes ) ;
            pdTraceCodePath ( 2 ) ;
            if (m_bytes == null)
            {
              ADP.TraceException ( new Exception ( "Byte array is null" ) ) ;
            }
            iMin = Math.Min(m_bytes.Length, iMin);
            pdFncData1 ( 214, 20,
                         PD_TYPE_SINT, 0, iMin ) ;
            Array.Copy(m_bytes, 0, m_initialBuf, 0, iMin);
            iCols = iMin;
          }
          // Advancing the source position here makes the later source read continue after this
          // chunk, so its bytes are not read twice.
          m_iSourceBufferPos += iCols;
          pdFncData1 ( 214, 30,
                       PD_TYPE_SINT, 0, m_iSourceBufferPos ) ;

          // If no data is returned from database then
          // we simply returns the length of start and end tag.
          if (iCols == 0)
          {
            // An empty source yields just the start tag followed by the end tag, written from
            // offset and limited to count. A start tag cut short is finished when this branch runs
            // again on the next call. m_iRootTagEndPos records how much of the end tag went out, so
            // the trailing end-tag step finishes only the rest on later calls.
            iRetCnt = 0;
            iCopyCnt = Math.Min(count, m_rootTagStartBytes.Length - m_iRootTagStartPos);
            Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, iCopyCnt);
            m_iRootTagStartPos += iCopyCnt;
            offset += iCopyCnt;
            count -= iCopyCnt;
            iRetCnt += iCopyCnt;
            if (m_iRootTagStartPos < m_rootTagStartBytes.Length)
            {
              pdFncExitRC ( 214, iRetCnt ) ;
              return iRetCnt;
            }
            m_bEOF = true;
            CloseDataReader();
            m_iRootTagEndPos = Math.Min(count, m_rootTagEndBytes.Length);
            Array.Copy(m_rootTagEndBytes, 0, targetBuffer, offset, m_iRootTagEndPos);
            iRetCnt += m_iRootTagEndPos;
            count -= m_iRootTagEndPos;
            pdTraceCodePath ( 5 ) ;
            pdFncExitRC ( 214, iRetCnt ) ;
            return iRetCnt;
          }

          // Marks are checked only when the first chunk has at least three bytes. With fewer, the
          // tags keep the form cached in the constructor and the bytes pass through as content.
          if (iCols >= 3)
          {
            if((m_initialBuf[0] == 0xFF) && (m_initialBuf[1] == 0xFE))
            {
              pdTraceCodePath ( 6 ) ;
              m_iInitBufPos += 2;
            }
            else if((m_initialBuf[0] == 0xFE) && (m_initialBuf[1] == 0xFF))
            {
              pdTraceCodePath ( 7 ) ;
              // A FE FF mark means big-endian UTF-16 content, so the tags, cached as little-endian
              // UTF-16, are re-encoded to match. FF FE content already matches them, and only its
              // two mark bytes are skipped.
              m_rootTagStartBytes = Encoding.Convert(Encoding.Unicode, 
                                                     Encoding.BigEndianUnicode,
                                                     m_rootTagStartBytes);
              m_rootTagEndBytes = Encoding.Convert(Encoding.Unicode, 
                                                   Encoding.BigEndianUnicode,
                                                   m_rootTagEndBytes);
              srcEncoding = Encoding.BigEndianUnicode;
              m_iInitBufPos += 2;
            }
            else{
              //UTF8 with “Unicode Byte Order mark” 
              //               Representation 
              //               03 bytes are EF BB BF, which is 239 187 191
              //for xml, we need to check the BOM
              bool isUTF8WithBOM = false;
              if((m_initialBuf[0] == 0xEF) && (m_initialBuf[1] == 0xBB) &&
                 (m_initialBuf[2] == 0xBF))
              {
                pdTraceCodePath ( 8 ) ;
                isUTF8WithBOM = true;
                m_iInitBufPos += 3;
              }
              //For xml, we need to convert root tag from unicode to UTF8, if
              //file is in UTF8
              if (isUTF8WithBOM || m_bIsXml)
              {
                // Tags are turned into UTF-8 for every XML column, and for binary content that
                // began with a UTF-8 mark. Binary content with no mark keeps its tags in
                // little-endian UTF-16. These conversions happen once, because this block only
                // runs while m_iSourceBufferPos is 0.
                pdTraceCodePath ( 8 ) ;
                m_rootTagStartBytes = Encoding.Convert(Encoding.Unicode, 
                                                       Encoding.UTF8,
                                                       m_rootTagStartBytes);
                m_rootTagEndBytes = Encoding.Convert(Encoding.Unicode, 
                                                     Encoding.UTF8,
                                                     m_rootTagEndBytes);
                srcEncoding = Encoding.UTF8;
              }
            }
          }
          //If it's xml, store processing instruction of xml and then trim it.
          byte[] bConvertedBytes = Encoding.Convert(srcEncoding,
                                                    Encoding.Unicode,
                                                    m_initialBuf,
                                                    m_iInitBufPos, 
                                                    iCols - m_iInitBufPos);
          // The chunk after any byte order mark is decoded in the encoding the tags were given
          // above and searched for "<?" and "?>". A declaration is found only if it ends inside
          // this first chunk of at most 100 bytes. Its length is counted back in that encoding.
          string sBuffer = Encoding.Unicode.GetString(bConvertedBytes);
          int index1 = sBuffer.IndexOf(xmlStartString);
          int index2 = sBuffer.IndexOf(xmlEndString);
          if(index1 != -1 && index2 != -1)
          {
            // Example: a chunk starting with the three-byte UTF-8 mark and then <?xml
            // version="1.0"?> gives 3 from the mark, plus the declaration's 21 bytes, so
            // m_iInitBufPos becomes 24.
            m_iInitBufPos += srcEncoding.GetByteCount(sBuffer.Substring(0, index2 + xmlEndString.Length));
          }

          // The byte order mark and declaration found above are not discarded. Bytes 0 to
          // m_iInitBufPos go out first, ahead of the root start tag. They fit because
          // m_iInitBufPos never exceeds iCols, and iCols is at most count.
          Array.Copy(m_initialBuf, 0, targetBuffer, offset, m_iInitBufPos);

          offset += m_iInitBufPos;
          iRetCnt += m_iInitBufPos;
          count -= m_iInitBufPos;
          pdFncData1 ( 214, 40,
                       PD_TYPE_SINT, 0, iRetCnt ) ;

          //copy root tag begin
          iCopyCnt = Math.Min(count, m_rootTagStartBytes.Length) ;
          Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, iCopyCnt);

          m_iRootTagStartPos += iCopyCnt;
          offset += iCopyCnt;
          iRetCnt += iCopyCnt;
          count -= iCopyCnt;
          pdFncData1 ( 214, 50,
                       PD_TYPE_SINT, 0, iRetCnt ) ;

          // A start tag longer than the room left is finished on later calls through
          // m_bRootTagStart, before any content.
          if (iCopyCnt < m_rootTagStartBytes.Length)
          {
            m_bRootTagStart = true;
          }

          //if we still have some remained data after we initialize
          //then copy this remained to targetbuffer
          if(iCols > m_iInitBufPos && count > 0)
          {
            // The rest of the first chunk follows the start tag. It starts at m_iInitBufPos, which
            // now points past any mark and declaration.
            iMin = iCols - m_iInitBufPos;
            iCopyCnt = Math.Min(count, iMin);
            Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, iCopyCnt);
            m_iInitBufPos += iCopyCnt;
            iRetCnt += iCopyCnt;
            offset += iCopyCnt;
            count -= iCopyCnt;
            pdFncData1 ( 214, 60,
                         PD_TYPE_SINT, 0, iRetCnt ) ;

            // Content from the first chunk that did not fit stays in m_initialBuf. It is finished
            // through m_bInitBufBytesRemain, after the start tag and before any new source bytes.
            if (iCopyCnt < iMin)
            {
              m_bInitBufBytesRemain = true;
              Array.Resize(ref m_initialBuf, iCols);
            }
          }

        }

        // The steps from here keep the output in order: rest of the start tag, rest of the first
        // chunk, further source bytes, then the end tag. A step that finds count at zero leaves
        // its part for a later call.
        if (m_bRootTagStart && count > 0)
        {
          iMin = m_rootTagStartBytes.Length - m_iRootTagStartPos;
          iCopyCnt = Math.Min(count, iMin);
          Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer,
                      offset, iCopyCnt);

          m_iRootTagStartPos += iCopyCnt;
          iRetCnt += iCopyCnt;
          count -= iCopyCnt;
          offset += iCopyCnt;
          pdFncData1 ( 214, 70,
                       PD_TYPE_SINT, 0, iRetCnt ) ;

          if (iCopyCnt == iMin)
          {
            m_bRootTagStart = false;
          }
        }

        if (m_bInitBufBytesRemain && count > 0)
        {
          iMin = m_initialBuf.Length - m_iInitBufPos;
          iCopyCnt = Math.Min(count, iMin);
          Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, iCopyCnt);
          m_iInitBufPos += iCopyCnt;
          iRetCnt += iCopyCnt;
          count -= iCopyCnt;
          offset += iCopyCnt;
          pdFncData1 ( 214, 80,
                       PD_TYPE_SINT, 0, iRetCnt ) ;

          if (iCopyCnt == iMin)
          {
            m_bInitBufBytesRemain = false;
          }
        }

        // Get the rest bytes from database
        if (m_datareader != null)
        {
          // Source bytes go straight into the caller's buffer at the current offset, limited to
          // the room left.
          iCols = (int)m_datareader.GetBytes(m_iCol, m_iSourceBufferPos, targetBuffer, offset, count);
        }
        else
        {
          //Get rest bytes from buffer
          pdFncData1 ( 214, 85,
                       PD_TYPE_PTR, 0, m_bytes ) ;
          if (m_bytes == null)
          {
            ADP.TraceException ( new Exception ( "Byte array is null" ) ) ;
          }
          // These are the bytes left in m_bytes from the current position. Once none remain, a
          // call with room left sets m_bEOF below.
          iMin = m_bytes.Length - m_iSourceBufferPos;
          iCopyCnt = Math.Min(iMin, count);
          Array.Copy(m_bytes, m_iSourceBufferPos, targetBuffer, offset, iCopyCnt);
          iCols = iCopyCnt;
        }
        m_iSourceBufferPos += iCols;
        iRetCnt += iCols;
        offset += iCols;
        count -= iCols;
        pdFncData1 ( 214, 90,
                     PD_TYPE_SINT, 0, iRetCnt ) ;
        // count has already been reduced by iCols, so this compares what was read with what is
        // still unfilled. With 50 bytes asked for, 20 read leaves 30 and ends the stream, while 30
        // read leaves 20 and does not. Once m_bEOF is set, later calls skip every source read and
        // can only finish the end tag.
        if (iCols < count)
        {
          m_bEOF = true;
          CloseDataReader();
        }

      }
      // startTag of root element has been copied completely
      // at this point bEOF will be false but
      // the count of bytes left from FillLOB internal array of bytes will be zero
      // so need to copy end root Tag
      if (m_rootTagEndBytes != null && count > 0 && m_rootTagEndBytes.Length > m_iRootTagEndPos)
      {
        // The end tag goes out in any call where the source read left room. m_iRootTagEndPos lets
        // a cut-off tag resume on the next call. Without root tags this step never runs.
        iMin = m_rootTagEndBytes.Length - m_iRootTagEndPos;
        iCopyCnt = Math.Min(count, iMin);
        Array.Copy(m_rootTagEndBytes, m_iRootTagEndPos, targetBuffer,
                  offset, iCopyCnt);

        m_iRootTagEndPos += iCopyCnt;
        iRetCnt += iCopyCnt;
        count -= iCopyCnt;
        offset += iCopyCnt;
        pdFncData1 ( 214, 90,
                     PD_TYPE_SINT, 0, iRetCnt ) ;

      }
      pdFncExitRC ( 214, iRetCnt ) ;
      return iRetCnt;
    }

    #endregion

    #region Properties
    public override bool CanRead
    {
      get {
        pdFncEntry1 ( 206,
                      PD_TYPE_BOOL, 0, _bCanRead ) ;
        pdFncExit ( 206 ) ;
        return _bCanRead; }
    }
    // Read only
    Boolean _bCanRead = true;

    public override bool CanSeek
    {
      get {
        pdFncEntry1 ( 207,
                      PD_TYPE_BOOL, 0, _bCanSeek ) ;
        pdFncExit ( 207 ) ;
        return _bCanSeek; }
    }
    // Not support
    Boolean _bCanSeek = false; 

    public override bool CanWrite
    {
      get {
        pdFncEntry1 ( 208,
                      PD_TYPE_BOOL, 0, _bCanWrite ) ;
        pdFncExit ( 208 ) ;
        return _bCanWrite; }
    }
    // Not support
    Boolean _bCanWrite = false;

    /// <summary>
    /// Always 0, as is Position, and Seek, Write, SetLength and Flush do nothing. The end of the
    /// data is reached when Read returns 0.
    /// </summary>
    public override long Length
    {
      get {
        long iLength = 0 ;
        pdFncEntry ( 209 ) ;
        pdFncExit1 ( 209,
                     0, PD_TYPE_SINT, 0, ( int ) iLength ) ;
        return iLength; }
    } // property Length
    
    public override long Position
    {
      get {
        pdFncEntry ( 210 ) ;
        pdFncExit ( 210 ) ;
        return 0; }

      set {
        pdFncEntry ( 211 ) ;
        pdFncExit ( 211 ) ;
      }
    }
    // property Position

    #endregion

    // Not support methods and properties, just dummy
    public override void Flush()
    {
      pdFncEntry ( 212 ) ;
      pdFncExit( 212 ) ;
    }
    // Method Flush

    public override long Seek(long l, SeekOrigin so)
    {
      long lReturnValue = 0 ;
      pdFncEntry ( 213 ) ;
      pdFncExitRC ( 213, ( int ) lReturnValue ) ;
      return lReturnValue;
    }

    public override void Write(byte[] buf, int x, int y)
    {
      pdFncEntry ( 215 ) ;
      pdFncExit ( 215 ) ;
    }
    // Method Write

    public override void SetLength(long length)
    {
      pdFncEntry( 216 );
      pdFncExit( 216 );
    }
    // Method SetLength

    private void CloseDataReader()
    {
      // Only a reader this stream was told to close is closed. Later reads do not touch the
      // cleared reference, because m_bEOF is set before this runs.
      if (m_bCloseDataReader && m_datareader != null)
      {
        m_datareader.Close();
        m_datareader = null;
      }
    }

    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint PROD_ID = 3;
    internal static uint SQLT_NMP = 84;
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    { 
      // In C#, << binds tighter than |, so each field is shifted before the OR. func takes bits
      // 0-15, cat 16-18, comp 19-26 and prod 27 up. These literals must stay equal to the
      // ECF_ID_*_SHIFT fields. Example: NMP_FNC_ID(205) = 205 | 2<<16 | 84<<19 | 3<<27 =
      // 0x1AA200CD.
      return func |
             cat << 16 |
             comp << 19 |
             prod << 27 ;
    }
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK ( PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc );
    }
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_PTR = 1;
    internal
      static void pdFncEntry ( uint fnc )
    {    
      IfxTrace.PDEntry ( NMP_FNC_ID ( fnc ) ) ;
    }

    internal
      static void pdFncEntry1(
        uint   fnc,
        uint   t1,
        int    s1,
        object oData1 
        )
    {
      IfxTrace.PDEntry1 ( NMP_FNC_ID ( fnc ),
                                          t1, s1, oData1 ) ;
    }

    internal
      static void pdFncEntry2(
        uint   fnc,
        uint   t1,
        int    s1,
        object oData1,
        uint   t2,
        int    s2,
        object oData2 
        )
    {
      IfxTrace.PDEntry2 ( NMP_FNC_ID ( fnc ),
                                          t1, s1, oData1,
                                          t2, s2, oData2 ) ;
    }

    internal
      static void pdFncEntry4(
        uint   fnc,
        uint   t1,
        int    s1,
        object oData1,
        uint   t2,
        int    s2,
        object oData2, 
        uint   t3,
        int    s3,
        object oData3, 
        uint   t4,
        int    s4,
        object oData4
      )
    {
      IfxTrace.PDEntry4 ( NMP_FNC_ID ( fnc ),
                                          t1, s1, oData1,
                                          t2, s2, oData2,
                                          t3, s3, oData3,
                                          t4, s4, oData4 ) ;
    }

    internal
      static void pdFncExit ( uint fnc )
    {    
      ulong pdFncExitRC_feid = 0 ;
      IfxTrace.PDExit ( NMP_FNC_ID ( fnc ), 0, pdFncExitRC_feid ) ;
    }

    internal
      static void pdFncExitRC ( uint fnc, int rc )
    {    
      ulong pdFncExitRC_feid = 0 ;
      IfxTrace.PDExit ( NMP_FNC_ID ( fnc ), rc, pdFncExitRC_feid ) ;
    }

    internal
      static void pdFncExit1(
        uint   fnc,
        int    rc,
        uint   t1,
        int    s1,
        object d1
      )
    {    
      ulong feid = 0 ;
      IfxTrace.PDExit1 ( NMP_FNC_ID ( fnc ), rc, feid,
                         t1, s1, d1 ) ;
    }

    internal
      static void pdFncData1 (
      uint   fnc,
      uint   probe,
      uint   t1,
      int    s1,
      object d1
      )
    {
      IfxTrace.PDData1 ( NMP_FNC_ID ( fnc ), probe,
                         t1, s1, d1 ) ;
    }

    /// <summary>
    /// The body is empty, so the code-path numbers passed from Read are not recorded.
    /// </summary>
    internal
      static void pdTraceCodePath ( uint nbit )
    {
    }

  } // class IfxStream
} // END namespace IBM.Data.Prireria
