/*
 * Writes timestamped trace and log lines to two files whose on/off switches and names are filled
 * in by mptrace.ReadTraceInfoFromRegistry, and can reload those settings while the process runs.
 * The static constructor creates two named mutexes, loads the settings, checks append permission
 * on each file, and starts a thread-pool wait on a named event. Each time that event is signalled,
 * TraceInfoListener reloads the settings, re-arms the wait, and hands the new values to an eftrace
 * type when iDB2Factory exposes an entity framework assembly. Trace and Log build a prefix of
 * process ID, thread ID and time, take the matching mutex, and append one line. Failures while
 * locking or writing are not passed to the caller; each kind goes to the Windows event log once.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace IBM.Data.DB2.iSeries
{
    //---------------------------------------------------------------------
    // iDB2Trace
    //---------------------------------------------------------------------
    public sealed class iDB2Trace
    {
        //-----------------------------------------------------------------
        // PRIVATE CONSTANTS
        //-----------------------------------------------------------------
        private const string cm_iDB2TraceMutexName              = "CWB_MP_TRACE_MUTEX";
        /// <summary>
        /// Both mutex names are fixed strings, so every process that loads this class opens the
        /// same two mutexes and serializes its appends to the shared files through them.
        /// </summary>
        private const string cm_iDB2LogMutexName                = "CWB_MP_LOG_MUTEX";
        /// <summary>
        /// Name of the event that, when signalled, makes TraceInfoListener reload the trace and log
        /// settings.
        /// </summary>
        private const string cm_iDB2TraceInfoEventName          = "CWB_MP_TI_EVENT";
        /// <summary>
        /// Month/day/year with six fractional-second digits; it is formatted with the invariant
        /// culture so the separators do not vary with the machine locale.
        /// </summary>
        private const string cm_iDB2TraceTimestampFormat        = "MM/dd/yyyy HH:mm:ss.ffffff";
        /// <summary>
        /// Entry prefix: process 4660 and managed thread 7 give "0x00001234 0x00000007 ", then the
        /// timestamp, then " : ", and the caller's text follows.
        /// </summary>
        private const string cm_iDB2TraceLogEntry               = "0x{0:X8} 0x{1:X8} {2} : ";

        //-----------------------------------------------------------------
        // PRIVATE STATIC FIELDS
        //-----------------------------------------------------------------
        private static iDB2NamedEvent m_namedEvent             = new iDB2NamedEvent(cm_iDB2TraceInfoEventName);
        /// <summary>
        /// Set only by the process-exit path; once true, TraceInfoListener stops re-arming its
        /// wait.
        /// </summary>
        private static bool m_isExiting                        = false;
        /// <summary>
        /// Filled only by the settings reader; this class exposes it read-only and never uses it
        /// itself.
        /// </summary>
        private static string m_connectionStringOverride       = string.Empty;

        /// <summary>
        /// Both mutexes stay null if creation fails in the static constructor. WaitOne then throws,
        /// the general catch handles it, and entries are dropped instead of written.
        /// </summary>
        private static Mutex m_traceMutex                   = null;
        private static Mutex m_logMutex                     = null;

        /// <summary>
        /// Read without locking by every Trace and Log overload, and written by the property
        /// setters, the static constructor and the listener thread.
        /// </summary>
        private static bool m_traceOn                          = false;
        private static bool m_loggingOn                        = false;
        private static string m_traceFile                      = string.Empty;
        private static string m_logFile                        = string.Empty;
        /// <summary>
        /// One-shot flags that limit each failure kind to one event-log entry per process. The
        /// mutex flag of each pair is shared by acquire and release failures.
        /// </summary>
        private static bool m_traceMutexEventLogged            = false;
        private static bool m_logMutexEventLogged              = false;
        private static bool m_traceWriteEventLogged            = false;
        private static bool m_logWriteEventLogged              = false;


        /// <summary>
        /// Every member is static; the internal constructor keeps code outside the assembly from
        /// creating instances.
        /// </summary>
        internal iDB2Trace()
        {
        }
        
        //-----------------------------------------------------------------
		// PUBLIC PROPERTIES
		//-----------------------------------------------------------------
        public static bool Tracing
        {
            get { return m_traceOn; }
                        
            set 
            {
                // Only enabling is checked; turning tracing off never demands anything. The demand
                // uses the current TraceFileName, so set the file name before enabling.
                if (value == true)
                {
                    try
                    {
                        System.Security.Permissions.FileIOPermission writePermission
                                = new FileIOPermission(FileIOPermissionAccess.Append, m_traceFile);
                        writePermission.Demand();
                    }
                    catch (System.Security.SecurityException)
                    {
                        // The flag is cleared before rethrowing, so a failed enable leaves tracing
                        // off even if it was on before, and the caller still sees the exception.
                        m_traceOn = false;
                        throw;
                    }
                    catch (Exception)
                    {
                        m_traceOn = false;
                        throw;
                    }
                }

                m_traceOn = value;
            }
        }

        public static bool Logging
        {
            // Reports true whenever tracing is on. This matches Log(string), which forwards its
            // text to Trace when tracing is on.
            get { return (m_loggingOn || m_traceOn); }
                        
            set
            {
                // Same rule as Tracing: only enabling demands append permission, this time on the
                // current LogFileName, and any failure clears the flag and rethrows.
                if (value == true)
                {
                    try
                    {
                        System.Security.Permissions.FileIOPermission writePermission
                                = new FileIOPermission(FileIOPermissionAccess.Append, m_logFile);
                        writePermission.Demand();
                    }
                    catch (System.Security.SecurityException)
                    {
                        m_loggingOn = false;
                        throw;
                    }
                    catch (Exception)
                    {
                        m_loggingOn = false;
                        throw;
                    }
                }

                m_loggingOn = value;
            }
        }

        /// <summary>
        /// Setting the name does not re-check permission or change m_traceOn. If a new path cannot
        /// be written, that only shows up later as write failures in Trace.
        /// </summary>
        internal static string TraceFileName
        {
            get { return m_traceFile; }
            set { m_traceFile = value; }
        }

        internal static string LogFileName
        {
            get { return m_logFile; }
            set { m_logFile = value; }
        }

        internal static string ConnectionStringOverride
        {
            get { return m_connectionStringOverride; }
        }

        private static bool IsExiting
        {
            get { return m_isExiting; }
            set { m_isExiting = value; }
        }

        //-----------------------------------------------------------------
        // Static ctor sets up tracing
        //-----------------------------------------------------------------
        static iDB2Trace()
        {
            // The unmanaged-code assert covers creating the named mutexes and the SetSecurityInfo
            // platform call.
            SecurityPermission secPerm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            
            try
            {
                secPerm.Assert();

                bool newMutex = false;
                // Not initially owned; newMutex reports whether this call created the kernel
                // object or opened one another process already made.
                m_traceMutex = new Mutex(false, cm_iDB2TraceMutexName, out newMutex);
                // Only the creator changes the security. Passing a NULL DACL together with
                // DACL_SECURITY_INFORMATION gives the object a null DACL, which under Win32 rules
                // grants all access, so processes under other accounts can open the same mutex.
                if (newMutex)
                {
                    Advapi32.SetSecurityInfo(m_traceMutex.SafeWaitHandle, Advapi32.SE_KERNEL_OBJECT, 
                                             Advapi32.DACL_SECURITY_INFORMATION, IntPtr.Zero,
                                             IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    newMutex = false;
                }

                m_logMutex = new Mutex(false, cm_iDB2LogMutexName, out newMutex);
                if (newMutex)
                {
                    Advapi32.SetSecurityInfo(m_logMutex.SafeWaitHandle, Advapi32.SE_KERNEL_OBJECT,
                                             Advapi32.DACL_SECURITY_INFORMATION, IntPtr.Zero,
                                             IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
            }

            // Placed after the try/catch so the assert is reverted whether or not mutex setup
            // threw; the rest of the constructor runs without it.
            CodeAccessPermission.RevertAssert();

            // Trace File
            mptrace.ReadTraceInfoFromRegistry(ref m_traceOn, 
                                              ref m_loggingOn, 
                                              ref m_traceFile, 
                                              ref m_logFile, 
                                              ref m_connectionStringOverride);
            // Unlike the property setters, a failed demand here only clears the flag. An exception
            // escaping a static constructor would make the whole type unusable through
            // TypeInitializationException.
            try
            {
                System.Security.Permissions.FileIOPermission writePermission
                        = new FileIOPermission(FileIOPermissionAccess.Append, m_traceFile);
                writePermission.Demand();
            }
            catch (System.Security.SecurityException)
            {
                m_traceOn = false;
            }
            catch (Exception)
            {
                m_traceOn = false;
            }

            try
            {
                System.Security.Permissions.FileIOPermission writePermission
                        = new FileIOPermission(FileIOPermissionAccess.Append, m_logFile);
                writePermission.Demand();
            }
            catch (System.Security.SecurityException)
            {
                m_loggingOn = false;
            }
            catch (Exception)
            {
                m_loggingOn = false;
            }

            // The header lines are written only after the permission check, so they go to a file
            // that passed the demand.
            if (m_traceOn == true)
            {
                Trace("ProviderVersion: " + iDB2ProviderSettings.ProviderVersion);
                Trace("CWBDC.DLL Version: " + iDB2Constants.CWBDC_DLL_FILE_VERSION);
                Trace("Application Name: " + iDB2ProviderSettings.getRunningApplicationName());
            }

            // On process exit the handler sets m_isExiting so the settings listener stops
            // re-arming itself.
            System.AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExitHandler);
            
            // With executeOnlyOnce true and a timeout of -1, the callback runs once when the event
            // is signalled and never on a timeout. TraceInfoListener registers itself again to
            // keep listening.
            ThreadPool.RegisterWaitForSingleObject(m_namedEvent.waitHandle,
                                    new WaitOrTimerCallback(TraceInfoListener),
                                    null,
                                    -1,       /* Infinite wait */   
                                    true);
        }

        //-----------------------------------------------------------------
		// PUBLIC STATIC METHODS
		//-----------------------------------------------------------------
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static void Trace(string traceData)
        {
            // Records whether this call owns the trace mutex. It decides both whether the write
            // happens and whether ReleaseMutex is called.
            bool releaseMutex = false;
            StringBuilder traceEntry = new StringBuilder();

            // If tracing is disabled, don't do anything.
            if (!m_traceOn)
                return;

            // A failure while building the prefix is reverted and rethrown to the caller, unlike
            // the locking and writing failures below, which are swallowed.
            try
            {
                // Unrestricted is needed to retrieve the current process ID.
                SecurityPermission permission 
                            = new SecurityPermission(PermissionState.Unrestricted);
                permission.Assert();
                
                traceEntry.AppendFormat(cm_iDB2TraceLogEntry, 
                                    Process.GetCurrentProcess().Id, 
                                    Thread.CurrentThread.ManagedThreadId,
                                    DateTime.Now.ToString(cm_iDB2TraceTimestampFormat, 
                                                     CultureInfo.InvariantCulture));
                
                CodeAccessPermission.RevertAssert();
            }
            catch
            {
                CodeAccessPermission.RevertAssert();
                throw;
            }

            // The caller's text is appended unchanged after the prefix; a null string appends
            // nothing.
            traceEntry.Append(traceData);
            
            try
            {
                // WaitOne has no timeout, so a process that holds the mutex and never releases it
                // blocks every tracer. An AbandonedMutexException still grants ownership, so the
                // write goes ahead and the mutex is released afterwards.
                m_traceMutex.WaitOne();
                releaseMutex = true;
            }
            catch (AbandonedMutexException)
            {
                releaseMutex = true;
            }
            catch(Exception ex)
            {
                // Any other failure, such as a null mutex, leaves releaseMutex false. Nothing is
                // written, and event 1 is recorded at most once.
                if (!m_traceMutexEventLogged)
                {
                    m_traceMutexEventLogged = true;
                    StringBuilder msg = new StringBuilder();
                    msg.Append("Unable to get mutex for tracing.  Exception: ");
                    msg.Append(ex.ToString());
                    msg.Append(ex.StackTrace);
                    WriteErrorLog(msg.ToString(), EventLogEntryType.Warning, 1);
                }
            }

            // The file is written only while the mutex is held; without ownership the entry is
            // dropped rather than written unsynchronized.
            if (releaseMutex)
            {
                try
                {
                    System.Security.Permissions.FileIOPermission 
                        writePermission = new FileIOPermission(
                            FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, 
                            m_traceFile);
                    writePermission.Assert();
                    
                    // The file is opened in append mode and closed for every entry. No handle
                    // stays open between calls, so other processes can append between two entries.
                    StreamWriter traceWriter = new StreamWriter(m_traceFile, true);
                    traceWriter.WriteLine(traceEntry.ToString());
                    traceWriter.Flush();
                    traceWriter.Close();
                    
                    CodeAccessPermission.RevertAssert();
                }
                catch (Exception ex)
                {
                    // The normal-path revert is skipped when the write throws, so it must also run
                    // here before the event log is used.
                    CodeAccessPermission.RevertAssert();
                    if (!m_traceWriteEventLogged)
                    {
                        m_traceWriteEventLogged = true;
                        StringBuilder msg = new StringBuilder();
                        msg.Append("Unable to write data to trace file.  Exception: ");
                        msg.Append(ex.ToString());
                        msg.Append(ex.StackTrace);
                        WriteErrorLog(msg.ToString(), EventLogEntryType.Information, 3);
                    }
                }

                // The release is attempted even after a failed write, so other tracers waiting on
                // the same mutex are not left blocked.
                try
                {
                    m_traceMutex.ReleaseMutex();
                }
                catch(Exception ex)
                {
                    // This shares its flag with the acquire failure, so if an acquire problem was
                    // already recorded, a release problem produces no second entry.
                    if (!m_traceMutexEventLogged)
                    {
                        m_traceMutexEventLogged = true;
                        StringBuilder msg = new StringBuilder();
                        msg.Append("Unable to release mutex for tracing.  Deadlock likely.  Exception: ");
                        msg.Append(ex.ToString());
                        msg.Append(ex.StackTrace);
                        WriteErrorLog(msg.ToString(), EventLogEntryType.Error, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one entry under the fixed source with the given type and ID; Trace and Log use
        /// IDs 1 to 6. Every exception is swallowed, and the assert is reverted after the try
        /// either way.
        /// </summary>
        internal static void WriteErrorLog(string msg, EventLogEntryType eventType, int eventId)
        {
            System.Diagnostics.EventLogPermission permission = 
              new System.Diagnostics.EventLogPermission(PermissionState.Unrestricted);
            try
            {
              permission.Assert();
              System.Diagnostics.EventLog log = new System.Diagnostics.EventLog();
              log.Source = "IBM.Data.DB2.iSeries";
              log.WriteEntry(msg, eventType, eventId);
            }
            catch
            {
                // If the caller doesn't have permission (i.e. limited user privilege or ASP.NET),
                // just swallow the exception since we tried.
            }
            CodeAccessPermission.RevertAssert();
        }

        /// <summary>
        /// Each formatting overload checks the flag first, so string.Format is only paid for when
        /// tracing is on. A bad format string throws FormatException to the caller only in that
        /// case.
        /// </summary>
        public static void Trace(string traceData, object replacementObject)
        {
            if (m_traceOn == true)
                Trace(string.Format(traceData, replacementObject));
        }

        public static void Trace(string traceData, object replacementObject1, object replacementObject2)
        {
            if (m_traceOn == true)
                Trace(string.Format(traceData, replacementObject1, replacementObject2));
        }

        public static void Trace(string traceData, object replacementObject1, 
                                    object replacementObject2, object replacementObject3)
        {
            if (m_traceOn == true)
                Trace(string.Format(traceData, replacementObject1, replacementObject2, 
                                            replacementObject3));
        }

        public static void Trace(string traceData, object[] replacementObjects)
        {
            if (m_traceOn == true)
                Trace(string.Format(traceData, replacementObjects));
        }

        /// <summary>
        /// Builds "ShortTypeName(hash).CallingMethod : text". For type
        /// "IBM.Data.DB2.iSeries.iDB2Command", LastIndexOf('.') + 1 points past the last dot and
        /// leaves "iDB2Command"; a name with no dot gives -1 + 1 = 0 and keeps the whole name. obj
        /// must not be null, because GetType is called on it.
        /// </summary>
        public static void Trace(Object obj, string traceData)
        {
            if (m_traceOn == false)
                return;

            string className = obj.GetType().ToString();
            int nameStart = className.LastIndexOf('.') + 1;
            StringBuilder newTraceData = 
                    new StringBuilder(className.Substring(nameStart));
            newTraceData.Append('(').Append(obj.GetHashCode()).Append(").");
            // StackFrame(1) is the frame one above this overload, the method that called
            // Trace(obj, ...). Calling through an extra helper method would record the helper's
            // name instead.
            newTraceData.Append(new StackFrame(1).GetMethod());

            // With null traceData, the entry holds only the type, hash and calling method.
            if (traceData != null)
            {
                newTraceData.Append(" : ");
                newTraceData.Append(traceData);
            }

            Trace(newTraceData.ToString());
        }

        /// <summary>
        /// Same prefix as Trace(Object, string); the format is applied only when traceData is not
        /// null, so the replacement is ignored otherwise.
        /// </summary>
        public static void Trace(Object obj, string traceData, object replacementObject)
        {
            if (m_traceOn == false)
                return;

            string className = obj.GetType().ToString();
            int nameStart = className.LastIndexOf('.') + 1;
            StringBuilder newTraceData = 
                    new StringBuilder(className.Substring(nameStart));
            newTraceData.Append('(').Append(obj.GetHashCode()).Append(").");
            newTraceData.Append(new StackFrame(1).GetMethod());

            if (traceData != null)
            {
                newTraceData.Append(" : ");
                newTraceData.Append(string.Format(traceData, replacementObject));
            }

            Trace(newTraceData.ToString());
        }

        /// <summary>
        /// Two-argument form of the object-prefixed trace; the method name again comes from the
        /// caller's frame.
        /// </summary>
        public static void Trace(Object obj, string traceData, 
                                 object replacementObject1, object replacementObject2)
        {
            if (m_traceOn == false)
                return;

            string className = obj.GetType().ToString();
            int nameStart = className.LastIndexOf('.') + 1;
            StringBuilder newTraceData = 
                    new StringBuilder(className.Substring(nameStart));
            newTraceData.Append('(').Append(obj.GetHashCode()).Append(").");
            newTraceData.Append(new StackFrame(1).GetMethod());

            if (traceData != null)
            {
                newTraceData.Append(" : ");
                newTraceData.Append(string.Format(traceData, replacementObject1, replacementObject2));
            }

            Trace(newTraceData.ToString());
        }

        /// <summary>
        /// Three-argument form of the object-prefixed trace, built the same way.
        /// </summary>
        public static void Trace(Object obj, string traceData, 
                                 object replacementObject1, object replacementObject2, 
                                 object replacementObject3)
        {
            if (m_traceOn == false)
                return;

            string className = obj.GetType().ToString();
            int nameStart = className.LastIndexOf('.') + 1;
            StringBuilder newTraceData = 
                    new StringBuilder(className.Substring(nameStart));
            newTraceData.Append('(').Append(obj.GetHashCode()).Append(").");
            newTraceData.Append(new StackFrame(1).GetMethod());

            if (traceData != null)
            {
                newTraceData.Append(" : ");
                newTraceData.Append(string.Format(traceData, replacementObject1, 
                                                            replacementObject2, replacementObject3));
            }

            Trace(newTraceData.ToString());
        }

        /// <summary>
        /// Array form; the array is passed straight to string.Format as its argument list.
        /// </summary>
        public static void Trace(Object obj, string traceData, object[] replacementObjects)
        {
            if (m_traceOn == false)
                return;

            string className = obj.GetType().ToString();
            int nameStart = className.LastIndexOf('.') + 1;
            StringBuilder newTraceData = 
                    new StringBuilder(className.Substring(nameStart));
            newTraceData.Append('(').Append(obj.GetHashCode()).Append(").");
            newTraceData.Append(new StackFrame(1).GetMethod());

            if (traceData != null)
            {
                newTraceData.Append(" : ");
                newTraceData.Append(string.Format(traceData, replacementObjects));
            }

            Trace(newTraceData.ToString());
        }

        //-----------------------------------------------------------------
        // PUBLIC STATIC METHODS
        //-----------------------------------------------------------------
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static void Log(string logData)
        {
            // Mirrors Trace with the log mutex, the log file and event IDs 4 to 6. The prefix and
            // file handling follow the same steps.
            if (m_loggingOn == true)
            {
                bool releaseMutex = false;
                StringBuilder logEntry = new StringBuilder();

                try
                {
                    // Unrestricted is needed to retrieve the current process ID.
                    SecurityPermission permission = 
                                new SecurityPermission(PermissionState.Unrestricted);
                    permission.Assert();
                    
                    logEntry.AppendFormat(cm_iDB2TraceLogEntry, 
                                        Process.GetCurrentProcess().Id, 
                                        Thread.CurrentThread.ManagedThreadId, 
                                        DateTime.Now.ToString(cm_iDB2TraceTimestampFormat, 
                                                             CultureInfo.InvariantCulture));
                    
                    CodeAccessPermission.RevertAssert();
                }
                catch
                {
                    CodeAccessPermission.RevertAssert();
                    throw;
                }

                logEntry.Append(logData);

                try
                {
                    // This method has no separate AbandonedMutexException handler. That exception
                    // goes to the general catch below, leaves releaseMutex false, and skips the
                    // write.
                    m_logMutex.WaitOne();
                    releaseMutex = true;
                }
                catch(Exception ex)
                {
                    if (!m_logMutexEventLogged)
                    {
                        m_logMutexEventLogged = true;
                        StringBuilder msg = new StringBuilder();
                        msg.Append("Unable to get mutex for logging.  Exception: ");
                        msg.Append(ex.ToString());
                        msg.Append(ex.StackTrace);
                        WriteErrorLog(msg.ToString(), EventLogEntryType.Warning, 4);
                    }
                }

                if (releaseMutex)
                {
                    try
                    {
                        System.Security.Permissions.FileIOPermission 
                            writePermission = new FileIOPermission(
                                FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, 
                                m_logFile);
                        // The assert stays active until the single RevertAssert after the
                        // try/catch, which covers both the success and failure paths.
                        writePermission.Assert();

                        StreamWriter logWriter = new StreamWriter(m_logFile, true);
                        logWriter.WriteLine(logEntry.ToString());
                        logWriter.Flush();
                        logWriter.Close();
                    }
                    catch (Exception ex)
                    {
                        if (!m_logWriteEventLogged)
                        {
                            m_logWriteEventLogged = true;
                            StringBuilder msg = new StringBuilder();
                            msg.Append("Unable to write data to log file.  Exception: ");
                            msg.Append(ex.ToString());
                            msg.Append(ex.StackTrace);
                            WriteErrorLog(msg.ToString(), EventLogEntryType.Information, 6);
                        }
                    }

                    CodeAccessPermission.RevertAssert();

                    try
                    {
                        m_logMutex.ReleaseMutex();
                    }
                    catch(Exception ex)
                    {
                        if (!m_logMutexEventLogged)
                        {
                            m_logMutexEventLogged = true;
                            StringBuilder msg = new StringBuilder();
                            msg.Append("Unable to release mutex for logging.  Deadlock likely.  Exception: ");
                            msg.Append(ex.ToString());
                            msg.Append(ex.StackTrace);
                            WriteErrorLog(msg.ToString(), EventLogEntryType.Error, 5);
                        }
                    }
                }
            }

            // The raw text is also sent to Trace, which adds its own prefix. This runs whether or
            // not logging is on, so Log(string) alone still reaches the trace file.
            if (m_traceOn == true)
                Trace(logData);
        }

        /// <summary>
        /// The formatting Log overloads test only m_loggingOn. When only tracing is on they write
        /// nothing, whereas calling Log(string) directly would still forward to Trace.
        /// </summary>
        public static void Log(string logData, object replacementObject)
        {
            if (m_loggingOn == true)
                Log(string.Format(logData, replacementObject));
        }

        /// <summary>
        /// For a string argument, overload resolution picks this form over the object form; the
        /// result is the same.
        /// </summary>
        public static void Log(string logData, string replacementObject)
        {
            if (m_loggingOn == true)
                Log(string.Format(logData, replacementObject));
        }

        public static void Log(string logData, object replacementObject1, object replacementObject2)
        {
            if (m_loggingOn == true)
                Log(string.Format(logData, replacementObject1, replacementObject2));
        }

        public static void Log(string logData, 
                                 object replacementObject1, object replacementObject2, 
                                 object replacementObject3)
        {
            if (m_loggingOn == true)
                Log(string.Format(logData, replacementObject1, replacementObject2, replacementObject3));
        }

        public static void Log(string logData, object[] replacementObjects)
        {
            if (m_loggingOn == true)
                Log(string.Format(logData, replacementObjects));
        }

        /// <summary>
        /// Same prefix construction as the object-prefixed Trace overloads. Here too, StackFrame(1)
        /// names the method that called this overload.
        /// </summary>
        public static void Log(Object obj, string logData)
        {
            if (m_loggingOn == true)
            {
                string className = obj.GetType().ToString();
                int nameStart = className.LastIndexOf('.') + 1;
                StringBuilder newLogData = 
                        new StringBuilder(className.Substring(nameStart));
                newLogData.Append('(').Append(obj.GetHashCode()).Append(").");
                newLogData.Append(new StackFrame(1).GetMethod());

                if (logData != null)
                {
                    newLogData.Append(" : ");
                    newLogData.Append(logData);
                }

                Log(newLogData.ToString());
            }
        }

        /// <summary>
        /// One-argument object-prefixed log; formatting is skipped when logData is null.
        /// </summary>
        public static void Log(Object obj, string logData, object replacementObject)
        {
            if (m_loggingOn == true)
            {
                string className = obj.GetType().ToString();
                int nameStart = className.LastIndexOf('.') + 1;
                StringBuilder newLogData = 
                        new StringBuilder(className.Substring(nameStart));
                newLogData.Append('(').Append(obj.GetHashCode()).Append(").");
                newLogData.Append(new StackFrame(1).GetMethod());

                if (logData != null)
                {
                    newLogData.Append(" : ");
                    newLogData.Append(string.Format(logData, replacementObject));
                }

                Log(newLogData.ToString());
            }
        }

        /// <summary>
        /// Two-argument object-prefixed log, built like the one-argument form.
        /// </summary>
        public static void Log(Object obj, string logData, 
                                 object replacementObject1, object replacementObject2)
        {
            if (m_loggingOn == true)
            {
                string className = obj.GetType().ToString();
                int nameStart = className.LastIndexOf('.') + 1;
                StringBuilder newLogData = 
                        new StringBuilder(className.Substring(nameStart));
                newLogData.Append('(').Append(obj.GetHashCode()).Append(").");
                newLogData.Append(new StackFrame(1).GetMethod());

                if (logData != null)
                {
                    newLogData.Append(" : ");
                    newLogData.Append(string.Format(logData, replacementObject1, replacementObject2));
                }

                Log(newLogData.ToString());
            }
        }

        /// <summary>
        /// Three-argument object-prefixed log, built like the one-argument form.
        /// </summary>
        public static void Log(Object obj, string logData, 
                                 object replacementObject1, object replacementObject2, 
                                 object replacementObject3)
        {
            if (m_loggingOn == true)
            {
                string className = obj.GetType().ToString();
                int nameStart = className.LastIndexOf('.') + 1;
                StringBuilder newLogData = 
                        new StringBuilder(className.Substring(nameStart));
                newLogData.Append('(').Append(obj.GetHashCode()).Append(").");
                newLogData.Append(new StackFrame(1).GetMethod());

                if (logData != null)
                {
                    newLogData.Append(" : ");
                    newLogData.Append(string.Format(logData, replacementObject1, 
                                                                replacementObject2, replacementObject3));
                }

                Log(newLogData.ToString());
            }
        }

        /// <summary>
        /// Array form; the array becomes string.Format's argument list.
        /// </summary>
        public static void Log(Object obj, string logData, object[] replacementObjects)
        {
            if (m_loggingOn == true)
            {
                string className = obj.GetType().ToString();
                int nameStart = className.LastIndexOf('.') + 1;
                StringBuilder newLogData = 
                        new StringBuilder(className.Substring(nameStart));
                newLogData.Append('(').Append(obj.GetHashCode()).Append(").");
                newLogData.Append(new StackFrame(1).GetMethod());

                if (logData != null)
                {
                    newLogData.Append(" : ");
                    newLogData.Append(string.Format(logData, replacementObjects));
                }

                Log(newLogData.ToString());
            }
        }

        //-----------------------------------------------------------------
        // OTHER (INTERNAL) METHODS
        //-----------------------------------------------------------------

        internal static void traceStack()
        {
            // StackTrace(true) asks for file names and line numbers where symbol information is
            // available. The whole stack goes into one trace entry.
            if (Tracing)
            {
                StackTrace stackTrace = new StackTrace(true);
                Trace("Stack trace - " + stackTrace.ToString());
            }
        }

        //-----------------------------------------------------------------
        // PRIVATE STATIC METHODS
        //-----------------------------------------------------------------

        private static void StopTraceInfoListener()
        {
            // This only stops future re-registration. A wait already registered stays, and if it
            // fires later the listener returns at once.
            m_isExiting = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread each time the named event is signalled.
        /// </summary>
        private static void TraceInfoListener(Object O, bool signaled)
        {
            if (m_isExiting)
                return;

            // Re-registering before the reload means a signal that arrives while settings are
            // being read is still waited for.
            ThreadPool.RegisterWaitForSingleObject(m_namedEvent.waitHandle,
                                     new WaitOrTimerCallback(TraceInfoListener),
                                     null,
                                     -1,       /* Infinite wait */   
                                     true); 
            // The static fields are overwritten in place; the next Trace or Log call on any thread
            // uses the new values.
            mptrace.ReadTraceInfoFromRegistry(ref m_traceOn, ref m_loggingOn, 
                                              ref m_traceFile, ref m_logFile, 
                                              ref m_connectionStringOverride);
            
            // Same permission checks as the static constructor: a failed demand only clears the
            // matching flag, nothing is thrown.
            System.Security.Permissions.FileIOPermission writePermission;
            try
            {
                writePermission = new FileIOPermission(FileIOPermissionAccess.Append, m_traceFile);
                writePermission.Demand();
            }
            catch (System.Security.SecurityException)
            {
                m_traceOn = false;
            }
            catch (Exception)
            {
                m_traceOn = false;
            }
            
            System.Security.Permissions.FileIOPermission writePermission2;
            try
            {
                writePermission2 = new FileIOPermission(FileIOPermissionAccess.Append, m_logFile);
                writePermission2.Demand();
            }
            catch (System.Security.SecurityException)
            {
                m_loggingOn = false;
            }
            catch (Exception)
            {
                m_loggingOn = false;
            }
            
            if (m_traceOn == true)
            {
                Trace("ProviderVersion: " + iDB2ProviderSettings.ProviderVersion);
                Trace("CWBDC.DLL Version: " + iDB2Constants.CWBDC_DLL_FILE_VERSION);
                Trace("Application Name: " + iDB2ProviderSettings.getRunningApplicationName());
            }
      
            // The four checked settings are passed to a static setTraceLogInfo on eftrace in that
            // assembly. If the type is not found, GetType returns null and the call throws, which
            // the catch below handles.
            Assembly entityFrameworkAssembly = iDB2Factory.entityFrameworkAssembly;
            if (entityFrameworkAssembly != null)
            {
                try
                {
                    entityFrameworkAssembly.GetType("IBM.Data.DB2.iSeries.eftrace").InvokeMember("setTraceLogInfo", 
                                                                                                 BindingFlags.InvokeMethod, 
                                                                                                 null,                     
                                                                                                 entityFrameworkAssembly.GetType("IBM.Data.DB2.iSeries.eftrace"), 
                                                                                                 new object[] {m_traceOn, m_loggingOn, m_traceFile, m_logFile}); 
                }
                catch (Exception ex)
                {
                    // The failure is recorded only when logging is on, through the normal Log
                    // path.
                    if (m_loggingOn)
                        Log("iDB2Trace.TraceInfoListener - Unable to update trace/log info for the iDB2EntityFramework dll.  Exception type: " + 
                           ex.GetType().ToString() + ", Exception message: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Registered in the static constructor for AppDomain.ProcessExit.
        /// </summary>
        private static void ProcessExitHandler(Object sender, EventArgs e)
        {
            StopTraceInfoListener();
        }
    }

    //---------------------------------------------------------------------
    // Utility functions to set security on the mutex object
    //---------------------------------------------------------------------
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal class Advapi32
    {
        /// <summary>
        /// These match the Win32 SE_OBJECT_TYPE value for kernel objects and the
        /// SECURITY_INFORMATION flag for the DACL, as SetSecurityInfo expects.
        /// </summary>
        internal const int SE_KERNEL_OBJECT = 6;
        internal const int DACL_SECURITY_INFORMATION = 4;
        
        /// <summary>
        /// Returns a Win32 error code, zero on success. The static constructor calls it only on a
        /// newly created mutex.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet=CharSet.Unicode)]
        internal static extern uint SetSecurityInfo(Microsoft.Win32.SafeHandles.SafeWaitHandle handle, 
                                                     int ObjectType, 
                                                     uint SecurityInfo, 
                                                     IntPtr psidOwner, 
                                                     IntPtr psidGroup, 
                                                     IntPtr pDacl, 
                                                     IntPtr pSacl);
    }
}
