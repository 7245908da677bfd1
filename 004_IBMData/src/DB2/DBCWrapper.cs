namespace IBM.Data.DB2
{
  using System;
  using System.Data.Common;
  using System.Runtime.InteropServices;
  using System.EnterpriseServices;

  /// <summary>
  /// This class keeps track of DBC Handles, and makes sure
  /// that everything that needs to happen happens.
  /// </summary>
  internal sealed class DBCWrapper
  {

    /// <summary>
    /// Holds the pooled connection object handed back to the pool in CloseAndRelease; it is passed
    /// to _pConnPool.Close only while _isOpen is set.
    /// </summary>
    internal object _pConn;
    internal IntPtr _dbc = IntPtr.Zero;
    internal bool _isOpen = false;
    internal bool _isInTransaction = false;
    /// <summary>
    /// Three pointer-sized slots from the native pool; slot 0 is the head of the statement list, a
    /// doubly linked stack of native items.
    /// </summary>
    internal IntPtr _pStmtList = IntPtr.Zero;
    /// <summary>
    /// Three pointer-sized slots: slot 0 counts holders of this block, slot 1 is a spin lock (0
    /// free, 1 held), slot 2 is set to 1 once the list is being closed.
    /// </summary>
    internal IntPtr _pListLock = IntPtr.Zero;
    internal IntPtr _pool = IntPtr.Zero;
	  internal DB2ConnPool _pConnPool = null;
    /// <summary>
    /// When set, the finalizer returns at once and leaves every native block in place.
    /// </summary>
    internal bool _bThreadAborted = false;

    internal DBCWrapper()
    {
      DB2Trace.FncEntry( 118 );

      // Both blocks come from the shared environment pool, so they can only be freed while that
      // pool is still nonzero.
      _pool = DB2ConnPool._hEnvMemPool;

      int lrc = UnsafeNativeMethods.DB232.nmpAllocMem( _pool,
                                                       IntPtr.Size * 3,
                                                       ref _pStmtList );

      if ( lrc != (int)DBConstants.SQL_SUCCESS )
      {
        throw ADP.TraceException( new OutOfMemoryException() );
      }

      // Zeroing gives an empty list, a free lock and an open-for-insert flag; later code treats
      // any nonzero value as meaningful.
      SafeNativeMethods.ZeroMemory( _pStmtList, IntPtr.Size * 3 );

      lrc = UnsafeNativeMethods.DB232.nmpAllocMem( _pool,
                                                   IntPtr.Size * 3,
                                                   ref _pListLock );

      if ( lrc != (int)DBConstants.SQL_SUCCESS )
      {
        throw ADP.TraceException( new OutOfMemoryException() );
      }

      SafeNativeMethods.ZeroMemory( _pListLock, IntPtr.Size * 3 );

      // This wrapper is the first holder of the lock block, so the count starts at 1; each
      // statement that inserts adds one more.
      SafeNativeMethods.InterlockedIncrement( ADP.IntPtrOffset(_pListLock,0 ) );

      DB2Trace.FncRetcode( 118 );
      return;
    }

    //
    // The finalizer for the object.  If the object hasn't been
    // properly closed, this will make sure that it is.
    //
    ~DBCWrapper()
    {
      // Pull this out to avoid the cost of this function.
      bool   bTrace = DB2Trace.IsTraceOn();
      ulong  bitbucket = 0;

      if (bTrace) DB2Trace.PDEntry1 (
                             446824567u,
                             1u,
                             0,
                             _dbc);

      // On an aborted thread no rollback, close or free is attempted, so the native memory stays
      // allocated.
      if ( _bThreadAborted )
      {
        if ( bTrace )
          bitbucket |= 0x01;

        return;
      }

      if ( _isInTransaction )
      {
        // If there is an in-flight transaction, roll it back.
        RollbackDeadTransaction();
      }
      // Must follow any rollback, since it clears _dbc and the rollback still needs the connection
      // handle.
      CloseAndRelease( false );

      if (IntPtr.Zero != _pStmtList )
      {
        if ( DB2ConnPool._hEnvMemPool != IntPtr.Zero )
        {
          try
          {
            if ( bTrace )
              bitbucket |= 0x02;

            UnsafeNativeMethods.DB232.nmpFreeMem( _pStmtList );
          }
          catch ( Exception e )
          {
            //
            // Just eat the exception.
            // - this SHOULD not happen.
            //
            // We don't report to eventlog from here as ADP.TraceException()
            // would stick it in the event log and we don't want to fill up
            // some poor customers event log.
            //
            string strError="nmpFreeMem trapped freeing pStmtList in ~DBCWrapper()";
            DB2ConnPool.HandleUnknownErrors(strError, e, true);
          }
        }
        _pStmtList = IntPtr.Zero;
      }
      // The lock block is freed only by whoever brings the holder count to zero, because
      // statements that inserted still point at it through pListLock.
      if ( _pListLock != IntPtr.Zero
      &&   SafeNativeMethods.InterlockedDecrement( ADP.IntPtrOffset(_pListLock, 0) ) == 0 
      )
      {
        if ( DB2ConnPool._hEnvMemPool != IntPtr.Zero )
        {
          try
          {
            if ( bTrace )
              bitbucket |= 0x04;

            UnsafeNativeMethods.DB232.nmpFreeMem( _pListLock );
          }
          catch ( Exception e )
          {
            //
            // Just eat the exception.
            // - this SHOULD not happen.
            //
            // We don't report to eventlog from here as ADP.TraceException()
            // would stick it in the event log and we don't want to fill up
            // some poor customers event log.
            //
            string strError="nmpFreeMem trapped freeing pListLock in ~DBCWrapper()";
            DB2ConnPool.HandleUnknownErrors(strError, e, true);
          }
        }
        _pListLock = IntPtr.Zero;
      }

      //  Release the ConnPool
      if ( _pConnPool != null )
      {
        if ( bTrace )
          bitbucket |= 0x10;

        _pConnPool.FreeDB2ConnPool();
        _pConnPool = null;
      }

      if (bTrace) DB2Trace.PDExit (
                             446824567u,
                             0,
                             bitbucket );

      return;
    }

    /// <summary>
    /// Pushes pNewItem onto the front of the statement list. Returns false without inserting once
    /// CloseAndRelease has set the closing flag. pNewItem uses slot 0 as next, slot 1 as previous
    /// and slot 2 as the statement handle.
    /// </summary>
    internal bool InsertStmtListLink( IntPtr pNewItem,
                                      ref IntPtr pListLock )
    {
      bool bObtainLock = false;

      try
      {
        // Keep trying while the list is not being closed
        while ( Marshal.ReadIntPtr( _pListLock, IntPtr.Size * 2) == IntPtr.Zero )
        {
          // Can I get the semaphore
          if ( SafeNativeMethods.InterlockedCompareExchange( ADP.IntPtrOffset(_pListLock, IntPtr.Size * 1 ), (IntPtr)1, IntPtr.Zero ) == IntPtr.Zero )
          {
            // I have the semaphore
            bObtainLock = true;
            break;
          }
        }

        // Did I really get the lock
        if( Marshal.ReadIntPtr( _pListLock, IntPtr.Size * 2) != IntPtr.Zero )
        {
          // Its a NO - so return false to get us out of here
          return false;
        }

        // Increment record of number of listeners
        SafeNativeMethods.InterlockedIncrement( ADP.IntPtrOffset( _pListLock, 0 ) );
        
        // Send back the pListLock so the caller can remove
        // itself and decrement the listener count later
        pListLock = _pListLock;

        // Do the stack insert
        IntPtr ptempPoint = Marshal.ReadIntPtr( _pStmtList, 0 );
        // The old head's previous pointer now points at the new item; an empty list has no head to
        // update.
        if ( ptempPoint != IntPtr.Zero )
          Marshal.WriteIntPtr( ptempPoint, IntPtr.Size * 1, pNewItem );

        Marshal.WriteIntPtr( pNewItem, 0, ptempPoint );
        Marshal.WriteIntPtr( _pStmtList, 0, pNewItem );
        // The first item's previous pointer is the list block itself, not IntPtr.Zero.
        Marshal.WriteIntPtr( pNewItem, IntPtr.Size * 1, _pStmtList );
      }
      finally
      {
        if ( bObtainLock )
        {
          // Release the lock as we have just completed an insert
          Marshal.WriteIntPtr( _pListLock, IntPtr.Size * 1, IntPtr.Zero );
        }
      }
      // Keeps this object alive until the native list writes are done, so the finalizer cannot run
      // in the middle.
      GC.KeepAlive(this);
      return bObtainLock;
    }

    //
    // Rolls back a transaction that was dead when the DBCW was made eligable for
    // return to the connection pool but still in a transaction when it arrives
    // here.
    //
    internal void RollbackDeadTransaction()
    {
      DB2Trace.FncEntry( 120 );

      // The rollback result is overwritten and never checked; the state is reset whatever the
      // driver reports.
      DB232.RETCODE  lrc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran( (Int16)DBConstants.SQL_HANDLE_DBC,
                                                _dbc,
                                                (Int16)DBConstants.SQL_ROLLBACK );

      // Try to set the connection back into auto commit mode.
      lrc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(  _dbc,
                                    (Int32)DB2Constants.SQL_ATTR_AUTOCOMMIT,
                                    (IntPtr)DB2Constants.SQL_AUTOCOMMIT_ON,
                                    -5 );

      _isInTransaction = false;

      GC.KeepAlive(this);

      DB2Trace.FncRetcode( 120 );
      return;
    }

    // Closes all outstanding statements, and closes the SQLAPI connection
    // if it's open.  Doesn't disconnect from the DBMS.
    // Must be at least called by the GC finalizer (if required) and
    // the managed connection pool release path.
    internal DB232.RETCODE CloseAndRelease( bool bError )
    {
      DB232.RETCODE lrc = DB232.RETCODE.SUCCESS;
      IntPtr     pNextStmt;
      IntPtr     pCurStmt;
      IntPtr     pStmtHandle;

      DB2Trace.FncEntry( 88 );

      // With no connection handle this does nothing, so calling it twice is harmless.
      if ( _dbc != IntPtr.Zero )
      {
        if ( IntPtr.Zero != _pStmtList )
        {
          bool bObtainLock = false;
          try
          {
            // get the lock
            do
            {
              // Unlike an insert, this waits for the lock with no exit, because closing has to go
              // ahead.
              if ( SafeNativeMethods.InterlockedCompareExchange ( ADP.IntPtrOffset(_pListLock, IntPtr.Size * 1),
                                          (IntPtr)1,
                                          IntPtr.Zero
                                         ) == IntPtr.Zero
              )
                break;

            } while( true );
            bObtainLock = true;

            // Setting the closing flag makes later inserts fail, so no item can join the list
            // during or after the walk.
            Marshal.WriteIntPtr( _pListLock, IntPtr.Size * 2, (IntPtr)1 );

            pCurStmt = Marshal.ReadIntPtr(_pStmtList, 0);

            while ( pCurStmt != IntPtr.Zero )
            {
              pStmtHandle = Marshal.ReadIntPtr( 
                                        ADP.IntPtrOffset(pCurStmt, IntPtr.Size * 2) );
              if ( pStmtHandle != IntPtr.Zero )
              {
                // ok if value has changed - someone else's job on
                // foot to free this handle
                pStmtHandle = SafeNativeMethods.InterlockedCompareExchange (
                                                   ADP.IntPtrOffset(pCurStmt,
                                                   IntPtr.Size * 2),
                                                   IntPtr.Zero, pStmtHandle); 
                if ( pStmtHandle != IntPtr.Zero )
                {
                  lrc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeHandle(
                                                   (Int16)DBConstants.SQL_HANDLE_STMT,
                                                   pStmtHandle);
                }
              }

              // The next pointer is read before the item's links are zeroed.
              pNextStmt = Marshal.ReadIntPtr(pCurStmt, 0);
              Marshal.WriteIntPtr( ADP.IntPtrOffset(pCurStmt, 0),
                                 (IntPtr)0);
              Marshal.WriteIntPtr(ADP.IntPtrOffset(pCurStmt, IntPtr.Size * 1),
                                  (IntPtr)0);
              Marshal.WriteIntPtr(ADP.IntPtrOffset(pCurStmt, IntPtr.Size * 2),
                                  (IntPtr)0);

              pCurStmt = pNextStmt;
            }

            if ( _isOpen && _pConn != null )
              _pConnPool.Close(_pConn, bError);
          }
          finally
          {
            // Empties the head even when an exception is thrown, so items that were unlinked are
            // not visited again.
            if ( _pStmtList != IntPtr.Zero )
              SafeNativeMethods.ZeroMemory( _pStmtList, IntPtr.Size * 3);

            if (bObtainLock)
              Marshal.WriteIntPtr(_pListLock, IntPtr.Size *1, (IntPtr)0);
          }
        }

        _dbc = IntPtr.Zero;
        _isOpen = false;
      }

      GC.KeepAlive(this);

      DB2Trace.FncRetcode( 88, (int)lrc );
      return lrc;
    }
  }
}
