namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Runtime.InteropServices;

    // Parameter blocks of the CwbDc entry points. Like MpDcConnection, the field order is the
    // native layout; strings cross as UTF-16 pointers.

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcCreateRequest
    {
        internal IntPtr request;            // out: the new request handle
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcDestroyRequest
    {
        internal IntPtr request;
    }

    /// <summary>
    /// Error details of a connection or a request. The texts stay in native memory and are read
    /// with Marshal.PtrToStringUni; firstLevelMessageTextAsManagedString, when the driver sets
    /// it, is preferred over firstLevelMessageText.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcErrorInfo
    {
        internal int returnCode;
        internal int errorType;
        internal int errorClass;
        internal int errorCode;
        internal int paramNumber;
        internal IntPtr messageId;
        internal IntPtr firstLevelMessageText;
        internal IntPtr secondLevelMessageText;
        internal IntPtr sqlState;
        internal IntPtr errorText;
        internal string firstLevelMessageTextAsManagedString;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcErrorCodeInfo
    {
        internal int errorClass;
        internal int errorCode;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcTransaction
    {
        internal DcAutoCommitMode autoCommitMode;
        internal DcIsoLevel IsoLevel;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcPrepare
    {
        internal string statement;
        [MarshalAs(UnmanagedType.U1)]
        internal bool useOptimisticUpdateColumns;   // add the row change token and RID columns to a query
        internal UInt32 numberOfColumns;    // out: columns of the result set, 0 when none
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcGetParameterCount
    {
        internal UInt32 count;              // out: parameter markers of the prepared statement
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcExecute
    {
        internal UInt32 numberOfParameters; // entries in the value array
        internal Int32 queryTimeout;        // seconds, 0 for no limit
        internal Int32 rowsAffected;        // out
        internal Int32 returnValue;         // out: a procedure's return value (0 when it returns none)
        internal UInt32 numberOfColumns;    // out: columns of a procedure's first result set, 0 when none
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcExecuteImmediate
    {
        internal string statement;
        internal Int32 rowsAffected;        // out
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcOpen
    {
        internal UInt32 numberOfParameters; // entries in the value array
        internal Int32 queryTimeout;        // seconds, 0 for no limit
        internal UInt32 blockSize;          // KB of rows fetched per block, 0 for the driver's size
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcClose
    {
        internal DnCloseCursorOpt option;
        internal UInt32 numberOfColumns;    // out: columns of a procedure's next result set, now open, 0 when none
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcFetch
    {
        internal IntPtr resultData;         // handle from CwbDc.CreateResultData, filled with a block
        internal UInt32 rowsFetched;        // out: rows in the block, 0 at end of data
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcRowCol
    {
        internal UInt32 row;                // zero-based row in the fetched block
        internal UInt32 column;             // zero-based column
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcRowCount
    {
        internal UInt32 row;                // first row of the block to copy
        internal UInt32 rowCount;           // rows to copy; the array holds rowCount * columnCount
        internal UInt32 columnCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MPReleaseBlockStruct
    {
        internal IntPtr request;            // request whose block is handed back
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcReadLob
    {
        internal UInt32 length;
        internal UInt32 offset;
        internal UInt32 columnNumber;
        internal UInt32 lobLocator;
        internal UInt16 sqlType;
        [MarshalAs(UnmanagedType.U1)]
        internal bool allowUnsupportedChar;
        internal IntPtr data;               // out: held by the driver until FreeLobData
        internal UInt32 dataLength;         // out
        internal UInt32 amountRead;         // out
        internal UInt32 actualSize;         // out: total size of the LOB
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcWriteLob
    {
        internal UInt32 lobLocator;
        internal UInt16 sqlType;
        internal UInt16 ccsid;
        internal UInt32 offset;
        internal UInt32 length;
        internal IntPtr data;
        internal UInt32 writeLen;           // out: bytes taken by the driver
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct MpDcCancelStruct
    {
        internal IntPtr connection;         // connection that runs the request
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct normalizeNumberStruct
    {
        internal string source;
        internal string dest;               // written in place: lendest characters
        internal int lendest;
        internal int decfloatDataType;      // 0 DECFLOAT(16), 1 DECFLOAT(34)
    }

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct compareDecFloatStruct
    {
        internal string decfloat1;
        internal string decfloat2;
    }

    // Blocks of entry points that no code of this assembly calls; declared for CwbDc's signatures.
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcFindUniqueKey { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcUniqueKeyField { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcGetLibraryList { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcstartDistTransaction { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcXaPrepare { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcXaCommit { }
    [StructLayout(LayoutKind.Sequential)] internal struct MpDcXaRollback { }
}
