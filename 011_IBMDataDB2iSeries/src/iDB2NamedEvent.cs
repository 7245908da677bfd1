using System;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Threading;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// Provides support for named events.
  /// </summary>

  internal class iDB2NamedEvent
  {
    private EventWaitHandle m_manualResetEvent;

    internal EventWaitHandle waitHandle
    {
      get { return m_manualResetEvent; }
    }

    internal iDB2NamedEvent()
    {
      if (iDB2Trace.Logging)
      {
        iDB2Trace.Log(this, "Empty constructor not supported.");
      }
      // Only the named constructor produces a usable handle; this one always throws so no instance
      // exists with a null handle.
      throw new System.ArgumentNullException();
    }

    internal iDB2NamedEvent(string eventName)
    {
      // Allow the execution of unmanaged code
      SecurityPermission UnmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
      m_manualResetEvent = null;
      
      // Create a security identifier for the Everyone group.
      SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

      // Translate this well known SID into an account name.
      NTAccount account = sid.Translate(typeof(NTAccount)) as NTAccount;
      string accountname = account.ToString();
      
      try
      {
        UnmanagedCodePermission.Assert();

        bool createdNew;
        EventWaitHandleSecurity secsettings = new EventWaitHandleSecurity();
        // The rule grants full control to the account name translated from the world SID, so
        // processes under any user can open, signal and clear the shared event.
        EventWaitHandleAccessRule accessRule = new EventWaitHandleAccessRule(accountname, EventWaitHandleRights.FullControl, AccessControlType.Allow);
        secsettings.AddAccessRule(accessRule);
        // The event is manual-reset and starts unsignalled, so once Set it stays signalled for
        // every waiter until Reset is called. Opening by name means every process using
        // "CWB_MP_TI_EVENT" shares one kernel object; createdNew is not checked, so an existing
        // event is simply opened.
        m_manualResetEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "CWB_MP_TI_EVENT", out createdNew, secsettings);
      }
      catch
      {
        // The assert must be reverted on failure too, or the elevated permission would stay in
        // force on this frame while the exception propagates.
        CodeAccessPermission.RevertAssert();
        throw;
      }
      CodeAccessPermission.RevertAssert();
    }

    ~iDB2NamedEvent()
    {
      // Allow the execution of unmanaged code
      SecurityPermission UnmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

      try
      {
        UnmanagedCodePermission.Assert();
        // The handle is null if the constructor threw before creating it; the empty catch keeps
        // any such failure from escaping the finalizer.
        m_manualResetEvent.Close();
      }
      catch { }
      CodeAccessPermission.RevertAssert();


    }

    /// <summary>
    /// Signals the event.
    /// </summary>
    /// <returns>
    /// true if the function succeeds.
    /// false if the function fails.
    /// </returns>
    internal bool Set() 
    {
      // Signals every process waiting on the shared named event, not only this one.
      return m_manualResetEvent.Set();
    }

    /// <summary>
    /// Resets by clearing the signal of the event.
    /// </summary>
    /// <returns>
    /// true if the function succeeds.
    /// false if the function fails.
    /// </returns>
    internal bool Reset()
    {
      return m_manualResetEvent.Reset();
    }
  }
}
