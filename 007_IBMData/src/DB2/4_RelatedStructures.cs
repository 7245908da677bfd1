using System;
using System.Security;

namespace IBM.Data.Db2
{
    /// <summary>
    /// Layout mirrors a native fetch-info record, so field order and types must stay as they are;
    /// reordering or resizing a field shifts every later offset the native side reads.
    /// </summary>
    [SecuritySafeCritical]
    internal struct CLI_FetchInfo
    {
       internal IntPtr rgRowHandles;//pointer to the row handle array or to the DB2ClientServerMessageRowHandle
       internal byte fIsScrollable;
       internal byte fLastCSMPositionRemembered;
       internal Int64 uiRowsFetched;//number of rows fetched on the last CLI_RES_GetRowsAt (negative if rows inserted to the back)
       internal Int32 bfFlags; // FetchInfoFlags
       internal Int64 iRowsLastRequested;
       internal Int32 eLastFetchedBy; //CmdPortTaskId
       internal Int64 uiRowsFetchByGetRowsAt;// number of rows to request on CLI_RES_GetRowsAt (used to control the fetch direction)
       internal Int64 uiRowsObtained; //number of rows obtained after the last CLI_RES_GetRowsAt             
       internal Int32 bfRowStatus; //DB2RowStatusFlags
       /// <summary>
       /// Resets every field, so a reused instance carries no row counts or handles from an earlier
       /// fetch.
       /// </summary>
       internal void Initialize(bool scrollable)
       {
          rgRowHandles = IntPtr.Zero;
          fLastCSMPositionRemembered = 0;
          uiRowsFetched = 0L;
          iRowsLastRequested = 0L;
          eLastFetchedBy = 0;
          uiRowsFetchByGetRowsAt = 0L;
          uiRowsObtained = 0L;
          bfRowStatus = 0;
          fIsScrollable = (byte)(scrollable ? 1 : 0);
          // Sets only the InUse flag; any other flags are cleared on each Initialize.
          bfFlags = 1;//InUse
       }

    }

     [SecuritySafeCritical]
    internal struct DB2FetchScrollParameters
    {
        internal int iSize; // size of this structure
        internal byte bSkipDeleted;
        internal short sFetchType;//FetchType
        internal int iRowsToFetch;   // number of rows to fetch     
        internal ulong iDataBufferSize;  // size of the buffer (user defined data size * number of rows)
        internal IntPtr hStmt; //statement handle
        internal unsafe byte* pDataBuffer; // buffer to write the rows to
        internal IntPtr hRow; //IntPtr.Zero: it will use next row handle from stmt
        internal Int64 lRowsOffset;//to be used when FetchType= FetchRelative (if rows inserted to the front, lRowsOffset will be negative)
        internal CLI_FetchInfo fetchInfo;

        /// <summary>
        /// Returns 1 only for Absolute and for Relative with a non-negative offset; First, Last, a
        /// negative Relative offset and any other fetch type give 0.
        /// </summary>
        internal int IsEOF
        {
            get
            {
                switch ((FetchType)sFetchType)
                {
                    case FetchType.First:
                        return 0;
                    case FetchType.Last:
                        return 0;
                    case FetchType.Absolute:
                        return 1;
                    case FetchType.Relative:
                        // A negative offset moves toward the front, so it is not treated as
                        // reaching the end.
                        if (lRowsOffset >= 0)
                        {
                            return 1;
                        }
                        break;
                    default:
                        return 0;
                }
                return 0;
            }
        }

    }
}
