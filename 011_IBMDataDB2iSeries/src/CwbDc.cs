/*
 * Wraps the native cwbdc.dll driver library for the rest of the provider: each internal static
 * method picks a function number and forwards it, along with a handle and a parameter structure,
 * to one of a few exported entry points. It then hands back the native int result unchanged. Entry
 * points #502, #503, #506 and #508 act as dispatchers, and several extern declarations bind to the
 * same one with different parameter types, so the function number and the structure type passed
 * must agree. Connection calls take the handle from CreateConnection, request calls take a request
 * handle, and result-data calls take a handle of the kind CreateResultData returns. The class
 * keeps no state of its own, so callers own every handle and structure and must pair each create
 * call with its destroy call.
 */
namespace IBM.Data.DB2.iSeries {
  using System;
  using System.Security;

  /// <summary>
  /// With this attribute the runtime skips the per-call stack walk for unmanaged-code permission on
  /// every extern in the class. Any internal caller of these wrappers therefore reaches native code
  /// without that check.
  /// </summary>
  [SuppressUnmanagedCodeSecurity()]
  internal class CwbDc {
    //DcDatabase driver function numbers in CWBDC.DLL
    internal const int DCDN_CONNECT                  =  0;
    internal const int DCDN_CREATE_REQUEST           =  1;
    internal const int DCDN_DESTROY_REQUEST          =  2;
    internal const int DCDN_GET_ERROR_INFO           =  3;
    internal const int DCDN_DISCONNECT               =  4;
    internal const int DCDN_APPLY_ATTRIBUTES         =  5;
    internal const int DCDN_IS_ALIVE                 =  6;
    internal const int DCDN_START_DIST_TRANSACTION   =  7;
    internal const int DCDN_XA_PREPARE               =  8;
    internal const int DCDN_XA_COMMIT                =  9;
    internal const int DCDN_XA_ROLLBACK              =  10;
    internal const int DCDN_GET_LIBRARY_LIST         =  11;
    internal const int DCDN_GET_LONG_LIBRARY_LIST    =  12;
  
    //DcRequest driver function numbers in CWBDC.DLL
    public const int DCDN_REQUEST_GET_ERROR_INFO           =   0;
    public const int DCDN_REQUEST_PREPARE                  =   1;
    public const int DCDN_REQUEST_HOST_COL_FORMAT          =   2;
    public const int DCDN_REQUEST_HOST_PARAMETER_FORMAT    =   3;
    public const int DCDN_REQUEST_FETCH                    =   4;
    public const int DCDN_REQUEST_START_TRANSACTION        =   5;
    public const int DCDN_REQUEST_EXECUTE                  =   6;
    public const int DCDN_REQUEST_EXECUTE_IMMEDIATE        =   7;
    public const int DCDN_REQUEST_RESET                    =   8;
    public const int DCDN_REQUEST_OPEN                     =   9;
    public const int DCDN_REQUEST_CLOSE                    =  10;
    public const int DCDN_REQUEST_STREAM_OPEN              =  11;
    public const int DCDN_REQUEST_STREAM_FETCH             =  12;
    public const int DCDN_REQUEST_STREAM_CLOSE             =  13;
    public const int DCDN_REQUEST_COMMIT                   =  14;
    public const int DCDN_REQUEST_ROLLBACK                 =  15;
    public const int DCDN_REQUEST_FIND_UNIQUE_KEY          =  16;
    public const int DCDN_REQUEST_GET_PARAMETER_COUNT      =  17;
    public const int DCDN_REQUEST_WRITE_LOB                =  18;
    public const int DCDN_REQUEST_READ_LOB                 =  19;
    public const int DCDN_REQUEST_FREE_LOB_DATA            =  20;
    public const int DCDN_REQUEST_GET_ERROR_CODE_AND_CLASS =  21;
    public const int DCDN_REQUEST_READ_XML                 =  22;
    public const int DCDN_REQUEST_CANCEL_COMMAND           =  23;
  
