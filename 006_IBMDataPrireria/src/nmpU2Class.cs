/*
 * Wraps the U2 client's environment, connection, statement, result, parameter and transaction
 * objects in internal classes, so the rest of the provider sees Ifx-style exceptions, trace calls
 * and isolation levels. Control runs from UciEnvWrapper.CreateConnection to a
 * UciConnectionWrapper, then CreateUciStatement, then Prepare or ExecuteDirect, then
 * CreateResultSet and repeated Fetch calls with typed getters on the current row. The traced calls
 * log an entry and, on success, a return code. They turn any failure into an IfxException holding
 * one IfxError with the underlying message and code -1. ExecuteDirect also rewrites metadata
 * requests carrying a LINQ EDM U2 marker into catalog queries or *HS.OLEDBINFO calls, chosen by
 * database type and filtered by the statement's output parameter values.
 */
using System;
using System.Data;
using System.Security.Cryptography.X509Certificates;


using dbtype = System.Char;
namespace IBM.Data.Prireria
{
    sealed internal class nmpU2Class
    {
        #region *** U2LINQEDMCONSTANT ***
        /// <summary>
        /// Marker strings that ExecuteDirect searches for in command text with Contains. A command
        /// is rewritten only when its text holds the common prefix and one of these markers, and
        /// the marker found decides which replacement query is built.
        /// </summary>
        internal sealed class U2LINQEDMCONSTANT
        {
            internal const string TABLES = "LINQ EDM U2 GET TABLES";
            internal const string VIEWS = "LINQ EDM U2 GET VIEWS";
            internal const string PROCEDURES = "LINQ EDM U2 GET PROCEDURES";
            internal const string FUNCTIONS = "LINQ EDM U2 GET FUNCTIONS";
            /// <summary>
            /// None of these markers is a substring of another, so a command carrying a single
            /// marker always reaches its own branch. The branch order in the rewrite methods only
            /// matters when several markers appear in the same text.
            /// </summary>
            internal const string TABLES_COLUMNS = "LINQ EDM U2 GET COLUMNS_TABLES";
            internal const string VIEWS_COLUMNS = "LINQ EDM U2 GET COLUMNS_VIEWS";
            internal const string PROCEDURES_PARAMETERS = "LINQ EDM U2 GET PARAMETERS_PROCEDURES";
            internal const string FUNCTIONS_PARAMETERS = "LINQ EDM U2 GET PARAMETERS_FUNCTIONS";
            /// <summary>
            /// Unlike the others, this marker lacks the common prefix. Text holding only
            /// "DeleteRule" therefore passes through ModifySqlStringForLINQ unchanged, and it is
            /// acted on only when the text also contains "LINQ EDM U2".
            /// </summary>
            internal const string REFERENCES = "DeleteRule";
        }
        #endregion

        #region *** UciEnvWrapper ***
        /// <summary>
        /// Owns one U2 environment object, created in the constructor, from which connections are
        /// opened and wrapped.
        /// </summary>
        internal sealed class UciEnvWrapper
        {
            IBM.Data.U2.Ucinet.UciEnv m_UciEnv = null;

            public UciEnvWrapper()
            {
                // Each wrapper gets its own environment; nothing in this class shares it with
                // other wrappers.
                m_UciEnv = new IBM.Data.U2.Ucinet.UciEnv();
            }

            public UciConnectionWrapper CreateConnection(string pConnectString)
            {

                // The connect string itself is kept out of the trace below, since it may carry
                // credentials.
                IfxTrace.ApiEntry(IN.NMP_ENVIRON_CREATE_CONNECTION);
                // On failure the caller gets an IfxException with one error tagged
                // Env_CreateConnection and code -1. Only the message text of the underlying
                // exception is carried over, and no return-code trace is written.
                try
                {
                    IBM.Data.U2.Ucinet.UciConnection k = m_UciEnv.CreateConnection(pConnectString);
                    // The raw connection is wrapped so later calls go through
                    // UciConnectionWrapper's tracing, isolation mapping and error translation.
                    UciConnectionWrapper m_UciConnectionWrapper = new UciConnectionWrapper(k);
                    // Logged only after the wrapper exists, so the message marks a connection that
                    // was actually created.
                    IfxTrace.FncData(IN.NMP_ENVIRON_CREATE_CONNECTION,200,"Connected to U2 Server");
                    IfxTrace.ApiRetcode(IN.NMP_ENVIRON_CREATE_CONNECTION);
                    return m_UciConnectionWrapper;
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Env_CreateConnection", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }

            }

            /// <summary>
            /// Only writes the entry and return-code trace; the environment held in m_UciEnv is not
            /// touched or released here.
            /// </summary>
            public void Close()
            {
                IfxTrace.ApiEntry(IN.NMP_ENVIRON_CLOSE);
                IfxTrace.ApiRetcode(IN.NMP_ENVIRON_CLOSE);
            }

            /// <summary>
            /// Static pass-through that needs no environment instance. Exceptions from the U2 call
            /// reach the caller unchanged rather than as IfxException, and nothing is traced.
            /// </summary>
            public static DataTable EnumerateU2DBs(string pServer, string port, string pUserid, string pPassword)
            {
                DataTable t = IBM.Data.U2.Ucinet.UciEnv.EnumerateU2DBs(pServer,port,pUserid,pPassword);
                return t;
            }
        }
        #endregion *** UciEnvWrapper Region ***

        #region *** UciConnectionWrapper ***
        /// <summary>
        /// Adapts a single U2 connection. Most properties read straight through, isolation levels
        /// are translated between the two enum sets, and DisconnectServer, CreateUciStatement and
        /// CloseAllStatements add tracing and error handling.
        /// </summary>
        internal sealed class UciConnectionWrapper
        {

            /// <summary>
            /// Settable so the wrapped connection can be replaced. UciTransactionWrapper reads it
            /// to start transactions on the same underlying connection.
            /// </summary>
            public IBM.Data.U2.Ucinet.UciConnection Connection
            {
                get { return m_Connection; }
                set { m_Connection = value; }
            }

            IBM.Data.U2.Ucinet.UciConnection m_Connection = null;

            /// <summary>
            /// The connection is taken as given; a null here surfaces only as a
            /// NullReferenceException when a member is first used.
            /// </summary>
            public UciConnectionWrapper(IBM.Data.U2.Ucinet.UciConnection pConnection)
            {
                m_Connection = pConnection;
            }

