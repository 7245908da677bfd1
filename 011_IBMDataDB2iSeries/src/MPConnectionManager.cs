namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Diagnostics;

    ///////////////////////////////////////////////////////////////
    //
    // MPConnectionManager
    //
    //		Manage pooled connections
    //
    ///////////////////////////////////////////////////////////////
    internal class MPConnectionManager
    {
        // Connection manager has the following layout:
        // 
        // m_ConnectionHash:
        //						     *  connectionString[0][] -> array of MPConnection objects [0][0], [0][1], [0][2], ... [0][n]
        //                           * 
        //                          * 
        // connectionString  -->  *     
        //                          * 
        //                           *  connectionString[1][] -> array of MPConnection objects [1][0], [1][1], [1][2], ... [1][n]
        //

        static Hashtable m_ConnectionHash = new Hashtable();			// The connection pool collection
        static Hashtable m_LockHash = new Hashtable();					// Provide serialized acesss to ConnectionHash's lists
        static Hashtable m_freeQueueHash = new Hashtable();				// hash of the Queues of free connections of each subpool

        internal static object m_LockObject = new object();

        ///////////////////////////////////////////////////////////////
        //	GetConnection
        //		Get a free MPConnection that already exists or
        //		Get a new connection.
        //	input: iDB2Connection - db2connection
        //	return: MPConnection - 
        ///////////////////////////////////////////////////////////////
        internal static MPConnection GetConnection(iDB2Connection piDB2Connection)
        {
            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager(20180410.1451).GetConnection - entry");


            // Return value.
            MPConnection conn = null;

            ArrayList subpool = null;
            ReaderWriterLock my_subphashlock = null;
            Queue freeQueue = null;

            // Pooling is turned off.
            if (!piDB2Connection.Pooling)
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - returning new non-pooled connection");
                conn = new MPConnection(piDB2Connection);
                // A null free queue marks the connection as unpooled, so ReleaseConnection never
                // enqueues it.
                conn.m_freeQueue = null;
                conn.ActivateConnection(piDB2Connection);
                conn.Connect();
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - exit");
                return conn;
            }
            else
            {
                // Make sure that we can actually serve some connections.
                if (piDB2Connection.MaximumPoolSize == 0)
                {
                    // Maximum value of zero causes us to automatically throw an exception
                    // as we are unable to hand a connection out.
                    if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.getConnection - exit : Maximum pool size exceeded.");
                    throw new iDB2MaximumPoolSizeExceededException();
                }
            }
                

            // Retrieve subpool for this string value.
            string		conn_string = piDB2Connection.OriginalConnectionString;
            bool		need_to_create = false;
            int			min_pool_size = 0;		// Keep track of how many connections


            // Only the lookup and creation of the three per-string entries run under the global
            // lock. Connecting to the server happens after it is released, so a slow connect never
            // blocks other connection strings.
            Monitor.Enter(m_LockObject);
            try
            {
                // The connection pool is empty, we clearly need to create a new pool.
                if (m_ConnectionHash.Count <= 0)
                {
                    need_to_create = true;
                }
                else
                {
                    // Try to locate by connection string.
                    subpool = (ArrayList) m_ConnectionHash[conn_string];
                    
                    // No connection pool yet (Doesn't exist), create one.
                    if (subpool == null)
                        need_to_create = true;
                    else
                    {
                        my_subphashlock = (ReaderWriterLock) m_LockHash[conn_string];
                        freeQueue = (Queue) m_freeQueueHash[conn_string];
                    }
                }
			
                // No connection pool yet, create one.
                if (need_to_create == true)
                {
                    if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - creating new connection pool");
                    // Setup up default pool size the first time around.
                    min_pool_size = piDB2Connection.MinimumPoolSize;
                    subpool = ArrayList.Synchronized(new ArrayList(min_pool_size));
                    my_subphashlock = new ReaderWriterLock();
                    freeQueue = new Queue();
                    // The three hashes are always written and cleared together under m_LockObject.
                    // A subpool, its lock and its free queue therefore exist either all together
                    // or not at all.
                    m_ConnectionHash[conn_string] = subpool;
                    m_LockHash[conn_string] = my_subphashlock;
                    m_freeQueueHash[conn_string] = freeQueue;
                }
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }



            // Initialize us up to our min pool size.
            if (need_to_create == true && min_pool_size > 0)
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - creating {0} new connections into new pool", min_pool_size);
                // The intialization will push the connections onto our subpool.
                for (int pos = 0; pos < min_pool_size; pos++)
                {
                    conn = new MPConnection(piDB2Connection);
                    // Pre-filled connections are connected but never activated. ActivateConnection
                    // runs only when a caller takes one from the queue.
                    conn.m_freeQueue = freeQueue;
                    conn.Connect();
                    my_subphashlock.AcquireWriterLock(Timeout.Infinite);
                    subpool.Add(conn);
                    my_subphashlock.ReleaseWriterLock();
                    lock (freeQueue)
                    {
                        freeQueue.Enqueue(conn);
                    }
                }
            }

            
            // Let's try to find one that's free.
            lock (freeQueue)
            {
                if (freeQueue.Count > 0) 
                {
                    conn = (MPConnection) freeQueue.Dequeue();
                }
            }

            if (conn != null)
            {
                bool gotFreeConn = false;

                lock (conn)
                {
                    // Check the in-use flag of the connection.
                    if (conn.InUse == false)
                    {
                        // In order to use this connection we need to mark it owned.
                        // If there is a race condition where two threads get the same connection, then exactly
                        // one of the InterlockedCompareExchanges should succeed. Only one thread should see 0 as the current value, while the other will see a 1
                        int owner = Interlocked.CompareExchange(ref conn.m_connectionOwned, 1, 0);
                        if (owner == 0)
                        {
                            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - successfully obtained a connection from the pool");
                            conn.InUse = true;
                            gotFreeConn = true;
                        }
                    }
                }
                
                if (gotFreeConn)
                {
                    // The liveness probe runs only when CheckConnectionOnOpen is set and the
                    // connection is not already flagged. A connection that is already flagged is
                    // recycled below anyway, so probing it again would only add a round trip.
                    if (!conn.ConnectionNeedsToBeRecycled && conn.CheckConnectionOnOpen && !conn.IsAlive())
                    {
                        conn.ConnectionNeedsToBeRecycled = true;
                        if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - CheckConnectionOnOpen detected a dead connection - connection will be recycled.");
                    }

                    if (conn.UseCount >= conn.MaximumUseCount || conn.ConnectionNeedsToBeRecycled)
                    {
                        // this connection has been used as many times as it's allowed... need to make a new one.
                        if (iDB2Trace.Tracing)
                        {
                            if (conn.UseCount >= conn.MaximumUseCount)
                                iDB2Trace.Trace("MPConnectionManager.GetConnection - MaximumUseCount reached - creating new connection.");
                            else
                                iDB2Trace.Trace("MPConnectionManager.GetConnection - Recycling connection due to a previous unrecoverable error.");
                        }

                        // The flag is cleared before reconnecting. If the reconnect throws, the
                        // connection is flagged again, unclaimed and put back on the free queue.
                        conn.ConnectionNeedsToBeRecycled = false;

                        // disconnect and reconnect using the new iDB2Connection
                        try
                        {
                            conn.Disconnect();
                            conn.Connect();
                        }
                        catch
                        {
                            conn.ConnectionNeedsToBeRecycled = true;
                            lock (conn)
                            {
                                conn.InUse = false;
                                Interlocked.CompareExchange(ref conn.m_connectionOwned, 0, 1);
                            }
                            lock (freeQueue)
                            {
                                freeQueue.Enqueue(conn);
                            }
                            throw;
                        }
                    }

                    // activate the iDB2Connection object that will be using the pooled MPConnection connection
                    conn.ActivateConnection(piDB2Connection);
                    if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - exit");
                    return conn;
                }
            }

			
            // We have exhausted all our subpool connections, need to make new
            // as long as we doesn't exceed the maximum pool size.
            my_subphashlock.AcquireReaderLock(Timeout.Infinite);
            int number_connections = subpool.Count;
            my_subphashlock.ReleaseReaderLock();

            // -1 means that the pool size is dynamic.
            if (piDB2Connection.MaximumPoolSize == -1 || number_connections < piDB2Connection.MaximumPoolSize)
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - Creating a new connection in the pool and returning it");
                conn = new MPConnection(piDB2Connection);
                conn.m_freeQueue = freeQueue;
                conn.ActivateConnection(piDB2Connection);
                // In order to use this connection we need to mark it owned
                conn.m_connectionOwned = 1;
                // we need to connect the MPConnection object
                conn.Connect();

                // Add to subpool for use later
                my_subphashlock.AcquireWriterLock(Timeout.Infinite);
                subpool.Add(conn);
                my_subphashlock.ReleaseWriterLock();

                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.GetConnection - exit");
                return conn;
            }
            // ERROR: maximum pool size exceeded.
            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.getConnection - exit : Maximum pool size exceeded.");
            throw new iDB2MaximumPoolSizeExceededException();
        }

        ///////////////////////////////////////////////////////////////
        //	ReleaseConnection
        //		Release a connection to the free list.
        //	input: MPConnection conn
        //	return: none
        ///////////////////////////////////////////////////////////////
        internal static void ReleaseConnection(ref MPConnection conn)
        {
            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.ReleaseConnection - entry - called to release MPConnection(" + conn.GetHashCode() + ")");

            // A connection still enlisted in a distributed transaction is neither reset nor
            // returned to the pool. It is flagged instead and stays owned, so no caller can take
            // it until it is handled elsewhere.
            if (conn.DistributedTransactionActive())
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.ReleaseConnection - exit -  not returning connection to the pool, the distributed transaction is still active");
                conn.WaitingForDistTransToEnd = true;
                return;
            }
 
            // Pooling was turned off, delete it instead.	
            if (!conn.Pooling)
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.ReleaseConnection - releasing non-pooled connection");
                
                // It will cleanup itself.
                conn.Dispose();
            }
            else
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.ReleaseConnection - returning pooled connection to the pool");
                
                // reset the connection to prepare for it being used again
                conn.ResetConnection();
                
                // Otherwise Return it to our free list of connections.
                lock (conn)
                {
                    conn.InUse = false;
                    // Ownership is cleared under the same lock that GetConnection uses for its
                    // in-use check. A thread that dequeues this connection therefore sees both
                    // fields updated together.
                    Interlocked.CompareExchange(ref conn.m_connectionOwned, 0, 1);
                }
                
                // add the connection to the associcated free list
                if (conn.m_freeQueue != null)
                {
                    lock (conn.m_freeQueue)
                    {
                        conn.m_freeQueue.Enqueue(conn);
                    }
                }
            }
        
            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.ReleaseConnection - exit");
        }


        ///////////////////////////////////////////////////////////////
        // CleanupPooledConnections
        //////////////////////////////////////////////////////////////
        internal static void CleanupPooledConnections(int timeout)
        {
            // amount of milliseconds to sleep each time there's a distributed transaction
            // active iDB2Connection holding up a cleanup of all connections
            int TIME_SLEEPING = 3000;  // three seconds
            // Despite its name, this flag simply ends the loop, both on success and on giving up.
            bool errorOccurred = false;

            // go through all pools and cleanup pooled mpconnections
            if (iDB2Trace.Tracing) 
            {
                iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - entry -  " + m_ConnectionHash.Count + " connection pool(s) to cleanup.");
            }

            while (!errorOccurred)
            {
                bool distTransActive = false;

                lock (m_LockObject)
                {
                    foreach (ArrayList pool in m_ConnectionHash.Values)
                    {
                        foreach (MPConnection conn in pool)
                        {
                            if (conn.DistributedTransactionActive())
                            {
                                distTransActive = true;
                                if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - Delaying cleanup of MPConnection(" + 
                                                                       conn.GetHashCode() + ") because it's waiting for a distributed transaction to end.");
                            }
                            else
                            {
                                // The Disposed check keeps repeated passes from disposing the same
                                // connection twice while the loop waits for transactions.
                                if (!conn.Disposed)
                                {
                                    if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - cleaning up MPConnection(" + conn.GetHashCode() + ").");
                            
                                    // It will cleanup itself.
                                    conn.Dispose();
                                }
                            }
                        }

                        // distTransActive is not reset per pool. After the first pool that still
                        // has a distributed transaction, no later pool is cleared in this pass.
                        // Those pools are cleared in a later pass or by the final clear.
                        if (!distTransActive)
                        {
                            pool.Clear();
                        }
                    }
                }

                // there are no pools left with any connections waiting on distributed transactions - we can finish
                if (!distTransActive)
                {
                    errorOccurred = true; // done...
                }
                else
                {
                    // give the distributed transactions a chance to complete
                    if (timeout > 0)
                    {
                        if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - Going to sleep in order to give distributed transactions more time to complete...");
                        
                        // sleep for a little while until the distributed transactions have a chance to end
                        Thread.Sleep(TIME_SLEEPING);

                        if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - Woke up from sleep");

                        timeout = timeout - TIME_SLEEPING;
                    }
                    else
                    {
                        // we've waited long enough - tried allowing some time for distributed transactions
                        // to end - nothing was happening, so give up waiting.
                        if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - Unable to clean up all pooled connections within the specified time.");

                        errorOccurred = true;
                    }
                }
            }

            // This runs even after giving up. Connections still in distributed transactions are
            // dropped from every pool without being disposed. Any later GetConnection builds fresh
            // pools.
            lock (m_LockObject)
            {
                foreach(ArrayList subpool in m_ConnectionHash.Values)
                {
                    subpool.Clear();
                }
                m_ConnectionHash.Clear();
                m_LockHash.Clear();
                m_freeQueueHash.Clear();
            }

            if (iDB2Trace.Tracing) iDB2Trace.Trace("MPConnectionManager.CleanupPooledConnections - exit");
        }
    }
}