    //DcResultsData driver function numbers in CWBDC.DLL
    public const int DCDN_RESULT_DATA_RESET                =  0;
    public const int DCDN_RESULT_DATA_RELEASE_BLOCK        =  1;
    public const int DCDN_RESULT_DATA_GET_DATA_FIELD       =  2;
    public const int DCDN_RESULT_DATA_GET_DATA_ROWS        =  3;
  
    // Utility Functions
    public const int DCDN_NORMALIZE_DECIMAL_STRING = 0;
    public const int DCDN_COMPARE_DECFLOAT         = 1;
  
    //Descriptions about error that may exist inside the driver
    internal const int ERROR_TYPE_LOCAL    = 1;
    internal const int ERROR_TYPE_COMM     = 2;
    internal const int ERROR_TYPE_HOST     = 3;
    internal const int ERROR_TYPE_CONVERSION = 4;
    internal const int ERROR_CLASS_SQL     = 1;
    internal const int ERROR_CLASS_SQL_PARM= 2;
    internal const int ERROR_CLASS_ROI     = 3;
    internal const int ERROR_CLASS_ROI_PARM= 4;
    internal const int ERROR_CLASS_NDB     = 5;
    internal const int ERROR_CLASS_NDB_PARM= 6;
    internal const int ERROR_CLASS_GENERAL = 7;
    internal const int ERROR_CLASS_EXIT_PROGRAM = 8;
    internal const int ERROR_CLASS_MTS     = 9;

    //Return "connection" pointers for new connection.

    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#500", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern IntPtr DcDnConnectionCreate();

    /// <summary>
    /// A leading '#' in EntryPoint makes the runtime bind to an export ordinal rather than an
    /// export name, so renaming the C# method has no effect on which native function is called.
    /// This extern returns void, so no status code comes back from it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#507", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern void DcDnGetConstants(ref MpDcConstants parms);

    /// <summary>
    /// The handle is passed by value, so after this call the caller's IntPtr still holds the old
    /// value. Nothing here clears it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#501", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern void DcDnConnectionDestroy(IntPtr connectionHandle);

    /// <summary>
    /// This is the first of several externs bound to #502. They differ only in the type of their
    /// third parameter, so the function number tells the native side how to read that argument.
    /// With CharSet.Unicode, any string fields in the marshalled structures are passed as UTF-16.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnConnect(int functionNumber, 
                                          IntPtr connectionHandle, 
                                          ref MpDcConnection parms);
    
