/*
 * Base class that gives U2 client classes a shared error-message prefix and byte helpers. The
 * string helpers convert text between .NET strings and byte arrays in a given encoding. Only
 * ArgumentNullException is caught; it is traced at error level and rethrown as UciException, while
 * other exceptions pass through unchanged. GetInt and SetInt read and write 32-bit integers with
 * the most significant byte first, and they mirror each other, so SetInt followed by GetInt at the
 * same index returns the original value.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace IBM.Data.U2.Ucinet
{
    public abstract class UniRoot
    {
        /// <summary>
        /// The leading space is part of the prefix and appears at the start of every message built
        /// by GetGenericMessage.
        /// </summary>
        private string m_GenericErrorMessage = " [IBM U2][UCINET]";

        public string GenericErrorMessage
        {
            get { return this.m_GenericErrorMessage; }
            set { this.m_GenericErrorMessage = value; }
        
        }

        /// <summary>
        /// With the default prefix, the arguments ("X", "C", "M") produce " [IBM U2][UCINET] X
        /// Class Name = C Method Name = M".
        /// </summary>
        public string GetGenericMessage(string pMsg,string pClassName,string pMethodName)
        {
            StringBuilder lExceptions = new StringBuilder();
           lExceptions.Append( this.m_GenericErrorMessage);
            lExceptions.Append(" ");
            lExceptions.Append(pMsg);
            lExceptions.Append(" ");
            lExceptions.Append("Class Name = ");
        lExceptions.Append(pClassName);
         lExceptions.Append(" ");
            lExceptions.Append("Method Name = ");
            lExceptions.Append(pMethodName);
            return lExceptions.ToString();
        }

        ~UniRoot()
        {

        }

        /// <summary>
        /// convert to native format
        /// </summary>
        internal byte[] UniCodeStringToByteArray(string pStringVal, Encoding targetEncoding)
        {
           try {

                    // The string is first encoded as UTF-16 and then converted to the target
                    // encoding. Characters the target cannot represent are handled by that
                    // encoding's fallback.
                    Encoding unicodeValue = System.Text.Encoding.Unicode;
                    byte[] unicodeBytes = unicodeValue.GetBytes(pStringVal);
                    byte[] byteArray = Encoding.Convert(unicodeValue, targetEncoding, unicodeBytes);
                    return byteArray;
                }
                catch (ArgumentNullException ae)
                {
                    string lGenericMessage = ae.Message + " Source: " + ae.Source + " Method: " + ae.TargetSite;
                 UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error),lGenericMessage);
                    throw new UciException(lGenericMessage);
                }
        }

        internal string ByteArrayToUniCodeString(byte[] lByteArray, Encoding sourceEncoding)
        {
            
                try
                {
                    // lByteArray.Length is read before the call, so a null array raises
                    // NullReferenceException, which this catch does not wrap.
                    byte[] unicodeByteValue = Encoding.Convert(sourceEncoding, System.Text.Encoding.Unicode, lByteArray, 0, lByteArray.Length);
                    string unicodeString = Encoding.Unicode.GetString(unicodeByteValue);
                    return unicodeString;
                }
                catch (ArgumentNullException ae)
                {
                    string lGenericMessage = ae.Message + " Source: " + ae.Source + " Method: " + ae.TargetSite;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), lGenericMessage);
                    throw new UciException(lGenericMessage);

                }
            
        }

        internal string ArraySegmentToUniCodeString(ArraySegment<Byte> lSegByteData, Encoding sourceEncoding)
        {
            try
            {
                // The encoding decodes straight from the segment's window, with no UTF-16 step. A
                // default ArraySegment has a null Array, which ends in UciException.
                int lStartIndex = lSegByteData.Offset;
               
                int lTotalLength = lSegByteData.Count;
               
                string strResult = sourceEncoding.GetString(lSegByteData.Array,lStartIndex,lTotalLength );
                return strResult;
            }
            catch (ArgumentNullException ae)
            {
                string lGenericMessage = ae.Message + " Source: " + ae.Source + " Method: " + ae.TargetSite;
 UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), lGenericMessage);
                throw new UciException(lGenericMessage);

            }

        }

        internal int GetInt(byte[] lByteArray, int pIndex)
        {
            // pIndex++ changes only the local copy, and four bytes from pIndex must exist. Bytes
            // 00 00 01 02 give 258, and FF FF FF FF give -1.
            int ch1 = ((lByteArray[pIndex++] & 0xff) << 24) +
                ((lByteArray[pIndex++] & 0xff) << 16) +
                ((lByteArray[pIndex++] & 0xff) << 8) +
                (lByteArray[pIndex++] & 0xff);


            return ch1;
        }

        internal void SetInt(byte[] lByteArray, int pIndex, int pVal)
        {
            // For example, pVal 258 writes 00 00 01 02 starting at pIndex. Fewer than four bytes
            // of room throws IndexOutOfRangeException after the earlier bytes have already been
            // written.
            lByteArray[pIndex++] = (byte)((pVal >> 24) & 0xff);
                 lByteArray[pIndex++] = (byte)((pVal >> 16) & 0xff);
                 lByteArray[pIndex++] = (byte)((pVal >> 8) & 0xff);
                 lByteArray[pIndex++] = (byte)(pVal & 0xff);
        }
    }
}
