/*
 * Ties a transaction to an IfxConnection and drives it over one of two back ends: native
 * ODBC-style calls on the connection handle, or a UCI transaction wrapper when the connection is
 * to a U2 server. BeginTransaction only switches autocommit off, and Commit and Rollback end the
 * work on the server, switch autocommit back on and restore the connection's default isolation
 * level if this transaction changed it. Both then detach the transaction by clearing the
 * connection's weakTransaction reference and in-transaction flag and nulling the connection field.
 * After that, Commit, Rollback and IsolationLevel throw a zombied-transaction error. Dispose rolls
 * back work that is still open.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <include file='doc\IfxTransaction.uex' path='docs/doc[@for="IfxTransaction"]/*' />
    public sealed class IfxTransaction : System.Data.Common.DbTransaction, System.Data.IDbTransaction, System.IDisposable
    {
        /// <summary>
        /// Set by the constructors and nulled when the transaction ends or is disposed; a null
        /// value is the zombied state that Commit, Rollback and IsolationLevel check first.
        /// </summary>
        internal IfxConnection      connection;
        /// <summary>
        /// Cached commit mode, changed only through the AutoCommit setter; it starts true, so
        /// Commit and Rollback reject the transaction until BeginTransaction has turned it off.
        /// </summary>
        internal bool               autocommit = true;
        /// <summary>
        /// Unspecified means the level has not been resolved yet, and the IsolationLevel getter
        /// then reads it from the server on first use.
        /// </summary>
        internal IsolationLevel     isolevel = IsolationLevel.Unspecified;
        /// <summary>
        /// Created by the constructors only for U2 connections and left null otherwise; the U2
        /// branches check for null before using it.
        /// </summary>
        internal nmpU2Class.UciTransactionWrapper _mUciTransactionWrapper = null;
        
        /// <summary>
        /// Takes the isolation level the connection currently records, which may be Unspecified and
        /// is then resolved lazily by the IsolationLevel getter.
        /// </summary>
        internal IfxTransaction(IfxConnection connection)
        {
            this.connection = connection;
            this.isolevel = connection._current_isolevel;

            // this will create a UciTransaction if the current connection is to U2
            // otherwise the _mUciTransactionWrapper will be null            
            if (connection._connSettings._bIsU2ServerType)
            {
                if (_mUciTransactionWrapper == null)
                {
                    _mUciTransactionWrapper = new nmpU2Class.UciTransactionWrapper(connection._dbcWrapper._mUciConnectionWrapper, this.isolevel);
                }
            }
        }
        /// <summary>
        /// Stores the requested level and hands it to the UCI wrapper on U2; on the non-U2 path
        /// this constructor does not send the level to the server itself.
        /// </summary>
        internal IfxTransaction(IfxConnection connection, System.Data.IsolationLevel isolevel)
        {
            this.connection = connection;
            this.isolevel = isolevel;

            // this will create a UciTransaction if the current connection is to U2
            // otherwise the _mUciTransactionWrapper will be null            
            if (connection._connSettings._bIsU2ServerType)
            {
                if (_mUciTransactionWrapper == null)
                {
                    _mUciTransactionWrapper = new nmpU2Class.UciTransactionWrapper(connection._dbcWrapper._mUciConnectionWrapper, isolevel);
                }
            }
        }
        /// <summary>
        /// The setter pushes the mode to the server first and updates the cached field last, so if
        /// HandleError throws, the field keeps its old value.
        /// </summary>
        internal bool AutoCommit
        {
            get
            {
                return this.autocommit;
            }
            set
            {
                // Set the default User specific commit mode
                if (!connection._connSettings._bIsU2ServerType)
                {
                    // In ODBC, the AUTOCOMMIT attribute takes 1 for on and 0 for off, passed in
                    // the pointer-sized argument, and the UINTEGER length flag tells the driver to
                    // read it as a plain integer rather than as a pointer.
                    Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(
                        connection._dbcWrapper._dbc,
                        (Int32)Ifx32.SQL_ATTR.AUTOCOMMIT,
                        (value ? (System.IntPtr) 1 : (System.IntPtr) 0),
                        (Int32)Ifx32.SQL_IS.UINTEGER);

                    if (retcode != Ifx32.RETCODE.SUCCESS)
                        connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                }
                else
                {
                    // On U2 the mode is applied to the connection's UCI wrapper rather than to an
                    // ODBC handle.
                    connection._dbcWrapper._mUciConnectionWrapper.AutoCommit = value;
                }
                this.autocommit = value;
            }
        }

        /// <include file='doc\IfxTransaction.uex' path='docs/doc[@for="IfxTransaction.Connection"]/*' />
        public IfxConnection Connection
        {
            get
            {
                return connection;
            }
        }
        /// <summary>
        /// Explicit interface member that returns the same connection, typed as IDbConnection.
        /// </summary>
        IDbConnection IDbTransaction.Connection {
            get {
                return this.Connection;
            }
        }
        /// <summary>
        /// Backs the base DbTransaction.Connection property with the same field, so it is null once
        /// the transaction has ended.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get
            {
                return this.connection;
            }
        }
        /// <summary>
        /// Resolves the level lazily: only when isolevel is Unspecified does it query the back end,
        /// map the result to System.Data.IsolationLevel and cache it.
        /// </summary>
        public override IsolationLevel IsolationLevel {
            get {
                if (null == connection) {
                    throw ADP.TransactionZombied(this);
                }
                if (this.isolevel == IsolationLevel.Unspecified) {
                    Ifx32.SQL_ISOLATION current_isolevel;

                    if (!connection._connSettings._bIsU2ServerType)
                    {
                        // The THROW handler mode makes the attribute read raise an error on
                        // failure instead of returning a bad value.
                        current_isolevel = (Ifx32.SQL_ISOLATION) connection.GetConnectAttr(Ifx32.SQL_ATTR.TXN_ISOLATION, Ifx32.HANDLER.THROW);
                        switch (current_isolevel) {
                            case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
                                this.isolevel = IsolationLevel.ReadUncommitted;
                                break;
                            case Ifx32.SQL_ISOLATION.READ_COMMITTED:
                                this.isolevel = IsolationLevel.ReadCommitted;
                                break;
                            case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
                                this.isolevel = IsolationLevel.RepeatableRead;
                                break;
                            case Ifx32.SQL_ISOLATION.SERIALIZABLE:
                                this.isolevel = IsolationLevel.Serializable;
                                break;
                            default:
                                // Any value outside the four standard ODBC levels, such as a
                                // driver-specific level, cannot be mapped and is rejected here.
                                throw ODC.UnsupportedIsolationLevel(current_isolevel);
                        }
                    }
                    else
                    {
                        // Without a UCI wrapper the U2 branch falls back to read-uncommitted, so
                        // the getter then reports ReadUncommitted.
                        current_isolevel = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                        if (null != _mUciTransactionWrapper)
                        {
                            current_isolevel = _mUciTransactionWrapper.IsolationLevel;
                        }
                        switch (current_isolevel)
                        {
                            case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
                                this.isolevel = IsolationLevel.ReadUncommitted;
                                break;
                            case Ifx32.SQL_ISOLATION.READ_COMMITTED:
                                this.isolevel = IsolationLevel.ReadCommitted;
                                break;
                            case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
                                this.isolevel = IsolationLevel.RepeatableRead;
                                break;
                            case Ifx32.SQL_ISOLATION.SERIALIZABLE:
                                this.isolevel = IsolationLevel.Serializable;
                                break;
                            default:
                                throw ODC.UnsupportedIsolationLevel(current_isolevel);
                        }
                    }
                    // Writes the resolved level back to the connection so later transactions on it
                    // start with a known level.
                    connection._current_isolevel = this.isolevel;
                }
                return this.isolevel;
            }
        }

        /// <summary>
        /// Only manual-commit mode is set here; under ODBC manual commit, the next statement
        /// implicitly opens the server-side transaction.
        /// </summary>
        internal void BeginTransaction()
        {
            AutoCommit = false;
        }
        public override void Commit()
        {
            if (null == connection) {
                throw ADP.TransactionZombied(this);
            }
            // If the connection is no longer alive, the server calls and resets are skipped, but
            // the detach steps after this block still run.
            if (connection.IsAlive) // After the server goes away, all we can do is cleanup.
            {
                
                connection.CheckState("CommitTransaction");
                // AutoCommit still true means BeginTransaction was never called, so there is
                // nothing to commit.
                if (AutoCommit)
                    throw ODC.NotInTransaction();

                // Also let the ODBC server know this transaction is commited
                if (!connection._connSettings._bIsU2ServerType)
                {
                    // Ending the transaction on the DBC handle commits the work of every statement
                    // on this connection.
                    Ifx32.RETCODE retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLEndTran(
                        (Int16) Ifx32.SQL_HANDLE.DBC, 
                        connection._dbcWrapper._dbc, 
                        (Int16) Ifx32.SQL_TXN.COMMIT
                        );

                    if (retcode != Ifx32.RETCODE.SUCCESS)
                    {
                        connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                    }
                }
                else
                {
                    if (null != _mUciTransactionWrapper)
                    {
                          _mUciTransactionWrapper.Commit();
                    };
                }
                // Always set to autocommit
                AutoCommit = true;
                // set back to the default isolation level if it was the one changed.
                if ((connection !=null) && (this.isolevel != connection._default_isolevel)) {
                    // Resets only when the levels differ; for example, a Serializable transaction
                    // on a connection whose default is ReadCommitted is put back to ReadCommitted
                    // after the commit.
                    if (!connection._connSettings._bIsU2ServerType)
                    {
                        connection.SetIsolationLevel(connection._default_isolevel);
                    }
                    else
                    {
                        // equal here to default _mUciIsolationLevel so does not need
                        // to be a separate variable
                        connection.SetIsolationLevelUci(connection._default_isolevel, null);
                    }

                    // Copies whatever the connection now records as its current level instead of
                    // assuming the reset succeeded.
                    this.isolevel = connection._current_isolevel;
                }
            }
            // Clears the connection's link to this transaction before dropping the field, so the
            // connection can start a new one and a second Commit here throws a zombied-transaction
            // error.
            connection.weakTransaction = null;
            connection._dbcWrapper._isInTransaction = false;
            connection  = null;
        }
        /// <summary>
        /// Runs the disposing path and suppresses finalization.
        /// </summary>
        void IDisposable.Dispose(){
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Open work, meaning AutoCommit is off, is rolled back, and Rollback nulls the connection.
        /// The isolation reset below therefore runs only for a transaction that was never begun and
        /// still holds its connection.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if ((null != connection) && (!AutoCommit)) {
                    Rollback();
                }
                // The IsAlive check keeps the reset from calling into a connection whose server
                // has gone away.
                if ((connection != null) && (connection.IsAlive) && (this.isolevel != connection._default_isolevel)) {
                    if (!connection._connSettings._bIsU2ServerType)
                    {
                        connection.SetIsolationLevel(connection._default_isolevel);
                    }
                    else
                    {
                        // equal here to default _mUciIsolationLevel so does not need
                        // to be a separate variable
                        connection.SetIsolationLevelUci(connection._default_isolevel, null);
                    }
                    this.isolevel = connection._current_isolevel;
                }
                // Detaches the transaction even when no rollback was needed; unlike Commit and
                // Rollback, this path does not clear the connection's weakTransaction or
                // in-transaction flag.
                connection = null;
                // force isolation level to be retrieved from connection again
                this.isolevel = IsolationLevel.Unspecified;
            }
        }
        /// <summary>
        /// Rollback wraps its server work in try/finally, so the transaction is detached even when
        /// CheckState, the not-in-transaction check or the native call throws.
        /// </summary>
        public override void Rollback()
        {
            if (null == connection) {
                throw ADP.TransactionZombied(this);
            }
            try {
                if (connection.IsAlive) // After the server goes away, all we can do is cleanup.
                {
                    // Confirms the connection is in a usable state before sending the rollback.
                    connection.CheckState("RollbackTransaction");
                    if (AutoCommit)
                        throw ODC.NotInTransaction();

                    if (!connection._connSettings._bIsU2ServerType)
                    {
                        // Also let the ODBC server know this transaction is rolled back
                        Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran(
                            (Int16)Ifx32.SQL_HANDLE.DBC,
                            connection._dbcWrapper._dbc,
                            (Int16)Ifx32.SQL_TXN.ROLLBACK
                            );
                        // A non-success return is reported through HandleError, and the finally
                        // block still detaches the transaction.
                        if (retcode != Ifx32.RETCODE.SUCCESS)
                        {
                            connection.HandleError(connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
                        }
                    }
                    else
                    {
                        if (null != _mUciTransactionWrapper)
                        {
                            // On U2 the rollback goes to the UCI wrapper, and nothing is sent when
                            // no wrapper was created.
                            _mUciTransactionWrapper.Rollback();
                        };
                    }
                    // Always set to autocommit
                    AutoCommit = true;

                    // reset isolation level back to default
                    if ((connection != null) && (this.isolevel != connection._default_isolevel))
                    {
                        // Each back end has its own reset call, and on U2 the default level
                        // doubles as the UCI default.
                        if (!connection._connSettings._bIsU2ServerType)
                        {
                            connection.SetIsolationLevel(connection._default_isolevel);
                        }
                        else
                        {
                            // equal here to default _mUciIsolationLevel so does not need
                            // to be a separate variable
                            connection.SetIsolationLevelUci(connection._default_isolevel, null);
                        }

                        // Takes the connection's recorded current level after the reset, as Commit
                        // does.
                        this.isolevel = connection._current_isolevel;
                    }
                }
            } finally {
                // These steps always run, so a failed rollback still leaves the connection free
                // for a new transaction and this object zombied.
                connection.weakTransaction = null;
                connection._dbcWrapper._isInTransaction = false;
                connection  = null;
            }
        } 
    }
}
