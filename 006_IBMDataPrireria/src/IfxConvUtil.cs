using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// SQL CONVCB data structure definition.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	internal unsafe struct Sqlocvcbx
	{
		internal byte  dng_str0;
		internal byte  dng_str1;
		internal byte  dng_str2;
		internal byte  dng_str3;
		internal byte  dng_str4;
		internal byte  dng_str5;
		internal byte  dng_str6;
		internal byte  dng_str7;
		internal byte* data_out;
		internal UInt32     out_len;
		internal UInt16     dng_str_len;
		internal UInt16     out_len_needed;
		internal byte  bEBCDICisDBCS;
		internal byte  bOutputIncludeBOM; // output string contains BOM
		internal byte  bNoMoreInput;
		internal byte  bPreserveSurrogate;	// preserve surrogates when converting
		internal byte  bTraceData;
		internal byte  bConvertLastChar; // TRUE if its the last character to convert 
		internal short sInputEndian; // byte order of the input, -1 if undefined

		internal static void Initialize(Sqlocvcbx* pConvCB)
		{
      // Initialize convCB Structure
      (*pConvCB).bEBCDICisDBCS       = 0;
      (*pConvCB).dng_str_len         = 0;
      (*pConvCB).bOutputIncludeBOM   = 0;
      (*pConvCB).bNoMoreInput        = 1;
      (*pConvCB).bPreserveSurrogate  = 1;
      (*pConvCB).bTraceData	       = 1;
      (*pConvCB).sInputEndian        = -1;//Undefined
      (*pConvCB).bConvertLastChar    = 0;
		}
	}

	internal class IfxConvUtil
	{
		// EBCDIC code pages, as the 012 copy of this class holds them.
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
		/// Copy of the EBCDIC code page table as a list so callers can test membership with
		/// Contains.
		/// </summary>
		internal static System.Collections.Generic.List<ushort> isEBCDICcp = new System.Collections.Generic.List<ushort>(EBCDIC_CP);

		internal IfxConvUtil()
		{
		 }
		// Code pages used in optimized UTF-16BE/UTF-16 code path
		internal const uint SQL_CP_UTF16BE = 1200;
		internal const uint SQL_CP_13488   = 13488;
		internal const uint SQL_CP_UTF16LE = 1202;
		internal const uint SQL_CP_1208    = 1208; // UTF8

    private const uint SQLO_CDRA = 0;

		/// <summary>
		/// Swaps each byte pair, so input 12 34 becomes 34 12. An odd length reads one byte past
		/// the end of the source.
		/// </summary>
		internal static unsafe void CopyAndSwap2(byte* pSource, int iSourceLen, byte* pTarget)
		{
			for(int i = 0; i < iSourceLen; i+=2)
			{
				pTarget[i] = pSource[i+1];
				pTarget[i+1] = pSource[i];
			}
		}

		/// <summary>
		///  Converts all or part of the character string in a source code page from 'pSource' to
		///  a character string in a target code page at 'pTarget'.
		/// </summary>
		/// <param name="iSourceBytes">Number of bytes of input (in) and output (out)</param>
		/// <param name="iTargetSize">Size of target buffer in byte count</param>
		/// <param name="piSourceBytesProcessed">Number of bytes internally processed</param>
		/// <param name="piTargetBytesReturned">Number of bytes returned</param>
		/// <param name="uiSourceCodePage">Code page used in source string</param>
		/// <param name="uiTargetCodePage">Code page used in target string</param>
		/// <param name="pConvCB">Conversion control block</param>
		/// <returns>0 if ok, -2029059908 or -2029059894 if buffer is too small, another negative integer if error</returns>
		internal static unsafe int ConvertCp(byte* pSource, byte* pTarget,
							 int iSourceBytes, int iTargetSize,
							 int* piSourceBytesProcessed, int* piTargetBytesReturned,
							 uint uiSourceCodePage, uint uiTargetCodePage,
							 Sqlocvcbx* pConvCB)
		{
			int rc = 0; 

			// Short cut to avoid native call for UTF-16BE to UTF-16LE conversion.
			if((uiSourceCodePage==IfxConvUtil.SQL_CP_UTF16BE ||
				uiSourceCodePage==IfxConvUtil.SQL_CP_13488) &&
				uiTargetCodePage==IfxConvUtil.SQL_CP_UTF16LE)
			{
				// Optimized UTF-16BE to UTF-16--it is COMPLETE only if iSourceBytes is NOT odd and
				//    NO leftover byte from the last run is there
				if((iSourceBytes & 1)!=1 && pConvCB->dng_str_len == 0)
				{
					// A short target limits the copy to an even count: a target of 7 with 10
					// source bytes copies 6 and reports buffer too small.
					if(iSourceBytes > iTargetSize)
					{
						// Target buffer too small; copy an even number of bytes only.
						if((iTargetSize & 1)==1)
						{
							iSourceBytes = iTargetSize-1; // MAKE EVEN
						} 
						else
						{
							iSourceBytes = iTargetSize;
						}
						rc = -2029059908;
					}
					// Make a copy while swapping the bytes.
					CopyAndSwap2(pSource, iSourceBytes, pTarget);
					*piSourceBytesProcessed = iSourceBytes;
					*piTargetBytesReturned = iSourceBytes;
				}
				else
				{
					// Slow path: odd input, or one byte held over from the previous call.
					int tmpSourceSize = iSourceBytes;
					int iTargetSizeSave = iTargetSize;
					*piSourceBytesProcessed = 0;
					*piTargetBytesReturned = 0;
										
					// Start preprocessing: take care of the leftover byte from last run:
					if(pConvCB->dng_str_len > 0)
					{
						// The held byte is the high byte of a character, so it goes to the second
						// target byte and the first new input byte goes before it.
						if(iTargetSize > 1)
						{
							// Optimized UTF-16BE to UTF-16
							*(pTarget+1) = pConvCB->dng_str0; // swap
							pConvCB->dng_str_len = 0;
							*(pTarget)=*pSource;
							pTarget +=2;
							pSource ++;
							iTargetSize-=2;
							iSourceBytes--;
							*piTargetBytesReturned = *piTargetBytesReturned + 2;
							*piSourceBytesProcessed = *piSourceBytesProcessed + 1;
						}
						
					}


					// Optimized UTF-16BE to UTF-16 start for the rest of the input
					tmpSourceSize=iSourceBytes;
					// Buffer too small takes priority; an odd remainder is then trimmed to a whole
					// character.
					if(tmpSourceSize>iTargetSize)
					{
						tmpSourceSize=iTargetSize;
						rc = -2029059908; // Indicate buffer is too small
					}
					if((tmpSourceSize & 1)==1)
					{
						tmpSourceSize--;
					}

					CopyAndSwap2(pSource, tmpSourceSize, pTarget);

					// When the buffer was too small, only the copied bytes count as consumed, and
					// no byte is held over.
					if(tmpSourceSize == iSourceBytes || rc != 0) {
						if(rc == -2029059908) {
							*piSourceBytesProcessed  = *piSourceBytesProcessed + tmpSourceSize;
						} else {
							*piSourceBytesProcessed = *piSourceBytesProcessed + iSourceBytes;
						}
					}
					else
					{ 
						// remember the LAST char. Odd number of bytes processed
						pConvCB->dng_str0 = *(pSource+iSourceBytes-1);
						pConvCB->dng_str_len = 1;
						*piSourceBytesProcessed = *piSourceBytesProcessed + iSourceBytes;
					}

					*piTargetBytesReturned = *piTargetBytesReturned + tmpSourceSize;
				}
			}
			else
			{
				byte *pInput = pSource;
				uint uiResult=0;
				pConvCB->data_out = pTarget;
				pConvCB->out_len = (uint)iTargetSize;

				// Other code pages go through the native converter, which advances pInput and
				// data_out as it works.
				rc = UnsafeNativeMethods.IfxSys.sqlocpcv(&pInput,
					(uint)iSourceBytes,
					uiSourceCodePage ,
					uiTargetCodePage,
					IfxConvUtil.SQLO_CDRA, pConvCB,
					&uiResult);
				// For these results the whole input is reported as consumed; otherwise the
				// consumed count is how far pInput moved.
				if(rc == 0 || rc == -2029059904	//SQLOERR
					|| rc == -2029059894			//SQLS_OCV_STR_TOO_SHORT	
					)
				{
					*piSourceBytesProcessed = iSourceBytes;
				}
				else
				{
					*piSourceBytesProcessed = (int)(pInput - pSource);
				}
				*piTargetBytesReturned = (int) (pConvCB->data_out - pTarget);
			}

			return rc;
		}
    }
}