            /// <summary>
            /// The read-only properties below forward to the U2 connection without tracing or error
            /// translation.
            /// </summary>
            public int ConnectionTimeout
            {
                get { return m_Connection.ConnectionTimeout; }
            }

            public int U2CodePage
            {
                get { return m_Connection.U2CodePage; }
            }

            public byte EuroCode
            {
                get { return m_Connection.EuroCode; }
            }

            /// <summary>
            /// The mark and null byte properties pass the connection's delimiter values through
            /// without conversion.
            /// </summary>
            public byte SqlNul
            {
                get { return m_Connection.SqlNul; }
            }

            public byte ItemMark
            {
                get { return m_Connection.ItemMark; }
            }

            public byte FieldMark
            {
                get { return m_Connection.FieldMark; }
            }

            public byte ValueMark
            {
                get { return m_Connection.ValueMark; }
            }

            public byte SubValueMark
            {
                get { return m_Connection.SubValueMark; }
            }

            public byte TextMark
            {
                get { return m_Connection.TextMark; }
            }

            /// <summary>
            /// The encoding object comes from the connection as is; this wrapper does not create or
            /// cache one.
            /// </summary>
            public System.Text.Encoding UciEncoding
            {
                get { return m_Connection.UciEncoding; }
            }

            /// <summary>
            /// Reading maps the U2 level to the Ifx enum and writing maps back, so a round trip can
            /// change the value. For example, setting TIMESTAMP stores SQL_TXN_READ_UNCOMMITTED,
            /// which then reads back as READ_UNCOMMITTED.
            /// </summary>
            public Ifx32.SQL_ISOLATION ProcessIsolationLevel
            {
                get { return ConvertU2SQLIsolationToIfxSQLIsolation(m_Connection.ProcessIsolationLevel); }
                set { m_Connection.ProcessIsolationLevel = ConvertIfxSQLIsolationToU2SQLIsolation(value); }
            }

            public string AccountName
            {
                get { return m_Connection.AccountName; }
            }

            /// <summary>
            /// Writes go straight to the connection; nothing here commits or ends open work when
            /// the flag changes.
            /// </summary>
            public bool AutoCommit
            {
                get { return m_Connection.AutoCommit; } 
                set { m_Connection.AutoCommit = value; }
            }

            public string ServerVersion
            {
                get { return m_Connection.ServerVersion; }
            }

            public string ServerType
            {
                // Upper-cased with the current culture so callers can compare against fixed
                // uppercase names. A null server type would throw NullReferenceException here.
                get { return m_Connection.ServerType.ToUpper(); }
            }

            /// <summary>
            /// Getter and setter both act on the wrapped connection, so a certificate set here is
            /// the one the U2 connection holds.
            /// </summary>
            public X509Certificate ClientCertificate
            {
                get { return m_Connection.ClientCertificate; }
                set { m_Connection.ClientCertificate = value; }
            }

            public string TextMarkAsString
            {
                get { return m_Connection.TextMarkAsString; }
            }

            public string SubValueMarkAsString
            {
                get { return m_Connection.SubValueMarkAsString; }
            }

            public string ValueMarkAsString
            {
                get { return m_Connection.ValueMarkAsString; }
            }

            public string FieldMarkAsString
            {
                get { return m_Connection.FieldMarkAsString; }
            }

            public string ItemMarkAsString
            {
                get { return m_Connection.ItemMarkAsString; }
            }

            public string SqlNulAsString
            {
                get { return m_Connection.SqlNulAsString; }
            }

            public bool IsConnected
            {
                get { return m_Connection.IsConnected; }
            }

            /// <summary>
            /// Disposes the wrapped connection directly, without tracing or error translation.
            /// </summary>
            public void Dispose()
            {
                m_Connection.Dispose();
            }

