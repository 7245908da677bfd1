using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Batches update commands of a data adapter on chained connections.
  /// </summary>
  internal sealed class DB2CommandSet
  {
    #region Trace codes
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
    #endregion
    // A reference to a connection
    internal DB2Connection m_conn;
    /// <summary>
    /// Every distinct connection that received a command is kept here, so that Execute can end the
    /// chain on each one and Dispose can reset each one's batch state.
    /// </summary>
    internal List<DB2Connection> m_connList;
    DB2DataAdapter m_da;
    int m_recordsAffected;
    int m_commandCount;
    /// <summary>
    /// Once a chain end fails, the exception is stored here until the next Execute. Every later
    /// EndChain call in the same Execute then skips the concurrency checks.
    /// </summary>
    internal Exception _chainException = null;

    /// <summary>
    /// Construct a new CommandSet
    /// </summary>
    public DB2CommandSet(DB2DataAdapter da)
    {
      // Function ids passed to the trace helpers are wrapped by NMP_FNC_ID, so the same numeric id
      // is used for both the entry and the exit of one method.
      pdFncEntry(1258u);
      m_da = da;
      m_commandCount = 0;
      m_recordsAffected = 0;
      pdFncExit(1258u);
    }

    /// <summary>
    /// Release unmanaged resources
    /// </summary>
    public void Dispose()
    {
      // Clear the update batch state of all connections used in this command batch
      pdFncEntry(1259u);
      // Dispose is safe to call when nothing was ever appended, because the list is only created
      // by the first Append.
      if (m_connList != null)
      {
        for (int i = 0; i < m_connList.Count; i++)
        {
          DB2Connection conn = m_connList[i];
          if (conn != null)
          {
            // Clearing the lock flag lets the connection be reset or reused by other work again. A
            // connection left locked stays claimed by this batch.
            conn._bLockedbyUpdateBatch = false;
            conn._iBatchStatements = 0;
          }
        }
      }
      // Dropping the list means a second Dispose does nothing, and a later Execute without a new
      // Append fails on the null list.
      m_connList = null;
      pdFncExit(1259u);
    }


    /// <summary>
    /// Returns the number of commands in the set
    /// </summary>
    public int CommandCount
    {
      get { return m_commandCount; }
    }

    /// <summary>
    /// Clear command set
    /// </summary>
    public void Clear()
    {
      pdFncEntry(1260u);
      // Only the command count is reset. Connections stay in the list and their chains and batch
      // statement counts are left as they are, so a later Execute still ends them.
      m_commandCount = 0;
      pdFncExit(1260u);
    }

    /// <summary>
    /// Append a new command to the execution list
    /// </summary>
    public int Append(DB2Command command)
    {
      pdFncEntry(1261u);

      // save the connection..
      m_conn = command.Connection;

      // m_conn may have changed... 
      // add to the list.
      if (m_connList == null)
      {
        m_connList = new List<DB2Connection>();
      }


      // protect the driver data for this part
      m_conn.GetLatch("DB2CommandSet.Append");

      // The latch serialises access to the connection's batch fields, so the ownership check and
      // the claim below happen as one step.
      try
      {

        // if we currently have an in progress update batch - deal with it here
        if (m_conn.m_updatebatchda != null)
        {
          // A connection can belong to only one adapter's update batch at a time. A second adapter
          // is rejected instead of having its commands mixed into a foreign chain.
          if (m_conn.m_updatebatchda != m_da)
            throw ADP.ConnectionBusyWithUpdateBatch("Update");
        }
        else
        {
          // A chain the user started on their own cannot be taken over by the update batch. The
          // check applies only when this adapter first claims the connection, because later
          // appends find the chain started by this batch.
          if (m_conn._bChainStarted)
            throw ADP.UpdateNotSupportedWhenChainingOn();
          m_conn.m_updatebatchda = m_da;
        }

        // A connection is added only once, however many commands use it, so each chain is ended only
        // once.
        if (!m_connList.Contains(m_conn))
        {
          m_connList.Add(m_conn);
        }

        // unlock the connection from possibly being reset by the call to ExecuteNonQuery()
        m_conn._bLockedbyUpdateBatch = false;

        // The chain is started only once per connection, on the first append. Later commands join
        // the open chain, and ExecuteNonQuery defers their execution until EndChain.
        if (!m_conn.Chaining)
        {
          m_conn.BeginChain();
        }

        // execute the SQL, and let chain take care of pending execution...
        command.ExecuteNonQuery();

        // The per-connection count is the number of rows expected. EndChain compares it with the
        // rows actually affected, for example 3 appended updates that touch only 2 rows.
        m_commandCount++;
        // increment the batch statements count
        m_conn._iBatchStatements++;
      }
      finally
      {
        // The lock flag is set back even when ExecuteNonQuery throws, so a failed append still
        // leaves the connection protected from reset while the batch is pending.
        m_conn._bLockedbyUpdateBatch = true;
        m_conn.ReleaseLatch("DB2CommandSet.Append");
      }

      // The running count is returned after each append, so the caller sees 1, 2, 3 and so on as
      // commands are added.
      pdFncExit1(1261u, 0, PD_TYPE_SINT, 0, m_commandCount);
      return m_commandCount;
    }

    /// <summary>
    /// Execute the command set
    /// </summary>
    public int Execute()
    {
      pdFncEntry(1262u);
      // ensure we clear counter..
      m_recordsAffected = 0;
      _chainException = null;

      // The loop needs at least one prior Append, since m_connList is null until then.
      try
      {
        // Connections are ended in list order, and rows are summed across them. If one connection
        // raises a concurrency exception, later connections keep their chains open and the total
        // is not returned.
        for (int i = 0; i < m_connList.Count; i++)
        {
          if (m_connList[i] != null && m_connList[i]._bChainStarted)
          {
            m_recordsAffected += EndChain(m_connList[i]);
          }
        }

        // The select command is only checked and traced here. An open chain on its connection is
        // reported but neither ended nor counted.
        if (m_da.cmdSelect != null
          && m_da.cmdSelect._connection != null
          && m_da.cmdSelect._connection._bChainStarted)
        {
          ADP.TraceException(new Exception("SELECT command has chain started"));
        }
      }
      finally
      {
        pdFncExit1(1262u, 0, PD_TYPE_SINT, 0, m_recordsAffected);
      }
      return m_recordsAffected;
    }

    /// <summary>
    /// Ends the chain on one connection and returns the rows it affected. Either error status 100
    /// on the first error, or fewer rows affected than batched statements, raises
    /// DBConcurrencyException, and only after the connection has been released.
    /// </summary>
    private int EndChain(DB2Connection conn)
    {
      pdFncEntry(1475u);
      bool dbConcurrencyExceptionThrown = false;
      int num = 0;

      // A connection whose chain was never started, or has already been ended, gives 0 rows with
      // no checks.
      if (conn._bChainStarted)
      {
        try
        {
          conn.GetLatch("DB2CommandSet.Execute");

          // Same ownership rule as in Append. If the adapter claim was lost, this adapter takes
          // the connection back before ending the chain.
          if (conn.m_updatebatchda != null)
          {
            if (conn.m_updatebatchda != m_da)
              throw ADP.ConnectionBusyWithUpdateBatch("Update");
          }
          else
          {
            conn.m_updatebatchda = m_da;
          }

          // unlock the connection from possibly being reset by the call to EndChain()
          conn._bLockedbyUpdateBatch = false;

          // A failure from the chain end is kept, not rethrown, so the cleanup below always runs
          // and the row count is still read.
          try
          {
            conn.EndChain();
          }
          catch (Exception e)
          {
            pdTraceCodePath(10);
            _chainException = e;
          }

          if (_chainException == null)
          {
            // Native error 100 on the first error counts as a concurrency conflict, even when the
            // row totals would match.
            if (conn.m_errors.Count > 0 && conn.m_errors[0].NativeError == 100)
            {
              dbConcurrencyExceptionThrown = true;
              pdTraceCodePath(15);
            }

            if (!dbConcurrencyExceptionThrown)
            {
              // Fewer rows affected than statements batched means at least one update matched no
              // row. For example, 5 statements that affect 4 rows raise the exception.
              if (conn._iRecordsAffected < conn._iBatchStatements)
              {
                dbConcurrencyExceptionThrown = true;
                pdTraceCodePath(16);
              }
            }
          }
        }
        finally
        {
          // The claim is cleared only when it still belongs to this adapter, so another adapter's
          // claim is never wiped.
          if (conn.m_updatebatchda == m_da)
          {
            conn.m_updatebatchda = null;
          }
          // After the chain ends, the connection is locked again and its expected-row count is
          // zeroed for the next batch.
          conn._bLockedbyUpdateBatch = true;
          // Reset updatebatch statements count
          conn._iBatchStatements = 0;
          conn.ReleaseLatch("DB2CommandSet.Execute");
        }

        // save it, we need to reset the connection before 
        // raising errors..
        num = conn._iRecordsAffected;
      }

      // The exception is thrown only here, after the latch is released and the batch state is
      // reset, so the connection is usable when the caller handles it.
      if (dbConcurrencyExceptionThrown)
      {
        throw new System.Data.DBConcurrencyException();
      }

      pdFncExit(1475u);
      return num;
    }

    #region Trace api functions
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      // Packs the ids into one word: function in the low 16 bits, category from bit 16, component
      // from bit 19 and product from bit 27. For example, product 3, component 84, category 2 and
      // function 1258 give (3<<27)|(84<<19)|(2<<16)|1258.
      return (func | cat << (int)ECF_ID_CAT_SHIFT | comp << (int)ECF_ID_COMP_SHIFT | prod << (int)ECF_ID_PROD_SHIFT);
    }

    /// <summary>
    /// Encoding macro for Data Provider for .NET API pdTrace entry/exit statements
    /// </summary>
    /// <param name="fnc">Id for function e.g. DB2Connection.Open</param>
    internal static uint NMP_API_ID(uint fnc)
    {
      // External API ids differ from internal ones only in the category field, which is 3 here and
      // 2 for internal.
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Encoding macro for Data Provider for .NET Internal API pdTrace entry/exit statements
    /// </summary>
    /// <param name="fnc">Id for function e.g. DB2Connection.Open</param>
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// API entry trace point
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    /// <summary>
    /// API entry trace point with one label area pair
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of single dataitem</param>
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }
    /// <summary>
    /// API entry trace point with two traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }
    /// <summary>
    /// API entry trace point with three traceable area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// API entry trace point with four label area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type for second data item</param>
    /// <param name="s2">Size of memory area in second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type for third data item</param>
    /// <param name="s3">Size of memory area in third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    /// <summary>
    /// API entry trace point with five traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="t1">1st data structure type</param>
    /// <param name="s1">1st data structure size</param>
    /// <param name="d1">1st Data</param>
    /// <param name="t2">2nd data structure type</param>
    /// <param name="s2">2nd data structure size</param>
    /// <param name="d2">2nd Data</param>
    /// <param name="t3">3rd data structure type</param>
    /// <param name="s3">3rd data structure size</param>
    /// <param name="d3">3rd Data</param>
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    /// <summary>
    /// API entry trace point with seven traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="t1">1st data structure type</param>
    /// <param name="s1">1st data structure size</param>
    /// <param name="d1">1st Data</param>
    /// <param name="t2">2nd data structure type</param>
    /// <param name="s2">2nd data structure size</param>
    /// <param name="d2">2nd Data</param>
    /// <param name="t3">3rd data structure type</param>
    /// <param name="s3">3rd data structure size</param>
    /// <param name="d3">3rd Data</param>
    /// <param name="t4">4th data structure type</param>
    /// <param name="s4">4th data structure size</param>
    /// <param name="d4">4th Data</param>
    /// <param name="t5">5th data structure type</param>
    /// <param name="s5">5th data structure size</param>
    /// <param name="d5">5th Data</param>
    /// <param name="t6">6th data structure type</param>
    /// <param name="s6">6th data structure size</param>
    /// <param name="d6">6th Data</param>
    /// <param name="t7">7th data structure type</param>
    /// <param name="s7">7th data structure size</param>
    /// <param name="d7">7th Data</param>
    internal static void pdApiEntry7(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2,
                                         uint t3, int s3, object d3,
                                         uint t4, int s4, object d4,
                                         uint t5, int s5, object d5,
                                         uint t6, int s6, object d6,
                                         uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
                                     t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    /// <summary>
    /// API exit trace point
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    internal static void pdApiExit(uint fnc)
    {
      // The timer passed to the exit trace is always zero, so no elapsed time is recorded.
      ulong pdTimer = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), 0, pdTimer);
    }

    /// <summary>
    /// API exit trace point with a return code
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="rc"> Return code to be traced</param>
    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), rc, pdTimer);
    }
    /// <summary>
    /// API exit trace point with a return code and one traceable asset pair
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="rc"> Return code to be traced</param>
    /// <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, pdTimer, t1, s1, d1);
    }
    /// <summary>
    /// API exit trace point with a return code, header, and two traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="rc">Return code to be traced</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, pdTimer, t1, s1, d1, t2, s2, d2);
    }
    /// <summary>
    /// API exit trace point with a return code, header, and three traceable area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="rc">Return code to be traced</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, pdTimer, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// API flow trace point
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="probe">Probe number</param>
    internal static void pdApiData(uint fnc, uint probe)
    {
      // The probe is traced with an empty string payload of declared size 0.
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }

    /// <summary>
    /// API Flwo trace point with one label area pair
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of single dataitem</param>
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    /// <summary>
    /// API flow trace point with two label area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type for second data item</param>
    /// <param name="s2">Size of memory area in second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    /// <summary>
    /// API flow trace point with three label area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type for second data item</param>
    /// <param name="s2">Size of memory area in second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type for third data item</param>
    /// <param name="s3">Size of memory area in third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// API flow trace point with four label area pairs
    /// </summary>
    /// <param name="fnc">Encoded Id for function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type for first data item</param>
    /// <param name="s1">Size of memory area in first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type for second data item</param>
    /// <param name="s2">Size of memory area in second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type for third data item</param>
    /// <param name="s3">Size of memory area in third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    /// <param name="t4">Type for fourth data item</param>
    /// <param name="s4">Size of memory area in fourth data item</param>
    /// <param name="d4">Address of fourth dataitem</param>
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    internal static void pdFncExit(uint fnc)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, pdTimer);
    }

    /// <summary>
    /// Internal Call trace point with a return code
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="rc"> Return code to be traced</param>
    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, pdTimer);
    }
    /// <summary>
    /// Internal Call trace point with a return code and one traceable asset pair
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="rc"> Return code to be traced</param>
    /// <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, pdTimer, t1, s1, d1);
    }
    /// <summary>
    /// Internal Call trace point with a return code and two traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="rc"> Return code to be traced</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, pdTimer, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Internal call with a return code and three traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="rc"> Return code to be traced</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong pdTimer = 0;

      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, pdTimer, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Internal function flow trace point
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    internal static void pdFncData(uint fnc, uint probe)
    {
      // The fixed text marks a bare probe that carries no data.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    /// <summary>
    /// Internal function flow trace point with a traceable asset pair
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    /// <summary>
    /// Internal function flow trace point with two traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Internal function flow trace point with three traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Internal function flow trace point with four traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    ///  <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    /// <param name="t4">Type of data item 4</param>
    /// <param name="s4">Size of memory area of fourth data item</param>
    /// <param name="d4">Address of fourth dataitem</param>
    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    /// <summary>
    /// Internal function flow trace point with five traceable asset pairs
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    /// <param name="t1">Type of data item 1</param>
    /// <param name="s1">Size of memory area of first data item</param>
    /// <param name="d1">Address of first dataitem</param>
    /// <param name="t2">Type of data item 2</param>
    /// <param name="s2">Size of memory area of second data item</param>
    /// <param name="d2">Address of second dataitem</param>
    /// <param name="t3">Type of data item 3</param>
    /// <param name="s3">Size of memory area of third data item</param>
    /// <param name="d3">Address of third dataitem</param>
    /// <param name="t4">Type of data item 4</param>
    /// <param name="s4">Size of memory area of fourth data item</param>
    /// <param name="d4">Address of fourth dataitem</param>
    /// <param name="t5">Type of data item 5</param>
    /// <param name="s5">Size of memory area of fifth data item</param>
    /// <param name="d5">Address of fifth dataitem</param>
    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    /// <summary>
    /// Internal function flow function call stack trace point
    /// </summary>
    /// <param name="fnc">Encoded Id of internal function</param>
    /// <param name="probe">Probe number</param>
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      // This uses the external API encoding, unlike the other pdFnc helpers, which use the
      // internal one.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    /// <summary>
    /// Trace code path probe
    /// </summary>
    /// <param name="nbit">Path bit</param>
    internal static void pdTraceCodePath(uint nbit)
    {
    }
    #endregion
  }
}
