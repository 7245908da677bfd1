/*
 * Runs one local transaction on a DB2Connection by turning the connection's autocommit attribute
 * off and later ending the unit of work with SQLEndTran. BeginTransaction starts the optional
 * monitoring timer and switches autocommit off. Commit or Rollback ends the work, switches
 * autocommit back on, restores the isolation level from the connection's settings or default, and
 * detaches by clearing weakTransaction, _isInTransaction and the connection field. After that,
 * Commit, Rollback, the savepoint calls and IsolationLevel throw TransactionZombied. Savepoint
 * methods send SQL through one lazily created command bound to this transaction. Every public and
 * internal entry point is bracketed by the tracing helpers at the end, which pack a 32-bit id and
 * pass it to DB2Trace.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
    /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Metadata/*' />
    public sealed class DB2Transaction : DbTransaction, IDbTransaction, IDisposable
    {
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Constructors/Constructor[@name=""]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Constructors/Constructor[@name=""]/Docs/*' />
        internal DB2Transaction(DB2Connection connection) : base ()
        {
            // Trace entry and exit use the internal-function id family (pdFnc*), as
            // BeginTransaction and Dispose(bool) do, while public members use pdApi*.
            pdFncEntry(0x32);
            // The isolation level is copied from the connection's current level, so the
            // IsolationLevel getter only asks the server when that copy is still Unspecified.
            this.connection = connection;
            this.cmd = null;
            //verify transaction isolation level
            isolevel = connection._current_isolevel;
            pdFncExit(0x32);
        }
        
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Constructors/Constructor[@name="DB2TransactionIsovar"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Constructors/Constructor[@name="DB2TransactionIsovar"]/Docs/*' />
        internal DB2Transaction(DB2Connection connection, System.Data.IsolationLevel isolevel) : base ()
        {
            // The requested level is only recorded here and no server call is made; IsolationLevel
            // reports it as given unless it is Unspecified.
            pdFncEntry(0x32);
            this.connection = connection;
            this.cmd = null;
            this.isolevel = isolevel;
            pdFncExit(0x32);
        }

        //
        // Member variables
        //
        internal DB2Connection connection;
        /// <summary>
        /// Created on first use by a savepoint method and then reused for later savepoint
        /// statements; Commit and Rollback drop it.
        /// </summary>
        internal DB2Command cmd;
        /// <summary>
        /// Mirrors the connection attribute last set through AutoCommit; true means no unit of work
        /// is open, and Commit, Rollback and the savepoint methods refuse to run while it is true.
        /// </summary>
        internal bool autocommit = true;
        /// <summary>
        /// Unspecified is the signal for the IsolationLevel getter to query the connection and
        /// cache the answer here.
        /// </summary>
        internal IsolationLevel isolevel = IsolationLevel.Unspecified;

        //
        // Internal methods
        //
        internal void BeginTransaction()
        {
            // Starts a unit of work: the monitoring timer is started first, then autocommit is
            // switched off on the connection handle.
            pdFncEntry(0x5c2);
            try
            {
                // A null cscConn means no monitoring object is attached, so the timer step is
                // skipped; any exception from the timer is traced and swallowed so monitoring can
                // never stop the transaction from starting.
                if(connection._dbcWrapper.cscConn != null)
                    connection._dbcWrapper.cscConn.StartTxnTimer();
            }
            catch (Exception e)
            {
                pdFncData1(0x5c2, 0x15, PD_TYPE_STRING, 0, "Monitoring exception");
                ADP.TraceException(e);
            }
            // If the native call fails, HandleError throws, the autocommit field stays true, and
            // the caller sees the failure from BeginTransaction.
            AutoCommit = false;
            pdFncExit(0x5c2);
        }

        /// <summary>
        /// The getter returns the cached flag without a server round trip; the setter is the only
        /// place in this class that changes the connection's autocommit attribute.
        /// </summary>
        internal bool AutoCommit
        {
            get { return autocommit; }
            // The setter passes 1 or 0 in the pointer-sized value argument and -5 as the length
            // argument, the CLI/ODBC code (SQL_IS_UINTEGER) that marks the value as an integer
            // rather than a buffer.
            [SecuritySafeCritical]
            set
            {
                // Set the autocommit mode on the connection level
                DB232.RETCODE rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(
                                                    connection._dbcWrapper._dbc,
                                                                            (int)DB232.SQL_ATTR.AUTOCOMMIT,
                                                                            (IntPtr)(value ? 1 : 0),
                                                                            -5);
                // Any return code other than SUCCESS, including success-with-info, goes to
                // HandleError.
                if (rc != DB232.RETCODE.SUCCESS)
                {
                    // Will always generate an exception.
                    connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
                }

                // The field is written only after the native call has succeeded, so the flag and
                // the connection attribute stay in step when the call throws.
                autocommit = value;
            }
        }

        //
        // MEMBER PROPERTIES
        //
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="Connection"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="Connection"]/Docs/*' />
        public new DB2Connection Connection
        {
            // Returns null once Commit, Rollback or Dispose has detached the transaction, because
            // each of them clears the connection field.
            get
            {
                pdApiEntry(0x35);
                pdApiExit(0x35);
                return connection;
            }
        }

        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="Connection"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="Connection"]/Docs/*' />
        IDbConnection IDbTransaction.Connection
        {
            // The explicit IDbConnection view forwards to the typed property, so both return the
            // same object and emit the same trace.
            get { return Connection; }
        }

        //
        // PROTECTED PROPERTIES
        //

        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="DbConnection"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="DbConnection"]/Docs/*' />
        protected override System.Data.Common.DbConnection DbConnection
        {
            // Lets DbTransaction's base Connection property reach the same field; it also becomes
            // null after the transaction ends.
            get { return connection; }
        }


        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="IsolationLevel"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Properties/Property[@name="IsolationLevel"]/Docs/*' />
        public override IsolationLevel IsolationLevel
        {
            // Throws if the transaction is already detached; otherwise it returns the cached
            // level, querying the server only when the cache is Unspecified.
            get
            {
                pdApiEntry(0x33);
                if(connection == null)
                    throw ADP.TransactionZombied(this);

                // DB2 may override the transaction isolation level, in-code, if setting from outside is not allowed
                // So, for now, we will directly query from connection via GetConnectAttr
                if (isolevel== IsolationLevel.Unspecified)
                {
                    // The query uses the THROW handler, so a failed attribute read raises an
                    // exception instead of returning a value.
                    DB232.SQL_ISOLATION sqlisolev = (DB232.SQL_ISOLATION)
                        connection.GetConnectAttr(DB232.SQL_ATTR.TXN_ISOLATION, DB232.HANDLER.THROW);
                    // Maps the CLI isolation attribute onto the System.Data enum one-to-one, for
                    // example READ_COMMITTED becomes IsolationLevel.ReadCommitted.
                    switch (sqlisolev)
                    {
                        case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
                            isolevel = IsolationLevel.ReadUncommitted;
                            break;
                        case DB232.SQL_ISOLATION.READ_COMMITTED:
                            isolevel = IsolationLevel.ReadCommitted;
                            break;
                        case DB232.SQL_ISOLATION.REPEATABLE_READ:
                            isolevel = IsolationLevel.RepeatableRead;
                            break;
                        case DB232.SQL_ISOLATION.SERIALIZABLE:
                            isolevel = IsolationLevel.Serializable;
                            break;
                        // Any other attribute value throws, and isolevel stays Unspecified, so the
                        // next call queries again.
                        default:   
                            throw ODC.UnsupportedIsolationLevel(sqlisolev);
                    }
                    // update connection's current iso level
                    connection._current_isolevel = isolevel;
                }
                // The level is logged as the exit payload under the string data type before it is
                // returned.
                pdApiExit1(0x33, 0, PD_TYPE_STRING, 0, isolevel);
                return isolevel;
            }
        }

        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Commit"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Commit"]/Docs/*' />
        [SecuritySafeCritical]
        public override void Commit()
        {
            // Commit checks in this order: detached (throws), handle not alive (skips the server
            // work but still detaches), not open (throws), autocommit on (throws), then
            // SQLEndTran.
            pdApiEntry(0x37);
            if(connection == null)
                throw ADP.TransactionZombied(this);

            // clear the reference, there is nothing for the transaction to cleanup.
            cmd = null;

            // When the handle is no longer alive, nothing is sent to the server and the code falls
            // through to the detach steps below.
            if(connection.IsAlive)  // if handle is valid, commit working unit
                                    // pds is an exception to this because by the time garbage collection gets
                                    // to the connection obj, it is already closed.  noop'ing should commit any outstanding
                                    // work in the DB2ConnectionPoolSupport destructor, if we close.
            {
                // Throwing here leaves the transaction attached, so it can still be rolled back or
                // disposed.
                if(!connection.IsOpen)
                {
                    throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                }

                // Autocommit still on means no unit of work was begun through BeginTransaction, or
                // it has already ended.
                if(AutoCommit)
                {
                    throw ODC.NotInTransaction();
                }

                // not in autocommit mode, commit working unit
                DB232.RETCODE rc = (DB232.RETCODE)
                    UnsafeNativeMethods.DB232.SQLEndTran((short)DB232.SQL_HANDLE.DBC, 
                    connection._dbcWrapper._dbc, (short)DB232.SQL_TXN.COMMIT);
                // On failure HandleError throws before autocommit is restored and before
                // detaching, so the transaction stays usable for a Rollback.
                if (rc != DB232.RETCODE.SUCCESS)
                {
                    // Will always generate an exception.
                    connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);
                }
                // Monitoring errors from the timer stop are traced under probe 0x33 and swallowed,
                // so they cannot undo a commit that has already succeeded.
                try
                {
                    if(connection._dbcWrapper.cscConn != null)
                        connection._dbcWrapper.cscConn.EndTxnTimer();
                }
                catch (Exception e)
                {
                    pdApiData1(0x37, 0x33, PD_TYPE_STRING, 0, "Monitoring exception");
                    ADP.TraceException(e);
                }

                // turn autocommit back to on
                AutoCommit = true;

                // Restores the isolation level: a level configured in the connection settings
                // wins; otherwise the connection default is restored only if this transaction ran
                // at a different level. For example, with no configured level, a ReadCommitted
                // default and a Serializable transaction, SetIsolationLevel(ReadCommitted) is
                // called.
                if (connection != null)
                {
                    // restore the isolation level
                    if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
                    {
                        // Rolled back transaction, un-spec isolation level, updated in dbc obj
                        connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);        
                        // isolevel is re-read from the connection's current level after the
                        // change, so the cached value follows what the connection now reports.
                        isolevel = connection._current_isolevel;
                    }
                    else if (isolevel != connection._default_isolevel)
                    {
                        connection.SetIsolationLevel(connection._default_isolevel);
                        // Same re-read as above, after reverting to the connection default.
                        isolevel = connection._current_isolevel;
                    }
                }
            }

            // release the transaction in dbc
            connection.weakTransaction = null;
            // Both links on the connection are cleared whether or not the handle was alive, so the
            // connection no longer sees an open transaction.
            connection._dbcWrapper._isInTransaction = false;

            // release the transaction in .NET
            connection = null;
            // The trace exit is only reached on success; every throw above leaves the transaction
            // attached.
            pdApiExit(0x37);
        }

        /// <summary>
        /// An explicit IDisposable implementation, so a using block runs Dispose(true), which may
        /// roll back, and then suppresses finalization.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            // Runs the full cleanup path, including a rollback when a unit of work is still open.
            Dispose(true);
            // Nothing is left for a finalizer once Dispose(true) has run.
            GC.SuppressFinalize(this);
        }

        // @ADO.Net 2.0, Dispose is not defined in ADO 1.0
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Dispose"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Dispose"]/Docs/*' />
        protected override void Dispose(bool disposing)
        {
            // Dispose(false) does nothing apart from tracing; all cleanup is inside the disposing
            // branch.
            pdFncEntry(0x39);
            if (disposing)
            {
                // Rolls back only when still attached and in manual commit mode. Rollback clears
                // the connection field in its finally, so after a rollback the restore block below
                // is skipped, and an exception from Rollback leaves Dispose with the transaction
                // already detached.
                if(connection != null)
                {
                    if(!AutoCommit)
                        Rollback();
                }

                // Restore the isolation level back to default setting
                if (connection != null && connection.IsAlive)
                {
                    // Reached only when the transaction was still attached without an open unit of
                    // work; the level is restored the same way as in Commit.
                    if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
                    {
                        // Rolled back transaction, un-spec isolation level, updated in dbc obj
                        connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);
                        // Reads back the level the connection now reports after applying the
                        // configured setting.
                        isolevel = connection._current_isolevel;
                    }
                    else if (isolevel != connection._default_isolevel)
                    {
                        connection.SetIsolationLevel(connection._default_isolevel);
                        // Reads back the level after reverting to the connection default.
                        isolevel = connection._current_isolevel;
                    }
                }
                // After Dispose the transaction is detached and its cached level is reset, so a
                // later IsolationLevel call throws TransactionZombied.
                connection = null;
                // Clears the cached level so it no longer reflects this transaction.
                isolevel = IsolationLevel.Unspecified;
            }
            pdFncExit(0x39);
        }

        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Rollback"]/Metadata/*' />
        /// <include file='docs/DB2Transaction.xml' path='Docs/Class[@for="DB2Transaction"]/Methods/Method[@name="Rollback"]/Docs/*' />
        [SecuritySafeCritical]
        public override void Rollback()
        {
            // The command reference is dropped before any check, so even a failing rollback
            // forgets the savepoint command.
            pdApiEntry(0x38);
            // clear the reference, there is nothing for the transaction to cleanup.
            cmd = null;

            // The finally block detaches the transaction on every path, including exceptions and
            // cancels, unlike Commit, which stays attached when it throws.
            try
            {
                // When already detached, this throws and the finally finds connection null and
                // changes nothing.
                if(connection == null)
                    throw ADP.TransactionZombied(this);

                // When the handle is no longer alive, no rollback is sent, and the finally still
                // detaches.
                if(connection.IsAlive)  // if handle is valid, rollback working unit
                                        // pds is an exception to this because by the time garbage collection gets
                                        // to the connection obj, it is already closed.  noop'ing should rollback any outstanding
                                        // work in the DB2ConnectionPoolSupport destructor, if we close.
                {
                    // Throwing here still detaches through the finally, so the transaction cannot
                    // be retried afterwards.
                    if(!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("RollbackTransaction", connection.state);
                    }
                    // can not rollback when in AUTOCOMMIT mode
                    if (AutoCommit)
                    {
                        // Autocommit on means there is no unit of work to roll back; the
                        // transaction is still detached by the finally.
                        throw ODC.NotInTransaction();
                    }

                    // not in autocommit mode, rollback working unit
                    DB232.RETCODE rc = (DB232.RETCODE)
                        UnsafeNativeMethods.DB232.SQLEndTran((short)DB232.SQL_HANDLE.DBC, 
                        connection._dbcWrapper._dbc, (short)DB232.SQL_TXN.ROLLBACK);
                    // A failed SQLEndTran throws through HandleError with autocommit still off;
                    // the finally then detaches regardless.
                    if (rc != DB232.RETCODE.SUCCESS)
                    {
                        // Will always generate an exception.
                        connection.HandleError(connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC,rc);
                    }
                    // Timer stop errors are traced and swallowed so they cannot mask a rollback
                    // that succeeded.
                    try
                    {
                        if(connection._dbcWrapper.cscConn != null)
                            connection._dbcWrapper.cscConn.EndTxnTimer();
                    }
                    catch (Exception e)
                    {
                        pdApiData1(0x38, 0x33, PD_TYPE_STRING, 0, "Monitoring exception");
                        ADP.TraceException(e);
                    }
                    
                    // turn autocommit back to on
                    AutoCommit = true;

                    if (connection != null)
                    {
                        // restore the isolation level, connection could be nulled out if a cancel is received
                        if (connection._settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
                        {
                            // Rolled back transaction, un-spec isolation level, updated in dbc obj
                            connection.SetIsolationLevel(connection._settingsInternal._iIsoLevel);            
                            // Reads back the level the connection now reports after applying the
                            // configured setting.
                            isolevel = connection._current_isolevel;
                        }
                        else if (isolevel != connection._default_isolevel)
                        {
                            connection.SetIsolationLevel(connection._default_isolevel);
                            // Reads back the level after reverting to the connection default.
                            isolevel = connection._current_isolevel;
                        }
                    }
                }
            }
            finally
            {
                // Reset the transaction indicator in DB2Connection here, so that it
                // is also reset when a cancel comes in.
                if (connection != null)
                {
                    // release the transaction in dbc
                    connection.weakTransaction = null;
                    // Clears the connection's transaction markers before dropping the reference,
                    // so the connection never keeps pointing at a transaction whose field is null.
                    connection._dbcWrapper._isInTransaction = false;

                    // release the transition in .NET
                    connection = null;
                }
                // The exit trace is in the finally, so it is logged even when the rollback throws.
                pdApiExit(0x38);
            }
        }

        /// <include file='docs/API.xml' path='Docs/docs[@name="DB2Command_StringConstructor"]/*'/>
        public void Rollback(string SavepointName)
        {
            // Rolls back to a named savepoint while keeping the transaction open and attached; the
            // outer unit of work continues.
            pdApiEntry1(0x38, PD_TYPE_STRING, 0, SavepointName);
            // The finally only writes the exit trace; unlike the full Rollback, nothing here
            // detaches the transaction.
            try
            {
                // Once detached, any savepoint call throws.
                if(connection == null)
                    throw ADP.TransactionZombied(this);

                // When the handle is no longer alive, the call does nothing and returns normally.
                if(connection.IsAlive)  // rollback TO SAVEPOINT
                {
                    if(!connection.IsOpen)
                    {
                        // The operation name passed here is the same as Commit's, so the error
                        // names CommitTransaction.
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }
                    // can not rollback when in AUTOCOMMIT mode
                    if (AutoCommit)
                    {
                        // Savepoints exist only inside a unit of work, so this requires autocommit
                        // to be off.
                        throw ODC.NotInTransaction();
                    }

                    // The command is created once and bound to this transaction so that it runs
                    // inside the open unit of work; later savepoint calls reuse it.
                    if (cmd == null)
                    {
                        cmd = connection.CreateCommand();
                        cmd.Transaction = this;
                    }

                    try
                    {
                        // Null becomes empty, which CheckSavepointName lets through, so the
                        // statement is sent with no name.
                        if(SavepointName == null)
                            SavepointName = String.Empty;

                        // The name is checked before being formatted into SQL text; an invalid
                        // name throws ArgumentException.
                        CheckSavepointName(SavepointName);

                        // For the name sp1, the text is "ROLLBACK TO SAVEPOINT  sp1 ", including
                        // the extra spaces.
                        cmd.CommandText = String.Format("ROLLBACK TO SAVEPOINT " +
                                                        " {0} ",
                                                        SavepointName);
                        // Errors from the server surface as exceptions from ExecuteNonQuery and
                        // pass through the catch below.
                        cmd.ExecuteNonQuery();
                    }
                    catch(Exception e)
                    {
                        // The exception is traced and then thrown again, so the caller still
                        // receives it.
                        ADP.TraceException(e);
                        throw e;
                    }
                }
            }
            finally
            {
                // The exit trace is written on both success and failure.
                pdApiExit(0x38);
            }
        }

        /// <include file='docs/API.xml' path='Docs/docs[@name="DB2Command_StringConstructor"]/*'/>
        public void SetSavepoint(string SavepointName)
        {
            // Defaults to a savepoint that is not UNIQUE and does not retain locks.
            bool Unique = false, RetainLocks = false;
            SetSavepoint(SavepointName, Unique, RetainLocks);
        }

        /// <include file='docs/API.xml' path='Docs/docs[@name="DB2Command_StringConstructor"]/*'/>
        public void SetSavepoint(string SavepointName, Boolean Unique)
        {
            // Defaults to not retaining locks on rollback.
            bool RetainLocks = false;
            SetSavepoint(SavepointName, Unique, RetainLocks);
        }

        /// <include file='docs/API.xml' path='Docs/docs[@name="DB2Command_StringConstructor"]/*'/>
        public void SetSavepoint(string SavepointName, Boolean Unique, 
                                 Boolean RetainLocks)
        {
            // The savepoint name and both flags are recorded in the entry trace.
            pdApiEntry3(0x5d8, PD_TYPE_STRING, 0, SavepointName, 
                                      PD_TYPE_BOOL, 0, Unique, 
                                      PD_TYPE_BOOL, 0, RetainLocks);
            try
            {
                // The checks below follow the same order as the other savepoint methods: detached,
                // alive, open, in a transaction.
                if(connection == null)
                    throw ADP.TransactionZombied(this);

                // When the handle is no longer alive, no savepoint is created and the call returns
                // quietly.
                if(connection.IsAlive)
                     // if handle is valid, setup savepoint
                    // pds is an exception to this because by the time garbage collection gets
                    // to the connection obj, it is already closed.  noop'ing should rollback any outstanding
                    // work in the DB2ConnectionPoolSupport destructor, if we close.
                {
                    // The error again names CommitTransaction as the operation.
                    if(!connection.IsOpen)
                    {
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }
                    // can not set a savepoint when in AUTOCOMMIT mode
                    if (AutoCommit)
                    {
                        // A savepoint can only be set inside a unit of work started by
                        // BeginTransaction.
                        throw ODC.NotInTransaction();
                    }

                    // Create a command to generate a savepoint.
                    // But first, a command may already exist.
                    if (cmd == null)
                    {
                        // The new command is bound to this transaction so that the SAVEPOINT
                        // statement runs inside the open unit of work.
                        cmd = connection.CreateCommand();
                        cmd.Transaction = this;
                    }

                    try
                    {
                        // A null name passes the check as empty and is formatted into the
                        // statement as nothing.
                        CheckSavepointName(SavepointName);

                        // Informix (IDS) servers get the short form, for example "SAVEPOINT sp1
                        // UNIQUE ", and RetainLocks is ignored there.
                        if (connection.eServerType == DB2ServerTypes.DB2_IDS)
                        {
                            // IDS has no CURSORS/LOCKS.
                            cmd.CommandText = String.Format("SAVEPOINT" +
                                                            " {0}" +
                                                            " {1} ",
                                                            SavepointName,
                                                            (Unique == true ? "UNIQUE" : 
                                                        String.Empty));
                        }
                        else
                        {
                            // Pick up LOCKS or not via a separate keyword.
                            // Issue a command.
                            cmd.CommandText = String.Format("SAVEPOINT" +
                                                            " {0}" +
                                                            " {1} ON ROLLBACK" +
                                                            " RETAIN CURSORS" +
                                                            " {2}",
                                                            SavepointName,
                                                            (Unique == true ? "UNIQUE" : 
                                                             String.Empty),
                                                            (RetainLocks == true ? 
                                                             "ON ROLLBACK" +
                                                             " RETAIN LOCKS" : 
                                                            String.Empty));
                        }
                        // For sp1 with Unique false and RetainLocks false, the other branch sends
                        // "SAVEPOINT sp1  ON ROLLBACK RETAIN CURSORS "; with both true, "UNIQUE"
                        // and a trailing "ON ROLLBACK RETAIN LOCKS" are added.
                        cmd.ExecuteNonQuery();
                    }
                    catch(Exception e)
                    {
                        // The exception is traced and then thrown again to the caller.
                        ADP.TraceException(e);
                        throw e;
                    }
                }
            }
            finally
            {
                // The exit trace is written on both success and failure.
                pdApiExit(0x5d8);
            }
        }

        /// <include file='docs/API.xml' path='Docs/docs[@name="DB2Command_StringConstructor"]/*'/>
        public void ReleaseSavepoint(string SavepointName)
        {
            // Releases a savepoint; the transaction stays open and attached.
            pdApiEntry1(0x5d9, PD_TYPE_STRING, 0, SavepointName);
            try
            {
                // Once detached, this throws TransactionZombied.
                if(connection == null)
                    throw ADP.TransactionZombied(this);

                // When the handle is no longer alive, nothing is sent and the call returns.
                if(connection.IsAlive)
                     // if handle is valid, release savepoint
                    // pds is an exception to this because by the time garbage collection gets
                    // to the connection obj, it is already closed.  noop'ing should rollback any outstanding
                    // work in the DB2ConnectionPoolSupport destructor, if we close.
                {
                    if(!connection.IsOpen)
                    {
                        // The error again names CommitTransaction as the operation.
                        throw ADP.OpenConnectionRequired("CommitTransaction", connection.state);
                    }
                    // can not release a savepoint when in AUTOCOMMIT mode
                    if (AutoCommit)
                    {
                        // A savepoint can only be released inside a unit of work.
                        throw ODC.NotInTransaction();
                    }

                    if (cmd == null)
                    {
                        // Shares the lazily created command with the other savepoint methods.
                        cmd = connection.CreateCommand();
                        cmd.Transaction = this;
                    }

                    try
                    {
                        // A null name is accepted here and produces a statement with no name.
                        CheckSavepointName(SavepointName);

                        // For sp1, the text is "RELEASE SAVEPOINT  sp1 ".
                        cmd.CommandText = String.Format("RELEASE SAVEPOINT " +
                                                        " {0} ",
                                                        SavepointName);

                        cmd.ExecuteNonQuery();
                    }
                    catch(Exception e)
                    {
                        // The exception is traced and then thrown again to the caller.
                        ADP.TraceException(e);
                        throw e;
                    }
                }
            }
            finally
            {
                // The exit trace is written on both success and failure.
                pdApiExit(0x5d9);
            }
        }

        // A savepoint name is pasted into SQL text, so it must be an ordinary or a delimited identifier.
        private static void CheckSavepointName(string SavepointName)
        {
            // Null and empty names are accepted; callers then send the statement with no name at
            // all.
            if (String.IsNullOrEmpty(SavepointName))
                return;

            // A name at least two characters long that starts and ends with a double quote is
            // treated as a delimited identifier.
            if (SavepointName.Length >= 2 &&
                SavepointName[0] == '"' &&
                SavepointName[SavepointName.Length - 1] == '"')
            {
                // Strips the outer quotes; for "a""b" the inner text is a""b.
                string inner = SavepointName.Substring(1, SavepointName.Length - 2);
                // After removing each doubled quote the inner text must contain no quote at all.
                // For example a""b becomes ab and passes, while a"b still contains a quote and
                // falls through to the throw. Two quotes alone give an empty inner text and pass.
                if (inner.Replace("\"\"", String.Empty).IndexOf('"') < 0)
                    return;
            }
            else
            {
                // Otherwise every character must be a letter or digit (Unicode categories, as
                // Char.IsLetterOrDigit defines them) or one of _ $ # @.
                bool valid = true;
                foreach (char c in SavepointName)
                {
                    // Spaces, semicolons, quotes and hyphens all fail here, so "sp 1" or "sp;x"
                    // throws, and a lone double quote also ends up here because it is too short
                    // for the delimited branch.
                    if (!(Char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@'))
                    {
                        valid = false;
                        break;
                    }
                }
                if (valid)
                    return;
            }

            // Reached when either form fails; the parameter name in the exception is
            // SavepointName.
            throw new ArgumentException("Invalid savepoint name.", "SavepointName");
        }

      /// <summary>
      /// The category values fill bits 16 to 18 of a packed trace id; the API helpers use 3 and the
      /// internal-function helpers use 2.
      /// </summary>
      internal static uint ECF_ID_CAT_INTERNAL_API = 0x00000002;
      internal static uint ECF_ID_CAT_EXTERNAL_API = 0x00000003;
      /// <summary>
      /// The product and component values go into the top fields of every id this class builds.
      /// </summary>
      internal static uint PROD_DB2                = 0x00000003;
      internal static uint SQLT_NMP                = 0x00000054;

      // Set values required for new IDs
      internal static uint ECF_ID_CAT_SHIFT  = 16;
      /// <summary>
      /// Layout of a packed id: function in bits 0 to 15, category from bit 16, component from bit
      /// 19, product from bit 27.
      /// </summary>
      internal static uint ECF_ID_COMP_SHIFT = 19;
      internal static uint ECF_ID_PROD_SHIFT = 27;

      /// <summary>
      /// PD_TYPE_* codes tag each data argument passed to DB2Trace so the trace knows how to record
      /// it.
      /// </summary>
      internal static uint PD_TYPE_BOOL               = 34;
      internal static uint PD_TYPE_STRING             = 6;
      internal static uint PD_TYPE_SINT               = 13;
      /// <summary>
      /// Derived codes: UINT is 13 - 10 = 3, HEXDUMP is 3 + 1 = 4, and DECIMAL is 6 + 29 = 35.
      /// </summary>
      internal static uint PD_TYPE_UINT               = (PD_TYPE_SINT - 10);
      internal static uint PD_TYPE_PTR                = 1;
      internal static uint PD_TYPE_HEXDUMP            = (PD_TYPE_UINT + 1);
      internal static uint PD_TYPE_DECIMAL            = (PD_TYPE_STRING + 29);
      internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00003;

      // ECF_ID_PACK (PRODUCT, COMPONENT, CATEGORY, FUNCTION) gives the ID of the function identified
      // by the macro name.
      internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
      {
        // The fields are ORed together without masking, so each value must fit its field; a
        // function number above 0xFFFF would spill into the category bits.
        uint packId;

        // With product 3, component 0x54, category 3 and function 0x37, the result is 0x18000000 |
        // 0x02A00000 | 0x00030000 | 0x37 = 0x1AA30037.
        packId = ((prod << (int)ECF_ID_PROD_SHIFT) |
                  (comp << (int)ECF_ID_COMP_SHIFT) |
                  (cat << (int)ECF_ID_CAT_SHIFT) |
                  (func));

        return packId;
      }

      // NMP_API_ID(fnc) gives the ID of the "external API" NMP function identified by the macro name.
      internal static uint NMP_API_ID(uint fnc)
      {
        // Ids for public members use the external API category (3), so Commit's 0x37 becomes
        // 0x1AA30037.
        return (ECF_ID_PACK(PROD_DB2,
                            SQLT_NMP,
                            ECF_ID_CAT_EXTERNAL_API,
                            fnc));
      }

      // NMP_FNC_ID(fnc) gives the ID of the "internal API" NMP function identified by the macro name.
      internal static uint NMP_FNC_ID(uint fnc)
      {
        // Ids for internal methods use category 2, so the same function number 0x37 would become
        // 0x1AA20037.
        return (ECF_ID_PACK(PROD_DB2,
                            SQLT_NMP,
                            ECF_ID_CAT_INTERNAL_API,
                            fnc));
      }

      internal static void pdApiEntry(uint fnc)
      {
        DB2Trace.PDEntry(NMP_API_ID(fnc));
      }  // end of DB2Transaction.pdApiEntry()


      /// <summary>
      /// The triple is the type code, a size (0 at every call in this file) and the value, here
      /// used by Rollback(string) to record the savepoint name.
      /// </summary>
      internal static void pdApiEntry1(uint fnc,
                                         uint t1, int s1, object d1)
      {
        DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
      }  // end of DB2Transaction.pdApiEntry1()


      internal static void pdApiEntry2(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2)
      {
        DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
      }  // end of DB2Transaction.pdApiEntry2()

      

      /// <summary>
      /// SetSavepoint uses this form to record the name and both flags in one entry record.
      /// </summary>
      internal static void pdApiEntry3(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2,
                                         uint t3, int s3, object d3)
      {
        DB2Trace.PDEntry3(NMP_API_ID(fnc),
                            t1, s1, d1,
                            t2, s2, d2,
                            t3, s3, d3);
      }  // end of DB2Transaction.pdApiEntry3()

      internal static void pdApiEntry4(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2,
                                         uint t3, int s3, object d3,
                                         uint t4, int s4, object d4)
      {
        DB2Trace.PDEntry4(NMP_API_ID(fnc),
                            t1, s1, d1,
                            t2, s2, d2,
                            t3, s3, d3,
                            t4, s4, d4);
      }  // end of DB2Transaction.pdApiEntry4()

      internal static void pdApiEntry5(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2,
                                         uint t3, int s3, object d3,
                                         uint t4, int s4, object d4,
                                         uint t5, int s5, object d5)
      {
        DB2Trace.PDEntry5(NMP_API_ID(fnc),
                            t1, s1, d1,
                            t2, s2, d2,
                            t3, s3, d3,
                            t4, s4, d4,
                            t5, s5, d5);
      }  // end of DB2Transaction.pdApiEntry5()

      internal static void pdApiEntry7(uint fnc,
                                         uint t1, int s1, object d1,
                                         uint t2, int s2, object d2,
                                         uint t3, int s3, object d3,
                                         uint t4, int s4, object d4,
                                         uint t5, int s5, object d5,
                                         uint t6, int s6, object d6,
                                         uint t7, int s7, object d7)
      {
        DB2Trace.PDEntry7(NMP_API_ID(fnc),
                            t1, s1, d1,
                            t2, s2, d2,
                            t3, s3, d3,
                            t4, s4, d4,
                            t5, s5, d5,
                            t6, s6, d6,
                            t7, s7, d7);
      }  // end of DB2Transaction.pdApiEntry7()

      /// <summary>
      /// Exit records always carry return code 0 and a time value of 0.
      /// </summary>
      internal static void pdApiExit(uint fnc)
      {
        ulong utime = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc),
                          0,   /* rc */
                          utime);
      }  // end of DB2Transaction.pdApiExit()


      /// <summary>
      /// Identical to pdApiExit except that the caller supplies the return code.
      /// </summary>
      internal static void pdApiExitRC(uint fnc, Int32 rc)
      {
        ulong utime = 0;

        DB2Trace.PDExit(NMP_API_ID(fnc),
                          rc,
                          utime);
      }  // end of DB2Transaction.pdApiExitRC()

      

      /// <summary>
      /// IsolationLevel uses this form to log the level it returns.
      /// </summary>
      internal static void pdApiExit1(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1)
      {
        ulong utime = 0;

        DB2Trace.PDExit1(NMP_API_ID(fnc),
                           rc,
                           utime,
                           t1, s1, d1);
      }  // end of DB2Transaction.pdApiExit1()

      internal static void pdApiExit2(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2)
      {
        ulong utime = 0;

        DB2Trace.PDExit2(NMP_API_ID(fnc),
                           rc, utime,
                           t1, s1, d1,
                           t2, s2, d2);
      }  // end of DB2Transaction.pdApiExit2()

      internal static void pdApiExit3(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3)
      {
        ulong utime = 0;

        DB2Trace.PDExit3(NMP_API_ID(fnc),
                           rc, utime,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3);
      }  // end of DB2Transaction.pdApiExit3()

      /// <summary>
      /// A bare probe is recorded with an empty string as its payload.
      /// </summary>
      internal static void pdApiData(uint fnc, uint probe)
      {
        DB2Trace.PDData1(NMP_API_ID(fnc),
                           probe,
                           PD_TYPE_STRING, 0, string.Empty);
      }  // end of DB2Transaction.pdApiData()

      /// <summary>
      /// Commit and Rollback use this form with probe 0x33 to log a swallowed monitoring exception.
      /// </summary>
      internal static void pdApiData1(uint fnc, uint probe,
                                        uint t1, int s1, object d1)
      {
        DB2Trace.PDData1(NMP_API_ID(fnc),
                           probe,
                           t1, s1, d1);
      }  // end of DB2Transaction.pdApiData1()

      internal static void pdApiData2(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2)
      {
        DB2Trace.PDData2(NMP_API_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2);
      }  // end of DB2Transaction.pdApiData2()

      internal static void pdApiData3(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3)
      {
        DB2Trace.PDData3(NMP_API_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3);
      }  // end of DB2Transaction.pdApiData3()

      internal static void pdApiData4(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3,
                                        uint t4, int s4, object d4)
      {
        DB2Trace.PDData4(NMP_API_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3,
                           t4, s4, d4);
      }  // end of DB2Transaction.pdApiData4()

      /// <summary>
      /// These pdFnc* helpers mirror the pdApi* ones, using the internal category id from
      /// NMP_FNC_ID.
      /// </summary>
      internal static void pdFncEntry(uint fnc)
      {
        DB2Trace.PDEntry(NMP_FNC_ID(fnc));
      }  // end of DB2Transaction.pdFncEntry()

      internal static void pdFncEntry1(uint fnc,
                                         uint t1, int s1, object oData1)
      {
        DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
      }  // end of DB2Transaction.pdFncEntry1()

      internal static void pdFncEntry2(uint fnc,
                                         uint t1, int s1, object oData1,
                                         uint t2, int s2, object oData2)
      {
        DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
      }  // end of DB2Transaction.pdFncEntry2()

      internal static void pdFncEntry3(uint fnc,
                                         uint t1, int s1, object oData1,
                                         uint t2, int s2, object oData2,
                                         uint t3, int s3, object oData3)
      {
        DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1,
                            t2, s2, oData2, t3, s3, oData3);
      }  // end of DB2Transaction.pdFncEntry3()

      internal static void pdFncEntry4(uint fnc,
                                         uint t1, int s1, object oData1,
                                         uint t2, int s2, object oData2,
                                         uint t3, int s3, object oData3,
                                         uint t4, int s4, object oData4)
      {
        DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1,
                            t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
      }  // end of DB2Transaction.pdFncEntry4()

      internal static void pdFncEntry5(uint fnc,
                                         uint t1, int s1, object oData1,
                                         uint t2, int s2, object oData2,
                                         uint t3, int s3, object oData3,
                                         uint t4, int s4, object oData4,
                                         uint t5, int s5, object oData5)
      {
        DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1,
                            t2, s2, oData2, t3, s3, oData3,
                            t4, s4, oData4, t5, s5, oData5);
      }  // end of DB2Transaction.pdFncEntry5()

      /// <summary>
      /// Exit records always carry return code 0 and a time value of 0.
      /// </summary>
      internal static void pdFncExit(uint fnc)
      {
        ulong utime = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc),
                          0,   /* rc */
                          utime);
      }  // end of DB2Transaction.pdFncExit()

      /// <summary>
      /// Identical to pdFncExit except that the caller supplies the return code.
      /// </summary>
      internal static void pdFncExitRC(uint fnc, Int32 rc)
      {
        ulong utime = 0;

        DB2Trace.PDExit(NMP_FNC_ID(fnc),
                          rc,
                          utime);
      }  // end of DB2Transaction.pdFncExitRC()

      internal static void pdFncExit1(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1)
      {
        ulong utime = 0;

        DB2Trace.PDExit1(NMP_FNC_ID(fnc),
                           rc,
                           utime,
                           t1, s1, d1);
      }  // end of DB2Transaction.pdFncExit1()

      internal static void pdFncExit2(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2)
      {
        ulong utime = 0;

        DB2Trace.PDExit2(NMP_FNC_ID(fnc),
                           rc, utime,
                           t1, s1, d1,
                           t2, s2, d2);
      }  // end of DB2Transaction.pdFncExit2()

      internal static void pdFncExit3(uint fnc, Int32 rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3)
      {
        ulong utime = 0;

        DB2Trace.PDExit3(NMP_FNC_ID(fnc),
                           rc, utime,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3);
      }  // end of DB2Transaction.pdFncExit3()

      /// <summary>
      /// A bare probe is recorded with the literal "PROBE ONLY" as its payload, unlike pdApiData's
      /// empty string.
      /// </summary>
      internal static void pdFncData(uint fnc, uint probe)
      {
        DB2Trace.PDData1(NMP_FNC_ID(fnc),
                           probe,
                           PD_TYPE_STRING, 0, "PROBE ONLY");
      }  // end of DB2Transaction.pdFncData()

      /// <summary>
      /// BeginTransaction uses this form with probe 0x15 to log a swallowed timer-start exception.
      /// </summary>
      internal static void pdFncData1(uint fnc, uint probe,
                                        uint t1, int s1, object d1)
      {
        DB2Trace.PDData1(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1);
      }  // end of DB2Transaction.pdFncData1()

      internal static void pdFncData2(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2)
      {
        DB2Trace.PDData2(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2);
      }  // end of DB2Transaction.pdFncData2()

      internal static void pdFncData3(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3)
      {
        DB2Trace.PDData3(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3);
      }  // end of DB2Transaction.pdFncData3()

      internal static void pdFncData4(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3,
                                        uint t4, int s4, object d4)
      {
        DB2Trace.PDData4(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3,
                           t4, s4, d4);
      }  // end of DB2Transaction.pdFncData4()

      internal static void pdFncData5(uint fnc, uint probe,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3,
                                        uint t4, int s4, object d4,
                                        uint t5, int s5, object d5)
      {
        DB2Trace.PDData5(NMP_FNC_ID(fnc),
                           probe,
                           t1, s1, d1,
                           t2, s2, d2,
                           t3, s3, d3,
                           t4, s4, d4,
                           t5, s5, d5);
      }  // end of DB2Transaction.pdFncData5()

      /// <summary>
      /// Forwards a stack-trace probe to DB2Trace.PDStackTrace, with the id packed by NMP_API_ID.
      /// </summary>
      internal static void pdFncStackTrace(uint fnc, uint probe)
      {
        DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
      }  // end of DB2Transaction.pdFncStackTrace()

      internal static void pdTraceCodePath(uint nbit)
      {
      }
    }
}
