/*
 * Builds parameterized INSERT, UPDATE and DELETE statements for a data adapter whose SELECT reads
 * one base table. It can also build a SELECT of XMLXSROBJECTID for the current row of a data
 * reader. Assigning an IfxDataAdapter hooks its RowUpdating event, so commands are built per row
 * during an update; the Get*Command methods build them on request. Both paths first call
 * BuildCache, which runs the adapter's select command once for schema and key information, checks
 * that every column comes from the same table, and caches the schema rows, source column names and
 * quoted table name. Each Build*Command method reuses the command it built last time, parameter
 * objects included, and keeps the result in a field. RefreshSchema clears the cache and disposes
 * those commands, and the quote prefix and suffix can only change while no schema is cached.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace IBM.Data.Prireria
{
    //////////////////////////////////////////////////////////////////////
    // CommandBuilder
    //////////////////////////////////////////////////////////////////////
    sealed internal class CommandBuilder : IDisposable
    {
        // MEMBER VARIABLES
        // ----------------
        private const string WhereClause3 = "((CAST( ? AS {1}) IS NULL AND CAST({0} AS {1}) IS NULL) OR (CAST({0} AS {1}) = ?))";
        /// <summary>
        /// The U2 form has two placeholders, like the others: a nullable non-key column takes two
        /// WHERE parameters.
        /// </summary>
        private const string WhereClause3ForU2 = "((? IS NULL AND {0} IS NULL) OR ({0} = ?))";
        /// <summary>
        /// WHERE form for a nullable non-key column when the server type is Ifx_IDS and no special
        /// version applies; it has no casts, so the type-name argument passed to String.Format is
        /// ignored.
        /// </summary>
        private string WhereClause3ForIDS_Default = "( ( ? IS NULL AND {0} IS NULL) OR ({0} = ?) )";
        /// <summary>
        /// Alternative IDS form chosen when the connection's _bUseIsnullSP flag is off: it keeps
        /// two markers so the parameter count matches the other forms, but it contains no IS NULL
        /// test.
        /// </summary>
        private string WhereClause3ForIDS_NoNullCheck = "( ({0} = ?) OR ({0} = ?) )";
        /// <summary>
        /// Alternative IDS form chosen when _bUseIsnullSP is on: the first marker is tested by
        /// calling the server routine sysmaster:prireria.dotnet_isnull, and the result is compared
        /// to 1.
        /// </summary>
        private string WhereClause3ForIDS_NullCheckWithSP = "( (sysmaster:prireria.dotnet_isnull(?) = 1 AND {0} IS NULL) OR ({0} = ?) )";
        /// <summary>
        /// RowId match with the parameter cast to VARCHAR(40) and wrapped in ROWID();
        /// GetRowIDWhereClause picks this for Ifx_390 servers whose version string starts with 05,
        /// 06 or 07.
        /// </summary>
        private const string WhereClauseRID = "( {0} = ROWID( CAST(? AS VARCHAR(40))) )";
        /// <summary>
        /// RowId match whose cast adds FOR BIT DATA; GetRowIDWhereClause uses it in every case that
        /// does not pick WhereClauseRID.
        /// </summary>
        private const string WhereClauseRID_390V8 = "( {0} = ROWID( CAST(? AS VARCHAR(40) FOR BIT DATA)) )";
        /// <summary>
        /// VALUES fragment for a RowId column on an Ifx_390 server; it ends in ", " like the plain
        /// "?, " fragment, so the two-character trailing trim in BuildInsertCommand still works.
        /// </summary>
        private const string ValuesCastAsRID = "ROWID( CAST(? AS VARCHAR(40))), ";
        /// <summary>
        /// Equality form used for key columns with a non-null original value and for non-nullable
        /// non-key columns; it has no {1}, so a type name passed alongside it is ignored.
        /// </summary>
        private const string WhereClause2p = "({0} = ?)";
        /// <summary>
        /// Form for a key column whose original value is DBNull; it holds no marker, so the
        /// builders add no parameter for that column.
        /// </summary>
        private const string WhereClausepn = "({0} IS NULL)";
        /// <summary>
        /// Placed between WHERE fragments; the first fragment is preceded by an empty delimiter
        /// instead.
        /// </summary>
        private const string AndClause = " AND ";
        
        /// <summary>
        /// Double-quote character, the same as a string, and its doubled escape form, exposed as
        /// internal constants.
        /// </summary>
        internal const char   _doubleQuoteChar        = '"';
        internal const string _doubleQuoteString      = "\"";
        internal const string _doubleQuoteEscapeString= "\"\"";

        /// <summary>
        /// Passed to GetDataColumnBySchemaAction, so a mapped column that is absent from the row's
        /// DataTable raises an exception instead of being added or ignored.
        /// </summary>
        private const MissingSchemaAction missingSchema = MissingSchemaAction.Error;

        /// <summary>
        /// Adapter whose SelectCommand supplies the schema and whose Insert/Update/DeleteCommand
        /// slots RefreshSchema may clear.
        /// </summary>
        private IDbDataAdapter adapter;

        /// <summary>
        /// Refreshed by each BuildCache call: Passthrough is kept, and every other adapter setting
        /// is turned into Error.
        /// </summary>
        private MissingMappingAction missingMapping;
        /// <summary>
        /// Behavior flags; IsBehavior and IsNotBehavior test them against this value.
        /// </summary>
        private CommandBuilderBehavior options;

        /// <summary>
        /// The exact delegate added to RowUpdating, kept so ClearHandlers can remove that same
        /// delegate.
        /// </summary>
        private IfxRowUpdatingEventHandler db2handler;

        /// <summary>
        /// Non-null means the schema cache is built; while it is set, QuotePrefix and QuoteSuffix
        /// refuse changes.
        /// </summary>
        private DataTable dbSchemaTable;
        /// <summary>
        /// Sorted schema rows of the select result; an entry is null for a column without a base
        /// table, and the builders skip those entries.
        /// </summary>
        private DBSchemaRow[] dbSchemaRows;
        /// <summary>
        /// Source column name per schema row, indexed the same way as dbSchemaRows; the entry stays
        /// null where the schema row is null.
        /// </summary>
        private string[] sourceColumnNames;

        /// <summary>
        /// Quoted [schema.]table name (server prefix when present) built by BuildInformation; when
        /// it is empty, each Build*Command returns null.
        /// </summary>
        private string quotedBaseTableName;
        private string quotePrefix;
        private string quoteSuffix;

        /// <summary>
        /// Commands from the last build; the builders pass them to BuildNewCommand so the same
        /// command and parameter objects are refilled, and RowUpdating compares incoming commands
        /// with them.
        /// </summary>
        private IDbCommand insertCommand;
        private IDbCommand updateCommand;
        private IDbCommand deleteCommand;

        // INTERFACE
        // ---------

        internal CommandBuilder()
        {

        }

        // PROPERTIES
        // ----------
        internal IDbDataAdapter DataAdapter
        {
            // postcondition: handlers to adapter are set and current db parameters are cleared
            get { return adapter; }
            set
            {
                // Assigning the same adapter again changes nothing and keeps the cached schema.
                if (adapter != value)
                {
                    // Detaches the handler from the old adapter, clears the schema and disposes
                    // the built commands before the new adapter is stored, so no state from the
                    // old adapter remains.
                    Dispose(true);

                    adapter = value;
                    if (null != adapter)
                    {
                        // Only an IfxDataAdapter gets the automatic per-row hook; other adapters
                        // must use the Get*Command methods.
                        if (adapter is IfxDataAdapter)
                        {
                            db2handler = new IfxRowUpdatingEventHandler(IfxRowUpdating);
                            ((IfxDataAdapter)adapter).RowUpdating += db2handler;
                        }
                    }
                }
            }
        }

        internal CommandBuilderBehavior Behavior
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// Getter returns "" for an unset value, so QuotedColumn and the name building can
        /// concatenate without null checks.
        /// </summary>
        internal string QuotePrefix
        {
            get
            {
                if (null == quotePrefix)
                {
                    return "";
                }
                return quotePrefix;
            }
            set
            {
                // The prefix is already part of quotedBaseTableName and the built commands, so a
                // change is rejected until RefreshSchema clears dbSchemaTable.
                if (null != (dbSchemaTable))
                {
                    throw ADP.NoQuoteChange();
                }
                quotePrefix = value;
            }
        }

        internal string QuoteSuffix
        {
            get
            {
                if (null == quoteSuffix)
                {
                    return "";
                }
                return quoteSuffix;
            }
            set
            {
                if (null != (dbSchemaTable))
                {
                    throw ADP.NoQuoteChange();
                }
                quoteSuffix = value;
            }
        }

        // METHODS
        // -------

        private bool IsBehavior(CommandBuilderBehavior behavior)
        {
            // True only when every bit of behavior is set in options; with options A|B,
            // IsBehavior(A) is true and IsBehavior(A|C) is false.
            return (behavior == (options & behavior));
        }

        private bool IsNotBehavior(CommandBuilderBehavior behavior)
        {
            // Exact negation of IsBehavior: true as soon as any bit of behavior is missing from
            // options.
            return (behavior != (options & behavior));
        }

        private string QuotedColumn(string column)
        {
            // Wraps the name without escaping it; with prefix and suffix both set to a double
            // quote, ID becomes "ID".
            return (QuotePrefix + column + QuoteSuffix);
        }

        private string QuotedBaseTableName
        {
            get { return quotedBaseTableName; }
        }

        internal IDbCommand SourceCommand
        {
            // Select command of the current adapter, or null without an adapter; BuildCache throws
            // on null.
            get
            {
                if (null != adapter)
                {
                    return adapter.SelectCommand;
                }
                return null;
            }
        }

        private void ClearHandlers()
        {
            // The cast relies on the adapter still being the one the handler was added to; the
            // DataAdapter setter calls Dispose before it replaces the adapter.
            if (null != db2handler)
            {
                ((IfxDataAdapter)adapter).RowUpdating -= db2handler;
                db2handler = null;
            }
        }

        /// <summary>
        /// Dropping these four fields is enough to make the next BuildCache fetch the schema again.
        /// </summary>
        private void ClearState()
        {
            dbSchemaTable = null;
            dbSchemaRows = null;
            sourceColumnNames = null;
            quotedBaseTableName = null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The order matters: the handler is removed while the adapter is still known, and
        /// RefreshSchema needs the adapter to unassign its commands, so the adapter is cleared
        /// last.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearHandlers();
                RefreshSchema();
                adapter = null;
            }
        }

        /// <summary>
        /// Returns its argument unchanged; each public Get*Command passes its result through it.
        /// </summary>
        private IDbCommand GetXxxCommand(IDbCommand cmd)
        {
            return cmd;
        }
        
        /// <summary>
        /// Passing true lets BuildCache close the connection again if it had to open it. Entries
        /// equal to -1 are skipped, and any other entry selects the schema row at the same
        /// position, so the array must not be longer than the schema row list.
        /// </summary>
        internal IDbCommand GetInsertCommand(int[] columns)
        {
            BuildCache(true);
            return GetXxxCommand(BuildInsertCommand(null, null, columns));
        }

        /// <summary>
        /// Builds the insert with no DataRow, so the parameters carry only SourceColumn bindings
        /// and no values.
        /// </summary>
        internal IDbCommand GetInsertCommand()
        {
            BuildCache(true);
            return GetXxxCommand(BuildInsertCommand(null, null, null));
        }

        /// <summary>
        /// Built without a DataRow, so every updatable column goes into SET and the command is not
        /// dropped as unchanged.
        /// </summary>
        internal IDbCommand GetUpdateCommand()
        {
            BuildCache(true);
            return GetXxxCommand(BuildUpdateCommand(null, null));
        }

        internal IDbCommand GetDeleteCommand()
        {
            BuildCache(true);
            return GetXxxCommand(BuildDeleteCommand(null, null));
        }

        /// <summary>
        /// Clears the cache and disposes the three built commands.
        /// </summary>
        internal void RefreshSchema()
        {
            ClearState();

            if (null != adapter)
            {
                // Only a slot still holding the command this builder built is cleared; a command
                // the user assigned to the adapter is left alone.
                if (insertCommand == adapter.InsertCommand)
                {
                    adapter.InsertCommand = null;
                }
                if (updateCommand == adapter.UpdateCommand)
                {
                    adapter.UpdateCommand = null;
                }
                if (deleteCommand == adapter.DeleteCommand)
                {
                    adapter.DeleteCommand = null;
                }
            }
            // Disposed after being unassigned, so the adapter is never left pointing at a disposed
            // command.
            if (null != insertCommand)
                insertCommand.Dispose();
            if (null != updateCommand)
                updateCommand.Dispose();
            if (null != deleteCommand)
                deleteCommand.Dispose();
            insertCommand = null;
            updateCommand = null;
            deleteCommand = null;
        }
        
        // EVENT HANDLERS
        // --------------
        private void IfxRowUpdating(object sender, IfxRowUpdatingEventArgs ruevent)
        {
            // Forwards the provider-specific event to the common handler, because
            // IfxRowUpdatingEventArgs is passed where RowUpdatingEventArgs is expected.
            RowUpdating(sender, ruevent);
        }

        /// <summary>
        /// Per-row hook: it builds a command filled with this row's values and puts it in
        /// ruevent.Command, unless the row is skipped or the command was supplied by the user.
        /// </summary>
        private void RowUpdating(object sender, RowUpdatingEventArgs ruevent)
        {
            Debug.Assert(null != ruevent, "null RowUpdatingEventArgs");

            // A status already changed by earlier handlers is respected, and nothing is built.
            if (UpdateStatus.Continue != ruevent.Status)
            { // if the user said skip it, fine with us
                return;
            }
            Debug.Assert((null != ruevent.Row) && (StatementType.Select != ruevent.StatementType), "handled by .NET Framework DataAdapter");

            // A command is present: it is replaced only when it is the one this builder built last
            // time; any other command, or a statement type not listed, is left for the adapter to
            // run.
            if (null != ruevent.Command)
            { // if the user supplied the command, fine with us
                switch (ruevent.StatementType)
                {
                    case StatementType.Insert:
                        if (insertCommand != ruevent.Command)
                        {
                            return;
                        }
                        break;

                    case StatementType.Update:
                        if (updateCommand != ruevent.Command)
                        {
                            return;
                        }
                        break;

                    case StatementType.Delete:
                        if (deleteCommand != ruevent.Command)
                        {
                            return;
                        }
                        break;

                    default:
                        return;
                }
            }
            // Building errors are caught below and reported on the event rather than thrown from
            // the handler.
            try
            {
                // Passing false keeps the connection open during the adapter update even if
                // BuildCache opened it.
                BuildCache(false);

                switch (ruevent.StatementType)
                {
                    case StatementType.Insert:
                        ruevent.Command = BuildInsertCommand(ruevent.TableMapping, ruevent.Row, null);
                        break;

                    case StatementType.Update:
                        ruevent.Command = BuildUpdateCommand(ruevent.TableMapping, ruevent.Row);
                        break;

                    case StatementType.Delete:
                        ruevent.Command = BuildDeleteCommand(ruevent.TableMapping, ruevent.Row);
                        break;
                }
                // A null command means the builder found nothing to do, such as an empty table
                // name or an update whose values did not change.
                if (null == ruevent.Command)
                {
                    if (null != ruevent.Row)
                    {
                        // The row is marked unchanged so it is not sent again, and SkipCurrentRow
                        // stops the adapter from running anything for it.
                        ruevent.Row.AcceptChanges();
                    }
                    ruevent.Status = UpdateStatus.SkipCurrentRow;
                }
            }
            catch (Exception e)
            {
                // The exception is recorded on the event with ErrorsOccurred, so the adapter
                // handles it as an error for this row.
                ADP.TraceException(e);
                ruevent.Errors = e;
                ruevent.Status = UpdateStatus.ErrorsOccurred;
            }
        }

        /// <summary>
        /// Fills the schema cache from the adapter's select command once; later calls only refresh
        /// missingMapping, until RefreshSchema clears dbSchemaTable.
        /// </summary>
        private void BuildCache(bool closeConnection)
        {
            //////////////////
            // preconditions
            //
            IDbCommand srcCommand = SourceCommand;
            // The select command and its connection are checked on every call, even when the
            // schema is already cached.
            if (null == srcCommand)
            {
                throw ADP.MissingSourceCommand();
            }

            IDbConnection connection = srcCommand.Connection;
            if (null == connection)
            {
                throw ADP.MissingSourceCommandConnection();
            }
            // @devnote add users mapping action
            if (null != DataAdapter)
            {
                // Read again on each call, so a change to the adapter's MissingMappingAction takes
                // effect at the next build.
                missingMapping = DataAdapter.MissingMappingAction;
                if (MissingMappingAction.Passthrough != missingMapping)
                {
                    missingMapping = MissingMappingAction.Error;
                }
            }

            // Schema fetch happens only when no schema is cached.
            if (null == dbSchemaTable)
            {
                ////////////////////////////////
                // acquire DataTable schema
                //

                if (0 == (ConnectionState.Open & connection.State))
                {
                    // The connection is opened here only when it is not already open; the finally
                    // block below closes only such a connection.
                    connection.Open();
                }
                else
                {
                    // The caller owns an already open connection, so the finally block must not
                    // close it.
                    closeConnection = false;
                }
                try
                {
                    DataTable schemaTable = null;
                    IDataReader reader = null;
                    try
                    {
                        // SchemaOnly with KeyInfo returns column metadata, including key and
                        // base-table details, without reading rows.
                        reader = srcCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                        schemaTable = reader.GetSchemaTable();
                    }
                    finally
                    {
                        // The reader is disposed before processing so the connection is free, even
                        // when GetSchemaTable throws.
                        if (null != reader)
                        {
                            reader.Dispose();
                        }
                        reader = null;
                    }


                    // A null schema table throws DynamicSQLNoTableInfo.
                    if (null != schemaTable)
                    {
                        /////////////////////////////////
                        // add key information to cache
                        //
                        BuildInformation(schemaTable);
                        // Set only after BuildInformation succeeds; if it throws, dbSchemaTable
                        // stays null and the next call fetches the schema again.
                        dbSchemaTable = schemaTable;
                        int count = dbSchemaRows.Length;
                        // Parallel to dbSchemaRows, so Build*Command can read a row and its source
                        // name with the same index.
                        sourceColumnNames = new string[count];

                        for (int i = 0; i < count; ++i)
                        {
                            if (null != dbSchemaRows[i])
                            {
                                sourceColumnNames[i] = dbSchemaRows[i].ColumnName;
                            }
                        }
                        // The names array goes to ADP.BuildSchemaTableInfoTableNames before any
                        // builder reads it by schema-row index.
                        ADP.BuildSchemaTableInfoTableNames(sourceColumnNames);
                    }
                    else
                    {
                        throw ADP.DynamicSQLNoTableInfo();
                    }
                }
                finally
                {
                    //@devnote: we should only close connection which we opened
                    if (closeConnection && (ConnectionState.Closed != connection.State))
                    {
                        // Closes only a connection this call opened and that is not already
                        // closed, and only when the caller asked for closing.
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checks that every column with a base table comes from one table and builds the quoted
        /// table name. It nulls out rows that have no base table and stores the rows in
        /// dbSchemaRows only after all checks pass.
        /// </summary>
        private void BuildInformation(DataTable schemaTable)
        {
            //////////////////
            // preconditions
            //
            DBSchemaRow[] schemaRows = DBSchemaRow.GetSortedSchemaRows(schemaTable);
            // A schema with no rows cannot give a table to write to.
            if ((null == schemaRows) || (0 == schemaRows.Length))
            {
                throw ADP.DynamicSQLNoTableInfo();
            }
            string baseServerName = "";
            string baseCatalogName = "";
            string baseSchemaName = "";
            string baseTableName = null;
            for (int i = 0; i < schemaRows.Length; ++i)
            {
                DBSchemaRow row = schemaRows[i];
                string tmp = row.BaseTableName;
                // A column without a base table, such as a computed one, is nulled here so every
                // builder skips it.
                if ((null == tmp) || (0 == tmp.Length))
                {
                    schemaRows[i] = null;
                    continue;
                }

                string serverName = row.BaseServerName;
                string catalogName = row.BaseCatalogName;
                string schemaName = row.BaseSchemaName;

                if (null == serverName)
                {
                    serverName = "";
                }
                if (null == catalogName)
                {
                    catalogName = "";
                }
                if (null == schemaName)
                {
                    schemaName = "";
                }
                // The first column with a base table sets the reference server, catalog, schema
                // and table; each later one must match on all four.
                if (null == baseTableName)
                {
                    baseServerName = serverName;
                    baseCatalogName = catalogName;
                    baseSchemaName = schemaName;
                    baseTableName = tmp;
                }
                else if ((0 != ADP.SrcCompare(baseTableName, tmp))
                        || (0 != ADP.SrcCompare(baseSchemaName, schemaName))
                        || (0 != ADP.SrcCompare(baseCatalogName, catalogName))
                        || (0 != ADP.SrcCompare(baseServerName, serverName)))
                {
                    // Any difference in one of the four parts means the select reads more than one
                    // table, which this builder does not support.
                    throw ADP.DynamicSQLJoinUnsupported();
                }
            }
            // Empty parts become null below; an empty catalog also drops the server, and an empty
            // schema drops server and catalog. For example, server "", catalog "", schema "app"
            // and table "orders" with double-quote quoting give "app"."orders".
            if (0 == baseServerName.Length)
            {
                baseServerName = null;
            }
            if (0 == baseCatalogName.Length)
            {
                baseServerName = null;
                baseCatalogName = null;
            }
            if (0 == baseSchemaName.Length)
            {
                baseServerName = null;
                baseCatalogName = null;
                baseSchemaName = null;
            }
            if ((null == baseTableName) || (0 == baseTableName.Length))
            {
                throw ADP.DynamicSQLNoTableInfo();
            }
            // A table name that contains the quote prefix or suffix is rejected, because wrapping
            // it would produce a broken quoted name.
            if (!ADP.IsEmpty(quotePrefix) && (-1 != baseTableName.IndexOf(quotePrefix)))
            {
                throw ADP.DynamicSQLNestedQuote(baseTableName, quotePrefix);
            }
            if (!ADP.IsEmpty(quoteSuffix) && (-1 != baseTableName.IndexOf(quoteSuffix)))
            {
                throw ADP.DynamicSQLNestedQuote(baseTableName, quoteSuffix);
            }
            // Only the server, schema and table parts are appended here.
            StringBuilder name = new StringBuilder();
            if (null != baseServerName)
            {
                name.Append(QuotePrefix);
                name.Append(baseServerName);
                name.Append(QuoteSuffix);
                name.Append(".");
            }
            if (null != baseSchemaName)
            {
                name.Append(QuotePrefix);
                name.Append(baseSchemaName);
                name.Append(QuoteSuffix);
                name.Append(".");
            }
            name.Append(QuotePrefix);
            name.Append(baseTableName);
            name.Append(QuoteSuffix);
            quotedBaseTableName = name.ToString();

            // Stored last so a check that throws leaves no half-built cache.
            dbSchemaRows = schemaRows;
        }

        /// <summary>
        /// Returns the previous command so its parameter collection can be reused, or creates one
        /// on the select command's connection.
        /// </summary>
        private IDbCommand BuildNewCommand(IDbCommand cmd)
        {
            IDbCommand sourceCommand = SourceCommand;

            if (null == cmd)
            {
                // A new command copies the timeout and transaction of the select command, so
                // updates run in the same transaction.
                cmd = sourceCommand.Connection.CreateCommand();
                cmd.CommandTimeout = sourceCommand.CommandTimeout;
                cmd.Transaction = sourceCommand.Transaction;
            }
            // Set even on a reused command; UpdatedRowSource None means no result is read back
            // into the row after execution.
            cmd.CommandType = CommandType.Text;
            cmd.UpdatedRowSource = UpdateRowSource.None;
            return cmd;
        }

        /// <summary>
        /// Copies the provider type, nullability, precision and scale from the schema row onto the
        /// parameter; pcount does not affect the result.
        /// </summary>
        private void ApplyParameterInfo(IfxParameter parameter, int pcount, DBSchemaRow row)
        {
            parameter.IfxType = (IfxType)row.ProviderType;
            parameter.IsNullable = row.AllowDBNull;

            parameter.Precision = (byte)row.Precision;
            parameter.Scale = (byte)row.Scale;
            // Size is reset to 0 on every call, which also clears any size left on a reused
            // parameter.
            parameter.Size = 0;
        }
        
        /// <summary>
        /// Returns null without a cached table name. The insert names only columns the client can
        /// write, unless colsToInsert is given, in which case that list decides.
        /// </summary>
        internal IDbCommand BuildInsertCommand(DataTableMapping mappings, DataRow dataRow, int[] colsToInsert)
        {
            if (ADP.IsEmpty(quotedBaseTableName))
            {
                return null;
            }
            IDbCommand cmd = BuildNewCommand(insertCommand);
            // The cast requires the command's connection to be an IfxConnection; its server type
            // decides the RowId VALUES form.
            IfxConnection conn = (IfxConnection)cmd.Connection;
            int pcount = 0;
            // baseParameterOrdinal gives the names @p1, @p2 and so on, while pcount is the
            // zero-based position in the parameter collection.
            int baseParameterOrdinal = 1;
            int tmp;
            StringBuilder strQry = new StringBuilder();
            StringBuilder strQryColValues = new StringBuilder();
            strQry.Append("INSERT INTO ");
            strQry.Append(QuotedBaseTableName);
            strQry.Append(" ( ");
            strQryColValues.Append(" ) VALUES ( ");

            // if colsToInsert is not null, iterate over colsToInsert otherwise iterate over number of columns in select 
            if (colsToInsert == null)
                tmp = dbSchemaRows.Length;
            else
                tmp = colsToInsert.Length;
            
            // Without colsToInsert, every schema row is visited; with it, only its positions are
            // visited, and each one is used directly as a dbSchemaRows index.
            for (int i = 0; i < tmp; i++)
            {
                // A -1 entry leaves out the schema row at that position.
                if ( ( colsToInsert != null ) && ( colsToInsert[i] == -1) )
                    continue;

                // Null rows and rows without a base column, which are expressions, are never
                // inserted, even when colsToInsert names them.
                DBSchemaRow row = dbSchemaRows[i];
                if (null == row)
                {
                    continue;
                }
                else if (0 == row.BaseColumnName.Length)
                {
                    continue; // don't try to insert an expression
                }
                else if (!row.IsAutoIncrement && !row.IsReadOnly && !row.IsHidden && !row.IsExpression && !row.IsRowVersion || colsToInsert != null)
                {
                    // Without colsToInsert, RowId columns are skipped; with colsToInsert, the flag
                    // checks above are bypassed, and a RowId column is included with its special
                    // VALUES form.
                    bool isRowID = row.ProviderType == (int)IfxType.RowId;
                    if (colsToInsert == null && isRowID)
                        continue;

                    object parameterValue = null;
                    string srcColumn = sourceColumnNames[i];
                    // Values are filled only in the RowUpdating path; from GetInsertCommand the
                    // value stays null and SourceColumn binds it later.
                    if ((null != mappings) && (null != dataRow))
                    { // retrieve the parameter value from the DataRow
                        parameterValue = GetParameterInsertValue(srcColumn, mappings, dataRow, row.IsReadOnly);
                        if (null == parameterValue)
                        {
                            // field is not present or null, no user provided parameters
                        }
                        else if (Convert.IsDBNull(parameterValue) && !row.AllowDBNull)
                        {
                            // no reason to insert a parameter that we know will
                            // fault because we do not allow db nulls.  the
                            // resulting insert sql fault will be less confusing
                            continue;
                        }
                    }
                    // Column names and markers are collected in two builders and joined after the
                    // loop.
                    strQry.Append(QuotedColumn(row.BaseColumnName));
                    strQry.Append(", ");
                    if (!isRowID)
                        strQryColValues.Append("?, ");
                    else
                    {
                        // some servers need the row id value cast explicitly
                        if (conn.eServerType == IfxServerTypes.Ifx_390)
                        {
                            // RowId on an Ifx_390 server gets the ROWID(CAST ...) fragment; every
                            // other case uses a bare marker.
                            strQryColValues.Append(ValuesCastAsRID);
                        }
                        else
                        {
                            strQryColValues.Append("?, ");
                        }
                    }
                    // Reuses the parameter already at position pcount when there is one, so
                    // rebuilding does not grow the collection.
                    IDataParameter parameter = GetNextParameter(cmd, pcount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.SourceColumn = srcColumn;
                    parameter.SourceVersion = DataRowVersion.Current;
                    parameter.Value = parameterValue;
                    if (parameter is IfxParameter)
                    {
                        ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
                    }
                    // A reused parameter is already in the collection and must not be added twice.
                    if (!cmd.Parameters.Contains(parameter))
                    {
                        cmd.Parameters.Add(parameter);
                    }
                    ++pcount;
                    ++baseParameterOrdinal;
                }
            }
            // No column qualified: the statement inserts the default value into the first schema
            // row's base column, for example INSERT INTO "t" ( "id" ) VALUES ( default ).
            if (0 == pcount)
            {
                // no insertable columns: insert the default value into the first column
                strQry.Append(QuotedColumn(dbSchemaRows[0].BaseColumnName));
                strQry.Append(" ) VALUES ( default )");
            }
            else
            {
                // remove trailing commas.
                strQryColValues.Remove(strQryColValues.Length - 2, 2);
                // Each column added "name, " and "?, ", so both builders lose their final two
                // characters; "INSERT INTO t ( a, b, " and " ) VALUES ( ?, ?, " join into "INSERT
                // INTO t ( a, b ) VALUES ( ?, ? )".
                strQry.Remove(strQry.Length - 2, 2);
                strQry.Append(strQryColValues);
                strQry.Append(" )");
            }
            cmd.CommandText = strQry.ToString();
            // Removes parameters left from an earlier build that used more columns than this one.
            RemoveExtraParameters(cmd, pcount);
            // Stored so RowUpdating recognizes this command and RefreshSchema can dispose it.
            insertCommand = cmd;
            return cmd;
        }

        /// <summary>
        /// Builds "UPDATE t SET col = ? , ... WHERE ( ... )". SET parameters take the row's Current
        /// values and WHERE parameters its Original values; the command is dropped when nothing
        /// changed, and building throws when no SET candidate exists or no key or unique column is
        /// in the WHERE.
        /// </summary>
        private IDbCommand BuildUpdateCommand(DataTableMapping mappings, DataRow dataRow)
        {
            if (ADP.IsEmpty(quotedBaseTableName))
            {
                return null;
            }

            IDbCommand cmd = BuildNewCommand(updateCommand);
            IfxConnection ifxConn = (IfxConnection)cmd.Connection;
            // The default IDS form applies unless the IDS server reports exactly the version
            // string below; then the connection's _bUseIsnullSP setting chooses between the
            // stored-routine form and the form without a null test.
            string Where3str = WhereClause3ForIDS_Default;
            if ((ifxConn.eServerType == IfxServerTypes.Ifx_IDS) && (ifxConn.ServerVersion == "11.10.0000"))
            {
                Where3str = (ifxConn._connSettings._bUseIsnullSP)
                    ? WhereClause3ForIDS_NullCheckWithSP
                    : WhereClause3ForIDS_NoNullCheck;
            }

            int baseParameterOrdinal = 1;
            // Counts columns that could be updated at all; it is separate from setParameterCount,
            // which counts columns actually put in this SET list.
            int numberOfPossibleUpdateColumns = 0;
            int pcount = 0;
            int setParameterCount = 0;
            int whereParameterCount = 0;
            StringBuilder strQry = new StringBuilder();
            strQry.Append("UPDATE ");
            strQry.Append(QuotedBaseTableName);
            strQry.Append(" SET ");
            // SET expression
            int numberOfColumns = dbSchemaRows.Length;

            // SET list: one "col = ?" per writable column, in schema order.
            for (int i = 0; i < numberOfColumns; ++i)
            {
                DBSchemaRow row = dbSchemaRows[i];

                // Null rows, expression columns and auto-increment, read-only, row-version or
                // hidden columns never go into SET.
                if ((null == row) || (0 == row.BaseColumnName.Length) || ExcludeFromUpdateSet(row))
                {
                    continue;
                }
                ++numberOfPossibleUpdateColumns;
                object parameterValue = null;
                string srcColumn = sourceColumnNames[i];
                if ((null != mappings) && (null != dataRow))
                { // retrieve the parameter value from the DataRow
                    // A null result means the value did not change (unless UpdateSetSameValue is
                    // set) or the column is read-only, so the column is left out of SET.
                    parameterValue = GetParameterUpdateValue(srcColumn, mappings, dataRow, row.IsReadOnly);
                    if (null == parameterValue)
                    {
                        // A read-only column also stops counting as updatable, so a schema whose
                        // only candidates are read-only reaches the DynamicSQLReadOnly exception.
                        if (row.IsReadOnly)
                        {
                            --numberOfPossibleUpdateColumns;
                        }
                        continue; // go ahead and attempt the sql update statement
                    }
                }
                // The separator is added only after the first SET item.
                if (0 < pcount)
                {
                    strQry.Append(" , ");
                }
                strQry.Append(QuotedColumn(row.BaseColumnName));
                // Appends " = ?" after the column name.
                AppendParameterText(strQry, baseParameterOrdinal);
                IDataParameter parameter = GetNextParameter(cmd, pcount);
                parameter.ParameterName = "@p" + baseParameterOrdinal;
                parameter.Direction = ParameterDirection.Input;
                parameter.SourceColumn = srcColumn;
                parameter.SourceVersion = DataRowVersion.Current;
                parameter.Value = parameterValue;
                if (parameter is IfxParameter)
                {
                    ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
                }
                if (!cmd.Parameters.Contains(parameter))
                {
                    cmd.Parameters.Add(parameter);
                }
                ++baseParameterOrdinal;
                ++pcount;
            }
            // Marks where WHERE parameters start in the collection; they are placed after all SET
            // parameters.
            setParameterCount = pcount;
            // WHERE expression
            strQry.Append(" WHERE ( ");
            // The first WHERE fragment gets no AND in front of it.
            string delimiter = "";
            int updateWhereCount = 0;
            string targetColumn = null;
            string targetParameter = null;

            // Form the WHERE expression by using various column indices of the underlying table spec.
            for (int i = 0; i < numberOfColumns; i++)
            {
                DBSchemaRow row = dbSchemaRows[i];

                // IncludeForUpdateWhereClause and the Behavior flags decide which columns take
                // part in the concurrency check.
                if (((null == row) || (0 == row.BaseColumnName.Length)) || !IncludeForUpdateWhereClause(row))
                {
                    continue;
                }
                strQry.Append(delimiter);
                delimiter = AndClause;

                object parameterValue = null;
                string srcColumn = sourceColumnNames[i];
                if ((null != mappings) && (null != dataRow))
                { // retrieve the parameter value from the DataRow
                    // The Original version is used so the WHERE matches the row as it was read,
                    // not as it was edited.
                    parameterValue = GetParameterValue(srcColumn, mappings, dataRow, System.Data.DataRowVersion.Original);
                    // continue building sql statement
                }

                bool isPKey = IsPKey(row);

                string backendColumnName = QuotedColumn(row.BaseColumnName);

                // primaey key only - there is no other where clause
                if (isPKey)
                {
                    // A null original key value gives "col IS NULL"; since it has no marker, the
                    // parameter step below adds nothing for it.
                    if (Convert.IsDBNull(parameterValue))
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture, WhereClausepn, backendColumnName));
                    }
                    else
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                      WhereClause2p, backendColumnName));
                    }
                }
                else // non PK is present, generate complex where clause
                {
                    // are we connected to a U2 server - the where clause is different.
                    IfxConnection connection_X = (IfxConnection)SourceCommand.Connection;
                    // When eServerType is Ifx_INV, the cached server type is used instead.
                    IfxServerTypes serverType_X = (connection_X.eServerType == IfxServerTypes.Ifx_INV) ? connection_X.cachedEServerType : connection_X.eServerType;
                    // Non-U2 servers take the column type from the select command's data
                    // descriptor; U2 servers take it from the provider type in
                    // AllowUpdateDBNullUci.
                    if (!connection_X._connSettings._bIsU2ServerType)
                    { 
                        // Column index i must match the descriptor's column order, so the select
                        // result and the schema rows must list columns in the same order.
                        DDEntry ddEntry = GetColumnDDEntryChecked(adapter, i);

                        DDTypes currentColumntype = (DDTypes)ddEntry.DDtype;
                        
                        // The type name fills {1} in WhereClause3; for example, if it were
                        // INTEGER, a nullable column "qty" would give ((CAST( ? AS INTEGER) IS
                        // NULL AND CAST("qty" AS INTEGER) IS NULL) OR (CAST("qty" AS INTEGER) =
                        // ?)).
                        string typeName = TypeMap.GetTypeName(TypeMap.FromDDType(currentColumntype, (uint)row.Size), row.Size, row.Precision, row.Scale);
                        // Nullable non-key column: IDS servers use the form chosen into Where3str,
                        // and all others use the cast form.
                        if (row.AllowDBNull)
                        {
                            strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                          (serverType_X == IfxServerTypes.Ifx_IDS) ? Where3str : WhereClause3,
                                          backendColumnName, typeName));
                        } 
                        else
                        {
                            // Disable RowId for Prireria 7.3
                            if (row.ProviderType != (int)IfxType.RowId)
                            {
                                //generating other than PK where clause
                                strQry.Append(String.Format(CultureInfo.InvariantCulture, WhereClause2p, backendColumnName, typeName));
                            }
                            else
                            {
                                // use a cast
                                strQry.Append(GetRowIDWhereClause(ref backendColumnName));
                            }
                        }
                    }
                    else
                    {
                        // U2 servers use this helper, which checks for UNIDATA before choosing its
                        // nullable form.
                        AllowUpdateDBNullUci(strQry, row, backendColumnName);
                    }
                }
                // Parameters per column: a key column takes one, none when its original is null (its
                // clause has no marker then); a nullable non-key column takes two, one from each
                // block; a non-nullable non-key column takes one, from the second block only.
                if (isPKey ? !Convert.IsDBNull(parameterValue) : row.AllowDBNull)
                {
                    // Positions continue after the SET parameters: with 2 SET parameters and 1
                    // WHERE parameter so far, the next parameter goes to position 3.
                    IDataParameter parameter = GetNextParameter(cmd, setParameterCount + whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.SourceColumn = srcColumn;
                    // WHERE parameters bind to the Original version, matching the value read
                    // above.
                    parameter.SourceVersion = DataRowVersion.Original;
                    parameter.Value = parameterValue;
                    baseParameterOrdinal++;
                    whereParameterCount++;
                    if (parameter is IfxParameter)
                    {
                        ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
                    }
                    if (!cmd.Parameters.Contains(parameter))
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }

                // Every non-key column gets this marker: the only one for a non-nullable column,
                // the second for a nullable one.
                if (!isPKey)
                {
                    IDataParameter parameter = GetNextParameter(cmd, setParameterCount + whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.SourceColumn = srcColumn;
                    parameter.SourceVersion = DataRowVersion.Original;
                    parameter.Value = parameterValue;
                    baseParameterOrdinal++;
                    whereParameterCount++;
                    if (parameter is IfxParameter)
                    {
                        ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
                    }
                    if (!cmd.Parameters.Contains(parameter))
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }

                // Only key or unique columns count as identifying the row; other columns in the
                // WHERE do not satisfy the key requirement.
                if (IncrementUpdateWhereCount(row))
                {
                    updateWhereCount++;
                }
            }
            strQry.Append(" )");
            cmd.CommandText = strQry.ToString();
            // Trims the collection to SET plus WHERE parameters, removing any left from a larger
            // earlier build.
            RemoveExtraParameters(cmd, setParameterCount + whereParameterCount);
            // Stored before the checks below, so RowUpdating and RefreshSchema still know this
            // command if one of them throws.
            updateCommand = cmd;
            //
            if (0 == numberOfPossibleUpdateColumns)
            {
                // No column could ever be written, so no UPDATE can be formed for this select.
                throw ADP.DynamicSQLReadOnly("UpdateCommand");
            }
            if (0 == setParameterCount)
            { // nothing changed, the row can be skipped
                // Nothing changed in this row; a null return makes RowUpdating accept the row and
                // skip it.
                cmd = null;
            }
            if (0 == updateWhereCount)
            {
                // The WHERE holds no key or unique column, so the statement could match rows other
                // than the one edited.
                throw ADP.DynamicSQLNoKeyInfo("UpdateCommand");
            }
            if (null != targetColumn)
            {
                DataColumn column = GetParameterDataColumn(targetParameter, mappings, dataRow);
                throw ADP.WhereClauseUnspecifiedValue(targetColumn, targetParameter, column.ColumnName);
            }
            return cmd;
        }

        /// <summary>
        /// U2 form of the non-key WHERE fragment. The type comes from the provider type, and a
        /// nullable column gets the uncast U2 form only when the connection is open and its server
        /// type is UNIDATA in any letter case.
        /// </summary>
        private void AllowUpdateDBNullUci(StringBuilder builder, DBSchemaRow row, string backendColumnName)
        {
            IfxConnection connection_X = (IfxConnection)SourceCommand.Connection;
            string typeName = "";
            typeName = TypeMap.GetTypeName(TypeMap.FromIfxType((IfxType)row.ProviderType), row.Size, row.Precision, row.Scale);
            if (row.AllowDBNull)
            {
                if (connection_X.IsOpen)
                {
                    // ServerType is read only on an open connection; a closed connection falls
                    // back to the cast form.
                    if (connection_X.ServerType.ToUpper() == "UNIDATA")
                    {
                        builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                         WhereClause3ForU2, backendColumnName, typeName));
                    }
                    else
                    {
                        builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                     WhereClause3, backendColumnName, typeName));
                    }
                }
                else
                {
                    builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                 WhereClause3, backendColumnName, typeName));
                }
            }
            else
            {
                // Disable RowId for Prireria 7.3
                if (row.ProviderType != (int)IfxType.RowId)
                {
                    builder.Append(String.Format(CultureInfo.InvariantCulture,
                                               WhereClause2p, backendColumnName, typeName));
                }
                else
                {
                    builder.Append(GetRowIDWhereClause(ref backendColumnName));
                }
            }
        }

        /// <summary>
        /// Builds "DELETE FROM t WHERE ( ... )" with Original values, using the same fragment rules
        /// as the update WHERE, and throws when no key or unique column is included.
        /// </summary>
        private IDbCommand BuildDeleteCommand(DataTableMapping mappings, DataRow dataRow)
        {
            if (ADP.IsEmpty(quotedBaseTableName))
            {
                return null;
            }
            IDbCommand cmd = BuildNewCommand(deleteCommand);
            IfxConnection ifxConn = (IfxConnection)cmd.Connection;
            string Where3str = WhereClause3ForIDS_Default;
            if ((ifxConn.eServerType == IfxServerTypes.Ifx_IDS) && (ifxConn.ServerVersion == "11.10.0000"))
            {
                Where3str = (ifxConn._connSettings._bUseIsnullSP)
                    ? WhereClause3ForIDS_NullCheckWithSP
                    : WhereClause3ForIDS_NoNullCheck;
            }
            StringBuilder strQry = new StringBuilder();
            strQry.Append("DELETE FROM  ");
            strQry.Append(QuotedBaseTableName);
            strQry.Append(" WHERE ( ");
            int baseParameterOrdinal = 1;
            int whereParameterCount = 0;
            int pcount = 0;
            string delimiter = "";
            string targetColumn = null;
            string targetParameter = null;
            int numberOfColumns = dbSchemaRows.Length;
            // There is no SET part, so WHERE parameters start at position 0.
            for (int i = 0; i < numberOfColumns; i++)
            {
                DBSchemaRow row = dbSchemaRows[i];
                // The value is read before the row is checked, and it is not used for rows skipped
                // below.
                object parameterValue = null;
                string srcColumn = sourceColumnNames[i];
                if ((null != mappings) && (null != dataRow))
                { // retrieve the parameter value from the DataRow
                    parameterValue = GetParameterValue(srcColumn, mappings, dataRow, DataRowVersion.Original);
                }
                // build the where clause referring back to the server
                if (((null == row) || (0 == row.BaseColumnName.Length)) || !IncludeForDeleteWhereClause(row))
                {
                    continue;
                }
                strQry.Append(delimiter);
                delimiter = AndClause;

                // Key columns use the equality or IS NULL form; non-key columns use the
                // type-dependent forms below.
                bool isPKey = IsPKey(row);
                string backendColumnName = QuotedColumn(row.BaseColumnName);
                //
                if (isPKey)
                {
                    if (Convert.IsDBNull(parameterValue))
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture, WhereClausepn, backendColumnName));
                    }
                    else
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                      WhereClause2p, backendColumnName));
                    }
                }
                else
                {
                    IfxConnection connection_X = (IfxConnection)SourceCommand.Connection;
                    IfxServerTypes serverType_X = (connection_X.eServerType == IfxServerTypes.Ifx_INV) ? connection_X.cachedEServerType : connection_X.eServerType;
                    if (!connection_X._connSettings._bIsU2ServerType)
                    {
                        DDEntry ddEntry = GetColumnDDEntryChecked(adapter, i);

                        DDTypes currentColumntype = (DDTypes)ddEntry.DDtype;

                        string typeName = TypeMap.GetTypeName(TypeMap.FromDDType(currentColumntype, (uint)row.Size), row.Size, row.Precision, row.Scale);
                        if (row.AllowDBNull)
                        {
                            strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                          (serverType_X == IfxServerTypes.Ifx_IDS) ? Where3str : WhereClause3,
                                          backendColumnName, typeName));
                        }
                        else
                        {
                            // Disable RowId for Prireria 7.3
                            if (row.ProviderType != (int)IfxType.RowId)
                            {
                                strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                               WhereClause2p, backendColumnName, typeName));
                            }
                            else
                            {
                                strQry.Append(GetRowIDWhereClause(ref backendColumnName));
                            }
                        }
                    }
                    else
                    {
                        AllowDeleteDBNullUci(strQry, row, backendColumnName);
                    }
                }
                // Same counting as in the update: a key with a non-null original value gets one
                // parameter, a key with a null one gets none, a nullable non-key column gets two
                // and a non-nullable non-key column gets one.
                if (isPKey ? !Convert.IsDBNull(parameterValue) : row.AllowDBNull)
                {
                    // Positions follow only whereParameterCount, since a delete has no SET
                    // parameters.
                    IDataParameter parameter = GetNextParameter(cmd, whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.SourceColumn = srcColumn;
                    parameter.SourceVersion = DataRowVersion.Original;
                    parameter.Value = parameterValue;
                    baseParameterOrdinal++;
                    whereParameterCount++;
                    if (parameter is IfxParameter)
                    {
                        ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
					}
                    if (!cmd.Parameters.Contains(parameter))
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }

                if (!isPKey)
                {
                    IDataParameter parameter = GetNextParameter(cmd, whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.SourceColumn = srcColumn;
                    parameter.SourceVersion = DataRowVersion.Original;
                    parameter.Value = parameterValue;
                    baseParameterOrdinal++;
                    whereParameterCount++;
                    if (parameter is IfxParameter)
                    {
                        ApplyParameterInfo((IfxParameter)parameter, baseParameterOrdinal, row);
					}
                    if (!cmd.Parameters.Contains(parameter))
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }
                // pcount counts key or unique columns in the WHERE, not parameters; zero means the
                // delete would not identify a single row.
                if (IncrementDeleteWhereCount(row))
                {
                    pcount++;
                }
            }
            strQry.Append(" )");

            cmd.CommandText = strQry.ToString();
            RemoveExtraParameters(cmd, whereParameterCount);
            // Stored before the key check, as in the update path.
            deleteCommand = cmd;
            if (0 == pcount)
            {
                throw ADP.DynamicSQLNoKeyInfo("DeleteCommand");
            }
            if (null != targetColumn)
            {
                DataColumn column = GetParameterDataColumn(targetParameter, mappings, dataRow);
                throw ADP.WhereClauseUnspecifiedValue(targetColumn, targetParameter, column.ColumnName);
            }
            return cmd;
        }

        /// <summary>
        /// Delete counterpart of AllowUpdateDBNullUci, with the same choice of forms.
        /// </summary>
        private void AllowDeleteDBNullUci(StringBuilder builder, DBSchemaRow row, string backendColumnName)
        {
            IfxConnection connection_X = (IfxConnection)SourceCommand.Connection;
            string typeName = "";
            typeName = TypeMap.GetTypeName(TypeMap.FromIfxType((IfxType)row.ProviderType), row.Size, row.Precision, row.Scale);
            if (row.AllowDBNull)
            {
                if (connection_X.IsOpen)
                {
                    if (connection_X.ServerType.ToUpper() == "UNIDATA")
                    {
                        builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                     WhereClause3ForU2, backendColumnName, typeName));
                    }
                    else
                    {
                        builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                     WhereClause3, backendColumnName, typeName));
                    }
                }
                else
                {
                    builder.Append(String.Format(CultureInfo.InvariantCulture,
                                                 WhereClause3, backendColumnName, typeName));
                }
            }
            else
            {
                // Disable RowId for Prireria 7.3
                if (row.ProviderType != (int)IfxType.RowId)
                {
                    builder.Append(String.Format(CultureInfo.InvariantCulture,
                                               WhereClause2p, backendColumnName, typeName));
                }
                else
                {
                    builder.Append(GetRowIDWhereClause(ref backendColumnName));
                }
            }
        }
        /// <summary>
        /// Builds "SELECT XMLXSROBJECTID( col ) FROM t WHERE ( ... )" for the reader's current row.
        /// It uses the reader's own schema rather than the adapter cache, and only key columns take
        /// part in the WHERE.
        /// </summary>
        internal IfxCommand BuildXsrObjectIdCommand(string targetColumnName, IfxDataReader reader)
        {
            IfxConnection xsrconn = reader.Command.Connection;
            DataTable schemaTable;
            // A command cached on the reader is reused; its parameters are refilled below.
            IfxCommand xsrIDCmd = reader.GetCachedXmlSchemaCommand();
            String Where3str = WhereClause3ForIDS_Default;

            if (xsrconn.eServerType == IfxServerTypes.Ifx_IDS &&
                xsrconn.ServerVersion == "11.10.0000")
            {
                Where3str = (xsrconn._connSettings._bUseIsnullSP) ?
                    WhereClause3ForIDS_NullCheckWithSP : WhereClause3ForIDS_NoNullCheck;
            }

            // A reader opened with KeyInfo already has key details in its schema; otherwise the
            // reader's command text is run again with SchemaOnly and KeyInfo on a separate
            // command.
            if (reader.IsBehavior(CommandBehavior.KeyInfo))
            {
                schemaTable = reader.GetSchemaTable();
            }
            else
            {
                if (xsrIDCmd == null)
                {
                    xsrIDCmd = new IfxCommand();
                    xsrIDCmd.Connection = xsrconn;
                }
                xsrIDCmd.CommandText = reader.Command.CommandText;
                // This schema-only reader is closed right after the schema is taken, before the
                // command is rebuilt.
                IfxDataReader datareader = xsrIDCmd.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                schemaTable = datareader.GetSchemaTable();
                datareader.Close();
            }

            // An empty schema gives no table to query.
            if (schemaTable.Rows.Count == 0)
            {
                throw ADP.DynamicSQLNoTableInfo();
            }

            //
            // check BaseColumnName in the schema table to make sure all
            // columns in this resultset are updatable
            bool bAllKeysPresent = false;
            string baseTableName = null;

            // Row 0 supplies the reference catalog, schema and table, so it must have all five
            // name fields.
            if (schemaTable.Rows[0]["ColumnName"] == DBNull.Value ||
                schemaTable.Rows[0]["BaseCatalogName"] == DBNull.Value ||
                schemaTable.Rows[0]["BaseSchemaName"] == DBNull.Value ||
                schemaTable.Rows[0]["BaseTableName"] == DBNull.Value ||
                schemaTable.Rows[0]["BaseColumnName"] == DBNull.Value)
            {
                throw ADP.DynamicSQLNoTableInfo();
            }

            String baseCatalogName = (string)schemaTable.Rows[0]["BaseCatalogName"];
            String baseSchemaName = (string)schemaTable.Rows[0]["BaseSchemaName"];
            String baseTN = (string)schemaTable.Rows[0]["BaseTableName"];

            // Every column must have all five name fields and the same table, schema and catalog
            // as row 0, compared without regard to case.
            for (int i = 0; i < schemaTable.Rows.Count; ++i)
            {
                if (schemaTable.Rows[i]["ColumnName"] == DBNull.Value ||
                    schemaTable.Rows[i]["BaseCatalogName"] == DBNull.Value ||
                    schemaTable.Rows[i]["BaseSchemaName"] == DBNull.Value ||
                    schemaTable.Rows[i]["BaseTableName"] == DBNull.Value ||
                    schemaTable.Rows[i]["BaseColumnName"] == DBNull.Value)
                {
                    throw ADP.DynamicSQLNoTableInfo();
                }
                String colName = (string)schemaTable.Rows[i]["ColumnName"];
                String catalogName = (string)schemaTable.Rows[i]["BaseCatalogName"];
                String schemaName = (string)schemaTable.Rows[i]["BaseSchemaName"];
                String tableName = (string)schemaTable.Rows[i]["BaseTableName"];
                String baseColName = (string)schemaTable.Rows[i]["BaseColumnName"];
                if (!bAllKeysPresent)
                {
                    // at least one key column is required to locate the row
                    bAllKeysPresent = (bool)schemaTable.Rows[i]["IsKey"];
                }
                // The table of the target column is recorded only when the target appears in the
                // result set, matched by ColumnName without regard to case.
                if (String.Compare(targetColumnName, colName, true/* ignore case */) == 0)
                {
                    baseTableName = tableName;
                }

                // Any column from another table means a join, which is rejected here; the server
                // name is not compared.
                if (String.Compare(baseTN, tableName, true/* ignore case */) != 0 ||
                    String.Compare(baseSchemaName, schemaName, true/* ignore case */) != 0 ||
                    String.Compare(baseCatalogName, catalogName, true/* ignore case */) != 0)
                {
                    throw ADP.DynamicSQLJoinUnsupported();
                }
            }
            // Reached when the target column is not in the result set.
            if (null == baseTableName || 0 == baseTableName.Length)
            {
                throw ADP.DynamicSQLNoTableInfo();
            }

            // No column is marked IsKey, so the row cannot be located.
            if (!bAllKeysPresent)
            {
                throw ADP.DynamicSQLNoKeyInfo("GetXsrObjectIdCommand");
            }

            // A table name that contains a quote string cannot be quoted safely, as in
            // BuildInformation.
            if (QuotePrefix != string.Empty && baseTableName.IndexOf(QuotePrefix) != -1)
            {
                throw ADP.DynamicSQLNestedQuote(baseTableName, QuotePrefix);
            }
            if (QuoteSuffix != string.Empty && baseTableName.IndexOf(QuoteSuffix) != -1)
            {
                throw ADP.DynamicSQLNestedQuote(baseTableName, QuoteSuffix);
            }
            // Unlike BuildInformation, the catalog is included here when present, giving
            // catalog.schema.table.
            StringBuilder name = new StringBuilder();
            if (null != baseCatalogName && baseCatalogName.Length > 0)
            {
                name.Append(QuotePrefix);
                name.Append(baseCatalogName);
                name.Append(QuoteSuffix);
                name.Append(".");
            }
            if (null != baseSchemaName && baseSchemaName.Length > 0)
            {
                name.Append(QuotePrefix);
                name.Append(baseSchemaName);
                name.Append(QuoteSuffix);
                name.Append(".");
            }
            name.Append(QuotePrefix);
            name.Append(baseTableName);
            name.Append(QuoteSuffix);
            String quotedBaseTableName = name.ToString();

            //////////////////////
            // build the select
            //
            int baseParameterOrdinal = 1;
            int whereParameterCount = 0;
            string delimiter2 = "";
            // On the KeyInfo path no command was created above and none may be cached, so one is
            // made here.
            if (xsrIDCmd == null)
            {
                xsrIDCmd = new IfxCommand();
                xsrIDCmd.Connection = xsrconn;
            }
            StringBuilder strQry = new StringBuilder();
            // The target column name is quoted with the same prefix and suffix as the table.
            strQry.Append("SELECT XMLXSROBJECTID( ");
            strQry.Append(QuotedColumn(targetColumnName));
            strQry.Append(" ) FROM ");
            strQry.Append(quotedBaseTableName);
            strQry.Append(" WHERE ( ");
            // Second pass over the schema: only key columns with a base column name add a WHERE
            // fragment and a parameter.
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                String colName = (string)schemaTable.Rows[i]["ColumnName"];
                String catalogName = (string)schemaTable.Rows[i]["BaseCatalogName"];
                String schemaName = (string)schemaTable.Rows[i]["BaseSchemaName"];
                String tableName = (string)schemaTable.Rows[i]["BaseTableName"];
                String baseColName = (string)schemaTable.Rows[i]["BaseColumnName"];
                bool keyCol = (bool)schemaTable.Rows[i]["IsKey"];


                short precision = (short)schemaTable.Rows[i]["NumericPrecision"];
                short scale = (short)schemaTable.Rows[i]["NumericScale"];
                IfxType ifxType = (IfxType)schemaTable.Rows[i]["ProviderType"];
                int ncsize = (int)schemaTable.Rows[i]["ColumnSize"];
                bool anbool = (bool)schemaTable.Rows[i]["AllowDBNull"];

                // information that is needed to build in the sql.
                // baseTN, baseColName, keyCol, parameterValue
                if (null == baseColName || !keyCol || 0 == baseColName.Length)
                {
                    // Non-key columns and columns without a base name are skipped, so each
                    // included column is a key column.
                    continue;
                }
                object parameterValue = null;
                // The value is taken from the reader's current row by result-set ordinal and stays
                // null when the reader reports DBNull.
                int columnOrdinal = reader.GetOrdinal(colName);
                if (!reader.IsDBNull(columnOrdinal))
                {
                    parameterValue = reader.GetValue(columnOrdinal);
                }
                strQry.Append(delimiter2);
                delimiter2 = AndClause;

                String quotedColumn = QuotedColumn(baseColName);
                if (keyCol) // @devnote: we only need key columns to build the command
                {
                    if (Convert.IsDBNull(parameterValue))
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture, WhereClausepn, quotedColumn));
                    }
                    else
                    {
                        strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                      WhereClause2p, quotedColumn));
                    }
                }
                else
                {
                    DDEntry ddEntry = GetColumnDDEntryChecked(adapter, i);

                    DDTypes currentColumntype = (DDTypes)ddEntry.DDtype;

                    String typeName = TypeMap.GetTypeName(TypeMap.FromDDType(currentColumntype, (uint)ncsize), ncsize, precision, scale);
                    if (anbool)
                    {
                        IfxServerTypes serverType_X = (xsrconn.eServerType == IfxServerTypes.Ifx_INV) ? xsrconn.cachedEServerType : xsrconn.eServerType;
                        strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                                    (serverType_X == IfxServerTypes.Ifx_IDS) ? Where3str : WhereClause3,
                                                     quotedColumn, typeName));
                    }
                    else
                    {
                        // Disable RowId for Prireria 7.3
                        if (ifxType != IfxType.RowId)
                        {
                            strQry.Append(String.Format(CultureInfo.InvariantCulture,
                                                       WhereClause2p, quotedColumn, typeName));
                        }
                        else
                        {
                            strQry.Append(GetRowIDWhereClause(ref quotedColumn));
                        }
                    }
                }

                // A key column gets exactly one parameter, named in order @p1, @p2 and so on.
                if (keyCol || anbool)
                {
                    // Build unnamed xsrIDCmd
                    IfxParameter parameter = (IfxParameter)GetNextParameter(xsrIDCmd, whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = parameterValue;

                    // Type, nullability, precision and scale are copied straight from the schema
                    // row instead of through ApplyParameterInfo.
                    parameter.IfxType = ifxType;
                    parameter.IsNullable = anbool;
                    parameter.Precision = (byte)precision;
                    parameter.Scale = (byte)scale;
                    if (!xsrIDCmd.Parameters.Contains(parameter))
                    {
                        xsrIDCmd.Parameters.Add(parameter);
                    }

                    ++baseParameterOrdinal;
                    ++whereParameterCount;
                }
                if (!keyCol)
                {
                    // Build unnamed xsrIDCmd
                    IfxParameter parameter = (IfxParameter)GetNextParameter(xsrIDCmd, whereParameterCount);
                    parameter.ParameterName = "@p" + baseParameterOrdinal;
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = parameterValue;

                    parameter.IfxType = ifxType;
                    parameter.IsNullable = anbool;
                    parameter.Precision = (byte)precision;
                    parameter.Scale = (byte)scale;
                    if (!xsrIDCmd.Parameters.Contains(parameter))
                    {
                        xsrIDCmd.Parameters.Add(parameter);
                    }
                    ++baseParameterOrdinal;
                    ++whereParameterCount;
                }
            }

            // No parameter was added, so the WHERE has no key condition.
            if (whereParameterCount == 0)
            {
                throw ADP.DynamicSQLNoKeyInfo("GetXsrObjectIdCommand");
            }

            strQry.Append(" )");
            xsrIDCmd.CommandText = strQry.ToString();
            return xsrIDCmd;
        }

        /// <summary>
        /// True for columns the client must not write in an UPDATE: auto-increment, read-only,
        /// row-version or hidden.
        /// </summary>
        private bool ExcludeFromUpdateSet(DBSchemaRow row)
        {
            return ((row.IsAutoIncrement || row.IsReadOnly || row.IsRowVersion) || row.IsHidden);
        }

        /// <summary>
        /// Picks the update WHERE columns. With UseRowVersionInUpdateWhereClause, only row-version,
        /// key or unique columns are used. Otherwise every column qualifies unless
        /// PrimaryKeyOnlyUpdateWhereClause limits it to key or unique ones, and a non-key
        /// row-version column is left out. In both modes long, hidden, float and double columns are
        /// never included.
        /// </summary>
        private bool IncludeForUpdateWhereClause(DBSchemaRow row)
        {
            return (IsBehavior(CommandBuilderBehavior.UseRowVersionInUpdateWhereClause)
                    ? ((row.IsRowVersion || row.IsKey || row.IsUnique)
                        && !row.IsLong
                        && !row.IsHidden
                        && row.DataType != typeof(float)
                        && row.DataType != typeof(double))
                    : ((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyUpdateWhereClause) || row.IsKey || row.IsUnique)
                        && !row.IsLong
                        && (row.IsKey || !row.IsRowVersion)
                        && !row.IsHidden
                        && row.DataType != typeof(float)
                        && row.DataType != typeof(double)));
        }

        /// <summary>
        /// Same rule as IncludeForUpdateWhereClause, driven by the delete flags; for example, with
        /// PrimaryKeyOnlyDeleteWhereClause a plain non-key, non-unique column is excluded.
        /// </summary>
        private bool IncludeForDeleteWhereClause(DBSchemaRow row)
        {
            return (IsBehavior(CommandBuilderBehavior.UseRowVersionInDeleteWhereClause)
                    ? ((row.IsRowVersion || row.IsKey || row.IsUnique)
                        && !row.IsLong
                        && !row.IsHidden
                        && row.DataType != typeof(float)
                        && row.DataType != typeof(double))
                    : ((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyDeleteWhereClause) || row.IsKey || row.IsUnique)
                        && !row.IsLong
                        && (row.IsKey || !row.IsRowVersion)
                        && !row.IsHidden
                        && row.DataType != typeof(float)
                        && row.DataType != typeof(double)));
        }

        /// <summary>
        /// Only IsKey counts here; a unique non-key column is treated as non-key when its fragment
        /// is built.
        /// </summary>
        private bool IsPKey(DBSchemaRow row)
        {
            return row.IsKey;
        }
        /// <summary>
        /// Update and delete both count key or unique columns as identifying the row.
        /// </summary>
        private bool IncrementUpdateWhereCount(DBSchemaRow row)
        {
            return (row.IsKey || row.IsUnique);
        }

        private bool IncrementDeleteWhereCount(DBSchemaRow row)
        {
            return (row.IsKey || row.IsUnique);
        }

        /// <summary>
        /// Turns a source column name into the DataColumn of the row's table through the table
        /// mapping, and returns null for an empty name.
        /// </summary>
        private DataColumn GetParameterDataColumn(string columnName, DataTableMapping mappings, DataRow row)
        {
            if (!ADP.IsEmpty(columnName))
            {
                // missingMapping is Passthrough or Error: Passthrough maps an unmapped name to the
                // same name, and Error throws.
                DataColumnMapping columnMapping = mappings.GetColumnMappingBySchemaAction(columnName, missingMapping);
                if (null != columnMapping)
                {
                    return columnMapping.GetDataColumnBySchemaAction(row.Table, null, missingSchema);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the given row version through the mapping, or returns null when no column is
        /// found.
        /// </summary>
        private object GetParameterValue(string columnName, DataTableMapping mappings, DataRow row, DataRowVersion version)
        {
            DataColumn column = GetParameterDataColumn(columnName, mappings, row);
            if (null != column)
            {
                return row[column, version];
            }
            return null;
        }

        /// <summary>
        /// Returns null when both the schema column and the DataColumn are read-only, so the caller
        /// inserts no value for it; otherwise it returns the Current value.
        /// </summary>
        private object GetParameterInsertValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
        {
            DataColumn column = GetParameterDataColumn(columnName, mappings, row);
            if (null != column)
            {
                // Both flags must be set for the value to be dropped; a read-only schema column
                // mapped to a writable DataColumn still gets its value.
                if (readOnly && column.ReadOnly)
                {
                    return null;
                }
                return row[column, DataRowVersion.Current];
            }
            return null;
        }

        /// <summary>
        /// Returns the Current value for the SET list, or null to leave the column out. Without
        /// UpdateSetSameValue an unchanged value also gives null: original 5 and current 5 give
        /// null, while original 5 and current 6 give 6.
        /// </summary>
        private object GetParameterUpdateValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
        {
            DataColumn column = GetParameterDataColumn(columnName, mappings, row);
            if (null != column)
            {
                if (readOnly && column.ReadOnly)
                {
                    return null;
                }
                object value = row[column, DataRowVersion.Current];

                // With UpdateSetSameValue set, the Current value is returned whether it changed or
                // not.
                if (IsNotBehavior(CommandBuilderBehavior.UpdateSetSameValue))
                {
                    object original = row[column, DataRowVersion.Original];
                    // Boxed values are compared by reference first and then with Equals, so two
                    // separately boxed 5s still count as equal.
                    if ((original != value) && ((null == original) || !original.Equals(value)))
                    {
                        return value;
                    }
                }
                else
                {
                    return value;
                }
            }
            return null;
        }
        /// <summary>
        /// The marker is always " = ?"; pcount does not affect the output.
        /// </summary>
        private void AppendParameterText(StringBuilder builder, int pcount)
        {
            builder.Append(" = ?");
        }

        /// <summary>
        /// Returns the first delegate in the invocation list whose target is a CommandBuilder, or
        /// null when there is none or mcd is null.
        /// </summary>
        internal static Delegate FindBuilder(MulticastDelegate mcd)
        {
            if (null != mcd)
            {
                Delegate[] execs = mcd.GetInvocationList();
                for (int i = 0; i < execs.Length; ++i)
                {
                    if (execs[i].Target is CommandBuilder)
                    {
                        return execs[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the parameter already at position pcount, or a new one that is not yet in the
        /// collection; callers add it only when Contains reports it missing.
        /// </summary>
        private static IDataParameter GetNextParameter(IDbCommand cmd, int pcount)
        {
            if (pcount < cmd.Parameters.Count)
            {
                IDataParameter param = (IDataParameter)cmd.Parameters[pcount];
                return param;
            }
            return cmd.CreateParameter();
        }

        /// <summary>
        /// Removes from the end until exactly pcount remain; with 5 parameters and pcount 3, the
        /// ones at positions 4 and 3 are removed.
        /// </summary>
        private static void RemoveExtraParameters(IDbCommand cmd, int pcount)
        {
            while (pcount < cmd.Parameters.Count)
            {
                cmd.Parameters.RemoveAt((cmd.Parameters.Count - 1));
            }
        }

        /// <summary>
        /// backendColumnName is passed by reference but not changed.
        /// </summary>
        private string GetRowIDWhereClause(ref string backendColumnName)
        {
            IfxConnection conn = (IfxConnection)SourceCommand.Connection;
            // Only an Ifx_390 server whose version string starts with 05, 06 or 07 gets the plain
            // cast; for example, 08 or any non-390 server gets the FOR BIT DATA form.
            if ((conn.eServerType == IfxServerTypes.Ifx_390) &&
                ((conn.ServerVersion.StartsWith("05")) ||
                (conn.ServerVersion.StartsWith("06")) ||
                (conn.ServerVersion.StartsWith("07"))))
            {
                return String.Format(CultureInfo.InvariantCulture, WhereClauseRID, backendColumnName);
            }
            else
            {
                return String.Format(CultureInfo.InvariantCulture, WhereClauseRID_390V8, backendColumnName);
            }
        }

        /// <summary>
        /// Returns the data descriptor entry for a result column of the adapter's select command,
        /// and throws InvalidOperation when the descriptor cannot be reached or the index is out of
        /// range.
        /// </summary>
        private DDEntry GetColumnDDEntryChecked(IDbDataAdapter adapter, int column)
        {
            if (adapter.SelectCommand == null)
            {
                throw ADP.InvalidOperation();
            }
            // The type must be exactly IfxCommand; a subclass is rejected too, because GetType is
            // compared for equality.
            if (adapter.SelectCommand.GetType() != typeof(IfxCommand))
            {
                throw ADP.InvalidOperation();
            }
            IfxCommand cmd = (IfxCommand)adapter.SelectCommand;
            IfxDataDescriptor ddInfo = cmd.ReaderColumnDDInfo;
            if (ddInfo == null)
            {
                throw ADP.InvalidOperation();
            }
            // get numVals - number of columns in the output of the select command.
            if (column > ddInfo.numVals || (column < 0))
            {
                // A negative index or one greater than numVals is rejected before the descriptor
                // is indexed.
                throw ADP.InvalidOperation();
            }
            return ddInfo[column];
        }
    }
}
