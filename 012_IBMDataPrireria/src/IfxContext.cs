using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.ComponentModel.Design;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Transactions;



namespace IBM.Data.Prireria
{
    /// <summary>
    /// Keeps one internal context per native thread and a second map from the managed thread to
    /// that same context, so code on the current managed thread can find its connection.
    /// </summary>
    public sealed class IfxContext
    {
        // Context maintained on a managed context basis
        //	Connection associated with command
        //

        // Managed thread IDs can get recycled and then context 
        // stored against them is reused that's why native thread ID is used

        static Dictionary<IntPtr, IfxContextInternal> hashNativeContext = new Dictionary<IntPtr, IfxContextInternal>();
        static Dictionary<System.Threading.Thread, IfxContextInternal> hashManagedContext = new Dictionary<System.Threading.Thread, IfxContextInternal>();
        private static bool _bGCOnExit = false;

        public static void SetupInternalContext(IntPtr nativeThreadID, bool trackReaders)
        {
            bool __trcFlagOn1 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___1 = 0;
            if (__trcFlagOn1)
                IfxTrace.PDEntry2(0x1aa300e6, 1, 0, (object)nativeThreadID, 34, 0, (object)trackReaders);

            // Reuses the context already stored for this native thread, so a second setup call on
            // the same thread keeps its open connection and tracked readers.
            IfxContextInternal ctxNative = null;
            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ctxNative = (IfxContextInternal)hashNativeContext[nativeThreadID];
                }

                if (ctxNative == null)
                {
                    // Create and store into HashNative 
                    ctxNative = new IfxContextInternal();
                    hashNativeContext[nativeThreadID] = ctxNative;
                }
            }

