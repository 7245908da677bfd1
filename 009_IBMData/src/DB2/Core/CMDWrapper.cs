/*
 * Releases the native DB2 statement handles held for a command and unhooks them from a native
 * statement list guarded by a shared lock block, and supplies static trace helpers that forward to
 * DB2Trace. DismissStatement is the single teardown path: a true argument also releases the
 * command's parameters and reader buffer, while the finalizer passes false. Holding a spin flag in
 * the lock block, it frees each handle only if it can atomically clear that handle from its list
 * node, then unlinks both nodes. It then frees the node memory, and frees the lock block itself
 * once the block's reference count drops to zero. Every trace helper builds its id with
 * ECF_ID_PACK.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  internal sealed class CMDWrapper
  {
    /// <summary>
    /// Second native statement handle, freed with SQLFreeHandle next to _stmt and tracked through
    /// its own list node, _pKeyInfoStmtListLink.
    /// </summary>
    internal IntPtr _keyinfostmt;
    /// <summary>
    /// Main native statement handle; DismissStatement frees it and then sets it to IntPtr.Zero.
    /// </summary>
    internal IntPtr _stmt;
    /// <summary>
    /// Monitoring object whose timer is ended with EndTimer(true) and then dropped before _stmt is
    /// freed.
    /// </summary>
    internal DB2CscStmt cscStmt;
    /// <summary>
    /// Native buffer used by the data reader; only released when DismissStatement runs with
    /// disposing true.
    /// </summary>
    internal CNativeBuffer _dataReaderBuf;
    /// <summary>
    /// Native list node for _stmt, read as a backward pointer at offset 0, a forward pointer at
    /// offset 8 and the listed statement handle at offset 16.
    /// </summary>
    internal IntPtr _pStmtListLink;
    internal IntPtr _pKeyInfoStmtListLink;
    /// <summary>
    /// Native lock block shared with other list users: offset 0 holds a reference count, offset 8 a
    /// spin flag taken by swapping 0 to 1, and offset 16 a value that, when non-zero, stops both
    /// the spin and the cleanup.
    /// </summary>
    internal IntPtr m_pListLock;
    internal DB2Connection _connection;
    internal DB2Command _command;
    /// <summary>
    /// When true the finalizer does nothing, leaving all native handles and memory untouched.
    /// </summary>
    internal bool _bThreadAborted;
    /// <summary>
    /// Set at the end of DismissStatement so any later call returns right after its entry trace.
    /// </summary>
    internal bool dismissed;

    internal CMDWrapper()
    {
    }

    /// <summary>
    /// Accessor over m_pListLock; the finally block in DismissStatement reads and clears the field
    /// through it.
    /// </summary>
    public IntPtr _pListLock
    {
      get { return m_pListLock; }
      set { m_pListLock = value; }
    }

    /// <summary>
    /// The finalizer passes false, so managed objects such as the parameter collection, which may
    /// already be finalized, are not touched. An ObjectDisposedException from the teardown is
    /// swallowed because an exception escaping a finalizer would end the process.
    /// </summary>
    ~CMDWrapper()
    {
      if (!_bThreadAborted)
      {
        try
        {
          DismissStatement(false);
        }
        catch (ObjectDisposedException)
        {
        }
      }
    }

    /////////////////////////////////////////////////////////////////////
    // METHOD:  DismissStatement
    /////////////////////////////////////////////////////////////////////
    [System.Security.SecuritySafeCritical]
    internal void DismissStatement(bool disposing)
    {
      // Traces the entry together with the disposing flag before the early return, so repeat calls
      // still show up in the trace.
      pdFncEntry1(1157u, PD_TYPE_BOOL, 0, disposing);

      if (dismissed)
      {
        return;
      }

      // Managed members are released only on the disposing path; on the finalizer path they are
      // left to the garbage collector.
      if (disposing)
      {
        DB2ParameterCollection paramCollection = _command.Parameters;
        if (paramCollection != null)
        {
          paramCollection.Dispose();
        }
        if (_dataReaderBuf != null)
        {
          _dataReaderBuf.Dispose();
          _dataReaderBuf = null;
        }
      }

      // Records whether this call holds the spin flag at offset 8, so the finally block releases
      // it only when the success path did not already do so.
      bool exitCritFlag = false;

      // With no list node or no lock block there is nothing to unlink or release, so only the
      // dismissed flag is set.
      if ((IntPtr.Zero != _pStmtListLink) && (IntPtr.Zero != m_pListLock))
      {
        try
        {
          pdFncData1(1157u, 21, PD_TYPE_PTR, 0, _pStmtListLink);
          // During runtime shutdown all handle and list work is skipped, but the finally block
          // still runs and still decrements the reference count.
          if (!Environment.HasShutdownStarted)
          {
            // Spins until either the compare-exchange moves the flag at offset 8 from 0 to 1,
            // which takes the lock, or offset 16 turns non-zero, which leaves the loop without the
            // lock.
            while (IntPtr.Zero == Marshal.ReadIntPtr(m_pListLock, 16))
            {
              if (IntPtr.Zero == SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(m_pListLock, 8),
                                                                             (IntPtr)1,
                                                                             IntPtr.Zero))
              {
                // Mutex is locked
                exitCritFlag = true;
                break;
              }
            }

            // Rechecked so that a loop exit caused by offset 16 turning non-zero skips all
            // cleanup.
            if (IntPtr.Zero == Marshal.ReadIntPtr(m_pListLock, 16))
            {
              if (IntPtr.Zero != _stmt)
              {
                pdFncData1(1157u, 22, PD_TYPE_PTR, 0, _stmt);

                // The handle stored in the node at offset 16 is claimed by a compare-exchange that
                // swaps it to zero. The exchange returns the old value, so a non-zero result means
                // this call cleared it, and no other party clearing the same node will free the
                // handle again.
                IntPtr pSLPERelease = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pStmtListLink, 16));
                if (IntPtr.Zero != pSLPERelease)
                {
                  pdFncData1(1157u, 23, PD_TYPE_PTR, 0, pSLPERelease);
                  pSLPERelease = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pStmtListLink, 16),
                                                                              IntPtr.Zero,
                                                                              pSLPERelease);
                  if (IntPtr.Zero != pSLPERelease)
                  {
                    pdFncData1(1157u, 24, PD_TYPE_PTR, 0, pSLPERelease);

                    // A mismatch is only reported: the exception is created and passed to
                    // ADP.TraceException, not thrown here, and _stmt is still freed below.
                    if ((IntPtr)_stmt != pSLPERelease)
                    {
                      ADP.TraceException(new Exception("Statement handle does not match handle in list of statement handles1"));
                    }

                    // Errors from ending the monitoring timer are traced and swallowed so they
                    // cannot stop SQLFreeHandle from running.
                    try
                    {
                      if (cscStmt != null)
                        cscStmt.EndTimer(true); // Disable tmpCscStmt and leave it to be GCed
                      cscStmt = null;
                    }
                    catch (Exception ex)
                    {
                      pdFncData1(1157u, 51, PD_TYPE_STRING, 0, "Monitoring exception");
                      ADP.TraceException(ex);
                    }

                    // Free the statement handle.
                    UnsafeNativeMethods.DB232.SQLFreeHandle((short)DB232.SQL_HANDLE.STMT, _stmt);
                  } // if (IntPtr.Zero != pSLPERelease)
                } // if (IntPtr.Zero != pSLPERelease)

                // Cleared even when the node slot was already empty, because in that case another
                // party claimed the handle, and this wrapper must not reuse it.
                _stmt = IntPtr.Zero;
              } // if (IntPtr.Zero != _stmt)

              if (IntPtr.Zero != _keyinfostmt)
              {
                pdFncData1(1157u, 32, PD_TYPE_PTR, 0, _keyinfostmt);

                // Same claim-by-compare-exchange pattern as for _stmt, applied to the key-info
                // node's slot at offset 16.
                IntPtr pSLPEKeyInfoRelease = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pKeyInfoStmtListLink, 16));
                if (IntPtr.Zero != pSLPEKeyInfoRelease)
                {
                  pdFncData1(1157u, 33, PD_TYPE_PTR, 0, _keyinfostmt);
                  pSLPEKeyInfoRelease = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pKeyInfoStmtListLink, 16),
                                                                                     IntPtr.Zero,
                                                                                     pSLPEKeyInfoRelease);
                  if (IntPtr.Zero != pSLPEKeyInfoRelease)
                  {
                    pdFncData1(1157u, 34, PD_TYPE_PTR, 0, _keyinfostmt);
                    if (_keyinfostmt != pSLPEKeyInfoRelease)
                    {
                      ADP.TraceException(new Exception("Statement handle does not match handle in list of statement handles2"));
                    }

                    // Free the statement handle
                    UnsafeNativeMethods.DB232.SQLFreeHandle((short)DB232.SQL_HANDLE.STMT, _keyinfostmt);
                  } // if (IntPtr.Zero != pSLPEKeyInfoRelease)
                } // if (IntPtr.Zero != pSLPEKeyInfoRelease)

                _keyinfostmt = IntPtr.Zero;
              } // if (IntPtr.Zero != _keyinfostmt)

              pdFncData(1157u, 60);

              // Unlinks the node from a doubly linked list: the previous node's forward pointer
              // (offset 8) and the next node's backward pointer (offset 0) are made to skip this
              // node, and null ends are left alone.
              if (_pStmtListLink != IntPtr.Zero)
              {
                // Destroy the Statement list link
                IntPtr pSLPEBackward = Marshal.ReadIntPtr(_pStmtListLink, 0);
                IntPtr pSLPEForward = Marshal.ReadIntPtr(_pStmtListLink, 8);
                if (pSLPEBackward != IntPtr.Zero)
                {
                  Marshal.WriteIntPtr(pSLPEBackward, 8, pSLPEForward);
                }
                if (pSLPEForward != IntPtr.Zero)
                {
                  Marshal.WriteIntPtr(pSLPEForward, 0, pSLPEBackward);
                }
              } // if (_pStmtListLink != IntPtr.Zero)

              if (_pKeyInfoStmtListLink != IntPtr.Zero)
              {
                // Destroy the Key Info Statement list link
                IntPtr pSLPEKeyInfoBackward = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 0);
                IntPtr pSLPEKeyInfoForward = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 8);
                if (pSLPEKeyInfoBackward != IntPtr.Zero)
                {
                  Marshal.WriteIntPtr(pSLPEKeyInfoBackward, 8, pSLPEKeyInfoForward);
                }
                if (pSLPEKeyInfoForward != IntPtr.Zero)
                {
                  Marshal.WriteIntPtr(pSLPEKeyInfoForward, 0, pSLPEKeyInfoBackward);
                }
              } // if (_pKeyInfoStmtListLink != IntPtr.Zero)

              // Release critical section
              Marshal.WriteIntPtr(m_pListLock, 8, IntPtr.Zero);
              // The flag at offset 8 was just cleared, so the finally block must not clear it
              // again.
              exitCritFlag = false;

              // Node memory goes back to the pool only while the pool handle is non-zero; in every
              // case the field ends as zero, so a second free cannot happen.
              if (IntPtr.Zero != _pStmtListLink)
              {
                if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)
                {
                  pdTraceCodePath(1u);
                  try
                  {
                    // The field is cleared before nmpFreeMem runs, so it no longer points at the
                    // block even if the free throws.
                    IntPtr tmp4CPCmdWrapper = _pStmtListLink;
                    _pStmtListLink = IntPtr.Zero;

                    UnsafeNativeMethods.DB232.nmpFreeMem(tmp4CPCmdWrapper, "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2.Core\\nmpCommand.cs",
                                                         6014u);
                  }
                  catch (Exception e)
                  {
                    // EnvMemPool has probably already been shutdown
                    string traceMessage = "nmpFreeMem trapped freeing pStmtListLink in DismissStatement";
                    // Pool errors during shutdown are expected and dropped; at other times they go
                    // to HandleUnknownErrors.
                    if (!Environment.HasShutdownStarted)
                    {
                      DB2ConnPool.HandleUnknownErrors(traceMessage, e, true);
                    }
                  } // catch
                } // if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)

                _pStmtListLink = IntPtr.Zero;
              } // if (IntPtr.Zero != _pStmtListLink)


              // Mirrors the _pStmtListLink release for the key-info node.
              if (IntPtr.Zero != _pKeyInfoStmtListLink)
              {
                if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)
                {
                  pdTraceCodePath(6u);
                  try
                  {
                    IntPtr tmp4CPCmdWrapperInfo = _pKeyInfoStmtListLink;
                    _pKeyInfoStmtListLink = IntPtr.Zero;
                    UnsafeNativeMethods.DB232.nmpFreeMem(tmp4CPCmdWrapperInfo, "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2.Core\\nmpCommand.cs",
                                                         6037u);
                  }
                  catch (Exception e)
                  {
                    // EnvMemPool has probably already been shutdown
                    string traceMessage = "nmpFreeMem trapped freeing pKeyInfoStmtListLink in DismissStatement";
                    if (!Environment.HasShutdownStarted)
                    {
                      DB2ConnPool.HandleUnknownErrors(traceMessage, e, true);
                    }
                  } // catch
                } // if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)

                _pKeyInfoStmtListLink = IntPtr.Zero;
              } // if (IntPtr.Zero != _pKeyInfoStmtListLink)
            } // if (IntPtr.Zero == Marshal.ReadIntPtr(m_pListLock, 16))
          } // if (!Environment.HasShutdownStarted)
        }
        finally
        {
          pdFncData(1157u, 90);
          // Set only when the spin took the lock but the success path did not reach its own
          // release, so the flag is never left held on an early exit or an exception.
          if (exitCritFlag)
          {
            // Release critical section
            Marshal.WriteIntPtr(m_pListLock, 8, IntPtr.Zero);
          }

          // Every wrapper sharing the lock block decrements its count; the caller that brings it
          // to zero frees the block. For example, with two wrappers the count goes 2 to 1 and then
          // 1 to 0, and only the second call frees it.
          if (0 == SafeNativeMethods.InterlockedDecrement(ADP.IntPtrOffset(m_pListLock, 0)))
          {
            if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)
            {
              pdTraceCodePath(10u);
              try
              {
                // As with the list nodes, the field is cleared before the free, and cleared again
                // after it whatever the outcome.
                IntPtr tmpPListLock = _pListLock;
                _pListLock = IntPtr.Zero;
                UnsafeNativeMethods.DB232.nmpFreeMem(tmpPListLock, "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2.Core\\nmpCommand.cs",
                                                     6111u);
              }
              catch (Exception e)
              {
                // EnvMemPool has probably already been shutdown
                string traceMessage = "nmpFreeMem trapped freeing pListLock in DismissStatement";
                if (!Environment.HasShutdownStarted)
                {
                  DB2ConnPool.HandleUnknownErrors(traceMessage, e, true);
                }
              } // catch
            } // if (IntPtr.Zero != DB2ConnPool._hEnvMemPool)

            _pListLock = IntPtr.Zero;
          }
        }
      }

      // Not reached if an exception escapes the try/finally above, so a later call would retry the
      // teardown.
      dismissed = true;

      pdFncExit(1157u);

      // Keeps this object reachable until the native work is done, so the finalizer cannot run
      // while DismissStatement is still using the handles.
      GC.KeepAlive(this);
    }

    /////////////////////////////////////////////////////////////////////
    // Trace probes
    /////////////////////////////////////////////////////////////////////

    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;

    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;

    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923u;

    /// <summary>
    /// Packs the function number into bits 0 to 15, the category from bit 16, the component from
    /// bit 19 and the product from bit 27. For example, NMP_FNC_ID(1157) gives 1157 + (2&lt;&lt;16
    /// = 131072) + (84&lt;&lt;19 = 44040192) + (3&lt;&lt;27 = 402653184) = 446825605.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) { return (func | (cat << 16) | (comp << 19) | (prod << 27)); }
    /// <summary>
    /// Differs from NMP_FNC_ID only in category, 3 instead of 2, so the same function number yields
    /// an id 65536 higher, for example 446891141 for 1157.
    /// </summary>
    internal static uint NMP_API_ID(uint fnc) { return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc)); }
    internal static uint NMP_FNC_ID(uint fnc) { return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc)); }

    /// <summary>
    /// The pdApi helpers tag ids with the external-API category; the pdFnc helpers below use the
    /// internal category and otherwise forward the same arguments.
    /// </summary>
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    internal static void pdApiEntry1(uint fnc, uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }
    internal static void pdApiEntry2(uint fnc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiEntry3(uint fnc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiEntry4(uint fnc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5(uint fnc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4, uint t5, Int32 s5, Object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7(uint fnc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4, uint t5, Int32 s5, Object d5, uint t6, Int32 s6, Object d6, uint t7, Int32 s7, Object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }
    /// <summary>
    /// Each exit helper passes a zero value for the extra ulong argument of DB2Trace.PDExit.
    /// </summary>
    internal static void pdApiExit(uint fnc)
    {
      ulong t = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, t);
    }
    /// <summary>
    /// Same as pdApiExit but forwards the given return code instead of 0.
    /// </summary>
    internal static void pdApiExitRC(uint fnc, Int32 rc)
    {
      ulong t = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, t);
    }
    internal static void pdApiExit1(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1)
    {
      ulong t = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, t, t1, s1, d1);
    }
    internal static void pdApiExit2(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2)
    {
      ulong t = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, t, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiExit3(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3)
    {
      ulong t = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, t, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Emits a probe point with no caller data, passing only a string-typed payload.
    /// </summary>
    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
    }
    internal static void pdApiData1(uint fnc, uint probe, uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdApiData2(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiData3(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                    uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1(uint fnc, uint t1, Int32 s1, Object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2(uint fnc, uint t1, Int32 s1, Object oData1, uint t2, Int32 s2, Object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3(uint fnc, uint t1, Int32 s1, Object oData1, uint t2, Int32 s2, Object oData2, uint t3, Int32 s3, Object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4(uint fnc, uint t1, Int32 s1, Object oData1, uint t2, Int32 s2, Object oData2, uint t3, Int32 s3, Object oData3,
                                     uint t4, Int32 s4, Object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5(uint fnc, uint t1, Int32 s1, Object oData1, uint t2, Int32 s2, Object oData2, uint t3, Int32 s3, Object oData3,
                                     uint t4, Int32 s4, Object oData4, uint t5, Int32 s5, Object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    internal static void pdFncExit(uint fnc)
    {
      ulong t = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, t);
    }
    internal static void pdFncExitRC(uint fnc, Int32 rc)
    {
      ulong t = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, t);
    }
    internal static void pdFncExit1(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1)
    {
      ulong t = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, t, t1, s1, d1);
    }
    internal static void pdFncExit2(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2)
    {
      ulong t = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, t, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncExit3(uint fnc, Int32 rc, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3)
    {
      ulong t = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, t, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Marks a probe point with a fixed text payload; DismissStatement uses it where no value is
    /// worth recording.
    /// </summary>
    internal static void pdFncData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    internal static void pdFncData1(uint fnc, uint probe, uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdFncData2(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncData3(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                    uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5(uint fnc, uint probe, uint t1, Int32 s1, Object d1, uint t2, Int32 s2, Object d2, uint t3, Int32 s3, Object d3,
                                    uint t4, Int32 s4, Object d4, uint t5, Int32 s5, Object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    /// <summary>
    /// Builds its id with NMP_API_ID, unlike the other pdFnc helpers.
    /// </summary>
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    // trace codepath
    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }
}
