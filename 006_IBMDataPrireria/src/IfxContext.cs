using System;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;
using System.Security.Permissions;
using System.Collections;
using System.EnterpriseServices;
using System.Threading;
using System.Runtime.CompilerServices;


namespace IBM.Data.Prireria
{
  /// <summary>
  /// Holds the per-thread internal contexts used for connection pooling
  /// </summary>
  public sealed class IfxContext
  {
    /// <summary>
    /// Both maps start empty and the exit flag starts cleared; the class keeps no other static
    /// state.
    /// </summary>
    static IfxContext()
    {
      _bGCOnExit=false;
      hashNativeContext = new Hashtable();
      hashManagedContext = new Hashtable();
    }

    /// <summary>
    /// Create internal context for connection pooling
    /// </summary>
    /// <param name="nativeThreadID">Current native thread ID</param>
    /// <param name="trackReaders">True if this thread has more than one IfxDataReader pending simultaneously. Otherwise, False</param>
    /// <remarks>
    /// When trackReaders is True, pending readers are recorded so that they can be closed
    /// together with the context.
    /// </remarks>
    public static void SetupInternalContext(nint nativeThreadID, bool trackReaders)
    {
      IfxTrace.ApiEntry(228);
      IfxContextInternal ctx=null;
      lock(hashNativeContext.SyncRoot)
      {
        // One context per native thread id; a managed thread that maps to the same native id picks
        // up the same context and its pooled connection.
        ctx=(IfxContextInternal)hashNativeContext[nativeThreadID];
        if(null==ctx)
        {
          ctx = new IfxContextInternal();
          hashNativeContext[nativeThreadID]=ctx;
        }
      }
      lock(hashManagedContext.SyncRoot)
      {
        // The managed map points at the shared context, so GetCommand on this thread reaches it
        // without the native id.
        hashManagedContext[Thread.CurrentThread]=ctx;
      }
      // Set on every call, so the last caller's value wins for the shared context.
      ctx.TrackReaders = trackReaders;
      IfxTrace.ApiRetcode(228);
    }

    /// <summary>
    /// Test if the user connection should be closed or not.
    /// </summary>
    /// <returns>True if connection should be closed, else return False</returns>
    public static bool NeedGCOnExit()
    {
      IfxTrace.ApiEntry(434);
      IfxTrace.ApiRetcode(434, _bGCOnExit);
      return _bGCOnExit;
    }

    /// <summary>
    /// Signal terminating thread to close connection 
    /// </summary>
    public static void ForceGCOnExit()
    {
      IfxTrace.ApiEntry(435);
      _bGCOnExit=true;
      IfxTrace.ApiRetcode(435);
    }
    
    /// <summary>
    /// Close an unused connection in the managed context
    /// </summary>
    public static void ClearManagedInternalContext()
    {
      IfxTrace.ApiEntry(237);
      IfxContextInternal ctx=null;
      lock(hashManagedContext.SyncRoot)
      {
        // Throws a null reference if SetupInternalContext was not called on this thread first.
        ctx=(IfxContextInternal)hashManagedContext[Thread.CurrentThread];
        // A context that tracks readers keeps its connection and readers open here; only the
        // native clear or destroy closes them.
        if(!ctx.TrackReaders)
        {
          ctx.Clear();
        }
        hashManagedContext.Remove(Thread.CurrentThread);
        ctx=null;
      }
      IfxTrace.ApiRetcode(237);
    }

    /// <summary>
    /// Close an unused connection in the native context
    /// </summary>
    /// <param name="nativeThreadID">Current native thread ID</param>
    public static void ClearNativeInternalContext(nint nativeThreadID)
    {
      IfxTrace.ApiEntry(236);
      IfxContextInternal ctx=null;
      lock(hashNativeContext.SyncRoot)
      {
        ctx=(IfxContextInternal)hashNativeContext[nativeThreadID];
        if(null!=ctx)
        {
          // Tracking is switched off after clearing, so the next managed clear closes the
          // connection unless setup turns tracking back on.
          ctx.Clear();
          ctx.TrackReaders=false;
        }
      }
      IfxTrace.ApiRetcode(236);
    }

    /// <summary>
    /// Destroy an unused connection in the native context
    /// </summary>
    /// <param name="nativeThreadID">Current native thread ID</param>
    public static void DestroyInternalContext(nint nativeThreadID)
    {
      IfxTrace.ApiEntry(436);
      IfxContextInternal ctx=null;
      lock(hashNativeContext.SyncRoot)
      {
        ctx=(IfxContextInternal)hashNativeContext[nativeThreadID];
        if(null!=ctx)
        {
          // Close clears readers and the connection, then drops it; removing the entry makes the
          // next setup for this id build a new context and pool.
          ctx.Close();
          ctx.TrackReaders=false;
          hashNativeContext.Remove(nativeThreadID);
          ctx=null;
        }
      }
      IfxTrace.ApiRetcode(436);
    }