            // save context info into lookup table for same managed thread
            //	if necessary remove previous association
            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                // Thread class has no way of letting me know when one is gone!
                hashManagedContext[Thread.CurrentThread] = ctxNative;
            }

            // Set on every call, even when the context was reused, so the latest caller decides
            // whether readers are tracked.
            ctxNative.TrackReaders = trackReaders;

            if( __trcFlagOn1 == true)
                IfxTrace.PDExit(0x1aa300e6, 0, __trcFlow___1);
        }

        public static bool NeedGCOnExit()
        {              
            bool __trcFlagOn2 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___2 = 0;               
            if(__trcFlagOn2 == true)
                IfxTrace.PDEntry(0x1aa301b4);

            if( __trcFlagOn2 == true)
                IfxTrace.PDExit1(0x1aa301b4, 0, __trcFlow___2, 34, 0, (object)_bGCOnExit);
            return _bGCOnExit;
        }

        public static void ForceGCOnExit()
        {         
            bool __trcFlagOn3 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___3 = 0;
            if(__trcFlagOn3)
                IfxTrace.PDEntry(0x1aa301b5);
            // The flag stays set until GetCommand on some context clears it again; nothing else in
            // this class resets it.
            _bGCOnExit = true;
            if(__trcFlagOn3 == true)
                IfxTrace.PDExit(0x1aa301b5, 0, __trcFlow___3);
        }

        public static void ClearManagedInternalContext()
        {
            bool __trcFlagOn4 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___4 = 0;
            if(__trcFlagOn4)
                IfxTrace.PDEntry(0x1aa300ef);

            IfxContextInternal ctxNative;
            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                // Thread class has no way of letting me know when one is gone!
                // A dead thread is never used again as a key, so its entry
                // is removed here to avoid keeping the stored context alive
                if (hashManagedContext.ContainsKey(Thread.CurrentThread))
                {
                    ctxNative = (IfxContextInternal)hashManagedContext[Thread.CurrentThread];
                    // With reader tracking on, the connection and readers are left open for the
                    // native side to release through ClearNativeInternalContext or
                    // DestroyInternalContext.
                    if (!ctxNative.TrackReaders)
                    {
                        ctxNative.Clear();
                    }

                    hashManagedContext.Remove(Thread.CurrentThread);
                    ctxNative = null;
                }
            }
            if(__trcFlagOn4 == true)
                IfxTrace.PDExit(0x1aa300ef, 0, __trcFlow___4);

        }

        /// <summary>
        /// Closes readers and the connection but keeps the context stored, so a later setup on the
        /// same native thread reuses the object.
        /// </summary>
        public static void ClearNativeInternalContext(IntPtr nativeThreadID)
        {
            bool __trcFlagOn5 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___5 = 0;
            if(__trcFlagOn5)
                IfxTrace.PDEntry(0x1aa300ee);
            IfxContextInternal ctxNative;
            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ctxNative = (IfxContextInternal)hashNativeContext[nativeThreadID];
                    ctxNative.Clear();
                    ctxNative.TrackReaders = false;
                }
            }
            if(__trcFlagOn5 == true)
                IfxTrace.PDExit(0x1aa300ee, 0, __trcFlow___5);
        }

        public static void DestroyInternalContext(IntPtr nativeThreadID)
        {     
            bool __trcFlagOn6 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___6 = 0;
            if(__trcFlagOn6)
                IfxTrace.PDEntry1(0x1aa301b6, 1, 0, (object)nativeThreadID);
            IfxContextInternal ctxNative;
            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ctxNative = (IfxContextInternal)hashNativeContext[nativeThreadID];
                    // Close also clears, so readers and the connection are shut before the entry
                    // leaves the map.
                    ctxNative.Close();
                    ctxNative.TrackReaders = false;
                    hashNativeContext.Remove(nativeThreadID);
                    ctxNative = null;
                }
            }
            if(__trcFlagOn6 == true)
                IfxTrace.PDExit(0x1aa301b6, 0, __trcFlow___6);
        }

        public static IfxCommand GetCommand()
        {
            bool __trcFlagOn7 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            UInt64 __trcFlow___7 = 0;
            if(__trcFlagOn7)
                 IfxTrace.PDEntry(0x1aa300e5);

            IfxContextInternal ctxNative;
            // Uses the indexer, so calling this on a thread with no
            // SetupInternalContext, or after ClearManagedInternalContext, throws
            // KeyNotFoundException.
            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                ctxNative = (IfxContextInternal)hashManagedContext[Thread.CurrentThread];
            }

            IfxCommand cmd = ctxNative.GetCommand();

            if(__trcFlagOn7 == true)
                IfxTrace.PDExit(0x1aa300e5, 0, __trcFlow___7);

            return cmd;
        }   


        //////////////////////////////////////////////////////////////////////////////
        // Classes pertaining to the context of the OPEN NULL connection
        //////////////////////////////////////////////////////////////////////////////

        internal sealed class IfxContextInternal
        {
            IfxConnection conn;
            IfxConnPool poolhdl;
            private ArrayList drList = null;
            bool trackReaders = false;
            bool connIsOpen = false;

            internal IfxContextInternal()
            {
                bool __trcFlagOn8 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___8 = 0;
                if( __trcFlagOn8 == true)
                    IfxTrace.PDEntry(0x1aa200e7);

                // These pool settings are static, so building any context turns off pooling and
                // its timer for every later pool in the process, not only this one.
                IfxConnPool._bTimerNotNeeded = true;
                IfxConnPool._bPooling = false; //turn off pooling for the connection object created by thread IfxContextInternal, for pooling, users need to open connection explicitly
                IfxConnPool._bPoolingDisable = true;              
                poolhdl = new IfxConnPool();            

                if(__trcFlagOn8 == true)
                    IfxTrace.PDExit(0x1aa200e7, 0, __trcFlow___8);
            }

            public bool TrackReaders
            {
                get
                {
                    return trackReaders;
                }
                set
                {
                    trackReaders = value;
                }
            }

            public IfxCommand GetCommand()
            {
                bool __trcFlagOn9 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___9 = 0;
                if( __trcFlagOn9 == true)
                    IfxTrace.PDEntry(0x1aa200e8);
                // Opens the connection at most once per context; later calls hand out further
                // commands on the same open connection until Clear resets the flag.
                if (!connIsOpen)
                {
                    if (conn == null)
                    {
                        IfxConnection newConn = new IfxConnection();
                        
                        //check if connection checkpointing has previously failed
                        if (null != IfxConnPool._mInitException)
                        {
                            // The new connection is not yet stored in conn when this throws, so a
                            // retry repeats this check and the wrapper init.
                            throw IfxConnPool._mInitException;
                        }
                        conn = newConn;
                        //InitDBCWrapper could be called long before
                        conn._dbcWrapper.InitDBCWrapper(); 
                    }
                    conn.OpenNull(this);
                    connIsOpen = true;
                }

                IfxCommand cmd = conn.CreateCommand();

                // If one calls this method, the app is probably
                // going to run some SP method after the next SqlRead. 
                // In that case, we cannot enable GC.Collect on  
                // SqlRead.
                IfxContext._bGCOnExit = false;
                if( __trcFlagOn9 == true)
                    IfxTrace.PDExit(0x1aa200e8, 0, __trcFlow___9);
                return cmd;
            }


            // This method is called when the associated thread
            // has terminating/changing, typically used for context cleanup
            // purposes
            public void Close()
            {
                bool __trcFlagOn10 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___10 = 0;
                if( __trcFlagOn10 == true)
                    IfxTrace.PDEntry(0x1aa200f0);
                Clear();
                if (null != conn)
                {
                    conn = null;
                }
                if( __trcFlagOn10 == true)
                    IfxTrace.PDExit(0x1aa200f0, 0, __trcFlow___10);
            }

            public void Clear()
            {
                bool __trcFlagOn11 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___11 = 0;
                if( __trcFlagOn11 == true)
                    IfxTrace.PDEntry(0x1aa201b7);

                if (null != this.drList)
                {                    
                    //close all associated sqlcreader associated with command objects
                    IEnumerator enumDr = drList.GetEnumerator();
                    // Readers are closed before the connection, and the list is dropped so
                    // AddResult starts a fresh one.
                    enumDr.Reset();

                    while (enumDr.MoveNext())
                    {
                       ((IfxDataReader)enumDr.Current).CloseSP();
                    }

                    drList.Clear();
                    drList = null;
                }

                if (connIsOpen)
                {
                    connIsOpen = false;
                    conn.Close();
                }
                if( __trcFlagOn11 == true)
                    IfxTrace.PDExit(0x1aa201b7, 0, __trcFlow___11);
            }

            public void AddResult(IfxDataReader dr)
            {
                bool __trcFlagOn12 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___12 = 0;
                if( __trcFlagOn12 == true)
                    IfxTrace.PDEntry(0x1aa200ff);
                // Readers are only remembered while tracking is on; with tracking off, Clear never
                // closes them.
                if (trackReaders)
                {
                    if (null == drList) drList = new ArrayList();
                    drList.Add(dr);
                }

                if( __trcFlagOn12 == true)
                    IfxTrace.PDExit(0x1aa200ff, 0, __trcFlow___12);
            }

            public void DelResult(IfxDataReader dr)
            {
                bool __trcFlagOn13 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                UInt64 __trcFlow___13 = 0;
                if( __trcFlagOn13 == true)
                    IfxTrace.PDEntry(0x1aa20100);
                if (null != drList)
                {
                    drList.Remove(dr);
                }

                if( __trcFlagOn13 == true)
                    IfxTrace.PDExit(0x1aa20100, 0, __trcFlow___13);
            }

        }
    } //end of IfxContext class
}    //end of namespace
