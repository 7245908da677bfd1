/*
 * Opens and closes pooled DB2 native connection handles. Pools are linked through _pNextPool from
 * _pFirstPool, and that list is guarded by the global _mEntirePool mutex. Each pool keeps a doubly
 * linked list of connection wrappers under its own lock, with the free ones at the front and
 * _iFreeConns counting them. Open finds or creates the matching pool, reuses a free connection or
 * opens a new one, then sets per-connection attributes through SQLSetConnectAttrW. Close either
 * moves the connection back to the front of the list, hands every idle connection to a flush
 * thread, or unlinks and closes it through RealClose.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Authentication;
using System.Runtime.CompilerServices;
using System.Threading;
using IBM.Data.DB2;

#nullable disable
namespace IBM.Data.DB2
{
#nullable enable
  public sealed partial class DB2ConnPool
  {
    /// <summary>
    /// Returns the native handle of the chosen wrapper and also hands the wrapper itself back
    /// through ppConn. Locks are taken in a set order: the global mutex first, then the pool lock
    /// before the mutex is released. The pool lock is dropped around the native open of a new
    /// connection and taken again to link the new wrapper.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe IntPtr Open(
      DB2Connection connection,
      ref string? szConnectionString,
      ref DB2ConnPool.DB2ConnSettings ppSettings,
      ref object ppConn)
    {
      DB2ConnPool.pdFncEntry((uint) 84);
      DB2ConnPool.DB2ConnPoolWrapper pool;
      DB2ConnPool.DB2ConnWrapper pConn = (DB2ConnPool.DB2ConnWrapper) null;
      DB2ConnPool.DB2ConnSettingsInternal _settingsInternal = connection._settingsInternal;
      bool bXA = false;
      bool bEnlist = false;
      bool bFromPool = false;
      Guid transactionId = Guid.Empty;
      string osUserid = (string) null;
      object transaction = (object) null;
      DB232.RETCODE returnCode = DB232.RETCODE.SUCCESS;
      // A null string means the normalized pool key has not been built yet.
      // ReplaceConnectionStringParms builds it and fills ppSettings and the internal settings, and
      // the ref parameter carries the result back to the caller.
      if (szConnectionString == null)
        szConnectionString = DB2ConnPool.ReplaceConnectionStringParms(connection, connection.connectionString, ref ppSettings, ref _settingsInternal, connection.Attach, false);
      // An exception recorded while the pool was being initialized is rethrown on every open,
      // before any lock is taken.
      if (DB2ConnPool._mInitException != null)
        throw DB2ConnPool._mInitException;
      connection._UserId = ppSettings.userid;
      DB2ConnPool._mEntirePool.WaitOne();
      // With no UID in the connection string, the current Windows identity becomes the user, and
      // it also takes part in pool matching below.
      if (!ppSettings._bconStrHasUID)
      {
        DB2ConnPool.pdTraceCodePath((uint) 3);
        osUserid = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        DB2ConnPool.pdFncData1((uint) 84, (uint) 33, DB2ConnPool.PD_TYPE_STRING, 0U, osUserid);
        connection._UserId = osUserid;
      }
      if (connection._UserId != null && connection._UserId.LastIndexOf('\\') != -1)
      {
        connection._UserId = connection._UserId.Substring(connection._UserId.LastIndexOf('\\') + 1);
        DB2ConnPool.pdFncData1((uint) 84, (uint) 34, DB2ConnPool.PD_TYPE_STRING, 0U, connection._UserId);
      }
      DB2ConnPool.DB2ConnPoolWrapper pFirstPool = DB2ConnPool._pFirstPool;
      DB2ConnPool.DB2ConnPoolWrapper candidatePool;
      // Searches the pools in list order for one whose key matches the request: the same
      // normalized string, XA flag, trusted flag and three keyword settings. When the string has
      // no UID, the pool must also lack one and must have been created for the same OS user, so
      // different Windows users do not share such a pool.
      for (candidatePool = pFirstPool; candidatePool != null; candidatePool = candidatePool._pNextPool)
      {
        DB2ConnPool.pdFncData2((uint) 84, (uint) 10, DB2ConnPool.PD_TYPE_STRING, 0U, DB2Connection.RemoveConnectionStringPassword(candidatePool._szConnectionString, true), DB2ConnPool.PD_TYPE_BOOL, 0U, (object) candidatePool._bXA);
        if (candidatePool._szConnectionString == szConnectionString && candidatePool._bXA == bXA && candidatePool._bTrusted == ppSettings._bTrusted && candidatePool._kwSessionTimeZone == ppSettings._kwSessionTimeZone && candidatePool._kwDB2Explain == ppSettings._kwDB2Explain && candidatePool._kwCurrentSQLID == ppSettings._kwCurrentSQLID && (ppSettings._bconStrHasUID || !candidatePool._bconStrHasUID && osUserid == candidatePool._userIdFromOs))
        {
          DB2ConnPool.pdTraceCodePath((uint) 7);
          break;
        }
      }
      // Populating a pool that does not exist is only traced, not thrown, and a pool is still
      // created.
      if (candidatePool == null)
      {
        if (connection._bPopulatingPool)
          ADP.TraceException(new Exception("Populating null pool"));
        // The new pool receives the old head and is then stored as _pFirstPool, so it is found
        // first by later searches.
        pool = new DB2ConnPool.DB2ConnPoolWrapper(szConnectionString, pFirstPool);
        if (bXA)
        {
          DB2ConnPool.pdTraceCodePath((uint) 11);
          pool._bXA = true;
        }
        pool._bconStrHasUID = ppSettings._bconStrHasUID;
        if (!pool._bconStrHasUID)
        {
          DB2ConnPool.pdTraceCodePath((uint) 13);
          pool._userIdFromOs = osUserid;
        }
        DB2ConnPool._pFirstPool = pool;
        ++DB2ConnPool._iPools;
        if (DB2ConnPool._bPerfCounters)
          DB2ConnPool.pdTraceCodePath((uint) 15);
        pool._bTrusted = ppSettings._bTrusted;
        pool._kwSessionTimeZone = ppSettings._kwSessionTimeZone;
        pool._kwDB2Explain = ppSettings._kwDB2Explain;
        pool._kwCurrentSQLID = ppSettings._kwCurrentSQLID;
        DB2ConnPool.pdFncData1((uint) 84, (uint) 20, DB2ConnPool.PD_TYPE_STRING, 0U, (object) DB2Connection.RemoveConnectionStringPassword(szConnectionString, true));
      }
      else
        pool = candidatePool;
      // The pool lock is taken before the global mutex is released, so no other thread can take
      // this pool's lock between the search and the work below.
      pool.LockPool();
      DB2ConnPool._mEntirePool.ReleaseMutex();
      // A value of -1 means the setting was not given, and the pool keeps its current limit; opens
      // flagged _bPopulatingPool never change the limits. _bPooling is static, so an open that
      // states Pooling sets it for every pool, unless _bPoolingDisable is set.
      if (_settingsInternal._iMinPoolSize != -1 && !connection._bPopulatingPool)
        pool._iMinPoolSize = _settingsInternal._iMinPoolSize;
      if (_settingsInternal._iMaxPoolSize != -1 && !connection._bPopulatingPool)
        pool._iMaxPoolSize = _settingsInternal._iMaxPoolSize;
      if (_settingsInternal._iPooling != -1 && !DB2ConnPool._bPoolingDisable && !connection._bPopulatingPool)
        DB2ConnPool._bPooling = _settingsInternal._iPooling == 1;
      DB2ConnPool.pdFncData2((uint) 84, (uint) 100, DB2ConnPool.PD_TYPE_SINT, 0U, (object) pool._iPoolConns, DB2ConnPool.PD_TYPE_SINT, 0U, (object) pool._iFreeConns);
      // Free connections are the first _iFreeConns nodes of the list. For a plain request the head
      // is taken at once, unless the head is marked _bFreeIfIdle.
      if (!connection._bPopulatingPool && pool._iFreeConns > 0)
      {
        DB2ConnPool.pdTraceCodePath((uint) 21);
        pConn = pool._pFirstConn;
        if (bXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
        {
          DB2ConnPool.pdTraceCodePath((uint) 22);
          if (!DB2ConnPool._bPoolingNoXA)
          {
            DB2ConnPool.pdTraceCodePath((uint) 23);
            // The first pass looks for a free connection that carries the same transaction id and,
            // for trusted requests, the same end user and password. On a match, continue ends the
            // loop without advancing, so pConn stays on the matching node.
            for (int index = 0; index < pool._iFreeConns && !bFromPool; ++index)
            {
              pConn.CheckXACallbackFlag();
              if (pConn._xID == transactionId && !pConn._bFreeIfIdle)
              {
                if (!ppSettings._bTrusted || ppSettings.userid == pConn._szTCEndUserUID && ppSettings._szPwd == pConn._szTCEndUserPwd)
                {
                  bFromPool = true;
                  continue;
                }
              }
              DB2ConnPool.pdFncData1((uint) 84, (uint) 101, DB2ConnPool.PD_TYPE_STRING, 0U, (object) pConn._xID);
              pConn = pConn._pNextConn;
            }
            // The second pass accepts any free connection with no transaction id. A trusted
            // connection found here may carry another end user and is switched further down. If
            // neither pass matches, a new connection is opened.
            if (!bFromPool)
            {
              DB2ConnPool.pdTraceCodePath((uint) 25);
              pConn = pool._pFirstConn;
              for (int index = 0; index < pool._iFreeConns; ++index)
              {
                if (pConn._xID == Guid.Empty && !pConn._bFreeIfIdle)
                {
                  bFromPool = true;
                  break;
                }
                pConn = pConn._pNextConn;
              }
              // A non-empty transaction id that no free connection already carries means the
              // connection chosen here must still be enlisted.
              if (transactionId != Guid.Empty)
                bEnlist = true;
            }
            DB2ConnPool.pdFncData1((uint) 84, (uint) 103, DB2ConnPool.PD_TYPE_BOOL, 0U, (object) bEnlist);
          }
        }
        else
          bFromPool = true;
        // UpdatePool is handed the chosen wrapper while the pool lock is still held.
        if (bFromPool)
          pool.UpdatePool(pConn);
      }
      if (!bFromPool)
      {
        DB2ConnPool.pdTraceCodePath((uint) 31);
        // The caller waits only when pooling is on and the pool has reached a nonzero
        // _iMaxPoolSize; a limit of 0 skips the wait.
        if (DB2ConnPool._bPooling && pool._iMaxPoolSize != 0 && pool._iPoolConns >= pool._iMaxPoolSize)
        {
          if (connection._bPopulatingPool)
            ADP.TraceException(new Exception("Populating full pool"));
          bool bUnlocked = false;
          // The wait is bounded by the connection timeout: a timeout of 30 gives a deadline 30
          // seconds from now, checked again after every 100 ms sleep.
          DateTime deadline = DateTime.Now.AddSeconds((double) ppSettings._iConnectionTimeout);
          while (true)
          {
            // On timeout PoolFull is thrown, and the pool lock is released first only if this
            // thread still holds it.
            if (deadline.Subtract(DateTime.Now).TotalMilliseconds <= 0.0)
            {
              DB2ConnPool.pdFncData1((uint) 84, (uint) 207, DB2ConnPool.PD_TYPE_SINT, 0U, (object) pool._iMaxPoolSize);
              if (!bUnlocked)
                pool.UnlockPool();
              throw ADP.PoolFull();
            }
            // After a sleep the lock is taken again, limited to the time left; failing to get it
            // also ends in PoolFull, with no lock held.
            if (bUnlocked && !pool.LockPool(deadline.Subtract(DateTime.Now)))
              throw ADP.PoolFull();
            // Progress is possible once the pool has a free slot or a free connection. With no
            // free connection the loop breaks, still holding the lock, to open a new one;
            // otherwise the same two-pass selection as above runs.
            if (pool._iPoolConns < pool._iMaxPoolSize || pool._iFreeConns > 0)
            {
              if (pool._iFreeConns <= 0)
                break;
              DB2ConnPool.pdTraceCodePath((uint) 26);
              pConn = pool._pFirstConn;
              if (bXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
              {
                DB2ConnPool.pdTraceCodePath((uint) 27);
                if (!DB2ConnPool._bPoolingNoXA)
                {
                  DB2ConnPool.pdTraceCodePath((uint) 28);
                  for (int index = 0; index < pool._iFreeConns && !bFromPool; ++index)
                  {
                    pConn.CheckXACallbackFlag();
                    if (pConn._xID == transactionId && !pConn._bFreeIfIdle)
                    {
                      if (!ppSettings._bTrusted || ppSettings.userid == pConn._szTCEndUserUID && ppSettings._szPwd == pConn._szTCEndUserPwd)
                      {
                        bFromPool = true;
                        continue;
                      }
                    }
                    DB2ConnPool.pdFncData1((uint) 84, (uint) 101, DB2ConnPool.PD_TYPE_STRING, 0U, (object) pConn._xID);
                    pConn = pConn._pNextConn;
                  }
                  if (!bFromPool)
                  {
                    DB2ConnPool.pdTraceCodePath((uint) 29);
                    pConn = pool._pFirstConn;
                    for (int index = 0; index < pool._iFreeConns; ++index)
                    {
                      if (pConn._xID == Guid.Empty && !pConn._bFreeIfIdle)
                      {
                        bFromPool = true;
                        break;
                      }
                      pConn = pConn._pNextConn;
                    }
                    if (transactionId != Guid.Empty)
                      bEnlist = true;
                  }
                  DB2ConnPool.pdFncData1((uint) 84, (uint) 103, DB2ConnPool.PD_TYPE_BOOL, 0U, (object) bEnlist);
                }
              }
              else
                bFromPool = true;
              // When no free connection suits the request, the loop also breaks and a new
              // connection is opened.
              if (!bFromPool)
                break;
              pool.UpdatePool(pConn);
              break;
            }
            // Nothing usable yet, so the lock is released to let Close return connections, and the
            // loop tries again after 100 ms.
            pool.UnlockPool();
            bUnlocked = true;
            Thread.Sleep(100);
          }
        }
      }
      if (!bFromPool)
      {
        try
        {
          // The wrapper is created under the pool lock, so on failure the lock is released before
          // the exception propagates.
          pConn = new DB2ConnPool.DB2ConnWrapper(pool, bXA);
        }
        catch (Exception ex)
        {
          pool.UnlockPool();
          throw ADP.TraceException(ex);
        }
        if (DB2Trace.IsTraceOn())
          DB2ConnPool.ValidatePool(pool, 900, 84U);
        // The slot is counted before the lock is released, so other opens see it when they compare
        // _iPoolConns with _iMaxPoolSize while this native open runs without the lock. A failed
        // open gives the slot back.
        ++pool._iPoolConns;
        pool.UnlockPool();
        try
        {
          // The connection timeout and server code page are passed by reference, so values set by
          // the wrapper's Open flow back into ppSettings.
          pConn.Open(szConnectionString, _settingsInternal._iIsoLevel, connection, ref ppSettings._iConnectionTimeout, ref ppSettings._iServerCP);
        }
        catch (Exception ex)
        {
          pool.LockPool();
          --pool._iPoolConns;
          pool.UnlockPool();
          throw ex;
        }
        pool.LockPool();
        if (DB2Trace.IsTraceOn())
          DB2ConnPool.ValidatePool(pool, 910, 84U);
        // A newly opened XA connection is enlisted unless the settings skip enlisting.
        if (bXA && !_settingsInternal._bSkipEnlist)
          bEnlist = true;
        // The new wrapper is appended at the tail, behind the free connections, so the free ones
        // stay at the front.
        if (pool._pLastConn != null)
          pool._pLastConn._pNextConn = pConn;
        pConn._pPrevConn = pool._pLastConn;
        pConn._pNextConn = (DB2ConnPool.DB2ConnWrapper) null;
        pool._pLastConn = pConn;
        if (pool._pFirstConn == null)
        {
          DB2ConnPool.pdTraceCodePath((uint) 35);
          pool._pFirstConn = pConn;
        }
        if (DB2Trace.IsTraceOn())
          DB2ConnPool.ValidatePool(pool, 940, 84U);
        if (DB2ConnPool._bPoolDumpReal)
          DB2ConnPool.DumpPool(this._buffer);
      }
      // Whichever path supplied the wrapper, it is marked in use and bound to the connection here.
      // The USRLIBL cache flags are applied to the pool and cleared while the pool lock is still
      // held.
      pConn._bInuse = true;
      connection._dbcWrapper._isOpen = true;
      connection.state = ConnectionState.Open;
      connection._dbcWrapper._pConn = pConn;
      connection._dbcWrapper._dbc = pConn._hDbc;
      if (connection._cacheUsrliblSet)
      {
        pConn._pPool.CacheUSRLIBLValue = connection._cacheUsrlibl;
        connection._cacheUsrliblSet = false;
      }
      if (connection._clearUsrliblCache)
      {
        pConn._pPool.USRLIBLCache = string.Empty;
        connection._clearUsrliblCache = false;
      }
      pool.UnlockPool();
      // For trusted contexts the end user is switched unless the request is for an XA connection
      // that is not being newly enlisted, does not skip enlisting and already carries the
      // requested user and password. The single | evaluates both !bXA and bEnlist. A failed switch
      // sets _bError before closing the connection.
      if (ppSettings._bTrusted)
      {
        if (!bXA | bEnlist || _settingsInternal._bSkipEnlist || ppSettings.userid != pConn._szTCEndUserUID || ppSettings._szPwd != pConn._szTCEndUserPwd)
        {
          try
          {
            DB2ConnPool.pdFncData2((uint) 84, (uint) 950, DB2ConnPool.PD_TYPE_STRING, 0U, (object) pConn._xID, DB2ConnPool.PD_TYPE_STRING, 0U, (object) ppSettings.userid);
            this.SwitchUser(pConn, connection);
          }
          catch
          {
            connection._bError = true;
            connection.Close();
            throw;
          }
        }
      }
      // A reused connection keeps state from its earlier user. Its isolation level and client info
      // are therefore set again here, and attribute 3010 is set from
      // _bRetryParameterBindingOnError.
      if (bFromPool)
      {
        connection._isConnFromPool = true;
        DB2ConnPool.pdTraceCodePath((uint) 50);
        connection._default_isolevel = pool._default_isolevel;
        // An unspecified level restores the pool's default rather than keeping the previous user's
        // level.
        if (_settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
        {
          DB2ConnPool.pdTraceCodePath((uint) 51);
          connection.SetIsolationLevel(_settingsInternal._iIsoLevel, pConn._hDbc);
        }
        else
        {
          DB2ConnPool.pdTraceCodePath((uint) 52);
          connection._current_isolevel = connection._default_isolevel;
        }
        DB2NmpSetiInfo setiInfoStruct = connection._SetiInfoStruct;
        // Client info is sent only when some bit of the mask is set. A null value is sent as a
        // single space. Lengths are in bytes of UTF-16, so a 5-character program name gives
        // PrgNameLen 10.
        if (setiInfoStruct.bitMask > 0U)
        {
          string clientUser = connection._ClientUser == null ? " " : connection._ClientUser;
          string workStation = connection._ClientWorkStation == null ? " " : connection._ClientWorkStation;
          string accountingInfo = connection._ClientAccountingInformation == null ? " " : connection._ClientAccountingInformation;
          string applicationInfo = connection._ClientApplicationInformation == null ? " " : connection._ClientApplicationInformation;
          string programName = connection._ClientProgramName == null ? " " : connection._ClientProgramName;
          string programId = connection._ClientProgramID == null ? " " : connection._ClientProgramID;
          setiInfoStruct.ClientUserLen = clientUser.Length * 2;
          setiInfoStruct.WkstnNameLen = workStation.Length * 2;
          setiInfoStruct.AccStrLen = accountingInfo.Length * 2;
          setiInfoStruct.ApplNameLen = applicationInfo.Length * 2;
          setiInfoStruct.PrgNameLen = programName.Length * 2;
          setiInfoStruct.PrgIdLen = programId.Length * 2;
          DB2NmpSetiInfo* setiInfoPtr = &setiInfoStruct;
          // fixed pins the six strings only for the length of this block, so the pointers stored
          // in the struct are valid just for the native call made inside it.
          fixed (char* pClientUser = clientUser, pWorkStation = workStation, pAccountingInfo = accountingInfo, pApplicationInfo = applicationInfo, pProgramName = programName, pProgramId = programId)
          {
            setiInfoStruct.ClientUser = new IntPtr((void*) pClientUser);
            setiInfoStruct.WkstnName = new IntPtr((void*) pWorkStation);
            setiInfoStruct.AccStr = new IntPtr((void*) pAccountingInfo);
            setiInfoStruct.ApplName = new IntPtr((void*) pApplicationInfo);
            setiInfoStruct.PrgName = new IntPtr((void*) pProgramName);
            setiInfoStruct.PrgId = new IntPtr((void*) pProgramId);
            returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.nmpSetSetiInfo(pConn._hDbc, setiInfoPtr);
          }
          // On failure the connection is closed with _bError set, and then the error is thrown.
          if (returnCode != DB232.RETCODE.SUCCESS)
          {
            Exception ex = DB2Connection.HandleErrorStatic(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode, (DB2Connection) null);
            connection._bError = true;
            connection.Close();
            throw ex;
          }
        }
        returnCode = DB232.RETCODE.SUCCESS;
        try
        {
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 3010, new IntPtr(connection._bRetryParameterBindingOnError ? 1 : 0), -6);
          if (returnCode != DB232.RETCODE.SUCCESS)
            connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
        }
        catch (Exception ex)
        {
          throw ADP.TraceException(ex);
        }
      }
      else
        connection._isConnFromPool = false;
      // With pooling off the wrapper is freed on close. Populator opens keep it so it can join the
      // free list, and _bpqCaptureOn, checked near the end, forces freeing in either case.
      pConn._bFreeOnClose = !DB2ConnPool._bPooling;
      if (connection._bPopulatingPool)
        pConn._bFreeOnClose = false;
      pConn._bReset = _settingsInternal._bReset;
      pConn._iLifetime = _settingsInternal._iLifetime;
      try
      {
        // Attribute 3017 is always set from _bSystemNaming. A failure, whether a return code or an
        // exception from HandleError, surfaces only when system naming was requested.
        returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 3017, new IntPtr(connection._bSystemNaming ? 1 : 0), -6);
        if (connection._bSystemNaming && returnCode != DB232.RETCODE.SUCCESS)
          connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
      }
      catch (Exception ex)
      {
        if (connection._bSystemNaming)
          throw ADP.TraceException(ex);
      }
      // Enlisting stores the transaction id on the wrapper, which later opens match against, and
      // passes the transaction's COM IUnknown to the native handle. The reference from
      // GetIUnknownForObject is released in finally whether or not the call succeeds.
      if (bEnlist)
      {
        DB2ConnPool.pdTraceCodePath((uint) 41);
        pConn._xID = transactionId;
        DB2ConnPool.pdFncData1((uint) 84, (uint) 159, DB2ConnPool.PD_TYPE_STRING, 0U, (object) pConn._xID);
        returnCode = DB232.RETCODE.SUCCESS;
        IntPtr pUnknown = IntPtr.Zero;
        try
        {
          pUnknown = Marshal.GetIUnknownForObject(transaction);
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 1207, pUnknown, 0);
          if (returnCode != DB232.RETCODE.SUCCESS)
            connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
          connection._bIsEnlistedInDTC = true;
        }
        catch (Exception ex)
        {
          throw ADP.TraceException(ex);
        }
        finally
        {
          DB2ConnPool.pdFncData1((uint) 84, (uint) 209, DB2ConnPool.PD_TYPE_SINT, 0U, (object) returnCode);
          if (pUnknown != IntPtr.Zero)
            Marshal.Release(pUnknown);
        }
      }
      else if (bXA && _settingsInternal._bSkipEnlist)
      {
        // An XA connection that skips enlisting sets attribute 2515 to 0 instead.
        returnCode = DB232.RETCODE.SUCCESS;
        try
        {
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 2515, new IntPtr(0), 0);
          if (returnCode != DB232.RETCODE.SUCCESS)
            connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
        }
        catch (Exception ex)
        {
          throw ADP.TraceException(ex);
        }
      }
      // Attribute 2552 is set to 0 only when the pool's server type is known and is not IDS, VM or
      // VSE.
      if (pool.eServerType != DB2ServerTypes.None && pool.eServerType != DB2ServerTypes.DB2_IDS && pool.eServerType != DB2ServerTypes.DB2_VM && pool.eServerType != DB2ServerTypes.DB2_VSE)
      {
        returnCode = DB232.RETCODE.SUCCESS;
        try
        {
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 2552, new IntPtr(0), 0);
          if (returnCode != DB232.RETCODE.SUCCESS)
            connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
        }
        catch (Exception ex)
        {
          throw ADP.TraceException(ex);
        }
      }
      if (DB2ConnPool._bPoolDump)
        DB2ConnPool.DumpPool(this._buffer);
      // When the pool holds fewer connections than its minimum and no populator thread is alive, a
      // new thread runs PopulateThisPool for this pool.
      if (pool._iPoolConns < pool._iMinPoolSize && (pool._populatorThread == null || !pool._populatorThread.IsAlive))
      {
        DB2ConnPool.ThreadedPoolProcessor tpp = new DB2ConnPool.ThreadedPoolProcessor(pool, connection);
        pool._populatorThread = new Thread(new ThreadStart(tpp.PopulateThisPool));
        pool._populatorThread.Start();
      }
      if (_settingsInternal._bpqCaptureOn)
        pConn._bFreeOnClose = true;
      ppConn = (object) pConn;
      DB2ConnPool.pdFncExit1((uint) 84, 0, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pConn._hDbc);
      return pConn._hDbc;
    }

    /// <summary>
    /// Sends the connection's user id, password and trusted URN to the native handle to switch the
    /// end user of a trusted context. The user id and the password as stored in the settings,
    /// before any decryption, are first saved on the wrapper; Open compares them with ppSettings to
    /// decide whether a reused connection needs a switch. Lengths are bytes, two per UTF-16
    /// character. Each failing return code goes to HandleError, and _UserId is updated only at the
    /// end.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe void SwitchUser(
      DB2ConnPool.DB2ConnWrapper pConn,
      DB2Connection conn)
    {
      DB232.RETCODE returnCode = DB232.RETCODE.SUCCESS;
      string connSettingsPwd = conn._connSettings._szPwd;
      pConn._szTCEndUserUID = conn._connSettings.userid;
      pConn._szTCEndUserPwd = connSettingsPwd;
      fixed (char* chPtr = conn._connSettings.userid)
        returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 2562, new IntPtr((void*) chPtr), conn._connSettings.userid.Length * 2);
      if (returnCode != DB232.RETCODE.SUCCESS)
        conn.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
      // A null or empty password is not sent. An encrypted one is decrypted and loses a trailing
      // semicolon, so "secret;" becomes "secret", while a lone ";" is kept.
      if (connSettingsPwd != null && connSettingsPwd.Length > 0)
      {
        if (conn._connSettings._bConnStrPwdEncrypt)
        {
          connSettingsPwd = DB2ConnPool.DecryptString(connSettingsPwd);
          if (connSettingsPwd.EndsWith(";") && connSettingsPwd.Length > 1)
            connSettingsPwd = connSettingsPwd.Substring(0, connSettingsPwd.Length - 1);
        }
        fixed (char* chPtr = connSettingsPwd)
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 2563, new IntPtr((void*) chPtr), connSettingsPwd.Length * 2);
        if (returnCode != DB232.RETCODE.SUCCESS)
          conn.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
      }
      if (conn._connSettings._szTrustedUrn != "")
      {
        fixed (char* chPtr = conn._connSettings._szTrustedUrn)
          returnCode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 2564, new IntPtr((void*) chPtr), conn._connSettings._szTrustedUrn.Length * 2);
        if (returnCode != DB232.RETCODE.SUCCESS)
          conn.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, returnCode);
      }
      conn._UserId = conn._connSettings.userid;
    }

    /// <summary>
    /// Both helpers take the opaque object that Open hands out through ppConn and cast it back to
    /// the wrapper. An object of any other type throws InvalidCastException.
    /// </summary>
    internal static bool IsXAConnection(object pObject)
    {
      return ((DB2ConnPool.DB2ConnWrapper) pObject)._bXA;
    }

    /// <summary>
    /// True only for an XA connection that currently carries a transaction id.
    /// </summary>
    internal static bool IsXa_and_InTrans(object pObject)
    {
      DB2ConnPool.DB2ConnWrapper db2ConnWrapper = (DB2ConnPool.DB2ConnWrapper) pObject;
      return db2ConnWrapper._bXA && db2ConnWrapper._xID != Guid.Empty;
    }

    /// <summary>
    /// Returns the wrapper handed out by Open to the pool or destroys it. Errors from ending the
    /// transaction and from resetting client info are held and thrown only after the pool
    /// bookkeeping is done. A zero handle skips all of that work.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe void Close(object pObject, bool bError, bool bFlushPool)
    {
      DB2ConnPool.DB2ConnWrapper pConn = (DB2ConnPool.DB2ConnWrapper) pObject;
      Exception exception = (Exception) null;
      DB2ConnPool.pdFncEntry((uint) 85);
      DB2ConnPool.pdFncData1((uint) 85, (uint) 10, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pConn._hDbc);
      if (pConn._hDbc != IntPtr.Zero)
      {
        if (DB2ConnPool._bPoolMemDump)
          DB2ConnPool.DumpMemDebugInfo();
        DB2ConnPool.DB2ConnPoolWrapper pPool = pConn._pPool;
        if (pPool != null)
        {
          // With _bRollbackOnDisconnect set, SQLEndTran is called on the handle before the
          // connection is pooled or closed.
          if (pConn._bRollbackOnDisconnect)
          {
            DB2ConnPool.pdFncData1((uint) 85, (uint) 20, DB2ConnPool.PD_TYPE_BOOL, 0U, (object) pConn._bRollbackOnDisconnect);
            DB232.RETCODE retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLEndTran((short) 2, pConn._hDbc, (short) 1);
            if (retcode != DB232.RETCODE.SUCCESS)
              exception = DB2Connection.HandleErrorStatic(pConn._hDbc, DB232.SQL_HANDLE.DBC, retcode, (DB2Connection) null);
          }
          // Client info set by an earlier open is overwritten with single spaces so the next user
          // does not inherit it, and the mask is cleared.
          if (pConn._SetiInfoBitMask > 0)
          {
            string blank = " ";
            DB2NmpSetiInfo setiInfo;
            setiInfo = new DB2NmpSetiInfo();
            setiInfo.bitMask = pConn._SetiInfoBitMask;
            setiInfo.ClientUserLen = blank.Length;
            setiInfo.WkstnNameLen = blank.Length;
            setiInfo.AccStrLen = blank.Length;
            setiInfo.ApplNameLen = blank.Length;
            setiInfo.PrgNameLen = blank.Length;
            setiInfo.PrgIdLen = blank.Length;
            DB2NmpSetiInfo* setiInfoPtr = &setiInfo;
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
            fixed (char* chPtr = blank)
            {
              setiInfo.ClientUser = new IntPtr((void*) chPtr);
              setiInfo.WkstnName = new IntPtr((void*) chPtr);
              setiInfo.AccStr = new IntPtr((void*) chPtr);
              setiInfo.ApplName = new IntPtr((void*) chPtr);
              setiInfo.PrgName = new IntPtr((void*) chPtr);
              setiInfo.PrgId = new IntPtr((void*) chPtr);
              retcode = (DB232.RETCODE) UnsafeNativeMethods.DB232.nmpSetSetiInfo(pConn._hDbc, setiInfoPtr);
            }
            if (retcode != DB232.RETCODE.SUCCESS)
              exception = DB2Connection.HandleErrorStatic(pConn._hDbc, DB232.SQL_HANDLE.DBC, retcode, (DB2Connection) null);
            pConn._SetiInfoBitMask = 0;
          }
          // The pool lock is held from here. Each branch below releases it: directly, before
          // starting the flush thread, or inside RealClose.
          pPool.LockPool();
          if (DB2Trace.IsTraceOn())
          {
            DB2ConnPool.ValidatePool(pPool, 810, 85U);
            DB2ConnPool.pdFncData(85U, (uint) pConn._hDbc.ToInt64());
          }
          // A connection that stays pooled becomes free. Its idle time left is its lifetime, or 60
          // when the lifetime is -1, and it moves to the head so the free connections stay in the
          // first _iFreeConns nodes.
          if (!pConn._bFreeOnClose && !bError && !pConn._bReset)
          {
            pConn._bInuse = false;
            pConn._iCloseTimeLeft = pConn._iLifetime == -1 ? 60 : pConn._iLifetime;
            // A node with no previous node is already the head and stays where it is.
            if (pConn._pPrevConn != null)
            {
              DB2ConnPool.pdFncData2((uint) 85, (uint) 105, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pPool._pFirstConn._hDbc, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pPool._pLastConn._hDbc);
              pConn._pPrevConn._pNextConn = pConn._pNextConn;
              if (pConn._pNextConn != null)
                pConn._pNextConn._pPrevConn = pConn._pPrevConn;
              if (pPool._pLastConn == pConn)
                pPool._pLastConn = pConn._pPrevConn;
              pConn._pNextConn = pPool._pFirstConn;
              pConn._pPrevConn = (DB2ConnPool.DB2ConnWrapper) null;
              pPool._pFirstConn._pPrevConn = pConn;
              pPool._pFirstConn = pConn;
              DB2ConnPool.pdFncData2((uint) 85, (uint) 106, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pPool._pFirstConn._hDbc, DB2ConnPool.PD_TYPE_PTR, 0U, (object) pPool._pLastConn._hDbc);
            }
            ++pPool._iFreeConns;
            // With perf counters on, the global count of pooled connections is raised atomically
            // and the peak is raised when the count passes it.
            if (DB2ConnPool._bPerfCounters)
            {
              Interlocked.Increment(ref DB2ConnPool._iPooledConnections);
              if (DB2ConnPool._iPooledConnections > DB2ConnPool._iPeakPooled)
                DB2ConnPool._iPeakPooled = DB2ConnPool._iPooledConnections;
            }
            if (DB2Trace.IsTraceOn())
              DB2ConnPool.ValidatePool(pPool, 830, 85U);
            pPool.UnlockPool();
          }
          else if (!pConn._bFreeOnClose & bError & bFlushPool)
          {
            // On an error with a flush requested, the closing connection is first counted as free.
            // Then every connection not in use is unlinked and moved to a temporary pool wrapper.
            // The scan restarts at the head after each move because the moved node's links have
            // been rewritten. In-use connections are marked _bFreeOnClose, so their own later
            // Close destroys them.
            pConn._bInuse = false;
            ++pPool._iFreeConns;
            DB2ConnPool.DB2ConnPoolWrapper pConnPTemp = new DB2ConnPool.DB2ConnPoolWrapper(" ", (DB2ConnPool.DB2ConnPoolWrapper) null);
            pConn = pPool._pFirstConn;
            while (pConn != null)
            {
              if (!pConn._bInuse)
              {
                --pPool._iFreeConns;
                --pPool._iPoolConns;
                DB2ConnPool.UnLinkConn(pConn);
                pConn._pPool = pConnPTemp;
                if (pConnPTemp._pLastConn != null)
                  pConnPTemp._pLastConn._pNextConn = pConn;
                pConn._pPrevConn = pConnPTemp._pLastConn;
                pConn._pNextConn = (DB2ConnPool.DB2ConnWrapper) null;
                pConnPTemp._pLastConn = pConn;
                if (pConnPTemp._pFirstConn == null)
                  pConnPTemp._pFirstConn = pConn;
                ++pConnPTemp._iFreeConns;
                ++pConnPTemp._iPoolConns;
                pConn = pPool._pFirstConn;
              }
              else
              {
                pConn._bFreeOnClose = true;
                pConn = pConn._pNextConn;
              }
            }
            // The temporary pool is flushed on a new thread, started only after the pool lock is
            // released, so those native closes do not run under the lock.
            Thread pm = new Thread(new ThreadStart(new DB2ConnPool.ThreadedPoolProcessor(pConnPTemp).FlushThisPool));
            pPool.UnlockPool();
            pm.Start();
          }
          else
            DB2ConnPool.RealClose(pConn, this._buffer);
        }
        else
          DB2ConnPool.RealClose(pConn, this._buffer);
        // Outside process shutdown, log statistics are sent when pushdown is enabled and every
        // connection of the pool is free.
        if (!Environment.HasShutdownStarted && DB2ConnPool._bCscIsPushDownEnabled && pPool._iPoolConns == pPool._iFreeConns)
          DB2CscConnection.SendLogStatistics();
      }
      if (DB2ConnPool._bPoolDump)
        DB2ConnPool.DumpPool(this._buffer);
      // A deferred error from ending the transaction or resetting client info is thrown only now.
      if (exception != null)
        throw exception;
      DB2ConnPool.pdFncExit((uint) 85);
    }

    /// <summary>
    /// Removes a node from its pool's list and moves the head or tail when the node sits at either
    /// end. The node's own links and all counters are left to the caller, and the shown callers
    /// hold the pool lock.
    /// </summary>
    private static void UnLinkConn(DB2ConnPool.DB2ConnWrapper pConn)
    {
      DB2ConnPool.DB2ConnPoolWrapper pPool = pConn._pPool;
      if (pConn._pPrevConn != null)
        pConn._pPrevConn._pNextConn = pConn._pNextConn;
      else
        pPool._pFirstConn = pConn._pNextConn;
      if (pConn._pNextConn != null)
        pConn._pNextConn._pPrevConn = pConn._pPrevConn;
      else
        pPool._pLastConn = pConn._pPrevConn;
    }

    /// <summary>
    /// When the wrapper has a pool, the caller must hold that pool's lock. RealClose unlinks the
    /// node, lowers _iPoolConns and releases the lock, so the native close runs outside it. The
    /// pool dump runs only with a non-null buffer.
    /// </summary>
    private static void RealClose(DB2ConnPool.DB2ConnWrapper pConn, CNativeBuffer buffer)
    {
      DB2ConnPool.DB2ConnPoolWrapper pPool = pConn._pPool;
      DB2ConnPool.pdFncEntry((uint) 109);
      if (pPool != null)
      {
        if (DB2Trace.IsTraceOn())
          DB2ConnPool.ValidatePool(pPool, 710, 109U);
        DB2ConnPool.UnLinkConn(pConn);
        --pPool._iPoolConns;
        if (DB2Trace.IsTraceOn())
          DB2ConnPool.ValidatePool(pPool, 740, 109U);
        pPool.UnlockPool();
      }
      pConn.Close(false);
      if (DB2ConnPool._bPoolDumpReal && buffer != null)
        DB2ConnPool.DumpPool(buffer);
      DB2ConnPool.pdFncExit((uint) 109);
    }

    /// <summary>
    /// Exact string comparison with six keyword constants of LowerCaseKEYWORDS: the password and
    /// pwd forms, the three trusted-context system password forms, and the new password keyword.
    /// </summary>
    internal static bool isPasswordKeyword(string keyname)
    {
      if (keyname == DB2ConnectionString.LowerCaseKEYWORDS.Password || keyname == DB2ConnectionString.LowerCaseKEYWORDS.pwd || keyname == DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword || keyname == DB2ConnectionString.LowerCaseKEYWORDS.tcspwd || keyname == DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password || keyname == DB2ConnectionString.LowerCaseKEYWORDS.NewPWD)
        return true;
      return false;
    }
  }
}
