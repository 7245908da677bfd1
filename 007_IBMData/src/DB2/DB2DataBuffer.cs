/*
 * Decodes the row data that the native DB2 CLI layer returns for an ADO.NET statement, and drives
 * the fetch calls that produce that data. Fetch and FetchScroll (reached through FetchNext,
 * FetchPrevious, FetchRelative and FetchPage) call into UnsafeNativeMethods.DB232, then refresh
 * the wrapper objects and the output data descriptor from the pointers the native side hands back.
 * GetRowData then walks one row of the byte stream: an SQLCA indicator byte, an optional SQLCA, a
 * row indicator byte, and for each column an optional null indicator followed by a value decoded
 * by the reader chosen from m_ReadMethodList. Every reader consumes bytes through the shared
 * m_pDataBuffer and m_iBytesLeft pair and pulls the next native buffer when a value spans buffers,
 * so columns must be read strictly in order. The pd* helpers pack numeric trace identifiers and
 * forward their arguments to DB2Trace.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;
using IBM.Data.DB2Types;
using System.Security;

namespace IBM.Data.Db2 
{
    /// <summary>
    ///    Class to process buffers received from DB2
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal sealed partial class DB2DataBuffer
    {
        /// <summary>
        /// Category values packed by ECF_ID_PACK: NMP_API_ID uses the external category 3 and
        /// NMP_FNC_ID the internal category 2, which is how API-level and function-level trace
        /// points built from the same fnc number are told apart.
        /// </summary>
        static internal uint ECF_ID_CAT_INTERNAL_API = 2;
        static internal uint ECF_ID_CAT_EXTERNAL_API = 3;

        /// <summary>
        /// Product and component values carried by every trace id built here; both are fixed, so
        /// only the function number and the category vary between ids.
        /// </summary>
        static internal uint PROD_DB2        =   3;
        static internal uint SQLT_NMP        =  84;

        /// <summary>
        /// Bit positions for ECF_ID_PACK: the function number sits in the low 16 bits, the category
        /// from bit 16, the component from bit 19 and the product from bit 27. The fields stay
        /// apart only while the function is below 65536, the category below 8 and the component
        /// below 256, because ECF_ID_PACK adds the parts instead of masking them.
        /// </summary>
        static internal uint ECF_ID_CAT_SHIFT  = 16;
        static internal uint ECF_ID_COMP_SHIFT = 19;
        static internal uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// Type tags passed as the t arguments of the DB2Trace calls to describe each traced datum;
        /// for example FetchScroll traces its fetch type and offset as PD_TYPE_STRING after calling
        /// ToString, its row count as PD_TYPE_SINT, and its position flags as PD_TYPE_BOOL.
        /// </summary>
        static internal uint PD_TYPE_BOOL = 34;           //
        static internal uint PD_TYPE_STRING = 6;           // char *
        static internal uint PD_TYPE_SINT = 13;           // sqlint32
        static internal uint PD_TYPE_UINT = 3;           // sqluint32
        static internal uint PD_TYPE_PTR = 1;           //  void *
        static internal uint PD_TYPE_HEXDUMP = 4;           //  dump raw bytes in hex and char
        static internal uint PD_TYPE_DECIMAL = 35;           //  sqlint32 type in a decimal format
        static internal uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923; // 0xAA00=SERVER AA=Connection String data type

        /// <summary>
        /// Worked example for NMP_FNC_ID(224), the constructor's probe: 224 + (2 &lt;&lt; 16) + (84
        /// &lt;&lt; 19) + (3 &lt;&lt; 27) = 224 + 131072 + 44040192 + 402653184 = 446824672.
        /// </summary>
        internal static  uint ECF_ID_PACK (uint iProduct, uint iComponent, uint iCategory, uint iFunction)
        {
            return (uint) (iFunction + (iCategory<<(int)ECF_ID_CAT_SHIFT) +
                           (iComponent<<(int)ECF_ID_COMP_SHIFT) + (iProduct<<(int)ECF_ID_PROD_SHIFT));
        }

        /// <summary>
        /// Trace id for an externally visible entry point, used by the pdApi* wrappers; NMP_FNC_ID
        /// below differs only in the category, so the same fnc number yields distinct ids at the
        /// API and function levels.
        /// </summary>
        internal static uint NMP_API_ID( uint fnc )
        {
            return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        internal static uint NMP_FNC_ID( uint fnc )
        {
            return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        #region PD_LOGGING

        /// <summary>
        /// The pdApiEntry and pdApiEntryN wrappers record entry to a traced API, converting fnc
        /// with NMP_API_ID and forwarding N (type tag, size, value) triples unchanged to the
        /// matching DB2Trace.PDEntryN overload.
        /// </summary>
        static internal void pdApiEntry (uint fnc)
        {
            
            DB2Trace.PDEntry (NMP_API_ID (fnc));
        }

        static internal void pdApiEntry1 (uint fnc, uint t1, int s1, object d1)
        {
            
            DB2Trace.PDEntry1 (NMP_API_ID (fnc), t1, s1, d1);
        }

        static internal void pdApiEntry2 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            
            DB2Trace.PDEntry2 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2);
        }

        static internal void pdApiEntry3 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                                                     uint t3, int s3, object d3)
        {
            
            DB2Trace.PDEntry3 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        static internal void pdApiEntry4 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                                                     uint t3, int s3, object d3, uint t4, int s4, object d4 )
        {
            
            DB2Trace.PDEntry4 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
        }

        static internal void pdApiEntry5 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                                                     uint t3, int s3, object d3, uint t4, int s4, object d4,
                                                                     uint t5, int s5, object d5 )
        {
            
            DB2Trace.PDEntry5 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 );
        }
        
        static internal void pdApiEntry7 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, 
                                                                     uint t3, int s3, object d3, uint t4, int s4, object d4,
                                                                     uint t5, int s5, object d5, uint t6, int s6, object d6,
                                                                     uint t7, int s7, object d7 )
        {
            
            DB2Trace.PDEntry7 (NMP_API_ID (fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6,
                                                 t7, s7, d7 );
        }

        /// <summary>
        /// Exit records always pass zero as the ulong RC argument; pdApiExit reports return code 0,
        /// while pdApiExitRC and the pdApiExitN variants pass the caller's rc through together with
        /// their extra triples.
        /// </summary>
        static internal void pdApiExit (uint fnc)
        {
            ulong RC = 0;
            DB2Trace.PDExit (NMP_API_ID (fnc), 0, RC);
        }

        static internal void pdApiExitRC (uint fnc, int rc)
        {
            ulong RC = 0;
            DB2Trace.PDExit (NMP_API_ID (fnc), rc, RC);
        }

        static internal void pdApiExit1 (uint fnc, int rc,
                                  uint t1, int s1, object d1)
        {
            ulong RC = 0;
            DB2Trace.PDExit1 (NMP_API_ID (fnc), rc, RC, t1, s1, d1);
        }

        static internal void pdApiExit2 (uint fnc, int rc,
                                  uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong RC = 0;
            DB2Trace.PDExit2 (NMP_API_ID (fnc), rc, RC, t1, s1, d1, t2, s2, d2);
        }
        
        static internal void pdApiExit3 ( uint fnc, int rc,
                                 uint t1, int s1, object d1, uint t2, int s2, object d2,
                                 uint t3, int s3, object d3)
        {
            ulong RC = 0;
            DB2Trace.PDExit3 (NMP_API_ID (fnc), rc, RC, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        static internal void pdApiData( uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, "");
        }

        /// <summary>
        /// The pdApiDataN wrappers forward a probe number and N (type tag, size, value) triples to
        /// DB2Trace.PDDataN under the API-level id.
        /// </summary>
        static internal void pdApiData1 (uint fnc, uint probe, uint t1, int s1, object d1)
        {
            
            DB2Trace.PDData1(NMP_API_ID (fnc), probe, t1, s1, d1);
        }

        static internal void pdApiData2 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe,
                             t1, s1, d1, t2, s2, d2);
        }

        static internal void pdApiData3 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                                               uint t3, int s3, object d3)
        {
            
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        static internal void pdApiData4 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                                               uint t3, int s3, object d3, uint t4, int s4, object d4 )
        {
            
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
        }

        /// <summary>
        /// The pdFnc* family mirrors the pdApi* wrappers above but builds its id with NMP_FNC_ID;
        /// the constructor, FetchNext, FetchPrevious, FetchRelative, FetchScroll and BlockForNRows
        /// use it, with each paired entry and exit sharing one fnc number.
        /// </summary>
        static internal void pdFncEntry( uint fnc )
        {
            DB2Trace.PDEntry (NMP_FNC_ID (fnc));
        }

        static internal void pdFncEntry1 (uint fnc, uint t1, int s1, object oData1)
        {
            
            DB2Trace.PDEntry1 (NMP_FNC_ID (fnc), t1, s1, oData1);
        }

        static internal void pdFncEntry2 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            
            DB2Trace.PDEntry2 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2);
        }

        static internal void pdFncEntry3 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
                                                                    uint t3, int s3, object oData3)
        {
            
            DB2Trace.PDEntry3 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }
        
        static internal void pdFncEntry4 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
                                                                    uint t3, int s3, object oData3, uint t4, int s4, object oData4 )
        {
            
            DB2Trace.PDEntry4 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4 );
        }

        static internal void pdFncEntry5 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
                                                                    uint t3, int s3, object oData3, uint t4, int s4, object oData4,
                                                                    uint t5, int s5, object oData5)
        {
            
            DB2Trace.PDEntry5 (NMP_FNC_ID (fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5 );
        }

        /// <summary>
        /// Function-level exit with return code 0; FetchNext, FetchPrevious and FetchRelative call
        /// it from finally blocks, so the exit is recorded even when FetchScroll throws.
        /// </summary>
        static internal void pdFncExit( uint fnc )
        {
            ulong RC = 0;
            DB2Trace.PDExit (NMP_FNC_ID (fnc), 0, RC);
        }

        static internal void pdFncExitRC (uint fnc, int rc)
        {
            ulong RC = 0;
            DB2Trace.PDExit (NMP_FNC_ID (fnc), rc, RC);
        }

        static internal void pdFncExit1 (uint fnc,
                                    int rc, uint t1, int s1,
                                    object d1)
        {
            ulong RC = 0;
            DB2Trace.PDExit1 (NMP_FNC_ID (fnc), rc, RC, t1, s1, d1);
        }

        static internal void pdFncExit2 (uint fnc, int rc,
                                  uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong RC = 0;
            DB2Trace.PDExit2 (NMP_FNC_ID (fnc), rc, RC,
                              t1, s1, d1, t2, s2, d2);
        }

        static internal void pdFncExit3 ( uint fnc, int rc,
                                 uint t1, int s1, object d1, uint t2, int s2, object d2,
                                 uint t3, int s3, object d3 ) 
        {
            ulong RC = 0;
            DB2Trace.PDExit3 (NMP_FNC_ID (fnc), rc, RC, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Records a probe point that has no caller data by tracing a fixed PD_TYPE_STRING marker
        /// under the function-level id.
        /// </summary>
        static internal void pdFncData( uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0,
                             "PROBE ONLY" );
        }

        static internal void pdFncData1( uint fnc,  uint probe,
                                  uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1 );
        }

        static internal void pdFncData2( uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe,
                             t1, s1, d1, t2, s2, d2 );
        }

        static internal void pdFncData3( uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                                               uint t3, int s3, object d3 )
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe,
                             t1, s1, d1, t2, s2, d2, t3, s3, d3 );
        }

        static internal void pdFncData4 ( uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                                                uint t3, int s3, object d3, uint t4, int s4, object d4 )
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe,
                             t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 );
        }

        static internal void pdFncData5 ( uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2,
                                                                uint t3, int s3, object d3, uint t4, int s4, object d4,
                                                                uint t5, int s5, object d5 )
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe,
                             t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        static internal void pdFncStackTrace (uint fnc, uint probe)
        {
            DB2Trace.PDStackTrace( NMP_API_ID(fnc), probe);
        }

        static internal void pdTraceCodePath( uint nbit )
        {
        }
        #endregion PD_LOGGING

        /// <summary>
        /// Signature shared by all column readers: each consumes one non-null value of its type
        /// from the current data buffer, advancing the cursor, and stores the decoded value in the
        /// wrapper.
        /// </summary>
        private delegate void ReadDataSpecific(DB2DataWrapper dataWrapper, DDEntry ddEntry);

        // buffers for client side translation
        private const int CLIENT_CONV_SMALL_SCRATCH_SIZE = 256;
        /// <summary>
        /// Capacity passed to DB2ConvUtil.ConvertCp for m_pBigScratchBuffer; ReadString and
        /// ReadLobString leave it for a larger connection buffer once a source exceeds 32768 bytes,
        /// half of this size.
        /// </summary>
        private const int CLIENT_CONV_BIG_SCRATCH_SIZE = 65536;

        /// <summary>
        /// Count of unread bytes at m_pDataBuffer; IncrementDataBuffer moves both together, and
        /// every reader compares its value size with this count to choose between reading in place
        /// and gathering across buffers.
        /// </summary>
        private long m_iBytesLeft; // Number of valid bytes left in buffer

        /// <summary>
        /// Output data descriptor giving each column's type code, length and code page; Fetch and
        /// FetchScroll create it once and refill it in place on later fetches, and Reset drops it.
        /// </summary>
        internal  DB2DataDescriptor m_outputDD;
        /// <summary>
        /// Descriptor built from flow descriptors when an added row is fetched; the completeness
        /// flag below stops FetchScroll from asking the native side again once the descriptor
        /// reports itself complete.
        /// </summary>
        private DB2DataDescriptor m_insertedRowsDD;
        private bool m_bInsertedRowsDDIsComplete;

        private DB2Command m_command;
        /// <summary>
        /// These four wrap pointers into native statement data; each successful fetch either
        /// creates a wrapper or swaps in the fresh pointer, and GetRowData resets all four before
        /// decoding a row.
        /// </summary>
        private DB2GetDataInfo m_getDataInfo;
        private DB2LocatorInfo m_locatorInfo;
        private DB2GetDataColumnMask m_getDataColMask;
        private DB2DataInfoList m_dataInfoList;
        /// <summary>
        /// Parameter block handed to SQLFetchScrollADONET: Reset fills its size, statement handle
        /// and skip-deleted flag, FetchScroll sets fetch type, offset and row count for each call
        /// and reads back the data buffer, its size, the row handle and the row status.
        /// </summary>
        private DB2FetchScrollParameters m_fetchParams;
        /// <summary>
        /// Position flags: m_BOF starts true so the first FetchNext asks for the first rowset;
        /// FetchScroll clears both on success, sets m_EOF after a failed move with a non-negative
        /// offset and m_BOF after a failed move with a negative one.
        /// </summary>
        private bool m_BOF = true;
        private bool m_EOF = false;
        private bool m_isDeletedRow = false;
        private bool m_isAddedRow = false;
        /// <summary>
        /// Cursor name reported by the native layer during Fetch or FetchScroll, or assigned
        /// through CursorName; a zero name pointer from the native side leaves the previous name in
        /// place.
        /// </summary>
        private string m_cursorName = null;
        private DB2CursorType m_cursorType = DB2CursorType.FowardOnly;
        private IntPtr m_hRow = IntPtr.Zero;
        /// <summary>
        /// Rows decoded from the current rowset: FetchScroll zeroes it, GetRowData increments it
        /// after each complete row, and it is passed to SQLGetNextDataBufferADONET and compared
        /// with m_rowsetSize in EndOfRowset.
        /// </summary>
        private int m_numRowsRead = 0;
        /// <summary>
        /// Rows requested per scroll fetch; FetchNext and FetchPrevious size their moves by it, and
        /// FetchPage overwrites it with the page size.
        /// </summary>
        private int m_rowsetSize = 1;
        /// <summary>
        /// Selects the invariant culture's decimal separator for m_decimalSeperator instead of the
        /// current culture's; see UseCurrentInvariantCulture.
        /// </summary>
        private bool m_bUseCurrentInvariantCulture;

        /// <summary>
        /// Read cursor into the current native data buffer; it and the conversion block and scratch
        /// pointers below are handed out by native fetch and buffer calls, and Reset only nulls
        /// them without releasing anything.
        /// </summary>
        private unsafe byte* m_pDataBuffer = null;
        private IntPtr    m_hStmt = IntPtr.Zero;
        private unsafe Sqlocvcbx *   m_pConvCB = null;
        /// <summary>
        /// Native scratch area filled through ReadBytesSpanBuffers when a fixed-size value
        /// straddles two data buffers, so the value can then be decoded from contiguous bytes.
        /// </summary>
        private unsafe byte* m_pScratchBuffer = null;
        private unsafe byte* m_pScratch2Buffer=null;
        /// <summary>
        /// Conversion output area of CLIENT_CONV_BIG_SCRATCH_SIZE bytes used by ReadString,
        /// ReadLobString and the date, time and timestamp readers after code page conversion.
        /// </summary>
        private unsafe byte* m_pBigScratchBuffer = null;
        private DB2Connection m_connection = null;

        /// <summary>
        /// Dispatch table indexed by the column type code with bit 0 cleared; the constructor fills
        /// it and ReadData invokes the selected entry. Its 134 slots cover type codes up to 133.
        /// </summary>
        private ReadDataSpecific[] m_ReadMethodList = new ReadDataSpecific[134];
        /// <summary>
        /// Forwarded to SQLFetchADONET by Fetch through the BlockForNRows property; it stays -1
        /// until a caller sets it.
        /// </summary>
        private int m_iBlockForNRows = -1;
        
        // array used to cache decimal seperators and its length.
        // Assume .NET Application would not allow changes to the
        // setup of their machine after the execution starts, this
        // array would get populated only once at instantiation of
        // this class.
        private char[] decimalSeparator;

        /// <summary>
        /// Single separator character derived from decimalSeparator, or taken from the invariant
        /// culture when UseCurrentInvariantCulture is true.
        /// </summary>
        private char m_decimalSeperator;

        /// <summary>
        /// Effective fit-high-precision setting; the timestamp and decimal float readers pass true
        /// to their value constructors only when it equals WithTruncate.
        /// </summary>
        internal CS_FitHighPrecisionType eFitHighPrecisionType { get { return _kwFitHighPrecisionType; } }
        /// <summary>
        /// Backing value for eFitHighPrecisionType, assigned once by the constructor.
        /// </summary>
        internal CS_FitHighPrecisionType _kwFitHighPrecisionType;

         
        /// <summary>
        /// The statement handle is read from the command once here and used by every native call
        /// afterwards, so the buffer stays tied to that command's statement; data pointers remain
        /// null until the first fetch.
        /// </summary>
        internal unsafe DB2DataBuffer(DB2Command command, DB2Connection conn)
        {
            pdFncEntry( 224 );
			
            m_command = command;
            m_hStmt = command.GetStatementHandle();
            m_connection = conn;
            // We will cache the decimal separator by assuming that the
            // app will not change the setup while running
            decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
            // The command's setting wins unless it is Unset; an Unset command falls back to the
            // connection's settings, except when no connection is passed, in which case Unset is
            // kept.
            _kwFitHighPrecisionType = command._kwFitHighPrecisionType!=CS_FitHighPrecisionType.Unset || conn==null 
                ? command._kwFitHighPrecisionType 
                : conn._connSettings._kwFitHighPrecisionType;
            // Only the first character of the current culture's separator is kept, so a
            // multi-character separator is reduced to that character.
            m_decimalSeperator = decimalSeparator[0];
            // ReadData clears bit 0 of the type code, so each even slot serves both codes of a
            // pair, for example 72 and 73. Several codes share one reader: 64 and 66 use
            // ReadVarBinary, 72 and 84 use ReadFixedChar, and 102 to 108, 114 and 130 use
            // ReadLobOrXml. Slots never assigned here hold null.
            m_ReadMethodList[0] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[1] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[2] = new ReadDataSpecific(ReadInt32BE);
            m_ReadMethodList[4] = new ReadDataSpecific(ReadInt32LE);
            m_ReadMethodList[6] = new ReadDataSpecific(ReadInt16BE);
            m_ReadMethodList[8] = new ReadDataSpecific(ReadInt16LE);
            m_ReadMethodList[10] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[12] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[14] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[16] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[18] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[20] = new ReadDataSpecific(ReadDouble370);
            m_ReadMethodList[22] = new ReadDataSpecific(ReadDoubleIEEEBE);
            m_ReadMethodList[24] = new ReadDataSpecific(ReadDoubleIEEELE);
            m_ReadMethodList[26] = new ReadDataSpecific(ReadSingle370);
            m_ReadMethodList[28] = new ReadDataSpecific(ReadSingleIEEEBE);
            m_ReadMethodList[30] = new ReadDataSpecific(ReadSingleIEEELE);
            m_ReadMethodList[32] = new ReadDataSpecific(ReadPackedDecimal);
            m_ReadMethodList[116] = new ReadDataSpecific(ReadDecimalFloat);
            m_ReadMethodList[34] = new ReadDataSpecific(ReadZonedDecimal);
            m_ReadMethodList[36] = new ReadDataSpecific(ReadZoned2Decimal);
            m_ReadMethodList[38] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[40] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[42] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[43] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[44] = new ReadDataSpecific(ReadInt64BE);
            m_ReadMethodList[46] = new ReadDataSpecific(ReadInt64LE);
            m_ReadMethodList[48] = new ReadDataSpecific(ReadBlobLocator);
            m_ReadMethodList[50] = new ReadDataSpecific(ReadClobLocator);
            m_ReadMethodList[52] = new ReadDataSpecific(ReadDbClobLocator);
            m_ReadMethodList[54] = new ReadDataSpecific(ReadRowId);
            m_ReadMethodList[56] = new ReadDataSpecific(ReadDate);
            m_ReadMethodList[58] = new ReadDataSpecific(ReadTime);
            m_ReadMethodList[60] = new ReadDataSpecific(ReadTimestamp);
            m_ReadMethodList[62] = new ReadDataSpecific(ReadFixedBinary);
            m_ReadMethodList[64] = new ReadDataSpecific(ReadVarBinary);
            m_ReadMethodList[66] = new ReadDataSpecific(ReadVarBinary);
            m_ReadMethodList[68] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[70] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[72] = new ReadDataSpecific(ReadFixedChar);
            m_ReadMethodList[74] = new ReadDataSpecific(ReadVarChar);
            m_ReadMethodList[76] = new ReadDataSpecific(ReadVarChar);
            m_ReadMethodList[78] = new ReadDataSpecific(ReadFixedGraphic);
            m_ReadMethodList[80] = new ReadDataSpecific(ReadVarGraphic);
            m_ReadMethodList[82] = new ReadDataSpecific(ReadVarGraphic);
            m_ReadMethodList[84] = new ReadDataSpecific(ReadFixedChar);
            m_ReadMethodList[86] = new ReadDataSpecific(ReadVarChar);
            m_ReadMethodList[88] = new ReadDataSpecific(ReadVarChar);
            m_ReadMethodList[90] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[92] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[94] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[96] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[98] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[100] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[102] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[104] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[106] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[108] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[110] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[112] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[114] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[118] = new ReadDataSpecific(ReadFixedBinary);
            m_ReadMethodList[120] = new ReadDataSpecific(ReadVarBinary);
            m_ReadMethodList[122] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[124] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[126] = new ReadDataSpecific(ReadInvalid);
            m_ReadMethodList[128] = new ReadDataSpecific(ReadInt16BE);
            m_ReadMethodList[130] = new ReadDataSpecific(ReadLobOrXml);
            m_ReadMethodList[132] = new ReadDataSpecific(ReadTimestampWithTimeZone);
            
            pdFncExit( 224 );
        }

        /// <summary>
        /// Row handle copied from m_fetchParams.hRow by the last successful FetchScroll; Fetch does
        /// not change it.
        /// </summary>
        internal IntPtr CurrentRowHandle
        {
            get
            {
                return (m_hRow);
            }
        }

        /// <summary>
        /// True until the first successful Fetch or FetchScroll, and true again after FetchScroll
        /// fails on a move with a negative offset.
        /// </summary>
        internal bool IsBOF()
        {
            return (m_BOF);
        }

        /// <summary>
        /// Row count hint forwarded to SQLFetchADONET; both accessors are traced, the setter
        /// recording the new value as PD_TYPE_SINT.
        /// </summary>
        internal int BlockForNRows {
            get {
                pdFncEntry( 1492 );
                pdFncExitRC( 1492, m_iBlockForNRows);
                return (m_iBlockForNRows);
            }
            set {
                pdFncEntry1 (1493, PD_TYPE_SINT, 0, value);
                m_iBlockForNRows = (int) value;
                pdFncExit (1493);
            }
        }

        /// <summary>
        /// Forward-only fetch through SQLFetchADONET, which returns the data buffer, its byte
        /// count, the conversion block, scratch buffers and the four support structures in one
        /// call. SUCCESS and SUCCESS_WITH_INFO yield true, with warnings routed through
        /// HandleErrorNoThrow; TOLERATED_ERROR raises an info message when a handler is attached
        /// and then ends like NO_DATA, returning false; any other code goes to HandleError. A
        /// successful fetch still returns false when latching the statement yields no output
        /// descriptor.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe bool Fetch()
        {

            bool bRC = false;
            DB232.RETCODE rc;
            CLI_GETDATAINFO * pGetDataInfo = null;
            CLIENT_LOCATOR_INFO * pLocatorInfo = null;
            CLI_COLUMNMASK * pGetDataColMask = null;
            db2UCDataInfoList * pDataInfoList = null;
            IntPtr hOutputDD = IntPtr.Zero;
            IntPtr hOutputStmtInfo = IntPtr.Zero;

            // Several out arguments are fields, so m_pDataBuffer, m_iBytesLeft and the scratch
            // pointers are overwritten by this call before its return code is examined.
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchADONET( m_hStmt,
                                                               out pGetDataInfo,
                                                               out pLocatorInfo,
                                                               out pGetDataColMask,
                                                               out pDataInfoList,
                                                               out m_pConvCB,
                                                               out m_pScratchBuffer,
                                                               out m_pBigScratchBuffer,
                                                               out m_iBytesLeft,
                                                               out m_pDataBuffer,
                                                               BlockForNRows);

            if ((rc == DB232.RETCODE.SUCCESS))
            {
                bRC = true;
            }
            else if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
            {
                bRC = true;
                m_command.Connection.HandleErrorNoThrow( m_hStmt,
                                                        DB232.SQL_HANDLE.STMT,
                                                        rc);
            }
            else if (rc == DB232.RETCODE.TOLERATED_ERROR)
            {
                // Warnings are gathered only when someone listens for info messages; otherwise the
                // tolerated error is dropped and the fetch simply reports no data.
                if(m_command.Connection.infoMessageEventHandler != null)
                {
                    DB2ErrorCollection warnings = DB232.GetDiagErrors( m_hStmt,
                                                              DB232.SQL_HANDLE.STMT,
                                                              rc);
                    m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(warnings));
                }
                // Only the local code changes; bRC stays false, so the caller sees the end of
                // data.
                rc = DB232.RETCODE.NO_DATA;
                
            }
            else if (rc != DB232.RETCODE.NO_DATA)
            {
                m_command.Connection.HandleError( m_hStmt, DB232.SQL_HANDLE.STMT,
                                                 rc);
            }

            if (bRC == true)
            {
                // The supporting data for an output expression is attached to
                // the statement handle. When the statement handle is re-used to
                // execute another query, all of this data is reset, and different
                // data is generated to support the new output expressions of the
                // new statement. So, the unmanaged code gives us pointers into
                // data structures that are part of the statement handle. We
                // have to access of all of this volitle data *now*. If we are
                // re-used too soon, we may not have time why a need to access
                // the data, since our access may take us past the rc from
                // SQLFetch().
                //
                // This means that the following four calls have to happen after
                // every SQLFetch(), because all four of the pointers we get back
                // from the unmanaged code become vlatile as soon as we re-use
                // the statement handle to execute another SQL statement.

                if (m_getDataInfo == null)
                {
                    // Created on the first successful fetch and afterwards only re-pointed,
                    // because the native pointers change with each fetch as the comment above
                    // explains.
                    m_getDataInfo = new DB2GetDataInfo(pGetDataInfo);
                }
                else
                {
                    m_getDataInfo.GetDataInfoPtr = pGetDataInfo;
                }

                if (m_locatorInfo == null)
                {
                    m_locatorInfo = new DB2LocatorInfo(pLocatorInfo);
                }
                else
                {
                    m_locatorInfo.LocatorInfoPtr = pLocatorInfo;
                }

                if (m_getDataColMask == null)
                {
                    m_getDataColMask = new DB2GetDataColumnMask(pGetDataColMask);
                }
                else
                {
                    m_getDataColMask.GetDataColMaskPtr = pGetDataColMask;
                }

                if (m_dataInfoList == null)
                {
                    m_dataInfoList = new DB2DataInfoList(m_hStmt, pDataInfoList);
                }
                else
                {
                    m_dataInfoList.DataInfoListPtr = pDataInfoList;
                }

                // The latch handle returned in hOutputStmtInfo is released in the finally block
                // whenever it is non-zero, so the statement is unlatched even when building or
                // refilling the descriptor throws.
                try
                {
                    IntPtr pUnused;
                    IntPtr pUnused2;

                    IntPtr pUnused3;
                    /* These two calls were originally separate, but are combined to
                     * improved performance for latch/unlatch which have a process risk.
                     * If something else gets slipped between in the future, a boolean
                     * need to be passed in and the inner calls can then be made.
                     */
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET(m_hStmt, 1, 
                                                                                out hOutputStmtInfo, 
                                                                                out hOutputDD, 
                                                                                out pUnused, 
                                                                                out pUnused2, 
                                                                                out pUnused3);
                   
                    // The descriptor object is kept across fetches and refilled through
                    // FillDDInfo; a zero descriptor handle or a non-success code turns the fetch
                    // result false.
                    if (hOutputDD != IntPtr.Zero && rc == DB232.RETCODE.SUCCESS) 
                    {
                        if (m_outputDD == null)
                        {
                            m_outputDD = new DB2DataDescriptor( hOutputDD, m_command.Connection);
                        }
                        else
                        {
                            m_outputDD.FillDDInfo( hOutputDD );
                        }
                    }
                    else
                    {
                        bRC = false;
                    }
                    // pUnused3 carries the cursor name as an ANSI string; m_cursorName keeps its
                    // previous value when the pointer is zero.
                    if (pUnused3 != IntPtr.Zero) {
                        m_cursorName = Marshal.PtrToStringAnsi(pUnused3);
                    }
                }
                finally 
                {
                    if (hOutputStmtInfo != IntPtr.Zero)
                    {
                        UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET( hOutputStmtInfo );
                    }
                }
            }
            // BOF is cleared only on success, so a failed first fetch leaves the reader still
            // before the first row.
            if (m_BOF && bRC==true)
            {
                m_BOF = false;
            }
            return (bRC);
        }

        /// <summary>
        /// Set by callers and by FetchPage; EndOfRowset compares the rows decoded so far against
        /// it.
        /// </summary>
        internal int RowSetSize {
            get {
                return m_rowsetSize;
            }
            set {
                m_rowsetSize = value;
            }
        }

        /// <summary>
        /// True once GetRowData has decoded as many rows as the rowset size; with the default size
        /// 1 it becomes true after each decoded row.
        /// </summary>
        internal bool EndOfRowset() //DB2DataReader
        {
            return (m_rowsetSize == m_numRowsRead);
        }

        /// <summary>
        /// GetRowData sets this to true when a Keyset cursor meets a deleted row and never clears
        /// it, so callers reset it through this setter.
        /// </summary>
        internal bool IsDeletedRow //DB2DataReader
        {
            get {
                return m_isDeletedRow;
            }
            set {
                m_isDeletedRow = value;
            }
        }

        /// <summary>
        /// Read-only; FetchScroll sets it from the row status after each successful fetch.
        /// </summary>
        internal bool IsAddedRow { //DB2DataReader
            get {
                return m_isAddedRow;
            }
        }

        /// <summary>
        /// Null until an added row has been fetched and its flow descriptors processed; Reset
        /// clears it.
        /// </summary>
        internal DB2DataDescriptor InsertedRowsDD {
            get {
                return m_insertedRowsDD;
            }
        }

        #region Scrollable Cursor
        /// <summary>
        /// Write-only: stores the type and sets the scrollable byte in the fetch parameters, 0 for
        /// FowardOnly and 1 for any other type; GetRowData also uses the type to accept deleted-row
        /// markers only for Keyset cursors.
        /// </summary>
        internal DB2CursorType CursorType {
            set {
                m_cursorType = value;
                m_fetchParams.fetchInfo.fIsScrollable = (byte) (m_cursorType == DB2CursorType.FowardOnly ? 0 : 1);
            }
        }

        internal string CursorName
        {
            get
            {
                return m_cursorName;
            }
            set
            {
                m_cursorName = value;
            }
        }

        /// <summary>
        /// Changing the flag re-reads the current culture's separator and then picks the invariant
        /// culture's first separator character when true, or the current culture's otherwise;
        /// assigning the value it already has does nothing, so a culture change made meanwhile is
        /// not picked up.
        /// </summary>
        internal bool UseCurrentInvariantCulture
        {
            get { return m_bUseCurrentInvariantCulture; }
            set
            {
                if (value != m_bUseCurrentInvariantCulture)
                {
                    m_bUseCurrentInvariantCulture = value;
                    decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();
                    if (value)
                        m_decimalSeperator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator[0];
                    else
                        m_decimalSeperator = decimalSeparator[0];
                }
            }
        }

        /// <summary>
        /// Moves to the next rowset: while m_BOF is true it requests FetchType.First, afterwards a
        /// Relative move of 0, both for m_rowsetSize rows.
        /// </summary>
        internal bool FetchNext()
        {
            bool fOk;

            pdFncEntry(728);

            try
            {
                if (!m_BOF)
                {
                    fOk = FetchScroll(
                                      FetchType.Relative, 0, m_rowsetSize);
                }
                else
                {
                    fOk = FetchScroll(
                                      FetchType.First, 0, m_rowsetSize);
                }
            }
            finally
            {
                pdFncExit(728);
            }
            return fOk;
        }

        /// <summary>
        /// Moves back one rowset. Away from the end it requests Relative -2 * m_rowsetSize, so a
        /// rowset of 10 sends -20; after EOF it requests -2 * m_rowsetSize + 1, so the same rowset
        /// sends -19.
        /// </summary>
        internal bool FetchPrevious()
        {
            bool fOk;

            pdFncEntry(729);

            try
            {
                if (!m_EOF)
                {
                    fOk = FetchScroll(
                                      FetchType.Relative, -2 * m_rowsetSize, m_rowsetSize);
                }
                else
                {
                    fOk = FetchScroll(
                                      FetchType.Relative, -2 * m_rowsetSize + 1, m_rowsetSize);
                }
            }
            finally
            {
                pdFncExit(729);
            }
            return fOk;
        }

        /// <summary>
        /// Shifts the caller's offset the same way FetchNext's Relative 0 relates to a move of one:
        /// every offset is reduced by one, so FetchRelative(1) sends 0, except a negative offset
        /// after EOF, which passes unchanged; FetchRelative(-3) sends -4 normally and -3 at EOF.
        /// </summary>
        internal bool FetchRelative(long offset)
        {
            bool fOk;

            pdFncEntry(730);

            try
            {
                if (offset < 0)
                {
                    if (!m_EOF)
                    {
                        fOk = FetchScroll(
                                          FetchType.Relative, offset - 1, m_rowsetSize);

                    }
                    else
                    {
                        fOk = FetchScroll(
                                          FetchType.Relative, offset, m_rowsetSize);
                    }
                }
                else
                {
                    fOk = FetchScroll(
                                      FetchType.Relative, offset - 1, m_rowsetSize);
                }
            }
            finally
            {
                pdFncExit(730);
            }
            return fOk;
        }

        /// <summary>
        /// Prepares the buffer for a new result set: data, scratch and conversion pointers and both
        /// descriptors are dropped, and the fetch parameter block is rebuilt. FetchScroll's native
        /// call reads the iSize and hStmt values that only this method sets, so Reset has to run
        /// before scrolling.
        /// </summary>
        internal unsafe void Reset(bool scrollable, bool skipDeleted)
        {
            m_pConvCB = null;
            m_pScratchBuffer = null;
            m_pScratch2Buffer = null;
            m_pBigScratchBuffer = null;
            m_pDataBuffer = null;

            m_iBytesLeft = 0;
                                
            m_outputDD = null;

            m_bInsertedRowsDDIsComplete = false;
            m_insertedRowsDD = null;

            m_fetchParams.fetchInfo.Initialize(scrollable);
            m_fetchParams.iSize = sizeof(DB2FetchScrollParameters);
            m_fetchParams.hStmt = m_hStmt;
            m_fetchParams.bSkipDeleted = (byte) (skipDeleted ? 1 : 0);
        } // void

        /// <summary>
        /// Page offsets are 1-based: FetchPage(1, 25) requests an Absolute fetch at 0 for 25 rows
        /// and also makes 25 the rowset size used by later FetchNext and FetchPrevious calls.
        /// </summary>
        internal bool FetchPage(long offset, int numRows)
        {
            m_rowsetSize = numRows;
            return FetchScroll(FetchType.Absolute, offset - 1, numRows);
        }

        /// <summary>
        /// Performs one scroll fetch and then pulls the working data set for the rows it returned.
        /// NO_DATA still counts as success when more than one row was requested and at least one
        /// came back, so a short final rowset is delivered, while a single-row request at NO_DATA
        /// fails. On failure the sign of the offset decides which position flag is set. Exceptions
        /// are traced as probe 10 and rethrown, and probe 40 and the exit record log the added-row
        /// and position flags and the result.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe bool FetchScroll(FetchType fetchType, long offset, int numRows)
        {
            DB2GetWorkingDataSetParameters GetWorkingDataSetParameters;

            DB232.RETCODE rc;

            bool fOk = false;

            pdFncEntry3(732, 
                       PD_TYPE_STRING, 0, fetchType.ToString(),
                       PD_TYPE_STRING, 0, offset.ToString(),PD_TYPE_SINT,0,numRows);

            try
            {
                // Zeroed before the call so that neither EndOfRowset nor the next buffer request
                // sees the count from the previous rowset.
                m_numRowsRead = 0;

                // m_fetchParams is a struct field, so it is pinned while the native side reads and
                // writes it; the results are read back from the field after the pin ends.
                fixed (DB2FetchScrollParameters* pFetchScrollParameters = &m_fetchParams) 
                {
                    m_fetchParams.sFetchType = (short)fetchType;
                    m_fetchParams.lRowsOffset = offset;
                    m_fetchParams.iRowsToFetch = numRows;

                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchScrollADONET(pFetchScrollParameters );
                }

                if (rc == DB232.RETCODE.SUCCESS)
                {
                    fOk = true;
                }

                else if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
                {
                    fOk = true;
                    m_command.Connection.HandleErrorNoThrow( m_hStmt,
                        DB232.SQL_HANDLE.STMT, rc);
                }

                else if (rc == DB232.RETCODE.NO_DATA)
                {
                    if (numRows > 1 && m_fetchParams.fetchInfo.uiRowsObtained >= 1)
                    {
                        fOk = true;
                    }
                }
                else
                {
                    m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT,rc);
                }

                if (fOk)
                {
                    IntPtr hOutputStmtInfoTemp = IntPtr.Zero;

                    // The data buffer and its size come straight from the parameter block;
                    // GetRowData starts decoding from here.
                    m_pDataBuffer = m_fetchParams.pDataBuffer;
                    m_iBytesLeft  = m_fetchParams.iDataBufferSize;

                    m_hRow        = m_fetchParams.hRow;
                    // A row status of 1 marks the row as added, which later drives the
                    // inserted-rows descriptor.
                    m_isAddedRow  = (m_fetchParams.fetchInfo.bfRowStatus == 1);

                    try
                    {
                        // Every pointer and handle field is cleared before the call, so any the
                        // native side leaves zero is treated below as absent, such as no cursor
                        // name or no output descriptor.
                        GetWorkingDataSetParameters.iSize  = sizeof(DB2GetWorkingDataSetParameters);
                        GetWorkingDataSetParameters.hStmt  = m_hStmt;

                        GetWorkingDataSetParameters.pGetDataInfo = null;
                        GetWorkingDataSetParameters.pLocatorInfo = null;
                        GetWorkingDataSetParameters.pGetDataColMask = null;
                        GetWorkingDataSetParameters.pDataInfoList   = null;

                        GetWorkingDataSetParameters.pOutputDD = IntPtr.Zero;
                        GetWorkingDataSetParameters.pStmtInfoOut = IntPtr.Zero;
                        GetWorkingDataSetParameters.pszCursorName = IntPtr.Zero;

                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetWorkingDataSetADONET(&GetWorkingDataSetParameters);

                        // A non-success code goes to HandleError; if that returns, the fields are
                        // still copied below.
                        if (rc != DB232.RETCODE.SUCCESS)
                        {
                            m_command.Connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                        }
                        if (GetWorkingDataSetParameters.pszCursorName != IntPtr.Zero) 
                        {
                            m_cursorName = Marshal.PtrToStringAnsi(GetWorkingDataSetParameters.pszCursorName);
                        }
                        
                        m_pConvCB         = GetWorkingDataSetParameters.pConvCB;
                        m_pScratchBuffer  = GetWorkingDataSetParameters.pScratchBuffer;
                        m_pBigScratchBuffer = GetWorkingDataSetParameters.pBigScratchBuffer;
                        
                        // Saved before the wrappers are updated so the finally block can release
                        // the statement latch even if creating a wrapper throws.
                        hOutputStmtInfoTemp = GetWorkingDataSetParameters.pStmtInfoOut;

                        if (m_getDataInfo == null)
                        {
                            m_getDataInfo = new DB2GetDataInfo(GetWorkingDataSetParameters.pGetDataInfo);
                        }
                        else
                        {
                            m_getDataInfo.GetDataInfoPtr = GetWorkingDataSetParameters.pGetDataInfo;
                        }

                        if (m_locatorInfo == null)
                        {
                            m_locatorInfo = new DB2LocatorInfo(GetWorkingDataSetParameters.pLocatorInfo);
                        }
                        else
                        {
                            m_locatorInfo.LocatorInfoPtr = GetWorkingDataSetParameters.pLocatorInfo;
                        }

                        if (m_getDataColMask == null)
                        {
                            m_getDataColMask = new DB2GetDataColumnMask(GetWorkingDataSetParameters.pGetDataColMask);
                        }
                        else
                        {
                            m_getDataColMask.GetDataColMaskPtr = GetWorkingDataSetParameters.pGetDataColMask;
                        }

                        if (m_dataInfoList == null)
                        {
                            m_dataInfoList = new DB2DataInfoList(m_hStmt, GetWorkingDataSetParameters.pDataInfoList);
                        }
                        else
                        {
                            m_dataInfoList.DataInfoListPtr = GetWorkingDataSetParameters.pDataInfoList;
                        }

                        // The output descriptor is replaced or refilled only when one is returned;
                        // otherwise the descriptor from the previous fetch stays in use.
                        if (GetWorkingDataSetParameters.pOutputDD != IntPtr.Zero)
                        {
                            if (m_outputDD == null)
                            {
                                m_outputDD = new DB2DataDescriptor(GetWorkingDataSetParameters.pOutputDD, m_command.Connection);
                            }
                            else
                            {
                                m_outputDD.FillDDInfo(GetWorkingDataSetParameters.pOutputDD);
                            }
                        }
                    }
                    finally 
                    {
                        if (hOutputStmtInfoTemp != IntPtr.Zero)
                        {
                            UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(hOutputStmtInfoTemp);
                        }
                    }

                    // Flow descriptors are requested only for added rows and only until the
                    // inserted-rows descriptor is complete; the array is sized by the output
                    // descriptor's value count and pinned for the native call. The first call
                    // creates m_insertedRowsDD from m_outputDD, later calls update it, and both
                    // report whether it is now complete.
                    if (!m_bInsertedRowsDDIsComplete && m_isAddedRow)
                    { 
                        DDValue[] values = new DDValue[m_outputDD.numVals];                        
                        fixed (DDValue * pDDValues = &values[0])
                        {
                            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetFlowDDsADONET(m_hStmt, pDDValues);
                            // A warning is reported without throwing and the fetch still counts as
                            // successful.
                            if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                fOk=true;
                                m_command.Connection.HandleErrorNoThrow(m_hStmt, DB232.SQL_HANDLE.STMT,rc);  
                            }
                            if(this.m_insertedRowsDD!=null)
                            {                            
                                this.m_bInsertedRowsDDIsComplete = this.m_insertedRowsDD.UpdateInsertedRowsDD( values );
                            }
                            else
                            {
                                this.m_bInsertedRowsDDIsComplete = m_outputDD.CreateInsertedRowsDD( values, out m_insertedRowsDD );
                            }
                        }
                    }
                    // Any successful fetch, including a short final rowset, clears both position
                    // flags.
                    m_BOF = false;
                    m_EOF = false;
                }
                else if (offset >= 0)
                {
                    // A failed forward or zero move, such as FetchNext's Relative 0 past the last
                    // rowset, marks the end; the branch below marks the start after a failed
                    // backward move.
                    m_EOF = true;
                }
                else
                {
                    m_BOF = true;
                }
            }
            catch (Exception ex)
            {
                // The message is recorded under probe 10 before the exception propagates, so the
                // trace shows which fetch failed.
                pdFncData1(732,10, PD_TYPE_STRING, 0, ex.Message) ;
                throw ex;
            }
            finally
            {
                pdFncData3(732,40, 
                       PD_TYPE_BOOL, 0, m_isAddedRow ,
                       PD_TYPE_BOOL, 0, m_BOF ,PD_TYPE_BOOL,0, m_EOF);
                pdFncExit1(732,0, PD_TYPE_BOOL, 0, fOk);
            }

            return (fOk);
        }
        #endregion

        /// <summary>
        /// Advances the read position and shrinks the remaining count by the same amount; callers
        /// pass at most m_iBytesLeft, since nothing here checks it, and ReadBytesSpanBuffers uses
        /// it to drain a buffer to zero before requesting the next.
        /// </summary>
        private unsafe void IncrementDataBuffer( long iBytes )
        {
            m_pDataBuffer += iBytes;
            m_iBytesLeft -= iBytes;
        }

        /// <summary>
        /// Requests the first data buffer of the current position, passing the rows already decoded
        /// and the count of externally delivered values from m_dataInfoList. NO_DATA, including a
        /// tolerated error converted to it, returns false so GetRowData can report that no row
        /// remains; any other non-success code goes to HandleError.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe bool GetFirstDataBuffer()
        {
            bool bMoreDataBuffers = true;
            m_pDataBuffer = null;
            m_iBytesLeft = 0;

            DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(
                                               m_hStmt,
                                               m_numRowsRead,
                                               out m_iBytesLeft,
                                               out m_pDataBuffer,
                                               m_dataInfoList.RowSetEXTDTACount);
            // A tolerated error is reported to info message listeners when any are attached and
            // then handled as the end of data.
            if (rc == DB232.RETCODE.TOLERATED_ERROR)
            {
                if(m_command.Connection.infoMessageEventHandler != null)
                {
                    DB2ErrorCollection warnings = DB232.GetDiagErrors( m_hStmt,
                                                              DB232.SQL_HANDLE.STMT,
                                                              rc);
                    m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(warnings));
                }
                rc = DB232.RETCODE.NO_DATA;
            }
            

            if (rc == DB232.RETCODE.NO_DATA)
            {
                bMoreDataBuffers = false;
            }
            else if (rc != DB232.RETCODE.SUCCESS)
            {
                m_command.Connection.HandleError( m_hStmt, DB232.SQL_HANDLE.STMT,
                                                 rc);
            }

            return (bMoreDataBuffers);
        }

        /// <summary>
        /// Same request as GetFirstDataBuffer, used when a value continues past the end of the
        /// current buffer. Running out of data is not expected here, so NO_DATA, and a tolerated
        /// error turned into it, goes to HandleError like any other non-success code.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe void GetNextDataBuffer()
        {
            m_pDataBuffer = null;
            m_iBytesLeft = 0;

            DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetNextDataBufferADONET(
                                               m_hStmt,
                                               m_numRowsRead,
                                               out m_iBytesLeft,
                                               out m_pDataBuffer,
                                               m_dataInfoList.RowSetEXTDTACount);
            if (rc == DB232.RETCODE.TOLERATED_ERROR)
            {
                if(m_command.Connection.infoMessageEventHandler != null)
                {
                    DB2ErrorCollection warnings = DB232.GetDiagErrors( m_hStmt,
                                                              DB232.SQL_HANDLE.STMT,
                                                              rc);
                    m_command.Connection.OnInfoMessage(new DB2InfoMessageEventArgs(warnings));
                }
                rc = DB232.RETCODE.NO_DATA;
            }
            
            if (rc != DB232.RETCODE.SUCCESS)
            {
                m_command.Connection.HandleError( m_hStmt, DB232.SQL_HANDLE.STMT,
                                                 rc);
            }
        }
        
        /// <summary>
        /// Lets the native side parse the SQLCA at the read position; the buffer pointer and byte
        /// count are passed by reference and come back advanced past it. The EOF state from
        /// m_fetchParams is passed along, and NO_DATA returns false, which GetRowData turns into no
        /// row.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe bool ParseSqlca()
        {
            bool fOk = true;
            DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLParseSqlcaADONET(m_hStmt,
                                                ref m_iBytesLeft,
                                                ref m_pDataBuffer,
                                                m_dataInfoList.RowSetEXTDTACount,
                                                m_fetchParams.IsEOF);

            if (rc == DB232.RETCODE.NO_DATA)
            {
                fOk = false;
            }
            else if (rc != DB232.RETCODE.SUCCESS)
            {
                m_command.Connection.HandleError( m_hStmt, 
                    DB232.SQL_HANDLE.STMT, rc);
            }

            return fOk;
        }


        /// <summary>
        /// Copies iCopyLength bytes to a contiguous target, crossing into later buffers as needed.
        /// Example: 8 bytes wanted with 3 left copies 3, drops iCopyLength to 5, moves the target
        /// by 3, drains the buffer, fetches the next one and copies the remaining 5. A following
        /// buffer that again holds too few bytes is drained the same way, one loop turn per buffer.
        /// </summary>
        private unsafe void ReadBytesSpanBuffers( byte * pTargetBuffer, int iCopyLength )
        {
            bool bDone = false;
            
            if (null == pTargetBuffer)
            {
                ADP.TraceException( new System.Exception("null == pTargetBuffer"));
            }

            do
            {
                // Strictly less: a value ending exactly at the buffer's end is copied in place
                // without fetching another buffer.
                if (m_iBytesLeft < iCopyLength)
                {
                    for (int x=0; x < m_iBytesLeft; x++)
                    {
                        pTargetBuffer[x] = m_pDataBuffer[x];
                    }

                    iCopyLength -= ((int)m_iBytesLeft);
                    pTargetBuffer += m_iBytesLeft;
                    IncrementDataBuffer(m_iBytesLeft);
                    GetNextDataBuffer();
                }
                else
                {
                    for (int x=0; x < iCopyLength; x++)
                    {
                        pTargetBuffer[x] = m_pDataBuffer[x];
                    }

                    IncrementDataBuffer( iCopyLength );
                    bDone = true;
                }
            } while (bDone == false);
        }

        // NOTE: this routine must work even if the virtual bit
        // is on, because we initially see whether or not we
        // are virtual on by calling this.
        private unsafe sbyte GetSByte()
        {
            // Read signed because GetRowData tests only the sign of these indicator bytes, where a
            // negative value means no SQLCA, no row data or a null column depending on position.
            // One byte cannot straddle buffers, so an empty buffer is simply replaced by the next
            // one first.
            sbyte value = 0;
            if (m_iBytesLeft >= 1)
            {
                value = (sbyte)*m_pDataBuffer;
                IncrementDataBuffer(1);
            }
            else
            {
                GetNextDataBuffer();
                value = (sbyte)*m_pDataBuffer;
                IncrementDataBuffer(1);
            }
            
            return (value);
        }

        /// <summary>
        /// Unsigned single-byte read used by ReadLobOrXml for the LOB flag byte; like GetSByte it
        /// fetches the next buffer only when the current one is empty.
        /// </summary>
        private unsafe byte GetByte()
        {
            byte value = 0;

            if (m_iBytesLeft >= 1)
            {
                value = *m_pDataBuffer;
                IncrementDataBuffer(1);
            }
            else
            {
                GetNextDataBuffer();
                    
                value = *m_pDataBuffer;
                IncrementDataBuffer(1);
            }
            
            return (value);
        }

        /// <summary>
        /// Reads an 8-byte big-endian integer by reversing the bytes into the local long, which
        /// yields the right value on a little-endian host; ReadLobOrXml uses it for 8- and 9-byte
        /// length headers.
        /// </summary>
        private unsafe long GetInt64BE()
        {
            long value;
            byte * pw = (byte *)&(value);

            if (m_iBytesLeft >= 8)
            {
                *(pw) = m_pDataBuffer[7];
                *(pw+1) = m_pDataBuffer[6];
                *(pw+2) = m_pDataBuffer[5];
                *(pw+3) = m_pDataBuffer[4];
                *(pw+4) = m_pDataBuffer[3];
                *(pw+5) = m_pDataBuffer[2];
                *(pw+6) = m_pDataBuffer[1];
                *(pw+7) = m_pDataBuffer[0];

                IncrementDataBuffer(8);
            }
            else
            {
                // ReadBytesSpanBuffers has already advanced the cursor past the gathered bytes, so
                // no IncrementDataBuffer follows on this branch; the same holds for every split
                // branch in the readers below.
                ReadBytesSpanBuffers( m_pScratchBuffer, 8 );
                
                *(pw) = m_pScratchBuffer[7];
                *(pw+1) = m_pScratchBuffer[6];
                *(pw+2) = m_pScratchBuffer[5];
                *(pw+3) = m_pScratchBuffer[4];
                *(pw+4) = m_pScratchBuffer[3];
                *(pw+5) = m_pScratchBuffer[2];
                *(pw+6) = m_pScratchBuffer[1];
                *(pw+7) = m_pScratchBuffer[0];
           }

           return (value);
        }

        /// <summary>
        /// Builds the value arithmetically from big-endian bytes, independent of host byte order.
        /// Example: 00 00 01 02 gives 258, and a first byte of 0x80 or more makes the result
        /// negative because it shifts into the sign bit.
        /// </summary>
        private unsafe int GetInt32BE()
        {
            int value;

            if (m_iBytesLeft >= 4)
            {
                value = ((m_pDataBuffer[0]) << 24) + 
                        ((m_pDataBuffer[1]) << 16) + 
                        ((m_pDataBuffer[2]) << 8) + 
                        (m_pDataBuffer[3]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers( m_pScratchBuffer, 4 );
                value = ((m_pScratchBuffer[0]) << 24) + 
                        ((m_pScratchBuffer[1]) << 16) + 
                        ((m_pScratchBuffer[2]) << 8) + 
                        (m_pScratchBuffer[3]);
            }

           return (value);
        }

        /// <summary>
        /// Two-byte big-endian length or value; bytes FF FE give 65534, which the cast to short
        /// turns into -2. ReadVarChar, ReadVarGraphic, ReadVarBinary, ReadRowId and ReadLobOrXml
        /// take their lengths from it.
        /// </summary>
        private unsafe short GetInt16BE()
        {
            short value;

            if (m_iBytesLeft >= 2)
            {
                value = (short)(((m_pDataBuffer[0]) << 8) + 
                                (m_pDataBuffer[1]));
                IncrementDataBuffer(2);
            }
            else
            {
                ReadBytesSpanBuffers( m_pScratchBuffer, 2 );
                value = (short)(((m_pScratchBuffer[0]) << 8) + 
                                (m_pScratchBuffer[1]));
           }
           return (value);
        }

        /// <summary>
        /// Reader for type codes 6 and 128, using the same big-endian decoding as GetInt16BE but
        /// storing into Int16Value.
        /// </summary>
        private unsafe void ReadInt16BE(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 2)
            {
                dataWrapper.Int16Value = (short)(((m_pDataBuffer[0]) << 8) +
                                          (m_pDataBuffer[1]));
                IncrementDataBuffer(2);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, 2);
                dataWrapper.Int16Value = (short)(((m_pScratchBuffer[0]) << 8) +
                                          (m_pScratchBuffer[1]));
            }
        }

        /// <summary>
        /// Little-endian counterpart for type code 8: byte 1 is the high byte, so 02 01 gives 258.
        /// </summary>
        private unsafe void ReadInt16LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 2)
            {
                dataWrapper.Int16Value = (short)(((m_pDataBuffer[1]) << 8) +
                                             (m_pDataBuffer[0]));
                IncrementDataBuffer(2);
            }
            else
            {

                ReadBytesSpanBuffers(m_pScratchBuffer, 2);

                dataWrapper.Int16Value = (short)(((m_pScratchBuffer[1]) << 8) +
                                            (m_pScratchBuffer[0]));
            }
        }

        /// <summary>
        /// Big-endian 32-bit reader for type code 2; the result goes to Int32Value.
        /// </summary>
        private unsafe void ReadInt32BE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 4)
            {
                dataWrapper.Int32Value = ((m_pDataBuffer[0]) << 24) +
                                          ((m_pDataBuffer[1]) << 16) +
                                          ((m_pDataBuffer[2]) << 8) +
                                          (m_pDataBuffer[3]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                dataWrapper.Int32Value = ((m_pScratchBuffer[0]) << 24) +
                                          ((m_pScratchBuffer[1]) << 16) +
                                          ((m_pScratchBuffer[2]) << 8) +
                                          (m_pScratchBuffer[3]);
            }
        }

        /// <summary>
        /// Little-endian 32-bit reader for type code 4; bytes 02 01 00 00 give 258.
        /// </summary>
        private unsafe void ReadInt32LE(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (m_iBytesLeft >= 4)
            {
                dataWrapper.Int32Value = ((m_pDataBuffer[3]) << 24) +
                                          ((m_pDataBuffer[2]) << 16) +
                                          ((m_pDataBuffer[1]) << 8) +
                                          (m_pDataBuffer[0]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                dataWrapper.Int32Value = ((m_pScratchBuffer[3]) << 24) +
                                          ((m_pScratchBuffer[2]) << 16) +
                                          ((m_pScratchBuffer[1]) << 8) +
                                          (m_pScratchBuffer[0]);
            }
        }

        /// <summary>
        /// Big-endian 64-bit reader for type code 44, assembling the long by byte reversal like
        /// GetInt64BE.
        /// </summary>
        private unsafe void ReadInt64BE(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            long lTemp;
            byte * pw = (byte *) (&lTemp);

            if (m_iBytesLeft >= 8)
            {
                *(pw) = m_pDataBuffer[7];
                *(pw+1) = m_pDataBuffer[6];
                *(pw+2) = m_pDataBuffer[5];
                *(pw+3) = m_pDataBuffer[4];
                *(pw+4) = m_pDataBuffer[3];
                *(pw+5) = m_pDataBuffer[2];
                *(pw+6) = m_pDataBuffer[1];
                *(pw+7) = m_pDataBuffer[0];
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                
                *(pw) = m_pScratchBuffer[7];
                *(pw+1) = m_pScratchBuffer[6];
                *(pw+2) = m_pScratchBuffer[5];
                *(pw+3) = m_pScratchBuffer[4];
                *(pw+4) = m_pScratchBuffer[3];
                *(pw+5) = m_pScratchBuffer[2];
                *(pw+6) = m_pScratchBuffer[1];
                *(pw+7) = m_pScratchBuffer[0];
            }

            dataWrapper.Int64Value = lTemp;
        }

        /// <summary>
        /// Little-endian 64-bit reader for type code 46; bytes are copied in stored order, which
        /// matches a long's layout on a little-endian host.
        /// </summary>
        private unsafe void ReadInt64LE(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            long lTemp;
            byte * pw = (byte *) (&lTemp);

            if (m_iBytesLeft >= 8)
            {
                *(pw) = m_pDataBuffer[0];
                *(pw+1) = m_pDataBuffer[1];
                *(pw+2) = m_pDataBuffer[2];
                *(pw+3) = m_pDataBuffer[3];
                *(pw+4) = m_pDataBuffer[4];
                *(pw+5) = m_pDataBuffer[5];
                *(pw+6) = m_pDataBuffer[6];
                *(pw+7) = m_pDataBuffer[7];
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                
                *(pw) = m_pScratchBuffer[0];
                *(pw+1) = m_pScratchBuffer[1];
                *(pw+2) = m_pScratchBuffer[2];
                *(pw+3) = m_pScratchBuffer[3];
                *(pw+4) = m_pScratchBuffer[4];
                *(pw+5) = m_pScratchBuffer[5];
                *(pw+6) = m_pScratchBuffer[6];
                *(pw+7) = m_pScratchBuffer[7];
            }

            dataWrapper.Int64Value = lTemp;
        }

        /// <summary>
        /// Reads a 4-byte 370-format single for type code 26, appends four zero bytes to reach the
        /// 8-byte layout GetDoubleFromFloat370 expects, and stores the converted double inside a
        /// DB2Real370.
        /// </summary>
        private unsafe void ReadSingle370(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte * pRawBytes;

            if (m_iBytesLeft >= 4)
            {
                // The pointer is captured before IncrementDataBuffer moves the cursor, so the
                // value is decoded from bytes already counted as consumed; the double, date, time
                // and timestamp readers follow the same pattern.
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 4 );
                pRawBytes = m_pScratchBuffer; 
            }
            byte* ieeeBytes = stackalloc byte[8];
            for (int i = 0; i < 4; i++)
            {
                ieeeBytes[i] = pRawBytes[i];
            }
            for (int i = 4; i < 8; i++)
            {
                ieeeBytes[i] = 0;
            }
            double ieeeDouble = GetDoubleFromFloat370(ieeeBytes, 8);
            dataWrapper.DB2Real370Value = new DB2Real370(ieeeDouble);
        }

        /// <summary>
        /// Type code 28: reverses four big-endian bytes into a float, which is correct on a
        /// little-endian host.
        /// </summary>
        private unsafe void ReadSingleIEEEBE(DB2DataWrapper dataWrapper,
            DDEntry ddEntry)
        {
            Single s;
            byte * ps = (byte *) (&s);

            if (m_iBytesLeft >= 4)
            {
                *(ps)   = m_pDataBuffer[3];
                *(ps+1) = m_pDataBuffer[2];
                *(ps+2) = m_pDataBuffer[1];
                *(ps+3) = m_pDataBuffer[0];
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 4 );
                
                *(ps)   = m_pScratchBuffer[3];
                *(ps+1) = m_pScratchBuffer[2];
                *(ps+2) = m_pScratchBuffer[1];
                *(ps+3) = m_pScratchBuffer[0];
            }

            dataWrapper.SingleValue = s;
        }

        /// <summary>
        /// Type code 30: copies the four bytes in stored order.
        /// </summary>
        private unsafe void ReadSingleIEEELE(DB2DataWrapper dataWrapper,
                    DDEntry ddEntry)
        {
            Single s;
            byte * ps = (byte *) (&s);

            if (m_iBytesLeft >= 4)
            {
                *(ps)   = m_pDataBuffer[0];
                *(ps+1) = m_pDataBuffer[1];
                *(ps+2) = m_pDataBuffer[2];
                *(ps+3) = m_pDataBuffer[3];
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, 4);
                
                *(ps)   = m_pScratchBuffer[0];
                *(ps+1) = m_pScratchBuffer[1];
                *(ps+2) = m_pScratchBuffer[2];
                *(ps+3) = m_pScratchBuffer[3];
            }

            dataWrapper.SingleValue = s;
        }

        /// <summary>
        /// Type code 20: converts an 8-byte 370-format double through GetDoubleFromFloat370 and
        /// stores it as a plain double, whereas ReadSingle370 wraps its result in DB2Real370.
        /// </summary>
        private unsafe void ReadDouble370(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte * pRawBytes;

            if (m_iBytesLeft >= 8)
            {
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                pRawBytes = m_pScratchBuffer;
            }

            dataWrapper.DoubleValue = GetDoubleFromFloat370(pRawBytes, 8);
        }

        /// <summary>
        /// Type code 22: reverses eight big-endian bytes into the double.
        /// </summary>
        private unsafe void ReadDoubleIEEEBE(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            Double d;
            byte * pd = (byte *) (&d);

            if (m_iBytesLeft >= 8)
            {
                *(pd)   = m_pDataBuffer[7];
                *(pd+1) = m_pDataBuffer[6];
                *(pd+2) = m_pDataBuffer[5];
                *(pd+3) = m_pDataBuffer[4];
                *(pd+4) = m_pDataBuffer[3];
                *(pd+5) = m_pDataBuffer[2];
                *(pd+6) = m_pDataBuffer[1];
                *(pd+7) = m_pDataBuffer[0];
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                
                *(pd)   = m_pScratchBuffer[7];
                *(pd+1) = m_pScratchBuffer[6];
                *(pd+2) = m_pScratchBuffer[5];
                *(pd+3) = m_pScratchBuffer[4];
                *(pd+4) = m_pScratchBuffer[3];
                *(pd+5) = m_pScratchBuffer[2];
                *(pd+6) = m_pScratchBuffer[1];
                *(pd+7) = m_pScratchBuffer[0];
            }

            dataWrapper.DoubleValue = d;
        }

        /// <summary>
        /// Type code 24: copies the eight bytes in stored order.
        /// </summary>
        private unsafe void ReadDoubleIEEELE(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            Double d;
            byte * pd = (byte *) (&d);

            if (m_iBytesLeft >= 8)
            {
                *(pd)   = m_pDataBuffer[0];
                *(pd+1) = m_pDataBuffer[1];
                *(pd+2) = m_pDataBuffer[2];
                *(pd+3) = m_pDataBuffer[3];
                *(pd+4) = m_pDataBuffer[4];
                *(pd+5) = m_pDataBuffer[5];
                *(pd+6) = m_pDataBuffer[6];
                *(pd+7) = m_pDataBuffer[7];
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                
                *(pd)   = m_pScratchBuffer[0];
                *(pd+1) = m_pScratchBuffer[1];
                *(pd+2) = m_pScratchBuffer[2];
                *(pd+3) = m_pScratchBuffer[3];
                *(pd+4) = m_pScratchBuffer[4];
                *(pd+5) = m_pScratchBuffer[5];
                *(pd+6) = m_pScratchBuffer[6];
                *(pd+7) = m_pScratchBuffer[7];
            }

            dataWrapper.DoubleValue = d;
        }

        #region Read Strings

        /// <summary>
        /// Fixed-length character reader for codes 72 and 84. Columns flagged IsCodeUnits32Column
        /// carry a 2-byte length prefix and go through ReadVarChar; all others convert exactly
        /// DDlen bytes.
        /// </summary>
        private void ReadFixedChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            // Optimized case - strings can be read in fast
            // "short read" case is handled in ConvertCp

            if (ddEntry.IsCodeUnits32Column) ReadVarChar(dataWrapper, ddEntry);
            else ReadString(dataWrapper, ddEntry, (int)ddEntry.DDlen);

        }

        /// <summary>
        /// Reads the 2-byte big-endian byte count preceding the value and converts that many bytes;
        /// used for codes 74, 76, 86 and 88 as well as from ReadFixedChar.
        /// </summary>
        private void ReadVarChar(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            // This is the code path for reading an individual LONG VARCHAR column as
            // well as the code path for "non-short-read" case for a CHAR column.

            int iSourceBytes;
            iSourceBytes = (int)GetInt16BE();

            ReadString(dataWrapper, ddEntry, iSourceBytes);
        }

        /// <summary>
        /// Graphic lengths count two-byte characters, so a DDlen of 10 converts 20 bytes;
        /// code-units-32 columns take the varying path instead.
        /// </summary>
        private void ReadFixedGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            if (ddEntry.IsCodeUnits32Column) ReadVarGraphic(dataWrapper, ddEntry);
            else ReadString(dataWrapper, ddEntry, ((int)ddEntry.DDlen*2));
        }

        /// <summary>
        /// The prefix counts characters rather than bytes, so a prefix of 5 makes ReadString
        /// convert 10 bytes.
        /// </summary>
        private void ReadVarGraphic(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            // This is the code path for reading an individual LONG VARGRAPHIC column as
            // well as the code path for "non-short-read" case for a GRAPHIC column.

            int iSourceBytes;
            iSourceBytes =(int)GetInt16BE();

            ReadString(dataWrapper, ddEntry, (iSourceBytes*2)); // DBCS graphic string here need double characters
        }

        /// <summary>
        /// Copies exactly DDlen bytes without code page conversion; used for codes 62 and 118.
        /// </summary>
        private void ReadFixedBinary (DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes((int)ddEntry.DDlen);  
        }

        /// <summary>
        /// Copies as many bytes as the 2-byte big-endian prefix states, without conversion; used
        /// for codes 64, 66 and 120.
        /// </summary>
        private void ReadVarBinary(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes(GetInt16BE());            
        }

        /// <summary>
        /// Row ids share the length-prefixed byte layout of varying binary; the wrapper type is
        /// then switched to RowId so callers can tell the two apart.
        /// </summary>
        private void ReadRowId (DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            dataWrapper.BytesValue = GetBytes(GetInt16BE());
            dataWrapper.DWType = DWTypes.RowId;
        }

        #endregion Read Strings

        /// <summary>
        /// Returns a new array of the requested size, filled directly when the current buffer holds
        /// enough bytes and through ReadBytesSpanBuffers otherwise; a zero length returns an empty
        /// array from the direct branch.
        /// </summary>
        private unsafe byte[] GetBytes(int iSourceBytes)
        {
            byte[] b=new byte[iSourceBytes];

            if (m_iBytesLeft >= iSourceBytes)
            {
                for (int i = 0; i < iSourceBytes; i++)
                {
                    b[i] = m_pDataBuffer[i];
                }

                IncrementDataBuffer( iSourceBytes );
            
            }
            else
            {
                // The managed array is pinned so ReadBytesSpanBuffers can write into it through a
                // pointer while crossing buffer boundaries.
                fixed (byte *pb=&b[0])
                {
                    ReadBytesSpanBuffers( pb, iSourceBytes );
                }
            }
            
            return b;
        }

        /// <summary>
        /// Decodes the length header of a LOB or XML column, then either materializes the value,
        /// stores an empty value, or records how long a streamed value is. Each column reaching the
        /// registration call gets an entry in m_dataInfoList, whose RowSetEXTDTACount GetRowData
        /// checks after the row to decide whether SQLFetchLobsADONET must run.
        /// </summary>
        private unsafe void ReadLobOrXml(
            DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            // 0x02 is the flag assumed for header layouts without a flag byte, so such values are
            // neither inline (0x01) nor followed by eight extra bytes (0x03) and are handled as
            // streamed.
            byte lobFlagByte = 0x02;
            int dataLength = 0;
            int actualLength = 0;

            // The DB2 type decides where the value lands: Xml and BinaryXml go to the XML fields,
            // Blob and Byte to the binary fields, and everything else is handled as character
            // data.
            DB2Type db2Type = DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype);

            // Any LOB the wrapper held from a previous row is released before this column is
            // decoded.
            dataWrapper.DisposeLob();

            // Header layouts by size: 9 is a flag byte plus an 8-byte length, 8 is an 8-byte
            // length, 4 and 2 are lengths of that width, all big-endian; any other size throws.
            // Lengths above Int32.MaxValue throw because the length is handled as an int from here
            // on.
            if (ddEntry.DDExtDtaLenSize == 9)
            {
                lobFlagByte = GetByte();
                Int64 tmpDataLength = GetInt64BE();
                if (tmpDataLength > Int32.MaxValue)
                {
                    throw ADP.TraceException( new DataException("iDataLength = " + tmpDataLength));
                }
                else
                {
                    dataLength = (int)tmpDataLength;
                }
            }
            else if (ddEntry.DDExtDtaLenSize == 4)
            {
                dataLength = GetInt32BE();
            }
            else if (ddEntry.DDExtDtaLenSize == 2)
            {
                dataLength = GetInt16BE();
            }
            else if (ddEntry.DDExtDtaLenSize == 8)
            {
                Int64 tmpDataLength = GetInt64BE();
                if (tmpDataLength > Int32.MaxValue)
                {
                    throw ADP.TraceException( new DataException("iDataLength = " + tmpDataLength));
                }
                else
                {
                    dataLength = (int)tmpDataLength;
                }
            }
            else
            {
                throw ADP.TraceException( new DataException("DDExtDtaLenSize = " + ddEntry.DDExtDtaLenSize));
            }

            // Keep track of the length of the data. This will be used in the fetch lob and xml routines
            if (db2Type == DB2Type.DbClob)
            {
                // DbClob lengths are doubled, so a DbClob length of 100 is registered as 200 and,
                // when inline, read as 200 bytes.
                actualLength = dataLength * 2;
            }
            else
            {
                actualLength = dataLength;
            }

            byte * pClientData=null;

            // Registration happens before any branch, so zero-length, inline and streamed values
            // all get an entry; pClientData receives the slot into which the eight extra bytes of
            // a 0x03 value are copied.
            m_dataInfoList.Add(dataWrapper.m_iCol, lobFlagByte, actualLength, out pClientData);

            // Null LOB case. We're done
            if (actualLength == 0)
            {
                // A zero length stores an empty array or empty string instead of reading data; the
                // fallback branch also receives unexpected types, which are only traced before
                // being given an empty string.
                if ((db2Type == DB2Type.Xml) || (db2Type == DB2Type.BinaryXml)) 
                {
                    dataWrapper.XmlBytesValue = new byte[0];
                }
                else if ((db2Type == DB2Type.Blob) || (db2Type == DB2Type.Byte))
                {
                    dataWrapper.LobBytesValue = new byte[0];
                }
                else
                {
                    if ((db2Type != DB2Type.Clob) && (db2Type != DB2Type.DbClob) && (db2Type != DB2Type.Text))
                    {
                        ADP.TraceException(new Exception("Unexpected db2Type: "  + db2Type));
                    }
                    dataWrapper.LobStringValue = string.Empty;
                }
                return;
            }

            // Inline LOB case
            if (lobFlagByte == 0x01)
            {
                // Inline values follow the header directly in the buffer and are read now: XML and
                // binary as raw bytes, character LOBs converted through ReadLobString.
                if ((db2Type == DB2Type.Xml) || (db2Type == DB2Type.BinaryXml)) 
                {
                    dataWrapper.XmlBytesValue = GetBytes(actualLength);
                }
                else if ((db2Type == DB2Type.Blob) || (db2Type == DB2Type.Byte))
                {
                    dataWrapper.LobBytesValue = GetBytes(actualLength);
                }
                else
                {
                    if ((db2Type != DB2Type.Clob) && (db2Type != DB2Type.DbClob) && (db2Type != DB2Type.Text))
                    {
                        ADP.TraceException(new Exception("Unexpected db2Type: "  + db2Type));
                    }
                    ReadLobString(dataWrapper, ddEntry, actualLength);
                }                   
                return;
            }

            // Everything else is a streaming LOB
            if ((db2Type == DB2Type.Xml) || (db2Type == DB2Type.BinaryXml)) 
            {
                // Streamed values record only their length here; nothing more is read from the
                // buffer unless the flag is 0x03.
                dataWrapper.XmlStreamLength = actualLength;
            }
            else if ((db2Type == DB2Type.Blob) || (db2Type == DB2Type.Byte))
            {
                dataWrapper.BinaryStreamLength = actualLength;
            }
            else
            {
                if ((db2Type != DB2Type.Clob) && (db2Type != DB2Type.DbClob) && (db2Type != DB2Type.Text))
                {
                    ADP.TraceException(new Exception("Unexpected db2Type: "  + db2Type));
                }
                dataWrapper.CharacterStreamLength = actualLength;
            }


            // Streaming LOB with char pointer
            if (lobFlagByte == 0x03)
            {
                // A 0x03 value carries eight more bytes, copied into the slot returned by
                // m_dataInfoList.Add, and the wrapper is marked through m_testFlag.
                dataWrapper.m_testFlag = 0x01;

                if (m_iBytesLeft >= 8)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        pClientData[i] = m_pDataBuffer[i];
                    }

                    IncrementDataBuffer( 8 );
                }
                else
                {
                    // Those eight bytes may straddle a buffer boundary, in which case they are
                    // gathered straight into the client slot.
                    ReadBytesSpanBuffers (pClientData, 8 );
                }            
            }
        }

        /// <summary>
        /// Reads a 10-character date and detects its layout from the third character: '/' means
        /// MM/DD/YYYY, '.' means DD.MM.YYYY, and anything else is read with year at 0-3, month at
        /// 5-6 and day at 8-9. Each digit is its byte minus 48, so the characters '1' and '2' give
        /// (49-48)*10 + (50-48) = 12. The result is a DB2TimeStamp built from the bytes and the
        /// parsed DateTime, with the wrapper type set to DateTime.
        /// </summary>
        private unsafe void ReadDate(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte *pRawBytes;
            if (m_iBytesLeft >= 10)
            {
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer(10);
            }
            else
            {
                ReadBytesSpanBuffers (m_pScratchBuffer, 10 );
                pRawBytes = m_pScratchBuffer; 
            }
            DateTime date;
            // Code pages 1208 and 1200 and any page not listed in isEBCDICcp are parsed directly
            // from the raw bytes; the rest are first converted to code page 1208 in
            // m_pBigScratchBuffer and then parsed with the same positions, a non-zero conversion
            // code being thrown as DataException.
            if (ddEntry.DDcodepage==1208 ||
                ddEntry.DDcodepage==1200 ||
                !DB2ConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage)) {
                if (pRawBytes[2] == '/')
                {
                    date = new DateTime((int)((pRawBytes[6]-48) * 1000 + (pRawBytes[7]-48) * 100 +
                                        (pRawBytes[8]-48) * 10 + (pRawBytes[9]-48)),
                                        (int)((pRawBytes[0]-48) * 10 + (pRawBytes[1]-48)),
                                        (int)((pRawBytes[3]-48) * 10 + (pRawBytes[4]-48)));
                }
                else if (pRawBytes[2] == '.')
                {
                    date = new DateTime((int)((pRawBytes[6]-48) * 1000 + (pRawBytes[7]-48) * 100 +
                                        (pRawBytes[8]-48) * 10 + (pRawBytes[9]-48)),                    (int)((pRawBytes[3]-48) * 10 + (pRawBytes[4]-48)),
                                        (int)((pRawBytes[0]-48) * 10 + (pRawBytes[1]-48)));
                }
                else
                {
                    date = new DateTime((int)((pRawBytes[0]-48) * 1000 + (pRawBytes[1]-48) * 100 +
                                        (pRawBytes[2]-48) * 10 + (pRawBytes[3]-48)),
                                        (int)((pRawBytes[5]-48) * 10 + (pRawBytes[6]-48)),
                                        (int)((pRawBytes[8]-48) * 10 + (pRawBytes[9]-48)));
                }
                dataWrapper.DB2TimeStampValue = new DB2TimeStamp(pRawBytes, date, false);
                dataWrapper.DWType = DWTypes.DateTime;
                return;
            }
            else {
                // copy back the error code as well as the length preset for target/source bytes
                Sqlocvcbx.Initialize(m_pConvCB);
                int iTargetBytesReturned,iSourceBytesReturned;

                //copy the converted value into the target buffer
                
                int rc = DB2ConvUtil.ConvertCp(
                                                pRawBytes,
                                                m_pBigScratchBuffer,
                                                10,
                                                CLIENT_CONV_BIG_SCRATCH_SIZE,
                                                &iTargetBytesReturned,
                                                &iSourceBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1208,
                                                m_pConvCB);

                // Conversion failures throw here rather than leaving the wrapper without a value.
                if (rc == 0)
                {
                    if (m_pBigScratchBuffer[2] == '/')
                    {
                        date = new DateTime((int)((m_pBigScratchBuffer[6]-48) * 1000 + (m_pBigScratchBuffer[7]-48) * 100 +
                                            (m_pBigScratchBuffer[8]-48) * 10 + (m_pBigScratchBuffer[9]-48)),
                                            (int)((m_pBigScratchBuffer[0]-48) * 10 + (m_pBigScratchBuffer[1]-48)),
                                            (int)((m_pBigScratchBuffer[3]-48) * 10 + (m_pBigScratchBuffer[4]-48)));
                    }
                    else if (m_pBigScratchBuffer[2] == '.')
                    {
                        date = new DateTime((int)((m_pBigScratchBuffer[6]-48) * 1000 + (m_pBigScratchBuffer[7]-48) * 100 +
                                            (m_pBigScratchBuffer[8]-48) * 10 + (m_pBigScratchBuffer[9]-48)),
                                            (int)((m_pBigScratchBuffer[3]-48) * 10 + (m_pBigScratchBuffer[4]-48)),
                                            (int)((m_pBigScratchBuffer[0]-48) * 10 + (m_pBigScratchBuffer[1]-48)));
                    }
                    else
                    {
                        date = new DateTime((int)((m_pBigScratchBuffer[0]-48) * 1000 + (m_pBigScratchBuffer[1]-48) * 100 +
                                            (m_pBigScratchBuffer[2]-48) * 10 + (m_pBigScratchBuffer[3]-48)),
                                            (int)((m_pBigScratchBuffer[5]-48) * 10 + (m_pBigScratchBuffer[6]-48)),
                                            (int)((m_pBigScratchBuffer[8]-48) * 10 + (m_pBigScratchBuffer[9]-48)));
                    }
                    dataWrapper.DB2TimeStampValue = new DB2TimeStamp(m_pBigScratchBuffer, date, false);
                    dataWrapper.DWType = DWTypes.DateTime;
                    return;
                }
                else {
                    throw ADP.TraceException( new DataException("rc = " + rc));
                }
                
            }
        } // ReadDate()

        /// <summary>
        /// Reads an 8-character time and takes hours, minutes and seconds from positions 0-1, 3-4
        /// and 6-7 without looking at the separators, so '12.30.45' and '12:30:45' both give
        /// 12:30:45. Code pages outside the direct set are converted to 1208 first, as in ReadDate.
        /// </summary>
        private unsafe void ReadTime(DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte *pRawBytes;
            if (m_iBytesLeft >= 8)
            {
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer(8);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 8 );
                pRawBytes = m_pScratchBuffer; 
            }

            if (ddEntry.DDcodepage==1208 ||
                ddEntry.DDcodepage==1200 ||
                !DB2ConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))  {
               dataWrapper.TimeSpanValue = new TimeSpan((int)((pRawBytes[0]-48) * 10 + (pRawBytes[1]-48)),
                                                        (int)((pRawBytes[3]-48) * 10 + (pRawBytes[4]-48)),
                                                        (int)((pRawBytes[6]-48) * 10 + (pRawBytes[7]-48)));
            }
            else {
                Sqlocvcbx.Initialize(m_pConvCB);
                int iTargetBytesReturned,iSourceBytesReturned;

                //copy the converted value into the target buffer
                
                int rc = DB2ConvUtil.ConvertCp(
                                                pRawBytes,
                                                m_pBigScratchBuffer,
                                                10,
                                                CLIENT_CONV_BIG_SCRATCH_SIZE,
                                                &iTargetBytesReturned,
                                                &iSourceBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1208,
                                                m_pConvCB);

                if (rc == 0)
                {
                    dataWrapper.TimeSpanValue = new TimeSpan((int)((m_pBigScratchBuffer[0]-48) * 10 + (m_pBigScratchBuffer[1]-48)),
                                                            (int)((m_pBigScratchBuffer[3]-48) * 10 + (m_pBigScratchBuffer[4]-48)),
                                                            (int)((m_pBigScratchBuffer[6]-48) * 10 + (m_pBigScratchBuffer[7]-48)));
                }
                else {
                    throw ADP.TraceException( new DataException("rc = " + rc));
                }
                
            }
        } // ReadTime()

        /// <summary>
        /// Reads DDlen characters and treats everything past 20 as fraction digits: DDlen 26 gives
        /// six digits, while 19 or 20 give none. Parsing is done by
        /// TimeStampReadBufferData_2_DB2TimeStamp, either on the raw bytes or on their conversion
        /// to code page 1208 for pages listed in isEBCDICcp other than 1208 and 1200.
        /// </summary>
        private unsafe void ReadTimestamp (DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte *pRawBytes;
            // DDlen bytes are consumed whatever the fraction length, and the fixed field positions
            // are then read from within those bytes.
            if (m_iBytesLeft >= ddEntry.DDlen)
            {
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer((int) ddEntry.DDlen);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, (int)ddEntry.DDlen );
                pRawBytes = m_pScratchBuffer; 
            }

            int numFractionDigits = (int)ddEntry.DDlen-20;
            if (numFractionDigits < 1) numFractionDigits = 0;

            // Same code page choice as ReadDate and ReadTime.
            if (ddEntry.DDcodepage==1208 ||
                ddEntry.DDcodepage==1200 ||
                !DB2ConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))  {
                dataWrapper.DB2TimeStampValue = TimeStampReadBufferData_2_DB2TimeStamp
                                    (
                                     pRawBytes,
                                     (int)ddEntry.DDlen,  
                                     numFractionDigits
                                    );

            }
            else {
                // copy back the error code as well as the length preset for target/source bytes
                Sqlocvcbx.Initialize(m_pConvCB);
                int iTargetBytesReturned,iSourceBytesReturned;

                //copy the converted value into the target buffer
                
                int rc = DB2ConvUtil.ConvertCp(
                                                pRawBytes,
                                                m_pBigScratchBuffer,
                                                (int)ddEntry.DDlen,
                                                CLIENT_CONV_BIG_SCRATCH_SIZE,
                                                &iTargetBytesReturned,
                                                &iSourceBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1208,
                                                m_pConvCB);

                if (rc == 0)
                {
                    dataWrapper.DB2TimeStampValue = TimeStampReadBufferData_2_DB2TimeStamp
                                        (
                                         m_pBigScratchBuffer,
                                        (int)ddEntry.DDlen,  
                                        numFractionDigits
                                        );

                }
                else {
                    throw ADP.TraceException( new DataException("rc = " + rc));
                }
                
            }

        } // ReadTimestamp()

        /// <summary>
        /// Parses fixed positions: year 0-3, month 5-6, day 8-9, hour 11-12, minute 14-15, second
        /// 17-18. The fraction is read from the last numFractionDigits bytes before DDlen, so with
        /// DDlen 23 and trailing '1','2','3' the loop adds 1*100 + 2*10 + 3 = 123; that integer is
        /// passed together with its digit count to DB2TimeStamp.
        /// </summary>
        private unsafe DB2TimeStamp TimeStampReadBufferData_2_DB2TimeStamp
                            (   byte * DataBuffer, int DDlen, int numFractionDigits) 
         {
            int year, month, day, hour, minute, second;
            long nanosecond = 0;

            year = (int)((DataBuffer[0]-48) * 1000 + (DataBuffer[1]-48) * 100 +
                         (DataBuffer[2]-48) * 10 + (DataBuffer[3]-48));
            month = (int)((DataBuffer[5]-48) * 10 + (DataBuffer[6]-48));
            day = (int)((DataBuffer[8]-48) * 10 + (DataBuffer[9]-48));
            hour = (int)((DataBuffer[11]-48) * 10 + (DataBuffer[12]-48));
            minute = (int)((DataBuffer[14]-48) * 10 + (DataBuffer[15]-48));
            second = (int)((DataBuffer[17]-48) * 10 + (DataBuffer[18]-48));

            // Digit i places from the end is weighted by 10^(i-1), so the loop runs from the most
            // significant fraction digit to the least.
            for (int i=numFractionDigits; i>0; i--)
            {
                nanosecond += (DataBuffer[DDlen-i]-48)
                                    * (long)Math.Pow(10, i-1);
            }

            // Zero year, month or day values are raised to 1; hour, minute and second are passed
            // as parsed.
            if (year == 0) { year = 1; }
            if (month == 0) { month = 1; }
            if (day == 0) { day = 1; }

            return new DB2TimeStamp(year, month, day, hour, minute,
                        second, nanosecond, numFractionDigits, false,
                        eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);

            
        } // TimeStampReadBufferData_2_DB2TimeStamp()

        /// <summary>
        /// Reads the offset that follows the timestamp part: it starts at 19, plus the fraction
        /// digits and one more for the '.' when there are any, so with six digits the sign sits at
        /// 26, hours at 27-28 and minutes at 30-31. The sign applies to both parts, so '-05:30'
        /// gives TimeSpan(-5, -30, 0), minus five and a half hours.
        /// </summary>
        private unsafe TimeSpan TimeZoneReadBufferData_2_TimeSpan
                            (   byte * DataBuffer, int numFractionDigits) 
         {
            
            int hour, minute;
            int offset = 19 + numFractionDigits + (numFractionDigits != 0 ? 1 : 0); // '.' in case there are numFractionDigits
            
           
            int s = 1;
            if (*(DataBuffer + offset) == '-')
            {
                s = -1;             
            }
            else if (*(DataBuffer + offset) != '+') 
            {
                // An unexpected sign character is only traced, and the offset is then read as
                // positive.
                ADP.TraceException( new DataException("Unknown Sign symbol in offset part of Timestamp with Time Zone"));
            }
              
            hour = (int)((DataBuffer[offset+1]-48) * 10 + (DataBuffer[offset+2]-48));
            minute = (int)((DataBuffer[offset+4]-48) * 10 + (DataBuffer[offset+5]-48));
            
            return new TimeSpan( hour * s, minute * s, 0);
        } // TimeZoneReadBufferData_2_TimeSpan()

        /// <summary>
        /// Derives the fraction digit count and byte count from DDlen: 147 means no fraction and 27
        /// bytes, any other value gives DDlen - 148 digits and 28 + digits bytes, so DDlen 154
        /// reads 34 bytes with six digits. The first two bytes are skipped, and the rest hold the
        /// timestamp followed by a six-character offset, so the timestamp part ends at copyLength -
        /// 6, which is 32 - 6 = 26 in that example.
        /// </summary>
        private unsafe void ReadTimestampWithTimeZone (DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            byte *pRawBytes;
            int numFractionDigits=0;
            int copyLength;

            if (ddEntry.DDlen == 147) 
            {
                numFractionDigits = 0; 
                copyLength =27;
            }
            else 
            {
                numFractionDigits = (int)ddEntry.DDlen-148;
                copyLength = 28+numFractionDigits;
            }
            
            // Only copyLength bytes are consumed, which is not DDlen for this type.
            if (m_iBytesLeft >= copyLength)
            {
                pRawBytes = m_pDataBuffer;
                IncrementDataBuffer(copyLength);
            }
            else
            {
                ReadBytesSpanBuffers(m_pScratchBuffer, copyLength);
                pRawBytes = m_pScratchBuffer; 
            }
            // move behind the two leading bytes
            pRawBytes+=2;

            DB2TimeStamp dt;
            TimeSpan o;
            copyLength-=2;
            
            if (numFractionDigits < 1) numFractionDigits = 0;

            if (ddEntry.DDcodepage==1208 ||
                ddEntry.DDcodepage==1200 ||
                !DB2ConvUtil.isEBCDICcp.Contains(ddEntry.DDcodepage))  {
                // copyLength - 6 is passed as the timestamp length so the fraction digits are read
                // from just before the offset rather than from the end of the value.
                dt = TimeStampReadBufferData_2_DB2TimeStamp
                                    (
                                     pRawBytes,
                                     copyLength-6,  
                                     numFractionDigits
                                    );
                
                // Both parsers read from the same pointer; the offset position comes from the
                // fraction digit count, not from copyLength.
                o = TimeZoneReadBufferData_2_TimeSpan (pRawBytes, numFractionDigits);

                dataWrapper.DB2TimeStampOffsetValue = new DB2TimeStampOffset (dt,o);

            }
            else {
                // copy back the error code as well as the length preset for target/source bytes
                Sqlocvcbx.Initialize(m_pConvCB);
                int iTargetBytesReturned,iSourceBytesReturned;

                //copy the converted value into the target buffer
                
                int rc = DB2ConvUtil.ConvertCp(
                                                pRawBytes,
                                                m_pBigScratchBuffer,
                                                copyLength,
                                                CLIENT_CONV_BIG_SCRATCH_SIZE,
                                                &iTargetBytesReturned,
                                                &iSourceBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1208,
                                                m_pConvCB);

                if (rc == 0)
                {
                    dt = TimeStampReadBufferData_2_DB2TimeStamp
                                        (
                                         m_pBigScratchBuffer,
                                        copyLength-6,  
                                        numFractionDigits
                                        );

                    o = TimeZoneReadBufferData_2_TimeSpan (m_pBigScratchBuffer, numFractionDigits);
    

                    dataWrapper.DB2TimeStampOffsetValue = new DB2TimeStampOffset (dt,o);
                }
                else {
                    throw ADP.TraceException( new DataException("rc = " + rc));
                }
                
            }

        } // ReadTimestampWithTimeZone()

        /// <summary>
        /// Builds a DecimalNumber from DDlen bytes, in place or from scratch when split, and a
        /// DecimalContext from the same length; the resulting DB2DecimalFloat receives true for
        /// truncation only when the fit setting is WithTruncate.
        /// </summary>
        private unsafe void ReadDecimalFloat(
			DB2DataWrapper dataWrapper, DDEntry ddEntry)
		{
			DecimalNumber dNumber;
			if (m_iBytesLeft >= ddEntry.DDlen)
            {

				dNumber = new DecimalNumber (
					m_pDataBuffer,
					0,
					(ushort)ddEntry.DDlen
					);
                IncrementDataBuffer((int)ddEntry.DDlen);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, (int)ddEntry.DDlen );

				dNumber = new DecimalNumber (
					m_pScratchBuffer,
					0,
					(ushort)ddEntry.DDlen
					);
 			}
			// The length is cast to byte for the context and to ushort for the number.
			DecimalContext dContext = new DecimalContext ((byte)ddEntry.DDlen);

			dataWrapper.DB2DecimalFloatValue = new DB2DecimalFloat(
				dNumber,	
				dContext,
				eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
		}

        /// <summary>
        /// Locator readers take four little-endian bytes (byte 3 most significant), release any LOB
        /// the wrapper held, set the matching stream length to -1 instead of a length, and pass the
        /// locator value to m_locatorInfo. GetRowData calls AddNullLocator for null locator
        /// columns, so each locator column, null or not, reaches m_locatorInfo.
        /// </summary>
        private unsafe void ReadClobLocator(
			DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locatorValue;

            if (m_iBytesLeft >= 4)
            {
                locatorValue = ((m_pDataBuffer[3]) << 24) + 
                                ((m_pDataBuffer[2]) << 16) +
                                ((m_pDataBuffer[1]) << 8) +
                                (m_pDataBuffer[0]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 4 );
                locatorValue = ((m_pScratchBuffer[3]) << 24) + 
                               ((m_pScratchBuffer[2]) << 16) +
                               ((m_pScratchBuffer[1]) << 8) +
                               (m_pScratchBuffer[0]);
            }

            dataWrapper.DisposeLob();
            dataWrapper.CharacterStreamLength = -1;
            m_locatorInfo.AddClobLocator(locatorValue);
        }

        /// <summary>
        /// Binary counterpart of ReadClobLocator: the same decoding, with BinaryStreamLength set to
        /// -1 and AddBlobLocator.
        /// </summary>
        private unsafe void ReadBlobLocator(
			DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locatorValue;

            if (m_iBytesLeft >= 4)
            {
                locatorValue = ((m_pDataBuffer[3]) << 24) + 
                                ((m_pDataBuffer[2]) << 16) +
                                ((m_pDataBuffer[1]) << 8) +
                                (m_pDataBuffer[0]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 4 );
                locatorValue = ((m_pScratchBuffer[3]) << 24) + 
                               ((m_pScratchBuffer[2]) << 16) +
                               ((m_pScratchBuffer[1]) << 8) +
                               (m_pScratchBuffer[0]);
            }

            dataWrapper.DisposeLob();
            dataWrapper.BinaryStreamLength = -1;
            m_locatorInfo.AddBlobLocator(locatorValue);
        }

        /// <summary>
        /// Double-byte character counterpart: CharacterStreamLength set to -1 and AddDbClobLocator.
        /// </summary>
        private unsafe void ReadDbClobLocator(
			DB2DataWrapper dataWrapper, DDEntry ddEntry)
        {
            int locatorValue;

            if (m_iBytesLeft >= 4)
            {
                locatorValue = ((m_pDataBuffer[3]) << 24) + 
                                ((m_pDataBuffer[2]) << 16) +
                                ((m_pDataBuffer[1]) << 8) +
                                (m_pDataBuffer[0]);
                IncrementDataBuffer(4);
            }
            else
            {
                ReadBytesSpanBuffers ( m_pScratchBuffer, 4 );
                locatorValue = ((m_pScratchBuffer[3]) << 24) + 
                               ((m_pScratchBuffer[2]) << 16) +
                               ((m_pScratchBuffer[1]) << 8) +
                               (m_pScratchBuffer[0]);
            }

            dataWrapper.DisposeLob();
            dataWrapper.CharacterStreamLength = -1;
            m_locatorInfo.AddDbClobLocator(locatorValue);
        }

		/// <summary>
		/// Table entry for type codes that cannot be decoded here; it throws the exception built by
		/// ODC.UnknownDB2Type for the mapped DB2Type.
		/// </summary>
		private void ReadInvalid(DB2DataWrapper dataWrapper, DDEntry ddEntry)
		{
			throw ODC.UnknownDB2Type(DB2DataDescriptor.DDTypeToDB2Type(ddEntry.DDtype));
		}

		/// <summary>
		/// Clears bit 0 of the type code before indexing, so codes 72 and 73 both select slot 72.
		/// Calls must follow column order, because each reader consumes its bytes from the shared
		/// cursor.
		/// </summary>
		private void ReadData(
			DB2DataWrapper dataWrapper, DDEntry ddEntry)
		{
			m_ReadMethodList[ddEntry.DDtype & 0xFFFE].Invoke(dataWrapper, ddEntry );
		}
        
