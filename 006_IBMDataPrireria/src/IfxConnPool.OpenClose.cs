/*
 * Implements the open and close paths of a connection pool that groups native connection handles
 * into per-key pools. The pools form a linked list rooted at _pFirstPool, and each pool keeps a
 * doubly linked list of IfxConnWrapper objects. Open picks or creates a pool while holding the
 * global _mEntirePool mutex, then switches to that pool's own lock. Under it, Open reuses a free
 * wrapper, waits for room, or builds and opens a new wrapper. Trusted-user switching, transaction
 * enlistment and native attributes follow with the pool unlocked. Close returns a wrapper to the
 * head of its list, moves every idle wrapper to a background flush after an error, or disconnects
 * it through RealClose, which unlinks it under the pool lock that the caller already holds.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Data;
using System.Threading;
using System.Data.Common;


namespace IBM.Data.Prireria
{
    public sealed partial class IfxConnPool
    {
        /// <summary>
        /// Returns the native handle of the chosen wrapper and passes the wrapper out through
        /// ppConn. When szConnectionString is null on entry, it and ppSettings are replaced with
        /// processed values by reference. Every lock it takes is released before it returns or
        /// throws on the pool-full, wrapper-construction and native-open failure paths.
        /// </summary>
        internal IntPtr Open(IfxConnection connection, ref string szConnectionString, ref IfxConnSettings ppSettings, ref Object ppConn)
        {
            // iIFXTrace collects one bit per branch taken and is reported by PDExit1 only when
            // tracing was on at entry.
            bool bTrace = IfxTrace.IsTraceOn();
            ulong iIFXTrace = 0;
            if (bTrace) IfxTrace.PDEntry(446824532u);

            IfxConnPoolWrapper pPool = null;
            IfxConnWrapper pConnWrapper = null;
            // Can be swapped for another settings object by ReplaceConnectionStringParms through
            // its ref argument, so later reads go through this local rather than through
            // connection._settingsInternal.
            IfxConnSettingsInternal pInternalSettings = connection._settingsInternal;
            bool bXA = false;
            bool bEnlistInDtcCalled = false;
            bool bConnFound = false;
            Guid xID = Guid.Empty;
            string userIdFromOs = null;
            Object bmITransaction = null;
            Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;


            // Get the processed connection string, if we know one, ie, not called from populating pool.
            // This must happen before we look in pool, because connection string is part of 

            if ((Object)szConnectionString == null)
            {
                // The processed string becomes part of the pool key, and the ref arguments hand
                // back the settings parsed from it for the rest of the method.
                szConnectionString = ReplaceConnectionStringParms(connection, connection.connectionString, ref ppSettings, ref pInternalSettings, connection.Attach);
            }

            // For non-U2 server types, an exception stored during initialization is rethrown on
            // every open. U2 server types go through ProcessInitException instead.
            if (ppSettings._bIsU2ServerType == false)
            {
                if (_mInitException != null)
                {
                    throw _mInitException;
                }
            }
            else
            {
                ProcessInitException();
            }

            // Starts from the configured user id. It is overwritten by the OS identity when the
            // string has no UID, and any domain prefix is stripped below.
            connection._UserId = ppSettings.userid;

            // look in the pool first
            if (connection._bNullConnect == false)
            {
                // Only non-null connects reach transaction detection, so a null connect keeps bXA
                // false and xID empty and always lands in a non-XA pool.
                if (bTrace)
                {
                    iIFXTrace |= 1ul;
                }


                // if not populating pool, get transaction, see if connection supports it. In any
                // case, skip enlistment if we're in managed code already (transaction leak).
                if (connection._bPopulatingPool == false)
                {
                    // Fills bXA, the transaction object and its xID through the ref arguments.
                    // These later choose the XA pool, the reusable wrapper and the enlistment.
                    CheckInTransaction(pInternalSettings, ref bXA, ref bmITransaction, ref xID);
                }
                else
                {
                    // A populating thread inherits XA mode from the connection and sets
                    // _bSkipEnlist to the same value, so pre-created XA connections are opened
                    // without enlisting in any transaction.
                    bXA = connection._bPopulatingXAPool;
                    pInternalSettings._bSkipEnlist = bXA;
                }
            }

            // Held from here until the chosen pool is locked, so two threads opening with the same
            // key cannot both miss the search and create duplicate pools.
            _mEntirePool.WaitOne();

            if (ppSettings._bconStrHasUID == false)
            {

                if (bTrace)
                {
                    iIFXTrace |= 4ul;
                }

                // With no UID in the string, the Windows identity of the current thread becomes
                // part of the pool key. The assert lets the identity lookup proceed under code
                // access security.
                SecurityPermission oSec = new SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
                oSec.Assert();
                userIdFromOs = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.USERID_FROM_OS, userIdFromOs);
                connection._UserId = userIdFromOs;
            }

            if (connection._UserId != null && connection._UserId.LastIndexOf('\\') != -1)
            {
                // Handle userid such as "domain\user" or domain\user
                connection._UserId = connection._UserId.Substring(connection._UserId.LastIndexOf('\\') + 1);
                IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.USERID_EQUALS, connection._UserId);
            }

            for (pPool = _pFirstPool; pPool != null; pPool = pPool._pNextPool)
            {

                IfxTrace.FncDataPW((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.COMPARE_CONSTR, pPool._szConnectionString);
                IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.COMPARE_CONSTR_XA, pPool._bXA);

                // A pool matches on the processed string, the XA flag and the trusted flag. When
                // the string carries no UID, the pool must also have been created from the same OS
                // user name, so OS users never share connections.
                if (pPool._szConnectionString == szConnectionString && pPool._bXA == bXA &&
                    pPool._bTrusted == ppSettings._bTrusted &&
                    (ppSettings._bconStrHasUID == true ||
                    (pPool._bconStrHasUID == false && userIdFromOs == pPool._userIdFromOs))
                    )
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 64ul;
                    }
                    break;
                }
            }

            if (pPool == null)
            {
                // The new pool becomes the head of the pool list at the assignment to _pFirstPool
                // below, and _iPools counts it.
                pPool = new IfxConnPoolWrapper(szConnectionString, _pFirstPool);
                if (bXA)
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 1024ul;
                    }
                    pPool._bXA = true;
                }
                // These key fields are copied from the first opener, and the search loop above
                // compares later openers against them.
                pPool._bconStrHasUID = ppSettings._bconStrHasUID;
                if (pPool._bconStrHasUID == false)
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 4096ul;
                    }
                    pPool._userIdFromOs = userIdFromOs;
                }

                _pFirstPool = pPool;
                _iPools++;

                // The performance counter mirrors _iPools only when counters are enabled.
                if (_bPerfCounters)
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 16384ul;
                    }
                    // Performance counters
                    perfCounterNumberOfPools.RawValue = _iPools;
                }

                pPool._bTrusted = ppSettings._bTrusted;

                IfxTrace.FncDataPW((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.CONSTR, szConnectionString);
            }

            // The pool lock is taken before the global mutex is released, so there is no moment
            // where this thread has found the pool but holds neither lock.
            pPool.LockPool();
            _mEntirePool.ReleaseMutex();

            // -1 means the setting was not given. Any given value overwrites the pool-wide limit,
            // so the most recent opener's Min and Max Pool Size apply to every connection of this
            // pool.
            if (pInternalSettings._iMinPoolSize != -1)
            {
                pPool._iMinPoolSize = pInternalSettings._iMinPoolSize;
            }

            if (pInternalSettings._iMaxPoolSize != -1)
            {
                pPool._iMaxPoolSize = pInternalSettings._iMaxPoolSize;
            }

            // _bPooling is shared by all pools and flips with each opener's Pooling setting,
            // unless _bPoolingDisable has been set.
            if (pInternalSettings._iPooling != -1 && _bPoolingDisable == false)
            {
                _bPooling = pInternalSettings._iPooling == 1;
            }

            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.POOLCONNS_FREECONNS, pPool._iPoolConns, pPool._iFreeConns);

            // A populating thread never reuses a wrapper, because its purpose is to add new
            // physical connections.
            if (connection._bPopulatingPool == false && pPool._iFreeConns > 0)
            {
                if (bTrace)
                {
                    iIFXTrace |= 1048576ul;
                }
                // a connection in pool may be free, find out
                pConnWrapper = pPool._pFirstConn;

                // The XA search first walks the first _iFreeConns wrappers for one already bound
                // to this transaction id, with matching end-user credentials if trusted. Failing
                // that, it takes the first unbound wrapper (empty id). When _bPoolingNoXA is set
                // or nothing matches, bConnFound stays false and a new wrapper is built.
                if (bXA) // XA connection, find a free connection with same XA ID
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 2097152ul;
                    }

                    if (_bPoolingNoXA == false)
                    {
                        if (bTrace)
                        {
                            iIFXTrace |= 4194304ul;
                        }

                        // Checking only the first _iFreeConns wrappers relies on free wrappers
                        // sitting at the front of the list, where Close moves each wrapper it
                        // returns.
                        for (int i = 0; i < pPool._iFreeConns && bConnFound == false; i++)
                        {
                            pConnWrapper.CheckXACallbackFlag();
                            if (pConnWrapper._xID == xID && (ppSettings._bTrusted == false ||
                                (ppSettings._szTrustedUid == pConnWrapper._szTCEndUserUID &&
                                  ppSettings._szTrustedPwd == pConnWrapper._szTCEndUserPwd))
                                )
                                bConnFound = true;
                            else
                            {
                                IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.LOOKING_FOR_PHYS_CONN, pConnWrapper._xID,
                                                       _buffer);
                                pConnWrapper = pConnWrapper._pNextConn;
                            }
                        }

                        // free a not bounded virtual connection and enlist in our branch
                        if (bConnFound == false)
                        {
                            if (bTrace)
                            {
                                iIFXTrace |= 16777216ul;
                            }

                            pConnWrapper = pPool._pFirstConn;
                            for (int i = 0; i < pPool._iFreeConns; i++)
                            {
                                if (pConnWrapper._xID == Guid.Empty)
                                {
                                    bConnFound = true;
                                    break;
                                }
                                pConnWrapper = pConnWrapper._pNextConn;
                            }

                            // An unbound wrapper picked for a real transaction must still be
                            // enlisted, so enlistment is flagged for after the unlock; with an
                            // empty xID nothing is enlisted.
                            if (xID != Guid.Empty)
                                bEnlistInDtcCalled = true;
                        }

                        IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.CALL_ENLISTINDTC, bEnlistInDtcCalled);
                    }
                }
                else
                {
                    // Without XA, the head wrapper is taken directly because free wrappers lead
                    // the list.
                    bConnFound = true;
                }

                if (bConnFound)
                {
                    // Runs while the pool lock is still held, before the wrapper is marked in use.
                    pPool.UpdatePool(pConnWrapper);
                }
            }

            if (bConnFound == false)
            {
                if (bTrace)
                {
                    iIFXTrace |= 1073741824ul;
                }

                // all connections are in use, allocate a new one if possible.
                if (_bPooling && pPool._iMaxPoolSize != 0 && pPool._iPoolConns >= pPool._iMaxPoolSize)
                {
                    // pool is full, sleep first.
                    bool bSleptAlready = false;
                    // The deadline is now plus the connection timeout in seconds. With a timeout
                    // of 15, the loop polls every 100 ms for up to 15 s; with a timeout of 0, the
                    // first check already fails and PoolFull is thrown at once.
                    DateTime dtCurrent = DateTime.Now.AddSeconds(ppSettings._iConnectionTimeout);

                    // On the first pass the lock from above is still held. After a sleep it has
                    // been released and must be retaken, which is why the timeout branch unlocks
                    // only when no sleep has happened yet.
                    do
                    {
                        if (dtCurrent.Subtract(DateTime.Now).TotalMilliseconds <= 0)
                        {
                            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.MAXSIZE_EXCEEDED, pPool._iMaxPoolSize);
                            if (!bSleptAlready)
                                pPool.UnlockPool();
                            throw ADP.PoolFull();
                        }

                        if (bSleptAlready)
                        {
                            // The wait is bounded by the time left. If the lock cannot be had in
                            // time, PoolFull is thrown without unlocking, since the lock is not
                            // held.
                            if (!pPool.LockPool(dtCurrent.Subtract(DateTime.Now)))
                            {
                                throw ADP.PoolFull();
                            }
                        }

                        // Room appears when another thread frees or closes a wrapper. Either way
                        // break leaves the loop with the lock held. If no free wrapper matched,
                        // bConnFound stays false and execution falls through to building a new
                        // wrapper.
                        if ((pPool._iPoolConns < pPool._iMaxPoolSize || pPool._iFreeConns > 0))
                        {
                            if (pPool._iFreeConns > 0)
                            {
                                if (bTrace)
                                {
                                    iIFXTrace |= 33554432ul;
                                }

                                pConnWrapper = pPool._pFirstConn;

                                if (bXA)
                                {
                                    if (bTrace)
                                    {
                                        iIFXTrace |= 67108864ul;
                                    }
                                    if (_bPoolingNoXA == false)
                                    {
                                        if (bTrace)
                                        {
                                            iIFXTrace |= 134217728ul;
                                        }

                                        // Same two-pass XA search as above, repeated now that
                                        // other threads may have freed wrappers.
                                        for (int i = 0; i < pPool._iFreeConns && bConnFound == false; i++)
                                        {
                                            pConnWrapper.CheckXACallbackFlag();
                                            if (pConnWrapper._xID == xID && (ppSettings._bTrusted == false ||
                                                (ppSettings._szTrustedUid == pConnWrapper._szTCEndUserUID &&
                                                  ppSettings._szTrustedPwd == pConnWrapper._szTCEndUserPwd))
                                                )
                                                bConnFound = true;
                                            else
                                            {
                                                IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.LOOKING_FOR_PHYS_CONN, pConnWrapper._xID,
                                                                       _buffer);
                                                pConnWrapper = pConnWrapper._pNextConn;
                                            }
                                        }

                                        // free a not bounded virtual connection and enlist in our branch
                                        if (bConnFound == false)
                                        {
                                            if (bTrace)
                                            {
                                                iIFXTrace |= 268435456ul;
                                            }
                                            pConnWrapper = pPool._pFirstConn;
                                            for (int i = 0; i < pPool._iFreeConns; i++)
                                            {
                                                if (pConnWrapper._xID == Guid.Empty)
                                                {
                                                    bConnFound = true;
                                                    break;
                                                }
                                                pConnWrapper = pConnWrapper._pNextConn;
                                            }

                                            if (xID != Guid.Empty)
                                                bEnlistInDtcCalled = true;
                                        }

                                        IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.CALL_ENLISTINDTC, bEnlistInDtcCalled);
                                    }
                                }
                                else
                                {
                                    bConnFound = true;
                                }

                                if (bConnFound)
                                {
                                    pPool.UpdatePool(pConnWrapper);
                                }
                            }
                            break;
                        }
                        // Unlocks before sleeping so that closing threads can return connections
                        // to this pool.
                        pPool.UnlockPool();
                        bSleptAlready = true;
                        Thread.Sleep(100);  // tunnable
                    } while (true);
                }
            }

            if (bConnFound == false)
            {
                // allocate a new one and put it in pool
                try
                {
                    // The pool lock is still held here, so a failing constructor must release it
                    // before the wrapped exception propagates.
                    pConnWrapper = new IfxConnWrapper(pPool, bXA);
                }
                catch (Exception e)
                {
                    pPool.UnlockPool();
                    throw ADP.TraceException(e);
                }

                if (IfxTrace.IsTraceOn())
                {
                    ValidatePool(pPool, 900, 84);
                }
                // The count is raised before the lock is dropped, which reserves a slot that
                // concurrent openers see against Max Pool Size while this wrapper is still
                // unlinked and connecting.
                pPool._iPoolConns++;

                pPool.UnlockPool();

                try
                {
                    // The physical open runs outside the pool lock so a slow connect does not
                    // block other users of the pool. It may update the connection timeout and
                    // server code page through ref.
                    pConnWrapper.Open(szConnectionString, pInternalSettings._iIsoLevel, ppSettings._iQueryTimeout, connection, ref ppSettings._iConnectionTimeout, ref ppSettings._iServerCP);
                }
                catch (Exception e)
                {
                    // Gives back the slot reserved above when the open fails, under the lock,
                    // before rethrowing.
                    pPool.LockPool();
                    pPool._iPoolConns--;
                    pPool.UnlockPool();
                    throw e;
                }

                // Relocked to link the new wrapper, which stays locked until the connection is
                // marked in use.
                pPool.LockPool();
                if (IfxTrace.IsTraceOn())
                {
                    ValidatePool(pPool, 910, 84);
                }

                // Any new connection must call EnlistInDtc
                // unless it is going to happen later in this method.
                if (bXA && !pInternalSettings._bSkipEnlist)
                    bEnlistInDtcCalled = true;

                // New wrappers are appended at the tail while in use. For example, with A and B in
                // the list and a new C, B's next pointer becomes C, C's previous pointer becomes
                // B, and _pLastConn becomes C. In an empty pool, C becomes both first and last.
                if (pPool._pLastConn != null)
                {
                    pPool._pLastConn._pNextConn = pConnWrapper;
                }

                pConnWrapper._pPrevConn = pPool._pLastConn;
                pConnWrapper._pNextConn = null;
                pPool._pLastConn = pConnWrapper;

                if (pPool._pFirstConn == null)
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 4ul;
                    }
                    pPool._pFirstConn = pConnWrapper;
                }

                if (IfxTrace.IsTraceOn())
                {
                    ValidatePool(pPool, 940, 84);
                }


                if (_bPoolDumpReal)
                {
                    DumpPool(_buffer);
                }
            }


            // Every path reaches here with the pool lock held. The flush path in Close treats a
            // wrapper whose _bInuse is false as idle.
            pConnWrapper._bInuse = true;

            // mark the connection object as opened
            connection._dbcWrapper._isOpen = true;
            // The connection is recorded as open with the wrapper's handle before the user switch
            // or enlistment below, so their failure paths operate on an open connection.
            connection.state = ConnectionState.Open;
            connection._dbcWrapper._pConn = pConnWrapper;
            connection._dbcWrapper._dbc = pConnWrapper._hDbc;

            // unbound the pool mutex before EnlistInTransaction because it may call windows API.
            pPool.UnlockPool();

            // A reused wrapper may carry an isolation level left by its previous user. It is reset
            // to the pool default, or to the level the settings request.
            if (bConnFound == true)
            {
                connection._isConnFromPool = true;
                if (bTrace)
                {
                    iIFXTrace |= 131072ul;
                }

                // for new found connection, we use the pool's default iso level.
                connection._default_isolevel = pPool._default_isolevel;
                if (pInternalSettings._iIsoLevel != IsolationLevel.Unspecified)
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 262144ul;
                    }
                    connection.SetIsolationLevel(pInternalSettings._iIsoLevel, pConnWrapper._hDbc);
                }
                else
                {
                    if (bTrace)
                    {
                        iIFXTrace |= 524288ul;
                    }
                    connection._current_isolevel = connection._default_isolevel;
                }
            }


            // this is internal to pool mgr, parameters in ppSettings can be user's new setting. We have to look
            pConnWrapper._bFreeOnClose = !_bPooling;

            // Wrappers made by the populating thread stay pooled even when pooling is off;
            // otherwise they would be disconnected on their first close.
            if (connection._bPopulatingPool)
            {
                pConnWrapper._bFreeOnClose = false;
            }

            // -1 leaves the idle lifetime to a default that Close applies.
            pConnWrapper._iLifetime = pInternalSettings._iLifetime;

            // If user name was specified, call SwitchUser
            //
            // Skip call if connection is XA,
            // and enlistment is neither pending nor skipped,
            // and the end user credentials are the same prior to COM+ intervention

            if (ppSettings._bTrusted && (bXA == false || bEnlistInDtcCalled == true || pInternalSettings._bSkipEnlist == true ||
                (ppSettings._szTrustedUid != pConnWrapper._szTCEndUserUID || ppSettings._szTrustedPwd != pConnWrapper._szTCEndUserPwd)))
            {
                // On failure, _bError is set and the connection is closed before the original
                // exception is rethrown unchanged.
                try
                {
                    SwitchUser(pConnWrapper, connection);
                }
                catch
                {
                    connection._bError = true;
                    connection.Close();
                    throw;
                }
            }

            // Binding the wrapper's _xID to the transaction lets later opens in the same
            // transaction find this wrapper in the first pass of the XA search.
            if (bEnlistInDtcCalled)
            {
                if (bTrace)
                {
                    iIFXTrace |= 256ul;
                }

                // U2 server types do not take this native enlistment; the else branch throws
                // instead.
                if (connection._connSettings._bIsU2ServerType == false)
                {

                    pConnWrapper._xID = xID;
                    IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.XID, pConnWrapper._xID, _buffer);

                    rc = Ifx32.RETCODE.SUCCESS;
                    IntPtr pUnknown = (IntPtr)0;

                    try
                    {
                        // GetIUnknownForObject adds a COM reference. The finally block releases it
                        // whether or not the native call succeeds.
                        pUnknown = Marshal.GetIUnknownForObject(bmITransaction);

                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConnWrapper._hDbc, 1207, pUnknown, 0);
                        if (rc != Ifx32.RETCODE.SUCCESS)
                            connection.HandleError(pConnWrapper._hDbc, Ifx32.SQL_HANDLE.DBC, rc);

                        connection._bIsEnlistedInDTC = true;
                    }
                    catch (Exception e)
                    {
                        throw ADP.TraceException(e);
                    }
                    finally
                    {
                        IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_OPEN, (int)TRC_PARAMS.CONNPOOL_OPEN.RETCODE_ENLISTINDTC, rc);
                        if (pUnknown != (IntPtr)0)
                        {
                            // Marshal.Release returns the remaining reference count. A negative
                            // count is only logged as a warning, not thrown.
                            int iRefCount = Marshal.Release(pUnknown);
                            if (iRefCount < 0)
                            {
                                string szAppLog = ("ConnPool.Open - Marshal.Release" + "  returned refCount of " + iRefCount.ToString() + " (it must be 0 or greater!) ");
                                IfxConnPool.LogEntry(szAppLog, EventLogEntryType.Warning);
                            }
                        }
                    }
                }
                else
                {
                    // Enlisting against a U2 server type fails with a wrapped exception.
                    Exception e = new Exception("U2 Server does not support Distributed Transaction");
                    throw ADP.TraceException(e);
                }
            }
            else if (bXA && pInternalSettings._bSkipEnlist)
            {
                // For an XA connection whose enlistment is skipped, a native attribute is set
                // instead, but only for non-U2 servers. For U2, rc stays SUCCESS and nothing is
                // called.
                rc = Ifx32.RETCODE.SUCCESS;
                try
                {
                    if (connection._connSettings._bIsU2ServerType == false)
                    {
                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConnWrapper._hDbc, 2515, (IntPtr)0, 0);
                    }

                    if (rc != Ifx32.RETCODE.SUCCESS)
                        connection.HandleError(pConnWrapper._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
                }
                catch (Exception e)
                {
                    throw ADP.TraceException(e);
                }
            }

            // Set the APPLICATION connect attribute. This connect attribute needs to be 
            // set for each physical connection done by the application. For applications 
            // using connection pooling, this connect attribute needs to be after opening the connection.
            //
            // This connect attribute, SQL_ATTR_SET_APPENV_ACCNT_INFO, can cause queries to fail with SQLCODE -659 
            // when connected to IDS 11 servers. To prevent this problem this connect attribute will be disabled
            // for IDS 11 servers.

            if (pPool._szServerType != null && 
                ( !pPool._szServerType.StartsWith("IDS") && 
                !pPool._szServerType.StartsWith("UNIVERSE") && 
                !pPool._szServerType.StartsWith("UNIDATA") &&
                !pPool._szServerType.StartsWith("SQLDS")))
            {
                // Reached only when the pool knows its server type and the type does not start
                // with any of the four listed prefixes. A null type skips the attribute.
                rc = Ifx32.RETCODE.SUCCESS;
                try
                {
                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConnWrapper._hDbc, 2552, (IntPtr)0, 0);
                    if (rc != Ifx32.RETCODE.SUCCESS)
                        connection.HandleError(pConnWrapper._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
                }
                catch (Exception e)
                {
                    throw ADP.TraceException(e);
                }
            }


            if (_bPoolDump)
            {
                DumpPool(_buffer);
            }

            // Starts a populator only if the pool is below its minimum and no earlier populator
            // thread is alive, which keeps at most one running per pool. An open made by the
            // populator itself sees its own thread alive and starts none.
            if (pPool._iPoolConns < pPool._iMinPoolSize && (pPool._populatorThread == null || !pPool._populatorThread.IsAlive))
            {
                // If needed lets construct a threaded processor object and fire - Individual stuff
                ThreadedPoolProcessor m_ThreadedPoolProcessor = new ThreadedPoolProcessor(pPool, connection);
                pPool._populatorThread = new Thread(new ThreadStart(m_ThreadedPoolProcessor.PopulateThisPool));
                pPool._populatorThread.Start();
            }

            // The caller keeps the wrapper, and later hands it back to Close and IsXAConnection.
            ppConn = pConnWrapper;

            if (bTrace)
            {
                IfxTrace.PDExit1(446824532u, 0, iIFXTrace, 1u, 0, pConnWrapper._hDbc);
            }

            return pConnWrapper._hDbc;

        }

        /// <summary>
        /// The argument must be the wrapper that Open passed out; any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        internal static bool IsXAConnection(Object pObject)
        {
            IfxConnWrapper pConnWrapper = (IfxConnWrapper)pObject;
            return pConnWrapper._bXA;
        }

        internal void Close(Object pObject, bool bError, bool bFlushPool)
        {
            // bError marks a failed connection, and bFlushPool asks that, in that case, every idle
            // wrapper of the pool be discarded too.
            IfxConnWrapper pConnWrapper = (IfxConnWrapper)pObject;
            Exception eTmpRC = null;

            IfxTrace.FncEntry((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE);
            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, (int)TRC_PARAMS.CONNPOOL_CLOSE.HDBC, pConnWrapper._hDbc);

            // A wrapper with neither a native handle nor a Uci wrapper has nothing to release, so
            // only the dump and the return trace run.
            if (pConnWrapper._hDbc != (IntPtr)0 || pConnWrapper._mUciConnectionWrapper != null)
            {
                if (_bPoolMemDump)
                {
                    DumpMemDebugInfo();
                }

                IfxConnPoolWrapper pPool = pConnWrapper._pPool;

                if (pPool != null)
                {
                    Ifx32.RETCODE RetCode;

                    //
                    // Should we roll back an uncommitted transaction ?
                    //

                    if (pConnWrapper._bRollbackOnDisconnect)
                    {
                        // Native handles end their transaction through SQLEndTran, and Uci
                        // connections through their own wrapper. A native failure is kept in
                        // eTmpRC so the wrapper is still pooled or closed before the error
                        // surfaces.
                        if (pConnWrapper._mUciConnectionWrapper == null)
                        {
                            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, (int)TRC_PARAMS.CONNPOOL_CLOSE.BOOLROLLBACKONDISCONNECT, pConnWrapper._bRollbackOnDisconnect);

                            RetCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran(2, pConnWrapper._hDbc, 1);
                            if (RetCode != Ifx32.RETCODE.SUCCESS)
                            {
                                eTmpRC = IfxConnection.HandleErrorStatic(pConnWrapper._hDbc, Ifx32.SQL_HANDLE.DBC, RetCode, null);
                            }
                        }
                        else
                        {
                            pConnWrapper._mUciConnectionWrapper.EndTransaction();
                        }
                    }

                    //
                    // Reset client set info settings to defualt for the connection before it
                    // is closed.
                    //
                    if (pConnWrapper._SetiInfoBitMask > 0)
                    {
                        // Each field whose bit is set in the mask is overwritten with a
                        // one-character blank, so the next user of a pooled connection does not
                        // inherit the previous client info.
                        String szBlankSetting = " ";

                        IfxNmpSetiInfo nmpSetInfo;
                        nmpSetInfo = new IfxNmpSetiInfo();
                        nmpSetInfo.bitMask = pConnWrapper._SetiInfoBitMask;
                        nmpSetInfo.ClientUserLen = szBlankSetting.Length;
                        nmpSetInfo.WkstnNameLen = szBlankSetting.Length;
                        nmpSetInfo.AccStrLen = szBlankSetting.Length;
                        nmpSetInfo.ApplNameLen = szBlankSetting.Length;

                        unsafe
                        {
                            // pPointer addresses the local struct itself, so the string pointers
                            // assigned inside the fixed block are seen by the native call. The
                            // character array stays pinned only for that call.
                            IfxNmpSetiInfo* pPointer = &nmpSetInfo;

                            RetCode = Ifx32.RETCODE.SUCCESS;
                            fixed (char* lpBlank = &szBlankSetting.ToCharArray()[0])
                            {
                                nmpSetInfo.ClientUser = (IntPtr)lpBlank;
                                nmpSetInfo.WkstnName = (IntPtr)lpBlank;
                                nmpSetInfo.AccStr = (IntPtr)lpBlank;
                                nmpSetInfo.ApplName = (IntPtr)lpBlank;

                                RetCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.nmpSetSetiInfo(pConnWrapper._hDbc, pPointer);
                            }
                        }

                        if (RetCode != Ifx32.RETCODE.SUCCESS)
                        {
                            eTmpRC = IfxConnection.HandleErrorStatic(pConnWrapper._hDbc, Ifx32.SQL_HANDLE.DBC, RetCode, null);
                        }

                        // Cleared even when the reset failed, so the next close does not retry it.
                        pConnWrapper._SetiInfoBitMask = 0;
                    }

                    // The pool lists and counters change only under this lock. From here every
                    // branch ends with it released, RealClose included.
                    pPool.LockPool();
                    if (IfxTrace.IsTraceOn())
                    {
                        ValidatePool(pPool, 810, 85);
                        IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, pConnWrapper._hDbc.ToInt32());
                    }

                    // Three outcomes: the wrapper is pooled when it is neither free-on-close nor
                    // in error; all idle wrappers are flushed when it is in error with flushing
                    // requested; otherwise it is disconnected.
                    if (!(pConnWrapper._bFreeOnClose || bError == true))
                    {
                        // put connection into pool

                        pConnWrapper._bInuse = false;

                        // The idle countdown starts from the wrapper's lifetime, or from
                        // iDefaultLifetimeXA when the lifetime is -1.
                        if (pConnWrapper._iLifetime != -1)
                        {
                            pConnWrapper._iCloseTimeLeft = pConnWrapper._iLifetime;
                        }
                        else
                        {
                            if (pConnWrapper._bXA)
                            {
                                pConnWrapper._iCloseTimeLeft = iDefaultLifetimeXA;
                            }
                            else
                            {
                                pConnWrapper._iCloseTimeLeft = iDefaultLifetimeXA;
                            }
                        }

                        // move the connection object to the head of the queue if necessary

                        if (pConnWrapper._pPrevConn != null)
                        {
                            // Moves the wrapper to the head so that free wrappers lead the list,
                            // as Open's search expects. For example, closing C in A, B, C gives C,
                            // A, B with _pLastConn set to B. A wrapper with no previous link is
                            // already the head.
                            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, (int)TRC_PARAMS.CONNPOOL_CLOSE.BEFORE_RESORTING_THE_POOL, pPool._pFirstConn._hDbc, pPool._pLastConn._hDbc);
                            pConnWrapper._pPrevConn._pNextConn = pConnWrapper._pNextConn;

                            if (pConnWrapper._pNextConn != null)
                            {
                                pConnWrapper._pNextConn._pPrevConn = pConnWrapper._pPrevConn;
                            }

                            if ((Object)pPool._pLastConn == (Object)pConnWrapper)
                            {
                                pPool._pLastConn = pConnWrapper._pPrevConn;
                            }

                            pConnWrapper._pNextConn = pPool._pFirstConn;
                            pConnWrapper._pPrevConn = null;

                            pPool._pFirstConn._pPrevConn = pConnWrapper;
                            pPool._pFirstConn = pConnWrapper;
                            IfxTrace.FncData((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, (int)TRC_PARAMS.CONNPOOL_CLOSE.AFTER_RESORTING_THE_POOL, pPool._pFirstConn._hDbc, pPool._pLastConn._hDbc);
                        }

                        // Raised after relinking and while still locked, so openers never see a
                        // free count larger than the number of wrappers at the front.
                        pPool._iFreeConns++;

                        if (_bPerfCounters)
                        {
                            // The counter is shared across pools that each have their own lock,
                            // hence the interlocked update. The peak is raised only when exceeded.
                            Interlocked.Increment(ref _iPooledConnections);
                            perfCounterPooledConnections.RawValue = _iPooledConnections;
                            if (_iPooledConnections > _iPeakPooled)
                            {
                                _iPeakPooled = _iPooledConnections;
                                perfCounterMaxPooledConnections.RawValue = _iPeakPooled;
                            }
                        }
                        if (IfxTrace.IsTraceOn())
                        {
                            ValidatePool(pPool, 830, 85);
                        }
                        pPool.UnlockPool();
                    }
                    else if (pConnWrapper._bFreeOnClose == false && bError == true && bFlushPool == true)
                    {
                        // if connection error is true, free all connections for the pool

                        pConnWrapper._bInuse = false;

                        // Counts this wrapper as free so that the decrement made when the loop
                        // moves it out balances.
                        pPool._iFreeConns++;

                        // A detached pool collects the idle wrappers for the background flush, so
                        // the original pool keeps only wrappers that are in use.
                        IfxConnPoolWrapper pTmpPool = new IfxConnPoolWrapper(" ", null);

                        pConnWrapper = pPool._pFirstConn;

                        // After each move, the walk restarts from the head because unlinking
                        // changed the list. For example, A idle, B in use, C idle leaves B in the
                        // pool, moves A and C to the temporary pool, and lowers both of the pool's
                        // counts by two.
                        while (pConnWrapper != null)
                        {
                            if (pConnWrapper._bInuse == false)
                            {
                                pPool._iFreeConns--;
                                pPool._iPoolConns--;
                                UnLinkConn(pConnWrapper);
                                pConnWrapper._pPool = pTmpPool;

                                if (pTmpPool._pLastConn != null)
                                {
                                    pTmpPool._pLastConn._pNextConn = pConnWrapper;
                                }

                                pConnWrapper._pPrevConn = pTmpPool._pLastConn;
                                pConnWrapper._pNextConn = null;
                                pTmpPool._pLastConn = pConnWrapper;

                                if (pTmpPool._pFirstConn == null)
                                {
                                    pTmpPool._pFirstConn = pConnWrapper;
                                }

                                pTmpPool._iFreeConns++;
                                pTmpPool._iPoolConns++;

                                pConnWrapper = pPool._pFirstConn;
                            }
                            else
                            {
                                // Wrappers still in use are marked so that their own later Close
                                // disconnects them instead of pooling them.
                                pConnWrapper._bFreeOnClose = true;
                                pConnWrapper = pConnWrapper._pNextConn;
                            }
                        }

                        // The flush thread is started only after the pool is unlocked, so
                        // disconnecting the idle wrappers never holds this pool's lock.
                        ThreadedPoolProcessor m_ThreadedPoolProcessor =
                            new ThreadedPoolProcessor(pTmpPool);
                        Thread freePoolThread =
                            new Thread(new ThreadStart(m_ThreadedPoolProcessor.FlushThisPool));

                        pPool.UnlockPool();

                        // Wake up flush thread
                        freePoolThread.Start();
                    }
                    else
                    {
                        // Called with the pool lock held; RealClose unlinks the wrapper and
                        // releases the lock.
                        RealClose(pConnWrapper, _buffer);
                    }
                }
                else
                {
                    // alert - connection wrapper has no pool, really disconnect
                    RealClose(pConnWrapper, _buffer);
                }
            }

            if (_bPoolDump)
            {
                DumpPool(_buffer);
            }

            // Errors from the rollback or the info reset surface only after the wrapper has been
            // pooled or closed, and the success trace is skipped.
            if (eTmpRC != null)
                throw eTmpRC;

            IfxTrace.FncRetcode((int)IDX_PARAMS.FUNCID.CONNPOOL_CLOSE, 0);

        } // Close

        // ----
        //
        // UnLinkConn
        // Must be called under lock if the specified wrapper is in a pool.
        // Unlinks the specified wrapper from the pool's free connections.
        //
        // [in]     pConn   The wrapper to unlink
        // ----

        private static void UnLinkConn(IfxConnWrapper pConn)
        {
            IfxConnPoolWrapper pPool = pConn._pPool;
            // Removing the head advances _pFirstConn and removing the tail moves _pLastConn back.
            // The unlinked wrapper's own links are left as they are, and callers overwrite or
            // discard them.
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
        /// When the wrapper has a pool, the caller must hold that pool's lock. It is released here
        /// after unlinking, so the physical disconnect runs unlocked. Without a pool, the wrapper
        /// is only closed.
        /// </summary>
        private static void RealClose(IfxConnWrapper pConn, CNativeBuffer buffer)
        {
            IfxConnPoolWrapper pConnPool = pConn._pPool;

            IfxTrace.FncEntry((int)IDX_PARAMS.FUNCID.CONNPOOL_REALCLOSE);

            if (pConnPool != null)
            {
                if (IfxTrace.IsTraceOn())
                {
                    ValidatePool(pConnPool, 710, 107);
                }

                UnLinkConn(pConn);

                // The wrapper leaves the pool for good, so the total count drops while the free
                // count is left unchanged.
                pConnPool._iPoolConns--;

                if (IfxTrace.IsTraceOn())
                {
                    ValidatePool(pConnPool, 740, 107);
                }

                pConnPool.UnlockPool();
            }

            // Runs after the lock is released, so a slow disconnect does not stall other users of
            // the pool.
            pConn.Close(false);

            // The dump needs a buffer and is skipped when none is passed.
            if (_bPoolDumpReal)
            {
                if (buffer != null)
                {
                    DumpPool(buffer);
                }
            }

            IfxTrace.FncRetcode((int)IDX_PARAMS.FUNCID.CONNPOOL_REALCLOSE, 0);
        }

    } // Class
}
