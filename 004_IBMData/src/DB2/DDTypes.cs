using System;

using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  #region DDTypes enum
  /// <summary>
  /// Codes come in pairs, an even value for non-NULL and the next odd value for the NULL form of
  /// the same type.
  /// </summary>
  internal enum DDTypes
  {
    SQLDD_INVALID            = 0,
    SQLDD_INVALID2           = 1,

    /// <summary>
    /// Integer codes run in blocks of four for each width: big-endian, big-endian NULL,
    /// little-endian, little-endian NULL.
    /// </summary>
    SQLDD_INT4_BE            = 2,	               /* 32-bit integer - Big Endian, non NULL value*/
    SQLDD_NINT4_BE           = 3,	               /* 32-bit integer - Big Endian, NULL value*/
    SQLDD_INT4_LE            = 4,	               /* 32-bit integer - Little Endian, non NULL value*/
    SQLDD_NINT4_LE           = 5,	               /* 32-bit integer - Little Endian, NULL value*/
    SQLDD_INT2_BE            = 6,	               /* 16-bit integer - Big Endian, non NULL value*/
    SQLDD_NINT2_BE           = 7,	               /* 16-bit integer - Big Endian, NULL value*/
    SQLDD_INT2_LE            = 8,	               /* 16-bit integer - Little Endian, non NULL value*/
    SQLDD_NINT2_LE           = 9,	               /* 16-bit integer - Little Endian, NULL value*/
    SQLDD_INT1_BE            = 10,                 /* 8-bit integer - Big Endian, non NULL value*/
    SQLDD_NINT1_BE           = 11,                 /* 8-bit integer - Big Endian, NULL value*/
    SQLDD_INT1_LE            = 12,                 /* 8-bit integer - Little Endian, non NULL value*/
    SQLDD_NINT1_LE           = 13,                 /* 8-bit integer - Little Endian, NULL value*/

    /// <summary>
    /// Float codes use groups of six for each width: 370 format, IEEE big-endian and IEEE
    /// little-endian, each followed by its NULL code.
    /// </summary>
    SQLDD_FLT16_370          = 14,                 /* 16-byte floating point - IBM/370 format, non NULL value*/
    SQLDD_NFLT16_370         = 15,                 /* 16-byte floating point - IBM/370 format, NULL value*/
    SQLDD_FLT16_IEEE_BE      = 16,                 /* 16-byte floating point - IEEE format - Big Endian, non NULL value*/
    SQLDD_NFLT16_IEEE_BE     = 17,                 /* 16-byte floating point - IEEE format - Big Endian, NULL value*/
    SQLDD_FLT16_IEEE_LE      = 18,                 /* 16-byte floating point - IEEE format - Little Endian, non NULL value*/
    SQLDD_NFLT16_IEEE_LE     = 19,                 /* 16-byte floating point - IEEE format - Little Endian, NULL value*/

    SQLDD_FLT8_370           = 20,	               /* 8-byte floating point - IBM/370 format, non NULL value*/
    SQLDD_NFLT8_370          = 21,	               /* 8-byte floating point - IBM/370 format, NULL value*/
    SQLDD_FLT8_IEEE_BE       = 22,	               /* 8-byte floating point - IEEE format - Big Endian, non NULL value*/
    SQLDD_NFLT8_IEEE_BE      = 23,	               /* 8-byte floating point - IEEE format - Big Endian, NULL value*/
    SQLDD_FLT8_IEEE_LE       = 24,                 /* 8-byte floating point - IEEE format - Little Endian, non NULL value*/
    SQLDD_NFLT8_IEEE_LE      = 25,                 /* 8-byte floating point - IEEE format - Little Endian, NULL value*/

    SQLDD_FLT4_370           = 26,                 /* 4-byte floating point - IBM/370 format, non NULL value*/
    SQLDD_NFLT4_370          = 27,                 /* 4-byte floating point - IBM/370 format, NULL value*/
    SQLDD_FLT4_IEEE_BE       = 28,                 /* 4-byte floating point - IEEE format - Big Endian, non NULL value*/
    SQLDD_NFLT4_IEEE_BE      = 29,                 /* 4-byte floating point - IEEE format - Big Endian, NULL value*/
    SQLDD_FLT4_IEEE_LE       = 30,                 /* 4-byte floating point - IEEE format - Little Endian, non NULL value*/
    SQLDD_NFLT4_IEEE_LE      = 31,                 /* 4-byte floating point - IEEE format - Little Endian, NULL value*/
    		
    /// <summary>
    /// Packed, zoned and zoned2 decimal each take a non-NULL and NULL pair; DecimalType names the
    /// same three forms.
    /// </summary>
    SQLDD_DECIMAL            = 32,	               /* Packed decimal, non NULL value*/
    SQLDD_NDECIMAL           = 33,	               /* Packed decimal, NULL value*/
    SQLDD_ZONED              = 34,	               /* Zoned decimal, non NULL value*/
    SQLDD_NZONED             = 35,	               /* Zoned decimal, NULL value*/
    SQLDD_ZONED2             = 36,                 /* Zoned decimal 2, non NULL value*/
    SQLDD_NZONED2            = 37,                 /* Zoned decimal 2, NULL value*/
   	
    SQLDD_NUMCHAR            = 38,                 /* Character decimal, non NULL value*/
    SQLDD_NNUMCHAR           = 39,	               /* Character decimal, NULL value*/

    /// <summary>
    /// The locator codes follow the same big-endian then little-endian order as the integer codes.
    /// </summary>
    SQLDD_RSETLOC_BE         = 40,	               /* Result set locator - Big Endian non NULL value*/
    SQLDD_NRSETLOC_BE        = 41,	               /* Result set locator - Big Endian NULL value*/
    SQLDD_RSETLOC_LE         = 42,	               /* Result set locator - Little Endian non NULL value*/
    SQLDD_NRSETLOC_LE        = 43,	               /* Result set locator - Little Endian NULL value*/

    SQLDD_INT8_BE            = 44,                 /* 64-bit integer - Big Endian, non NULL*/
    SQLDD_NINT8_BE           = 45,                 /* 64-bit integer - Big Endian, NULL */
    SQLDD_INT8_LE            = 46,                 /* 64-bit integer - Little Endian, non NULL*/
    SQLDD_NINT8_LE           = 47,                 /* 64-bit integer - Little Endian NULL*/

    /// <summary>
    /// The small LOB locators come as byte, char and DBCS, each followed by its NULL code.
    /// </summary>
    SQLDD_LOBBLOC            = 48,	               /* LOB bytes locator (small), non NULL value*/
    SQLDD_NLOBBLOC           = 49,	               /* LOB bytes locator (small), NULL value*/
    SQLDD_LOBCLOC            = 50,	               /* LOB char locator (small), non NULL value*/
    SQLDD_NLOBCLOC           = 51,	               /* LOB char locator (small), NULL value*/
    SQLDD_LOBCDBCSLOC        = 52,                 /* LOB DBCS locator (small), non NULL value*/
    SQLDD_NLOBCDBCSLOC       = 53,                 /* LOB DBCS locator (small), NULL value*/

    SQLDD_ROWID              = 54,                 /* Row id, varying length bytes - non NULL*/
    SQLDD_NROWID             = 55,                 /* Row id , varying length bytes - NULL*/

    SQLDD_DATE               = 56,	               /* Date - ISO format, non NULL value*/
    SQLDD_NDATE              = 57,	               /* Date - ISO format, NULL value*/
    SQLDD_TIME               = 58,	               /* Time - ISO format, non NULL value*/
    SQLDD_NTIME              = 59,	               /* Time - ISO format, NULL value*/
    SQLDD_TIMESTAMP          = 60,	               /* Timestamp - ISO format, non NULL value*/
    SQLDD_NTIMESTAMP         = 61,	               /* Timestamp - ISO format, NULL value*/

    // NOTE: Code Page please see DD user guide for details

    SQLDD_FBYTES             = 62,	               /* Fixed-length bytes, code page = 0 (64535) */
    /// <summary>
    /// The byte-string codes differ only in how the length is stored: fixed, 2-byte prefix, 4-byte
    /// prefix or a null terminator.
    /// </summary>
    SQLDD_NFBYTES            = 63,                 /* Fixed-length bytes, code page = 0 (64535), NULL value */
    SQLDD_VBYTES             = 64,	               /* Varchar bytes (2-byte length), code page = 0 (64535)*/
    SQLDD_NVBYTES            = 65,	               /* Varchar bytes (2-byte length), code page = 0 (64535), NULL value*/
    SQLDD_LVBYTES            = 66,	               /* Long varchar bytes (4-byte length), code page = 0 (64535) */
    SQLDD_NLVBYTES           = 67,                 /* Long varchar bytes (4-byte length), code page = 0 (64535), NULL value*/
    SQLDD_NTBYTES            = 68,                 /* Null terminated bytes, code page = code page for CCSID 0, non NULL value*/
    SQLDD_NNTBYTES           = 69,                 /* Null terminated bytes, code page = code page for CCSID 0, NULL value*/

    /// <summary>
    /// The SBCS codes repeat the byte-string length forms, with a nonzero code page.
    /// </summary>
    SQLDD_NTSBCS             = 70,                 /* Null terminated SBCS, code page != 0 (65535), non NULL value*/
    SQLDD_NNTSBCS            = 71,                 /* Null terminated SBCS, code page != 0 (65535), NULL value*/
    SQLDD_FCSBCS             = 72,                 /* Fixed-length SBCS, code page != 0 (65535), non NULL value */
    SQLDD_NFCSBCS            = 73,                 /* Fixed-length SBCS, code page != 0 (65535), NULL value */
    SQLDD_VCSBCS             = 74,                 /* Varchar SBCS (2-byte length), code page != 0 (65535), non NULL value*/
    SQLDD_NVCSBCS            = 75,                 /* Varchar SBCS (2-byte length), code page != 0 (65535), NULL value*/
    SQLDD_LVCSBCS            = 76,                 /* Long varchar SBCS (4-byte length), code page != 0 (65535)*/
    SQLDD_NLVCSBCS           = 77,                 /* Long varchar SBCS (4-byte length), code page != 0 (65535), NULL value*/

    /// <summary>
    /// The DBCS and mixed codes keep the fixed, 2-byte and 4-byte length order used by the SBCS
    /// codes.
    /// </summary>
    SQLDD_FCDBCS             = 78,                 /* Fixed-length DBCS, non NULL value*/
    SQLDD_NFCDBCS            = 79,                 /* Fixed-length DBCS, NULL value*/
    SQLDD_VCDBCS             = 80,                 /* Varchar DBCS (2-byte length), non NULL value*/
    SQLDD_NVCDBCS            = 81,                 /* Varchar DBCS (2-byte length), NULL value*/
    SQLDD_LVCDBCS            = 82,                 /* Long varchar DBCS (4-byte length) */
    SQLDD_NLVCDBCS           = 83,                 /* Long varchar DBCS (4-byte length), NULL value*/

    SQLDD_FCMIXED            = 84,                 /* Fixed length mixed SBCS/DBCS, non NULL value*/
    SQLDD_NFCMIXED           = 85,                 /* Fixed length mixed SBCS/DBCS, NULL value*/
    SQLDD_VCMIXED            = 86,                 /* Varchar mixed SBCS/DBCS (2-byte length), non NULL value*/
    SQLDD_NVCMIXED           = 87,                 /* Varchar mixed SBCS/DBCS (2-byte length), NULL value*/
    SQLDD_LVCMIXED           = 88,                 /* Long varchar mixed SBCS/DBCS (4-byte length)*/
    SQLDD_NLVCMIXED          = 89,                 /* Long varchar mixed SBCS/DBCS (4-byte length), NULL value*/
    		
    SQLDD_NTMIXED            = 90,                 /* Null terminated mixed SBCS/DBCS, non NULL value*/
    SQLDD_NNTMIXED           = 91,                 /* Null terminated mixed SBCS/DBCS, NULL value*/

    /// <summary>
    /// Pascal strings carry a 1-byte length prefix, which limits them to 255 bytes of data.
    /// </summary>
    SQLDD_PASLSBYTES         = 92,                 /* Pascal string bytes (1 byte length), code page = 0 (65535), non NULL value*/
    SQLDD_NPASLSBYTES        = 93,                 /* Pascal string bytes (1 byte length), code page = 0 (65535), NULL value*/
    SQLDD_PASLSSBCS          = 94,                 /* Pascal string SBCS (1 byte length), code page != 0 (65535), non NULL value*/
    SQLDD_NPASLSSBCS         = 95,                 /* Pascal string SBCS (1 byte length), code page != 0 (65535), NULL value*/
    SQLDD_PASLSMIXED         = 96,                 /* Pascal string mixed SBCS/DBCS (1 byte length), non NULL value*/
    SQLDD_NPASLSMIXED        = 97,                 /* Pascal string mixed SBCS/DBCS (1 byte length), NULL value*/

    SQLDD_SBCSDLINK          = 98,                 /* DATALINK SBCS (URL and Comment), non NULL value */
    SQLDD_NSBCSDLINK         = 99,                 /* DATALINK SBCS (URL and Comment), NULL value*/
    SQLDD_MIXEDDLINK         = 100,                /* DATALINK mixed (URL and Comment), non NULL value*/
    SQLDD_NMIXEDDLINK        = 101,                /* DATALINK mixed (URL and Comment), NULL value*/
    		
    /// <summary>
    /// The LOB data codes come as bytes, SBCS, DBCS and mixed, each followed by its NULL code.
    /// </summary>
    SQLDD_LOBBYTES           = 102,                /* LOB binary data, code page = 0 (65535), non NULL value*/
    SQLDD_NLOBBYTES          = 103,                /* LOB binary data, code page = 0 (65535), NULL value*/
    SQLDD_LOBCSBCS           = 104,                /* LOB character data in SBCS, code page != 0 (65535), non NULL value*/
    SQLDD_NLOBCSBCS          = 105,                /* LOB character data in SBCS, code page != 0 (65535), NULL value*/
    SQLDD_LOBCDBCS           = 106,                /* LOB character data in DBCS, non NULL value*/
    SQLDD_NLOBCDBCS          = 107,                /* LOB character data in DBCS, NULL value*/
    SQLDD_LOBCMIXED          = 108,                /* LOB character data in mixed SBCS/DBCS, non NULL value*/
    SQLDD_NLOBCMIXED         = 109,                /* LOB character data in mixed SBCS/DBCS, NULL value*/

    SQLDD_BOOL               = 110,                /* Boolean, non NULL value */
    SQLDD_NBOOL              = 111,                /* Boolean, NULL value */

    /// <summary>
    /// The XML codes separate internal client/server encoding from external encoding.
    /// </summary>
    SQLDD_XMLSTR_INTENC      = 112,               /* XML string value, internal encoding client/server, non NULL value */
    SQLDD_NXMLSTR_INTENC     = 113,               /* XML string value, internal encoding client/server, NULL value */
    SQLDD_XMLSTR_EXTENC      = 114,               /* XML string value, external encoding, non NULL value */
    SQLDD_NXMLSTR_EXTENC     = 115,               /* XML string value, external encoding, NULL value */

    SQLDD_DECFLOAT           = 116,               /* Decimal string, non NULL value */
    SQLDD_NDECFLOAT          = 117,               /* Decimal string, NULL value */

    /// <summary>
    /// These binary codes keep the even non-NULL and odd NULL pattern.
    /// </summary>
    SQLDD_BINARY             = 118,
    SQLDD_NBINARY            = 119,
    SQLDD_VARBINARY          = 120,
    SQLDD_NVARBINARY         = 121,
    // this one does not map to the ones above
    // Codes past SQLDD_NVARBINARY, in the slots that 009's DB2DataDescriptor type table and DB2DataBuffer
    // readers give them: 122/124/126 have no reader (XML in UTF-8 sent as parameter, cursors), 128
    // boolean, 130 binary XML, 132 timestamp with time zone; run-time date is a parameter-only code.
    SQLDD_XMLUTF8BIN         = 122,
    SQLDD_NXMLUTF8BIN        = 123,
    SQLDD_NCURSOR_LE         = 127,
    SQLDD_BOOLEAN            = 128,
    SQLDD_XMLBIN             = 130,
    SQLDD_NXMLBIN            = 131,
    SQLDD_TIMESTAMP_TIMEZONE = 132,
    SQLDD_NTIMESTAMP_TIMEZONE = 133,
    SQLDD_RTDATE             = 134,
    SQLDD_LOBDBCS            = SQLDD_LOBCDBCS,
    // Clears the low (nullable) bit, so both forms of a type compare equal to the non-null code.
    UNCODED_MASK             = 0xFFFE,
    Length                   = 122,
  };
  #endregion
}
