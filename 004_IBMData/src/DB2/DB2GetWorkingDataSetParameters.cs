using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  #region DB2GetWorkingDataSetParameters
  /// <summary>
  /// Sequential layout keeps the fields in declared order so the native call reads them at the
  /// offsets it expects; reordering or inserting a field shifts every later member.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct DB2GetWorkingDataSetParameters
    {
        /// <summary>
        /// Size field, set before the call so the native side can tell how large a struct it was
        /// given.
        /// </summary>
        internal Int32 iSize;

    // Inputs to db2GetWorkingDataSet
        internal IntPtr hStmt;		            // statement handle - HSTMT for CLI
        internal IntPtr pStmtInfoOut;	        // pointer to a struct containing more statement info
												// client can get information about the actual host
											    // variable and what it's converted to
        internal IntPtr pOutputDD;              // buffer that will hold a DD after the call 
        internal IntPtr pszCursorName;          // name of the cursor

        /// <summary>
        /// Raw typed pointers make this struct usable only in unsafe code, and the pointed-to
        /// memory must stay fixed for the whole call.
        /// </summary>
        internal CLI_GETDATAINFO* pGetDataInfo;						// Something to store intermediate data in case SQLGetData needs to be called multiple times 
        internal CLIENT_LOCATOR_INFO* pLocatorInfo;				    // At this moment, used for CCSID ENCODE statements
        internal CLI_COLUMNMASK* pGetDataColMask;						// If set, this structure defines the columns for whish this API should use SQLGetData
        internal db2UCDataInfoList* pDataInfoList;						// List of additional info for this columns
        internal Sqlocvcbx* pConvCB;                                    // CDB client current
        internal byte* pScratchBuffer;
        internal byte* pBigScratchBuffer;
    }

  #endregion
}