    /// <summary>
    /// Get an IfxCommand Object from the current thread's internal context
    /// </summary>
    /// <returns>IfxCommand Object</returns>
    public static IfxCommand GetCommand()
    {
      IfxTrace.ApiEntry(227);
      // Read without taking the lock; throws a null reference if this thread has no managed
      // context.
      IfxContextInternal oCtx=(IfxContextInternal) hashManagedContext[Thread.CurrentThread];
      IfxCommand cmd = oCtx.GetCommand();
      IfxTrace.ApiRetcode(227);
      return cmd;
    }

    /// <summary>
    /// Context to hold the pooled connection and pending readers
    /// </summary>
    internal sealed class  IfxContextInternal
    {
      private IfxConnection conn;
      private IfxConnPool poolhdl;
      private ArrayList drList=null;
      private bool trackReaders=false;
      private bool connIsOpen=false;
      /// <summary>
      /// Internal context
      /// </summary>
      internal IfxContextInternal()
      {
        IfxTrace.FncEntry(229);
        // Set before the pool is built, so the pool created here sees it.
        IfxConnPool._bTimerNotNeeded = true;
        poolhdl=new IfxConnPool();
        IfxTrace.FncRetcode(229);
      }

      /// <summary>
      /// Access and/or set flag to track multiple IfxDataReaders
      /// </summary>
      public bool TrackReaders
      {
        get
        {
          return trackReaders;
        }
        set
        {
          trackReaders=value;
        }
      }

      /// <summary>
      /// Access and/or get IfxCommand Object
      /// </summary>
      public IfxCommand GetCommand()
      {
        IfxTrace.FncEntry(230);
        // The connection is opened lazily on the first command and then reused for later commands
        // until Clear.
        if(!connIsOpen)
        {
          if(conn == null)
          {
            IfxConnection newConn = new IfxConnection();
            // A stored pool initialization failure is rethrown for each new connection, before the
            // connection is stored and its wrapper is initialized.
            if(null != IfxConnPool._mInitException)
            {
              throw IfxConnPool._mInitException;
            }
            conn = newConn;
            conn._dbcWrapper.InitDBCWrapper();
          }
          conn.OpenNull(this);
          connIsOpen = true;
        }
        IfxCommand cmd = conn.CreateCommand();
        // Handing out a command clears a pending ForceGCOnExit request for every thread, not only
        // this one.
        _bGCOnExit=false;
        IfxTrace.FncRetcode(230);
        return cmd;
      }

      /// <summary>
      /// Close context
      /// </summary>
      public void Close()
      {
        IfxTrace.FncEntry(238);
        Clear();
        if(null!=conn)
        {
          conn=null;
        }
        IfxTrace.FncRetcode(238);
      }
      /// <summary>
      /// Close any pending readers
      /// </summary>
      public void Clear()
      {
        IfxTrace.FncEntry(437);
        if(drList!=null)
        {
          // Every recorded reader is closed before the connection, and the list is dropped so
          // later AddResult calls start a new one.
          IEnumerator enumr = drList.GetEnumerator();
          enumr.Reset();
          while(enumr.MoveNext())
          {
            ((IfxDataReader)enumr.Current).CloseSP();
          }
          drList.Clear();
          drList=null;
        }
        if(connIsOpen)
        {
          // The flag is cleared before Close, so a throwing Close still leaves the context ready
          // to reopen on the next GetCommand.
          connIsOpen=false;
          conn.Close();
        }
        IfxTrace.FncRetcode(437);
      }

      /// <summary>
      /// Append another reader
      /// </summary>
      /// <param name="dr">IfxDatareader</param>
      public void AddResult(IfxDataReader dr)
      {
        IfxTrace.FncEntry(253);
        // Readers are recorded only while tracking is on; untracked readers are not closed by
        // Clear.
        if(trackReaders)
        {
          if(drList==null)
          {
            drList=new ArrayList();
          }
          drList.Add(dr);
        }
        IfxTrace.FncRetcode(253);
      }
      /// <summary>
      /// Remove a reader
      /// </summary>
      /// <param name="dr">IfxDataReader</param>
      public void DelResult(IfxDataReader dr)
      {
        IfxTrace.FncEntry(254);
        if(drList!=null)
        {
          drList.Remove(dr);
        }
        IfxTrace.FncRetcode(254);
      }
    }

    private static Hashtable hashNativeContext=null;
    private static Hashtable hashManagedContext=null;
    private static bool _bGCOnExit;
  }
}
