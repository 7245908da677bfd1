using System;
using System.Security;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// This is the information of the iRowsLastRequested, rgRowHandles, etc.
  /// kept in DotNet side called CLI_FetchInfo in DotNet. This structure is 
  /// passed over to the C side.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal struct CLI_FetchInfo
  {
    /// <summary>
    /// Sequential layout is handed to native code, so field order and types must match the C side.
    /// nint is 4 or 8 bytes with process bitness, which shifts every offset after it.
    /// </summary>
    internal nint rgRowHandles;
    internal byte fIsScrollable;
    internal byte fLastCSMPositionRemembered;
    internal int  uiRowsFetched;
    internal int  bfFlags;
    internal long iRowsLastRequested;
    internal int  eLastFetchedBy;
    internal int  uiRowsFetchByGetRowsAt;
    internal int  uiRowsObtained;
    internal int  bfRowStatus;

    /// <summary>
    /// This is the initialize routine, when user created a new StatementHandle
    /// this information needs to reset.
    /// </summary>
    /// <param name="scrollable">Indicator whether user requests for scrollable fetch.</param>
    internal void Initialize (bool scrollable)
    {
      this.rgRowHandles = IntPtr.Zero;
      this.fLastCSMPositionRemembered = 0;
      this.uiRowsFetched = 0;
      this.iRowsLastRequested = 0;
      this.eLastFetchedBy= 0;
      this.uiRowsFetchByGetRowsAt = 0;
      this.uiRowsObtained = 0;
      this.bfRowStatus = 0;

      // The flag crosses as a byte, 1 or 0, not as a .NET bool.
      this.fIsScrollable = (byte)(scrollable ? 1 : 0);
      // Unlike the counters above, bfFlags starts at 1 rather than 0.
      this.bfFlags = (int)1;
    }
  }
}
