/*
 * Drives one SQL statement over a UniRPC connection. It normalizes the SQL text, opens and
 * associates a server cursor, defines and binds parameters, executes, describes the result columns
 * and fetches output parameters. Prepare and ExecuteDirect both run StripOutSchemaName, DoMarkers
 * and ServerPrepare in that order. Prepare stops there; ExecuteDirect goes on to ServerExecute,
 * which calls ParameterDefine, ParameterBind, ServerExecuteSql, ServerColDescribe and
 * ServerFetchOutputParameters as needed. Every request fills numbered slots ending with a function
 * code and a trailing 0, and every reply carries an RPC error in slot 0 and a server error in slot
 * 1. Flags such as m_CursorOpen, m_BindDefined, m_SqDescribe and m_State carry progress between
 * these calls, while the connection holds the statement list and the transaction flags that all
 * its statements share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using IBM.Data.U2.Unirpc;

namespace IBM.Data.U2.Ucinet
{
    /// <summary>
    /// Class Provides UciStatement and returns the UCIResult to call SQL Command
    /// </summary>
    public sealed class UciStatement : UniRoot
    {

        /// <summary>
        /// Indicates the nesting level of the current  statement
        /// </summary>
        internal int    ExecNestLevel
        {
            // Copied from the connection's TxNextLevel at the start of each ServerExecute, so it
            // records the transaction nesting in force when the statement last ran.
            get { return m_ExecNestLevel; }
        }


        /// <summary>
        /// Sent to the server by OpenServerCursor as the cursor name; nothing in this class assigns
        /// it after its initializer.
        /// </summary>
        string          m_CursorName = System.String.Empty;
        /// <summary>
        /// Rebuilt by ServerColDescribe from the server's column descriptions and cleared by
        /// Dispose(true).
        /// </summary>
        UciColumnCollection m_UciColumnCollection;

        /// <summary>
        /// m_InSql holds the caller's SQL after StripOutSchemaName; m_OutSql is the same text made
        /// to end in a semicolon by DoMarkers, and it is what AssociateServerCursor sends.
        /// </summary>
        string          m_InSql;
        string          m_OutSql;
        
        int             m_MaxUserBind;
        /// <summary>
        /// Number of parameter markers the server reported in AssociateServerCursor; ServerExecute
        /// defines and binds parameters only when it is above zero.
        /// </summary>
        int             m_ParamCount;

        UciParamCollection m_UciParameterCollection;

        /// <summary>
        /// Set by ServerExecute once any output or input-output parameter is defined; while it is
        /// true, each execute ends with ServerFetchOutputParameters.
        /// </summary>
        bool            m_HasOutParams = false;
        bool            m_IsBadType = false;
        /// <summary>
        /// Close picks STATE1 when this is true and STATE2 when it is false, so a statement that
        /// was only prepared keeps its prepared state after Close.
        /// </summary>
        bool            m_ExecType = false;
        /// <summary>
        /// Tracks whether a server cursor exists for m_CursRefNum; ServerPrepare closes an existing
        /// one before opening the next, and Close closes it and drops the statement from the
        /// connection's list.
        /// </summary>
        bool            m_CursorOpen = false;
        /// <summary>
        /// Statement-kind flags taken from the call flag that AssociateServerCursor returns.
        /// ServerPrepare clears all three when it goes on to the describe step, so they survive
        /// into execution and Close only when it returns early.
        /// </summary>
        bool            m_IsaCall = false;
        bool            m_IsaSelect = false;
        bool            m_IsaDatam = false;

        /// <summary>
        /// -1 means no count. ServerPrepare resets it to -1 for SELECT or unclassified statements
        /// and to 0 for others, and ServerExecuteSql adds the server's count onto that base.
        /// </summary>
        int             m_RecordsAffected = -1;

        /// <summary>
        /// Set once the parameter definitions have been sent for the current cursor, so later
        /// executes only rebind values; reset whenever a cursor is opened or closed.
        /// </summary>
        bool            m_BindDefined = false;
        /// <summary>
        /// True once the column descriptions are current or the describe was skipped on purpose;
        /// ServerExecute describes after executing only while it is false.
        /// </summary>
        bool            m_SqDescribe = false;
        /// <summary>
        /// Set when the server reports certain errors or a cancel succeeds; ServerPrepare skips
        /// describing while it is set, and Prepare and ExecuteDirect clear it first.
        /// </summary>
        bool            m_Cancelled = false;
        bool            m_ExecInProg = false;
        /// <summary>
        /// Feeds ServerColDescribe's error check, where a server error equal to 1 is tolerated
        /// while this is true; reset with each cursor open or close.
        /// </summary>
        bool            m_FetchEOD = false;
        /// <summary>
        /// Set by Dispose; a later UciStatement constructor on the same connection closes the
        /// cursor of each statement so marked and removes it from the connection's list.
        /// </summary>
        bool            m_Disposed = false;

        int             m_ExecNestLevel;
        /// <summary>
        /// SQL_TXN_CURRENT inside a nested transaction, otherwise the connection's isolation level;
        /// overwritten with the level the server returns after execution.
        /// </summary>
        SQL_ISOLATION   m_ExecISOLevel;

        /// <summary>
        /// Server cursor handle returned by OpenServerCursor and sent as the first argument of
        /// every later request for this statement.
        /// </summary>
        int             m_CursRefNum;
        int             m_ColCount;
        
        UciConnection   m_UciConnection;
        /// <summary>
        /// STATE1 after construction or any failure, STATE2 after a prepare that reached the
        /// describe step, STATE3 after ExecuteDirect; this class tests STATE4 but never assigns it.
        /// </summary>
        States          m_State;

        /// <summary>
        /// Gets Column CursorRefNum
        /// </summary>
        /// <returns>Int cursor Reference number</returns>
        internal int CursorRefNum
        {
            get { return m_CursRefNum; }
            // The setter replaces the handle that every later RPC of this statement sends.
            set { m_CursRefNum = value;  }
        }



        /// <summary>
        /// Gets Column Collection
        /// </summary>
        /// <returns>UciColumnCollection columns</returns>
        internal UciColumnCollection GetUciColumnCollection()
        {
            return m_UciColumnCollection;
        }

        internal bool ExecType
        {
            get { return m_ExecType; }
            set { m_ExecType = value; }
        }
        internal string InSql
        {
            // Returns the normalized SQL without the semicolon that DoMarkers may add.
            get { return m_InSql; }
        }
        /// <summary>
        /// Gets Out Parameters 
        /// </summary>
        public bool HasOutParams
        {
            get { return m_HasOutParams; }
            // ServerExecute only ever sets this flag to true; this setter is the way to clear it.
            set { m_HasOutParams = value; } 
        }


        /// <summary>
        /// Gets Records Affected
        /// </summary>
        /// <returns>int</returns>
        public int  RecordsAffected
        {
            // Holds the server's count only after ServerExecuteSql has run; before that it is
            // still the base set by ServerPrepare.
            get { return m_RecordsAffected; }
            set { m_RecordsAffected = value; }
        }

        
        /// <summary>
        /// Gets UCI Connection
        /// </summary>
        /// <returns>UciConnection</returns>
        public UciConnection UciConnection
        {
            get { return m_UciConnection; }
            set { m_UciConnection = value; }
        }

        internal bool FetchEOD
        {
            get { return m_FetchEOD; }
            set { m_FetchEOD = value; }
        }
        /// <summary>
        /// Check if exec is in progress 
        /// </summary>
        /// <returns>bool is  or no</returns>
        internal bool ExecInProg
        {
            // True only while ServerExecuteSql waits for the EXECSS reply; ExecuteDirect on this
            // statement refuses to start while it is set.
            get { return m_ExecInProg; }
            set { m_ExecInProg = value; }
        }
        /// <summary>
        /// Check if cursor is open or not
        /// </summary>
        /// <returns>bool open or close</returns>
        internal bool CursorOpen
        {
            get { return m_CursorOpen; }
            set { m_CursorOpen = value; }
        }

        /// <summary>
        /// Gets whether the cursor is of bad type
        /// </summary>
        /// <returns>
        /// Indicates the cursor is of type bad type 
        /// </returns>
        internal bool IsBadType
        {
            get { return m_IsBadType; }
            set { m_IsBadType = value; }
        }

        /// <summary>
        /// Gets the isolation type for the current execution
        /// </summary>
        internal SQL_ISOLATION ExecISOLevel
        {
            get { return m_ExecISOLevel; }
            set { m_ExecISOLevel = value; }
        }
        /// <summary>
        /// Gets UCI Parameter Collection
        /// </summary>
        /// <returns>Returns the UCI Param Collection  </returns>
        public UciParamCollection GetUciParameterCollection()
        {
            return m_UciParameterCollection;
        }

        internal int MaxUserBind
        {
            get { return m_MaxUserBind; }
            set { m_MaxUserBind = value; }
        }
        internal States State
        {
            get { return m_State; }
            // The internal setter lets other driver code move the statement between states
            // directly.
            set { m_State = value; }
        }

        /// <summary>
        /// Dump IBM UCI Statement
        /// </summary>
        public override String ToString()
        {
            string lResultString;

            // Used in trace output; shows the cursor handle and the semicolon-terminated SQL.
            lResultString = "Cursor #:" +  m_CursRefNum + " and SQL Stmt:" + m_OutSql;
            return lResultString;
        }
        /// <summary>
        /// IBM UCI Statement Method to Constructor 
        /// </summary>
        /// <param name="pUciConnection">constructor value</param>
        public UciStatement(UciConnection pUciConnection)
        {

            UciTrace.EnterIf (UciTrace.GetTraceCond (System.Diagnostics.TraceLevel.Info),
                              "UciStatement::UciStatement()" );
        
            // Registers the new statement with the connection and, along the way, closes server
            // cursors left by statements that were disposed without Close.
            m_UciConnection = pUciConnection;            

            // A disconnected connection is reported through the connection's error handler before
            // the statement list is touched.
            if (!m_UciConnection.IsConnected)
            {
                m_UciConnection.ProcessReturnError("SS_NOT_CONNECTED", 0);
            }
            

            UciStatementCollection lUciStatements = m_UciConnection.GetUciStatements();
            // Disposed statements are gathered into a separate list and removed after the loop, so
            // the connection's collection is not changed while it is being enumerated.
            List<UciStatement> lTobeRemoved =
               new List<UciStatement>();

             foreach (UciStatement lUciStmt in lUciStatements)
            {
                 if (lUciStmt.m_Disposed)
                 {
                     // CloseCursor is called whatever m_CursorOpen says, so each disposed
                     // statement sends a close request for its last cursor handle.
                     lUciStmt.CloseCursor();
                     UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciStatement::UciStatement(), Closing Disposed Statement" + lUciStmt.ToString());
                     lTobeRemoved.Add(lUciStmt);
                 }
            }
             foreach (UciStatement lUci in lTobeRemoved)
             {
                 lUciStatements.Remove(lUci);
             }
            m_ExecInProg = false;
            // The Contains check keeps a statement from appearing twice in the connection's list.
            if (!m_UciConnection.GetUciStatements().Contains(this))
                 m_UciConnection.GetUciStatements().AddLast(this);
            // A new statement starts in STATE1 with no cursor and no SQL.
            m_State = States.STATE1;
            
            // Instance fields start null, so both collections are created here.
            if (m_UciParameterCollection == null)
                m_UciParameterCollection = new UciParamCollection();
            if (m_UciColumnCollection == null)
                m_UciColumnCollection = new UciColumnCollection();

            UciTrace.ExitIf(UciTrace.GetTraceCond (System.Diagnostics.TraceLevel.Info),
                "UciStatement::UciStatement()" );

        }
        // Called by the garbage collector.
        // This is to take care of the situation, where
        // the user has not specifically closed statement
        ~UciStatement()
        {
            // Runs only when Dispose() was not called. Dispose(false) just marks the statement
            // disposed, leaving its server cursor for the next constructor's sweep to close.
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::~UciStatement()");

                Dispose(false);  // false since not called via Dispose() .. no managed obj cleanup

                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::~UciStatement()()");
            }
            catch (ObjectDisposedException)
            {
                // discard possible exception
                // if we have been already disposed
            }
        }

        /// <summary>
        /// Calls instance-specific cleanup logic, and asks system not to call finalizer.
        /// </summary>
        public void Dispose()
        {

            UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
               "UciStatement::Dispose()");

            Dispose(true);  // true: OK to cleanup managed objects
                
            // Dispose(true) has already marked the object, so the finalizer would only repeat that
            // work.
            System.GC.SuppressFinalize(this); // ok to not call finalizer

            UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
               "UciStatement::Dispose()");
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing">indicates managed vs unmanaged cleanup</param>
        private void Dispose(bool disposing)
        {
            // Repeat calls skip the collection clearing, and the flag is set either way. Dispose
            // sends nothing to the server, so the cursor stays open until a later UciStatement
            // constructor sweeps it.
            if (!m_Disposed)
            {
                // Release managed resources only if disposing = true
                if (disposing)
                {
                    // Managed collections are cleared only when called from Dispose(), since
                    // during finalization they may already have been finalized themselves.
                    m_UciColumnCollection.Clear();
                    m_UciParameterCollection.Clear();
                }
            }

            m_Disposed = true;

            return;
        }
        /// <summary>
        /// IBM UCI Statement Method closes all the resources associated to it
        /// </summary>
        public void Close()
        {
            string lLine;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::Close()");

            
                // The connection is busy executing for another statement while this one is not
                // executing, which counts as a function-sequence error.
                if (!m_ExecInProg && m_UciConnection.ExecInProgress)
                {
                    m_UciConnection.ProcessReturnError("SS_FUNC_SEQ_ERR", 0);
                }


                if (m_CursorOpen || m_IsaCall)
                {
                    // With autocommit on and TxBehavior off, ExecuteDirect can leave IsTxStarted
                    // set while a cursor is open; closing the cursor or call ends that implicit
                    // transaction.
                    if (m_UciConnection.AutoCommit == true
                        &&
                        m_UciConnection.UciDSConfig.TxBehavior == false)
                    {
                        m_UciConnection.IsTxStarted = false;
                    }

                    // Only executed statements (STATE3 or STATE4) move back; a prepared or idle
                    // statement keeps its state.
                    if ((m_State == States.STATE3) || (m_State == States.STATE4))
                    {
                        if (m_ExecType)
                            m_State = States.STATE1;
                        else
                            m_State = States.STATE2;
                    }
                }
                else if (m_IsaDatam)
                {
                        // DATAM statements get the same state rollback but no change to the
                        // transaction flag.
                        if ((m_State == States.STATE3) || (m_State == States.STATE4))
                          {
                            if (m_ExecType)
                                m_State = States.STATE1;
                            else
                                m_State = States.STATE2;
                         }
                }
                if (m_CursorOpen)
                {
                    // Closing the server cursor and leaving the connection's list happen together
                    // under the statement lock, the lock that Prepare and ExecuteDirect also hold.
                    lock (this)
                    {
                        CloseCursor();
                        m_UciConnection.GetUciStatements().Remove(this);

                    }
                }
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::Close()");
            }
            catch (System.ObjectDisposedException ObjDispException)
            {
                // ObjectDisposedException is only traced and swallowed, so Close on a torn-down
                // statement returns normally.
                lLine = ObjDispException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), lLine);
            }
            catch (UniRPCConnectionException)
            {
                // Any RPC or driver failure during Close marks the whole connection disconnected
                // before rethrowing, so later statements on it see IsConnected false.
                m_UciConnection.IsConnected = false;
                throw;
            }
            catch (UniRPCPacketException)
            {
                m_UciConnection.IsConnected = false;

                throw;
            }
            catch (UciException)
            {
                m_UciConnection.IsConnected = false;

                throw;
            }
            catch (System.Exception SysException)
            {
                m_UciConnection.IsConnected = false;

                // Other exceptions are wrapped in UciException with the generic message prefix,
                // without the original attached as inner exception.
                lLine = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), lLine);
                throw new UciException(lLine);

            }

        }




        /// <summary>
        /// IBM UCI Statement Method to Prepare String
        /// </summary>
        /// <param name="pSQL">Prepare String</param>


        public void Prepare(string pSQL)
        {
            // The lock serializes Prepare with ExecuteDirect and with Close's cursor step on this
            // instance, since all of them change its cursor flags and state.
            lock (this)
            {

                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::Prepare()");

                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                                    "UciStatement::Prepare() and SQL Statement:" + pSQL);

                // Null SQL fails before any state changes; the thrown UciException carries the
                // ArgumentNullException's message text.
                if (pSQL == null)
                {
                    UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                            "SQL Stmt is NULL in UciStatement::Prepare()");
                    throw new UciException(GenericErrorMessage + new ArgumentNullException().Message);
                }

                // Order matters: schema stripping rewrites pSQL first, m_InSql records the result,
                // DoMarkers derives m_OutSql from it, and ServerPrepare sends m_OutSql.
                StripOutSchemaName(ref pSQL);

                m_InSql = pSQL;


                DoMarkers();
                // Cleared so that a cancel from an earlier execution does not make ServerPrepare
                // skip its describe step.
                m_Cancelled = false;
                ServerPrepare();
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::Prepare()");
            }

        }

        /// <summary>
        /// IBM UCI Statement Method to create the result set
        /// </summary>
        /// <returns>UciResult</returns>
        public UciResult CreateResultSet()
        {
            UciTrace.EnterIf (UciTrace.GetTraceCond (System.Diagnostics.TraceLevel.Info),
                              "UciStatement::CreateResultSet()" );

            // Each call constructs a new UciResult for this statement and traces it.
            UciResult lResult = new UciResult(this);

            UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                     "UciResult:" + lResult.ToString());
            


            UciTrace.ExitIf (UciTrace.GetTraceCond (System.Diagnostics.TraceLevel.Info),
                "UciStatement::CreateResultSet()");

            return lResult;
        }


        /// <summary>
        /// IBM UCI Statement Method to Execute Direct 
        /// </summary>
        /// <param name="pSQL">Get the value for SQL Stmt</param>
        public void ExecuteDirect(string pSQL)
        {
            
            Boolean lTxBehavior;
            string lLine;
            lock (this)
            {
                try
                {
                    UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                       "UciStatement::ExecuteDirect()");

                    UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                                        "--SQL Statement: " + pSQL);

                    if (pSQL == null)
                    {
                        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                                "SQL Stmt is NULL in UciStatement::ExecuteDirect()");

                        throw new UciException(GenericErrorMessage + new ArgumentNullException(). Message);
                    }

                    // A statement still inside ServerExecuteSql cannot start another execution;
                    // the connection reports a function-sequence error.
                    if (m_ExecInProg)
                    {
                        m_UciConnection.ProcessReturnError("SS_FUNC_SEQ_ERR", 0);
                    }

                    // Direct re-execution is refused while an executed SELECT is in STATE3 or the
                    // statement is in STATE4; Close moves such statements back to STATE1 or STATE2
                    // first.
                    if ((m_State == States.STATE3 && m_IsaSelect) || (m_State == States.STATE4))
                    {
                        m_UciConnection.ProcessReturnError("SS_INVALID_CURSOR", 0);
                    }

                    StripOutSchemaName(ref pSQL);

                    m_InSql = pSQL;

                    DoMarkers();
                    m_Cancelled = false;

                    // ServerPrepare opens a fresh cursor every time, closing any previous one, so
                    // ExecuteDirect never reuses an earlier prepare.
                    ServerPrepare();

                    #region TxBehavior
                    // Before executing, the transaction is marked started: under autocommit only
                    // when TxBehavior is off, and under manual commit only if none is started yet.
                    if (m_UciConnection.AutoCommit)
                    {
                        if (m_UciConnection.UciDSConfig.TxBehavior == false)
                            m_UciConnection.IsTxStarted = true;
                    }
                    else
                    {
                        if (m_UciConnection.IsTxStarted == false)
                        {
                            m_UciConnection.IsTxStarted = true;
                        }
                    }
                    #endregion TxBehavior
                    // Executes with the transaction flag already set, so any nested level read by
                    // ServerExecute reflects it.
                    ServerExecute();
                     #region TxBehavior
                        // After an autocommit execution with TxBehavior off, the implicit
                        // transaction ends here only if m_CursorOpen is false by now; otherwise
                        // IsTxStarted stays set and Close clears it.
                        if (m_UciConnection.AutoCommit)
                        {
                            lTxBehavior = m_UciConnection.UciDSConfig.TxBehavior;

                            if (!lTxBehavior && !m_CursorOpen)
                                m_UciConnection.IsTxStarted = false;
                        }

                    #endregion TxBehavior

                    m_State = States.STATE3;
                    m_ExecType = true;//ExecuteDirect is marked so that Close returns the statement to STATE1
                    UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ExecuteDirect()");
                }
                catch (UciException ex)
                {
                    #region TxBehavior
                    // On failure the same autocommit reset runs and the state drops to STATE1, so
                    // the statement can be prepared or executed afresh; only UciException is
                    // handled, and other exception types leave the state as it was.
                    if (m_UciConnection.AutoCommit)
                    {
                        lTxBehavior = m_UciConnection.UciDSConfig.TxBehavior;

                        if (!lTxBehavior && !m_CursorOpen)
                            m_UciConnection.IsTxStarted = false;
                    }

                    #endregion TxBehavior
                    m_State = States.STATE1;
                    lLine = ex.Message;
                    UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), lLine);
                    throw ex;
                }
            }

        }
        /// <summary>
        /// Removes database and schema information from the SQL statement if present.
        /// </summary>
        /// <param name="pSQL"></param>
        private void StripOutSchemaName(ref string pSQL)
        {
            // Trims, then collapses every line break and the whitespace around it into one space;
            // for example "SELECT *", a line break, then "   FROM T" becomes "SELECT * FROM T".
            pSQL = pSQL.Trim();
            string lStrRegExp = @"\s*\r?\n\s*";
            pSQL = Regex.Replace(pSQL, lStrRegExp, @" ");

            // Only the exact upper, lower or capitalized spellings of SELECT, INSERT, UPDATE and
            // DELETE are recognized, and only when the connection is flagged IsU2File; matching is
            // by substring, so the words may appear anywhere in the text.
            if ((m_UciConnection.IsU2File == true) && (pSQL.Contains("SELECT") || pSQL.Contains("INSERT")
                || pSQL.Contains("DELETE") || pSQL.Contains("UPDATE")
                || pSQL.Contains("select") || pSQL.Contains("insert")
                || pSQL.Contains("Select") || pSQL.Contains("Insert")
                || pSQL.Contains("Delete") || pSQL.Contains("Update")
                || pSQL.Contains("delete") || pSQL.Contains("update")))
            {

                string lStrSchema = string.Empty;
                // No dot, or a dot only at index 0, skips the rewrite.
                if (pSQL.IndexOf(".") > 0)
                {

                    // For an account given as a host, a backslash and my.acct, only the text after
                    // the last backslash is kept and its dots become underscores, giving my_acct;
                    // an account without a backslash is converted the same way as a whole.
                    string lAccountName = m_UciConnection.AccountName;
                    // AccountName may be full path if preceded by {host name}\\ 
                    // Only need pointer name if dot notation

                    if (lAccountName.Contains("\\"))
                    {

                        // Remove host name from the Account Name
                        int ilastIndexOf;
                        ilastIndexOf =
                            lAccountName.LastIndexOf('\\');
                        if (ilastIndexOf > 0)
                        {
                            string lAccountNameNoHost = lAccountName.Substring(ilastIndexOf + 1);
                            
                            // Have SQL send AccountName with an underbar instead of period           
                            lStrSchema = lAccountNameNoHost.Replace(".", "_");
                          
                        }

                    }

                    else
                    {
                        lStrSchema = lAccountName.Replace(".", "_");
                    }

                    // Only support Account no dot notation (0 indexed)

                    pSQL = pSQL.Replace(lStrSchema + ".", string.Empty);                    
                }
            }
            else if (pSQL.Contains("call") || pSQL.Contains("CALL"))
            {
                // CALL statements are examined here only when the U2File DML branch above did not
                // apply; the test is for the substrings call or CALL.
                if (m_UciConnection.DatabaseType == U2DatabaseType.Universe)
                {
                    // For HS.OLEDBINFO calls on a U2File Universe connection, the account name
                    // with its dots turned to underscores is replaced by a single dot wherever it
                    // appears.
                    if (m_UciConnection.IsU2File == true && pSQL.Contains("HS.OLEDBINFO"))
                    {
                        string lAccountName = m_UciConnection.AccountName;
                        string lStrSchema = lAccountName.Replace(".", "_");
                        if (pSQL.Contains(lStrSchema))
                        {
                            pSQL = pSQL.Replace(lStrSchema, ".");
                        }
                    }
                    else
                    {
                        // Otherwise, when the character after the first dot is a double quote or
                        // an asterisk, everything from index 5 up to and including that dot is
                        // removed, index 5 being just past CALL and a space. In CALL SCH."PROC"
                        // the first dot is at 8, so Remove(5, 4) deletes SCH. and leaves CALL
                        // "PROC".
                        String lStrOrig = pSQL;
                        int lIntCount = lStrOrig.IndexOf('.', 0);
                        if (lIntCount != -1)
                        {
                            if (lStrOrig.Substring(lIntCount + 1, 1) == "\"" || lStrOrig.Substring(lIntCount + 1, 1) == "*")
                            {
                                pSQL = lStrOrig.Remove(5, (lIntCount + 1) - 5);
                            }
                        }
                    }
                }
            }
            // Unidata rewriting runs after the branches above, on whatever text they produced.
            if (m_UciConnection.DatabaseType == U2DatabaseType.Unidata)
            {
                if (pSQL.Contains("call") || pSQL.Contains("CALL"))
                {
                    // The first entry of the connection's SchemaCollection is taken as the schema;
                    // the quoted form "schema". is removed first, and if the bare name still
                    // appears, schema. is removed too.
                    string schemaName = m_UciConnection.SchemaCollection[0];
                    if (pSQL.Contains(schemaName))
                    {
                        string s = "\"" + schemaName + "\".";
                        pSQL = pSQL.Replace(s, string.Empty);
                        if (pSQL.Contains(schemaName))
                        {
                            string s1 = schemaName + ".";
                            pSQL = pSQL.Replace(s1, string.Empty);
                        }
                    }
                }
                else
                {
                    // Non-CALL Unidata SQL has every double quote removed, so a quoted identifier
                    // such as "CUST" is sent as CUST.
                    StringBuilder sb = new StringBuilder(pSQL);
                    pSQL = sb.Replace("\"", string.Empty).ToString();
                }
            }
        }

        /// <summary>
        /// Appends a semicolon unless the trimmed text already ends with one: SELECT 1 becomes
        /// SELECT 1; and SELECT 1; is kept as is.
        /// </summary>
        private void DoMarkers()
        {
            bool lIsSemiColon;

            lIsSemiColon = m_InSql.Trim().EndsWith(";");
            m_OutSql = lIsSemiColon ? m_InSql : m_InSql + ";";
        }

        /// <summary>
        /// Replaces any existing server cursor with a new one, associates m_OutSql with it and
        /// classifies the statement from the returned call flag. Unless describing before execution
        /// is off or the statement is a CALL, it then describes the columns now or marks the
        /// describe as done. Any failure leaves the statement in STATE1 and is rethrown as
        /// UciException.
        /// </summary>
        private void ServerPrepare()
        {
            int lCallFlag;
            string lErrMsg;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerPrepare()");

                // m_CursorOpen is cleared before CloseCursor, so the flag is already false even if
                // the close throws.
                if (m_CursorOpen)
                {
                    m_CursorOpen = false;
                    CloseCursor();
                }

                OpenServerCursor();

                m_CursorOpen = true;

                // A new cursor has no parameter definitions, column descriptions or end-of-data
                // mark yet.
                m_BindDefined = false;
                m_SqDescribe = false;
                m_FetchEOD = false;

                AssociateServerCursor(out lCallFlag);

                // The reply's call flag is compared with the CallStmtType codes; a flag matching
                // none leaves all three kind flags false.
                m_IsaCall = (lCallFlag == (int)CallStmtType.CALLS_STMT ? true : false);
                m_IsaSelect = (lCallFlag == (int)CallStmtType.SELECT_STMT ? true : false);
                m_IsaDatam = (lCallFlag == (int)CallStmtType.DATAM_STMT ? true : false);

                // The base count is -1 for SELECT or unclassified statements and 0 for others, so
                // a DML statement that touches 3 rows ends with 0 + 3 = 3 after ServerExecuteSql.
                if (m_IsaSelect)
                    m_RecordsAffected = -1;
                else if (lCallFlag == (int)CallStmtType.NO_STMTTYPE)
                    m_RecordsAffected = -1;
                else
                    m_RecordsAffected = 0;

                // With DescB4Exec off, or for a CALL, the method returns here: the kind flags stay
                // set for ParameterBind and ServerExecuteSql, m_SqDescribe stays false so
                // ServerExecute describes after executing, and m_State is not moved to STATE2.
                if (!m_UciConnection.UciDSConfig.DescB4Exec || lCallFlag == (int)CallStmtType.CALLS_STMT)
                    return;

                if (!m_Cancelled)
                {
            
                    // DATAM statements, and on Universe statements of no recognized kind, skip the
                    // describe by marking it done; everything else is described now, which also
                    // sets m_SqDescribe so ServerExecute will not describe again.
                    if ((m_IsaDatam == true) || ((m_UciConnection.DatabaseType == U2DatabaseType.Universe) && (m_IsaCall == false) && (m_IsaSelect == false) && (m_IsaDatam == false)))
                        m_SqDescribe = true;
                    else
                        ServerColDescribe();
                }

                // On this path the kind flags are cleared before execution, so ParameterBind and
                // ServerExecuteSql see m_IsaCall as false and Close no longer sees a CALL or
                // DATAM.
                m_IsaCall = false;
                m_IsaSelect = false;
                m_IsaDatam = false;

                // Reaching STATE2 means the statement is prepared and, where needed, described.
                m_State = States.STATE2;


                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerPrepare()");
            }

            catch (UniRPCConnectionException UniRPCConnException)
            {
                // Every failure path resets the state to STATE1; the RPC exceptions are wrapped
                // with any inner message appended, and UciException is rethrown as it came.
                m_State = States.STATE1;
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                m_State = States.STATE1;
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (UciException UciException)
            {
                m_State = States.STATE1;
                lErrMsg = UciException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw UciException;
            }
            catch (Exception SysException)
            {
                m_State = States.STATE1;
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                               lErrMsg);
                throw new UciException(lErrMsg);
            }
        }

        /// <summary>
        /// Sends CLOSESS_FUNC for the current cursor handle and, after the reply's error codes have
        /// gone to the connection's handlers, clears the open, bind, describe and end-of-data
        /// flags.
        /// </summary>
        private void CloseCursor()
        {
            int lError = 0;
            int lServerError = 0;
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            string lErrMsg;

            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::CloseCursor()");

                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                        "Cursor #:" + m_CursRefNum + "--SQL Statement in UciStatement::CloseCursor(): " + m_InSql);
                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                // Request layout: slot 0 cursor handle, slot 1 function code, slot 2 a trailing 0.
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                lOutPacket.UniRPCPMessage.WriteInteger(1, (int)ClientUciFunctionCodeType.CLOSESS_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(2, 0);
                m_UciConnection.UniRPCConnection.Call();
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lError);
                }
                if (lServerError != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                // These flags are reset only after a reply has arrived, so a failed Call leaves
                // them as they were.
                m_CursorOpen = false;
                m_BindDefined = false;
                m_SqDescribe = false;
                m_FetchEOD = false;

                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::CloseCursor()");
            }
            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                   lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg);

            }
        }


        
        /// <summary>Executes all SQl Statements
        /// </summary>
        private void ServerExecute()
        {
            // Parameters are defined once per cursor and bound on every execute; then the
            // statement runs, its columns are described if still needed, and output parameters are
            // fetched.
            UciTrace.EnterIf (UciTrace.GetTraceCond (System.Diagnostics.TraceLevel.Info),
                              "UciStatement::()ServerExecute");

            if (m_ParamCount > 0)
            {
                UciParameter lColParams;
                // ParameterDefine sends one request per parameter in the collection's order;
                // m_BindDefined keeps later executes on the same cursor from redefining them.
                if (!m_BindDefined )
                {

                    foreach (UciParameter lColParam in m_UciParameterCollection)
                    {
                        lColParams = lColParam;
                        ParameterDefine(lColParams.ParameterNumber,
                            lColParams.Dtype, lColParams.Sqltype,
                            lColParams.Prec, lColParams.Scale,
                            lColParams.Paramtype);

                        if (lColParams.Paramtype == ParamType.SQL_PARAM_OUTPUT
                            ||
                            lColParams.Paramtype == ParamType.SQL_PARAM_INPUT_OUTPUT)
                        {
                            m_HasOutParams = true;
                        }


                    }
                    m_BindDefined = true;
                }

                // Values are bound on every execute, so changed ParamValue entries are sent each
                // time.
                ParameterBind();
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::()ServerExecute");
            }

            // With no parameters there is nothing to define, so the step is marked done while a
            // cursor is open.
            if (m_CursorOpen && !m_BindDefined)
            {
                m_BindDefined = true;
            }

            // Captured before execution, so ExecNestLevel matches the level ServerExecuteSql uses
            // to choose the isolation level.
            m_ExecNestLevel = m_UciConnection.TxNextLevel;

            ServerExecuteSql();


            // Describing happens here only if ServerPrepare did not already describe or skip it.
            if (!m_SqDescribe)
            {
                ServerColDescribe();
            }

            if(m_HasOutParams)
            {
                ServerFetchOutputParameters();
            }

        }
        /// <summary>
        /// Fetch the Output Parameters of the calls
        /// </summary>
        private void ServerFetchOutputParameters()
        {
            // Asks the server for output values, sending the total parameter count, and stores the
            // returned byte arrays, decoded with the connection encoding, into the output and
            // input-output parameters in collection order.
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            int lError = 0;
            int lServerError = 0;

            int lParamCount;
            int lOutParamCount;
            string lErrMsg;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerFetchOutputParameters()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, this.CursorRefNum);
                lParamCount = this.GetUciParameterCollection().Count;
                lOutPacket.UniRPCPMessage.WriteInteger(1, lParamCount);
                lOutPacket.UniRPCPMessage.WriteInteger(2, (int)ClientUciFunctionCodeType.FETCH_PARAM_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(3, 0);
                m_UciConnection.UniRPCConnection.Call();
                // Reply slot 0 is the RPC error, slot 1 the server error and slot 2 the number of
                // output values that follow.
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("HSTMT_TRANS_ERR", lError);
                }
                if (lServerError != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                lOutParamCount = lInPacket.UniRPCPMessage.ReadInteger(2);
                // A reply with no output values is only logged, and the parameters keep their
                // previous values.
                if (lOutParamCount == 0)
                {
                    lErrMsg = GetGenericMessage("Number of Output Parameters = 0",
                        "UciStatement", "ServerFetchOutputParameters");
                    UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                        lErrMsg);
                    return;
                }
                Array lByteData;
                lByteData = Array.CreateInstance(typeof(Byte[]), lOutParamCount);
                // Reply slots 3 onward hold one byte array per output value.
                for (int i = 0; i < lOutParamCount; i++)
                {
                    byte[] lArray;
                    lArray = lInPacket.UniRPCPMessage.ReadByteArray(3 + i);
                    lByteData.SetValue(lArray, i);
                }
                int k = 0;
                UciParamCollection lParamCol = this.GetUciParameterCollection();

                // Values are matched by position among output-type parameters: with parameter 1
                // input, 2 output and 3 input-output, value 0 goes to parameter 2 and value 1 to
                // parameter 3.
                foreach (UciParameter lParam in lParamCol)
                {
                    if (lParam.Paramtype == ParamType.SQL_PARAM_OUTPUT
                        ||
                        lParam.Paramtype == ParamType.SQL_PARAM_INPUT_OUTPUT)
                    {
                        lParam.ParamValue = ByteArrayToUniCodeString((byte[]) lByteData.GetValue(k), m_UciConnection.UciEncoding);
                        k++;
                    }
                }

                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciStatement::ServerFetchOutputParameters()");
            }

            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg);
            }
        }

        /// <summary>
        /// Sends one parameter's number, data type, SQL type, precision, scale and direction in
        /// slots 1 to 6 after the cursor handle, followed by PARAM_DEFINE_FUNC and a trailing 0.
        /// Only the two RPC exception types are caught and wrapped; anything else, including a
        /// UciException from the error handlers, propagates unchanged.
        /// </summary>
        private void ParameterDefine(int pParameterNumber,int pDtype,
                                        U2SqlType pSqltype,int pPrec,
                                        int pScale,ParamType pParamtype)
        {
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            int lError = 0;
            int lServerError = 0;
            string lErrMsg;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ParameterDefine()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                lOutPacket.UniRPCPMessage.WriteInteger(1, pParameterNumber);
                lOutPacket.UniRPCPMessage.WriteInteger(2, pDtype);
                lOutPacket.UniRPCPMessage.WriteInteger(3, (int)pSqltype);
                lOutPacket.UniRPCPMessage.WriteInteger(4, pPrec);
                lOutPacket.UniRPCPMessage.WriteInteger(5, pScale);
                lOutPacket.UniRPCPMessage.WriteInteger(6, (int)pParamtype);
                lOutPacket.UniRPCPMessage.WriteInteger(7, (int)ClientUciFunctionCodeType.PARAM_DEFINE_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(8, 0);
                m_UciConnection.UniRPCConnection.Call();
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("HSTMT_TRANS_ERR", lError);
                }
                if (lServerError != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciParameter::ParameterDefine()");
            }

            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
        }


        /// <summary>
        /// Sends every parameter's value as a byte array in one BINDPARAMS request: cursor handle
        /// in slot 0, parameter count in slot 1, values from slot 2, then the function code and a
        /// trailing 0. With 3 parameters the values fill slots 2 to 4, the code goes in slot 5 and
        /// the 0 in slot 6.
        /// </summary>
        private void ParameterBind()
        {
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            int lError = 0;
            int lServerError = 0;
            byte[] lByteData;
            string lStringData;
            string lErrMsg;
            //For Date
            string lDateStr;
            DateTime lDateValue;
            int lInternalDate;
            //For TimeSpan
            string lTimeStr;
            int lInternalTime;

            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ParameterBind()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                lOutPacket.UniRPCPMessage.WriteInteger(1, m_UciParameterCollection.Count);
                int j = 0;
                foreach (UciParameter lColParam in m_UciParameterCollection)
                {
                    lByteData = null;
                    // For a CALL, null sends an empty array, DBNull sends a single SqlNul byte,
                    // and anything else is sent as its string form in the connection encoding.
                    if (m_IsaCall == true)
                    {
                        if (lColParam.ParamValue == null)
                            lByteData = new byte[0];
                        else if (lColParam.ParamValue == System.DBNull.Value)
                        {
                            lByteData = new byte[1];
                            lByteData[0] = m_UciConnection.SqlNul;
                        }
                        else
                        {
                            lStringData = Convert.ToString(lColParam.ParamValue);
                            lByteData = UniCodeStringToByteArray(lStringData, m_UciConnection.UciEncoding);
                        }
                    }
                    else
                    {
                        lStringData = System.String.Empty;
                        // Otherwise a byte array is sent unchanged and DBNull becomes the single
                        // SqlNul byte; other values go through the type-specific conversion below.
                        if (lColParam.ParamValue is Byte[])
                        {
                            lByteData = (Byte[])lColParam.ParamValue;
                        }
                        else if (lColParam.ParamValue == System.DBNull.Value)
                        {
                            lByteData = new byte[1];
                            lByteData[0] = m_UciConnection.SqlNul;
                        }
                        else
                        {
                            if (lColParam.Sqltype == U2SqlType.SQL_DATE)
                            {
                                // Universe receives a date as the internal number that
                                // UciDateTime.DateTimeToInternal makes from year, month and day,
                                // sent as decimal text; any value whose string form parses as a
                                // date is accepted.
                                if (m_UciConnection.DatabaseType == U2DatabaseType.Universe)
                                {
                                    lDateStr = Convert.ToString(lColParam.ParamValue);
                                    lDateValue = Convert.ToDateTime(lDateStr);
                                    lInternalDate = UciDateTime.DateTimeToInternal(lDateValue.Year, lDateValue.Month, lDateValue.Day);
                                    lStringData = Convert.ToString(lInternalDate);
                                }
                                else
                                {
                                    // Other databases need ParamValue to be a DateTime already.
                                    // The "u" format yields yyyy-MM-dd HH:mm:ssZ, and keeping the
                                    // text before the space sends only yyyy-MM-dd; a value of
                                    // another type raises InvalidCastException, which is rethrown
                                    // as UciException.
                                    lDateValue = (DateTime)lColParam.ParamValue;

                                    lDateStr = lDateValue.ToString("u");
                                    string[] dt = lDateStr.Split(new char[] { ' ' });
                                    lStringData = dt[0];
                                }
                            }
                            else if (lColParam.Sqltype == U2SqlType.SQL_TIME)
                            {
                                // Times are parsed through DateTime, so only hour, minute and
                                // second reach UciDateTime.TimeSpanToInternal and fractions of a
                                // second are dropped.
                                lTimeStr = Convert.ToString(lColParam.ParamValue);
                                lDateValue = Convert.ToDateTime(lTimeStr);
                                lInternalTime = UciDateTime.TimeSpanToInternal(lDateValue.Hour, lDateValue.Minute, lDateValue.Second);
                                lStringData = Convert.ToString(lInternalTime);

                            }
                            else
                            {
                                // Other SQL types are sent as their string form; Convert.ToString
                                // turns null into an empty string.
                                lStringData = Convert.ToString(lColParam.ParamValue);
                            }
                            lByteData = UniCodeStringToByteArray(lStringData, m_UciConnection.UciEncoding);
                        }
                    }
                    lOutPacket.UniRPCPMessage.WriteByteArray(j + 2, lByteData);
                    j++;
                }
                // After the loop j equals the parameter count, so the function code lands right
                // after the last value.
                lOutPacket.UniRPCPMessage.WriteInteger(j + 2, (int)ClientUciFunctionCodeType.BINDPARAMS_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(j + 3, 0);
                m_UciConnection.UniRPCConnection.Call();
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lError);
                }
                if (lServerError != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ParameterBind()");
            }
            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCConnException);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (InvalidCastException ValidEx)
            {
                lErrMsg = GenericErrorMessage + ValidEx.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                            lErrMsg);
                throw new UciException(lErrMsg, ValidEx);
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                   lErrMsg);
                throw new UciException(lErrMsg, SysException);
            }
        }

        /// <summary>
        /// Runs the associated statement on the server, choosing the isolation level, adding the
        /// reported row count to m_RecordsAffected and turning the server status into m_Cancelled.
        /// </summary>
        private void ServerExecuteSql()
        {
            int lError = 0;
            int lServerError = 0;
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            string lErrMsg;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerExecuteSql()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                // Inside a nested transaction (TxNextLevel above 0) the current isolation is kept;
                // otherwise the connection's configured level is requested.
                if (m_UciConnection.TxNextLevel > 0)
                {
                    m_ExecISOLevel = SQL_ISOLATION.SQL_TXN_CURRENT;
                }
                else
                {
                    m_ExecISOLevel = m_UciConnection.ProcessIsolationLevel;
                }
                lOutPacket.UniRPCPMessage.WriteInteger(1, (int)m_ExecISOLevel);
                lOutPacket.UniRPCPMessage.WriteInteger(2, (int)ClientUciFunctionCodeType.EXECSS_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(3, 0);
                // Both busy flags are raised only around the call: Close on other statements
                // checks the connection's flag, and ExecuteDirect on this statement checks
                // m_ExecInProg.
                m_UciConnection.ExecInProgress = true;
                m_ExecInProg = true;
                m_UciConnection.UniRPCConnection.Call();
                m_ExecInProg = false;
                m_UciConnection.ExecInProgress = false;
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);

                // Reply slot 2 carries the isolation level actually used and slot 3 the row count;
                // a base of 0 and a reported 4 gives 4.
                m_ExecISOLevel = (SQL_ISOLATION) lInPacket.UniRPCPMessage.ReadInteger(2);

                m_RecordsAffected += lInPacket.UniRPCPMessage.ReadInteger(3);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lError);
                }
                // ERRSVRD and ERRCG mark the statement cancelled without raising an error,
                // NOERRSVR clears the mark, and any other non-zero code marks it cancelled and
                // goes to the connection's server-error handler.
                if (lServerError == (int)SvrErrorType.ERRSVRD)
                {
                    m_Cancelled = true;
                }
                else if (lServerError == (int)SvrErrorType.NOERRSVR)
                {
                    m_Cancelled = false;
                }
                else if (lServerError == (int)SvrErrorType.ERRCG)
                {
                    m_Cancelled = true;
                }
                else if (lServerError != 0)
                {
                    m_Cancelled = true;
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                // When m_IsaCall is still set on Unidata, the count is fixed at 1, whatever the
                // server reported.
                if (m_IsaCall == true && m_UciConnection.DatabaseType == U2DatabaseType.Unidata)
                {
                    m_RecordsAffected = 1;
                }
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerExecuteSql()");
            }
            catch (UniRPCConnectionException UniRPCConnException)
            {

                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (Exception SysException)
            {
                lErrMsg = SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw new UciException(lErrMsg);

            }
        }

        /// <summary>
        /// Opens a server cursor for the connection's LogNum and m_CursorName and stores the
        /// returned handle in m_CursRefNum; the handle is read from slot 2 before the error codes
        /// are checked.
        /// </summary>
        private void OpenServerCursor()
        {
            int lErr = 0;
            int lServerErr = 0;
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            string lLine;
            string lErrMsg;

            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::OpenServerCursor()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_UciConnection.LogNum);

                lOutPacket.UniRPCPMessage.WriteByteArrayAsCHAR(1, UniCodeStringToByteArray(m_CursorName, m_UciConnection.UciEncoding));
                lOutPacket.UniRPCPMessage.WriteInteger(2, (int)ClientUciFunctionCodeType.OPENS_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(3, 0);
                m_UciConnection.UniRPCConnection.Call();
                lErr = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerErr = lInPacket.UniRPCPMessage.ReadInteger(1);
                m_CursRefNum = lInPacket.UniRPCPMessage.ReadInteger(2);
                if (lErr != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lErr);
                }
                if (lServerErr != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerErr);
                }
                lLine = "Cursor #" + m_CursRefNum + "--UciStatement::OpenServerCursor()  and SQL String::" + m_InSql;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), lLine);

                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::OpenServerCursor()");
            }
            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (UciException UciException)
            {
                lErrMsg = UciException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                lErrMsg);
                throw UciException;
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                lErrMsg);
                throw new UciException(lErrMsg);

            }
        }



        /// <summary>
        /// Sends m_OutSql for the current cursor and reads back the number of parameter markers
        /// (slot 2) and the statement-kind flag (slot 3), which ServerPrepare uses to classify the
        /// statement. pCallFlag stays 0 if the call fails before slot 3 is read.
        /// </summary>
        private void AssociateServerCursor(out int pCallFlag)
        {
            int lErr = 0;
            int lServerErr = 0;
            pCallFlag = 0;

            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            int j;
            UciParameter lParam;
            UciParameter lPdParam;
            string lErrMsg;

            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::AssociateServerCursor()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);

                lOutPacket.UniRPCPMessage.WriteByteArrayAsCHAR(1, UniCodeStringToByteArray(m_OutSql, m_UciConnection.UciEncoding));
                lOutPacket.UniRPCPMessage.WriteInteger(2, (int)ClientUciFunctionCodeType.ASSOC_STMT_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(3, 0);
                m_UciConnection.UniRPCConnection.Call();
                lErr = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerErr = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lErr != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lErr);
                }
                if (lServerErr != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerErr);
                }
                m_ParamCount = lInPacket.UniRPCPMessage.ReadInteger(2);
                pCallFlag = lInPacket.UniRPCPMessage.ReadInteger(3);
                // Parameters the caller already added are kept, and only missing numbers get an
                // empty UciParameter: with 3 markers and parameters 1 and 2 present, only
                // parameter 3 is created. Parameters numbered above the marker count stay in the
                // collection.
                for (j = 0; j < m_ParamCount; j++)
                {
                    lParam = m_UciParameterCollection.FindUciParameter(j + 1);
                    if (lParam == null)
                    {
                        lPdParam = new UciParameter();
                        lPdParam.ParameterNumber = (j + 1);
                        m_UciParameterCollection.Add(lPdParam);
                    }
                }

                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::AssociateServerCursor()");
            }

            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                   lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (UciException UciException)
            {
                lErrMsg = UciException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lErrMsg);
                throw UciException;
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                   lErrMsg);
                throw new UciException(lErrMsg);

            }
        }

        /// <summary>
        /// Cancels the statement on the server
        /// </summary>
        public void ServerCancel()
        {
            // Sends CANCEL_FUNC for the current cursor; m_Cancelled is set only after the reply's
            // error codes have been handled, and the next Prepare or ExecuteDirect clears it
            // again.
            int lError = 0;
            int lErrorCode = 0;
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            string lLine;
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerCancel()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                lOutPacket.UniRPCPMessage.WriteInteger(1, (int)ClientUciFunctionCodeType.CANCEL_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(2, 0);
                m_UciConnection.UniRPCConnection.Call();
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lErrorCode = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lError);
                }
                if (lErrorCode != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lErrorCode);
                }
                m_Cancelled = true;
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerCancel()");
            }
            catch (UniRPCConnectionException UniRPCConnException)
            {
                lLine = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lLine = lLine + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                            lLine);
                throw new UciException(lLine);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lLine = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lLine = lLine + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                           lLine);
                throw new UciException(lLine, UniRPCPacketException);
            }
            catch (UciException UciException)
            {
                lLine = UciException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                    lLine);
                throw UciException;
            }
            catch (Exception SysException)
            {
                lLine = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                   lLine);
                throw new UciException(lLine);

            }
        }


        /// <summary>
        /// Requests column descriptions for the current cursor and rebuilds m_UciColumnCollection
        /// from them, one byte array per column starting at reply slot 3.
        /// </summary>
        private void ServerColDescribe()
        {


            int lError = 0;
            int lServerError = 0;
            UniRPCPacket lInPacket;
            UniRPCPacket lOutPacket;
            string lErrMsg;

            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerColDescribe()");

                lInPacket = m_UciConnection.UniRPCConnection.InPacket;
                lOutPacket = m_UciConnection.UniRPCConnection.OutPacket;
                lOutPacket.UniRPCPMessage.WriteInteger(0, m_CursRefNum);
                lOutPacket.UniRPCPMessage.WriteInteger(1, (int)ClientUciFunctionCodeType.DESCRIBE_FUNC);
                lOutPacket.UniRPCPMessage.WriteInteger(2, 0);
                m_UciConnection.UniRPCConnection.Call();
                lError = lInPacket.UniRPCPMessage.ReadInteger(0);
                lServerError = lInPacket.UniRPCPMessage.ReadInteger(1);
                if (lError != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", lError);
                }
                // A server error equal to Convert.ToInt32(m_FetchEOD) is ignored: with FetchEOD
                // true, error 1 passes; with it false, only 0 passes.
                if (lServerError != 0 && lServerError != System.Convert.ToInt32(m_FetchEOD))
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", lServerError);
                }
                m_ColCount = lInPacket.UniRPCPMessage.ReadInteger(2);
                // Slots 0 to 2 plus one per column make m_ColCount + 3 arguments; with 5 columns a
                // reply of up to 9 arguments is accepted, and 10 or more raises UciException.
                if(lInPacket.UniRPCPMessage.ArgumentCount > (m_ColCount + 4))
                {
                    lErrMsg = GetGenericMessage("ArgumentCount failed", "UciStatement", "ServerColDescribe");
                    throw new UciException(lErrMsg);
                }
                // lItems is the number of 4-byte header fields expected in each description;
                // Universe adds one for the auto-increment flag, matching the extra read in
                // CreateColDesc.
                int lItems = (int)ClientUciFunctionCodeType.NSCOLDESCITEMS;

                    if(m_UciConnection.DatabaseType == U2DatabaseType.Universe)
                        lItems++; //Universe also sends the AutoInc flag

                // The old descriptions are discarded before reading, so a failure part-way leaves
                // the collection holding only the columns read so far.
                m_UciColumnCollection.Clear();
                UciColumn lCol = null;
                for (int i = 0; i < m_ColCount; i++)
                {
                    byte[] arr = lInPacket.UniRPCPMessage.ReadByteArray(3 + i);
                   
                    lCol = CreateColDesc(arr, lItems);

                    if(lCol == null)
                    {
                        lErrMsg = GetGenericMessage("CreateColDesc failed", "UciStatement", "ServerColDescribe");
                        throw new UciException(lErrMsg);
                    }
                    // Column numbers are zero-based positions in the reply.
                    lCol.ColumnNumber = i;
                    m_UciColumnCollection.Add(lCol);
                }

                m_SqDescribe = true;
                // The server cursor stays open after a describe, whatever the column count, so
                // Close and the next prepare still close it.
                m_CursorOpen = true;
                // A completed describe clears the bad-type mark.
                m_IsBadType = false;
                if (m_ColCount > 0)
                {
                    m_CursorOpen = true;
                }
                UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::ServerColDescribe()");
            }

            catch (UniRPCConnectionException UniRPCConnException)
            {
                lErrMsg = UniRPCConnException.Message;
                if (UniRPCConnException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCConnException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg);
            }
            catch (UniRPCPacketException UniRPCPacketException)
            {
                lErrMsg = UniRPCPacketException.Message;
                if (UniRPCPacketException.InnerException != null)
                {
                    lErrMsg = lErrMsg + " Inner Exception:" + UniRPCPacketException.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                    lErrMsg);
                throw new UciException(lErrMsg, UniRPCPacketException);
            }
            catch (UciException UciException)
            {
                lErrMsg = UciException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                lErrMsg);
                throw UciException;
            }
            catch (Exception SysException)
            {
                lErrMsg = GenericErrorMessage + SysException.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                   lErrMsg);
                throw new UciException(lErrMsg);

            }
        }
    

        /// <summary>
        /// Decodes one column description: a header of 4-byte integers read with GetInt in a fixed
        /// order, then five strings whose lengths the header gives. It returns null for a null
        /// array or a length mismatch, and ServerColDescribe treats null as failure.
        /// </summary>
        private UciColumn CreateColDesc(byte[] pByteData, int pNumItems)
        {

            if (pByteData == null)
            {

                 UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                   "Byte Array is NULL in UciStatement::CreateColDesc()");   	
                 return null;
            }

            UciColumn lUciCol = new UciColumn(this);
            
            int lIndex = 0;

            // Ten fields come first, then the Universe-only auto-increment flag, then the five
            // string lengths: fifteen integers in all, sixteen on Universe.
            lUciCol.DescListInt = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.SqlType = (U2SqlType) GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.Precision = Convert.ToInt16(GetInt(pByteData, lIndex));
            lIndex += 4;
            lUciCol.Scale = Convert.ToInt16(GetInt(pByteData, lIndex));
            lIndex +=  4;
            lUciCol.DisplaySize = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.IsNullable = Convert.ToBoolean(GetInt(pByteData, lIndex));
            lIndex += 4;
            lUciCol.DbType = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.SqlnkType = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.Size = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.IsUpdatable = Convert.ToBoolean(GetInt(pByteData, lIndex));
            lIndex += 4;

            if(m_UciConnection.DatabaseType == U2DatabaseType.Universe)
            {
                lUciCol.IsAutoInc = Convert.ToBoolean(GetInt(pByteData, lIndex));
                lIndex += 4;
            }
            else
                lUciCol.IsAutoInc = false;

            lUciCol.LabelLen = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.NameLen = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.TableLen = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.FormatLen = GetInt(pByteData, lIndex);
            lIndex += 4;
            lUciCol.ConvLen = GetInt(pByteData, lIndex);
            lIndex +=  4;

            // The array must hold exactly pNumItems integers, the five strings and one extra byte.
            // If pNumItems is 16 and the label, name and table lengths are 5, 5 and 6 with empty
            // format and conversion, the array must be 16*4 + 16 + 1 = 81 bytes.
            if(pByteData.Length != (pNumItems*4 +
                lUciCol.LabelLen + lUciCol.NameLen +
			    lUciCol.TableLen + lUciCol.FormatLen + 
                lUciCol.ConvLen + 1))
            {

                UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),
                                         "String Length is not correct  in UciStatement::CreateColDesc()");   	
                return null;
            }

            // Read the strings from the packet		

            ArraySegment<byte> lArraySegment;

            // Strings follow the header back to back and are decoded with the connection encoding;
            // the extra byte counted above is not read.
            lArraySegment = new ArraySegment<byte>(pByteData, lIndex, lUciCol.LabelLen);
            lUciCol.Label  = ArraySegmentToUniCodeString(lArraySegment, m_UciConnection.UciEncoding);
            lIndex += lUciCol.LabelLen;

            lArraySegment = new ArraySegment<byte>(pByteData, lIndex, lUciCol.NameLen);
            lUciCol.Name   = ArraySegmentToUniCodeString(lArraySegment, m_UciConnection.UciEncoding);
            lIndex += lUciCol.NameLen;

            lArraySegment = new ArraySegment<byte>(pByteData, lIndex, lUciCol.TableLen);
            lUciCol.Table  = ArraySegmentToUniCodeString(lArraySegment, m_UciConnection.UciEncoding);
            lIndex += lUciCol.TableLen;

            lArraySegment = new ArraySegment<byte>(pByteData, lIndex, lUciCol.FormatLen);
            lUciCol.Format = ArraySegmentToUniCodeString(lArraySegment, m_UciConnection.UciEncoding);
            lIndex += lUciCol.FormatLen;

            lArraySegment = new ArraySegment<byte>(pByteData, lIndex, lUciCol.ConvLen);
            lUciCol.Conv   = ArraySegmentToUniCodeString(lArraySegment, m_UciConnection.UciEncoding);
            lIndex += lUciCol.ConvLen;

            	    
            // Only columns with a non-empty name are flagged searchable.
            if(lUciCol.Name.Length > 0)
                lUciCol.Searchable = 1;

            // Each known SQL type gets a type name, DbType and .NET type, and the Size sent by the
            // server is replaced by a fixed value for that type; for an unlisted type the server's
            // Size stays and this method sets no type name or .NET type.
            if(lUciCol.SqlType == U2SqlType.SQL_CHAR)
            {
                lUciCol.DataTypeName = "CHAR";
                lUciCol.ProviderType = DbType.String;
                lUciCol.DotNetType   = Type.GetType("System.String");
                lUciCol.Size         = 254;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_NUMERIC)
            {
                lUciCol.DataTypeName = "NUMERIC";
                lUciCol.ProviderType = DbType.Decimal;
                lUciCol.DotNetType   = Type.GetType("System.Decimal");
                lUciCol.Size         = 16;
            }
           else if(lUciCol.SqlType == U2SqlType.SQL_DECIMAL)
            {
                lUciCol.DataTypeName = "DECIMAL";
                lUciCol.ProviderType = DbType.Decimal;
                lUciCol.DotNetType   = Type.GetType("System.Decimal");
                lUciCol.Size         = 16;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_INTEGER)
            {
                lUciCol.DataTypeName = "INTEGER";
                lUciCol.ProviderType = DbType.Int32;
                lUciCol.DotNetType   = Type.GetType("System.Int32");
                lUciCol.Size         = 10;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_SMALLINT)
            {
                lUciCol.DataTypeName = "SMALLINT";
                lUciCol.ProviderType = DbType.Int16;
                lUciCol.DotNetType   = Type.GetType("System.Int16");
                lUciCol.Size = 4;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_FLOAT)
            {
                lUciCol.DataTypeName = "FLOAT";
                lUciCol.ProviderType = DbType.Double;
                lUciCol.DotNetType   = Type.GetType("System.Double");
                lUciCol.Size         = 8;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_REAL)
            {
                lUciCol.DataTypeName = "REAL";
                lUciCol.ProviderType = DbType.Single;
                lUciCol.DotNetType   = Type.GetType("System.Single");
                lUciCol.Size = 4;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_DOUBLE)
            {
                lUciCol.DataTypeName = "DOUBLE";
                lUciCol.ProviderType = DbType.Double;
                lUciCol.DotNetType   = Type.GetType("System.Double");
                lUciCol.Size         = 8;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_DATE)
            {
                lUciCol.DataTypeName = "DATE";
                lUciCol.ProviderType = DbType.Date;
                lUciCol.DotNetType   = Type.GetType("System.DateTime");
                lUciCol.Size         = 6;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_TIME)
            {
                lUciCol.DataTypeName = "TIME";
                lUciCol.ProviderType = DbType.Time;
                lUciCol.DotNetType   = Type.GetType("System.TimeSpan");
                lUciCol.Size         = 6;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_TIMESTAMP)
            {
                lUciCol.DataTypeName = "TIMESTAMP";
                lUciCol.ProviderType = DbType.DateTime;
                lUciCol.DotNetType   = Type.GetType("System.DateTime");
                lUciCol.Size         = 6;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_VARCHAR)
            {
                lUciCol.DataTypeName = "VARCHAR";
                lUciCol.ProviderType = DbType.String;
                lUciCol.DotNetType   = Type.GetType("System.String");
                lUciCol.Size         = 6553;
            }
            else if(lUciCol.SqlType == U2SqlType.SQL_VARBINARY)
            {
                lUciCol.DataTypeName = "VARBINARY";
                lUciCol.ProviderType = DbType.Binary;
                // Binary columns map to byte arrays, the same form ParameterBind sends unchanged
                // for byte-array parameter values.
                lUciCol.DotNetType = typeof(Byte[]);
                lUciCol.Size = 8000;
            }
      
            return lUciCol;
        }


        /// <summary>
        /// Linear search by ParameterNumber that returns the first match, or null when no parameter
        /// has that number.
        /// </summary>
        internal UciParameter FindParameter(int pColNumber)
        {
            //Search in the Linked List..
            foreach (UciParameter lParam in m_UciParameterCollection)
            {
                if(lParam.ParameterNumber == pColNumber)
                {
                    return lParam; 
                }
            }
            return null;
        }

        /// <summary>
        /// This method return the out parameter values
        /// </summary>
        /// <returns>Out Param Values</returns>
        public object[] GetUciOutputParametersValues()
        {
            UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::GetUciOutputParametersValues()");

            // Returns the ParamValue of every parameter in collection order, inputs included, so
            // index i is the i-th parameter rather than the i-th output.
            object[] lOutData = new object[m_UciParameterCollection.Count];
            int i = 0;
            foreach (UciParameter lParam in m_UciParameterCollection)
            {
                lOutData[i++] = lParam.ParamValue;
            }
            UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), 
                            "UciStatement::GetUciOutputParametersValues()");
            return lOutData;
        }

        /// <summary>
        /// This method returns the out parameter objests
        /// </summary>
        /// <returns>Returns the UCI Param </returns>
        public object[] GetUciOutputParametersObjects()
        {
            UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::GetUciOutputParametersValues()");

            // Returns the parameter objects themselves in collection order, all directions
            // included.
            object[] lOutData = new object[m_UciParameterCollection.Count];
            int i = 0;
            foreach (UciParameter lParam in m_UciParameterCollection)
            {
                lOutData[i++] = lParam;
            }
            UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), 
                            "UciStatement::GetUciOutputParametersValues()");
            return lOutData;
        }

        /// <summary>
        /// Remove all Parameters from the UciConnection
        /// </summary>
        public void RemoveAllParameters()
        {
            UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info),
                   "UciStatement::RemoveAllParameters()");
            // Clearing removes caller values and placeholders alike; the next
            // AssociateServerCursor recreates empty placeholders for the server's markers.
            m_UciParameterCollection.Clear();

            UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), 
                "UciStatement::RemoveAllParameters()");
        }
    }
}
