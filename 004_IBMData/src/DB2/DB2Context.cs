namespace IBM.Data.DB2
{
  using System;
  using System.Collections;
  using System.Data.Common;
  using System.Threading;


  /// <summary>
  /// The version of DB2Context that is exposed to the user
  /// and to managed code.
  /// </summary>
  public sealed class DB2Context {
    //
    // For our purpose, we will create a type that will wrap necessary context
    // for the native side.
    //
    internal sealed class DB2ContextInternal
    {
      /// <summary>
      /// Per-native-thread state for server-side routines: one lazily opened connection, its pool,
      /// and the readers tracked for cleanup.
      /// </summary>
      private DB2Connection  conn;
      private DB2ConnPool    poolhdl;
      private ArrayList      drList = null;
      private bool           trackReaders = false;
      private bool           connIsOpen = false;


      internal DB2ContextInternal( )
      {
        DB2Trace.FncEntry( 227 );

        // Before creating the DB2ConnPool, we want to set up the no
        // timeout flag.
        DB2ConnPool._bTimerNotNeeded = true;

        poolhdl = new DB2ConnPool();

        DB2Trace.FncRetcode( 227 );
        return;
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

      public DB2Command GetCommand()
      {
        DB2Trace.FncEntry( 228 );

        // Opens the shared connection only on first use; later calls reuse the same connection.
        if ( !connIsOpen )
        {
          if ( conn == null )
            conn = new DB2Connection();

          conn.OpenNull( this );
          connIsOpen = true;
        }

        DB2Command cmd;
        cmd = conn.CreateCommand();

        // Each command handed out clears the static GC-on-exit flag, including one set earlier by
        // ForceGCOnExit.
        DB2Context._bGCOnExit = false;

        DB2Trace.FncRetcode( 228 );
        return cmd;
      } // GetCommand


      public void Close()
      {
        DB2Trace.FncEntry( 236 );

        Clear();

        if ( conn != null )
          conn = null;

        DB2Trace.FncRetcode( 236 );
        return;
      } // Close()


      public void Clear()
      {
        DB2Trace.FncEntry( 435 );

        // Closes every tracked reader before the connection closes, then drops the list.
        if ( drList != null )
        {
          IEnumerator ie = drList.GetEnumerator();
          ie.Reset();

          while ( ie.MoveNext() )
          {
            ((DB2DataReader)ie.Current).CloseSP();
          }

          // Free the arraylist....
          drList.Clear();
          drList = null;
        }

        if ( connIsOpen )
        {
          connIsOpen = false;
          conn.Close();
        }

        DB2Trace.FncRetcode( 435 );
        return;
      } // Clear()


      public void AddResult( DB2DataReader dr )
      {
        DB2Trace.FncEntry( 251 );

        // Readers are recorded only while tracking is on; readers added while it is off are never
        // closed by Clear.
        if ( trackReaders )
        {
          if ( drList == null )
            drList = new ArrayList();

          drList.Add( dr );
        }

        DB2Trace.FncRetcode( 251 );
        return;
      }

      public void DelResult( DB2DataReader dr )
      {
        DB2Trace.FncEntry( 252 );

        if ( drList != null )
        {
          drList.Remove( dr );
        }

        DB2Trace.FncRetcode( 252 );
        return;
      }
    } // DB2ContextInternal


    /// <summary>
    /// Contexts are stored by native thread id and found again by managed Thread; both tables must
    /// point at the same context object.
    /// </summary>
    static private Hashtable  hashNativeContext;
    static private Hashtable  hashManagedContext;

    static private bool _bGCOnExit = false;


    static DB2Context()
    {
      hashNativeContext = new Hashtable();
      hashManagedContext = new Hashtable();
    }


    public static void SetupInternalContext( IntPtr nativeThreadID,
                                             bool   trackReaders)
    {
      DB2Trace.ApiEntry( 226 );

      DB2ContextInternal context = null;

      // Get the context structure for the native thread id.
      lock ( hashNativeContext.SyncRoot )
      {
        context = (DB2ContextInternal)hashNativeContext[nativeThreadID];

        // If it doesn't exist on the native side (as of yet)
        if ( context == null )
        {
          // Create a new structure.
          context = new DB2ContextInternal();

          hashNativeContext[nativeThreadID] = context;
        }
      }

      // Add our context to the managed thread id context.
      lock ( hashManagedContext.SyncRoot )
      {
        // The current managed thread is bound to the native thread's context, so GetCommand works
        // only after this call on the same thread.
        hashManagedContext[Thread.CurrentThread] = context;
      }

      // Does the user want us to track readers?
      context.TrackReaders = trackReaders;

      DB2Trace.ApiRetcode( 226 );
      return;
    } // SetupInternalContext()


    //
    //
    // <summary>
    // The user can check whether GC is needed before exiting the program.
    // </summary>
    //
    public static bool NeedGCOnExit()
    {
      DB2Trace.ApiEntry( 432 );

      DB2Trace.ApiRetcode( 432, _bGCOnExit );
      return _bGCOnExit;
    } // NeedGCOnExit()


    //
    //
    // <summary>
    // The user can force GC so that all resources can be released properly.
    // </summary>
    //
    public static void ForceGCOnExit()
    {
      DB2Trace.ApiEntry( 433 );

      _bGCOnExit = true;

      DB2Trace.ApiRetcode( 433 );
      return;
    } // ForceGCOnExit()



    public static void ClearManagedInternalContext()
    {
      DB2Trace.ApiEntry( 235 );

      DB2ContextInternal context;

      lock ( hashManagedContext.SyncRoot )
      {
        // Assumes SetupInternalContext ran on this thread; if it did not, the lookup returns null
        // and the next line throws.
        context = (DB2ContextInternal)hashManagedContext[Thread.CurrentThread];

        // If the user originally asked us to cleanup resources automatically
        // via 'TrackReaders' being set, then there's no need to call clear
        // here.  If they did not, clear all of the command objects now.
        if ( !context.TrackReaders )
          context.Clear();
        
        hashManagedContext.Remove(Thread.CurrentThread);

        context = null;
      }

      DB2Trace.ApiRetcode( 235 );
      return;
    } // ClearManagedInternalContext()



    public static void ClearNativeInternalContext( IntPtr nativeThreadID )
    {
      DB2Trace.ApiEntry( 234 );

      DB2ContextInternal context;

      lock ( hashNativeContext.SyncRoot )
      {
        context = (DB2ContextInternal)hashNativeContext[nativeThreadID];

        if ( context != null )
        {
          context.Clear();
          context.TrackReaders = false;
        }
      }

      DB2Trace.ApiRetcode( 234 );
      return;
    } // ClearNativeInternalContext()



    public static void DestroyInternalContext( IntPtr nativeThreadID )
    {
      DB2Trace.ApiEntry( 434 );

      DB2ContextInternal context;

      lock ( hashNativeContext.SyncRoot )
      {
        context = (DB2ContextInternal)hashNativeContext[nativeThreadID];
        if ( context != null )
        {
          context.Close();
          context.TrackReaders = false;
          // Only this method removes native entries; ClearNativeInternalContext clears a context
          // but keeps it in the table.
          hashNativeContext.Remove(nativeThreadID);

          context = null;
        }
      }

      DB2Trace.ApiRetcode( 434 );
      return;
    } // DestroyInternalContext()



    public static DB2Command GetCommand()
    {
      DB2Trace.ApiEntry( 225 );

      DB2ContextInternal context;

      // Get the context structure for the native thread id.
      context = (DB2ContextInternal)hashManagedContext[Thread.CurrentThread];

      DB2Command cmd = context.GetCommand();

      DB2Trace.ApiRetcode( 225 );
      return cmd;
    }
  }
}
