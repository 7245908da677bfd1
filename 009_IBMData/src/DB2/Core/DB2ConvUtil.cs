using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
	/// DO NOT CHANGE, used by native code
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]

	[SecuritySafeCritical]
	internal unsafe struct Sqlocvcbx
	{
		/// <summary>
		/// dng_str0..7 hold bytes left over from the previous call; dng_str_len says how many are
		/// valid.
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
		internal UInt32 out_len;
		internal UInt16 dng_str_len;
		internal UInt16 out_len_needed;
		internal byte bEBCDICisDBCS;
		internal byte bOutputIncludeBOM;
		internal byte bNoMoreInput;
		internal byte bPreserveSurrogate;
		internal byte bTraceData;
		internal byte bConvertLastChar;
		internal Int16 sInputEndian;
		internal UInt64 flags;

		/// <summary>
		/// Sets only the flags; data_out and out_len are filled by ConvertCp before each native
		/// call.
		/// </summary>
		internal static void Initialize(Sqlocvcbx* pConvCB)
		{
			pConvCB->bEBCDICisDBCS = 0;   // FALSE; // converted codepage is mixed SBCS/DBCS supporting language.
			pConvCB->dng_str_len = 0;   // Dangling string/byte length.
			pConvCB->bOutputIncludeBOM = 0; // FALSE; // To indicate whether to output BOM.
			pConvCB->bNoMoreInput = 1;   // TRUE; // To indicate there's no more input (so to convert dangling characters).
			pConvCB->bPreserveSurrogate = 1;   // TRUE; // to preserve surrogate in MAD, like INCLUDE_SURROGATE does in ICONV
			pConvCB->bTraceData = 1;   // TRUE; // to enable trace
			pConvCB->bConvertLastChar = 0;   // FALSE; // to convert last char regardless of whether it needs BOM
			pConvCB->sInputEndian = -1;  // don't use, can only be set via table by endian driven CCSID
			pConvCB->flags = 1;
		}
	}

	class DB2ConvUtil
	{
		internal const UInt32 SQL_CP_UTF16BE = 1200;
		internal const UInt32 SQL_CP_13488 = 13488;
		internal const UInt32 SQL_CP_UTF16LE = 1202;
		internal const UInt32 SQL_CP_1208 = 1208;
		const UInt32 SQLO_CDRA = 0;

		// EBCDIC code pages, according to the mainframe Unicode CCSID list
		internal static ushort[] EBCDIC_CP = { 37, 273, 274, 277, 278, 280, 284, 285, 290, 297, 300, 420, 423,
			424, 425, 500, 803, 833, 834, 835, 836, 837, 838, 870, 871, 875, 924, 930, 933, 935, 937,
			939, 1025, 1026, 1027, 1047, 1112, 1122, 1123, 1130, 1137, 1140, 1141, 1142, 1143, 1144,
			1145, 1146, 1147, 1148, 1149, 1153, 1154, 1155, 1156, 1157, 1158, 1159, 1160, 1164, 1364,
			1371, 1388, 1390, 1399, 4369, 4396, 4899, 4930, 4933, 4971, 5026, 5035, 5123, 8482, 8616,
			9027, 12708, 12712, 13121, 13124, 16804, 16684, 28709, 62211, 62224, 62229, 62233, 62234,
			62235, 62240, 62245, 62250, 62251
		};

		internal static List<ushort> isEBCDICcp = new System.Collections.Generic.List<ushort>(EBCDIC_CP);

		[SecuritySafeCritical]
		internal static unsafe void CopyAndSwap2(byte* pSource, int iSourceLen, byte* pTarget)
		{
			for (int i = 0; i < iSourceLen; i += 2)
			{
				pTarget[i] = pSource[i + 1];
				pTarget[i + 1] = pSource[i];
			}
		}

		[SecuritySafeCritical]
		internal static unsafe int ConvertCp(byte* pSource, byte* pTarget, int iSourceBytes, int iTargetSize,
			int* piSourceBytesProcessed, int* piTargetBytesReturned, UInt32 uiSourceCodePage,
			UInt32 uiTargetCodePage, Sqlocvcbx* pConvCB)
		{
			// SourceCodepge=<1200|13488> && TargetCodepage=1202
			int rc = 0;

			// UTF-16BE (or 13488) to UTF-16LE is done here by byte swapping; every other pair goes
			// to the native converter.
			if (uiSourceCodePage == SQL_CP_UTF16BE || uiSourceCodePage == SQL_CP_13488)
			{
				if (uiTargetCodePage == SQL_CP_UTF16LE)
				{
					// Fast path only when the input is a whole number of code units and no byte is
					// pending from a previous call.
					if (((iSourceBytes & 1) != 1) && (pConvCB->dng_str_len == 0))
					{
						if (iSourceBytes > iTargetSize)
						{
							// Rounds the target down to even so no unit is split; e.g. iTargetSize
							// 7 copies 6 bytes and returns the truncation warning.
							if (((iTargetSize & 1) == 1))
								iSourceBytes = iTargetSize - 1;
							else
								iSourceBytes = iTargetSize;
							rc = -2029059908;
						}
						CopyAndSwap2(pSource, iSourceBytes, pTarget);
						*piSourceBytesProcessed = iSourceBytes;
						*piTargetBytesReturned = iSourceBytes;
					}
					else
					{
						*piSourceBytesProcessed = 0;
						*piTargetBytesReturned = 0;
						// A pending byte is the high half of a unit; pairing it with the first new
						// byte completes that unit, written swapped.
						if (pConvCB->dng_str_len > 0 && iTargetSize > 1)
						{
							pTarget[1] = pConvCB->dng_str0;
							pConvCB->dng_str_len = 0;
							*pTarget = *pSource;
							pTarget += 2;
							pSource += 1;
							iTargetSize -= 2;
							iSourceBytes -= 1;
							(*piTargetBytesReturned) += 2;
							(*piSourceBytesProcessed) += 1;

						}

						int iBytes = iSourceBytes;
						if (iBytes > iTargetSize)
						{
							iBytes = iTargetSize;
							rc = -2029059908; /* SQL_WARN_TRUNCATED */
						}
						// An odd leftover byte is not copied here; it is either kept as pending or
						// left unprocessed on truncation.
						if ((iBytes & 1) == 1) iBytes -= 1;
						CopyAndSwap2(pSource, iBytes, pTarget);
						if ((iBytes == iSourceBytes) || (rc != 0))
						{
							if (rc == -2029059908)  // target buffer is not big enough to store all source
								(*piSourceBytesProcessed) += iBytes;
							else
								(*piSourceBytesProcessed) += iSourceBytes;
						}
						else
						{
							// Saves the odd last byte for the next call; e.g. 5 source bytes copy
							// 4 and report all 5 processed.
							pConvCB->dng_str0 = pSource[iSourceBytes - 1];
							pConvCB->dng_str_len = 1;
							*piSourceBytesProcessed += iSourceBytes;
						}
						*piTargetBytesReturned += iBytes;
					}
				}
				else
				{
					byte* pLocalSource = pSource;

					pConvCB->data_out = pTarget;
					pConvCB->out_len = (uint)iTargetSize;
					UInt32 uiConvertedChars = 0;

					rc = UnsafeNativeMethods.DB2Sys.sqlocpcv(&pLocalSource, (UInt32)iSourceBytes, uiSourceCodePage,
						uiTargetCodePage, SQLO_CDRA, pConvCB, &uiConvertedChars);


					// On success, truncation or buffer underflow all input counts as consumed; on
					// other errors the native-advanced pointer gives the amount.
					if ((rc == 0) || ((rc == -2029059904)/*DB2SQLO_TRUNCATED*/) ||
						((rc == -2029059894)/*SQLO_BUFF_UNDER*/))
					{
						*piSourceBytesProcessed = iSourceBytes;
					}
					else
					{
						*piSourceBytesProcessed = (int)(pLocalSource - pSource);
					}
					*piTargetBytesReturned = (int)(pConvCB->data_out - pTarget);
				}
			}
			else //not Unicode input
			{
				byte* pLocalSource = pSource;

				pConvCB->data_out = pTarget;
				pConvCB->out_len = (uint)iTargetSize;
				UInt32 uiConvertedChars = 0;

				rc = UnsafeNativeMethods.DB2Sys.sqlocpcv(&pLocalSource, (UInt32)iSourceBytes, uiSourceCodePage,
					uiTargetCodePage, SQLO_CDRA, pConvCB, &uiConvertedChars);

				if ((rc == 0) || ((rc == -2029059904)/*DB2SQLO_TRUNCATED*/) ||
					((rc == -2029059894)/*SQLO_BUFF_UNDER*/))
				{
					*piSourceBytesProcessed = iSourceBytes;
				}
				else
				{
					*piSourceBytesProcessed = (int)(pLocalSource - pSource);
				}
				*piTargetBytesReturned = (int)(pConvCB->data_out - pTarget);
			}
			return rc;
		}

	}

	// DB2CscValidateEIInfo
	//
	//	This class is used to pass the connection string and connect status to the native CSC.
	//	It also provides related methods to begin/end the CSC info validation.
	//
	class DB2CscValidateEIInfo
	{
		internal DB2Connection conn;
		internal bool bValidateEIForTestconn;
		internal bool bDoConnect;
		internal string dbName = null;
		internal string server = null;
		internal string port = null;

		internal DB2CscValidateEIInfo(DB2Connection _conn)
		{
			this.conn = _conn;
		}

		[System.Security.SecuritySafeCritical]
		internal string BeginValidateInfo()
		{
			// The native side fills the buffer with an ANSI string; the reading below assumes it
			// is NUL-terminated within 2048 bytes.
			string buffer;

			const int bufferSize = 2048;  // data length is 2048 bytes in CSC
			CNativeBuffer cscData = new CNativeBuffer(bufferSize);

			// data is assigned in ADONET_BeginValidateCSCInfo_DB2 native method
			UnsafeNativeMethods.DB232.CSCBeginValidateInfoADONET(DB2ConnPool._hEnv, cscData.Ptr, cscData.Length);

			buffer = Marshal.PtrToStringAnsi(cscData.Ptr);
			return buffer;
		}

		[System.Security.SecuritySafeCritical]
		internal string EndValidateInfo(bool connectStatus)
		{
			string buffer;

			const int bufferSize = 2048;  // data length is 2048 bytes in CSC
			CNativeBuffer cscData = new CNativeBuffer(bufferSize);

			// bDoConnect maps to 1/0; a successful connect is passed as 0 and a failure as -1.
			UnsafeNativeMethods.DB232.CSCEndValidateInfoADONET(conn._dbcWrapper._dbc, bDoConnect ? (short)1 : (short)0,
				connectStatus ? (short)0 : (short)(-1), cscData.Ptr, cscData.Length);

			buffer = Marshal.PtrToStringAnsi(cscData.Ptr);
			return buffer;
		}

	}
}
