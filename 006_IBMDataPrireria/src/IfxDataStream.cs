using System;

namespace IBM.Data.Prireria
{
   internal partial class IfxDataStream
   {
      private IfxConnection m_connection;
      private IntPtr m_hStmt = IntPtr.Zero;
      private int m_iCol;

      private enum SQLCTypes
      {
         SQL_C_WCHAR = -8,
         SQL_C_BINARY = -2
      }
      private SQLCTypes m_cType;
      
      /// <summary>
      /// Each chunk read from the server is at most 64 KB.
      /// </summary>
      const int NMP_LOB_BUFFER_SIZE = 65536;
      private int m_iBufferSize = NMP_LOB_BUFFER_SIZE;
      protected byte[] m_buffer;
      protected int m_iBufferLength;
      protected int m_iBufferPos;
      protected int m_iBytesRetrieved;
      /// <summary>
      /// Stays at -1 until the first Read reports the total length, so -1 means unknown rather than
      /// empty.
      /// </summary>
      protected int m_iLobLength = -1;
      
      const short SQL_DIAG_BYTES_PROCESSED    = 2477;  /* Number of bytes in LOB data read */

      protected IfxDataStream(int iCol, ushort ddTypeIn, IfxCommand command)
      {
         // The caller passes a zero-based column index; the statement handle numbers columns from
         // 1.
         m_iCol = iCol + 1;
         m_connection = command.Connection;
         m_hStmt = command.GetStatementHandle();
         
         // Clearing the lowest bit lets both values of a type pair map to the same DDTypes member
         // before the comparison below.
         DDTypes ddType = (DDTypes)(ddTypeIn & (int)DDTypes.UNCODED_MASK);
         
         // Depending upon the data type of the column, the data can be returned to the application as 
         // converted data or in raw form. 
         // * For all smart large objects (BYTE and TEXT), as well as XML, we want to retrieve the data 
         //   as raw bytes. 
         // * All other character types are converted into unicode char arrays
         
         // Why bother converting all character data to unicode char[]? LOB objects are ALREADY encded 
         // the correct way. So we only need to do extra work for non LOB types.
         if (ddType == DDTypes.SQLDD_LOBBYTES || ddType == DDTypes.SQLDD_XMLSTR_EXTENC) 
         {
            m_cType = SQLCTypes.SQL_C_BINARY;
         }
         else
         {    		    
            m_cType = SQLCTypes.SQL_C_WCHAR;
         }
      }
      
      /// <summary>
      /// Returns the total length of LOB data, in bytes
      /// </summary>
      internal unsafe int Length
      {
         get
         {
            if (m_iLobLength == -1)
            {
               // use 1 as length to avoid reading data 
               Read(0, null, 0, 1);
            }       
            return m_iLobLength;
         }
      }

      internal void Close()
      {
         // Only the buffer is released; the statement handle and connection are left to their
         // owner.
         m_buffer = null;
      }
   }
}
