/*
 * Converts byte buffers between code pages, handling big-endian to little-endian UTF-16 in managed
 * code by swapping byte pairs and sending every other code-page pair to the native sqlocpcv
 * routine. The Sqlocvcbx control block carries state between ConvertCp calls on one stream: a
 * trailing odd byte is held in dng_str0 and dng_str_len until the next call pairs it. Callers must
 * set up the block with Initialize before the first ConvertCp and keep using the same block for
 * the whole stream. EBCDIC_CP and its list copy isEBCDICcp let callers check whether a code page
 * is in the table.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;



namespace IBM.Data.Prireria
{
    /// <summary>
    /// Sequential layout so the struct can be passed by pointer to sqlocpcv; ConvertCp itself reads
    /// and writes dng_str0, dng_str_len, data_out and out_len.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [SecuritySafeCritical]
    internal unsafe struct Sqlocvcbx
    {
        /// <summary>
        /// Holds the odd byte left over at the end of one UTF-16 swap call, consumed by the next
        /// call.
        /// </summary>
        internal byte dng_str0;
        internal byte dng_str1;
        internal byte dng_str2;
        internal byte dng_str3;
        internal byte dng_str4;
        internal byte dng_str5;
        internal byte dng_str6;
        internal byte dng_str7;
        internal byte* data_out;
        internal uint out_len;
        internal ushort dng_str_len;
        internal ushort out_len_needed;
        internal byte bEBCDICisDBCS;
        internal byte bOutputIncludeBOM;
        internal byte bNoMoreInput;
        internal byte bPreserveSurrogate;
        internal byte bTraceData;
        internal byte bConvertLastChar;
        internal short sInputEndian;
        internal ulong flags;

        /// <summary>
        /// Resets the carry-over count to zero and sets the conversion flags; data_out and out_len
        /// are left alone because ConvertCp fills them before each native call.
        /// </summary>
        internal static void Initialize(Sqlocvcbx* pConvCB)
        {
            pConvCB->bEBCDICisDBCS = 0;
            pConvCB->dng_str_len = 0;
            pConvCB->bOutputIncludeBOM = 0;
            pConvCB->bNoMoreInput = 1;
            pConvCB->bPreserveSurrogate = 1;
            pConvCB->bTraceData = 1;
            pConvCB->bConvertLastChar = 0;
            pConvCB->sInputEndian = -1;
            pConvCB->flags = 1;
        }
    }


    class IfxConvUtil
    {
        internal const uint SQL_CP_UTF16BE = 1200;
        internal const uint SQL_CP_13488 = 13488;
        internal const uint SQL_CP_UTF16LE = 1202;
        internal const uint SQL_CP_1208 = 1208;

        const uint SQLO_CDRA = 0;

        internal IfxConvUtil() {}


        /// <summary>
        /// Reverses each pair of bytes, so 00 41 becomes 41 00; callers in this class pass only
        /// even lengths.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe void CopyAndSwap2(byte* pSource, int iSourceLen, byte* pTarget)
        {
            for ( int i = 0; i < iSourceLen; i += 2)
            {
                pTarget[i] = pSource[i + 1];
                pTarget[i + 1] = pSource[i];                
            }
        }

        /// <summary>
        /// Returns 0 or a status code, and reports through the two out pointers how many source
        /// bytes were used and how many target bytes were written.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe int ConvertCp(byte* pSource, byte* pTarget, int iSourceBytes, int iTargetSize,
            int* piSourceBytesProcessed, int* piTargetBytesReturned, 
            uint uiSourceCodePage, uint uiTargetCodePage, Sqlocvcbx* pConvCB)
        {
            int rc = 0;

            if (((uiSourceCodePage == SQL_CP_UTF16BE) || (uiSourceCodePage == SQL_CP_13488)) && 
                (uiTargetCodePage == SQL_CP_UTF16LE))
            {
                // Fast path, taken only when the input is an even count and no byte is pending
                // from an earlier call.
                if ((iSourceBytes & 1) != 1 && (pConvCB->dng_str_len == 0))
                {
                    if (iSourceBytes > iTargetSize)
                    {
                        // Clips to the largest even count that fits, e.g. 10 source bytes into 7
                        // target bytes copies and reports 6, along with the status code below.
                        if ((iTargetSize & 1) == 1)
                            iSourceBytes = iTargetSize - 1;
                        else
                            iSourceBytes = iTargetSize;
                        rc = -2029059908;
                    }
                    IfxConvUtil.CopyAndSwap2(pSource, iSourceBytes, pTarget);
                    *piSourceBytesProcessed = iSourceBytes;
                    *piTargetBytesReturned = iSourceBytes;
                }
                else
                {
                    int len;
                    *piSourceBytesProcessed = 0;
                    *piTargetBytesReturned  = 0;
                    // Pairs the byte saved by the last call with the first new byte, writing them
                    // swapped, so two target bytes are produced from only one new source byte.
                    if (pConvCB->dng_str_len > 0 && iTargetSize > 1)
                    {
                        pTarget[1] = pConvCB->dng_str0;
                        pConvCB->dng_str_len = 0;
                        *pTarget = *pSource;                        
                        pTarget += 2; 
                        pSource ++;
                        iTargetSize -= 2;
                        iSourceBytes--;
                        *piTargetBytesReturned += 2;
                        *piSourceBytesProcessed += 1;

                    }
                    len = iSourceBytes;
                    if (len > iTargetSize)
                    {
                        len = iTargetSize;
                        rc = -2029059908;
                    }
					
                    // An odd remainder is dropped here; the else branch below saves it in dng_str0
                    // when nothing was clipped.
                    if ((len & 1) == 1) //if bytes count is odd, need to truncate last byte
                        len--;

                    CopyAndSwap2(pSource, len, pTarget);
                    if (((len == iSourceBytes)) || (rc != 0))
                    {
                        if (rc == -2029059908)
                        {
                            *piSourceBytesProcessed += len;
                        }
                        else
                        {
                            *piSourceBytesProcessed += iSourceBytes;
                        }
                    }
                    else
                    {
                        // E.g. 5 source bytes and room for 10: 4 bytes are swapped, byte 5 is
                        // saved, and 5 are reported as processed with 4 returned.
                        pConvCB->dng_str0 = pSource[iSourceBytes-1];
                        pConvCB->dng_str_len = 1;
                        *piSourceBytesProcessed += iSourceBytes;
                    }
                    *piTargetBytesReturned += len;
                }
            }
            else
            {
                uint retLen;
                byte* pSourceRun = pSource;
                pConvCB->data_out = pTarget;
                pConvCB->out_len = (uint)iTargetSize;
                // sqlocpcv advances pSourceRun and data_out as it goes, so the counts below are
                // measured from how far those pointers moved.
                rc = UnsafeNativeMethods.IfxSys.sqlocpcv(&pSourceRun, (uint)iSourceBytes, 
                                                 uiSourceCodePage, uiTargetCodePage,
                                                 SQLO_CDRA, pConvCB, &retLen);
                // For these three return codes the whole input is counted as used; any other code
                // reports only the bytes the native routine got through.
                if (rc == 0 || rc == -2029059904 || rc == -2029059894)
                {
                    *piSourceBytesProcessed = iSourceBytes;
                }
                else
                {
                    *piSourceBytesProcessed = (int)(pSourceRun - pSource);
                }
                *piTargetBytesReturned = (int)(pConvCB->data_out - pTarget);
            }

            return rc;
        }

        //Prireria EBCDIC code pages
        internal static ushort[] EBCDIC_CP =
            { 
                37,        273,        274,      277,      278,      280,      284,   285,    290,   297,   300,
                420,       423,        424,      425,      500,      803,      833,   834,    835,   836,   837,
                838,       870,        871,      875,      924,      930,      933,   935,    937,   939,   1025,
                1026,      1027,       1047,     1112,     1122,     1123,     1130,  1137,   1140,  1141,  1142,
                1143,      1144,       1145,     1146,     1147,     1148,     1149,  1153,   1154,  1155,  1156,
                1157,      1158,       1159,     1160,     1164,     1364,     1371,  1388,   1390,  1399,
                4369,      4396,       4899,     4930,     4933,     4971,     5026,  5035,   5123,  8482,
                8616,      9027,       12708,    12712,    13121,    13124,    16804, 16684,  28709,
                62211,     62224,      62229,    62233,    62234,    62235,    62240, 62245,  62250, 62251
            };

        /// <summary>
        /// List copy of the table, so callers can test membership with Contains.
        /// </summary>
        internal static List<ushort> isEBCDICcp = new List<ushort>(EBCDIC_CP);
    }
}