//-------------------------------------------------------------------------------

        [System.Security.SecuritySafeCritical]
        internal bool GetRowData(
            DB2DataWrapperCollection dataWrappers, DB2DataDescriptor outputDD)
        {
            // In either sync or async mode, the unmanaged side will be updating
            // the stuff over here...
            m_getDataInfo.Reset();
            // GetRowData decodes the next row into dataWrappers and returns false when no further
            // row exists. The four support structures are reset first because the readers below
            // add this row's LOB, locator and data entries to them.
            DB232.RETCODE rc = m_locatorInfo.Reset(m_hStmt);
            m_getDataColMask.Reset();
            m_dataInfoList.Reset();

            // An empty buffer at row start is filled by GetFirstDataBuffer, whose NO_DATA ends the
            // rowset with false.
            if (m_iBytesLeft == 0)
            {
                if (!GetFirstDataBuffer())
                {
                    return false;
                }
            }

            // The first byte tells whether an SQLCA precedes the row: 0 or more hands the stream
            // to ParseSqlca, which advances past it or returns false when no data remains.
            if (GetSByte() >= 0)
            {
                if (!ParseSqlca())
                {
                    return false;
                }
            }

          
            // The second byte is the row indicator; a negative value means the row carries no
            // column data, accepted as a deleted row only for Keyset cursors and otherwise
            // reported with the exception from ADP.DataReaderNoData. m_numRowsRead is not
            // incremented on this path.
            if (GetSByte() < 0)
            {
                if (m_cursorType != DB2CursorType.Keyset)
                {
                    throw ADP.DataReaderNoData();
                }
                m_isDeletedRow = true;
                return true;
            }

            // Columns are decoded in descriptor order, one reader call per non-null column.
            for (int i = outputDD.numVals, col = 0; col < i; col++)
            {
                DDEntry ddEntry = outputDD[col];

                ushort ddType = ddEntry.DDtype;

                // Only types carrying DT_NULLABLE have a null indicator byte; the test uses the
                // full type code, whereas ReadData indexes with bit 0 cleared.
                if (((uint)(ddType) & DB2DataDescriptor.DT_NULLABLE) != 0)
                {
                    if (GetSByte() < 0)
                    {
						// Null LOB, XML and locator columns still release the wrapper's LOB and
						// leave an entry with m_dataInfoList or m_locatorInfo, just as non-null
						// ones do through their readers.
						dataWrappers[col].DBNullValue = true;
                        if (DB2DataDescriptor.GetDDTypeInfo(ddType).IsLobOrXml())
                        {
						    dataWrappers[col].DisposeLob();
                            m_dataInfoList.AddNullValue(col);
                        }
                        else if (DB2DataDescriptor.GetDDTypeInfo(ddType).IsLocator())
                        {
						    dataWrappers[col].DisposeLob();
                            m_locatorInfo.AddNullLocator();
                        }
                        continue;
                    }
                }
                ReadData(dataWrappers[col], ddEntry);
            }

            // Values delivered outside the row are fetched in one call after the whole row is
            // read, using the count gathered in m_dataInfoList.
            if (m_dataInfoList.RowSetEXTDTACount > 0)
            {
                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFetchLobsADONET(m_hStmt, m_dataInfoList.RowSetEXTDTACount);
                if (rc != DB232.RETCODE.SUCCESS)
                {
                    m_command.Connection.HandleError(m_hStmt,
                        DB232.SQL_HANDLE.STMT, rc);
                }
            }
            // Counted only after the row and its external values are complete; later buffer
            // requests and EndOfRowset use it.
            m_numRowsRead++;

            return true;
        }

        /// <summary>
        /// Converts a value that starts in the current buffer and continues into later ones. Each
        /// turn converts what this buffer holds, or only the rest of the value when it ends inside
        /// it, setting bNoMoreInput to tell the converter whether input continues. Return code 0
        /// and two specific negative codes are accepted, advancing the target pointer and shrinking
        /// its size by the bytes produced; any other code throws DataException. The source cursor
        /// moves by the bytes consumed, and an emptied buffer triggers GetNextDataBuffer.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe int ConvertCpSplit
            (byte * pTarget, 
             int iSourceBytes,
             int iTargetSize,
             int *piSourceBytesProcessed,
             int *piTargetBytesReturned, 
             uint uiSourceCodePage,
             uint uiTargetCodePage,
             Sqlocvcbx * pConvCB)
        {
            int retCode = 0;
            bool bDone = false;
            int iSourceBytesReturned = 0;
            int iTargetBytesReturned = 0;
            int iTotalTargetBytesReturned = 0;
            int iTotalSourceBytesReturned = 0;

            do
            {
                int iSourceBytes2;

                // first, compute the amount of input we should take to translate
                // If we have more than enough in this buffer to use as input,
                // keep track of it so we can get back to where we left off,
                // indicated that there is no more input , and pick up the rest.
                // Otherwise, clear input remaining and process the entire buffer.
                if ((iSourceBytes - iTotalSourceBytesReturned) < m_iBytesLeft)
                {
                    // Example: 100 bytes wanted, 40 already converted and 200 left gives 60 with
                    // no more input; with only 30 left the whole 30 are offered and more input is
                    // expected. When the rest equals exactly what is left, the second branch is
                    // taken and input is still marked as continuing.
                    iSourceBytes2 = iSourceBytes - iTotalSourceBytesReturned;
                    (* pConvCB).bNoMoreInput = 1;
                }
                else
                {
                    iSourceBytes2 = (int)m_iBytesLeft;
                    (* pConvCB).bNoMoreInput = 0;
                }

                // do the translation, account for the amount translated
                // If all went well, or we processed all of the input up to
                // bad input or unconvertable input, account for what happened
                // and then and insert substitution chars where possible
                // otherwise raise en error for something that was just too
                // big to handle, or died in some equally unpleasant way .
                retCode = DB2ConvUtil.ConvertCp(
                                                        m_pDataBuffer,
                                                        pTarget,
                                                        iSourceBytes2,
                                                        iTargetSize,
                                                        &iSourceBytesReturned,
                                                        &iTargetBytesReturned,
                                                        uiSourceCodePage,
                                                        uiTargetCodePage,
                                                        pConvCB);

                if ((retCode == 0) ||
                     (retCode == -2029059904) ||
                     (retCode == -2029059894))
                {
                    iTotalSourceBytesReturned += iSourceBytesReturned;
                    iTotalTargetBytesReturned += iTargetBytesReturned;
                    pTarget += iTargetBytesReturned;
                    iTargetSize -= iTargetBytesReturned;
                }
                else
                {
                    throw ADP.TraceException(new DataException("rc = " + retCode));
                }

                // Always process what we processed from the source no matter what for
                // the orignial source buffer, and make the accounting
                // records accurate..

                IncrementDataBuffer(iSourceBytesReturned);

                // see if we are done, ether getting the next buffer
                // from the server, or indicating that we have processed all of the data

                if (iSourceBytes == iTotalSourceBytesReturned)
                {
                    // The loop ends only once every source byte has been consumed.
                    bDone = true;
                }
                else if (m_iBytesLeft == 0)
                {
                    // A buffer that still holds bytes after a turn is converted again without
                    // fetching another buffer.
                    GetNextDataBuffer();
                }
            } while (bDone == false);

            if (iSourceBytes != iTotalSourceBytesReturned)
            {
                ADP.TraceException( new Exception("iSourceBytes != iTotalProcessed"));
            }

            *piSourceBytesProcessed = iTotalSourceBytesReturned;
            *piTargetBytesReturned  = iTotalTargetBytesReturned;

            return retCode;
        }

        /// <summary>
        /// Converts iSourceBytes from the column's code page to code page 1202 and stores the
        /// result as a string read from UTF-16 units. Sources up to 32768 bytes use the 65536-byte
        /// big scratch buffer, which leaves two target bytes per source byte; larger sources switch
        /// to the connection's _convBuffer, sized from 131072 and doubled until it holds twice the
        /// source, so 100000 bytes need 262144.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe void ReadString (
			DB2DataWrapper dataWrapper, DDEntry ddEntry,
			int iSourceBytes)
        {
            // In general, we only have one source buffer to worry about. However, we
            // may have a spanning ASCII string somewhere in the middle of an output
            // cursor buffer.

            int retCode = 0;
            int iTargetBytesReturned;
            int iSourceBytesReturned;

            // We convert the incoming byte stream in the framework of the data buffers
            // that are filled in with output from the DB2 server. However,
            // DB2 might not be the only source of data.

            // We get raw bytes from two main places. We get raw data by via
            // the DB2 byte stream, or we might get raw bytes directly from the
            // driver, depending on the data type that we are trying to read.
            // if it is a native LOB, then the DB2 server assied us up a descriptor
            // for the LOB, and Gypsy will call us and give us raw bytes. This
            // means that the buffers that we use to drain off bytes from the byte
            // stream need to be managed appropriately.

            // copy back the error code as well as the length preset for target/source bytes
            int bytes = iSourceBytes;
            IntPtr targetp = (IntPtr)m_pBigScratchBuffer;
            int targetSize = CLIENT_CONV_BIG_SCRATCH_SIZE;

            Sqlocvcbx.Initialize(m_pConvCB);

            if (iSourceBytes > 32768)
            {
                targetSize = 131072;
                while (targetSize < iSourceBytes * 2)
                {
                    targetSize *= 2;
                }

                // _convBuffer belongs to the connection and is reused by later reads, so each
                // result has to be copied out, as PtrToStringUni does, before the next conversion
                // runs.
                if (m_command.Connection._convBuffer == null)
                {
                    m_command.Connection._convBuffer = new CNativeBuffer(targetSize);
                }
                else
                {
                    m_command.Connection._convBuffer.EnsureAlloc(targetSize);
                    
                }

                targetp = m_command.Connection._convBuffer.Ptr;
            }

            //copy the converted value into the target buffer
            if (m_iBytesLeft >= bytes)
            {
                // When the whole value is in this buffer, one ConvertCp call suffices and the
                // cursor moves past all iSourceBytes; otherwise ConvertCpSplit walks the buffers.
                retCode = DB2ConvUtil.ConvertCp(
                                                m_pDataBuffer,
                                                (byte *)targetp,
                                                iSourceBytes,
                                                targetSize,
                                                &iSourceBytesReturned,
                                                &iTargetBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1202,
                                                m_pConvCB);
                IncrementDataBuffer(iSourceBytes);
            }
            else
            {
                retCode = ConvertCpSplit(
                                    (byte *)targetp,
                                    iSourceBytes,
                                    targetSize,
                                    &iSourceBytesReturned,
                                    &iTargetBytesReturned,
                                    (uint)ddEntry.DDcodepage,
                                    1202,
                                    m_pConvCB
                                    );
            }

            // Return code 0 and one negative code produce a string; any other code leaves
            // StringValue null instead of throwing.
            if ((retCode == 0) ||
                 (retCode == -2029059904))
            {
				// iTargetBytesReturned counts bytes and each UTF-16 unit takes two, hence the
				// division.
				dataWrapper.StringValue = Marshal.PtrToStringUni(targetp, iTargetBytesReturned/2);
            }
            else
            {
                dataWrapper.StringValue = null;
            }
        }

        /// <summary>
        /// Same conversion as ReadString, used for inline character LOBs from ReadLobOrXml, except
        /// that the result or null goes to LobStringValue.
        /// </summary>
        [System.Security.SecuritySafeCritical]

        private unsafe void ReadLobString (
			DB2DataWrapper dataWrapper, DDEntry ddEntry,
			int iSourceBytes)
        {
            // In general, we only have one source buffer to worry about. However, we
            // may have a spanning ASCII string somewhere in the middle of an output
            // cursor buffer.

            int retCode = 0;
            int iTargetBytesReturned;
            int iSourceBytesReturned;

            // We convert the incoming byte stream in the framework of the data buffers
            // that are filled in with output from the DB2 server. However,
            // DB2 might not be the only source of data.

            // We get raw bytes from two main places. We get raw data by via
            // the DB2 byte stream, or we might get raw bytes directly from the
            // driver, depending on the data type that we are trying to read.
            // if it is a native LOB, then the DB2 server assied us up a descriptor
            // for the LOB, and Gypsy will call us and give us raw bytes. This
            // means that the buffers that we use to drain off bytes from the byte
            // stream need to be managed appropriately.

            // copy back the error code as well as the length preset for target/source bytes
            int bytes = iSourceBytes;
            IntPtr targetp = (IntPtr)m_pBigScratchBuffer;
            int targetSize = CLIENT_CONV_BIG_SCRATCH_SIZE;

            Sqlocvcbx.Initialize(m_pConvCB);

            if (iSourceBytes > 32768)
            {
                targetSize = 131072;
                while (targetSize < iSourceBytes * 2)
                {
                    targetSize *= 2;
                }

                if (m_command.Connection._convBuffer == null)
                {
                    m_command.Connection._convBuffer = new CNativeBuffer(targetSize);
                }
                else
                {
                    m_command.Connection._convBuffer.EnsureAlloc(targetSize);
                }

                targetp = m_command.Connection._convBuffer.Ptr;
            }
            

            //copy the converted value into the target buffer
            if (m_iBytesLeft >= bytes)
            {
                retCode = DB2ConvUtil.ConvertCp(
                                                m_pDataBuffer,
                                                (byte *)targetp,
                                                iSourceBytes,
                                                targetSize,
                                                &iSourceBytesReturned,
                                                &iTargetBytesReturned,
                                                (uint)ddEntry.DDcodepage,
                                                1202,
                                                m_pConvCB);
                IncrementDataBuffer(iSourceBytes);
            }
            else
            {
                retCode = ConvertCpSplit(
                                    (byte *)targetp,
                                    iSourceBytes,
                                    targetSize,
                                    &iSourceBytesReturned,
                                    &iTargetBytesReturned,
                                    (uint)ddEntry.DDcodepage,
                                    1202,
                                    m_pConvCB
                                    );
            }

            if ((retCode == 0) ||
                 (retCode == -2029059904))
            {
				dataWrapper.LobStringValue = Marshal.PtrToStringUni(targetp, iTargetBytesReturned/2);
            }
            else
            {
                dataWrapper.LobStringValue = null;
            }
        }

        /// <summary>
        /// Converts an 8-byte 370-format value to an IEEE double assembled byte by byte. The
        /// exponent byte e becomes 4*(e &amp; 0x7f) - 256 + 1023, the fraction bytes are shifted so
        /// the leading set bit can be dropped as the implicit one, the exponent is lowered by the
        /// bits shifted, and the sign bit is copied across.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static unsafe double
            GetDoubleFromFloat370 (byte * pSourceBuffer, int iSourceBufferLength)
        {
            double value = 0.0;
            byte * pValue = (byte *) (&value);

            // value stays 0.0 unless a non-zero fraction byte exists, so an all-zero fraction
            // returns positive zero whatever the first byte holds.
            bool bIfZero = true;
            int i;
            byte[] arrFloat370 = new byte[8];
      

            // i ends at the first non-zero fraction byte, which the code below treats as holding
            // the leading bit.
            i = 1;
            while (i < iSourceBufferLength)
            {
                if (pSourceBuffer[i] != 0)
                {
                    bIfZero = false;
                    break;
                }
                i++;
            }

            if (bIfZero == false)
            {
                int iExponent;
                int iExpVal;
                int iNibbles;

                iExponent = 4 * (pSourceBuffer[0] & 0x7f) - 256 + 1023;

                iExpVal = 0;
                iNibbles = 0;
                // Counts shifts until that byte reaches 128 or more, so iNibbles is one more than
                // its leading zero bits: 0x10 passes 16, 32 and 64 before 128 at the fourth shift
                // count and gives 4, while 0x80 gives 1.
                do
                {
                    byte t = pSourceBuffer[i];
                    int m = iNibbles++;
                    iExpVal = (t << (m));
                }
                while (iExpVal < 128);
                // The exponent drops by eight per leading zero byte plus iNibbles; for 41 10 00 00
                // 00 00 00 00 it is 4*65 - 256 + 1023 = 1027, with i = 1 and iNibbles = 4, so 1027
                // - 0 - 4 = 1023.
                iExponent -= 8 * (i - 1) + iNibbles;

                int x = 1;
                int j = i;

                // The three branches shift the fraction right by 4 - iNibbles bits, not at all, or
                // left by iNibbles - 4 bits, so in each case the leading bit lands in bit 4 of
                // arrFloat370[1].
                if (iNibbles < 4)
                {
                    int iShiftLeft;
                    int iShiftRight;

                    iShiftLeft = 4 + iNibbles;
                    iShiftRight = 4 - iNibbles;

                    // Each source byte is split across two target bytes: its right-shifted high
                    // part is OR-ed into the current byte and its left-shifted low part starts the
                    // next.
                    arrFloat370[x] = 0;

                    while (j < iSourceBufferLength - 1)
                    {
                        arrFloat370[x++] |= (byte)(pSourceBuffer[j] >> iShiftRight);
                        arrFloat370[x] = (byte)(pSourceBuffer[j++] << iShiftLeft);
                    }
                    arrFloat370[x] |= (byte)(pSourceBuffer[j] >> iShiftRight);
                }
                else if (iNibbles == 4)
                {
                    // With exactly four shifts the bytes already sit in place and are copied
                    // unchanged.
                    arrFloat370[x] = 0;
                    while (j < iSourceBufferLength)
                    {
                        arrFloat370[x++] = pSourceBuffer[j++];
                    }
                }
                else
                {
                    int iShiftLeft;
                    int iShiftRight;

                    // More than four shifts pull the low bits of each target byte from the
                    // following source byte.
                    iShiftLeft = (iNibbles - 4);
                    iShiftRight = (12 - iNibbles);

                    arrFloat370[x] = 0;

                    while (j < iSourceBufferLength - 1)
                    {
                        arrFloat370[x] = (byte)(pSourceBuffer[j++] << iShiftLeft);
                        arrFloat370[x++] |= (byte)(pSourceBuffer[j] >> iShiftRight);
                    }
                    arrFloat370[x] = (byte)(pSourceBuffer[j++] << iShiftLeft);
                }
                // Masking the high nibble removes the leading bit, the 11-bit exponent then fills
                // arrFloat370[0] and the top of arrFloat370[1], and bit 7 of the source's first
                // byte supplies the sign; the worked example gives 3F F0 00 00 00 00 00 00, which
                // is 1.0.
                arrFloat370[1] &= 0xf;
                arrFloat370[0] = (byte)(iExponent >> 4);
                arrFloat370[1] |= (byte)((iExponent & 0xf) << 4);
                arrFloat370[0] |= (byte)(pSourceBuffer[0] & 0x80);

                // Stored in reverse so the most significant byte sits at the highest address,
                // which is the layout of a double on a little-endian host.
                pValue[7] = arrFloat370[0];
                pValue[6] = arrFloat370[1];
                pValue[5] = arrFloat370[2];
                pValue[4] = arrFloat370[3];
                pValue[3] = arrFloat370[4];
                pValue[2] = arrFloat370[5];
                pValue[1] = arrFloat370[6];
                pValue[0] = arrFloat370[7];
            }
            return (value);
        }
    }
}
