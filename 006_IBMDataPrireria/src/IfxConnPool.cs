/*
 * Checks, before any debugging is switched on, that a debugger's shared kernel objects were
 * created by the current user with the expected protected DACL, then reads debug settings from
 * shared memory. GetAndSetRemoteDebugString compares the SDDL of a caller-supplied event, and then
 * of a named file mapping, against baselines. It gets each baseline by creating a throwaway object
 * with the expected descriptor and reading it back. InitializeSecurityDescriptorSDDLForm builds
 * that expected descriptor once into shared static state. Only after both checks pass are the
 * timeout, connection string and flags taken from the mapped view. The class also holds
 * connection-string regexes, logging helpers, a DES instance and a constructor/finalizer pair
 * around GetIfxConnPool and FreeIfxConnPool.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Data.Common;
    using System.IO;
    using System.Threading;
    using System.Text.RegularExpressions;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Security.AccessControl;

    public sealed partial class IfxConnPool
    {

        private const int iDefaultLifetimeXA = 60; 
       internal const int iLifetimeInfinite = -2;

        // Names of the Prireria debug events and file mappings.
        private const string _szDebugEvent = "IfxDEBUGEVENT1";
        private const string _szDebugPost = "IfxDEBUGEVENT2";
        private const string _szDebugFile = "IfxDEBUGFILE1";
        private const string _szDebugFPost = "IfxDEBUGFILE2";
        /// <summary>
        /// Names of the throwaway objects that hold the baselines; creating either one fails as a
        /// security violation if some process already holds the name.
        /// </summary>
        private const string _szDebugEventBaseline = "IfxNMPDEBUGEVENTBASELINE";
        private const string _szDebugFileBaseline = "IfxNMPDEBUGFILEBASELINE";

        /// <summary>
        /// Each match yields one key and value pair. A key may contain "==" as an escaped equals
        /// sign, and a lone "=" separates key from value. A value may be double-quoted with doubled
        /// quotes inside, single-quoted with doubled apostrophes, in braces, or unquoted with inner
        /// spaces but no semicolon. For example, "Server=a; Pwd='x''y'" gives Server -&gt; a and
        /// Pwd -&gt; 'x''y'.
        /// </summary>
        const string regexConnectionString = @"[\s;]*(?<key>([^=\s]|\s+[^=\s]|\s+==|==)+)\s*=(?!=)\s*(?<value>((^"".*"")|(""([^""]|"""")*"")|('([^']|'')*')|({([^{]|{})*})|((?![""'])([^\s;]|\s+[^\s;])*(?<![""']))))[\s;]*";
        /// <summary>
        /// Group a takes the key, the equals sign and any leading separator, and group b takes the
        /// value up to the next semicolon; matching ignores case and keeps only named captures.
        /// </summary>
        const string regexConnectionStringPwd = @"(?in:(?<a>\s*(^\s*|;\s*)pwd\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Unlike the pattern above, this one does not require the key to start the string or
        /// follow a semicolon, so it also matches inside a longer key such as "xpwd=".
        /// </summary>
        const string regexConnectionStringPwd2 = @"(?in:(?<a>\s*pwd\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Same split into groups a and b as the pwd patterns, for the long keyword, anchored to
        /// the start or to a semicolon.
        /// </summary>
        const string regexConnectionStringPassword = @"(?in:(?<a>\s*(^\s*|;\s*)password\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Unanchored variant, which can match the keyword anywhere in the string.
        /// </summary>
        const string regexConnectionStringPassword2 = @"(?in:(?<a>\s*password\s*=)(?<b>[^;]*))";
        /// <summary>
        /// Splits an XML declaration into before, enc and after. Enc is an encoding attribute of
        /// utf-8, either unquoted or in matching quotes tied together by the back-reference to q,
        /// so it can be removed by joining before and after.
        /// </summary>
        const string regexXmlDeclStripEncodingAttrib =
                        @"(?<before><?xml\s*.*)(?<enc>encoding\s*=\s*(?<q>['""]{0,1})utf-8\k<q>)" +
                        //                                    Only UTF8 is supported right now hardcoded
                        @"(?<after>.*?>.*)";
        /// <summary>
        /// Same split for an encoding attribute with any value between matching quotes.
        /// </summary>
        const string regexXmlDeclStripAllEncodingAttrib =
                        @"<\?xml\s*.*(?<enc>encoding\s*=\s*(?<q>['""]{0,1}).*\k<q>)(?<after>.*?>.*)";


        const int iTimerCheckTime = 1000; // every 1 seconds check the pool
        internal const string INVARIANT = "IBM.Data.Prireria";
        internal const int _IntKeyWordNotSet = -99999;

        private static System.Text.RegularExpressions.Regex _parserConnectionString;
        private static System.Text.RegularExpressions.Regex _parserConnectionStringPwd;
        private static System.Text.RegularExpressions.Regex _parserConnectionStringPwd2;
        private static System.Text.RegularExpressions.Regex _parserConnectionStringPassword;
        private static System.Text.RegularExpressions.Regex _parserConnectionStringPassword2;
        private static System.Text.RegularExpressions.Regex _parserXmlDeclStripEncodingAttrib;
        private static System.Text.RegularExpressions.Regex _parserXmlDeclStripAllEncodingAttrib;

        static string _ToolsOptions = null;
        internal static object _ToolsProviderFactoryObject;
        internal static Type _ToolsProviderFactoryType;

        internal static int _iQuoteBehavior = (int)IfxQuoteBehavior.AllBehaviors;
        internal static bool _bForceCTC = false;
        internal static IfxNMPEventLogger _eventLog = null;
        private static int _iRefcount = 0;
        private static int _iConnections = 0;
        private static int _iPooledConnections = 0;
        private static int _iPools = 0;
        private static int _iPeakPooled = 0;

        /// <summary>
        /// Built once by the static initializer, so every timer given this field shares one
        /// delegate to CheckClose.
        /// </summary>
        private static System.Threading.TimerCallback _mTimerDelegate =
                        new System.Threading.TimerCallback(CheckClose);

        // Performance counters
        private static System.Diagnostics.PerformanceCounter perfCounterPooledAndNonPooledConnections; 
        private static System.Diagnostics.PerformanceCounter perfCounterPooledConnections; 
        private static System.Diagnostics.PerformanceCounter perfCounterNumberOfPools; 
        private static System.Diagnostics.PerformanceCounter perfCounterMaxPooledConnections;
        private static System.Diagnostics.PerformanceCounter perfCounterTotalFailedConnects;
        private static System.Diagnostics.PerformanceCounter perfCounterTotalFailedCommands;

        /// <summary>
        /// A null logger makes this a no-op, and any exception from writing the entry is swallowed
        /// so that logging can never fail the caller.
        /// </summary>
        internal static void LogEntry( string msg )
        {
            if( null != _eventLog )
            {
                try
                {
                    _eventLog.WriteEntry( msg, EventLogEntryType.Information );
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but the caller picks the entry type.
        /// </summary>
        internal static void LogEntry( string msg, System.Diagnostics.EventLogEntryType type )
        {
            if( null != _eventLog )
            {
                try
                {
                    _eventLog.WriteEntry( msg, type );
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Each instance triggers GetIfxConnPool, bracketed by trace entry and success records.
        /// </summary>
        public IfxConnPool()
        {
            IfxTrace.FncEntry( (int)FuncTrace.IfxConnPool_Ctor );
            GetIfxConnPool();
            IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_Ctor, (int)SqlRC.RC_Success );
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, and pairs the constructor's
        /// GetIfxConnPool with FreeIfxConnPool.
        /// </summary>
        ~IfxConnPool()
        {
            IfxTrace.FncEntry( (int)FuncTrace.IfxConnPool_Dtor );
            FreeIfxConnPool();
            IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_Dtor, (int)SqlRC.RC_Success );
        }


        /// <summary>
        /// Both transform properties dereference this field, so it must be assigned before either
        /// one is read.
        /// </summary>
        private static DES _des;

        // A transform for each use: under Mono one can't be used twice (CanReuseTransform is false).
        internal static ICryptoTransform _DesEncrypt { get { return _des.CreateEncryptor(); } }
        internal static ICryptoTransform _DesDecrypt { get { return _des.CreateDecryptor(); } }

        internal CNativeBuffer _buffer;
        #region Debugging related functions
        /* ------------------------------------------------------------------------------------------
        * Summary :    Retrieve the value of the mapping file's DACL.        
        * Returns :  
        * 
        */
        internal unsafe static string GetFileMappingBaselineSecurityDescriptorSDDL( string fileMappingName,
                                                                                    string creationSDSddlForm,
                                                                                    UInt32 readAccess )
        {
            IfxTrace.FncEntry( (int)FuncTrace.IfxConnPool_GetFileMappingBaselineSecurityDescriptorSDDL );

            // The result stays empty when any step fails, except for the already-exists check,
            // because the catch below swallows every other exception.
            string strEventSecurityDescriptorSddlForm = "";
            IntPtr pEventSecurityObject = IntPtr.Zero;
            IntPtr pStringEventSecurityObject = IntPtr.Zero;
            
            IntPtr hTestFileMapping = IntPtr.Zero;
            IntPtr hTestFileMappingRead = IntPtr.Zero;

            // Its descriptor pointer is filled in by the SDDL conversion and freed with LocalFree
            // in the finally block.
            SafeNativeMethods.SECURITY_ATTRIBUTES sa = new SafeNativeMethods.SECURITY_ATTRIBUTES();
            sa.nLength = (UInt32)Marshal.SizeOf(typeof(SafeNativeMethods.SECURITY_ATTRIBUTES));
            sa.lpSecurityDescriptor = IntPtr.Zero;
            sa.bInheritHandle = 0;

            try
            {
                UInt64 sdSizeB = 0;
                // Turns the expected SDDL (revision 1) into a binary descriptor so the mapping is
                // created with exactly those rights.
                SafeNativeMethods.ConvertStringSecurityDescriptorToSecurityDescriptor(creationSDSddlForm, 1, out sa.lpSecurityDescriptor, out sdSizeB);
                // A handle of -1 backs the mapping with the paging file, and its size of one byte
                // is enough because only its descriptor is read. The struct sa is a stack local,
                // so taking its address needs no pinning.
                hTestFileMapping = SafeNativeMethods.CreateFileMapping( (IntPtr)(-1),
                                                        (IntPtr)(void*)&sa, 
                                                        SafeNativeMethods.PageProtection.ReadWrite,
                                                        0, 1, fileMappingName);
                // The error must be read right after CreateFileMapping. Code 183 means the name
                // already existed and the handle refers to that object, whose descriptor is not
                // the one just requested.
                int iLastErrorCode = Marshal.GetLastWin32Error();
                if (iLastErrorCode == 183) // ERROR_ALREADY_EXISTS
                {
                    throw ADP.InitializationFailed((int)SqlRC.RC_Initialization_failed,
                                      "Security violation: shared memory object already exists",
                                      "filemapping object: " + hTestFileMapping.ToString());
                }

                // Reopens the object with the same access the caller will use on the real mapping,
                // so both descriptors are read in the same way.
                hTestFileMappingRead = SafeNativeMethods.OpenFileMapping(readAccess, false, fileMappingName);
                
                IntPtr pdummy = IntPtr.Zero;
                
                // the buffer is a inner pointer to pEventSecurityObject and don't need to be deallocated
                // outside the scope of pEventSecurityObject 
                // but should be deallocated by calling LocalFree on pEventSecurityObject
                SafeNativeMethods.GetSecurityInfo(hTestFileMappingRead, 
                                              SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT, 
                                              SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
                                              out pdummy, out pdummy, out pdummy,out pdummy, 
                                              out pEventSecurityObject);
                
                UInt64 sdSize = 0;
                // Converts back to SDDL so that the caller can compare plain strings; the Access,
                // Owner and Group parts are kept and the SACL is left out.
                SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(pEventSecurityObject, 
                                                              1,  // sd must be revision 1
                             SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
                             out pStringEventSecurityObject, out sdSize);
                strEventSecurityDescriptorSddlForm = Marshal.PtrToStringAnsi(pStringEventSecurityObject);
            }
            catch (Exception e)
            {
                IfxTrace.FncData((int)FuncTrace.IfxConnPool_GetFileMappingBaselineSecurityDescriptorSDDL, 101);
                // Only an exception whose exact type is InvalidOperationException and whose
                // message mentions "Security violation" escapes; anything else is traced and the
                // empty result is returned.
                if (e.GetType() == typeof (System.InvalidOperationException) && e.Message.IndexOf("Security violation") >= 0)
                {   // Re-throw the exception if it is a security violation
                    throw;
                }
            }
            finally
            {

                // Frees every buffer the system allocated and closes the handles on both success
                // and failure.
                if (pEventSecurityObject != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(pEventSecurityObject);
                    pEventSecurityObject = IntPtr.Zero;
                }

                if (pStringEventSecurityObject != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(pStringEventSecurityObject);
                    pStringEventSecurityObject = IntPtr.Zero;
                }
                if (sa.lpSecurityDescriptor != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(sa.lpSecurityDescriptor);
                    sa.lpSecurityDescriptor = IntPtr.Zero;
                    
                }
                if (hTestFileMapping != IntPtr.Zero)
                {
                    SafeNativeMethods.CloseHandle(hTestFileMapping);
                    hTestFileMapping = IntPtr.Zero; 
                }
                if (hTestFileMappingRead != IntPtr.Zero)
                {
                    SafeNativeMethods.CloseHandle(hTestFileMappingRead);
                    hTestFileMapping = IntPtr.Zero; 
                }
            }

            IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_GetFileMappingBaselineSecurityDescriptorSDDL, (int)SqlRC.RC_Success );
            return strEventSecurityDescriptorSddlForm;
        }
        /* ------------------------------------------------------------------------------------------
        * Summary :    Retrieve the security descriptor of an event created with the given
        *              security descriptor, as seen when opened with the given access.
        * Returns :  
        * 
        */
        internal static string GetEventBaselineSecurityDescriptorSDDL(string eventName, 
                                                                      string creationSDSddlForm,
                                                                      UInt32 readAccess)
        {
            IfxTrace.FncEntry( (int)FuncTrace.IfxConnPool_GetEventBaselineSecurityDescriptorSDDL );

            string strEventSecurityDescriptorSddlForm = "";
            // The expected SDDL is applied outside the try block, so a malformed string raises
            // straight to the caller instead of being swallowed.
            EventWaitHandleSecurity ewhSecurityDescriptor = new EventWaitHandleSecurity();
            
            ewhSecurityDescriptor.SetSecurityDescriptorSddlForm(creationSDSddlForm);
            IntPtr hEvent = IntPtr.Zero;
            EventWaitHandle ewh = null;
            try
            {
                bool eventCreated;
                // An auto-reset named event is created with the expected descriptor; eventCreated
                // comes back false when the name already exists.
                ewh = new EventWaitHandle(false, EventResetMode.AutoReset, eventName, out eventCreated, ewhSecurityDescriptor);
                if (eventCreated)
                {
                    // Opens the new event again with the requested access, so its descriptor is
                    // read just as the caller reads the real event.
                    hEvent = SafeNativeMethods.OpenEvent(readAccess, false, eventName);
                    if (hEvent != IntPtr.Zero)
                    {
                        EventWaitHandle ewh2 = new EventWaitHandle(false, EventResetMode.ManualReset);
                        // The raw handle is wrapped with ownsHandle false, so only the CloseHandle
                        // in the finally block closes it.
                        ewh2.SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(hEvent, false);
                        // Reads the same three sections that GetAndSetRemoteDebugString reads from
                        // the real event, so the two strings can be compared directly.
                        strEventSecurityDescriptorSddlForm = ewh2.GetAccessControl().GetSecurityDescriptorSddlForm(
                                                                        AccessControlSections.Access |
                                                                        AccessControlSections.Owner |
                                                                        AccessControlSections.Group );
                    }

                }
                else
                {   // Security violation: the event has been created by another process than the Prireria debugger tool.
                    throw ADP.InitializationFailed((int)SqlRC.RC_Initialization_failed, 
                                                   "Security violation: event already exists", 
                                                   "event: descriptor check");
                }
                IfxTrace.FncData( (int)FuncTrace.IfxConnPool_GetEventBaselineSecurityDescriptorSDDL, 350);
            }
            catch (Exception e)
            {
                IfxTrace.FncData( (int)FuncTrace.IfxConnPool_GetEventBaselineSecurityDescriptorSDDL, 351);
                // Same filter as in the file-mapping variant: only a security violation of the
                // exact type InvalidOperationException reaches the caller.
                if (e.GetType() == typeof (System.InvalidOperationException) && e.Message.IndexOf("Security violation") >= 0)
                {   // Re-throw the exception if it is a security violation
                    throw;
                }
            }
            finally
            {
                // Closing both the extra handle and the created event releases this process's hold
                // on the named baseline object.
                if (hEvent != IntPtr.Zero)
                {
                    SafeNativeMethods.CloseHandle(hEvent);
                    hEvent = IntPtr.Zero;
                }
                if (ewh != null)
                {
                    ewh.Close();
                    ewh = null;
                }
            }
            IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_GetEventBaselineSecurityDescriptorSDDL, (int)SqlRC.RC_Success );
            return strEventSecurityDescriptorSddlForm;
        }
        /* ------------------------------------------------------------------------------------------
        * Summary : Initialize the value of _DebuggerSecurityDescriptorSddlForm variable.
        *           This value is used to check the value of the debugger's shared objects
        *           This methods helps to prevent one process creating shared object 
        *           hijacking the debugger communication
        * Returns :  
        * 
        */

        private static void InitializeSecurityDescriptorSDDLForm()
        { // Ensure the security descriptor string has been initialized
            // Only the first call builds the string; later calls reuse it.
            if (_DebuggerSecurityDescriptorSddlForm == null)
            { 
                CodeAccessPermission permission = new SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
                // The assert stays in force until RevertAssert below.
                permission.Assert(); // Require permission for WindowsIdentity.GetCurrent().User.ToString();

                // Because debugger set the security descriptor of the communication objects with the owner and group
                // being the current user
                String DebuggerOwnerGroupSddlForm = WindowsIdentity.GetCurrent().User.ToString();

                // Owner and group are both the current user's SID, and the DACL is protected, with
                // a single allow entry of GA and RC rights to that SID and NP inheritance. For SID
                // S-1-5-21-10-20-30-1001 it reads
                // "O:S-1-5-21-10-20-30-1001G:S-1-5-21-10-20-30-1001D:P(A;NP;GARC;;;S-1-5-21-10-20-30-1001)".
                _DebuggerSecurityDescriptorSddlForm = 
                                        "O:" + DebuggerOwnerGroupSddlForm + 
                                        "G:" + DebuggerOwnerGroupSddlForm +
                                        "D:P(A;NP;GARC;;;" + DebuggerOwnerGroupSddlForm + ")";
                CodeAccessPermission.RevertAssert();
            }
        }

        /* ------------------------------------------------------------------------------------------
         * Summary : Tell the driver whether it should start sending debug information or not.
         * Returns :  sets _bDebugEnabled when the debug information has been read.
         * 
         */

        internal static void GetAndSetRemoteDebugString(IntPtr hEvent)
        {
            IfxTrace.FncEntry( (int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString );

            // A zero handle returns at once with trace code -1 and leaves every debug flag
            // unchanged.
            if (hEvent == IntPtr.Zero)
            {
                IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString, -1 );
                return;
            }

            // Initialize once the security descriptor value (this value is constant along the driver lifetime)
            InitializeSecurityDescriptorSDDLForm();

            // Wraps the caller's handle without taking ownership, so the caller stays responsible
            // for closing it.
            EventWaitHandle e = new EventWaitHandle(false, EventResetMode.ManualReset);
            e.SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(hEvent, false);
            string strSecurityDescriptorSddlForm = e.GetAccessControl().GetSecurityDescriptorSddlForm(
                                                                        AccessControlSections.Access |
                                                                        AccessControlSections.Owner |
                                                                        AccessControlSections.Group  );
            // n.b. the 'Audit' member of the AccessControlSection means SACL. So we can open the event 
            // But the returned security descriptor doesn't really tell whether an audit rule is set or not.
            // Therefore we should not check the SACL.
            string eventBaselineSecurityDescriptorSddlForm =
                            GetEventBaselineSecurityDescriptorSDDL(_szDebugEventBaseline,
                                                                    _DebuggerSecurityDescriptorSddlForm,
                                                                    0x20002u); // READ_CONTROL | EVENT_MODIFY_STATE

            // An empty descriptor or one that differs from the baseline, for example when another
            // user owns the event, throws before the file mapping is touched.
            if (String.IsNullOrEmpty(strSecurityDescriptorSddlForm) || strSecurityDescriptorSddlForm != eventBaselineSecurityDescriptorSddlForm)
            {
                throw ADP.InitializationFailed((int)SqlRC.RC_Initialization_failed,
                             "Security violation: invalid security descriptor",
                             strSecurityDescriptorSddlForm);
            }

            String strConnectionString = null;
            
            IntPtr hSaveFileHandle = IntPtr.Zero;
            IntPtr pBuffer = IntPtr.Zero;

            IfxTrace.FncData((int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString,55);

            IntPtr pFMOwnerBuffer = IntPtr.Zero;
            IntPtr pStringFMOwnerBuffer = IntPtr.Zero;
            
            try
            {  
                // A zero result means no debug mapping exists; the method then traces 172 and
                // returns without enabling debugging.
                hSaveFileHandle = SafeNativeMethods.OpenFileMapping(0xF0005u, false, _szDebugFile);

                if (hSaveFileHandle != IntPtr.Zero)
                {

                    IntPtr pdummy = IntPtr.Zero;
                    
                    // the buffer is a inner pointer to pFMOwnerBuffer and don't need to be deallocated
                    // outside the scope of pFMOwnerBuffer 
                    // but should be deallocated by calling LocalFree on pFMOwnerBuffer
                    SafeNativeMethods.GetSecurityInfo(hSaveFileHandle, 
                                                  SafeNativeMethods.SE_OBJECT_TYPE.SE_KERNEL_OBJECT, 
                                                  SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
                                                  out pdummy, out pdummy, out pdummy,out pdummy, 
                                                  out pFMOwnerBuffer);
                    
                    UInt64 sdSize = 0;
                    SafeNativeMethods.ConvertSecurityDescriptorToStringSecurityDescriptor(pFMOwnerBuffer, 
                                                                  1,  // sd must be revision 1
                                 SafeNativeMethods.SECURITY_INFORMATION.ALL_SECURITY_INFORMATION_BUT_SACL, 
                                 out pStringFMOwnerBuffer, out sdSize);
                    string strFMOwnerBuffer = Marshal.PtrToStringAnsi(pStringFMOwnerBuffer);
                    string strFMBaselineSDDLForm = "";

                    strFMBaselineSDDLForm = GetFileMappingBaselineSecurityDescriptorSDDL(
                                                    _szDebugFileBaseline,
                                                    _DebuggerSecurityDescriptorSddlForm,
                                                    0xF0005u);

                    // An empty or mismatched descriptor throws a security violation before the
                    // view is mapped.
                    if (String.IsNullOrEmpty(strFMOwnerBuffer) || strFMOwnerBuffer != strFMBaselineSDDLForm)
                    {
                        throw ADP.InitializationFailed((int)SqlRC.RC_Initialization_failed,
                                     "Security violation: invalid security descriptor",
                                     strFMOwnerBuffer);
                    }
                    // A byte count of zero maps the whole mapping into this process.
                    pBuffer = SafeNativeMethods.MapViewOfFile(hSaveFileHandle, 0xF0005u, 0, 0, 0);
                    if (pBuffer != IntPtr.Zero)
                    {

                        {   // Read timeout
                            // The first four bytes of the view hold the command timeout; zero or a
                            // negative value keeps the current default.
                            int timeout = Marshal.ReadInt32(pBuffer);
                            if (timeout > 0)
                            {
                                ADP.DefaultCommandTimeout = timeout;
                            }
                        }
                        {   // Read Length of Connection String
                            IntPtr newptr = (IntPtr)((long)pBuffer + 4L);
                            // Bytes 4 to 7 hold the string length in characters, and the
                            // characters themselves start at byte 8.
                            int bufferlength = Marshal.ReadInt32(newptr);
                            // Any length above 1024 is rejected before a single character is read.
                            if (bufferlength > 1024)
                            {
                                throw ADP.InitializationFailed((int)SqlRC.RC_Initialization_failed,
                                         "Security violation: connection string lengh: " + bufferlength.ToString(),
                                         "max length: " + 1024.ToString());
                            }

                            IntPtr newptr2 = (IntPtr)((long)pBuffer + 4L + 4L);
                            // On Windows, Auto means Unicode, so a length of 10 reads 20 bytes
                            // starting at offset 8.
                            strConnectionString = Marshal.PtrToStringAuto(newptr2, bufferlength);

                    // If the debugger had specify a process id in the connection string then use this process to
                    // be debugged. If a process id is Zero or not specified then use any process id.
                            int ix, ix2;
                            string strProcessID;
                            int intProcID;
                            // With "X,P1234,Y", IndexOf(",P") is 1, so ix is 3; the next comma is
                            // at 7, giving "1234". SetDebugInfo then runs only if that is 0 or the
                            // current process id. A non-numeric id makes Int32.Parse throw, and
                            // the exception leaves the method after cleanup.
                            if (strConnectionString.IndexOf(",P") != -1)
                            {
                                ix = strConnectionString.IndexOf(",P") + 2;
                                ix2 = strConnectionString.IndexOf(",", ix);
                                if (ix2 == -1)
                                {
                                    ix2 = strConnectionString.Length;
                                }
                                // A trailing ",P" with nothing after it gives ix2 equal to ix, so
                                // SetDebugInfo is skipped.
                                if (ix2 > ix)
                                {
                                    strProcessID = strConnectionString.Substring(ix, ix2 - ix);
                                    intProcID = Int32.Parse(strProcessID);
                                    if (intProcID == 0 || Process.GetCurrentProcess().Id == intProcID)
                                    {
                                        SetDebugInfo(strConnectionString);
                                    }
                                }
                            }
                            else
                            {
                                SetDebugInfo(strConnectionString);
                            }

                            // Both flags are set whenever the view was read, even when the process
                            // filter skipped SetDebugInfo.
                            _DebuggerSupportSendEvent = true;
                            _bDebugEnabled = true;
                        }
                    }
                    else
                    {
                        // Trace 171 records that the view could not be mapped; debugging then
                        // stays off.
                        IfxTrace.FncData((int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString, 171);
                    }
                }
                else
                {
                    IfxTrace.FncData((int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString, 172);
                }
            }
            
            finally
            {
                // The block has no catch, so security violations and parse errors still reach the
                // caller, but only after the view is unmapped, the handle closed and both system
                // buffers freed.
                if (pBuffer != IntPtr.Zero)
                {
                    SafeNativeMethods.UnmapViewOfFile(pBuffer);
                }
                if (hSaveFileHandle != IntPtr.Zero)
                {
                    SafeNativeMethods.CloseHandle(hSaveFileHandle);
                }
                if (pStringFMOwnerBuffer != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(pStringFMOwnerBuffer);
                }
                if (pFMOwnerBuffer != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(pFMOwnerBuffer);
                }
            }

            // The success trace is written only when no exception was thrown.
            IfxTrace.FncRetcode( (int)FuncTrace.IfxConnPool_GetAndSetRemoteDebugString, (int)SqlRC.RC_Success );
        }
        #endregion
    }

}
