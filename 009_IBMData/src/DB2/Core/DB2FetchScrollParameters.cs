/*
 * Bundles the inputs for a scrolling fetch around an embedded CLI_FetchInfo, and derives an
 * end-of-data code from the fetch type and row offset.
 */
using System.Security;

namespace IBM.Data.DB2;

[SecuritySafeCritical]
internal struct DB2FetchScrollParameters {
internal int iSize;
internal byte bSkipDeleted;
internal short sFetchType;
internal int iRowsToFetch;
internal ulong iDataBufferSize;
internal nint hStmt;
internal unsafe byte* pDataBuffer;
internal nint hRow;
internal long lRowsOffset;
internal CLI_FetchInfo fetchInfo;

/// <summary>
/// Returns 1 for Absolute, and for Relative with an offset of zero or more. First, Last, other
/// types and negative Relative offsets give 0; for example, Relative with lRowsOffset -3 breaks out
/// and returns 0.
/// </summary>
internal int IsEOF {
    get {
        switch ((FetchType)sFetchType) {
            case FetchType.First:
            case FetchType.Last:
                return 0;
            case FetchType.Absolute:
                return 1;
            case FetchType.Relative:
                if (lRowsOffset >= 0) {
                    return 1;
                }

                break;
        }

        return 0;
    }
}
}
