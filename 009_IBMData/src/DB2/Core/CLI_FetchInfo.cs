/*
 * Holds the bookkeeping for fetching rows: a row-handle pointer, row counters, last-fetch markers
 * and flag fields. Initialize resets all of it from one scrollable choice.
 */
using System;
using System.Security;

namespace IBM.Data.DB2;

[SecuritySafeCritical]
internal struct CLI_FetchInfo {
internal nint rgRowHandles;
internal byte fIsScrollable;
internal byte fLastCSMPositionRemembered;
internal int uiRowsFetched;
internal int bfFlags;
internal long iRowsLastRequested;
internal int eLastFetchedBy;
internal int uiRowsFetchByGetRowsAt;
internal int uiRowsObtained;
internal int bfRowStatus;

/// <summary>
/// Afterward every field is zero except bfFlags, which is always 1, and fIsScrollable, which is 1
/// only when scrollable is true.
/// </summary>
internal void Initialize(bool scrollable) {
    //Start with setting member variables to 0 wherever possible.
    rgRowHandles = IntPtr.Zero;
    fLastCSMPositionRemembered = 0;
    uiRowsFetched = 0;
    iRowsLastRequested = 0;
    eLastFetchedBy = 0;
    uiRowsFetchByGetRowsAt = 0;
    uiRowsObtained = 0;
    bfRowStatus = 0;

    fIsScrollable = scrollable ? (byte)1 : (byte)0;
    bfFlags = 0x01; //this is equivalent to the bit-sequence: 0b1
}
}
