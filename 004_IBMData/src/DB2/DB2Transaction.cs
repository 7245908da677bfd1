/*
 * Exposes a DB2 CLI connection's manual-commit mode as an ADO.NET IDbTransaction. BeginTransaction
 * starts a unit of work by turning autocommit off through SQLSetConnectAttrW. Commit and Rollback
 * end it with SQLEndTran, turn autocommit back on, restore the connection's default isolation
 * level and detach from the connection. After that, Commit, Rollback and IsolationLevel throw.
 * Dispose rolls back any work that is still open.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2 {
  public sealed class DB2Transaction : MarshalByRefObject, System.Data.IDbTransaction {
    internal DB2Connection      connection;              // the associated connection
    internal bool               autocommit = true;       // the current autocommit state
    internal IsolationLevel     isolevel = IsolationLevel.Unspecified;
                                                         // the current isolation level

    internal DB2Transaction (DB2Connection connection) {
      this.connection = connection;
      // Copies the level the connection last recorded; if that is Unspecified, the IsolationLevel
      // getter queries the driver later.
      isolevel = connection._current_isolevel;
     }

    internal DB2Transaction (DB2Connection connection, IsolationLevel isolevel) {
      this.connection = connection;
      this.isolevel   = isolevel;
    }

    internal bool AutoCommit {
      get { return autocommit; }
      set {
        // The cached flag is written only after the native call and error handling, so if
        // HandleError throws, autocommit keeps its previous value.
        DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW( connection._dbcWrapper._dbc,
          102, (IntPtr)(value ? 1 : 0),
          -5);
        if ( rc != DB232.RETCODE.SUCCESS ) 
          connection.HandleError ( connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc );
        this.autocommit = value;
      }
    }

    /// <include file='../../../Doc/DB2Transaction.cs.xml' path='doc/members/member[@name="P:Connection"]/*' />
    public DB2Connection Connection {
      get { return connection; }
    }

    System.Data.IDbConnection System.Data.IDbTransaction.Connection {
      get { return Connection; }
    }

    /// <include file='../../../Doc/DB2Transaction.cs.xml' path='doc/members/member[@name="P:IsolationLevel"]/*' />
    public System.Data.IsolationLevel IsolationLevel {
      get {
        if (null == connection) {
          throw ADP.TransactionZombied(this);
        }
        // Lazy lookup: for example, if the driver reports SERIALIZABLE, Serializable is stored
        // here and in connection._current_isolevel, so later reads skip the native query.
        if (IsolationLevel.Unspecified == isolevel) {
          DB232.SQL_ISOLATION isolation = (DB232.SQL_ISOLATION)connection.GetConnectAttr (DB232.SQL_ATTR.TXN_ISOLATION, DB2.DB232.HANDLER.THROW);
          switch (isolation) {
            case DB2.DB232.SQL_ISOLATION.READ_UNCOMMITTED: isolevel = IsolationLevel.ReadUncommitted; break;
            case DB2.DB232.SQL_ISOLATION.READ_COMMITTED:  isolevel = IsolationLevel.ReadCommitted; break;
            case DB2.DB232.SQL_ISOLATION.REPEATABLE_READ: isolevel = IsolationLevel.RepeatableRead; break;
            case DB2.DB232.SQL_ISOLATION.SERIALIZABLE:    isolevel = IsolationLevel.Serializable; break;
            default: 
	      // An unmapped driver value throws and leaves isolevel Unspecified, so the next read
	      // queries again.
	      throw ODC.UnsupportedIsolationLevel (isolation);
          }
          connection._current_isolevel = isolevel;
        } 
        return isolevel;
      }
    }

    internal void BeginTransaction ()
    {
      // No separate native begin call is made; switching autocommit off is what opens the unit of
      // work.
      AutoCommit = false;
    }	// BeginTransaction ()

    /// <include file='../../../Doc/DB2Transaction.cs.xml' path='doc/members/member[@name="M:Commit"]/*' />
    public void Commit () {
      // commit a pending unit of work
      if ( null == connection ) {
	throw ADP.TransactionZombied(this); //transaction was rolled back or destructed
      }	// if

      // On a dead connection the native commit is skipped, but the transaction is still detached
      // below.
      if (connection.IsAlive) {
	connection.CheckState("CommitTransaction");
	// Commit is only valid while autocommit is off, that is, after BeginTransaction.
	if ( AutoCommit ) 
	  throw ODC.NotInTransaction();

	DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran (2, 
	  connection._dbcWrapper._dbc, 0); 
	
	if ( rc != DB232.RETCODE.SUCCESS) {
	  connection.HandleError ( connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc );
	}	// if
	
	// Returns the connection to autocommit once the unit of work has ended.
	this.AutoCommit = true;
      
	// Resets the connection to its default level so later work does not inherit this transaction's
	// level; isolevel is then copied back from what the connection now records.
	if ( null != connection && isolevel != connection._default_isolevel ) {
	  connection.SetIsolationLevel (connection._default_isolevel);
	  isolevel = connection._current_isolevel;
	}	// if
      }	// if
      // These steps run only if the steps above finish; Rollback does the same steps in a finally
      // block.
      connection.weakTransaction = null;
      connection._dbcWrapper._isInTransaction = false;
      connection = null;
    }	// Commit ()

    void System.IDisposable.Dispose() {
      Dispose( true );
      GC.SuppressFinalize( this );
    }	// Dispose()

    void Dispose( bool disposing ) {
      if ( disposing ) {
        // Rollback sets connection to null, so after it runs, the next check fails and the
        // isolation reset here is skipped; Rollback already did that reset on a live connection.
        if ( null != connection && !AutoCommit ) Rollback();
        if ( null != connection && connection.IsAlive && isolevel != connection._default_isolevel ) {
	  connection.SetIsolationLevel (connection._default_isolevel);
	  isolevel = connection._current_isolevel;
        }	// if
        connection = null;

        isolevel = IsolationLevel.Unspecified;
      }	// if
    }	// Dispose ()

    /// <include file='../../../Doc/DB2Transaction.cs.xml' path='doc/members/member[@name="M:Rollback"]/*' />
    public void Rollback () {
      // end a pending unit of work
      if (null == connection) {
 	throw ADP.TransactionZombied(this); //transaction was rolled back or destructed
      }	// if

      // The finally block detaches the transaction even when NotInTransaction, CheckState or error
      // handling throws.
      try {
	if (connection.IsAlive) {
	  connection.CheckState("RollbackTransaction");
	  if ( AutoCommit ) 
	    throw ODC.NotInTransaction();

	  // Identical to Commit's SQLEndTran call except for the last argument.
	  DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran (2, 
	    connection._dbcWrapper._dbc, 1);

	  if ( rc != DB232.RETCODE.SUCCESS) {
	    connection.HandleError ( connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc );
	  }	// if
	
	  this.AutoCommit = true;

	  if ( null != connection && isolevel != connection._default_isolevel ) {
	    connection.SetIsolationLevel (connection._default_isolevel);
	    isolevel = connection._current_isolevel;
	  }	// if
	}	// if
      } finally {
	// ALWAYS reset transaction on rollback
	connection.weakTransaction = null;
	connection._dbcWrapper._isInTransaction = false;
	connection = null;
      }
    }	// Rollback ()
  }	// DB2Transaction
}	// IBM.Data.DB2
