/*
 * Batches commands on a shared DB2Connection using its chaining mode. Append claims the connection
 * for one data adapter, starts a chain if none is active and runs each command inside it. Execute
 * ends the chain, keeps any failure from that, reads the records-affected count and releases the
 * adapter's claim. Both hold the connection latch and set _bLockedbyUpdateBatch false while
 * working and true afterwards, while Dispose sets it false. Clear resets only the count, not the
 * chain.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet"]/*' />
  internal sealed class DB2CommandSet
  {
   
    /// <summary>
    /// Copied from the connection's _iRecordsAffected by Execute; zero until Execute has run.
    /// </summary>
    int m_recordsAffected;
    /// <summary>
    /// Set by Execute when EndChain throws and reset to null at the start of each Execute; it is
    /// stored here rather than rethrown.
    /// </summary>
    internal System.Exception _chainException;
    int m_commandCount;
    internal DB2Connection m_conn = null;
    DB2DataAdapter m_da = null;
    
    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.DB2CommandSet"]/*' />
    public DB2CommandSet (DB2Connection conn,DB2DataAdapter da)
    {
      bool bTrace              = DB2Trace.IsTraceOn() ;
      ulong logTime            = 0 ;
      if ( bTrace ) DB2Trace.PDEntry(0x1aa204e3);
      m_conn = conn ;
      m_da = da;
      m_commandCount      = 0 ;
      m_recordsAffected   = 0 ;
      if ( bTrace ) DB2Trace.PDExit(0x1aa204e3, 0, logTime);
    }

    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.Dispose"]/*' />
    public void Dispose()
    {
      bool bTrace              = DB2Trace.IsTraceOn() ;
      ulong logTime            = 0 ;
      if ( bTrace ) DB2Trace.PDEntry(0x1aa204e4);
      m_conn._bLockedbyUpdateBatch = false;
      if ( bTrace ) DB2Trace.PDExit(0x1aa204e4, 0, logTime);
    }

    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.CommandCount"]/*' />
    public int CommandCount 
    { 
      get { return m_commandCount;}
    }

    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.Clear"]/*' />
    public void Clear ()
    {
      bool bTrace              = DB2Trace.IsTraceOn() ;
      ulong logTime            = 0 ;
      if ( bTrace ) DB2Trace.PDEntry(0x1aa204e5);
      m_commandCount = 0;
      if ( bTrace ) DB2Trace.PDExit(0x1aa204e5, 0, logTime);
    }

    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.Append"]/*' />
    public int Append (DB2Command command)
    {
      bool bTrace              = DB2Trace.IsTraceOn() ;
      ulong logTime            = 0 ;
      if ( bTrace ) DB2Trace.PDEntry(0x1aa204e6);
      
      // The latch serializes this call with other users of the connection and is released in the
      // finally block even when ExecuteNonQuery throws.
      m_conn.GetLatch("DB2CommandSet.Append") ;
      try
      {
        // If another adapter already owns the batch, the call fails; if no adapter owns it, this
        // adapter takes it. The claim stays after Append and is cleared only by Execute.
        if ( m_conn.m_updatebatchda != null )
        {
          if ( m_conn.m_updatebatchda != m_da )
            throw ADP.ConnectionBusyWithUpdateBatch("Update");
        }
        else
          m_conn.m_updatebatchda = m_da;

        m_conn._bLockedbyUpdateBatch = false;

        if(m_conn.Chaining == false)
          m_conn.BeginChain();
        // The command runs inside the chain started above, and the count grows only when it
        // returns without throwing.
        command.ExecuteNonQuery();
        m_commandCount++;
      }
      finally
      {
        // Restored on every path, including failures, so the connection stays marked as locked
        // between batch calls.
        m_conn._bLockedbyUpdateBatch = true;
        m_conn.ReleaseLatch("DB2CommandSet.Append") ;
      }

      if ( bTrace ) DB2Trace.PDExit1(0x1aa204e6, 0, logTime, 11, 0, m_commandCount);
      return m_commandCount;
    }


    /// <include file='doc\DB2CommandSet.uex' path='docs/doc[@for="DB2CommandSet.Execute"]/*' />
    public int Execute ()
    {
      bool bTrace              = DB2Trace.IsTraceOn() ;
      ulong logTime            = 0 ;
      if ( bTrace ) DB2Trace.PDEntry(0x1aa204e7);
      bool shouldThrow = false;

      m_conn.GetLatch("DB2CommandSet.Execute") ;

      try
      {
        if ( m_conn.m_updatebatchda != null )
        {
          if ( m_conn.m_updatebatchda != m_da )
            throw ADP.ConnectionBusyWithUpdateBatch("Update");
        }
        else
          m_conn.m_updatebatchda = m_da;

        m_conn._bLockedbyUpdateBatch = false;

        _chainException = null;
        // A failing EndChain is caught so the records-affected count is still read and the cleanup
        // below still runs.
        try
        {
          m_conn.EndChain();
        }
        catch ( System.Exception ex )
        {
          if ( bTrace ) logTime |=  0x200 ;
          // Saves exception in CommandSet
          _chainException = ex;
        }
        // chain exception and DB concurrency issue
        if ((null == _chainException) && (0 < m_conn.m_errors.Count))
        {
          // Only checked when EndChain succeeded, and only the first error is examined; errors
          // with other native codes do not cause a throw here.
          DB2Error err = m_conn.m_errors[0] as DB2Error;
          if (err.NativeError == 100/*rowset not found*/)
          {
            shouldThrow = true;
            if ( bTrace ) logTime |=  0x4000;
          }
        }
        
        m_recordsAffected     = m_conn._iRecordsAffected ;
      }
      finally
      {
        // The claim is released only when this adapter holds it, so a failed busy check leaves the
        // other adapter's claim intact.
        if ( m_conn.m_updatebatchda == m_da )
          m_conn.m_updatebatchda = null;

        m_conn._bLockedbyUpdateBatch = true;

        m_conn.ReleaseLatch("DB2CommandSet.Execute") ;
      }

      if ( bTrace ) DB2Trace.PDExit1(0x1aa204e7, 0, logTime, 11, 0, m_recordsAffected);
      
      // need to throw DBConcurrency exception because this is THE epilogue to the execute batch
      // no need to generate DB2Error and search as we can really only throw the particular exceptions here
      if (shouldThrow)
        throw new DBConcurrencyException(); 

      return m_recordsAffected ;
    }
  }
}