            public void DisconnectServer()
            {
                IfxTrace.ApiEntry(IN.NMP_CONNECTION_DISCONNECTSERVER);
                // Failures are rethrown as IfxException tagged Connection_DisconnectServer with
                // code -1, and the return-code trace is then skipped.
                try
                {
                    m_Connection.DisconnectServer();
                    IfxTrace.ApiRetcode(IN.NMP_CONNECTION_DISCONNECTSERVER);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Connection_DisconnectServer", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }

            /// <summary>
            /// Plain pass-through with no tracing; errors from the U2 call reach the caller
            /// unwrapped.
            /// </summary>
            public DataTable GetPrimaryKeyDataTable(string pTableName)
            {
                DataTable t = m_Connection.GetPrimaryKeyDataTable(pTableName);
                return t;
            }

            public UciStatementWrapper CreateUciStatement()
            {
                IfxTrace.ApiEntry(IN.NMP_CONNECTION_CREATECOMMAND);
                // Failures become an IfxException tagged Connection_CreateCommand, so a caller
                // handles the same exception type as for every other traced call.
                try
                {
                    IBM.Data.U2.Ucinet.UciStatement k = m_Connection.CreateUciStatement();
                    UciStatementWrapper m_UciStatementWrapper = new UciStatementWrapper(k);
                    // The wrapper does not override ToString, so this trace text ends with its
                    // type name rather than any statement detail.
                    IfxTrace.FncData(IN.NMP_CONNECTION_CREATECOMMAND,200,"Created Uci Statement for U2 Server with=" + m_UciStatementWrapper.ToString());
                    IfxTrace.ApiRetcode(IN.NMP_CONNECTION_CREATECOMMAND);
                    return m_UciStatementWrapper;
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Connection_CreateCommand", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }

            }

            public void CloseAllStatements()
            {
                IfxTrace.ApiEntry(IN.NMP_CONNECTION_CLOSEALLSTMTS);
                // Any failure here is swallowed, so the caller sees no exception. The return-code
                // trace is then skipped, leaving an entry trace with no matching return.
                try
                {
                    m_Connection.CloseAllStatements();
                    IfxTrace.ApiRetcode(IN.NMP_CONNECTION_CLOSEALLSTMTS);
                }
                catch (Exception)
                {}
            }

            /// <summary>
            /// Rolls back the work left open. A Uci transaction ends the connection's innermost
            /// level, so one begun here and rolled back twice also ends the open one.
            /// </summary>
            public void EndTransaction()
            {
                // Each pass builds a new transaction wrapper on this connection and rolls back.
                // The loop stops once the connection reports no open transaction, and a Rollback
                // failure leaves it early as an IfxException.
                while (m_Connection.IsTxStarted)
                {
                    UciTransactionWrapper transaction = new UciTransactionWrapper(this);
                    transaction.Rollback();
                    transaction.Rollback();
                }
            }
            /// <summary>
            /// SQL_TXN_CURRENT, VERSIONING and any unlisted value all come back as READ_UNCOMMITTED.
            /// Converting back therefore does not restore SQL_TXN_CURRENT or VERSIONING.
            /// </summary>
            private Ifx32.SQL_ISOLATION ConvertU2SQLIsolationToIfxSQLIsolation(IBM.Data.U2.Ucinet.SQL_ISOLATION pVal)
            {
                Ifx32.SQL_ISOLATION ret = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                switch (pVal)
                {
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_CURRENT:
                        break;
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_COMMITTED:
                        ret = Ifx32.SQL_ISOLATION.READ_COMMITTED;
                        break;
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED:
                        ret = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                        break;
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_REPEATABLE_READ:
                        ret = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
                        break;
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_SERIALIZABLE:
                        ret = Ifx32.SQL_ISOLATION.SERIALIZABLE;
                        break;
                    case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_VERSIONING:
                        break;
                }
                return ret;
            }

            /// <summary>
            /// Inverse of the mapping above. TIMESTAMP and any unlisted Ifx value fall through to
            /// SQL_TXN_READ_UNCOMMITTED, the initial value of ret.
            /// </summary>
            private IBM.Data.U2.Ucinet.SQL_ISOLATION ConvertIfxSQLIsolationToU2SQLIsolation(Ifx32.SQL_ISOLATION pVal)
            {
                IBM.Data.U2.Ucinet.SQL_ISOLATION ret = IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
                switch (pVal)
                {
                    case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
                        ret = IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
                        break;
                    case Ifx32.SQL_ISOLATION.READ_COMMITTED:
                        ret = IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_COMMITTED;
                        break;
                    case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
                        ret = IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_REPEATABLE_READ;
                        break;
                    case Ifx32.SQL_ISOLATION.SERIALIZABLE:
                        ret = IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_SERIALIZABLE;
                        break;
                    case Ifx32.SQL_ISOLATION.TIMESTAMP:
                        break;
                        
                }
                return ret;
            }

        }
        #endregion

        #region *** UciStatementWrapper ***
        /// <summary>
        /// Wraps one U2 statement. It prepares or executes command text, rewriting LINQ metadata
        /// requests first, and hands out result-set and parameter-collection wrappers built on the
        /// same statement.
        /// </summary>
        internal sealed class UciStatementWrapper
        {
            IBM.Data.U2.Ucinet.UciStatement m_UciStatement = null;

            public UciStatementWrapper(IBM.Data.U2.Ucinet.UciStatement pUciStatement)
            {
                m_UciStatement = pUciStatement;
            }

            public bool HasOutParams
            {
                get { return m_UciStatement.HasOutParams; }
            }

            public int RecordsAffected
            {
                get { return m_UciStatement.RecordsAffected; }
            }

            public void Close()
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_CLOSE);
                // Failures are rethrown as IfxException tagged Command_Close; the return-code
                // trace is written only when Close succeeds.
                try
                {
                    m_UciStatement.Close();
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_CLOSE);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_Close", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }

            /// <summary>
            /// Prepare passes the text through unchanged; only ExecuteDirect applies the LINQ
            /// rewrite and the UniData text edits.
            /// </summary>
            public void Prepare(string pSQL)
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_PREPARE);
                try
                {
                    m_UciStatement.Prepare(pSQL);
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_PREPARE);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_Prepare", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }
            
            public void ExecuteDirect(string pSQL)
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_EXECUTEDIRECT);
                try
                {
                    // The rewrite runs inside the try block. A failure while building the
                    // replacement, such as an output parameter value that is not a string,
                    // therefore also reaches the caller as an IfxException tagged
                    // Command_ExecuteDirect.
                    pSQL = ModifySqlStringForLINQ(pSQL);

                    // This test uses the server type string, while the rewrite uses the database
                    // type enum. The edits below run after the rewrite, so they also apply to the
                    // generated UniData catalog queries.
                    if (m_UciStatement.UciConnection.ServerType.ToUpper() == "UNIDATA")
                    {
                        // Case-sensitive replacement of every " AS " anywhere in the text with two
                        // spaces. For example, "SELECT NAME AS N FROM T" becomes "SELECT NAME  N
                        // FROM T", while a lowercase " as " is left alone.
                        pSQL = pSQL.Replace(" AS ", "  ");
                        // Each occurrence of "SAMPLE 1" is replaced by two spaces in the same
                        // case-sensitive way.
                        pSQL = pSQL.Replace("SAMPLE 1", "  ");
                    }              
       
                    m_UciStatement.ExecuteDirect(pSQL);
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_EXECUTEDIRECT);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_ExecuteDirect", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }
            /// <summary>
            /// Doubles single quotes so a value can sit inside a quoted SQL literal: O'Neil becomes
            /// O''Neil. Null stays null, which String.Format and string concatenation then render
            /// as an empty string.
            /// </summary>
            private static String EscapeSqlLiteral(String pValue)
            {
                return pValue == null ? null : pValue.Replace("'", "''");
            }
            private String ModifySqlStringForLINQ(String pSQL)
            {   
                // Only text carrying the common prefix is considered. Anything else, and any
                // database type other than Universe or Unidata, is returned exactly as passed in.
                if (pSQL.Contains("LINQ EDM U2"))
                {
                    // Handle the LINQ EDM U2 calls 
                    String lSchema = string.Empty;
                    String lTable = string.Empty;
                    if (m_UciStatement.UciConnection.DatabaseType == IBM.Data.U2.Ucinet.U2DatabaseType.Universe)
                    {
                        // Modifying the SQL Call for Universe Database
                        ModifySQLStringUV(ref pSQL,ref lSchema, ref lTable);
                    }
                    else if (m_UciStatement.UciConnection.DatabaseType == IBM.Data.U2.Ucinet.U2DatabaseType.Unidata)
                    {
                        // Modifying the SQL Call for UniData Database
                        ModifySQLStringUD(ref pSQL, ref lSchema, ref lTable);
                    }
                }
                return pSQL;
            }
            /// <summary>
            /// UniData rewrite that replaces the request text with a SELECT over UniData catalog
            /// files. For the column and key requests, schema and table LIKE filters come from the
            /// statement's output parameter values. Branches are tested in order, so the first
            /// marker found wins.
            /// </summary>
            private void ModifySQLStringUD(ref String pSQL, ref String lSchema, ref String lTable)
            {
                if (pSQL.Contains(U2LINQEDMCONSTANT.FUNCTIONS_PARAMETERS))
                {
                    // Reading the output parameter values can throw, which aborts the rewrite
                    // before any query is built.
                    object[] a = this.GetUciOutputParametersValues();
                    lSchema = string.Empty;
                    var accts = m_UciStatement.UciConnection.SchemaCollection;
                    // The schema filter is the first entry of the connection's schema collection.
                    // With a null or empty collection, WHO is compared to an empty string.
                    if (accts != null && accts.Count > 0)
                    {
                        lSchema = accts[0];
                    }
                    // With a first schema DEMO, the text ends in from _MAP_ where WHO='DEMO'. Each
                    // row carries fixed placeholder columns beside WHO and the record id.
                    pSQL = String.Format("SELECT 1,WHO,\"@ID\",null,0,0,0,0,'arg','varchar','INOUT' from _MAP_ where WHO='{0}'", EscapeSqlLiteral(lSchema));
                    
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.REFERENCES))
                {
                    // Schema and table start empty and are filled only for the two parameter
                    // shapes tested below.
                    lSchema = string.Empty;
                    lTable = string.Empty;
                    object[] a = this.GetUciOutputParametersValues();
                    // A single value of exactly "%" filters both owner and table with "%". Two
                    // values give owner, then table. Any other count leaves both empty, so the
                    // LIKE filters then match only empty names.
                    if (a.Length == 1 && (String)a[0] == "%")
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[0];
                    }
                    else if (a.Length == 2)
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[1];
                    }
                    // Key rows come from SQLSpecialColumns. Owner, table and column are repeated
                    // into the aliased slots, and blank strings fill the catalog and key-name
                    // columns.
                    pSQL = @"SELECT 1, 
                                    '  ' 'TABLE_CAT',
                                    TABLE_OWNER 'Id', 
                                    TABLE_NAME 'ParentId', 
                                    COLUMN_NAME 'Name',
                                    '  ' 'TABLE_CAT2',
                                    TABLE_OWNER 'Id2', 
                                    TABLE_NAME 'ParentId2', 
                                    COLUMN_NAME 'Name2',
                                    KEY_SEQ ,
                                    '  ' 'PK_NAME',
                                    TABLE_OWNER 'Id3', 
                                    0
                                    FROM SQLSpecialColumns where 1=1";
                    // Empty strings pass this check, so both LIKE clauses are appended unless a
                    // parameter value itself was null. With values SALES and ORDERS, the text
                    // gains AND TABLE_OWNER LIKE 'SALES'  AND TABLE_NAME LIKE 'ORDERS'.
                    if (lSchema != null)
                    {
                        
                        pSQL = pSQL + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(lSchema) + "' ";
                    }
                    if (lTable != null)
                    {
                        pSQL = pSQL + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(lTable) + "' ";
                    }
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.VIEWS_COLUMNS) && pSQL.IndexOf(U2LINQEDMCONSTANT.TABLES) == -1)
                {
                    lSchema = string.Empty;
                    lTable = string.Empty;
                    // Same parameter handling as the key branch: "%" alone filters everything, two
                    // values give owner and table, and any other shape filters on empty strings.
                    object[] a = this.GetUciOutputParametersValues();
                    if (a.Length == 1 && (String)a[0] == "%")
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[0];
                    }
                    else if (a.Length == 2)
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[1];
                    }

                    // Column rows come from UD_SQLTABLES with COLS unnested, limited to rows with
                    // IS_ODBC=1 and type VIEW. DECODE maps the listed type names to lowercase
                    // names and any other type to a single space. Fixed constants fill the columns
                    // this catalog does not provide.
                    pSQL = @"SELECT 1, 
                                    '  ' 'TABLE_CAT',
                                    TABLE_OWNER, 
                                    TABLE_NAME 'ParentId', 
                                    COLUMN_NAME 'Name',
                                    NULLABLE 'IsNullable',
                                    DECODE(TYPE_NAME,'VARCHAR','varchar','DATE','date','INTEGER','int','FLOAT','float','TIME','time',' ') 'TypeName',
                                    LENGTH  'MaxLength', 
                                    RADIX 'Precision',
                                    0 'DateTimePrecision',
                                    SCALE 'Scale',
                                    0 'CollationCatalog',
                                    0 'CollationSchema',
                                    KEY_SEQ 'IsPrimaryKey' ,
                                    '  ' 'CollationName',
                                    '  ' 'CharacterSetCatalog',
                                    '  ' 'CharacterSetSchema',
                                    '  ' 'CharacterSetName',
                                    0 'IsMultiSet',
                                    0 'IsIdentity',
                                    0 'IsStoreGenerated',
                                    '  ' 'Default'
                                    FROM UD_SQLTABLES  UNNEST COLS WHERE IS_ODBC=1 AND TABLE_TYPE = 'VIEW'";
                    // The owner and table filters are appended after the fixed WHERE clause, so
                    // they narrow the view rows rather than replace the type test.
                    if (lSchema != null)
                    {

                        pSQL = pSQL + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(lSchema) + "' ";
                    }
                    if (lTable != null)
                    {
                        pSQL = pSQL + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(lTable) + "' ";
                    }
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.TABLES_COLUMNS))
                {
                    lSchema = string.Empty;
                    lTable = string.Empty;
                    // Filters are read the same way as for view columns.
                    object[] a = this.GetUciOutputParametersValues();
                    if (a.Length == 1 && (String)a[0] == "%")
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[0];
                    }
                    else if (a.Length == 2)
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[1];
                    }

                    // Same column query as the view branch, but restricted to TABLE_TYPE 'TABLE'.
                    pSQL = @"SELECT 1, 
                                    '  ' 'TABLE_CAT',
                                    TABLE_OWNER, 
                                    TABLE_NAME 'ParentId', 
                                    COLUMN_NAME 'Name',
                                    NULLABLE 'IsNullable',
                                    DECODE(TYPE_NAME,'VARCHAR','varchar','DATE','date','INTEGER','int','FLOAT','float','TIME','time',' ') 'TypeName',
                                    LENGTH  'MaxLength', 
                                    RADIX 'Precision',
                                    0 'DateTimePrecision',
                                    SCALE 'Scale',
                                    0 'CollationCatalog',
                                    0 'CollationSchema',
                                    KEY_SEQ 'IsPrimaryKey' ,
                                    '  ' 'CollationName',
                                    '  ' 'CharacterSetCatalog',
                                    '  ' 'CharacterSetSchema',
                                    '  ' 'CharacterSetName',
                                    0 'IsMultiSet',
                                    0 'IsIdentity',
                                    0 'IsStoreGenerated',
                                    '  ' 'Default'
                                    FROM UD_SQLTABLES  UNNEST COLS WHERE IS_ODBC=1 AND TABLE_TYPE = 'TABLE'";
                    if (lSchema != null)
                    {

                        pSQL = pSQL + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(lSchema) + "' ";
                    }
                    if (lTable != null)
                    {
                        pSQL = pSQL + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(lTable) + "' ";
                    }

                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.FUNCTIONS))
                {
                    // Same schema lookup as the function-parameters branch. The output parameter
                    // values are read first, so a failure there aborts the rewrite.
                    object[] a = this.GetUciOutputParametersValues();
                    lSchema = string.Empty;
                    var accts = m_UciStatement.UciConnection.SchemaCollection;
                    if (accts != null && accts.Count > 0)
                    {
                        lSchema = accts[0];
                    }
                    // Lists the _MAP_ records whose WHO equals the schema, one row per record id,
                    // with a blank string in the second column.
                    pSQL = String.Format("SELECT 1,' ',WHO,\"@ID\" from _MAP_ where WHO='{0}'",EscapeSqlLiteral(lSchema));

                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.VIEWS))
                {
                    // View and table listings take no filter from parameters or the connection;
                    // both read SQLTables by table type only.
                    pSQL = @"SELECT '  ' TABLE_CAT, 1,TABLE_OWNER, TABLE_NAME, REMARKS FROM SQLTables WHERE 1 = 1 AND TABLE_TYPE = 'VIEW'";
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.TABLES))
                {
                    pSQL = @"SELECT '  ' TABLE_CAT, 1,TABLE_OWNER, TABLE_NAME, TABLE_TYPE,REMARKS FROM SQLTables WHERE 1 = 1 AND TABLE_TYPE = 'TABLE';";
                }
            }
            /// <summary>
            /// Universe rewrite: each recognized request becomes a call to *HS.OLEDBINFO. Its first
            /// argument names the kind of listing, and the later quoted arguments carry schema,
            /// table and type. Schema defaults come from the account name or ".". Text with the
            /// prefix but no recognized marker is left as it is.
            /// </summary>
            private void ModifySQLStringUV(ref String pSQL, ref String lSchema, ref String lTable)
            {
                if (pSQL.Contains(U2LINQEDMCONSTANT.FUNCTIONS_PARAMETERS))
                {
                    lSchema = string.Empty;
                    // The account name is the schema, and no output parameters are read here.
                    // Account DEMO gives call *HS.OLEDBINFO('PROCS_PARAMS', 'DEMO', '', '', '',
                    // '1', '', 0, 2).
                    lSchema = m_UciStatement.UciConnection.AccountName;
                    pSQL = String.Format("call *HS.OLEDBINFO('PROCS_PARAMS', '{0}', '', '', '', '1', '', 0, 2)",EscapeSqlLiteral(lSchema));
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.REFERENCES))
                {
                    // The schema and table come from the caller's output parameters.
                    lSchema = string.Empty;
                    lTable = string.Empty;
                    object[] a = this.GetUciOutputParametersValues();
                    // Unlike the UniData path, a null value array is tolerated here. A lone "%"
                    // sets only the table, so the schema stays empty; two values give schema, then
                    // table.
                    if (a != null && a.Length == 1 && (String)a[0] == "%")
                    {
                        lTable = (String)a[0];
                    }
                    else if (a != null && a.Length == 2)
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[1];
                    }
                    // With values SALES and ORDERS this yields call *HS.OLEDBINFO('KEYS', 'SALES',
                    // 'ORDERS', '', '', '1', '', 0, 2). With a lone "%" it yields 'KEYS', '', '%'.
                    pSQL = String.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 2)", EscapeSqlLiteral(lSchema), EscapeSqlLiteral(lTable));
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.VIEWS_COLUMNS) && pSQL.IndexOf(U2LINQEDMCONSTANT.TABLES) == -1)
                {
                    // The schema defaults to "." here rather than empty, and stays "." for a lone
                    // "%" or a null value array.
                    lSchema = ".";
                    lTable = string.Empty;
                    object[] a = this.GetUciOutputParametersValues();
                    if (a != null && a.Length == 1 && (String)a[0] == "%")
                    {
                        lTable = (String)a[0];
                    }
                    else if (a != null && a.Length == 2)
                    {
                        lSchema = (String)a[0];
                        lTable = (String)a[1];
                    }
                    // Builds a COLS call with VIEW as the type argument. With no usable parameters
                    // this gives 'COLS', '.', '' and so on.
                    pSQL = String.Format("call *HS.OLEDBINFO('COLS', '{0}', '{1}', '', 'VIEW', '1', '', 0, 2)", EscapeSqlLiteral(lSchema), EscapeSqlLiteral(lTable));
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.TABLES_COLUMNS))
                {
                    lSchema = string.Empty;
                    lTable = string.Empty;
                    object[] a = this.GetUciOutputParametersValues();
                    // A null value array skips all branching and uses the fixed call below, with
                    // "." as the schema and an empty table.
                    if (a != null)
                    {
                        // For a U2 file connection the schema is always "."; otherwise a lone "%"
                        // takes the account name as the schema.
                        if (m_UciStatement.UciConnection.IsU2File)
                        {
                            if (a.Length == 1 && (String)a[0] == "%")
                            {
                                lSchema = ".";
                                lTable = (String)a[0];
                            }
                            else
                            {
                                // Any shape other than a lone "%" is read as schema then table,
                                // but only the table value is used here, because the schema stays
                                // ".".
                                lSchema = ".";
                                lTable = (String)a[1];
                            }
                        }
                        else
                        {
                            if (a.Length == 1 && (String)a[0] == "%")
                            {
                                lSchema = m_UciStatement.UciConnection.AccountName;
                                lTable = (String)a[0];
                            }
                            else
                            {
                                // Outside a U2 file connection, both values are used: SALES and
                                // ORDERS give call *HS.OLEDBINFO('COLS', 'SALES', 'ORDERS', '',
                                // 'TABLE', '1', '', 0, 2).
                                lSchema = (String)a[0];
                                lTable = (String)a[1];
                            }
                        }
                        pSQL = String.Format("call *HS.OLEDBINFO('COLS', '{0}', '{1}', '', 'TABLE', '1', '', 0, 2)",EscapeSqlLiteral(lSchema),EscapeSqlLiteral(lTable));
                    }
                    else
                    {
                        pSQL = "call *HS.OLEDBINFO('COLS', '.', '', '', 'TABLE', '1', '', 0, 2)";
                    }
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.FUNCTIONS))
                {
                    lSchema = string.Empty;
                    lSchema = m_UciStatement.UciConnection.AccountName;
                    // Functions are listed under the account name with PROCS as the listing kind,
                    // and no output parameters are read.
                    pSQL = String.Format("call *HS.OLEDBINFO('PROCS', '{0}', '', '', '', '1', '', 0, 2)",EscapeSqlLiteral(lSchema));
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.VIEWS))
                {
                    // Views are listed with an empty schema argument and VIEW as the type.
                    pSQL = @"call *HS.OLEDBINFO('TABS', '', '', '', 'VIEW', '1', '', 0, 2)";
                }
                else if (pSQL.Contains(U2LINQEDMCONSTANT.TABLES))
                {
                    lSchema = string.Empty;
                    // Tables are listed under "." for a U2 file connection and under the account
                    // name otherwise, mirroring the table-columns branch.
                    if (m_UciStatement.UciConnection.IsU2File)
                    {
                        lSchema = ".";
                    }
                    else
                    {
                        lSchema = m_UciStatement.UciConnection.AccountName;
                    }
                    pSQL = String.Format("call *HS.OLEDBINFO('TABS', '{0}', '', '', 'TABLE', '1', '', 0, 2)", EscapeSqlLiteral(lSchema));
                }
                else
                {
                }
            }
            /// <summary>
            /// Reads the statement's output parameter values, with tracing, and wraps failures as
            /// an IfxException tagged Command_OutputParametersValues. The rewrite methods use these
            /// values as schema and table filters.
            /// </summary>
            public object[] GetUciOutputParametersValues()
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_OUTPUTPARAMSVAL);
                try
                {
                    object[] l_Obj = m_UciStatement.GetUciOutputParametersValues();
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_OUTPUTPARAMSVAL);
                    return l_Obj;
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_OutputParametersValues", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }
            /// <summary>
            /// These pass-throughs are not traced, and their exceptions are not translated.
            /// </summary>
            public void RemoveAllParameters()
            {
                m_UciStatement.RemoveAllParameters();
            }

            public void Dispose()
            {
                m_UciStatement.Dispose();
            }

            public Object[] GetUciOutputParametersObjects()
            {
                return m_UciStatement.GetUciOutputParametersObjects();
            }

            /// <summary>
            /// Each call builds a new result wrapper whose row position starts before the first
            /// row, independent of any earlier wrapper.
            /// </summary>
            public UciResultWrapper CreateResultSet()
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_CREATERESULTSET);
                try
                {
                    IBM.Data.U2.Ucinet.UciResult k = m_UciStatement.CreateResultSet();
                    UciResultWrapper m_UciResultWrapper = new UciResultWrapper(k);
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_CREATERESULTSET);
                    return m_UciResultWrapper;
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_CreateResultSet", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }

            }

            /// <summary>
            /// The returned wrapper adds parameters to the collection of this same statement.
            /// </summary>
            public UciParamCollectionWrapper GetUciParameterCollection()
            {
                IfxTrace.ApiEntry(IN.NMP_COMMAND_GETPARAMCOLLECTION);
                try
                {
                    IBM.Data.U2.Ucinet.UciParamCollection k = m_UciStatement.GetUciParameterCollection();
                    UciParamCollectionWrapper m_UciParamCollectionWrapper = new UciParamCollectionWrapper(k);
                    IfxTrace.ApiRetcode(IN.NMP_COMMAND_GETPARAMCOLLECTION);
                    return m_UciParamCollectionWrapper;
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Command_GetParameterCollection", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }

            }
        }
        #endregion


        #region *** UciResultWrapper ***
        /// <summary>
        /// Wraps a result set and tracks the current row itself in m_nPos, which every value getter
        /// passes to the U2 result. Errors are translated so that index problems surface as
        /// IndexOutOfRangeException and other failures as the exception ADP.InvalidOperation
        /// builds.
        /// </summary>
        internal sealed class UciResultWrapper
        {
            IBM.Data.U2.Ucinet.UciResult m_UciResult;
            /// <summary>
            /// -1 means before the first row. Fetch advances it first, so the first fetched row is
            /// 0, and getters called before any Fetch pass -1.
            /// </summary>
            int m_nPos = -1;

            public UciResultWrapper (IBM.Data.U2.Ucinet.UciResult pUciResult)
            {
                m_UciResult = pUciResult;
            }

            public int FieldCount
            {
                get { return m_UciResult.FieldCount; }
            }
            public int RecordsAffected
            {
                get
                {
                    // Unlike FieldCount, this property guards against a null result and then
                    // reports -1.
                    int rcount = -1;

                    if (m_UciResult != null)
                        rcount = m_UciResult.RecordsAffected;

                    return rcount;
                }
            }

            public string GetDataTypeName(int i)
            {
                string str;
                try
                {
                    str = m_UciResult.GetDataTypeName(i);
                }
                catch (Exception e)
                {
                    // The original exception is replaced: its message is dropped for index errors
                    // and kept for every other failure.
                    if (e is IndexOutOfRangeException  || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return str;
            }

            public Type GetUciFieldType(int pColumnNumber)
            {
                Type t;
                try
                {
                    t = m_UciResult.GetUciFieldType(pColumnNumber);
                }
                catch (Exception)
                {
                    // Every failure here, including a bad column number, becomes an
                    // invalid-operation exception without the underlying message, unlike the other
                    // getters.
                    throw ADP.InvalidOperation();
                }


                return t;
            }
            public string GetName(int pColumnNumber)
            {
                string str;
                try
                {
                    str = m_UciResult.GetName(pColumnNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return str;
            }

            public int GetOrdinal(string pColumnName)
            {
                // A null name is rejected before the U2 lookup, and the argument is reported as
                // fieldName.
                if (null == pColumnName)
                {
                    throw ADP.ArgumentNull("fieldName");
                }
                int i = m_UciResult.GetOrdinal(pColumnName);
                // A negative ordinal from the U2 result means no such column. It is turned into an
                // index-out-of-range error naming the column.
                if (i < 0)
                {
                    throw ADP.IndexOutOfRange(pColumnName);
                }
                return i;
            }

            public object GetUciValue(int pColumnNumber)
            {
                object i;
                try
                {
                    i = m_UciResult.GetUciValue(m_nPos, pColumnNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public int GetUciValues(Object[] pValues)
            {
                int i;
                try
                {
                    // Fills pValues from the current row and returns the count the U2 result
                    // reports.
                    i = m_UciResult.GetUciValues(m_nPos, pValues);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public bool IsDBNull(int pColumnNumber)
            {
                bool b;
                try
                {
                    b = m_UciResult.IsDBNull(m_nPos, pColumnNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return b;
            }

            public string GetUciString(int pColNumber)
            {
                string i;
                try
                {
                    i = m_UciResult.GetUciString(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public char GetUciChar(int pColNumber)
            {
                char t;
                try
                {
                    // Returns the first character of the string value. An empty string makes
                    // chr[0] throw, which is reported as IndexOutOfRangeException just like a bad
                    // column; a null value is reported through ADP.InvalidOperation.
                    string s = GetUciString(pColNumber);
                    char [] chr = s.ToCharArray();
                    t = chr [0];
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return t;
            }

            public string GetUciXmlData(int pColNumber)
            {
                string i;
                // There is no try block here, so exceptions from the U2 result reach the caller
                // unwrapped.
                i = m_UciResult.GetUciXmlData(m_nPos, pColNumber);
                return i;
            }

            public short GetUciShort(int pColNumber)
            {
                short i;
                try
                {
                    i = m_UciResult.GetUciShort(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public int GetUciInt(int pColNumber)
            {
                int i;
                try
                {
                    i = m_UciResult.GetUciInt(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }
            public Int64 GetUciInt64(int pColNumber)
            {
                Int64 i;
                // Converts whatever the column holds through Convert.ToInt64, without error
                // translation. A string "42" gives 42, a null reference gives 0, DBNull.Value
                // throws InvalidCastException, and an out-of-range number throws
                // OverflowException.
                i = Convert.ToInt64(m_UciResult.GetUciValue(m_nPos, pColNumber));
                return i;
            }
            public float GetUciFloat(int pColNumber)
            {
                float i;
                try
                {
                    i = m_UciResult.GetUciFloat(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public DateTime GetUciDateTime(int pColNumber)
            {
                DateTime i;
                try
                {
                    i = m_UciResult.GetUciDateTime(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public decimal GetUciDecimal(int pColNumber)
            {
                decimal i;
                try
                {
                    i = m_UciResult.GetUciDecimal(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public double GetUciDouble(int pColNumber)
            {
                double i;
                try
                {
                    i = m_UciResult.GetUciDouble(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public TimeSpan GetUciTimeSpan(int pColNumber)
            {
                TimeSpan i;
                try
                {
                    i = m_UciResult.GetUciTimeSpan(m_nPos, pColNumber);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public long GetUciChars(int pCol, long dataIndex, char[] buffer, int bufferIndex, int length)
            {
                long i;
                try
                {
                    // Copies up to length characters of the current row's column, starting at
                    // dataIndex, into buffer at bufferIndex, and returns the count the U2 result
                    // reports.
                    i = m_UciResult.GetUciChars(m_nPos, pCol, dataIndex, buffer, bufferIndex, length);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public long GetUciBytes(int pCol, long dataIndex, byte[] buffer, int bufferIndex, int length)
            {
                long i;
                try
                {
                    // Byte counterpart of GetUciChars, with the same position handling and error
                    // translation.
                    i = m_UciResult.GetUciBytes(m_nPos, pCol, dataIndex, buffer, bufferIndex, length);
                }
                catch (Exception e)
                {
                    if (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                        throw new IndexOutOfRangeException();
                    throw ADP.InvalidOperation(e.Message);
                }


                return i;
            }

            public bool Fetch()
            {
                bool t;
                try
                {
                    // The position advances before the U2 Fetch, even when that call returns false
                    // or throws. After the last row, the position therefore points one past the
                    // end.
                    m_nPos++;
                    t = m_UciResult.Fetch();               
                    // Only the return code is traced; Fetch writes no entry trace.
                    IfxTrace.ApiRetcode(IN.NMP_RESULT_FETCH);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Result_Fetch", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }


                return t;
            }

            /// <summary>
            /// Metadata pass-throughs indexed by column. They use no row position and do no error
            /// translation.
            /// </summary>
            public int GetColumnNumber(int i)
            {
                return m_UciResult.GetColumnNumber(i);
            }
            public int GetSqlType(int i)
            {
                return m_UciResult.GetSqlType(i);
            }
            public int GetSize(int i)
            {
                return m_UciResult.GetSize(i);
            }
            public short GetPrecision(int i)
            {
                return m_UciResult.GetPrecision(i);
            }
            public short GetScale(int i)
            {
                return m_UciResult.GetScale(i);
            }
            public bool GetAutoInc(int i)
            {
                return m_UciResult.GetAutoInc(i);
            }
            public bool GetUpdatable(int i)
            {
                return m_UciResult.GetUpdatable(i);
            }
            public bool GetNullable(int i)
            {
                return m_UciResult.GetNullable(i);
            }

            public string GetTableName(int pColumnNumber)
            {
                return m_UciResult.GetTableName(pColumnNumber);
            }

            public System.Data.DataTable GetPrimaryKey(int pColumnNumber)
            {
                return m_UciResult.GetPrimaryKey(pColumnNumber);
            }
        }
        #endregion

        #region *** UciParameterWrapper ***
        /// <summary>
        /// Builds a U2 parameter from number, name, ADO.NET direction, DbType, value and size, and
        /// exposes its fields as read-write properties. The raw parameter stays reachable so a
        /// collection wrapper can add it.
        /// </summary>
        internal sealed class UciParameterWrapper
        {
            public IBM.Data.U2.Ucinet.UciParameter UciParameter
                {
                    get { return m_UciParameter; }
                }
            IBM.Data.U2.Ucinet.UciParameter m_UciParameter = null;

            public UciParameterWrapper(int pParamNumber, string pParamName, ParameterDirection pDirection, DbType pDbType, object pValue, int pSize)
            {
                // The U2 parameter is created once here; every property below reads and writes
                // that same object.
                m_UciParameter = new IBM.Data.U2.Ucinet.UciParameter(pParamNumber, pParamName, pDirection, pDbType, pValue, pSize);
            }

            public object ParamValue
            {
                get { return m_UciParameter.ParamValue; }
                set { m_UciParameter.ParamValue = value; }
            }

            public string ParameterName
            {
                get { return m_UciParameter.ParameterName; }
                set { m_UciParameter.ParameterName = value; }
            }

            public int ParameterNumber
            {
                get { return m_UciParameter.ParameterNumber; }
                set { m_UciParameter.ParameterNumber = value; }
            }

            public IBM.Data.U2.Ucinet.U2SqlType Sqltype
            {
                get { return m_UciParameter.Sqltype; }
                set { m_UciParameter.Sqltype = value; }
            }

            public int Dtype
            {
                get { return m_UciParameter.Dtype; }
                set { m_UciParameter.Dtype = value; }
            }

            public IBM.Data.U2.Ucinet.ParamType Paramtype
            {
                get { return m_UciParameter.Paramtype; }
                set { m_UciParameter.Paramtype = value; }
            }

            public int ParamtypeInt
            {
                get { return m_UciParameter.ParamtypeInt; }
                set { m_UciParameter.ParamtypeInt = value; }
            }

            public int Prec
            {
                get { return m_UciParameter.Prec; }
                set { m_UciParameter.Prec = value; }
            }

            public int Scale
            {
                get { return m_UciParameter.Scale; }
                set { m_UciParameter.Scale = value; }
            }
        }
        #endregion

        #region *** UciParamCollectionWrapper ***
        /// <summary>
        /// Adds parameters by unwrapping them into the U2 collection obtained from a statement.
        /// </summary>
        internal sealed class UciParamCollectionWrapper
        {
            IBM.Data.U2.Ucinet.UciParamCollection m_UciParamCollection = null;

            public UciParamCollectionWrapper(IBM.Data.U2.Ucinet.UciParamCollection pUciParamCollection)
            {
                m_UciParamCollection = pUciParamCollection;
            }

            public void Add (UciParameterWrapper pUciParameterWrapper)
            {
                // Only the inner U2 parameter is added, so later changes through the wrapper's
                // properties act on the object the collection holds; a null wrapper throws
                // NullReferenceException.
                m_UciParamCollection.Add(pUciParameterWrapper.UciParameter);
            }
        }
        #endregion

        #region *** UciTransactionWrapper ***
        /// <summary>
        /// Starts U2 transactions on a connection wrapper's underlying connection, optionally with
        /// an ADO.NET isolation level. Commit and rollback add tracing and IfxException
        /// translation.
        /// </summary>
        internal sealed class UciTransactionWrapper
        {
            IBM.Data.U2.Ucinet.UciTransaction m_UciTransaction = null;
            public UciTransactionWrapper(UciConnectionWrapper pUciConnection)
            {
                // The transaction is created in the constructor, so building a wrapper is what
                // begins the U2 transaction object.
                m_UciTransaction = new IBM.Data.U2.Ucinet.UciTransaction(pUciConnection.Connection);
            }

            public UciTransactionWrapper(UciConnectionWrapper pUciConnection, IsolationLevel pIsolation)
            {
                // This overload takes the ADO.NET isolation level and passes it through
                // unconverted.
                m_UciTransaction = new IBM.Data.U2.Ucinet.UciTransaction(pUciConnection.Connection, pIsolation);
            }

            public Ifx32.SQL_ISOLATION IsolationLevel
            {
                get
                {
                    Ifx32.SQL_ISOLATION ret = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                    // Same mapping as the connection wrapper: SQL_TXN_CURRENT, VERSIONING and unlisted
                    // values read as READ_UNCOMMITTED.
                    switch (m_UciTransaction.IsolationLevel)
                    {
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_CURRENT:
                            break;
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_COMMITTED:
                            ret = Ifx32.SQL_ISOLATION.READ_COMMITTED;
                            break;
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED:
                            ret = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
                            break;
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_REPEATABLE_READ:
                            ret = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
                            break;
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_SERIALIZABLE:
                            ret = Ifx32.SQL_ISOLATION.SERIALIZABLE;
                            break;
                        case IBM.Data.U2.Ucinet.SQL_ISOLATION.SQL_TXN_VERSIONING:
                            break;
                    }
                    return ret;
                }
            }

            /// <summary>
            /// Errors are tagged Transaction_Commit, and the return-code trace is written only on
            /// success.
            /// </summary>
            public void Commit()
            {
                IfxTrace.ApiEntry(IN.NMP_TRANSACTION_COMMIT);
                try
                {
                    m_UciTransaction.Commit();
                    IfxTrace.ApiRetcode(IN.NMP_TRANSACTION_COMMIT);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Transaction_Commit", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }

            /// <summary>
            /// EndTransaction on the connection wrapper calls this repeatedly; a failure here ends
            /// that loop with an IfxException tagged Transaction_Rollback.
            /// </summary>
            public void Rollback()
            {
                IfxTrace.ApiEntry(IN.NMP_TRANSACTION_ROLLBACK);
                try
                {
                    m_UciTransaction.Rollback();
                    IfxTrace.ApiRetcode(IN.NMP_TRANSACTION_ROLLBACK);
                }
                catch (Exception e)
                {
                    IfxErrorCollection IfxErrorCollection = new IfxErrorCollection();
                    IfxError IfxError = new IfxError(e.Message, "Transaction_Rollback", -1);
                    IfxErrorCollection.Add(IfxError);
                    IfxException IfxExp = new IfxException(IfxErrorCollection, Ifx32.RETCODE.ERROR);
                    throw (IfxExp);
                }
            }
        }
        #endregion

        #region *** UciExceptionWrapper ***
        internal sealed class UciExceptionWrapper
        {
            IBM.Data.U2.Ucinet.UciException m_UciException = null;

            public UciExceptionWrapper(IBM.Data.U2.Ucinet.UciException pUciException)
            {
                m_UciException = pUciException;
            }
        }
        #endregion
    }
}
