using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
   internal sealed class IfxCharacterStream : IfxDataStream
   {
      internal IfxCharacterStream(int iCol, IfxCommand command)
         : base(iCol, (ushort)DDTypes.SQLDD_XMLSTR_EXTENC, command)
      {
      }
      
      internal int Length
      {
         get
         {
            // Data arrives as UTF-16, two bytes per char, so a 10-byte value gives 5 chars.
            return base.Length / 2;  // To convert length in bytes to length in chars
         }
      }
      
      /// <summary>
      /// Get the contents as a string
      /// </summary>
      internal unsafe string GetString()
      {
         String strBuffer = null;
         if (m_iLobLength == -1)
         {
            // use 1 as length to avoid reading data 
            Read(0, null, 0, 1);
         }         
         // When the first chunk holds the whole value, the string is built straight from m_buffer
         // without a second array.
         if (m_iBufferLength >= m_iLobLength)
         {
            fixed (byte* pTemp = &m_buffer[0])
            {
               strBuffer = Marshal.PtrToStringUni((IntPtr)pTemp, m_iLobLength / 2);
            }
         }
         else
         {
            // Not all data in the m_buffer. Allocate a string and initial its value to 
	        // the content of buffer, then call read() to read the rest of data into it.
            char[] charBuffer = new char[m_iLobLength / 2 + 1];

            fixed (char* pTarget = &charBuffer[0])
   	        {
               byte* pTemp = (byte *)pTarget;
     		   //Copy buffer to the string
   		       Marshal.Copy(m_buffer, 0, (IntPtr)pTemp, m_iBufferLength);
               m_iBytesRetrieved = m_iBufferLength;    		
   		       // Clearing the buffered length keeps later reads from handing out this chunk a
   		       // second time.
   		       m_iBufferLength = 0;  		   
               int iBytesToRetrieve = m_iLobLength - m_iBytesRetrieved;
               if(iBytesToRetrieve > 0)
               {
                  // The rest is written right after the copied chunk, in bytes, into the same char
                  // array.
                  Read(m_iBytesRetrieved,  pTemp,m_iBytesRetrieved, iBytesToRetrieve);      
               }
               strBuffer = Marshal.PtrToStringUni((IntPtr)pTemp, m_iLobLength / 2);
            }	    
         }
         return strBuffer;         
      }

      /// <summary>
      /// Reads chars from the memory stream
      /// </summary>
      /// <param name="iDataIndex">Where to start reading. Same meaning that as passed to GetChars() on the 
      /// OleDbDataReader</param>
      /// <param name="targetBuffer">The char[] to write to</param>
      /// <param name="iTargetIndex">The index in <paramref name="targetBuffer"/> to start writing to</param>
      /// <param name="iCharsToRead">The number of chars to read from the LOB column</param>
      internal unsafe int ReadChars(int iDataIndex, char[] targetBuffer, int iTargetIndex, int iCharsToRead)
      {
         int iBytesRead = 0;        //length read

         fixed (char* pTarget = &targetBuffer[0])
         {
            byte* pTemp = (byte *)pTarget;
            // Char positions and counts are doubled to byte offsets, e.g. 3 chars from char 4
            // means 6 bytes from byte 8.
            iBytesRead = Read(iDataIndex * 2, pTemp, iTargetIndex * 2, iCharsToRead * 2);
         }
         // Halves the byte count back to chars; an odd trailing byte is dropped.
         return iBytesRead / 2;      /* count of char read */
      }
   }
}