    /// <summary>
    /// Creating a request goes through the connection dispatcher, so it takes the connection
    /// handle. The request-level externs at #503 take a separate request handle instead.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnCreateRequest(int functionNumber, 
                                                IntPtr connectionHandle, 
                                                ref MpDcCreateRequest parms);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnDestroyRequest(int functionNumber, 
                                                 IntPtr connectionHandle, 
                                                 ref MpDcDestroyRequest parms);
    
    /// <summary>
    /// This reads error details for a connection. The request-level RequestErrorInfo fills the same
    /// MpDcErrorInfo type through #503 with a request handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetConnectionErrorInfo(int functionNumber, 
                                                         IntPtr connectionHandle, 
                                                         ref MpDcErrorInfo parms);

    /// <summary>
    /// Disconnect needs no parameter block, so its third parameter is declared as IntPtr and the
    /// wrapper sends a null pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnDisconnect(int functionNumber, 
                                             IntPtr connectionHandle, 
                                             IntPtr nullParm);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnApplyAttributes(int functionNumber, 
                                                  IntPtr connectionHandle, 
                                                  ref MpDcApplyAttributes parms);
    
    /// <summary>
    /// Like Disconnect, this check passes only a function number and the handle, with a null third
    /// argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnIsAlive(int functionNumber, 
                                          IntPtr connectionHandle, 
                                          IntPtr nullParm);
    
    /// <summary>
    /// The distributed-transaction externs all go through the connection dispatcher. Each has its
    /// own structure type.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnStartDistTransaction(int functionNumber, 
                                                       IntPtr connectionHandle, 
                                                       ref MpDcstartDistTransaction parms);
    
    /// <summary>
    /// Prepare, commit and rollback use distinct structure types, so a caller cannot accidentally
    /// pass one operation's block to another through these typed wrappers.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnXaPrepare(int functionNumber, 
                                            IntPtr connectionHandle, 
                                            ref MpDcXaPrepare parms);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnXaCommit(int functionNumber, 
                                           IntPtr connectionHandle, 
                                           ref MpDcXaCommit parms);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502",CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnXaRollback(int functionNumber, 
                                             IntPtr connectionHandle, 
                                             ref MpDcXaRollback parms);
    
    /// <summary>
    /// The short and long library-list calls share MpDcGetLibraryList and the same entry point.
    /// Only the function number, 11 or 12, differs between them.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetLibraryList(int functionNumber,
                                                 IntPtr connectionHandle,
                                                 ref MpDcGetLibraryList parms);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#502", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetLongLibraryList(int functionNumber,
                                                     IntPtr connectionHandle,
                                                     ref MpDcGetLibraryList parms);
    
    /// <summary>
    /// This is the first #503 extern. Every request call has a fourth parameter. Most wrappers send
    /// IntPtr.Zero there, while Execute, OpenCursor and FindUniqueKey use it for an array.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnRequestErrorInfo(int functionNumber,
                                                   IntPtr requestHandle,
                                                   ref MpDcErrorInfo parms,
                                                   IntPtr p);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnPrepare(int functionNumber,
                                          IntPtr requestHandle,
                                          ref MpDcPrepare parms,
                                          IntPtr p);
    
    /// <summary>
    /// [Out] on this array means the marshaller copies element values back from native memory after
    /// the call. The array length is not passed, so the caller must allocate the array at the right
    /// size beforehand.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetRowColInfo(int functionNumber,
                                                IntPtr requestHandle,
                                                [System.Runtime.InteropServices.Out] MpDcHostColumnInfo[] parms,
                                                IntPtr p);
    
    /// <summary>
    /// Parameter format comes back in the same MpDcHostColumnInfo layout as column format, selected
    /// by function number 3 instead of 2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetParameterInfo(int functionNumber,
                                                   IntPtr requestHandle,
                                                   [System.Runtime.InteropServices.Out] MpDcHostColumnInfo[] parms,
                                                   IntPtr p);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnFetch(int functionNumber,
                                        IntPtr requestHandle,
                                        ref MpDcFetch parms,
                                        IntPtr p);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnStartTransaction(int functionNumber,
                                                   IntPtr requestHandle,
                                                   ref MpDcTransaction parms,
                                                   IntPtr p);
    
    /// <summary>
    /// [In] only means that, for non-blittable elements, values are copied into native memory for
    /// the call but changes made by native code are not copied back.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnExecute(int functionNumber,
                                          IntPtr requestHandle,
                                          ref MpDcExecute parm1,
                                          [System.Runtime.InteropServices.In] MpDcData[] parm2);

    /// <summary>
    /// The fourth argument is declared as an [In] IntPtr, and the wrapper always sends null, so
    /// execute-immediate carries no data array.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnExecImmediate(int functionNumber,
                                                IntPtr requestHandle,
                                                ref MpDcExecuteImmediate parm1,
                                                [System.Runtime.InteropServices.In] IntPtr p);

    /// <summary>
    /// Reset sends only the function number and handle. Both extra parameters are null pointers.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnResetRequest(int functionNumber,
                                               IntPtr requestHandle,
                                               IntPtr p1,
                                               IntPtr p2);
    
    /// <summary>
    /// Opening a cursor has the same shape as Execute: a structure by reference plus an input-only
    /// MpDcData array.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnOpenCursor(int functionNumber,
                                             IntPtr requestHandle,
                                             ref MpDcOpen parms,
                                             [System.Runtime.InteropServices.In] MpDcData[] parm2);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnCloseCursor(int functionNumber,
                                              IntPtr requestHandle,
                                              ref MpDcClose p1,
                                              IntPtr p2);
    
    /// <summary>
    /// Commit and Rollback share MpDcTransaction with StartTransaction. Function numbers 14, 15 and
    /// 5 are the only thing telling the three apart.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnCommit(int functionNumber,
                                         IntPtr requestHandle,
                                         ref MpDcTransaction parms,
                                         IntPtr p2);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnRollback(int functionNumber,
                                           IntPtr requestHandle,
                                           ref MpDcTransaction parms,
                                           IntPtr p2);
    
    /// <summary>
    /// [In, Out] makes the marshaller copy the key-field array to native memory and copy it back
    /// after the call, so the caller's elements can carry input and receive results.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnFindUniqueKey(int functionNumber,
                                                IntPtr requestHandle,
                                                ref MpDcFindUniqueKey p1,
                                                [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] MpDcUniqueKeyField[] p2);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetParameterCount(int functionNumber,
                                                    IntPtr requestHandle,
                                                    ref MpDcGetParameterCount p1,
                                                    IntPtr p2);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnWriteLob(int functionNumber,
                                           IntPtr requestHandle,
                                           ref MpDcWriteLob p1,
                                           IntPtr p2);
    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnReadLob(int functionNumber,
                                          IntPtr requestHandle,
                                          ref MpDcReadLob p1,
                                          IntPtr p2);
    
    /// <summary>
    /// This extern takes no structure; both extra parameters are null pointers.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnFreeLobData(int functionNumber,
                                              IntPtr requestHandle,
                                              IntPtr p1,
                                              IntPtr p2);

    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint = "#503", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnGetErrorCodeAndClass(int functionNumber,
                                                       IntPtr requestHandle,
                                                       ref MpDcErrorCodeInfo parms,
                                                       IntPtr p);

    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnReadXml(int functionNumber,
                                          IntPtr requestHandle,
                                          ref MpDcReadXml p1,
                                          IntPtr p2);

    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#503", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnCancelCommand(int functionNumber,
                                                IntPtr requestHandle,
                                                ref MpDcCancelStruct p1,
                                                IntPtr p2);
    
    /// <summary>
    /// Ordinal #504 takes no arguments and returns a new result-data handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#504", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern IntPtr DcDnResultDataCreate();
    
    /// <summary>
    /// The destroy call returns an IntPtr from native code. The wrapper passes it through without
    /// reading it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#505", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern IntPtr DcDnResultDataDestroy(IntPtr resultDataHandle);
    
    /// <summary>
    /// Externs bound to #506 dispatch on the result-data function numbers above. Release-block,
    /// get-field and get-rows differ only in the types of their last two parameters.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#506", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnResultDataReleaseBlock(int functionNumber,
                                                         IntPtr requestDataHandle,
                                                         ref MPReleaseBlockStruct relBlock,
                                                         IntPtr p1);

    /// <summary>
    /// Both arguments are passed by reference, so the row and column selection goes in and the
    /// field value can come back in the same call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#506", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnResultDataGetField(int functionNumber,
                                                     IntPtr requestDataHandle,
                                                     ref MpDcRowCol parms,
                                                     ref MpDcData data);
    
    /// <summary>
    /// Rows are written into an [Out] array whose length is not passed alongside it. The
    /// MpDcRowCount block and the array size must be consistent on the caller's side.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#506", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnResultDataGetRows(int functionNumber,
                                                    IntPtr requestDataHandle,
                                                    ref MpDcRowCount parms,
                                                    [System.Runtime.InteropServices.Out] MpDcData[] data);

    /// <summary>
    /// The #508 utilities take no handle. Only the function number and one structure matter,
    /// followed by a null pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint = "#508", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnNormalizeDecimalString(int functionNumber,
                                                         ref normalizeNumberStruct parms,
                                                         IntPtr p1);

    
    [System.Runtime.InteropServices.DllImport("cwbdc.dll", EntryPoint="#508", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DcDnCompareDecFloat(int functionNumber, 
                                                  ref compareDecFloatStruct parms, 
                                                  IntPtr p1);

    
    /// <summary>
    /// Returns the raw native handle. The connection wrappers below take it as their
    /// connectionHandle, and DestroyConnection releases it.
    /// </summary>
    internal static IntPtr CreateConnection() {
      return DcDnConnectionCreate();
    }
    
    /// <summary>
    /// The native function fills the caller's structure in place through the reference, since it
    /// has no return value.
    /// </summary>
    internal static void GetConstants(ref MpDcConstants parms) {
      DcDnGetConstants(ref parms);
    }
    
    /// <summary>
    /// The trailing return is a no-op; the method ends after the native destroy call either way.
    /// </summary>
    internal static void DestroyConnection(IntPtr connectionHandle) {
      DcDnConnectionDestroy(connectionHandle);
      return;
    }
    
    internal static int Connect(IntPtr connectionHandle, ref MpDcConnection parms) {
      // Each wrapper copies its constant into a local before the call. Passing the constant
      // directly, as getLibraryList does, sends the same value.
      int funcNo = DCDN_CONNECT;
      return DcDnConnect(funcNo, connectionHandle, ref parms);
    }
    
    /// <summary>
    /// The request structure is passed by reference, so anything the native side writes into it is
    /// visible to the caller after this returns.
    /// </summary>
    internal static int CreateRequest(IntPtr connectionHandle, ref MpDcCreateRequest parms) {
      int funcNo = DCDN_CREATE_REQUEST;
      return DcDnCreateRequest(funcNo, connectionHandle, ref parms);
    }
    
    internal static int DestroyRequest(IntPtr connectionHandle, ref MpDcDestroyRequest parms) {
      int funcNo = DCDN_DESTROY_REQUEST;
      return DcDnDestroyRequest(funcNo, connectionHandle, ref parms);
    }
    
    internal static int GetConnectionErrorInfo(IntPtr connectionHandle, ref MpDcErrorInfo parms) {
      int funcNo = DCDN_GET_ERROR_INFO;
      return DcDnGetConnectionErrorInfo(funcNo, connectionHandle, ref parms);
    }

    /// <summary>
    /// Sends IntPtr.Zero as the parameter block because disconnect needs none.
    /// </summary>
    internal static int Disconnect(IntPtr connectionHandle) {
      int funcNo = DCDN_DISCONNECT;
      return DcDnDisconnect(funcNo, connectionHandle, IntPtr.Zero);
    }
    
    internal static int ApplyAttributes(IntPtr connectionHandle, ref MpDcApplyAttributes parms) {
      int funcNo = DCDN_APPLY_ATTRIBUTES;
      return DcDnApplyAttributes(funcNo, connectionHandle, ref parms);
    }
    
    /// <summary>
    /// Returns the native status unchanged. The wrapper does not interpret it, so callers decide
    /// what counts as alive.
    /// </summary>
    internal static int IsAlive(IntPtr connectionHandle) {
      int funcNo = DCDN_IS_ALIVE;
      return DcDnIsAlive(funcNo, connectionHandle, IntPtr.Zero);
    }
    
    internal static int StartDistTransaction(IntPtr connectionHandle, ref MpDcstartDistTransaction parms) {
      int funcNo = DCDN_START_DIST_TRANSACTION;
      return DcDnStartDistTransaction(funcNo, connectionHandle, ref parms);
    }
    
    /// <summary>
    /// The three XA wrappers take the connection handle, unlike the request-level Commit and
    /// Rollback, which take a request handle.
    /// </summary>
    internal static int xaPrepare(IntPtr connectionHandle, ref MpDcXaPrepare parms) {
      int funcNo = DCDN_XA_PREPARE;
      return DcDnXaPrepare(funcNo, connectionHandle, ref parms);
    }
    
    internal static int xaCommit(IntPtr connectionHandle, ref MpDcXaCommit parms) {
      int funcNo = DCDN_XA_COMMIT;
      return DcDnXaCommit(funcNo, connectionHandle, ref parms);
    }
    
    internal static int xaRollback(IntPtr connectionHandle, ref MpDcXaRollback parms) {
      int funcNo = DCDN_XA_ROLLBACK;
      return DcDnXaRollback(funcNo, connectionHandle, ref parms);
    }

    /// <summary>
    /// The function number is passed straight from the constant. The short and long variants differ
    /// only in which number they send.
    /// </summary>
    internal static int getLibraryList(IntPtr connectionHandle, ref MpDcGetLibraryList parms) {
      return DcDnGetLibraryList(DCDN_GET_LIBRARY_LIST, connectionHandle, ref parms);
    }

    internal static int getLongLibraryList(IntPtr connectionHandle, ref MpDcGetLibraryList parms) {
      return DcDnGetLongLibraryList(DCDN_GET_LONG_LIBRARY_LIST, connectionHandle, ref parms);
    }

    /// <summary>
    /// Fills the caller's MpDcErrorInfo for a request handle, sending a null fourth argument.
    /// </summary>
    internal static int RequestErrorInfo(IntPtr requestHandle, ref MpDcErrorInfo parms) {
      int funcNo = DCDN_REQUEST_GET_ERROR_INFO;
      return DcDnRequestErrorInfo(funcNo, requestHandle, ref parms, IntPtr.Zero);
    }
    
    internal static int Prepare(IntPtr requestHandle, ref MpDcPrepare parms) {
      int funcNo = DCDN_REQUEST_PREPARE;
      return DcDnPrepare(funcNo, requestHandle, ref parms, IntPtr.Zero);    
    }
    
    /// <summary>
    /// The [Out] attribute on this managed parameter has no marshalling effect, because marshalling
    /// happens only at the extern. The array is passed on as is.
    /// </summary>
    internal static int GetRowColInfo(IntPtr requestHandle, [System.Runtime.InteropServices.Out] MpDcHostColumnInfo[] parms) {
      int funcNo = DCDN_REQUEST_HOST_COL_FORMAT;
      return DcDnGetRowColInfo(funcNo, requestHandle, parms, IntPtr.Zero);
    }
    
    internal static int GetParameterInfo(IntPtr requestHandle, [System.Runtime.InteropServices.Out] MpDcHostColumnInfo[] parms) {
      int funcNo = DCDN_REQUEST_HOST_PARAMETER_FORMAT;
      return DcDnGetParameterInfo(funcNo, requestHandle, parms, IntPtr.Zero);
    }
    
    /// <summary>
    /// Fetch parameters travel by reference, so results land in the caller's MpDcFetch structure.
    /// </summary>
    internal static int Fetch(IntPtr requestHandle, ref MpDcFetch parms) {
      int funcNo = DCDN_REQUEST_FETCH;
      return DcDnFetch(funcNo, requestHandle, ref parms, IntPtr.Zero);
    }
    
    internal static int StartTransaction(IntPtr requestHandle, ref MpDcTransaction parms) {
      int funcNo = DCDN_REQUEST_START_TRANSACTION;
      return DcDnStartTransaction(funcNo, requestHandle, ref parms, IntPtr.Zero);
    }
    
    /// <summary>
    /// Passes the caller's data array straight through. Its input-only marshalling is decided by
    /// the extern declaration.
    /// </summary>
    internal static int Execute(IntPtr requestHandle,
                                ref MpDcExecute parm1,
                                [System.Runtime.InteropServices.In] MpDcData[] parm2) {
      int funcNo = DCDN_REQUEST_EXECUTE;
      return DcDnExecute(funcNo, requestHandle, ref parm1, parm2);
    }

    /// <summary>
    /// There is no data array here; the fourth argument is always null.
    /// </summary>
    internal static int ExecuteImmediate(IntPtr requestHandle,
                                         ref MpDcExecuteImmediate parm1) {
      int funcNo = DCDN_REQUEST_EXECUTE_IMMEDIATE;
      return DcDnExecImmediate(funcNo, requestHandle, ref parm1, IntPtr.Zero);
    }
    
    /// <summary>
    /// Sends function number 8 with two null pointers, so the request handle alone identifies what
    /// gets reset.
    /// </summary>
    internal static int ResetRequest(IntPtr requestHandle) {
      int funcNo = DCDN_REQUEST_RESET;
      return DcDnResetRequest(funcNo, requestHandle, IntPtr.Zero, IntPtr.Zero);
    }
    
    /// <summary>
    /// Opening a cursor sends number 9 with the caller's data array, which is copied in but not
    /// back.
    /// </summary>
    internal static int OpenCursor(IntPtr requestHandle,
                                   ref MpDcOpen parms,
                                   [System.Runtime.InteropServices.In] MpDcData[] parm2) {
      int funcNo = DCDN_REQUEST_OPEN;
      return DcDnOpenCursor(funcNo, requestHandle, ref parms, parm2);
    }
    
    /// <summary>
    /// Closing a cursor sends number 10 with the caller's close structure.
    /// </summary>
    internal static int CloseCursor(IntPtr requestHandle, ref MpDcClose p1) {
      int funcNo = DCDN_REQUEST_CLOSE;
      return DcDnCloseCursor(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }
    
    /// <summary>
    /// Commit and Rollback here are request-level, sent to #503 with a request handle and an
    /// MpDcTransaction.
    /// </summary>
    internal static int Commit(IntPtr requestHandle, ref MpDcTransaction parms) {
      int funcNo = DCDN_REQUEST_COMMIT;
      return DcDnCommit(funcNo, requestHandle, ref parms, IntPtr.Zero);
    }
    
    internal static int Rollback(IntPtr requestHandle, ref MpDcTransaction parms) {
      int funcNo = DCDN_REQUEST_ROLLBACK;
      return DcDnRollback(funcNo, requestHandle, ref parms, IntPtr.Zero);
    }
    
    /// <summary>
    /// Both the structure and the key-field array can be changed by native code and read back by
    /// the caller after this returns.
    /// </summary>
    internal static int FindUniqueKey(IntPtr requestHandle,
                                      ref MpDcFindUniqueKey p1,
                                      [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] MpDcUniqueKeyField[] p2) {
      int funcNo = DCDN_REQUEST_FIND_UNIQUE_KEY;
      return DcDnFindUniqueKey(funcNo, requestHandle, ref p1, p2);
    }
    
    internal static int GetParameterCount(IntPtr requestHandle, ref MpDcGetParameterCount p1) {
      int funcNo = DCDN_REQUEST_GET_PARAMETER_COUNT;
      return DcDnGetParameterCount(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }
    
    /// <summary>
    /// Writes go through number 18 with an MpDcWriteLob block, and ReadLobData below uses number 19
    /// with MpDcReadLob.
    /// </summary>
    internal static int WriteLobData(IntPtr requestHandle, ref MpDcWriteLob p1) {
      int funcNo = DCDN_REQUEST_WRITE_LOB;
      return DcDnWriteLob(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }
    
    internal static int ReadLobData(IntPtr requestHandle, ref MpDcReadLob p1) {
      int funcNo = DCDN_REQUEST_READ_LOB;
      return DcDnReadLob(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }
    
    /// <summary>
    /// Only the request handle and function number 20 are sent. No structure says which data to
    /// free.
    /// </summary>
    internal static int FreeLobData(IntPtr requestHandle) {
      int funcNo = DCDN_REQUEST_FREE_LOB_DATA;
      return DcDnFreeLobData(funcNo, requestHandle, IntPtr.Zero, IntPtr.Zero);
    }

    /// <summary>
    /// Sends the same function number, DCDN_REQUEST_FREE_LOB_DATA, as FreeLobData, so both methods
    /// make an identical native call.
    /// </summary>
    internal static int FreeXmlData(IntPtr requestHandle) {
      int funcNo = DCDN_REQUEST_FREE_LOB_DATA;
      return DcDnFreeLobData(funcNo, requestHandle, IntPtr.Zero, IntPtr.Zero);
    }

    /// <summary>
    /// Fills MpDcErrorCodeInfo through number 21, a separate call from RequestErrorInfo with its
    /// own structure type.
    /// </summary>
    internal static int GetErrorCodeAndClass(IntPtr requestHandle, ref MpDcErrorCodeInfo parms) {
      int funcNo = DCDN_REQUEST_GET_ERROR_CODE_AND_CLASS;
      return DcDnGetErrorCodeAndClass(funcNo, requestHandle, ref parms, IntPtr.Zero);        
    }

    /// <summary>
    /// XML reads use their own number, 22, and MpDcReadXml rather than the LOB read path.
    /// </summary>
    internal static int ReadXmlData(IntPtr requestHandle, ref MpDcReadXml p1) {
      int funcNo = DCDN_REQUEST_READ_XML;
      return DcDnReadXml(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }

    /// <summary>
    /// Cancel goes through the same request dispatcher with number 23 and the caller's
    /// MpDcCancelStruct.
    /// </summary>
    internal static int CancelCommand(IntPtr requestHandle, ref MpDcCancelStruct p1) {
      int funcNo = DCDN_REQUEST_CANCEL_COMMAND;
      return DcDnCancelCommand(funcNo, requestHandle, ref p1, IntPtr.Zero);
    }

    /// <summary>
    /// Returns the native result-data handle unchanged. It must later be passed to
    /// DestroyResultData.
    /// </summary>
    internal static IntPtr CreateResultData() {
      return DcDnResultDataCreate();
    }
    
    /// <summary>
    /// Whatever IntPtr the native destroy call returns is handed back to the caller uninterpreted.
    /// </summary>
    internal static IntPtr DestroyResultData(IntPtr resultDataHandle) {
      return DcDnResultDataDestroy(resultDataHandle);
    }
    
    /// <summary>
    /// The handle parameter is named requestDataHandle here, but it is sent to the #506 result-data
    /// entry point along with number 1.
    /// </summary>
    internal static int ReleaseBlock(IntPtr requestDataHandle, ref MPReleaseBlockStruct relBlock) {
      int funcNo = DCDN_RESULT_DATA_RELEASE_BLOCK;
      return DcDnResultDataReleaseBlock(funcNo, requestDataHandle, ref relBlock, IntPtr.Zero);
    }

    /// <summary>
    /// Sends number 2 with the row and column block and the data structure, both by reference.
    /// </summary>
    internal static int GetField(IntPtr requestDataHandle,
                                 ref MpDcRowCol parms,
                                 ref MpDcData data) {
      int funcNo = DCDN_RESULT_DATA_GET_DATA_FIELD;
      return DcDnResultDataGetField(funcNo, requestDataHandle, ref parms, ref data);
    }
    
    /// <summary>
    /// This wrapper parameter carries no [Out] attribute, but the extern's [Out] still makes
    /// native-written elements appear in the caller's array.
    /// </summary>
    internal static int GetRows(IntPtr requestDataHandle,
                                ref MpDcRowCount parms,
                                MpDcData[] data) {
      int funcNo = DCDN_RESULT_DATA_GET_DATA_ROWS;
      return DcDnResultDataGetRows(funcNo, requestDataHandle, ref parms, data);
    }

    /// <summary>
    /// There is no handle: only number 0 at #508 and the caller's structure, which receives any
    /// output by reference.
    /// </summary>
    internal static int NormalizeDecimalString(ref normalizeNumberStruct parms) {
      return DcDnNormalizeDecimalString(DCDN_NORMALIZE_DECIMAL_STRING, ref parms, IntPtr.Zero);
    }

    /// <summary>
    /// Uses number 1 at the same #508 entry point as NormalizeDecimalString, with a
    /// compareDecFloatStruct instead.
    /// </summary>
    internal static int CompareDecFloat(ref compareDecFloatStruct parms) {
      return DcDnCompareDecFloat(DCDN_COMPARE_DECFLOAT, ref parms, IntPtr.Zero);
    }
    
  }
}
