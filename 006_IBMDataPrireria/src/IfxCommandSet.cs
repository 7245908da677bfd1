/*
 * Groups a data adapter's update commands into one chained batch on a shared connection. Append
 * claims the connection for this adapter, opens a chain on the first call, and runs each command
 * under the connection latch. Execute ends the chain, stores any chain failure, and returns the
 * connection's affected-row count; it throws DBConcurrencyException when the first recorded error
 * has native code 100. Dispose releases the adapter's claim on the connection.
 */
using System;
using System.Data;

namespace IBM.Data.Prireria {
    // Summary:
    //     Represents a collection of IfxCommands 
    sealed internal class IfxCommandSet {
        private int m_recordsAffected;
        private int     m_commandCount;
        /// <summary>
        /// Holds the exception from EndChain; while it is non-null, Execute skips the concurrency
        /// check.
        /// </summary>
        internal Exception     _chainException;
        internal IfxConnection m_conn = null;
        private IfxDataAdapter m_da = null;

        public IfxCommandSet(IfxConnection conn, IfxDataAdapter da)  {
            bool tron = IfxTrace.IsTraceOn();    ulong hr = 0;
            if (tron) {  IfxTrace.PDEntry(446825704u); }

            m_conn = conn;
            m_da = da;
            m_commandCount  = 0;
            m_recordsAffected = 0;

            if (tron) {  IfxTrace.PDExit(446825704u, 0, hr);    }
        }

        public void Dispose() {
			bool tron = IfxTrace.IsTraceOn();    ulong hr = 0;
            if (tron) {  IfxTrace.PDEntry(446825705u); }

            // Only drops the claim if this adapter holds it, so another adapter's claim survives.
            if( m_conn.m_updatebatchda == m_da )
                m_conn.m_updatebatchda = null;

            m_conn._bLockedbyUpdateBatch = false;
       
			if (tron ) {  IfxTrace.PDExit(446825705u, 0, hr);    }
        }

        public int CommandCount {
            get { return m_commandCount; }
        }

        public void Clear() {
            bool tron = IfxTrace.IsTraceOn();    ulong hr = 0;
            if (tron) {  IfxTrace.PDEntry(446825706u);  }


            // Resets only the counter; the connection's chain and adapter claim stay as they are.
            m_commandCount = 0;

            if (tron) {  IfxTrace.PDExit(446825706u, 0, hr);  }
        }

        public int Append(IfxCommand command)     {
            bool tron = IfxTrace.IsTraceOn();    ulong hr = 0;
            if (tron) {  IfxTrace.PDEntry(446825707u); }

            m_conn.GetLatch( "IfxCommandSet.Append" );

            try {
                // A connection claimed by a different adapter rejects the append; an unclaimed one
                // is claimed by this adapter.
                if( m_conn.m_updatebatchda != null ) {
                    if( m_conn.m_updatebatchda != m_da )
                        throw ADP.ConnectionBusyWithUpdateBatch( "Update"  );
                }
                else
                    m_conn.m_updatebatchda = m_da;

                // The flag is false only while this set's own command runs, and the finally block
                // sets it back to true even if the command throws.
                m_conn._bLockedbyUpdateBatch = false;
                // Only the first append opens a chain; later appends reuse the open chain.
                if(!  m_conn.Chaining)
				{
                    m_conn.BeginChain();
				}
				command.ExecuteNonQuery();
                // Counts only commands whose execution did not throw.
                m_commandCount++;
            }finally {
                m_conn._bLockedbyUpdateBatch = true;
                m_conn.ReleaseLatch( "IfxCommandSet.Append" );
            }

            if (tron) {  IfxTrace.PDExit1(446825707u, 0, hr, 13u, 0, m_commandCount);}

            return m_commandCount;
        }
             
        public int Execute() {
            bool tron = IfxTrace.IsTraceOn();    ulong hr = 0;
            if (tron) {  IfxTrace.PDEntry(446825708u); }

            bool bDBException = false;
            m_conn.GetLatch( "IfxCommandSet.Execute" );

            try {
                if( m_conn.m_updatebatchda != null ) {
                    if( m_conn.m_updatebatchda != m_da )
                        throw ADP.ConnectionBusyWithUpdateBatch( "Update"  );
                }
                else
                    m_conn.m_updatebatchda = m_da;

                m_conn._bLockedbyUpdateBatch = false;
            
                // A chain failure is stored rather than thrown, so Execute still returns the
                // affected-row count.
                try {
                    m_conn.EndChain();
                }catch ( Exception e)   {
                    if (tron) { hr |= 512ul; }
                    _chainException = e;
                }
                //Check to see if last error was SQLNOTFOUND due to Where clause
                //which would mean that we need to throw a DBConcurrencyException
                if (_chainException == null) 
                {
                    if (m_conn.m_errors.Count > 0)
                    {
                        IfxError err = (IfxError) m_conn.m_errors[0];
                        if (err.NativeError == 100)
                        {
                            bDBException = true;
                            if (tron) { hr |= 16384ul; }
                        }
                    }
                }

                m_recordsAffected = m_conn._iRecordsAffected;
            } finally {
                // Releasing the claim in finally lets the connection serve other adapters even
                // when Execute throws.
                if( m_conn.m_updatebatchda == m_da )
                    m_conn.m_updatebatchda = null;

                m_conn._bLockedbyUpdateBatch = true;
                m_conn.ReleaseLatch( "IfxCommandSet.Execute" );
            }

            if (tron) {  IfxTrace.PDExit1(446825708u, 0, hr, 13u, 0, m_recordsAffected);}
            
            //throw DBConcurrencyException
            if (bDBException)
               throw new DBConcurrencyException();

            return m_recordsAffected;
        }
        
        
   }//class
}//namespace
