/*
 * Generates INSERT, UPDATE and DELETE statement text and their parameters for a DB2 data adapter,
 * using the schema of the adapter's select command. Assigning an adapter subscribes a RowUpdating
 * handler that swaps in per-row commands. It can also fetch commands directly through the Get
 * methods. Before any build, BuildCache runs the select once with SchemaOnly and KeyInfo, and
 * BuildInformation checks that every column comes from one table and caches the quoted table name.
 * The three builders reuse their cached command objects and recycle parameters by slot through
 * GetNextParameter and RemoveExtraParameters. RefreshSchema and Dispose drop that cache.
 * BuildXsrObjectIdCommand separately builds a SELECT XMLXSROBJECTID query keyed on a reader's
 * current row.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Data.Common;
  using System.Text;
  using IBM.Data.Common;

  #region CommandBuilder

  /// <summary>
  /// Holds one adapter, the schema cached from its select command and the three generated commands;
  /// all of it stays until RefreshSchema, Dispose or a different adapter clears it.
  /// </summary>
  internal sealed class CommandBuilder : IDisposable
  {
    /// <summary>
    /// Null-tolerant match for nullable non-key columns: {0} is the quoted column and {1} the type
    /// name from TypeMap.GetTypeName. Both sides are cast to that type, and the clause holds two
    /// markers, both bound to the original value.
    /// </summary>
    const string WhereClause3 = "((CAST( ? AS {1}) IS NULL AND CAST({0} AS {1}) IS NULL) OR (CAST({0} AS {1}) = ?))" ;
    /// <summary>
    /// Row-id match with one marker cast to VARCHAR(40); GetRowIDWhereClause picks between this and
    /// the FOR BIT DATA variant below by server type and version.
    /// </summary>
    const string WhereClauseRID = "( {0} = ROWID( CAST(? AS VARCHAR(40))) )" ;
    const string WhereClauseRID_390V8 = "( {0} = ROWID( CAST(? AS VARCHAR(40) FOR BIT DATA)) )" ;
    /// <summary>
    /// Used in the INSERT value list only for provider type 25 on DB2_390 servers; it ends in ", "
    /// like the plain marker, so the trailing trim in BuildInsertCommand still removes exactly two
    /// characters.
    /// </summary>
    const string ValuesCastAsRID = "ROWID( CAST(? AS VARCHAR(40))), " ;
    /// <summary>
    /// Takes one marker; callers sometimes pass a type name as a second format argument, which is
    /// ignored because only {0} appears.
    /// </summary>
    const string WhereClause2p = "({0} = ?)" ;// 0-quotedColumnName
    /// <summary>
    /// Takes no marker, so no parameter is bound for it; used for key columns whose original value
    /// is DBNull.
    /// </summary>
    const string WhereClausepn = "({0} IS NULL)" ;// 0-quotedColumnName
    /// <summary>
    /// Placed between predicates; each WHERE loop starts with an empty separator so the first
    /// predicate has no leading AND.
    /// </summary>
    const string AndClause = " AND " ;

    internal const char _doubleQuoteChar = '\"';
    internal const string _doubleQuoteString    = "\"";
    internal const string _doubleQuoteEscapeString = "\"\"";

    /// <summary>
    /// Error makes GetDataColumnBySchemaAction fail when a mapped column is absent from the row's
    /// DataTable instead of quietly returning nothing.
    /// </summary>
    private const MissingSchemaAction missingSchema = System.Data.MissingSchemaAction.Error;

    private IDbDataAdapter adapter = null;

    /// <summary>
    /// Copied from the adapter on every BuildCache call and reduced to either Passthrough or Error.
    /// </summary>
    private MissingMappingAction missingMapping;
    /// <summary>
    /// Flag set tested by IsBehavior and IsNotBehavior; the builders read it on each build, so a
    /// change takes effect at the next build.
    /// </summary>
    private CommandBuilderBehavior options = 0;
    /// <summary>
    /// Kept so ClearHandlers can unsubscribe the same delegate; it is non-null only while the
    /// adapter is a DB2DataAdapter.
    /// </summary>
    private DB2RowUpdatingEventHandler db2handler = null;

    /// <summary>
    /// Non-null means the schema cache is built; it also blocks changes to the quote prefix and
    /// suffix.
    /// </summary>
    private DataTable dbSchemaTable = null;
    /// <summary>
    /// Schema rows from BuildInformation; entries for columns without a base table name are null,
    /// and index i lines up with sourceColumnNames[i].
    /// </summary>
    private DBSchemaRow[] dbSchemaRows = null;
    private string[]   sourceColumnNames = null;

    private string quotePrefix          = null;
    private string quoteSuffix          = null;
    /// <summary>
    /// Fully quoted server, catalog, schema and table name built in BuildInformation; when it is
    /// null or empty every builder returns null.
    /// </summary>
    private string quotedBaseTableName  = null;

    /// <summary>
    /// The last command each builder produced, reused on the next build so parameter objects are
    /// recycled and so RowUpdating can tell its own commands from user-assigned ones.
    /// </summary>
    private IDbCommand insertCommand = null;
    private IDbCommand updateCommand = null;
    private IDbCommand deleteCommand = null;

    /// <summary>
    /// With no adapter, SourceCommand is null, so any Get method fails in BuildCache with a missing
    /// source command error until DataAdapter is set.
    /// </summary>
    internal CommandBuilder()
    {
    }

    internal CommandBuilder(IDbDataAdapter adapter)
    {
      // The property setter does the handler hookup and clears state from any previous adapter.
      DataAdapter = adapter;
    }

    internal IDbDataAdapter DataAdapter
    {
      get 
      {
        return adapter;
      }
      set 
      {
        // Assigning the same adapter again does nothing, so the cached schema and the subscribed
        // handler survive.
        if (adapter != value)
        {
          // Dispose(true) unhooks the old handler and disposes this builder's commands while the
          // old adapter is still held, because both steps read the adapter field.
          Dispose(true);

          adapter = value;

          // Only DB2DataAdapter gets the handler; any other IDbDataAdapter can get commands only
          // through the Get methods.
          if ((null != adapter) && (adapter is DB2DataAdapter))
          {
            db2handler = new DB2RowUpdatingEventHandler(DB2RowUpdating);
            ((DB2DataAdapter)adapter).RowUpdating += db2handler;
          }
        }
      }
    }
      /// <summary>
      /// Changing flags does not clear the cache; the builders regenerate text on every call, so
      /// new flags apply to the next build.
      /// </summary>
      internal CommandBuilderBehavior Behavior
    {
      get 
      {
          return options;
      }
      set 
      {
          options = value;
      }
    }
        internal string QuotePrefix
    {
      get 
      {
        // Returns "" for an unset prefix, so QuotedColumn and the table-name concatenations
        // produce bare names when no quoting is configured.
        return ((null != quotePrefix) ? quotePrefix : "");
      }
      set 
      {
        // Once the schema is cached, quotedBaseTableName already embeds the old quotes, so changes
        // are refused until RefreshSchema clears dbSchemaTable.
        if (null != dbSchemaTable)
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
        return ((null != quoteSuffix) ? quoteSuffix : "");
      }
      set 
      {
         if (null != dbSchemaTable)
        {
          throw ADP.NoQuoteChange();
        }
        quoteSuffix = value;
      }
    }
    private bool IsBehavior(CommandBuilderBehavior behavior)
    {
        // True only when every bit of the given flag value is set in options.
        return (behavior == (options & behavior));
    }
    private bool IsNotBehavior(CommandBuilderBehavior behavior)
    {
        // True when at least one bit of the given flag value is missing from options.
        return (behavior != (options & behavior));
    }
    /// <summary>
    /// Wraps the name without escaping it; with prefix and suffix both " and column NAME the result
    /// is "NAME".
    /// </summary>
    private string QuotedColumn(string column) 
    { 
        return (QuotePrefix + column + QuoteSuffix); 
    }

    private string QuotedBaseTableName
    {
        get 
        { 
            return quotedBaseTableName;
        }
    }
    internal IDbCommand SourceCommand
    {
        get
        {
            // The adapter's select command is the source both for the schema and for the
            // connection, timeout and transaction of the generated commands.
            return ((null != adapter) ? adapter.SelectCommand : null);
        }
    }
    
    private void ClearHandlers()
    {
      // The cast holds because db2handler is assigned only when the adapter is a DB2DataAdapter.
      if(db2handler != null)
      {
        ((DB2DataAdapter)adapter).RowUpdating -= db2handler;
        db2handler = null;
      }
    }

    /// <include file='doc\SchemaInfo.uex' path='docs/doc[@for="SchemaInfo.ClearState"]/*' />
    /// <devdoc>
    /// Preserve pointers to the original SelectCommand and Connection that this
    /// builder is generating commands for
    /// </devdoc>
    private void ClearState()
    {
        // Only the schema cache is cleared here; the adapter and the generated commands are
        // handled by RefreshSchema and Dispose.
        dbSchemaTable = null;
        dbSchemaRows = null;
        sourceColumnNames = null;
        quotedBaseTableName = null;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    /// <include file='doc\CommandBuilder.uex' path='docs/doc[@for="CommandBuilder.Dispose"]/*' />
    /// <devdoc>
    ///      shutdown
    /// </devdoc>
    private void Dispose(bool disposing) 
    {
        // Order matters: handlers come off and commands are detached while the adapter is still
        // set, and only then is the adapter dropped.
        if (disposing) 
        {
          ClearHandlers();

          RefreshSchema();
          adapter = null;
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    private IDbCommand GetXxxCommand(IDbCommand cmd)
    {
        return cmd;
    }

    /// <summary>
    /// Without a mapping or row, parameters get null values and rely on SourceColumn binding at
    /// update time; an entry of -1 in columns leaves that schema column out. BuildCache(true)
    /// closes the connection again if it had to open it.
    /// </summary>
    internal IDbCommand GetInsertCommand(int[] columns)
    {
        BuildCache(true);
        return GetXxxCommand(BuildInsertCommand(null, null, columns));
    }

    /// <summary>
    /// Each call rebuilds the text into the cached command, so repeated calls return the same
    /// object with the current schema and flags.
    /// </summary>
    internal IDbCommand GetInsertCommand()
    {
        BuildCache(true);
        return GetXxxCommand(BuildInsertCommand(null, null, null));
    }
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
    /// Commands are detached from the adapter only if the adapter still holds this builder's own
    /// instance, so commands assigned by the caller are left in place; this builder's commands are
    /// then disposed.
    /// </summary>
    internal void RefreshSchema()
    {
        ClearState();

        if (null != adapter)
        {
            if (insertCommand == adapter.InsertCommand) adapter.InsertCommand = null;
            if (updateCommand == adapter.UpdateCommand) adapter.UpdateCommand = null;
            if (deleteCommand == adapter.DeleteCommand) adapter.DeleteCommand = null;
        }

        if (insertCommand != null) ((IDisposable)insertCommand).Dispose();
        if (updateCommand != null) ((IDisposable)updateCommand).Dispose();
        if (deleteCommand != null) ((IDisposable)deleteCommand).Dispose();
        insertCommand = null;
        updateCommand = null;
        deleteCommand = null;
    }

    /// <include file='doc\CommandBuilder.uex' path='docs/doc[@for="CommandBuilder.RowUpdating"]/*' />
    /// <devdoc>
    /// RowUpdating -> GenerateCommandForUpdate
    ///      generate an UPDATE statement based on the first row being updated
    /// </devdoc>
    private void DB2RowUpdating(object sender, DB2RowUpdatingEventArgs ruevent)
    {
        // The DB2 event arguments are passed to the general handler unchanged.
        RowUpdating(sender, ruevent);
    }

    private void RowUpdating(object sender, RowUpdatingEventArgs ruevent)
    {
        // Rows that another handler has already skipped or failed are left alone.
        if (UpdateStatus.Continue != ruevent.Status) 
        {
            return;
        }

        // A command already on the event is replaced only if this builder generated it; a caller's
        // own command stands. A null command is always generated.
        if (ruevent.Command != null)
        {
            switch(ruevent.StatementType)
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
            // Select and Batch statement types are not handled.
            default:
                return;
            }
        }

        try 
        {
            // closeConnection is false here, so a connection opened to read the schema during an
            // update stays open afterward.
            BuildCache(false);

            switch(ruevent.StatementType)
            {
            case StatementType.Insert:
                // Passing the mapping and row lets the builders read actual values, so the insert
                // can skip DBNull columns that the table does not allow and the update can limit
                // SET to changed columns.
                ruevent.Command = BuildInsertCommand(ruevent.TableMapping, ruevent.Row, null);
                break;
            case StatementType.Update:
                ruevent.Command = BuildUpdateCommand(ruevent.TableMapping, ruevent.Row);
                break;
            case StatementType.Delete:
                ruevent.Command = BuildDeleteCommand(ruevent.TableMapping, ruevent.Row);
                break;
            default:
                break;
            }
            // A null command means there is nothing to write, for example an update with no
            // changed column; the row is accepted so it does not stay pending, and it is skipped.
            if (ruevent.Command == null) 
            {
                if (null != ruevent.Row) 
                {
                    ruevent.Row.AcceptChanges();
                }
                ruevent.Status = UpdateStatus.SkipCurrentRow;
            }
        } 
        catch (Exception e) 
        {
            // Failures are not thrown from here; they are stored on the event with ErrorsOccurred,
            // and the adapter decides how to proceed.
            ADP.TraceException(e);
            ruevent.Errors = e;
            ruevent.Status = UpdateStatus.ErrorsOccurred;
        }
    }


    /// <summary>
    /// Both Get methods and RowUpdating call this before building. The schema query runs only while
    /// dbSchemaTable is null; the connection and adapter checks run every time.
    /// </summary>
    private void BuildCache(bool closeConnection)
    {
        IDbCommand sourceCommand = this.SourceCommand;
        if (null == sourceCommand)
        {
            throw ADP.MissingSourceCommand();
        }
        IDbConnection connection = sourceCommand.Connection;
        if (null == connection)
        {
            throw ADP.MissingSourceCommandConnection();
        }
        if (null != this.DataAdapter)
        {
            // Every mapping action except Passthrough is turned into Error, including Ignore.
            this.missingMapping = DataAdapter.MissingMappingAction;
            if (System.Data.MissingMappingAction.Passthrough != this.missingMapping)
            {
              this.missingMapping = System.Data.MissingMappingAction.Error;
            }
        }
    
        if (null == dbSchemaTable)
        {
            // The connection is opened only when it is not already open; an already open
            // connection is never closed here, whatever the argument says.
            if (0 == (ConnectionState.Open & connection.State))
            {
                connection.Open();
            }
            else
            {
                closeConnection = false;
            }
            try
            {
                DataTable schemaTable = null;
                IDataReader reader = null;
                try
                {
                    // SchemaOnly with KeyInfo returns column metadata, including key and
                    // base-table details, without fetching rows.
                    reader = sourceCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                    schemaTable = reader.GetSchemaTable();
                }
                finally
                {
                    // The reader is disposed before the connection may be closed in the outer
                    // finally.
                    if (null != reader)
                        reader.Dispose();
                    reader = null;
                }
                if (null != schemaTable)
                {
                    // BuildInformation fills dbSchemaRows and quotedBaseTableName or throws;
                    // dbSchemaTable is set only after it succeeds, so a failure leaves the cache
                    // empty and the next call retries.
                    BuildInformation(schemaTable); // will throw if invalid
                    this.dbSchemaTable = schemaTable;

                    int count = dbSchemaRows.Length;
                    this.sourceColumnNames = new String[count];
                    // Names are copied by index from the filtered rows, so null schema rows leave
                    // null entries at the same positions.
                    for (int i = 0; i < count; ++i)
                    {
                        if (null != this.dbSchemaRows[i]) 
                          this.sourceColumnNames[i] = dbSchemaRows[i].ColumnName;
                    }
                    ADP.BuildSchemaTableInfoTableNames(this.sourceColumnNames);
                }
                else throw ADP.DynamicSQLNoTableInfo();
            }
            finally
            {
                // Closes only when the caller asked for it and this call opened the connection.
                if (closeConnection && (ConnectionState.Closed != connection.State))
                {
                    connection.Close();
                }
            }
        }
    }
    /// <summary>
    /// Validates that all schema rows with a base table name share one table, schema, catalog and
    /// server, nulls the rest, and composes the quoted base table name from the first such row.
    /// </summary>
    private void BuildInformation(DataTable schemaTable) 
    {
      DBSchemaRow[] tmp = DBSchemaRow.GetSortedSchemaRows(schemaTable);
      
      // An empty schema means there is no table to generate statements for.
      if ((null == tmp) || (0 == tmp.Length)) throw ADP.DynamicSQLNoTableInfo();

      string firstServerName   = "";
      string firstCatalogName  = "";
      string firstSchemaName   = "";
      string firstTableName    = null;
        
      String serverName;
      String catalogName;
      String schemaName;
        
      String tableName = null;

      int schemaLength = tmp.Length ;
      for (int index = 0; index < schemaLength; ++index)
      {
        DBSchemaRow schemaRow = tmp[index] ;

        // check to ensure all of the records in schemaTable are from the same table
        tableName   = schemaRow.BaseTableName;

        // Rows with no base table name are nulled in the array, and every builder skips null rows.
        if ((null != tableName) && (tableName.Length > 0))
        {
          serverName  = schemaRow.BaseServerName;
          catalogName = schemaRow.BaseCatalogName;
          schemaName  = schemaRow.BaseSchemaName;

          if (null==serverName)
            serverName = "";
          if (null==catalogName)
            catalogName = "";
          if (null==schemaName)
            schemaName= "";

          // The first row that has a table name sets the reference, and every later row must match
          // it on all four parts under ADP.SrcCompare.
          if (null == firstTableName) 
          {    // use first row information
            firstServerName  = serverName;
            firstCatalogName = catalogName;
            firstSchemaName  = schemaName;
            firstTableName   = tableName;
          }
          else // ensure all the rows are have the same values for this information
            if ((ADP.SrcCompare(firstTableName, tableName) != 0) || 
                (ADP.SrcCompare(firstSchemaName, schemaName) != 0) ||
                (ADP.SrcCompare(firstCatalogName, catalogName) != 0) ||
                (ADP.SrcCompare(firstServerName, serverName) != 0)) 
            {
              throw ADP.DynamicSQLJoinUnsupported();
            }
        }
        else tmp[index] = null;

      }

      // report if empty string when there was no value from schema info
      if (firstServerName.Length == 0) firstServerName = null;
      // The name is treated as a hierarchy: no catalog drops the server as well, and no schema
      // drops catalog and server. With schema S, table T and no catalog, only "S"."T" is produced.
      if (firstCatalogName.Length == 0) 
      {
        firstServerName  = null;
        firstCatalogName = null;
      }
      if (firstSchemaName.Length  == 0) 
      {
        firstServerName  = null;
        firstCatalogName = null;
        firstSchemaName  = null;
      }

      // Reached when no row had a base table name at all.
      if ((null == firstTableName) || (firstTableName.Length==0)) 
      {
        throw ADP.DynamicSQLNoTableInfo();
      }


      // verify quoting is in prefix and suffix
      if (!ADP.IsEmpty(quotePrefix) && (-1 != firstTableName.IndexOf(quotePrefix))) 
      {
        // A table name that contains a quote string cannot be quoted unambiguously, because
        // QuotedColumn does not escape.
        throw ADP.DynamicSQLNestedQuote(firstTableName, quotePrefix);
      }
      if (!ADP.IsEmpty(quoteSuffix) && (-1 != firstTableName.IndexOf(quoteSuffix))) 
      {
        throw ADP.DynamicSQLNestedQuote(firstTableName, quoteSuffix);
      }

      // Parts are joined with dots, each quoted separately: server X, catalog C, schema S and
      // table T with " quoting give "X"."C"."S"."T".
      StringBuilder quotedBaseTableName = new StringBuilder();
      if (null != firstServerName)
      {
        quotedBaseTableName.Append(QuotePrefix + firstServerName + QuoteSuffix + ".");
      }
      if (null != firstCatalogName)
      {
        quotedBaseTableName.Append(QuotePrefix + (string)firstCatalogName +QuoteSuffix + ".");
      }
      if (null != firstSchemaName)
      {
        quotedBaseTableName.Append(QuotePrefix + (string)firstSchemaName +QuoteSuffix + ".");
      }
      quotedBaseTableName.Append(QuotePrefix + firstTableName + QuoteSuffix);

        // The filtered rows and the name are published only after every check has passed.
        dbSchemaRows = tmp;
        this.quotedBaseTableName = quotedBaseTableName.ToString();
    }

    /// <summary>
    /// Reuses a cached command if one exists; only a new command copies timeout and transaction
    /// from the source command, so a reused one keeps the values it was created with.
    /// </summary>
    private IDbCommand BuildNewCommand(IDbCommand cmd)
    {
        IDbCommand sourceCommand = this.SourceCommand;

        if (null == cmd) 
        {
            cmd = sourceCommand.Connection.CreateCommand();
            cmd.CommandTimeout = sourceCommand.CommandTimeout;
            cmd.Transaction     = sourceCommand.Transaction;
        }
        // Text type and UpdatedRowSource None are set on every build, so the adapter does not map
        // results back into the row.
        cmd.CommandType = System.Data.CommandType.Text;
        cmd.UpdatedRowSource = System.Data.UpdateRowSource.None;
        return cmd;
    }

    private void ApplyParameterInfo(DB2Parameter parameter, int pcount, DBSchemaRow row)
    {
        // The provider type from the schema row is cast straight to DB2Type; precision and scale
        // are truncated to byte, and Size 0 leaves sizing to the value.
        parameter.DB2Type = (DB2Type)row.ProviderType;
        parameter.IsNullable = row.AllowDBNull;
        parameter.Precision  = (byte)(row.Precision);
        parameter.Scale      = (byte)(row.Scale);
        parameter.Size       = 0;
    }

    /// <include file='doc\CommandBuilder.uex' path='docs/doc[@for="CommandBuilder.BuildInsertCommand1"]/*' />
    /// <devdoc>
    ///    <para>Generates the members of the promary command and parameter objects.</para>
    /// </devdoc>
    internal IDbCommand BuildInsertCommand(DataTableMapping mappings, DataRow dataRow ,int[] colsToInsert)
    {
        // Without a cached table name there is nothing to insert into; RowUpdating turns the null
        // result into a skipped row.
        if (ADP.IsEmpty(quotedBaseTableName))
        {
            return null;
        }

        IDbCommand insertCommand = BuildNewCommand(this.insertCommand);
        // The cast requires the source command's connection to be a DB2Connection; its server type
        // decides the value marker for provider type 25.
        DB2Connection conn = (DB2Connection)insertCommand.Connection;
        // pcount is the parameter slot and icount the 1-based number in names such as @p1; in
        // inserts both advance together.
        int pcount = 0;
        int icount = 1;

        StringBuilder sbColumns = new StringBuilder();
        StringBuilder sbValues  = new StringBuilder();

        //INSERT Table1 (Table1_System02, Table1_System03, Table1_System04 ...
        sbColumns.Append("INSERT INTO " );
        sbColumns.Append(QuotedBaseTableName);
        sbColumns.Append(" ( ");
        sbValues.Append(" ) VALUES ( ");

        int stop;
        // With an explicit list, its length bounds the loop and index i still addresses
        // dbSchemaRows[i]; an entry of -1 skips that column, and no other value of an entry is
        // read. For example, {0, -1, 2} inserts columns 0 and 2.
        if (colsToInsert == null) stop = dbSchemaRows.Length;
        else stop = colsToInsert.Length;

        for (int i = 0; i < stop; ++i)
        {
            // if we are inserting a subset of the result set we need an explicit mapping
            if(colsToInsert != null)
            {
                // if we aren't inserting the current column just bypass the rest
                if(colsToInsert[i] == -1)
                    continue;
            }

            DBSchemaRow row = dbSchemaRows[i];
            if (null == row) 
            {
                continue;
            }

            if ( row.BaseColumnName.Length == 0 )
            {
                continue; // skip columns without a base column name
            }
            // Without an explicit list, auto-increment, hidden, expression and row-version columns
            // are left out; an explicit list includes them.
            if ((row.IsAutoIncrement || row.IsHidden || row.IsExpression || row.IsRowVersion) && colsToInsert == null )
            {
                continue;
            }

            // DATALINK inserts need to bypass Parameter values because we can't request
            // them from the client, so skip on to DEFAULT
            bool isDATALINK = 25 == row.ProviderType;
            if(colsToInsert == null && isDATALINK == true)
            {
                continue;
            }

            object paramValue = null;
            string sourceColumn = sourceColumnNames[i];
            // With a row, a DBNull value for a column that disallows nulls drops the column so the
            // server default applies. A read-only column whose DataColumn is also read-only yields
            // null and is still listed.
            if((null != mappings) && (null != dataRow))
            {
                paramValue = GetParameterInsertValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
                if(paramValue != null)
                {
                    if(Convert.IsDBNull(paramValue) && !row.AllowDBNull)
                    {
                        continue;
                    }
                }
            }

            sbColumns.Append(QuotedColumn(row.BaseColumnName));
            sbColumns.Append(", ");
            // if this DATALINK or no cast extensions are available just apppend ?, else 
            // add proper cast extensions for a particular database product
            if(!isDATALINK)
                sbValues.Append("?, ");
            else if(conn.eServerType == DB2ServerTypes.DB2_390)
                        sbValues.Append(ValuesCastAsRID);
                    else
                        sbValues.Append("?, ");

            // Reuses the parameter at this slot if the command already has one, so a rebuild
            // overwrites the previous parameters in place.
            IDataParameter parameter = GetNextParameter(insertCommand, pcount);
            parameter.ParameterName = "@p" + icount.ToString();
            parameter.Direction = ParameterDirection.Input;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = DataRowVersion.Current;
            parameter.Value = paramValue;
            // Conver ODBC types to DB2 types
            if(parameter is DB2Parameter)
                ApplyParameterInfo((DB2Parameter)parameter, icount, row);
            // Recycled parameters are already in the collection; only newly created ones are
            // added.
            if (!insertCommand.Parameters.Contains(parameter))
                insertCommand.Parameters.Add(parameter);
            pcount += 1;
            icount += 1;
        }

        // case where ALL columns were DEFAULT  
        if(pcount == 0)
        {
            // When no column qualified, the statement inserts the default into the first schema
            // column, for example INSERT INTO "T" ( "ID" ) VALUES ( default ).
            sbColumns.Append(QuotedColumn(dbSchemaRows[0].BaseColumnName));
            sbColumns.Append(" ) VALUES ( default )");
        }
        else
        {
            // remove trailing ", " and closed parens
            sbValues.Remove(sbValues.Length-2, 2);
            sbColumns.Remove(sbColumns.Length-2, 2);
            sbColumns.Append(sbValues.ToString());
            sbColumns.Append(" )");
        }

        // final SQL insert
        insertCommand.CommandText = sbColumns.ToString();

        // Drops parameters left over from an earlier, longer build of the same command.
        RemoveExtraParameters(insertCommand, pcount);

        // Cached so the next build reuses it and RowUpdating recognises it as this builder's
        // command.
        this.insertCommand = insertCommand;
        return insertCommand;
    }


    /// <summary>
    /// Builds UPDATE with a SET list of current values and a WHERE list of original values, sharing
    /// one parameter list: SET parameters take the first slots and WHERE parameters follow.
    /// </summary>
    private IDbCommand BuildUpdateCommand(DataTableMapping mappings, DataRow dataRow)
    {
        if (ADP.IsEmpty(quotedBaseTableName))
        {
            return null;
        }

        IDbCommand updateCommand = BuildNewCommand(this.updateCommand);
        // icount numbers the names across SET and WHERE so that @p names stay unique for the whole
        // statement.
        int icount = 1; //parameter index name limitation workaroud
        int pcount = 0;
        int wherePcount = 0;
        // Counts the SET-eligible columns, minus read-only ones skipped for a row; zero makes the
        // build throw below.
        int updatableColumns = 0;
        StringBuilder builder = new StringBuilder();

        builder.Append("UPDATE ");
        builder.Append(QuotedBaseTableName);
        builder.Append(" SET ");

        // build the SET portion
        int count = dbSchemaRows.Length;
        for (int i = 0; i < count; ++i)
        {
            DBSchemaRow row = dbSchemaRows[i];
            
            // Auto-increment, row-version and hidden columns never appear in SET.
            if ((null == row) || ADP.IsEmpty(row.BaseColumnName) || ExcludeFromUpdateSet(row))
            {
                continue;
            }
            updatableColumns++;

            object paramValue = null;
            string sourceColumn = this.sourceColumnNames[i];
            if ((null != mappings) && (null != dataRow))
            {
                paramValue = GetParameterUpdateValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
                // A null value means the column is unchanged, has no mapped DataColumn, or is
                // read-only; it is left out of SET, and only the read-only case also lowers the
                // updatable count.
                if (null == paramValue)
                {
                    if (row.IsReadOnly) updatableColumns--;
                    continue;                    
                }
            }
            if (0 < pcount) 
            {
                builder.Append(" , ");
            }
            builder.Append(QuotedColumn(row.BaseColumnName));
            // Appends " = ?" after the quoted column, for example "NAME" = ?.
            AppendParameterText(builder, icount);

            IDataParameter parameter = GetNextParameter(updateCommand, pcount);
            parameter.ParameterName = "@p" + icount.ToString();
            parameter.Direction = ParameterDirection.Input;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = DataRowVersion.Current;
            parameter.Value = paramValue;
            // Conver ODBC types to DB2 types
            if(parameter is DB2Parameter)
              ApplyParameterInfo((DB2Parameter)parameter, icount, row);
            if (!updateCommand.Parameters.Contains(parameter))
                updateCommand.Parameters.Add(parameter);
            icount += 1;
            pcount += 1;
        }
        // WHERE parameters continue from the slot after the last SET parameter.
        wherePcount = pcount;

        // build the WHERE portion
        builder.Append(" WHERE ( "); // ISO quoting: "WHERE ("
        string previousClause = "";
        int keyColumnCount = 0;
        string missingSourceColumn = null;
        string missingParameterName = null;

        for (int i = 0; i < count; ++i)
        {
            DBSchemaRow row = dbSchemaRows[i];
            
            // IncludeForUpdateWhereClause decides which columns take part in the
            // optimistic-concurrency match, according to the behavior flags.
            if ((null == row) || (row.BaseColumnName.Length == 0) || !IncludeForUpdateWhereClause(row))
            {
                continue;
            }
            builder.Append(previousClause); 
            previousClause = AndClause;

            object paramValue = null;
            string sourceColumn = sourceColumnNames[i];
            if((null != mappings) && (null != dataRow))
                paramValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);

            bool isPKey = IsPKey(row);
            string quotedColumn = QuotedColumn(row.BaseColumnName);
            // A key whose original value is DBNull matches with IS NULL and binds nothing; any
            // other key uses a single "= ?".
            if(isPKey)
            {
                if(Convert.IsDBNull(paramValue))
                    builder.Append(String.Format(CommandBuilder.WhereClausepn, quotedColumn));
                else
                    builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn));
            }
            else
            { // not pkey
                // we need to do the type cast extension for nullable non-pkeys
                //   where backend stores like s '1' and '64' when inserted from ADO.NET as '1.000000000' or '64.00000'
                // v8/v9 matching
                DDTypes bType = (DDTypes)GetColumnDDEntryChecked(this.adapter, i).DDtype;
                string backendColumnName = TypeMap.GetTypeName(TypeMap.FromDDType(bType, (uint)row.Size, (DB2Connection)SourceCommand.Connection), 
                    row.Size, row.Precision, row.Scale);
                // Nullable non-keys use the two-marker null-tolerant clause; non-nullable ones use
                // a single marker, or the row-id clause for provider type 25.
                if(row.AllowDBNull) // new 1.1 WhereClause3
                    builder.Append(String.Format(CommandBuilder.WhereClause3, quotedColumn, backendColumnName));
                else
                {
                    if(row.ProviderType != 25)
                        builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn, backendColumnName));
                    else // DATALINK
                        builder.Append(GetRowIDWhereClause(ref quotedColumn));
                }
            }

            // For a key with a DBNull original, no parameter is bound because WhereClausepn has no
            // marker.
            if(isPKey ? !Convert.IsDBNull(paramValue) : row.AllowDBNull) // here we render 2 params for AllowDBNull
            {
                // Markers per predicate: non-null key 1, DBNull key 0, nullable non-key 2,
                // non-nullable non-key 1. With key ID and nullable NAME, and only NAME changed,
                // @p1 is the current NAME, @p2 the original ID, and @p3 and @p4 both the original
                // NAME.
                IDataParameter parameter0 = GetNextParameter(updateCommand, wherePcount);
                parameter0.ParameterName = "@p" + icount.ToString();
                parameter0.Direction = ParameterDirection.Input;
                parameter0.SourceColumn = sourceColumn;
                parameter0.SourceVersion = DataRowVersion.Original;
                parameter0.Value = paramValue;
                icount += 1;
                wherePcount += 1;
                // Convert ODBC types to DB2 types
                if(parameter0 is DB2Parameter)
                  ApplyParameterInfo((DB2Parameter)parameter0, icount, row);
                if (!updateCommand.Parameters.Contains(parameter0))
                    updateCommand.Parameters.Add(parameter0);
            }

            // Every non-key predicate ends in a marker: the final "= ?" of the null-tolerant
            // clause, or the only marker of the plain or row-id clause. It is bound to the same
            // original value.
            if(!isPKey)
            {
                IDataParameter parameterN = GetNextParameter(updateCommand, wherePcount);
                parameterN.ParameterName = "@p" + icount.ToString();
                parameterN.Direction = ParameterDirection.Input;
                parameterN.SourceColumn = sourceColumn;
                parameterN.SourceVersion = DataRowVersion.Original;
                parameterN.Value = paramValue;
                icount += 1;
                wherePcount += 1;
                // Conver ODBC types to DB2 types
                if(parameterN is DB2Parameter)
                  ApplyParameterInfo((DB2Parameter)parameterN, icount, row);
                if (!updateCommand.Parameters.Contains(parameterN))
                    updateCommand.Parameters.Add(parameterN);
            }

            // Only key or unique columns count toward identifying the row.
            if (IncrementUpdateWhereCount(row)) ++keyColumnCount;

        } // for
        builder.Append(" )"); // ISO quoting " )"
        updateCommand.CommandText = builder.ToString();
        // Trims to the total of SET and WHERE parameters built this time.
        RemoveExtraParameters(updateCommand, wherePcount);
        // The command is cached before the checks below, so it is kept even when one of them
        // throws.
        this.updateCommand = updateCommand;
        // A table with no SET-eligible columns is treated as read-only.
        if(updatableColumns == 0) 
        {
            throw ADP.DynamicSQLReadOnly("UpdateCommand");
        }
        // With nothing to set, null is returned and RowUpdating accepts and skips the row; the
        // cached command stays in place.
        if (pcount == 0) 
        {
            updateCommand = null;
        }
        // A WHERE clause with no key or unique column could match more than one row, so the build
        // fails.
        if (0 == keyColumnCount) 
        {
            throw ADP.DynamicSQLNoKeyInfo("UpdateCommand");
        }
        if (null != missingSourceColumn) 
        {
            DataColumn column = GetParameterDataColumn(missingParameterName, mappings, dataRow);
            throw ADP.WhereClauseUnspecifiedValue(missingSourceColumn, missingParameterName, column.ColumnName);
        }
        return updateCommand;
    }

    /// <summary>
    /// Builds DELETE whose WHERE clause matches the Original version using the same predicate and
    /// marker rules as the update; one counter serves both as parameter slot and parameter count.
    /// </summary>
    private IDbCommand BuildDeleteCommand(DataTableMapping mappings, DataRow dataRow)
    {
        if (ADP.IsEmpty(quotedBaseTableName))
        {
            return null;
        }

        IDbCommand deleteCommand = BuildNewCommand(this.deleteCommand);
        StringBuilder builder = new StringBuilder();
        int icount = 1;
        int pcount = 0;
        int wherePcount = 0;
        builder.Append("DELETE FROM  ");

        builder.Append(QuotedBaseTableName);

        builder.Append(" WHERE ( ");

        string clause = "";
        int whereCount = 0;
        string missingSourceColumn = null;
        string missingParameterName = null;

        int count = dbSchemaRows.Length;
        for (int i = 0; i < count; ++i)
        {
            DBSchemaRow row = dbSchemaRows[i];
            object paramValue = null;
            string sourceColumn = sourceColumnNames[i];
            if((null != mappings) && (null != dataRow))
                paramValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);

            if ((null == row) || (row.BaseColumnName.Length == 0) || !IncludeForDeleteWhereClause(row))
            {
                continue;
            }
            builder.Append(clause); 
            clause = AndClause;

            bool isPKey = IsPKey(row);
            string quotedColumn = QuotedColumn(row.BaseColumnName);
            if(isPKey)
            {
                if(Convert.IsDBNull(paramValue))
                    builder.Append(String.Format(CommandBuilder.WhereClausepn, quotedColumn));
                else
                    builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn));
            }
            else
            { // not pkey
                // we need to do the type cast extension for nullable non-pkeys
                //   where backend stores like s '1' and '64' when inserted from ADO.NET as '1.000000000' or '64.00000'
                DDTypes bType = (DDTypes)GetColumnDDEntryChecked(this.adapter, i).DDtype;
                string backendColumnName = TypeMap.GetTypeName(TypeMap.FromDDType(bType, (uint)row.Size, (DB2Connection)SourceCommand.Connection), 
                    row.Size, row.Precision, row.Scale);
                if(row.AllowDBNull) // new 1.1 WhereClause3
                    builder.Append(String.Format(CommandBuilder.WhereClause3, quotedColumn, backendColumnName));
                else
                {
                    if(row.ProviderType != 25)
                        builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn, backendColumnName));
                    else // DATALINK
                        builder.Append(GetRowIDWhereClause(ref quotedColumn));
                }
            }
            // Same marker counts as the update: non-null key 1, DBNull key 0, nullable non-key 2,
            // non-nullable non-key 1.
            if(isPKey ? !Convert.IsDBNull(paramValue) : row.AllowDBNull) // here we render 2 params for AllowDBNull
            {
                IDataParameter parameter0 = GetNextParameter(deleteCommand, pcount);
                parameter0.ParameterName = "@p" + icount.ToString();
                parameter0.Direction = ParameterDirection.Input;
                parameter0.SourceColumn = sourceColumn;
                parameter0.SourceVersion = DataRowVersion.Original;
                parameter0.Value = paramValue;
                icount += 1;
                pcount += 1;
                // Conver ODBC types to DB2 types
                if(parameter0 is DB2Parameter)
                  ApplyParameterInfo((DB2Parameter)parameter0, icount, row);
                if (!deleteCommand.Parameters.Contains(parameter0))
                    deleteCommand.Parameters.Add(parameter0);
            }

            if(!isPKey)
            {
                IDataParameter parameterN = GetNextParameter(deleteCommand, pcount);
                parameterN.ParameterName = "@p" + icount.ToString();
                parameterN.Direction = ParameterDirection.Input;
                parameterN.SourceColumn = sourceColumn;
                parameterN.SourceVersion = DataRowVersion.Original;
                parameterN.Value = paramValue;
                icount += 1;
                pcount += 1;
                // Conver ODBC types to DB2 types
                if(parameterN is DB2Parameter)
                  ApplyParameterInfo((DB2Parameter)parameterN, icount, row);
                if (!deleteCommand.Parameters.Contains(parameterN))
                    deleteCommand.Parameters.Add(parameterN);
            }

            // Only key or unique columns count; with none the build throws, because the delete
            // could hit more than one row.
            if (IncrementDeleteWhereCount(row)) ++whereCount;
        }
        builder.Append(" )");
        deleteCommand.CommandText = builder.ToString();
        RemoveExtraParameters(deleteCommand, pcount);
        this.deleteCommand = deleteCommand;
        if (0 == whereCount)
        {
            throw ADP.DynamicSQLNoKeyInfo("DeleteCommand");
        }
        if (null != missingSourceColumn)
        {
            DataColumn column = GetParameterDataColumn(missingParameterName, mappings, dataRow);
            throw ADP.WhereClauseUnspecifiedValue(missingSourceColumn, missingParameterName, column.ColumnName);
        }
        return deleteCommand;
    }

    /// <summary>
    /// build a delete command and update row to identify row by using XSROBJECTID function
    /// </summary>
    internal DB2Command BuildXsrObjectIdCommand(string targetColumnName, DB2DataReader reader)
    {
      // Builds SELECT XMLXSROBJECTID(target) FROM the base table WHERE its key columns equal the
      // reader's current row values. The connection comes from the reader's command.
      DB2Connection conn = reader.Command.Connection;
      
      DataTable schemaTable;
      // Reuses the reader's cached command if it has one, so its parameters are recycled by slot.
      DB2Command contextCommand = reader.GetCachedXmlSchemaCommand(); // used when reader returns key info
      
      // A reader opened with KeyInfo already has the needed schema; otherwise the same command
      // text is run again with SchemaOnly and KeyInfo on a separate command.
      if (reader.IsBehavior(CommandBehavior.KeyInfo))     // if the reader gave us key info, we are done
        schemaTable = reader.GetSchemaTable();
      else                                             // if the reader didn't give us key info we must get it ourselves
      {
        if (contextCommand == null)
        {
          contextCommand = new DB2Command();
          contextCommand.Connection = conn;
        }
        contextCommand.CommandText = reader.Command.CommandText;
        DB2DataReader drReader = contextCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
        schemaTable = drReader.GetSchemaTable();
        drReader.Close();
      }

      if (0 == schemaTable.Rows.Count)
        throw ADP.DynamicSQLNoTableInfo();

      // find the table name
      bool foundKeyColumn = false;
      string targetTableName = null;

      // Every schema row must carry all five name fields; any DBNull stops the build because the
      // table cannot be identified.
      if (schemaTable.Rows[0]["ColumnName"]==DBNull.Value 
        || schemaTable.Rows[0]["BaseCatalogName"] == DBNull.Value  
        || schemaTable.Rows[0]["BaseSchemaName"] == DBNull.Value 
        || schemaTable.Rows[0]["BaseTableName"]==DBNull.Value 
        || schemaTable.Rows[0]["BaseColumnName"] == DBNull.Value )
        {
            throw ADP.DynamicSQLNoTableInfo();
        }
        // foreach row in schemaTable
        // if row is a keyColumn (IDENTITY && UNIQUE)
        // mark as found and use its table name  
        string firstCatalogName = (string)schemaTable.Rows[0]["BaseCatalogName"];
        string firstSchemaName = (string)schemaTable.Rows[0]["BaseSchemaName"];
        string firstTableName = (string)schemaTable.Rows[0]["BaseTableName"];
        // The loop records whether any column is a key and which base table holds the target
        // column (case-insensitive), and rejects rows from another table, schema or catalog.
        for(int index = 0; index < schemaTable.Rows.Count; index++)
        {
            if (schemaTable.Rows[index]["ColumnName"]==DBNull.Value 
                || schemaTable.Rows[index]["BaseCatalogName"] == DBNull.Value  
                || schemaTable.Rows[index]["BaseSchemaName"] == DBNull.Value 
                || schemaTable.Rows[index]["BaseTableName"]==DBNull.Value 
                || schemaTable.Rows[index]["BaseColumnName"] == DBNull.Value ) throw ADP.DynamicSQLNoTableInfo();
          
            string columnName = (string)schemaTable.Rows[index]["ColumnName"];
            string baseCatalogName = (string)schemaTable.Rows[index]["BaseCatalogName"];
            string baseSchemaName = (string)schemaTable.Rows[index]["BaseSchemaName"]; 
            string baseTableName = (string)schemaTable.Rows[index]["BaseTableName"];
            string baseColumnName = (string)schemaTable.Rows[index]["BaseColumnName"];
            if (!foundKeyColumn)
                foundKeyColumn = (bool)schemaTable.Rows[index]["IsKey"];
            if (0 == string.Compare(targetColumnName, columnName, true))
                targetTableName = baseTableName;
            if (0 != string.Compare(firstTableName,baseTableName, true)
                || 0 != string.Compare(firstSchemaName, baseSchemaName, true)
                || 0 != string.Compare(firstCatalogName, baseCatalogName, true))
                    throw ADP.DynamicSQLJoinUnsupported();
        }  
        // report if empty string when there was no value from schema info
        if (targetTableName == null || targetTableName.Length == 0) 
            throw ADP.DynamicSQLNoTableInfo();
        // Without a key column the current row cannot be located.
        if (!foundKeyColumn) 
            throw ADP.DynamicSQLNoKeyInfo(ADP.UpdateCommand);

        // verify quoting is in prefix and suffix
        if (QuotePrefix != string.Empty 
            && targetTableName.IndexOf(QuotePrefix)!= -1)
                throw ADP.DynamicSQLNestedQuote(targetTableName, QuotePrefix);
        if (QuoteSuffix != string.Empty 
            && targetTableName.IndexOf(QuoteSuffix)!= -1)
                throw ADP.DynamicSQLNestedQuote(targetTableName, QuoteSuffix);

        // Only catalog and schema are prefixed, each when non-empty: catalog DB, schema S and
        // table T with " quoting give "DB"."S"."T".
        StringBuilder quotedBaseTableName = new StringBuilder();
        if(null != firstCatalogName && firstCatalogName.Length  > 0)
        {
            quotedBaseTableName.Append(QuotePrefix + (string)firstCatalogName + QuoteSuffix + ".");
        }
        if (null != firstSchemaName && firstSchemaName.Length > 0)
            quotedBaseTableName.Append(QuotePrefix + (string)firstSchemaName + QuoteSuffix + ".");
        quotedBaseTableName.Append(QuotePrefix + targetTableName + QuoteSuffix);
      string backend_table_name = quotedBaseTableName.ToString();
      // contextCommand is still null here when the reader supplied key info and no cached command
      // existed.
      if (contextCommand == null)
      {
          contextCommand = new DB2Command();
          contextCommand.Connection = conn;
      }
        // j is the parameter slot and icount the number used in @p names.
        int icount = 1;
        int j = 0;
        StringBuilder builder = new StringBuilder();

        builder.Append("SELECT XMLXSROBJECTID( ");
        builder.Append(QuotedColumn(targetColumnName));
        builder.Append(" ) FROM ");
        builder.Append(backend_table_name);
        builder.Append(" WHERE ( "); // ISO quoting: "WHERE ("
        string previousClause = "";

        // build the WHERE portion
        for (int index = 0; index < schemaTable.Rows.Count; index++)
        {
            // The casts require the schema table to carry these columns with exactly these types,
            // for example short precision and int size.
            string columnName = (string)schemaTable.Rows[index]["ColumnName"];
            string baseCatalogName = (string)schemaTable.Rows[index]["BaseSchemaName"];
            string baseSchemaName = (string)schemaTable.Rows[index]["BaseSchemaName"]; 
            string baseTableName = (string)schemaTable.Rows[index]["BaseTableName"];
            string baseColumnName = (string)schemaTable.Rows[index]["BaseColumnName"];
            bool isKey = (bool)schemaTable.Rows[index]["IsKey"];
            short numericPrecision = (short)schemaTable.Rows[index]["NumericPrecision"];
            short numericScale = (short)schemaTable.Rows[index]["NumericScale"];
            DB2Type providerType = (DB2Type)schemaTable.Rows[index]["ProviderType"];
            int colSize = (int)schemaTable.Rows[index]["ColumnSize"];
            bool allowDBNull = (bool)schemaTable.Rows[index]["AllowDBNull"];

            // Only key columns get a predicate; the other columns are skipped.
            if ((null == baseColumnName) || (baseColumnName.Length == 0) 
                || !isKey)
            {
                continue;
            }

            object paramValue = null;
            // Values come from the reader's current row; a DBNull column leaves paramValue null.
            int ordinal = reader.GetOrdinal(columnName);
            if (!reader.IsDBNull(ordinal))
            {
                paramValue = reader.GetValue(ordinal);
            }

            builder.Append(previousClause); 
            previousClause = AndClause;
            string quotedColumn = QuotedColumn(baseColumnName);
            if(isKey)
            {
                if(Convert.IsDBNull(paramValue))
                    builder.Append(String.Format(CommandBuilder.WhereClausepn, quotedColumn));
                else
                    builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn));
            }
            else
            { // not pkey
                // we need to do the type cast extension for nullable non-pkeys
                //   where backend stores like s '1' and '64' when inserted from ADO.NET as '1.000000000' or '64.00000'
                // v8/v9 matching 
                DDTypes bType = (DDTypes)GetColumnDDEntryChecked(this.adapter, index).DDtype;
                string backendColumnName = TypeMap.GetTypeName(TypeMap.FromDDType(bType, (uint)colSize, (DB2Connection)SourceCommand.Connection), 
                    colSize, numericPrecision, numericScale);
                if(allowDBNull) // new 1.1 WhereClause3
                    builder.Append(String.Format(CommandBuilder.WhereClause3, quotedColumn, backendColumnName));
                else
                {
                    if(providerType != DB2Type.RowId)
                        builder.Append(String.Format(CommandBuilder.WhereClause2p, quotedColumn, backendColumnName));
                    else // DATALINK
                        builder.Append(GetRowIDWhereClause(ref quotedColumn));
                }
            }
            if(isKey || allowDBNull)
            {
                // Type, nullability, precision and scale are copied straight from the schema table
                // rather than through ApplyParameterInfo.
                DB2Parameter p0 = (DB2Parameter)GetNextParameter(contextCommand, j);
                p0.ParameterName = "@p" + icount.ToString();
                p0.Direction = ParameterDirection.Input;
                p0.Value = paramValue;
                p0.DB2Type = providerType;
                p0.IsNullable = allowDBNull;
                p0.Precision = (byte)numericPrecision;
                p0.Scale = (byte)numericScale;

                if (!contextCommand.Parameters.Contains(p0))
                    contextCommand.Parameters.Add(p0);
                icount += 1;
                j += 1;
            }

            if(!isKey)
            {
                DB2Parameter p1 = (DB2Parameter)GetNextParameter(contextCommand, j);
                p1.ParameterName = "@p" + icount.ToString();
                p1.Direction = ParameterDirection.Input;
                p1.Value = paramValue;
                p1.DB2Type = providerType;
                p1.IsNullable = allowDBNull;
                p1.Precision = (byte)numericPrecision;
                p1.Scale = (byte)numericScale;

                if (!contextCommand.Parameters.Contains(p1))
                    contextCommand.Parameters.Add(p1);
                icount += 1;
                j += 1;
            }

        } // for
        // No bound parameter means no key predicate was written.
        if (0 == j) 
            throw ADP.DynamicSQLNoKeyInfo(ADP.UpdateCommand);
        builder.Append(" )"); // ISO quoting " )"
        contextCommand.CommandText = builder.ToString();
        return contextCommand;
    }

    /// <summary>
    /// Auto-increment, row-version and hidden columns are never assigned in SET.
    /// </summary>
    private bool ExcludeFromUpdateSet(DBSchemaRow row)
    {
        return ((row.IsAutoIncrement || row.IsRowVersion) || row.IsHidden);
    }

    /// <summary>
    /// With UseRowVersionInUpdateWhereClause, only row-version, key or unique columns take part.
    /// Otherwise every column does, or only key and unique ones under
    /// PrimaryKeyOnlyUpdateWhereClause, minus non-key row versions. In both cases long, hidden,
    /// Single and Double columns are left out.
    /// </summary>
    private bool IncludeForUpdateWhereClause(DBSchemaRow row)
    {
        if (IsBehavior(CommandBuilderBehavior.UseRowVersionInUpdateWhereClause))
        {
            return (((row.IsRowVersion || row.IsKey || row.IsUnique) 

            && (!(row.IsLong || row.IsHidden || (row.DataType == typeof(System.Single))) 
            && !(row.DataType == typeof(System.Double)))));
            
        }
        return (((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyUpdateWhereClause) || row.IsKey || row.IsUnique) 
            && !(row.IsLong) && (row.IsKey || !row.IsRowVersion) 
            && ((!(row.IsHidden || (row.DataType == typeof(System.Single))) && !(row.DataType == typeof(System.Double))))));
    }

    /// <summary>
    /// Same selection as for updates, driven by the delete flags: UseRowVersionInDeleteWhereClause
    /// and PrimaryKeyOnlyDeleteWhereClause.
    /// </summary>
    private bool IncludeForDeleteWhereClause(DBSchemaRow row)
    {
        if (IsBehavior(CommandBuilderBehavior.UseRowVersionInDeleteWhereClause)) 
        {
            return (((row.IsRowVersion || row.IsKey || row.IsUnique) 

            && (!(row.IsLong || row.IsHidden || (row.DataType == typeof(System.Single))) 
            && !(row.DataType == typeof(System.Double)))));
        }
        return (((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyDeleteWhereClause) || row.IsKey || row.IsUnique) 
            && !(row.IsLong) && (row.IsKey || !row.IsRowVersion) 
            && ((!(row.IsHidden || (row.DataType == typeof(System.Single))) && !(row.DataType == typeof(System.Double))))));
      
    }

    /// <summary>
    /// Only IsKey counts; unique non-key columns take the non-key path with cast clauses.
    /// </summary>
    private bool IsPKey(DBSchemaRow row)
    {
        return (row.IsKey); // makes sense: need an 'is null' predicate with no value for key inserted into where clause
    }

    /// <summary>
    /// Key or unique predicates identify a row; the builders throw when none were written.
    /// </summary>
    private bool IncrementUpdateWhereCount(DBSchemaRow row)
    {
        return (row.IsKey || row.IsUnique); 
    }

    private bool IncrementDeleteWhereCount(DBSchemaRow row)
    {
        return (row.IsKey || row.IsUnique) ;

    }

    /// <summary>
    /// Resolves a source column to the row's DataColumn through the table mapping, using
    /// missingMapping and missingSchema. An empty name or a null mapping returns null.
    /// </summary>
    private DataColumn GetParameterDataColumn(string columnName, DataTableMapping mappings, DataRow row)
    {   
        if (!ADP.IsEmpty(columnName))
        {
            DataColumnMapping columnMapping = mappings.GetColumnMappingBySchemaAction(columnName, missingMapping);
            if (null != columnMapping) 
            {
                return columnMapping.GetDataColumnBySchemaAction(row.Table, null, missingSchema);
            }
        }
        return null;
    }

    /// <summary>
    /// Reads the given version of the mapped column; an unmapped column yields null rather than
    /// DBNull.
    /// </summary>
    private object GetParameterValue(string columnName, DataTableMapping mappings, DataRow row, DataRowVersion version)
    {
        DataColumn dataColumn = GetParameterDataColumn(columnName, mappings, row);
        if (null != dataColumn) 
        {
            return row[dataColumn, version];
        }
        return null;
    }

    /// <summary>
    /// Returns null when the schema marks the column read-only and its DataColumn is read-only too;
    /// otherwise returns the current value.
    /// </summary>
    private object GetParameterInsertValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
    {
        DataColumn dataColumn = GetParameterDataColumn(columnName, mappings, row);
        if (null != dataColumn)  
        {
            // its OK to update an AutoIncrement column
            if(readOnly && dataColumn.ReadOnly)
                return null;
            return row[dataColumn, DataRowVersion.Current];
        }
        return null;
    }

    /// <summary>
    /// With UpdateSetSameValue set, the current value is always returned. Otherwise it is returned
    /// only when it differs from the original: boxed Int32 5 against Int32 5 gives null, while
    /// Int64 1 against Int32 1 fails Equals and is returned.
    /// </summary>
    private object GetParameterUpdateValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
    {
        DataColumn dataColumn = GetParameterDataColumn(columnName, mappings, row);
        if (null != dataColumn)
        {
            // must not increment identity when updated the row
            if (readOnly && dataColumn.ReadOnly) 
            {
                return null;
            }
            object value = row[dataColumn, DataRowVersion.Current]; // Default Behavior is UpdateSetSameValue
            if(IsNotBehavior(CommandBuilderBehavior.UpdateSetSameValue))
            {
                object originalValue = row[dataColumn, DataRowVersion.Original];
                if(originalValue != value)
                    if(originalValue == null || !originalValue.Equals(value)) // wrt tinyint and smallint
                        return value;                                         // bitfields equal weird values like 1L.Equals(64W), need 1L.Equals(64L)
            }
            else
                return value;
        }
        return null;
    }

    /// <summary>
    /// Always appends " = ?", whatever the count passed in.
    /// </summary>
    private void AppendParameterText(StringBuilder builder, int pcount)
    {
            builder.Append(" = ?");
    }

    /// <summary>
    /// Returns the first delegate in the invocation list whose target is a CommandBuilder, or null
    /// when there is none or the delegate is null.
    /// </summary>
    internal static System.Delegate FindBuilder(MulticastDelegate mcd) 
    {
      if (null != mcd)
      {
          Delegate[] d = mcd.GetInvocationList();
          for(int i = 0; i < d.Length; ++i)
          {
              if (d[i].Target is CommandBuilder) return d[i];
          }
      }
      return null;
    }
    /// <summary>
    /// Returns the parameter already at this slot, or a new one when the slot is past the end; a
    /// new parameter is not added here, so callers add it after filling it in.
    /// </summary>
    private static IDataParameter GetNextParameter(IDbCommand cmd, int pcount)
    {
        if (pcount < cmd.Parameters.Count) 
        {
            IDataParameter param = (IDataParameter) cmd.Parameters[pcount];
            return param;
        }
        return cmd.CreateParameter();
    }

    /// <summary>
    /// Removes from the end until exactly pcount parameters remain; a pcount of 0 clears the
    /// collection.
    /// </summary>
    private static void RemoveExtraParameters(IDbCommand cmd, int pcount)
    {
        while (pcount < cmd.Parameters.Count) 
        {
            cmd.Parameters.RemoveAt(cmd.Parameters.Count -1);
        }
    }

    /// <summary>
    /// version the where clause based on v390 os v81
    /// </summary>
    private string GetRowIDWhereClause(ref string backendColumnName)
    {
        // DB2_390 servers whose version string starts with 05, 06 or 07 get the plain VARCHAR(40)
        // cast; every other server gets the FOR BIT DATA form. The argument is only read.
        string retString;
        DB2Connection connection = (DB2Connection)(SourceCommand.Connection);
        if(connection.eServerType == DB2ServerTypes.DB2_390
            && (connection.ServerVersion.StartsWith("05") || connection.ServerVersion.StartsWith("06") || connection.ServerVersion.StartsWith("07")))
        {
            retString = string.Format(CommandBuilder.WhereClauseRID, backendColumnName);
        }
        else
        {
            retString = string.Format(CommandBuilder.WhereClauseRID_390V8, backendColumnName);
        }
        return retString;
    }

    /// <summary>
    /// Requires the adapter's select command to be exactly DB2Command, not a subclass, with
    /// descriptor info from its reader; negative indexes and indexes above numVals are rejected
    /// with InvalidOperation.
    /// </summary>
    private DDEntry GetColumnDDEntryChecked(IDbDataAdapter adapter, int column) 
    {
      if(adapter.SelectCommand == null)
          throw ADP.InvalidOperation();
      if(adapter.SelectCommand.GetType() != typeof(DB2Command)) 
          throw ADP.InvalidOperation();
      DB2Command dbCommand = (DB2Command)adapter.SelectCommand;
      DB2DataDescriptor c = dbCommand.ReaderColumnDDInfo;
      if(c == null)
          throw ADP.InvalidOperation();
      if(column > (int)c.numVals || column < 0)
          throw ADP.InvalidOperation();
      return c[column];
    }

  }

  #endregion
}
