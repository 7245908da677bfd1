using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
  internal sealed class DBCWrapper
  {
    internal bool _bDBCWrapperInited = false;
    internal bool _isOpen = false;
    internal bool _isInTransaction = false;

    internal IntPtr _dbc = IntPtr.Zero;
    internal IntPtr _pStmtList = IntPtr.Zero;
    internal IntPtr _pListLock = IntPtr.Zero;

    internal IntPtr _pool = IntPtr.Zero;
    internal Object _pConn;
    internal IfxConnPool _pConnPool;
    internal bool _bThreadAborted = false;

    #region API
    internal DBCWrapper()
    {
      pdFncEntry(121u);
      _pool = IfxConnPool._hEnvMemPool;
      pdFncExit(121u);
    }

    [System.Security.SecuritySafeCritical]
    internal void InitDBCWrapper()
    {
      pdFncEntry(1316u);
      pdFncData1(1316u, 10u, PD_TYPE_BOOL, 0, this._bDBCWrapperInited);
      // Repeated calls do nothing, so the list memory is allocated only once per wrapper.
      if (false == _bDBCWrapperInited)
      {
        // Allocate zero'ed memory for _pStmtList
        if (UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref _pStmtList) != 0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }
        SafeNativeMethods.ZeroMemoryInvoker(_pStmtList, 24);

        // Allocate zero'ed memory & initialize data in _pListLock
        if (UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref _pListLock) != 0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }
        SafeNativeMethods.ZeroMemoryInvoker(_pListLock, 24);
        // The initial count of 1 is this wrapper's own reference. The finalizer drops it.
        SafeNativeMethods.InterlockedIncrement(ADP.IntPtrOffset(_pListLock, 0));

        _bDBCWrapperInited = true;
      }
      pdFncExit(1316u);
      return;
    }

    [System.Security.SecuritySafeCritical]
    ~DBCWrapper()
    {
      pdFncEntry1(122u, PD_TYPE_PTR, 0, this._dbc);
      
      // After a thread abort the finalizer skips all native cleanup and leaks the memory, rather
      // than touching state that may be half updated.
      if (_bThreadAborted)
      {
        pdTraceCodePath(1u);
        return;
      }
      try
      {
        // An open transaction is rolled back before CloseAndRelease clears _dbc.
        // RollbackDeadTransaction uses _dbc, so this order matters.
        if (_isInTransaction)
        {
          RollbackDeadTransaction();
        }

        // A server gone fails the close; no caller is here to take its error.
        try
        {
          CloseAndRelease(false, false);
        }
        catch (IfxException)
        {
        }

        if (_pStmtList != IntPtr.Zero)
        {
          if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
          {
            try
            {
              pdTraceCodePath(2u);

              // The field is cleared before the free, so no later path in this object sees a
              // pointer that is already freed.
              IntPtr pTmp = _pStmtList;
              _pStmtList = IntPtr.Zero;
              UnsafeNativeMethods.Ifx32.nmpFreeMem(pTmp);
            }
            catch (Exception e)
            {
              string err = "nmpFreeMem trapped freeing pStmtList in ~DBCWrapper()";
              // While the process is shutting down, errors from the free are dropped instead of
              // being reported.
              if (false == Environment.HasShutdownStarted)
              {
                IfxConnPool.HandleUnknownErrors(err, e, true);
              }
            }
          }
          // Cleared again here because when the environment pool is already gone, the block is not
          // freed and the field must still stop being used.
          _pStmtList = IntPtr.Zero;
        }

        // The lock block is shared with statements through InsertStmtListLink. Only the holder
        // that brings the count to zero frees it.
        if ((IntPtr.Zero != _pListLock) && (SafeNativeMethods.InterlockedDecrement(ADP.IntPtrOffset(_pListLock, 0)) == 0))
        {
          if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
          {
            try
            {
              pdTraceCodePath(3u);

              IntPtr pTmp = _pListLock;
              _pListLock = IntPtr.Zero;
              UnsafeNativeMethods.Ifx32.nmpFreeMem(pTmp);
            }
            catch (Exception e)
            {
              string err = "nmpFreeMem trapped freeing pListLock in ~DBCWrapper()";
              if (false == Environment.HasShutdownStarted)
              {
                IfxConnPool.HandleUnknownErrors(err, e, true);
              }
            }
          }
          _pListLock = IntPtr.Zero;
        }

        if (null != _pConnPool)
        {
          pdTraceCodePath(5u);

          IfxConnPool.FreeIfxConnPool();
          _pConnPool = null;
        }
      }
      catch (ObjectDisposedException)
      {
      }

      pdFncExit(122u);
      return;
    }
    #endregion

    #region Linked list operations

    [System.Security.SecuritySafeCritical]
    internal bool InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
    {
      bool bGotLock = false;
      try
      {
        // Acquire the list lock if available
        while ((Marshal.ReadIntPtr(_pListLock, 16)) == IntPtr.Zero)
        {
          if ((SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pListLock, 8), (IntPtr)1, IntPtr.Zero)) == IntPtr.Zero)
          {
            bGotLock = true;
            break;
          }
        }

        // The closed flag is checked again after the loop. A close can finish between the loop
        // test and taking the lock, and no new link may go onto a list that is being torn down.
        if (Marshal.ReadIntPtr(_pListLock, 16) != IntPtr.Zero)
        {
          // Allocated memory has been reset - by DBCWrapper.CloseAndRelease(). 
          // Hence exit the function with no further action. 
          ADP.TraceException(new Exception("why did IfxConnection.SetStateExecuting not throw?"));
          return false;
        }
        // The reference count at offset 0 counts this wrapper plus every insert. Handing pListLock
        // back to the caller keeps the lock block alive until its last holder decrements the
        // count. The finalizer frees the block only when the count reaches zero.
        SafeNativeMethods.InterlockedIncrement(ADP.IntPtrOffset(_pListLock, 0));
        pListLock = _pListLock;
  
        // Push at the head. Link layout: offset 0 is the next link, offset 8 is the back pointer
        // (the previous link, or the list head itself), and offset 16 is the statement handle.
        IntPtr pLink = Marshal.ReadIntPtr(_pStmtList, 0);
  
        if (pLink != IntPtr.Zero)
        {
          // The old head's back pointer must point at the new item. Without this, unlinking the
          // old head would leave the list broken.
          Marshal.WriteIntPtr(pLink, 8, pNewItem);
        }
  
        Marshal.WriteIntPtr(pNewItem, 0, pLink);
        Marshal.WriteIntPtr(_pStmtList, 0, pNewItem);
        Marshal.WriteIntPtr(pNewItem, 8, _pStmtList);
      }
      finally
      {
        // Release only if the lock was taken here. Clearing the word without owning the lock would
        // drop the lock held by a concurrent closer.
        if (bGotLock)
        {
          Marshal.WriteIntPtr(_pListLock, 8, IntPtr.Zero);
        }
      }

      // Keeps this object reachable until the native memory accesses above are done. Otherwise the
      // finalizer could free _pStmtList while it is still being used.
      GC.KeepAlive(this);

      return bGotLock;
    }
    #endregion

    [System.Security.SecuritySafeCritical]
    internal void RollbackDeadTransaction()
    {
      pdFncEntry(123u);

      // A U2 connection has no handle (_dbc is zero): its work ends through the Uci wrapper, as
      // the pool ends it.
      if (_mUciConnectionWrapper != null)
      {
        try
        {
          _mUciConnectionWrapper.EndTransaction();
        }
        catch (Exception e)
        {
          ADP.TraceException(e);
        }
        _mUciConnectionWrapper.AutoCommit = true;
      }
      else
      {
        // Rollback is requested on the connection handle. A failure is only traced, and the
        // transaction flag is still cleared below.
        Ifx32.RETCODE retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQL_HANDLE.DBC, _dbc, (short)Ifx32.SQL_TXN.ROLLBACK));
        if (retcode != Ifx32.RETCODE.SUCCESS)
        {
          ADP.TraceException(new Exception("Native call returned failure rc = " + retcode.ToString()));
        }

        // After the rollback the connection is put back into autocommit. This call can fail on its
        // own, and that failure is also only traced.
        retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbc, (int)Ifx32.SQL_ATTR.AUTOCOMMIT, (IntPtr)1, (int)Ifx32.SQL_IS.UINTEGER));
        if (retcode != Ifx32.RETCODE.SUCCESS)
        {
          ADP.TraceException(new Exception("Native call returned failure rc = " + retcode.ToString()));
        }
      }

      _isInTransaction = false;

      GC.KeepAlive(this);
      pdFncExit(123u);
      return;
    }

    [System.Security.SecuritySafeCritical]
    internal Ifx32.RETCODE CloseAndRelease(bool bError, bool bFlushPool)
    {
      Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;  // return value
      pdFncEntry(88u);

      if (_dbc != IntPtr.Zero)
      {
        if (IntPtr.Zero != _pStmtList)
        {
          bool bGotLock = false;
          try
          {
            // Acquire the list lock
            while (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pListLock, 8), (IntPtr)1, IntPtr.Zero) != IntPtr.Zero)
            {
            };
            bGotLock = true;

            // Setting the closed flag while holding the lock means every later InsertStmtListLink
            // returns false instead of adding to this list.
            Marshal.WriteIntPtr(_pListLock, 16, (IntPtr)1);

            IntPtr pOtherHstmtLink = IntPtr.Zero;
            IntPtr pHstmtLink = Marshal.ReadIntPtr(_pStmtList, 0);
            IntPtr pNextLink = IntPtr.Zero;

            while (pHstmtLink != IntPtr.Zero)
            {
              pOtherHstmtLink = Marshal.ReadIntPtr(ADP.IntPtrOffset(pHstmtLink, 16));

              // free only those hstmts that were not freed by client
              if (pOtherHstmtLink != IntPtr.Zero)
              {
                // This does a check before freeing pOtherHstmtLink
                // to prevent being freed twice. 
                // 
                pOtherHstmtLink = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(pHstmtLink, 16), IntPtr.Zero, pOtherHstmtLink);
                if (pOtherHstmtLink != IntPtr.Zero)
                {
                  // Only the last free's return code survives into retcode. Earlier failures
                  // during the walk are overwritten.
                  retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)Ifx32.SQL_HANDLE.STMT, pOtherHstmtLink));
                }
              }

              // Move to the next item in the list
              //
              pNextLink = Marshal.ReadIntPtr(pHstmtLink, 0);
              
              // Reset the data member on the list item.
              //
              Marshal.WriteIntPtr(ADP.IntPtrOffset(pHstmtLink, 0),(IntPtr)0);
              Marshal.WriteIntPtr(ADP.IntPtrOffset(pHstmtLink, 8),(IntPtr)0);
              Marshal.WriteIntPtr(ADP.IntPtrOffset(pHstmtLink, 16),(IntPtr)0);

              pHstmtLink = pNextLink;
            }

            if (_isOpen)
            {
              if (null != _pConn)
              {
                // The pooled connection is handed back to the pool only when it is open, with the
                // caller's error and flush flags.
                _pConnPool.Close(_pConn, bError, bFlushPool);
              }
            }
          }
          finally
          {
            // Zero the link list
            //
            if (_pStmtList != IntPtr.Zero)
            {
              // Clearing the 24-byte head runs in finally, so even if a free throws, no later
              // reader walks links that were already released.
              SafeNativeMethods.ZeroMemoryInvoker(_pStmtList, 24);
            }

            // Release the list lock
            //
            if (bGotLock)
            {
              Marshal.WriteIntPtr(_pListLock, 8, IntPtr.Zero);
            }
          }
        }
          // Zero all the memory above after handling fds freeing.
          // Moved outside Critical Section so as not hold it too long.
          //
          _dbc = IntPtr.Zero;
          _isOpen = false;
      }
      else if (_isOpen && null != _pConn && null != _mUciConnectionWrapper)
      {
        // A U2 connection has no handle and no statement list: it goes straight back to the pool.
        // It is closed first, so a close that fails (a server gone) is not tried again.
        _isOpen = false;
        _pConnPool.Close(_pConn, bError, bFlushPool);
      }
      ServerVersion = String.Empty;
      GC.KeepAlive(this);
      pdFncExitRC(88u, (int)retcode);
      return retcode;
    }

    // The version is read once per open connection and kept here; CloseAndRelease clears it.
    internal string ServerVersion = String.Empty;

    internal string ServerType
    {
      get
      {
        if (null != _pConn)
        {
          return ((IfxConnPool.IfxConnWrapper)_pConn)._pPool._szServerType;
        }
        return String.Empty;
      }
    }

    /// <summary>
    /// Without a pooled connection this reports Ifx_INV; the connection keeps the last known type.
    /// </summary>
    internal IfxServerTypes eServerType
    {
      get
      {
        if (null == _pConn)
        {
          return IfxServerTypes.Ifx_INV;
        }
        string szServerType = ServerType;
        // Exact, case-sensitive DBMS name matches; any unmatched name falls through to the
        // Linux/Unix/Windows type.
        if (szServerType == null)
        {
          return IfxServerTypes.Ifx_UNKNOWN;
        }
        else if (szServerType == "AS")
        {
          return IfxServerTypes.Ifx_400;
        }
        else if (szServerType == "SQLDS/VM")
        {
          return IfxServerTypes.Ifx_VM;
        }
        else if (szServerType == "SQLDS/VSE")
        {
          return IfxServerTypes.Ifx_VSE;
        }
        else if (szServerType.StartsWith("IDS"))
        {
          return IfxServerTypes.Ifx_IDS;
        }
        else if (szServerType.StartsWith("UNIVERSE"))
        {
          return IfxServerTypes.Ifx_U2_UV;
        }
        else if (szServerType.StartsWith("UNIDATA"))
        {
          return IfxServerTypes.Ifx_U2_UD;
        }
        return IfxServerTypes.Ifx_UW;
      }
    }

    // A U2 connection (ServerType UNIVERSE or UNIDATA) holds no native handle; its wrapper over
    // the U2 client lives on the pooled connection.
    internal nmpU2Class.UciConnectionWrapper _mUciConnectionWrapper
    {
      get
      {
        if (null != _pConn)
        {
          return ((IfxConnPool.IfxConnWrapper)_pConn)._mUciConnectionWrapper;
        }
        return null;
      }
    }

    #region Global Function
    // NMP_FNC_ID      - get the full external ecfID for a specific NMP API call.
    // NMP_API_ID      - used for LUW/i5
    //
    internal static /*inline*/ uint ECF_ID_PACK (uint prod, uint comp, uint cat, uint func) {
      return ((uint) ((func) | ((cat) << (int)ECF_ID_CAT_SHIFT) |
                      ((comp) << (int)ECF_ID_COMP_SHIFT) |
                      ((prod) << (int)ECF_ID_PROD_SHIFT)));
    }
    //
    internal static /*inline*/ uint NMP_FNC_ID (uint fnc) {
      // for internal unique identiers ECF_ID_PACK(prodId,compId,UNIQUE_ID_CAT_INTERNAL,(FNC_ID)) is used
      return (ECF_ID_PACK (PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, (fnc))) ;
    }
    //
    // Following prototypes are network part specific - variable component code
    //
    internal static /*inline*/ void pdFncEntry (uint fnc) {
      IfxTrace.PDEntry (NMP_FNC_ID (fnc)) ;
      return ;
    }
    internal static /*inline*/ void pdFncEntry1 (uint fnc, uint t1, int s1, Object oData1) {
      IfxTrace.PDEntry1 (NMP_FNC_ID (fnc), t1, s1, oData1) ;
      return ;
    }
    //
    internal static /*inline*/ void pdFncExit (uint fnc) {
      UInt64 retVal = 0 ;
      IfxTrace.PDExit (NMP_FNC_ID (fnc), 0, retVal) ;
      return ;
    }
    internal static /*inline*/ void pdFncExitRC (uint fnc, int rc) {
      UInt64 retVal = 0 ;
      IfxTrace.PDExit (NMP_FNC_ID (fnc), rc, retVal) ;
      return ;
    }
    internal static /*inline*/ void pdFncData1 (uint fnc, uint probe, uint t1, int s1, Object d1) {
      IfxTrace.PDData1 (NMP_FNC_ID (fnc), probe, t1, s1, d1) ;
      return ;
    }
    #endregion
    /// <summary>
    /// Code path markers are accepted and ignored.
    /// </summary>
    internal static void pdTraceCodePath (uint nbit)
    {
      return ;
    }

    internal static uint ECF_ID_CAT_INTERNAL_API = ((uint)2);
    internal static uint PROD_ID = ((uint)3);
    internal static uint SQLT_NMP= ((uint)84);
    internal static uint ECF_ID_CAT_SHIFT = ((uint)16);
    internal static uint ECF_ID_COMP_SHIFT = ((uint)19);
    internal static uint ECF_ID_PROD_SHIFT = ((uint)27);


    internal static uint PD_TYPE_BOOL = ((uint)34);
    internal static uint PD_TYPE_PTR = ((uint)1);

  }
}
