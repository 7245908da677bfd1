/*
 * Releases a command's native statement handles and unhooks its nodes from a native doubly linked
 * statement list that is guarded by a shared, reference-counted lock block. DismissStatement is
 * the single teardown path. With disposing true it also disposes managed parts; the finalizer
 * calls it with false. It spins for the lock flag and frees each statement handle at most once, by
 * atomically clearing the node's handle slot. It then splices the nodes out, returns their memory
 * to the pool, and drops one count on the lock block, freeing the block when the count reaches
 * zero.
 */
using System;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  // Owner of the statement handles of a command and of their links
  // in the shared statement list.
  internal sealed class CMDWrapper
  {
    internal String _cmdText;
    /// <summary>
    /// Native statement handles, each paired with its own list node (_pKeyInfoStmtListLink for this
    /// one, _pStmtListLink for _stmt). The node's slot at offset 16 is nonzero while the handle
    /// still needs freeing.
    /// </summary>
    internal IntPtr _keyinfostmt;
    internal IntPtr _stmt;
    internal CNativeBuffer _dataReaderBuf;
    internal DB2Connection _connection;
    internal DB2Command _command;
    /// <summary>
    /// Node layout as used by DismissStatement: next pointer at offset 0, previous pointer at
    /// offset 8, handle slot at offset 16. Zero means there is no node.
    /// </summary>
    internal IntPtr _pStmtListLink = IntPtr.Zero;
    internal IntPtr _pKeyInfoStmtListLink = IntPtr.Zero;
    /// <summary>
    /// Lock block layout: reference count at offset 0, lock flag at offset 8 (0 free, 1 held), and
    /// a word at offset 16 that, once nonzero, makes DismissStatement skip all list work.
    /// </summary>
    internal IntPtr m_pListLock = IntPtr.Zero;
    internal bool _bThreadAborted = false; // means thread is aborting and do no call unsafe code
    
    // constructor
    internal CMDWrapper()
    {}

    // destructor
    ~CMDWrapper()
    {
      if( _bThreadAborted ) return;	//means thread aborted, so do NOT call DismissStatement.
      // Passing false leaves the command's parameters and the reader buffer alone, since other
      // managed objects may already have been finalized when this runs.
      DismissStatement(false);
    }

    /// <summary>
    /// Assigning here hands the block to DismissStatement, which decrements its count at offset 0
    /// and frees it when the count reaches zero.
    /// </summary>
    public IntPtr _pListLock
    {
      get { return m_pListLock; }
      set { m_pListLock = value; }
    }

    // Important function to dismiss the statement  
    // gets exclusive access to the list, and walks it to
    //disassociate this from the CMDWrapper
    internal void DismissStatement(bool disposing)
    {
      bool bTracing = DB2Trace.IsTraceOn();
      // Bits record which frees ran (0x1 statement node, 0x20 key info node, 0x200 lock block) and
      // are reported on exit.
      ulong TraceCookie = 0;
	  if(bTracing) DB2Trace.PDEntry1(446825598u, 32u, 0, disposing);

      // Managed cleanup happens only on an explicit dispose, and _command must be non-null here.
      if (disposing)
      {          
        DB2ParameterCollection parameterCollection;
        parameterCollection = _command.Parameters;
        if (parameterCollection != null)
		parameterCollection.Dispose();
        if (_dataReaderBuf != null)
        {
          _dataReaderBuf.Dispose();
          _dataReaderBuf = null;
        }                       
      }

      // Records whether this call took the flag, so the finally block knows to clear it.
      bool bLocked = false;
      // protect us from an async abort. We must get the lock
      // or die trying.

      if (_pStmtListLink != IntPtr.Zero && IntPtr.Zero != m_pListLock)
      {
        // Reached only when both a statement node and a lock block exist. The finally below then
        // drops this wrapper's count on the block, even if a free throws.
        try 
        {
      DB2Trace.FncData (1150, 21, _pStmtListLink);
      // Spin by trying to flip the flag at offset 8 from 0 to 1 atomically. The loop stops on
      // success, or without the lock when the offset 16 word becomes nonzero.
      while ( Marshal.ReadIntPtr ( m_pListLock, 16 ) == IntPtr.Zero )
      {
        if ( SafeNativeMethods.InterlockedCompareExchange( ADP.IntPtrOffset (m_pListLock,8),
            (IntPtr) 1, IntPtr.Zero ) == IntPtr.Zero)
        {
          bLocked = true;
          break;
        }
      }

      
      // Rechecked so that a nonzero offset 16 word skips straight to the finally, whether it was
      // seen before or after the flag was taken.
      if ( Marshal.ReadIntPtr ( m_pListLock, 16 ) == IntPtr.Zero )
      {
      if (_stmt != IntPtr.Zero)
      {
        DB2Trace.FncData (1150, 22, _stmt);
        // Read the slot, then compare-exchange it to zero expecting that value. The exchange
        // returns zero if another party already cleared the slot, so a handle claimed elsewhere is
        // not freed again.
        IntPtr pStmt = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pStmtListLink,16));
        if (pStmt != IntPtr.Zero)
        {
          DB2Trace.FncData (1150, 23, pStmt);
          pStmt = SafeNativeMethods.InterlockedCompareExchange (ADP.IntPtrOffset(_pStmtListLink,16), IntPtr.Zero, pStmt);
          if( pStmt != IntPtr.Zero )
          {
            DB2Trace.FncData (1150, 24, pStmt);
            DB232.RETCODE rc;
            rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLFreeHandle (3, _stmt);
          }
        }
        // Cleared whether or not this call freed it, so a later call skips it.
        _stmt = IntPtr.Zero;
      }

      if (_keyinfostmt != IntPtr.Zero)
      {
        DB2Trace.FncData (1150, 32, _keyinfostmt);
        // Same claim-then-free sequence, applied to the key info statement and its node.
        IntPtr pStmt = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pKeyInfoStmtListLink,16));
        if (pStmt != IntPtr.Zero)
        {
          DB2Trace.FncData (1150, 33, _keyinfostmt);
          pStmt = SafeNativeMethods.InterlockedCompareExchange (ADP.IntPtrOffset(_pKeyInfoStmtListLink,16), IntPtr.Zero, pStmt);
          if( pStmt != IntPtr.Zero )
          {
            DB2Trace.FncData (1150, 34, _keyinfostmt);
            DB232.RETCODE rc;
            rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLFreeHandle (3, _keyinfostmt);
          }
        }
        _keyinfostmt = IntPtr.Zero;
      }

      DB2Trace.FncData (1150, 60);
      // Splice the node out: next's previous pointer becomes prev, and prev's next pointer becomes
      // next. A zero neighbour means the node sat at that end of the list. This is done under the
      // flag because it writes into neighbouring nodes.
      if( _pStmtListLink != IntPtr.Zero )
      {
        IntPtr pNextLink, pPrevLink;
        pNextLink = Marshal.ReadIntPtr ( _pStmtListLink, 0 );
        pPrevLink = Marshal.ReadIntPtr ( _pStmtListLink, 8 );
        if (IntPtr.Zero != pNextLink)
          Marshal.WriteIntPtr ( pNextLink, 8, pPrevLink );
        if (IntPtr.Zero != pPrevLink)
          Marshal.WriteIntPtr ( pPrevLink, 0, pNextLink );
      }

      if( _pKeyInfoStmtListLink != IntPtr.Zero )
      {
        IntPtr pNextLink, pPrevLink;
        pNextLink = Marshal.ReadIntPtr ( _pKeyInfoStmtListLink, 0 );
        pPrevLink = Marshal.ReadIntPtr ( _pKeyInfoStmtListLink, 8 );
        if (IntPtr.Zero != pNextLink)
          Marshal.WriteIntPtr ( pNextLink, 8, pPrevLink );
        if (IntPtr.Zero != pPrevLink)
          Marshal.WriteIntPtr ( pPrevLink, 0, pNextLink );
      }

      Marshal.WriteIntPtr ( m_pListLock, 8, IntPtr.Zero ); //free the lock

      // If the object was locked down, unlock it
      bLocked = false;
      
      // Node memory goes back to the pool only when the pool handle exists, and errors are routed
      // to HandleUnknownErrors. The pointer is zeroed either way, so the node is never freed
      // twice.
      if(_pStmtListLink != IntPtr.Zero)
      {
        if( DB2ConnPool._hEnvMemPool != IntPtr.Zero)
        {
          if(bTracing)
            TraceCookie |= 0x1;
          try   // trap errors, override .NET defaults of rethrow etc...
          {
            UnsafeNativeMethods.DB232.nmpFreeMem (_pStmtListLink);
          }
          catch (Exception e) 
          {
            string strProcedure = "nmpFreeMem trapped freeing pStmtListLink in DismissStatement";
            DB2ConnPool.HandleUnknownErrors(strProcedure, e, true);
          }
        }
        _pStmtListLink = IntPtr.Zero;
      }
          
      if(_pKeyInfoStmtListLink != IntPtr.Zero)
      {
        if( DB2ConnPool._hEnvMemPool != IntPtr.Zero)
        {
          if(bTracing)
            TraceCookie |= 0x20;
          try   // trap errors, override .NET defaults of rethrow etc...
          {
            UnsafeNativeMethods.DB232.nmpFreeMem (_pKeyInfoStmtListLink);
          }
          catch (Exception e) 
          {
            string strProcedure = "nmpFreeMem trapped freeing pKeyInfoStmtListLink in DismissStatement";
            DB2ConnPool.HandleUnknownErrors(strProcedure, e, true);
          }
        }
          _pKeyInfoStmtListLink = IntPtr.Zero;
      }
      } // if the linked list got NULLED by another thread, just exit AFTER releasing the lock 
      } // try
      finally
      {
        DB2Trace.FncData (1150, 90);
        if (bLocked == true) 
          Marshal.WriteIntPtr ( m_pListLock, 8, IntPtr.Zero ); //free the lock
        // Drop this wrapper's count. The call that brings it to zero frees the block and zeroes
        // its pointer.
        if ( SafeNativeMethods.InterlockedDecrement( ADP.IntPtrOffset (m_pListLock, 0) ) == 0 ) 
        {
          if(DB2ConnPool._hEnvMemPool != IntPtr.Zero)
          {
            if(bTracing)
              TraceCookie |= 0x200;
            try   // trap errors, override .NET defaults of rethrow etc...
            {
              UnsafeNativeMethods.DB232.nmpFreeMem(m_pListLock);
            }
            catch (Exception e) 
            {
              string strProcedure = "nmpFreeMem trapped freeing pListLock in DismissStatement";
              DB2ConnPool.HandleUnknownErrors(strProcedure, e, true);
            }
          }
          m_pListLock = IntPtr.Zero;
        }
      }

      } // end outermost if

	  if(bTracing) DB2Trace.PDExit(446825598u, 0, TraceCookie);
      // Keeps this object reachable until the method ends, so the finalizer cannot run while this
      // call is still using its native handles.
      GC.KeepAlive(this) ;
    }
  }  
}
