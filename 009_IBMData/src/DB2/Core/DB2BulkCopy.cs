/*
 * Copies rows from a DataRow array, a whole DataTable, the DataTable rows in one DataRowState, or
 * an open IDataReader into a DB2 table through native bulk-copy calls on one statement handle.
 * Each public WriteToServer overload checks its input and stores the source in shared fields, then
 * calls the internal WriteToServer. That method reads the destination schema, maps source ordinals
 * to destination columns, and loops ReadSource, GetParameters and the native first-row or one-row
 * call, with CopyDataByChunks streaming long values when the driver asks for them. A timer calls
 * Cancel once BulkCopyTimeout elapses, and the NotifyAfter count raises DB2RowsCopied, whose
 * handler can abort the copy. Each public and internal entry and exit is traced through static
 * helpers that pack a numeric id and forward to DB2Trace.
 */
namespace IBM.Data.DB2
{
    using System;
    using System.Data;
    using System.Security;
    using System.Threading;
    using BulkCopySourceType = IBM.Data.Prireria.BulkCopySourceType;

    /// <summary>
    /// Per-transfer state lives in instance fields that each public WriteToServer fills and the
    /// internal WriteToServer clears in its finally block. Once Close or Dispose has run, every
    /// property, the event accessors and each WriteToServer throw InvalidOperation.
    /// </summary>
    public sealed class DB2BulkCopy : MarshalByRefObject, IDisposable
    {
        // internal abort cause enum
        [Flags]
        internal enum DB2BulkCopyAbortTypes
        {
            NoAbort = 0,
            BulkCopyTimeout = 1,
            QueryTimeout = 2,
            /// <summary>
            /// Only the values are compared, one at a time, in the switch that ends WriteToServer.
            /// They are never combined as flags anywhere in this class.
            /// </summary>
            UserAbort = 3
        }

        // Constructor
        public DB2BulkCopy(string connString)
        {
            // The trace records the connection string only after RemoveConnectionStringPassword
            // has processed it, so the logged text is what that helper returns, not the raw
            // argument.
            pdApiEntry1(684u,
                PD_TYPE_NMP_CONNECTIONSTRING,
                0,
                DB2Connection.RemoveConnectionStringPassword(connString, false));

            if (connString == null)
            {
                throw ADP.ArgumentNull("connString");
            }
            m_connection = new DB2Connection(connString);
            m_connection.Open();
            // The connection was created and opened here, so this instance owns it. Dispose closes
            // it only when this flag is set.
            m_bMyConnection = true;

            pdApiExit(684u);
        }

        public DB2BulkCopy(DB2Connection connection)
        {
            pdApiEntry1(681u,
                PD_TYPE_STRING,
                0,
                connection);

            if (connection == null)
            {
                throw ADP.ArgumentNull("connection");
            }
            // A supplied connection is neither opened nor owned. Each WriteToServer throws
            // OpenConnectionRequired unless it is already open, and Dispose leaves it open.
            m_connection = connection;

            pdApiExit1(681u,
                0,
                PD_TYPE_NMP_CONNECTIONSTRING,
                0,
                DB2Connection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
        }

        public DB2BulkCopy(string connString, DB2BulkCopyOptions options)
        {
            pdApiEntry2(685u,
                PD_TYPE_NMP_CONNECTIONSTRING,
                0,
                DB2Connection.RemoveConnectionStringPassword(connString, false),
                PD_TYPE_STRING,
                0,
                (object)options);

            if (connString == null)
            {
                throw ADP.ArgumentNull("connString");
            }
            m_connection = new DB2Connection(connString);
            m_connection.Open();
            m_bMyConnection = true;

            // The options are tested bit by bit in WriteToServer and BuildInternalColumnMapping.
            // Truncate runs a DELETE first, TableLock takes an exclusive lock inside a
            // transaction, and KeepIdentity lets identity columns receive source values.
            m_copyOptions = options;

            pdApiExit(685u);
        }

        public DB2BulkCopy(DB2Connection connection, DB2BulkCopyOptions options)
        {
            pdApiEntry2(682u,
                PD_TYPE_STRING,
                0,
                (object)connection,
                PD_TYPE_STRING,
                0,
                (object)options);

            if (connection == null)
            {
                throw ADP.ArgumentNull("connection");
            }
            m_connection = connection;

            m_copyOptions = options;

            pdApiExit1(682u,
                0,
                PD_TYPE_NMP_CONNECTIONSTRING,
                0,
                DB2Connection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
        }

        // frees underlying resource.
        public void Dispose()
        {
            pdApiEntry(683u);
            // The closed flag is set first, so any later use of a property or of WriteToServer
            // fails, even when the connection was supplied by the caller. The command, builder and
            // adapter are only dropped as references here.
            m_bIsClosed = true;
            if (m_command != null)
            {
                m_command = null;
            }

            if (m_commandBuilder != null)
            {
                m_commandBuilder = null;
            }

            if (m_dataAdapter != null)
            {
                m_dataAdapter = null;
            }

            // A connection passed in by the caller is never closed here. Only one this instance
            // opened itself is closed.
            if (m_bMyConnection && m_connection != null)
            {
                if (m_connection.State == ConnectionState.Open)
                {
                    m_connection.Close();
                }
                m_connection = null;
            }

            pdApiExit(683u);
        }

        public string DestinationTableName
        {
            get
            {
                pdApiEntry(1518u);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                pdApiExit1(1518u,
                    0,
                    PD_TYPE_STRING,
                    0,
                    m_destinationTableName);

                return m_destinationTableName;
            }

            set
            {
                pdApiEntry1(688u,
                    PD_TYPE_STRING,
                    0,
                    (object)value);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }
                // The value is concatenated as-is into the DELETE, LOCK TABLE and SELECT texts
                // that WriteToServer builds. Any schema qualifier or delimited-identifier quoting
                // must therefore already be part of the string. Leaving it null makes
                // WriteToServer throw MissingProperty.
                m_destinationTableName = value;

                pdApiExit(688u);
            }
        }

        public int BulkCopyTimeout
        {
            get
            {
                pdApiEntry(1519u);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                pdApiExit1(1519u,
                    0,
                    PD_TYPE_SINT,
                    0,
                    (object)m_bulkCopyTimeout);

                return m_bulkCopyTimeout;
            }

            set
            {
                pdApiEntry1(676u,
                    PD_TYPE_SINT,
                    0,
                    (object)value);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // The value is in seconds, and zero means no limit. With zero, SetAbortTimer
                // starts no timer, the Truncate and TableLock statements keep the command's own
                // timeout, and bDisableTimeout stays 0 for the first native row call.
                // SetAbortTimer multiplies the value by 1000 to get milliseconds.
                if (value < 0)
                {
                    throw ADP.ArgumentOutOfRange("BulkCopyTimeout");
                }

                m_bulkCopyTimeout = value;

                pdApiExit(676u);
            }
        }

        public DB2BulkCopyColumnMappingCollection ColumnMappings
        {
            get
            {
                pdApiEntry(1520u);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // The collection is created lazily, so callers can Add mappings without assigning
                // one first. A null or empty collection makes BuildInternalColumnMapping copy
                // source column i into destination column i.
                if (m_columnMappings == null)
                {
                    m_columnMappings = new DB2BulkCopyColumnMappingCollection();
                }

                pdApiExit1(1520u,
                    0,
                    PD_TYPE_SINT,
                    0,
                    (object)m_columnMappings.Count);

                return m_columnMappings;
            }

            set
            {
                pdApiEntry1(679u,
                    PD_TYPE_SINT,
                    0,
                    (object)((value == null)? 0 : value.Count));

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // Null is accepted here and treated like an empty collection, which means a
                // positional copy. The next ColumnMappings get replaces it with a new empty
                // collection.
                m_columnMappings = value;

                pdApiExit(679u);
            }
        }

        public int NotifyAfter
        {
            get
            {
                pdApiEntry(1521u);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                pdApiExit1(1521u,
                    0,
                    PD_TYPE_SINT,
                    0,
                    (object)m_notifyAfter);

                return m_notifyAfter;
            }

            set
            {
                pdApiEntry1(691u,
                    PD_TYPE_SINT,
                    0,
                    (object)value);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // Zero turns notification off. Otherwise the event is raised after every row count
                // that is an exact multiple. For example, NotifyAfter = 500 fires at 500, 1000,
                // 1500 and so on, counted across the whole transfer and not per batch.
                if (value < 0)
                {
                    throw ADP.ArgumentOutOfRange("NotifyAfter");
                }

                m_notifyAfter = value;

                pdApiExit(691u);
            }
        }

        public event DB2RowsCopiedEventHandler DB2RowsCopied
        {
            add
            {
                pdApiEntry1(686u,
                    PD_TYPE_STRING,
                    0,
                    value);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // Handlers can be added or removed only while the instance is open. They are
                // invoked only from the transfer loop, through OnRowsCopied.
                m_rowsCopiedEventHandler += value;

                pdApiExit(686u);
            }

            remove
            {
                pdApiEntry1(687u,
                    PD_TYPE_STRING,
                    0,
                    value);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                m_rowsCopiedEventHandler -= value;

                pdApiExit(687u);
            }
        }

        public DB2ErrorCollection Errors
        {
            get
            {
                pdApiEntry(689u);

                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                pdApiExit1(689u,
                    0,
                    PD_TYPE_SINT,
                    0,
                    (object)((m_errors == null) ? 0 : m_errors.Count));

                // Each public WriteToServer clears the collection before checking its arguments.
                // During a transfer it gathers SUCCESS_WITH_INFO diagnostics at every periodic
                // stop and once more at the end, so it reflects only the latest call.
                return m_errors;
            }
        }

        // This function is used to fire a DB2RowsCopied event
        private void OnRowsCopied(DB2RowsCopiedEventArgs args)
        {
            pdFncEntry2(692u,
                PD_TYPE_SINT,
                10,
                (object)args.RowsCopied,
                PD_TYPE_BOOL,
                20,
                (object)args.Abort);

            // The event args object is shared with the caller in WriteToServer, which reads
            // args.Abort after this returns. Setting that flag is the only way a handler changes
            // the transfer.
            try
            {
                if (m_rowsCopiedEventHandler != null)
                {
                    try
                    {
                        m_rowsCopiedEventHandler(this, args);
                    }
                    catch (Exception e)
                    {
                        // An exception from a handler is traced and swallowed. The copy goes on,
                        // and the exception never reaches the WriteToServer caller.
                        ADP.TraceException(e);
                    }
                }
            }
            finally
            {

                pdFncExit1(692u,
                    0,
                    PD_TYPE_BOOL,
                    0,
                    (object)args.Abort);
            }
        }


        // write all data from an array of DataRow to the database
        public void WriteToServer(DataRow[] dataRow)
        {
            pdApiEntry1(697u,
                PD_TYPE_STRING,
                0,
                dataRow);

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                // The connection is checked before the argument, so a closed connection is
                // reported even when dataRow is null.
                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);
                }

                // Errors are cleared even when the call later throws for a null argument or
                // returns early for an empty array.
                m_errors.Clear();

                // check
                if (dataRow == null)
                {
                    throw ADP.ArgumentNull("dataRow");
                }

                // An empty array returns before the internal transfer. DestinationTableName is not
                // checked, and no truncation, lock or server call happens.
                if (dataRow.Length == 0)
                {
                    return;
                }

                // configure source and destination
                m_srcDataRowSize = dataRow.Length;

                pdApiData1(697u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataRow;
                m_srcDataRow = dataRow;
                m_srcDataRowNextPos = 0;

                m_srcFieldNameLookup = null;
                // Column names come from the first row only. ReadSource then indexes every later
                // row by the same ordinals. An attached row uses its table's column collection,
                // and a detached row uses the row itself.
                if (m_srcDataRow[0].RowState != DataRowState.Detached)
                {
                    DataTable tmpTable = m_srcDataRow[0].Table;
                    if (tmpTable == null)
                        ADP.TraceException(new Exception("DataRow.Table return null even though RowState not DataRowState.Detached"));
                    else
                        m_srcFieldNameLookup = new FieldNameLookup(tmpTable.Columns, -1);
                }

                // This covers both a detached first row and an attached row whose Table came back
                // null.
                if (m_srcFieldNameLookup == null)
                {
                    // either DataRow.Table returned null or DataRow.RowState == DataRowState.Detached
                    m_srcFieldNameLookup = new FieldNameLookup(m_srcDataRow[0], -1);
                }

                // do actual data transfer
                WriteToServer();
            }
            finally
            {
                pdApiExit(697u);
            }
        }

        // write all data from a data table
        public void WriteToServer(DataTable dataTable)
        {
            pdApiEntry1(698u,
                PD_TYPE_STRING,
                0,
                dataTable);

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);
                }

                m_errors.Clear();

                // check
                if (dataTable == null)
                {
                    throw ADP.ArgumentNull("dataTable");
                }

                // configure source and destination
                m_srcDataRowSize = dataTable.Rows.Count;

                pdApiData1(698u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcDataRowSize);

                // Unlike the DataRow[] overload, a table with zero rows still goes through the
                // internal transfer. DestinationTableName is still required, and Truncate still
                // deletes the destination rows even though nothing is inserted.
                m_sourceType = BulkCopySourceType.DataTable;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                // do actual data transfer
                WriteToServer();
            }
            finally
            {
                pdApiExit(698u);
            }
        }

        // write data from a data table, filtered by data row state
        public void WriteToServer(DataTable dataTable, DataRowState rowState)
        {
            pdApiEntry2(699u,
                PD_TYPE_STRING,
                0,
                dataTable,
                PD_TYPE_STRING,
                0,
                (object)rowState);

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);
                }

                m_errors.Clear();

                // check
                if (dataTable == null)
                {
                    throw ADP.ArgumentNull("dataTable");
                }

                // configure source and destination
                m_srcDataRowSize = dataTable.Rows.Count;

                pdApiData1(699u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcDataRowSize);

                // The row count covers all rows, whatever their state. ReadSource walks all of
                // them and skips every row whose RowState differs from rowState.
                m_sourceType = BulkCopySourceType.DataTableState;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcStateCheck = rowState;

                // deleted rows are copied through a duplicate row holding their original values
                if (m_srcStateCheck == DataRowState.Deleted)
                {
                    // The scratch row from NewRow is never added to the table. It has the table's
                    // columns, so ReadSource can copy a deleted row's original values into it and
                    // hand it to GetParameters. The internal WriteToServer clears it in its
                    // finally block.
                    m_dupDeletedDataRow = dataTable.NewRow();
                }

                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                // do actual data transfer
                WriteToServer();
            }
            finally
            {
                pdApiExit(699u);
            }
        }

        // write all data from a data reader
        public void WriteToServer(IDataReader dataReader)
        {
            pdApiEntry1(696u,
                PD_TYPE_STRING,
                0,
                dataReader);

            try
            {
                if (m_bIsClosed)
                {
                    throw ADP.InvalidOperation();
                }

                if (m_connection.State != ConnectionState.Open)
                {
                    throw ADP.OpenConnectionRequired("DB2BulkCopy", m_connection.State);
                }

                m_errors.Clear();

                // check
                if (dataReader == null)
                {
                    throw ADP.ArgumentNull("dataReader");
                }

                // A reader that is already closed is rejected before any server work. The reader
                // is advanced only by ReadSource, and this class never closes it.
                if (dataReader.IsClosed)
                {
                    throw ADP.DataReaderClosed("WriteToServer");
                }

                if (dataReader is DB2DataReader)
                {
                    // The flag lets GetParameters use GetDB2Value, switches the reader to
                    // invariant culture, and makes GetParameters choose the DB2Decimal C type for
                    // null decimal parameters.
                    m_isDB2DataReader = true;

                    // the data reader is used while inserts run on the bulk copy connection,
                    // hence the connection of the data reader can not be the same connection

                    if (m_connection.IsSameConnection(((DB2DataReader)dataReader).Connection))
                    {
                        throw ADP.DB2_ExclusiveUseOfConnection("DB2BulkCopy");
                    }
                }

                // configure source and destination
                m_sourceType = BulkCopySourceType.DataReader;
                m_srcDataReader = dataReader;
                // Field names and ordinals come from the reader's schema. These are the ordinals
                // that column mappings and the insert parameters refer to.
                m_srcFieldNameLookup = new FieldNameLookup(dataReader, -1);

                // do actual data transfer
                WriteToServer();
            }
            finally
            {
                pdApiExit(696u);
            }
        }

        // use submitted source (based on type provided) and copy to the destination table
        [SecuritySafeCritical]
        internal unsafe void WriteToServer()
        {
            pdFncEntry1(695u,
                PD_TYPE_BOOL,
                0,
                (object)m_notifyAfter);

            // The first-row struct is zero-initialized so that iOrgCommandTimeout stays 0. That
            // value is passed to the final SQLStopBulkCopyADONET in the finally block.
            DB2BulkCopyFirstRowParameters pdDataFirstRow = default;

            int i = 0, paramIndex, listOfSrcOrdinalsCap = 0;

            DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
            string insertStmt;
            DB2BulkCopyOneRowParameters pdDataSecondNRow;
            DB2ParameterCollection parameters = null;
            DB2ParamInfo[] paramInfo;

            int rollBack = 1; // if value is 1 then allow rollback
            bool partialRowReceived = false;
            bool storeParamStreamingValue = true;
            pdDataFirstRow.iOrgCommandTimeout = 0;

            // The latch is taken before the try and released at the end of the finally block, so
            // every exit path releases it. Parameter streaming on the connection is switched off
            // for the whole copy and restored there from the saved value.
            m_connection.GetLatch("DB2BulkCopy.WriteToServer");
            storeParamStreamingValue = m_connection._bParamStreaming;
            m_connection._bParamStreaming = false;

            try
            {
                // This check sits inside the try, so a missing table name still runs the finally
                // block. That block releases the latch, restores streaming and clears the source
                // fields.
                if (m_destinationTableName == null)
                {
                    throw ADP.MissingProperty("DB2BulkCopy", "DestinationTableName");
                }


                pdFncData2(695u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcFieldNameLookup.Length,
                    PD_TYPE_STRING,
                    0,
                    m_destinationTableName);

                // bulk copy is not allowed inside a transaction
                if (m_connection._dbcWrapper._isInTransaction)
                {
                    throw ADP.DB2BulkCopy_InTransaction();
                }


                // The finally block nulls the adapter, the builder and the command after every
                // transfer, so each transfer recreates them here.
                if (m_dataAdapter == null)
                {
                    m_dataAdapter = new DB2DataAdapter();
                }

                if (m_commandBuilder == null)
                {
                    m_commandBuilder = new DB2CommandBuilder();
                }

                if (m_command == null)
                {
                    m_command = m_connection.CreateCommand();
                    // The statement handle kept in m_hStmt belongs to this command. Every native
                    // call in the transfer uses it: first-row, one-row, stop, SQLParamData and
                    // SQLPutData.
                    m_hStmt = m_command.GetStatementHandle();

                    // first associate the command with the dataset
                    m_dataAdapter.SelectCommand = m_command;

                    // register the builder for dynamic sql generation
                    m_commandBuilder.DataAdapter = m_dataAdapter;

                    // The builder is given double quotes, the SQL delimited-identifier character,
                    // as its quote prefix and suffix.
                    m_commandBuilder.QuotePrefix = "\"";
                    m_commandBuilder.QuoteSuffix = "\"";
                }

                // The abort state is reset before the timer is armed. A flag or cause left over
                // from an earlier transfer would otherwise end this one at once or report the
                // wrong exception.
                m_bAborting = false;
                m_causeOfAbort = DB2BulkCopyAbortTypes.NoAbort;

                // begin timer for bulk copy timeout
                SetAbortTimer();

                // if user request truncation, empty the database
                if ((m_copyOptions & DB2BulkCopyOptions.Truncate) == DB2BulkCopyOptions.Truncate)
                {
                    int iClientToOrgCommandTimeout = 0;

                    // Temporarily set command timeout to bulk copy timeout if user
                    // explicitly specified bulk copy timeout
                    if (m_bulkCopyTimeout != 0)
                    {
                        iClientToOrgCommandTimeout = m_command.CommandTimeout;
                        m_command.CommandTimeout = m_bulkCopyTimeout;
                    }

                    // The DELETE runs before any TableLock transaction begins and before the
                    // command is bound to a transaction, so it is not part of that transaction.
                    m_command.CommandText = "DELETE FROM " + m_destinationTableName;
                    m_command.ExecuteNonQuery();

                    // Change back to user command timeout value if bulk copy timeout is specified
                    if (m_bulkCopyTimeout != 0)
                    {
                        m_command.CommandTimeout = iClientToOrgCommandTimeout;
                    }
                }

                // if user request table lock, upgrade share lock to exclusive lock.
                if ((m_copyOptions & DB2BulkCopyOptions.TableLock) == DB2BulkCopyOptions.TableLock)
                {
                    // Initiate transaction for TableLock option only
                    m_transaction = m_connection.BeginTransaction();
                    // A transaction exists only with TableLock. The finally block commits it
                    // whenever it is set, whether the loop ends normally, aborts or throws.
                    m_command.Transaction = m_transaction;

                    // inside the transaction, the bulk copy must not roll back
                    rollBack = 0;

                    int iClientToOrgCommandTimeout = 0;

                    // Temporarily set command timeout to bulk copy timeout if user
                    // explicitly specified bulk copy timeout
                    if (m_bulkCopyTimeout != 0)
                    {
                        iClientToOrgCommandTimeout = m_command.CommandTimeout;
                        m_command.CommandTimeout = m_bulkCopyTimeout;
                    }

                    m_command.CommandText = "LOCK TABLE " + m_destinationTableName + " IN EXCLUSIVE MODE";
                    m_command.ExecuteNonQuery();

                    // Change back to user command timeout value if bulk copy timeout is specified
                    if (m_bulkCopyTimeout != 0)
                    {
                        m_command.CommandTimeout = iClientToOrgCommandTimeout;
                    }
                }
                else
                {
                    // Without TableLock, rollBack is 1, and the native stop calls are given
                    // permission to roll back.
                    rollBack = 1;
                }

                // the destination table query is used to build the insert command
                m_command.CommandText = "SELECT * FROM " + m_destinationTableName;

                // a non-participating column will have m_listOfSrcOrdinalsToCopy[colOrd] = -1
                // Also, the count of stuff to be copied gets stored in variable listOfSrcOrdinalsCap
                bool bReordered = BuildInternalColumnMapping(out int[] m_listOfSrcOrdinalsToCopy, out listOfSrcOrdinalsCap);

                // The mapping array still has one slot per destination column. Slots with -1 mark
                // destination columns that receive no value.
                DB2Command insertCommand = m_commandBuilder.GetInsertCommand(m_listOfSrcOrdinalsToCopy);

                // In case of bReordered = true make a new array for targeted columns only
                if (bReordered == true)
                {
                    // When some destination columns are skipped, the array is packed so that
                    // position k holds the source ordinal for the k-th insert parameter, which is
                    // how GetParameters indexes it. Example: destination mapping [-1, 2, -1, 0]
                    // with cap 2 becomes [2, 0]. When every destination column is copied, the
                    // array is already dense, and the index is both the destination ordinal and
                    // the parameter position.
                    m_listOfSrcOrdinalsToCopy = CompressInternalColumnMapping(m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap);
                }

                insertStmt = insertCommand.CommandText;

                // When no column is copied, parameters stays null. The native calls then get no
                // parameter list, and GetParameters is never called.
                if (listOfSrcOrdinalsCap != 0)
                {
                    parameters = insertCommand.Parameters;

                    for (paramIndex = 0; paramIndex < parameters.Count; ++paramIndex)
                    {
                        DB2Parameter parameter = parameters[paramIndex];
                        // Large-object and long types are marked for put-data. For these the
                        // native row calls can return SQL_NEED_DATA, and the values are then
                        // streamed by CopyDataByChunks.
                        if (parameter.DB2Type == DB2Type.Clob ||
                            parameter.DB2Type == DB2Type.Blob ||
                            parameter.DB2Type == DB2Type.Text ||
                            parameter.DB2Type == DB2Type.Byte ||
                            parameter.DB2Type == DB2Type.DbClob ||
                            parameter.DB2Type == DB2Type.LongVarBinary ||
                            parameter.DB2Type == DB2Type.LongVarGraphic)
                        {
                            parameter.EnablePutData = true;
                        }
                    }
                }

                // The native side receives each struct's size in iSize. prgParamInfo stays null
                // until a row's parameter array is pinned just around each native call.
                pdDataFirstRow.iSize = sizeof(DB2BulkCopyFirstRowParameters);
                pdDataFirstRow.hStmt = m_hStmt;
                pdDataFirstRow.iNumParams = listOfSrcOrdinalsCap;
                pdDataFirstRow.prgParamInfo = null;
                // The flag is 1 only when a bulk-copy timeout is set, and only for the first
                // native row call. It is cleared right after that call, so later batch starts pass
                // 0.
                pdDataFirstRow.bDisableTimeout = (m_bulkCopyTimeout == 0) ? 0 : 1;

                pdDataSecondNRow.iSize = sizeof(DB2BulkCopyOneRowParameters);
                pdDataSecondNRow.hStmt = m_hStmt;
                pdDataSecondNRow.iNumParams = listOfSrcOrdinalsCap;
                pdDataSecondNRow.prgParamInfo = null;

                // Time to check SQLSTE between sql bulk copy.
                int nextCheckErrorTime = CHECK_ERROR_INTERVAL;

                // if we have a DB2datareader call SetUseCurrentCulture
                if (m_isDB2DataReader)
                {
                    ((DB2DataReader)m_srcDataReader).UseCurrentInvariantCulture = true;
                }

                // Each outer pass reads one row and opens a batch with the first-row call, then
                // the inner loop sends rows with one-row calls until the periodic stop, an abort
                // or the end of the source. Example with 40000 rows: batches end at rows 16000 and
                // 32000, row 16001 and row 32001 each open a new batch, and the last 8000 rows are
                // closed by the stop in the finally block.
                while (!m_bAborting)
                {
                    if (!ReadSource())
                    {
                        break;
                    }

                    if (listOfSrcOrdinalsCap != 0)
                    {
                        // chainBegin is true only for a row that opens a batch. Later rows pass
                        // false to GetParamInfoList.
                        paramInfo = GetParameters(parameters, m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap, true);

                        // The insert text and the parameter descriptors are pinned only for the
                        // duration of the native call. The struct keeps raw pointers to them, so
                        // the pointers are not valid once the fixed blocks end.
                        fixed (char* pInsertStmt = insertStmt)
                        {
                            pdDataFirstRow.pInsertStmt = pInsertStmt;
                            fixed (DB2ParamInfo* pParamInfo = paramInfo)
                            {
                                pdDataFirstRow.prgParamInfo = pParamInfo;

                                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBulkCopyFirstRowADONET(&pdDataFirstRow);
                            }
                        }
                    }
                    else
                    {
                        fixed (char* pInsertStmt = insertStmt)
                        {
                            pdDataFirstRow.pInsertStmt = pInsertStmt;

                            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBulkCopyFirstRowADONET(&pdDataFirstRow);
                        }
                    }

                    if (rc != DB232.RETCODE.SUCCESS && DB232.RETCODE.SUCCESS_WITH_INFO != rc)
                    {
                        if (DB232.RETCODE.SQL_NEED_DATA == rc)
                        {
                            // SQL_NEED_DATA means at least one put-data parameter of this row must
                            // be streamed before the row is complete. Other failures go to
                            // HandleError with the statement handle.
                            CopyDataByChunks();
                        }
                        else
                        {
                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                        }
                    }

                    // This runs after every first-row call, so only the transfer's first batch is
                    // opened with the flag set.
                    pdDataFirstRow.bDisableTimeout = 0;

                    while (true)
                    {
                        // i counts rows already sent, in total. After this increment it equals the
                        // number of rows handed to the native calls so far, and the notify and
                        // periodic-check tests use that value.
                        ++i;

                        // after the num of SQL_NOTIFY_AFTER rows transferred, signal the application
                        if (m_notifyAfter != 0 && i % m_notifyAfter == 0 && m_rowsCopiedEventHandler != null)
                        {
                            pdFncData1(695u,
                                200u,
                                PD_TYPE_SINT,
                                0,
                                (object)i);

                            DB2RowsCopiedEventArgs e = new DB2RowsCopiedEventArgs(i);
                            OnRowsCopied(e);
                            // Abort is read after every handler has run. Setting it ends both
                            // loops, and after cleanup WriteToServer throws DB2BulkCopyAborted.
                            if (e.Abort)
                            {
                                // user request to abort, terminating bulk copy task
                                m_bAborting = true;
                                m_causeOfAbort = DB2BulkCopyAbortTypes.UserAbort;

                                pdFncData1(695u,
                                    210u, PD_TYPE_SINT,
                                    0, (object)i);
                                break;
                            }
                        }

                        // every CHECK_ERROR_INTERVAL rows, check the error condition for BC task
                        if (nextCheckErrorTime == i)
                        {
                            // The next checkpoint advances in steps of 16000, so checks happen at
                            // rows 16000, 32000, 48000 and so on.
                            nextCheckErrorTime += CHECK_ERROR_INTERVAL;

                            // The stop call closes the current batch with timeout argument 0 and
                            // the rollback setting. A failure is passed to HandleError with the
                            // statement handle.
                            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLStopBulkCopyADONET(m_hStmt, 0, rollBack);

                            if (DB232.RETCODE.SUCCESS != rc && DB232.RETCODE.SUCCESS_WITH_INFO != rc)
                            {
                                // terminate the BC task.
                                m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                            }
                            // Warning-level diagnostics from the batch are merged into m_errors.
                            // RowNumberOffset then records the row count at which this batch
                            // ended.
                            m_errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, DB232.RETCODE.SUCCESS_WITH_INFO, m_errors);
                            pdFncData1(695u,
                                150u,
                                PD_TYPE_SINT,
                                0,
                                (object)m_errors.Count);
                            // Breaking here returns to the outer loop, which reads the next row
                            // and opens a new batch with a first-row call.
                            m_errors.RowNumberOffset = i;
                            break;
                        }

                        // The timer thread can set m_bAborting through Cancel at any time. It is
                        // checked once per row, so the copy stops before the next row is read.
                        if (m_bAborting)
                        {
                            pdFncData1(695u,
                                160u,
                                PD_TYPE_SINT,
                                0,
                                (object)i);
                            break;
                        }

                        // At the end of the source the inner loop ends. The outer loop then calls
                        // ReadSource once more, which again returns false, and leaves.
                        if (!ReadSource())
                        {
                            break;
                        }

                        if (listOfSrcOrdinalsCap != 0)
                        {
                            // Rows after the first in a batch only rebind parameter values. The
                            // insert text is not passed again.
                            paramInfo = GetParameters(parameters, m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap, false);

                            fixed (DB2ParamInfo* pParamInfo = paramInfo)
                            {
                                pdDataSecondNRow.prgParamInfo = pParamInfo;

                                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBulkCopyOneRowADONET(&pdDataSecondNRow);
                            }
                        }
                        else
                        {
                            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBulkCopyOneRowADONET(&pdDataSecondNRow);
                        }

                        // SUCCESS_WITH_INFO on a single row is ignored here. Its diagnostics are
                        // collected at the next periodic stop or at the final one.
                        if (rc != DB232.RETCODE.SUCCESS)
                        {
                            if (DB232.RETCODE.SUCCESS_WITH_INFO != rc)
                            {
                                if (DB232.RETCODE.SQL_NEED_DATA == rc)
                                {
                                    CopyDataByChunks();
                                }
                                else
                                {
                                    m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                }
                            }
                        }
                    }
                }
            }
            catch (DB2Exception e1)
            {
                pdTraceCodePath(1);
                // A canceled-processing error, such as one caused by Cancel from the timer, is
                // swallowed and turned into an abort. The abort exception is thrown after the
                // finally block, with QueryTimeout as the cause only when no other cause was
                // recorded.
                if (e1.Errors.ContainsProcessingCanceled)
                {
                    m_bAborting = true;

                    if (m_causeOfAbort == DB2BulkCopyAbortTypes.NoAbort)
                    {
                        m_causeOfAbort = DB2BulkCopyAbortTypes.QueryTimeout;
                    }
                }
                else
                {
                    // The flag stops the stop call in the finally block from reporting its own
                    // error on top of the one being rethrown.
                    partialRowReceived = true;
                    throw ADP.TraceException(e1);
                }
            }
            catch (Exception e)
            {
                partialRowReceived = true;
                pdTraceCodePath(2);
                throw ADP.TraceException(e);
            }
            finally
            {
                Exception exc = null;
                // The closing stop runs only when a handle exists and either rows were sent since
                // the last periodic stop or the copy is aborting. Example: 32000 rows end exactly
                // on a checkpoint, so no second stop is issued. 0 rows also skip it unless the
                // copy is aborting.
                if ((m_hStmt != IntPtr.Zero) && (i % CHECK_ERROR_INTERVAL != 0) ||
                    ((m_hStmt != IntPtr.Zero) && m_bAborting))
                {
                    try
                    {
                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLStopBulkCopyADONET(m_hStmt, pdDataFirstRow.iOrgCommandTimeout, rollBack);
                        // The stop's own error is raised only when nothing failed earlier, so the
                        // first error is the one the caller sees.
                        if (!partialRowReceived && rc != DB232.RETCODE.SUCCESS && DB232.RETCODE.SUCCESS_WITH_INFO != rc)
                        {
                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                        }
                    }
                    catch (DB2Exception e1)
                    {
                        pdTraceCodePath(3);
                        // Errors from the closing stop are treated like errors in the loop. A
                        // cancel becomes an abort, and anything else is held in exc and thrown
                        // only after the latch is released.
                        if (e1.Errors.ContainsProcessingCanceled)
                        {
                            m_bAborting = true;
                            if (m_causeOfAbort == DB2BulkCopyAbortTypes.NoAbort)
                            {
                                m_causeOfAbort = DB2BulkCopyAbortTypes.QueryTimeout;
                            }
                        }
                        else
                        {
                            partialRowReceived = true;
                            exc = e1;
                        }
                    }
                    catch (Exception e1)
                    {
                        partialRowReceived = true;
                        pdTraceCodePath(4);
                        exc = e1;
                    }
                }

                // only with the table lock is there a transaction to commit
                if (m_transaction != null)
                {
                    m_transaction.Commit();
                    m_transaction = null;
                }

                if (m_abortTimer != null)
                {
                    // The timer is disarmed, not discarded. The next SetAbortTimer rearms the same
                    // instance with Change.
                    m_abortTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }

                // Warnings produced by the closing stop are added to Errors here, after the
                // transaction has been committed.
                m_errors = DB232.GetDiagErrors(m_hStmt, DB232.SQL_HANDLE.STMT, DB232.RETCODE.SUCCESS_WITH_INFO, m_errors);

                // Source references and the command objects are cleared, so every transfer must
                // start from a public overload that sets the source again.
                m_dupDeletedDataRow = null;
                m_curDataRow = null;
                m_srcDataReader = null;
                m_isDB2DataReader = false;
                m_srcDataTable = null;
                m_command = null;
                m_commandBuilder = null;
                m_dataAdapter = null;

                m_connection._bParamStreaming = storeParamStreamingValue;
                m_connection.ReleaseLatch("DB2BulkCopy.WriteToServer");

                pdFncExit(695u);
                // A stored stop-call failure is thrown only after trace exit, the latch release
                // and the restoring of streaming.
                if (exc != null)
                {
                    pdTraceCodePath(5);
                    throw ADP.TraceException(exc);
                }
            }

            // Nothing thrown earlier reached this point, so an abort recorded by the user, the
            // timer or a canceled query is reported here as an exception after cleanup is
            // complete.
            if (m_bAborting)
            {
                pdFncData1(695u,
                    500u,
                    PD_TYPE_STRING,
                    0,
                    (object)m_causeOfAbort.ToString());

                switch (m_causeOfAbort)
                {
                    case DB2BulkCopyAbortTypes.BulkCopyTimeout:
                        throw ADP.OperationInterrupted("WriteToServer", "BulkCopyTimeout");
                    case DB2BulkCopyAbortTypes.UserAbort:
                        throw ADP.DB2BulkCopyAborted();
                    default:
                        // The default branch covers QueryTimeout and also any other value left in
                        // the cause field.
                        throw ADP.OperationInterrupted("WriteToServer", "QueryTimeout");
                }
            }
        }

        /// <summary>
        /// The connection state is read for the trace before Dispose runs. Dispose then marks the
        /// instance closed and closes a connection only if this instance opened it.
        /// </summary>
        public void Close()
        {
            pdApiEntry(678u);

            pdApiData1(678u,
                10u,
                PD_TYPE_STRING,
                0,
                m_connection.State.ToString());

            Dispose();

            pdApiExit(678u);
        }


        ////////////////////////////////////////////////////////////////////////////////////
        //
        //
        //    BulkCopy helper functions
        //
        //
        ////////////////////////////////////////////////////////////////////////////////////

        // read next row from source

        internal bool ReadSource()
        {
            // Advances the source by one row. For DataRow and DataTable sources it sets
            // m_curDataRow, which GetParameters and CopyDataByChunks read. For a reader, the
            // reader itself holds the current row, and m_curDataRow is not touched.
            pdFncEntry(693u);

            bool bReadOk;

            try
            {
                switch (m_sourceType)
                {
                    case BulkCopySourceType.DataReader:
                        // The reader's own Read result decides when the copy ends. Nothing here
                        // counts reader rows.
                        bReadOk = m_srcDataReader.Read();
                        break;

                    case BulkCopySourceType.DataRow:
                        // The size was captured when the array was stored. m_srcDataRowNextPos is
                        // the index of the next row to return.
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataRow[m_srcDataRowNextPos];
                            ++m_srcDataRowNextPos;
                            bReadOk = true;
                        }
                        else
                        {
                            m_curDataRow = null;
                            bReadOk = false;
                        }
                        break;

                    case BulkCopySourceType.DataTable:
                        // The bound is the row count captured in the public overload, so rows are
                        // read by position from 0 to that count minus one.
                        if (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            ++m_srcDataRowNextPos;
                            bReadOk = true;
                        }
                        else
                        {
                            m_curDataRow = null;
                            bReadOk = false;
                        }
                        break;

                    case BulkCopySourceType.DataTableState:
                        bReadOk = false;
                        // Rows in any other state are skipped. The position advances past every
                        // examined row, including the match, so the next call continues after it.
                        // Example: with states Added, Deleted, Added and a filter of Added, calls
                        // return rows 0 and 2, then false.
                        while (m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            ++m_srcDataRowNextPos;
                            if (m_curDataRow.RowState == m_srcStateCheck)
                            {
                                // a deleted row is copied through a duplicate row
                                // that holds its original values

                                if (m_srcStateCheck == DataRowState.Deleted)
                                {
                                    try
                                    {
                                        // restore the original values and copy them
                                        m_curDataRow.RejectChanges();
                                        // The same scratch row is reused for every deleted row, so
                                        // its values are overwritten each time. GetParameters sees
                                        // the scratch row, not the table row.
                                        m_dupDeletedDataRow.ItemArray = m_curDataRow.ItemArray;

                                    }
                                    catch (Exception e)
                                    {
                                        ADP.TraceException(e);
                                        throw e;
                                    }
                                    finally
                                    {
                                        // restore the deleted flag
                                        m_curDataRow.Delete();
                                    }

                                    // For a deleted row, the current row becomes the scratch copy.
                                    // The table row has already been marked deleted again in the
                                    // finally block.
                                    m_curDataRow = m_dupDeletedDataRow;
                                }
                                bReadOk = true;
                                break;
                            }
                        }
                        break;

                    default:
                        // An unexpected source type is only traced, and returning false ends the
                        // transfer as if the source were empty.
                        ADP.TraceException(new Exception("Unexpected BulkCopySourceType"));
                        bReadOk = false;
                        break;
                }
            }
            catch (Exception e)
            {
                pdFncData(693u,
                    100u);
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                pdFncExit(693u);
            }

            return bReadOk;
        }

        // cancel the current operation
        internal void Cancel()
        {
            pdFncEntry(677u);

            // This can run on a timer thread while the transfer loop runs. It acts only while a
            // command exists, and the finally block of WriteToServer nulls the command, so later
            // timer ticks do nothing.
            if (!m_bIsClosed && m_command != null)
            {
                m_command.Cancel();
                m_bAborting = true;
                // This cause makes WriteToServer throw OperationInterrupted naming
                // BulkCopyTimeout. A canceled-query error that follows keeps this cause, because
                // the catch only fills in a cause while none is set.
                m_causeOfAbort = DB2BulkCopyAbortTypes.BulkCopyTimeout;
            }

            pdFncExit(677u);
        }

        // abort a long-running operation
        internal static void AbortBulkCopy(object state)
        {
            // Timer callback. Its state argument is the DB2BulkCopy instance that SetAbortTimer
            // passed when creating the timer.
            pdFncEntry(674u);
            ((DB2BulkCopy)state).Cancel();
            pdFncExit(674u);
        }

        internal void SetAbortTimer()
        {
            pdFncEntry1(694u,
                PD_TYPE_SINT,
                10,
                (object)m_bulkCopyTimeout);

            try
            {
                // With no timeout set, no timer is created or rearmed. A timer left from an
                // earlier transfer stays disarmed.
                if (m_bulkCopyTimeout != 0)
                {
                    if (m_abortTimer == null)
                    {
                        m_timerDelegate = new TimerCallback(AbortBulkCopy);
                        // The first tick comes after the timeout, and later ticks every
                        // ABORT_RETRY_INTERVAL milliseconds. Example: BulkCopyTimeout = 60 gives
                        // Cancel at 60000 ms, then every 30000 ms while a command exists.
                        m_abortTimer = new Timer(m_timerDelegate, this, m_bulkCopyTimeout * 1000, ABORT_RETRY_INTERVAL);
                    }
                    else
                    {
                        // Rearming the existing timer restarts the countdown from zero for the new
                        // transfer.
                        m_abortTimer.Change(m_bulkCopyTimeout * 1000, ABORT_RETRY_INTERVAL);
                    }
                }
            }
            finally
            {
                pdFncExit(694u);
            }
        }

        // builds a new array holding only the targeted columns, so that the parameter types
        // match the columns that are actually copied
        internal int[] CompressInternalColumnMapping(int[] listOfSrcOrdinalsToCopy, int newSize)
        {
            // Keeps the non-negative entries in destination order. Example: [-1, 2, -1, 0] with
            // newSize 2 gives [2, 0]. A newSize of 0 returns null.
            int j = 0;
            int[] result = null;
            if (newSize != 0)
            {
                result = new int[newSize];
                foreach (int t in listOfSrcOrdinalsToCopy)
                {
                    // -1 marks a destination column that receives no value, such as a skipped
                    // identity column or one that no mapping names.
                    if (t != -1)
                    {
                        result[j] = t;
                        j++;
                    }
                }
            }
            return result;
        }

        // build a presentation of mapped columns between source and destination. a lookup table is
        // configured on and only on columns that will be transferred over. array size determines
        // if column is to be transferred - the detination ordinal is the index to this array, the
        // value at that index points to the source ord.
        internal bool BuildInternalColumnMapping(out int[] listOfSrcOrdinalsToCopy, out int numColsToCopy)
        {
            // Fills an array indexed by destination ordinal with source ordinals, -1 meaning not
            // copied, and returns the number of columns copied. It returns true when some
            // destination column is left out. Example: 3 source fields, 4 destination columns,
            // column 0 an identity and no KeepIdentity gives [-1, 1, 2, -1], 2 columns and true.
            pdFncEntry(675u);

            DB2DataReader dr = null;
            numColsToCopy = 0;
            listOfSrcOrdinalsToCopy = null;

            int srcOrd, destOrd, destCount;
            string srcName, destName;

            try
            {
                int count;
                MetaData[] table;

                pdFncData2(675u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcFieldNameLookup.Length,
                    PD_TYPE_STRING,
                    0,
                    m_copyOptions.ToString());

                // count is the number of source fields to place without mappings, or the number of
                // mappings otherwise. Either way it must not exceed the destination column count.
                if (m_columnMappings == null || m_columnMappings.Count == 0)
                {
                    // when no mapping has been specified, the lengths must be equal
                    count = m_srcFieldNameLookup.Length;
                }
                else
                {
                    // when mapping has been specified, there may be less mapped columns
                    // then source. ( destination must have equal or more than source )
                    count = m_columnMappings.Count;
                }

                pdFncData1(675u,
                    20u,
                    PD_TYPE_SINT,
                    0,
                    (object)count);

                // This runs the SELECT text set in WriteToServer with SchemaOnly, so only
                // destination metadata is read. The reader is closed in the finally block.
                dr = m_command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                dr.QuerySchemaForKeyInfo = false;
                table = dr.MetaData;

                destCount = dr.FieldCount;

                // More source fields or mappings than destination columns is rejected before any
                // mapping is built.
                if (count > destCount)
                {
                    throw ADP.DB2BulkCopy_NumSrcColumnsGtDest();
                }

                // Without KeepIdentity, identity destination columns are left at -1 in both
                // branches below. They are then excluded from the insert, and nothing is reported.
                bool bOkToOverrideIdentity = ((m_copyOptions & DB2BulkCopyOptions.KeepIdentity) == DB2BulkCopyOptions.KeepIdentity);

                // configure the lookup table
                listOfSrcOrdinalsToCopy = new int[destCount];

                for (destOrd = destCount - 1; destOrd >= 0; --destOrd)
                {
                    listOfSrcOrdinalsToCopy[destOrd] = -1;
                }

                // a null column mapping collection means to transfer all the columns in order. otherwise
                // any column placed in the mapping collection that has a either a source or destination
                // ordinal that doesn't exist causes an exception

                if (m_columnMappings == null || m_columnMappings.Count == 0)
                {
                    for (int i = 0; i < count; ++i)
                    {
                        // In the positional case, identity is tested on destination column i. The
                        // source field at that position is skipped and is not moved to another
                        // column.
                        if (table[i].isIdentity && !bOkToOverrideIdentity)
                        {
                            pdFncData1(675u,
                                30u,
                                PD_TYPE_SINT,
                                0,
                                (object)i);
                            continue;
                        }
                        listOfSrcOrdinalsToCopy[i] = i;
                        ++numColsToCopy;
                    }
                }
                else
                {
                    pdFncData1(675u,
                        40u,
                        PD_TYPE_STRING,
                        0,
                        m_columnMappings.ToString());

                    count = m_columnMappings.Count;

                    for (int i = 0; i < count; i++)
                    {
                        DB2BulkCopyColumnMapping columnMapping = m_columnMappings[i];

                        // first check with locate the src ordinal - gets us
                        // earlier notice if things are goofy
                        if (columnMapping.SourceOrdinal != -1)
                        {
                            // An ordinal takes priority over a name. When both are given, the name
                            // must match the ordinal's column, ignoring case, or the mapping is
                            // rejected.
                            srcOrd = columnMapping.SourceOrdinal;
                            srcName = m_srcFieldNameLookup.GetColumnName(srcOrd);

                            if (srcName == null)
                            {
                                throw ADP.DB2BulkCopy_SourceNotExist(srcOrd.ToString());
                            }

                            // Example: SourceOrdinal 2 with SourceColumn "id" fails unless field 2
                            // is named ID in any letter case.
                            if (columnMapping.SourceColumn != null &&
                                String.Compare(srcName, columnMapping.SourceColumn, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                throw ADP.DB2BulkCopy_SourceNotExist(columnMapping.SourceColumn);
                            }
                        }
                        else if (columnMapping.SourceColumn != null)
                        {
                            srcName = columnMapping.SourceColumn;
                            // A mapping by name fails when the source has no such field. One with
                            // neither an ordinal nor a name fails with the text null.
                            srcOrd = m_srcFieldNameLookup.IndexOf(srcName);
                            if (srcOrd == -1)
                            {
                                throw ADP.DB2BulkCopy_SourceNotExist(srcName);
                            }
                        }
                        else
                        {
                            throw ADP.DB2BulkCopy_SourceNotExist("null");
                        }

                        if (columnMapping.DestinationOrdinal != -1)
                        {
                            destOrd = columnMapping.DestinationOrdinal;
                            try
                            {
                                // GetName throws for an ordinal past the last destination column.
                                // The catch turns any such failure into a destination-not-found
                                // error that names the ordinal.
                                destName = dr.GetName(destOrd);
                            }
                            catch
                            {
                                // encountered an IndexOutOfRangeException...
                                throw ADP.DB2BulkCopy_DestinationNotExist(destOrd.ToString());
                            }

                            if (columnMapping.DestinationColumn != null &&
                                String.Compare(destName, columnMapping.DestinationColumn, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                throw ADP.DB2BulkCopy_DestinationNotExist(columnMapping.DestinationColumn);
                            }
                        }
                        else if (columnMapping.DestinationColumn != null)
                        {
                            destName = columnMapping.DestinationColumn;
                            // GetOrdinalNoThrow returns -1 for an unknown name, which is then
                            // reported with that name.
                            destOrd = dr.GetOrdinalNoThrow(destName);
                            if (destOrd == -1)
                            {
                                throw ADP.DB2BulkCopy_DestinationNotExist(destName);
                            }
                        }
                        else
                        {
                            throw ADP.DB2BulkCopy_DestinationNotExist("null");
                        }

                        // Two mappings to the same destination column throw a conflict that names
                        // both source fields. A slot left at -1 because the column is an identity
                        // is not a conflict, so a second mapping to it is skipped as well.
                        if (listOfSrcOrdinalsToCopy[destOrd] == -1)
                        {
                            // The identity column stays -1 and is not counted, and the mapping is
                            // still traced below.
                            if (table[destOrd].isIdentity && !bOkToOverrideIdentity)
                            {
                                // do not increment numColsToCopy;
                            }
                            else
                            {
                                listOfSrcOrdinalsToCopy[destOrd] = srcOrd;
                                ++numColsToCopy;
                                pdTraceCodePath(1);
                            }

                            pdFncData5(675u,
                                60u,
                                PD_TYPE_SINT,
                                0,
                                (object)srcOrd,
                                PD_TYPE_SINT,
                                0,
                                (object)destOrd,
                                PD_TYPE_STRING,
                                0,
                                srcName,
                                PD_TYPE_STRING,
                                0,
                                destName,
                                PD_TYPE_STRING,
                                0,
                                table[destOrd].baseColumnName);
                        }
                        else
                        {
                            throw ADP.DB2BulkCopy_MappingConflict(
                                m_srcFieldNameLookup[listOfSrcOrdinalsToCopy[destOrd]],
                                srcName,
                                destName);
                        }
                    }
                }

                pdFncData1(675u,
                    70u,
                    PD_TYPE_SINT,
                    0,
                    (object)numColsToCopy);
            }
            finally
            {
                // The schema reader is closed on every path, including a thrown mapping error.
                if (dr != null)
                {
                    dr.Close();
                }
                pdFncExit(675u);
            }

            // When fewer columns are copied than the destination has, the caller packs the array
            // with CompressInternalColumnMapping.
            return (numColsToCopy < destCount);
        }

        // fill the insert parameters with the values of the current source row
        [SecuritySafeCritical]
        internal DB2ParamInfo[] GetParameters(DB2ParameterCollection parameters, int[] listOfSrcOrdinalsToCopy, int numColsToCopy, bool chainBegin = false)
        {
            pdFncEntry(690u);

            try
            {
                int i, srcOrd;
                // Parameter i gets source field listOfSrcOrdinalsToCopy[i], so the array must
                // already be packed to parameter order. Nulls become DBNull.Value in both
                // branches.
                if (m_sourceType == BulkCopySourceType.DataReader)
                {
                    for (i = 0; i < numColsToCopy; i++)
                    {
                        srcOrd = listOfSrcOrdinalsToCopy[i];

                        // always remember to check for null
                        if (!m_srcDataReader.IsDBNull(srcOrd))
                        {
                            // A DB2 reader supplies values as DB2-specific types through
                            // GetDB2Value, and other readers through GetValue.
                            if (m_isDB2DataReader)
                            {
                                parameters[i].Value =
                                    ((DB2DataReader)m_srcDataReader).GetDB2Value(srcOrd);
                            }
                            else
                            {
                                parameters[i].Value = m_srcDataReader.GetValue(srcOrd);
                            }
                        }
                        else
                        {
                            parameters[i].Value = DBNull.Value;
                        }
                    }
                }
                else if (m_curDataRow != null)
                {
                    // For row sources, values are read by ordinal from m_curDataRow, which is the
                    // deleted-row scratch copy when the filter is Deleted.
                    for (i = 0; i < numColsToCopy; i++)
                    {
                        srcOrd = listOfSrcOrdinalsToCopy[i];

                        // always remember to check for null
                        if (!m_curDataRow.IsNull(srcOrd))
                        {
                            parameters[i].Value = m_curDataRow[srcOrd];
                        }
                        else
                        {
                            parameters[i].Value = DBNull.Value;
                        }
                    }
                }
                else
                {
                    // With no current row there is nothing to bind, and null is returned.
                    ADP.TraceException(new Exception("m_curDataRow is null!"));
                    return null;
                }

                if (parameters != null)
                {
                    // The native descriptors are built after all values are set. chainBegin passes
                    // through to mark a row that opens a batch.
                    DB2ParamInfo[] paramInfo = parameters.GetParamInfoList(chainBegin);
                    for (int j = 0; j < paramInfo.Length; ++j)
                    {
                        // For a null parameter (indicator -1), the decimal native type may be
                        // changed. When the source is a DB2 reader, or a row column that is not
                        // System.Decimal, the DB2Decimal C type is used. A DECFLOAT with precision
                        // 16 uses the 16-digit C type.
                        if (paramInfo[j].iIndicator == -1)
                        {
                            if (parameters[j].DDType == DDTypes.SQLDD_NDECIMAL)
                            {
                                if (m_isDB2DataReader ||
                                    ((m_sourceType == BulkCopySourceType.DataRow ||
                                    m_sourceType == BulkCopySourceType.DataTableState) &&
                                    m_curDataRow != null &&
                                    m_curDataRow.Table != null &&
                                    m_curDataRow.Table.Columns[j].DataType != typeof(decimal)))
                                {
                                    paramInfo[j].cType = (byte)TypeMap._DB2Decimal._cType;
                                }
                            }
                            else if(parameters[j].DDType == DDTypes.SQLDD_NDECFLOAT)
                            {
                                if (parameters[j].m_iPrecision == 16)
                                {
                                    paramInfo[j].cType = (byte)TypeMap._DecimalFloat16._cType;
                                }
                            }
                        }
                    }

                    return paramInfo;
                }
            }
            catch (Exception e)
            {
                pdFncData(690u,
                    100u);
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                pdFncExit(690u);
            }
            return null;
        }

        // send long data of the current row to the server in chunks
        [SecuritySafeCritical]
        internal unsafe void CopyDataByChunks()
        {
            // Answers the driver's SQL_NEED_DATA for the current row. It loops on SQLParamData,
            // sends each requested value with SQLPutData, and returns when SQLParamData reports
            // success.
            pdFncEntry1(680u,
                PD_TYPE_SINT,
                0,
                (object)(int)m_sourceType);

            DB232.RETCODE rc;
            int chunkSize;
            IntPtr parm;

            int srcOrd;
            int dataOffset = 0;
            Type srcDataType;

            byte[] srcData = null;
            object oSrcDataArray = null;
            int srcDataLen = 0;

            try
            {
                while (true)
                {
                    // Each SQLParamData call either asks for the next put-data parameter or
                    // finishes the row. A failure goes to HandleError with the statement handle.
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLParamData(m_hStmt, out parm);

                    if (DB232.RETCODE.SQL_NEED_DATA != rc)
                    {
                        if (rc == DB232.RETCODE.SUCCESS || DB232.RETCODE.SUCCESS_WITH_INFO == rc)
                        {
                            break;
                        }
                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                    }

                    pdFncData1(680u,
                        10u,
                        PD_TYPE_SINT,
                        0,
                        (object)parm);

                    // The token returned by SQLParamData is read as an int and used as the source
                    // column ordinal.
                    srcOrd = *(int*)parm.ToPointer();

                    pdFncData1(680u,
                        15u,
                        PD_TYPE_SINT,
                        0,
                        (object)srcOrd);

                    // Offset and length are reset for each parameter, so every value is streamed
                    // from its start.
                    srcDataLen = 0;
                    dataOffset = 0;

                    // A reader value is pulled in pieces through GetChars or GetBytes. A row value
                    // is sent whole in one SQLPutData call.
                    if (m_sourceType == BulkCopySourceType.DataReader)
                    {
                        // long data is read from the data reader in chunks of the scratch buffer size

                        srcDataType = m_srcDataReader.GetFieldType(srcOrd);
                        if (srcDataType == typeof(string) ||
                            srcDataType == typeof(char[]) ||
                            srcDataType == typeof(char))
                        {
                            // The buffer is allocated on first use and kept for later rows and
                            // transfers.
                            if (m_charScratchBuffer == null)
                            {
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            }

                            while (true)
                            {
                                pdFncData1(680u,
                                    40u,
                                    PD_TYPE_SINT,
                                    0,
                                    (object)dataOffset);

                                // GetChars copies up to 4096 characters starting at dataOffset.
                                chunkSize = (int)m_srcDataReader.GetChars(srcOrd, dataOffset,
                                    m_charScratchBuffer, 0, CHAR_SCRATCHBUFFER_SIZE);

                                pdFncData1(680u,
                                    45u,
                                    PD_TYPE_SINT,
                                    0,
                                    (object)chunkSize);

                                if (chunkSize != 0)
                                {
                                    fixed (char* pMarshalStringPtr = m_charScratchBuffer)
                                    {
                                        // SQLPutData takes a byte count, and each UTF-16 char is 2
                                        // bytes, so the chunk is doubled.
                                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalStringPtr,
                                            chunkSize * 2);
                                        if (rc != DB232.RETCODE.SUCCESS)
                                        {
                                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                        }
                                        dataOffset += chunkSize;
                                    }
                                }
                                // A short chunk ends the value. Example: 10000 chars arrive as
                                // 4096, 4096 and 1808, sent as 8192, 8192 and 3616 bytes. With
                                // exactly 8192 chars, a final read returns 0, nothing more is
                                // sent, and the loop ends.
                                if (chunkSize != CHAR_SCRATCHBUFFER_SIZE)
                                {
                                    break;
                                }
                            }
                        }
                        else if (srcDataType == typeof(Byte[]) ||
                            srcDataType == typeof(Byte))
                        {
                            // The byte buffer is lazy and kept, like the char buffer.
                            if (m_byteScratchBuffer == null)
                            {
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];
                            }

                            while (true)
                            {
                                pdFncData1(680u,
                                    20u,
                                    PD_TYPE_SINT,
                                    0,
                                    (object)dataOffset);

                                // The same loop as for characters, with up to 8192 bytes per
                                // GetBytes call and the chunk size passed directly as the length.
                                chunkSize = (int)m_srcDataReader.GetBytes(srcOrd, dataOffset,
                                    m_byteScratchBuffer, 0, BYTE_SCRATCHBUFFER_SIZE);

                                pdFncData1(680u,
                                    25u,
                                    PD_TYPE_SINT,
                                    0,
                                    (object)chunkSize);

                                if (chunkSize != 0)
                                {
                                    fixed (byte* pMarshalByteArray = m_byteScratchBuffer)
                                    {
                                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalByteArray, chunkSize);
                                        if (rc != DB232.RETCODE.SUCCESS)
                                        {
                                            m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                        }
                                        dataOffset += chunkSize;
                                    }
                                }
                                // Example: 20000 bytes are sent as 8192, 8192 and 3616, the last
                                // one shorter than the buffer ending the loop.
                                if (chunkSize != BYTE_SCRATCHBUFFER_SIZE)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            pdFncData1(680u,
                                30u,
                                PD_TYPE_STRING,
                                0,
                                srcDataType.ToString());
                            // Only string and char types, and byte or byte[] types, can be
                            // streamed from a reader. Any other field type throws InvalidCast.
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        // the data source is a data table or an array of data rows

                        srcDataType = m_curDataRow[srcOrd].GetType();

                        // The value's runtime type, not the column's declared type, picks the
                        // branch below.
                        srcDataLen = 0;
                        if (srcDataType == typeof(Byte[]))
                        {
                            srcData = (byte[])m_curDataRow[srcOrd];
                            if (srcData == null)
                            {
                                continue;
                            }
                            srcDataLen = srcData.Length;

                            fixed (byte* pMarshalByteArray = (byte[])m_curDataRow[srcOrd])
                            {
                                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalByteArray, srcDataLen);
                                if (rc != DB232.RETCODE.SUCCESS)
                                {
                                    m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                }
                            }
                        }
                        else if (srcDataType == typeof(Char[]))
                        {
                            oSrcDataArray = m_curDataRow[srcOrd];
                            if (oSrcDataArray != null)
                            {
                                // char[] and string values are sent whole, with the length in
                                // bytes. Example: a 300-character string is sent as 600 bytes.
                                srcDataLen = ((char[])oSrcDataArray).Length * 2;
                                fixed (char* pMarshalCharArray = (char[])oSrcDataArray)
                                {
                                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalCharArray, srcDataLen);
                                    if (rc != DB232.RETCODE.SUCCESS)
                                    {
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                    }
                                }
                            }
                        }
                        else if (srcDataType == typeof(string))
                        {
                            oSrcDataArray = m_curDataRow[srcOrd];
                            if (oSrcDataArray != null)
                            {
                                srcDataLen = ((string)oSrcDataArray).Length * 2;
                                fixed (char* pMarshalString = (string)oSrcDataArray)
                                {
                                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalString, srcDataLen);
                                    if (rc != DB232.RETCODE.SUCCESS)
                                    {
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                    }
                                }
                            }
                        }
                        else if (srcDataType == typeof(Char))
                        {
                            // A single char is placed in the scratch buffer and sent as 2 bytes.
                            if (m_charScratchBuffer == null)
                            {
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            }

                            // a single char takes 2 bytes
                            oSrcDataArray = m_charScratchBuffer;

                            if (m_curDataRow[srcOrd] != null)
                            {
                                m_charScratchBuffer[0] = (char)(m_curDataRow[srcOrd]);
                                srcDataLen = 2;
                                fixed (char* pMarshalCharBuffer = m_charScratchBuffer)
                                {
                                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalCharBuffer, srcDataLen);
                                    if (rc != DB232.RETCODE.SUCCESS)
                                    {
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                    }
                                }
                            }
                        }
                        else if (srcDataType == typeof(Byte))
                        {
                            if (m_byteScratchBuffer == null)
                            {
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];
                            }

                            if (m_curDataRow[srcOrd] != null)
                            {
                                // A single byte goes through the byte scratch buffer with length
                                // 1.
                                m_byteScratchBuffer[0] = ((byte)(m_curDataRow[srcOrd]));
                                srcData = m_byteScratchBuffer;
                                srcDataLen = 1;
                                fixed (byte* pMarshalByteArray = m_byteScratchBuffer)
                                {
                                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(m_hStmt, (IntPtr)pMarshalByteArray, srcDataLen);
                                    if (rc != DB232.RETCODE.SUCCESS)
                                    {
                                        m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
                                    }
                                }
                            }
                        }
                        else
                        {
                            pdFncData1(680u,
                                30u,
                                PD_TYPE_STRING,
                                0,
                                srcDataType.ToString());
                            // Any other runtime type in a row, including DBNull, throws
                            // InvalidCast.
                            throw ADP.InvalidCast();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                pdFncData(680u,
                    100u);
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                pdFncExit(680u);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////
        //
        //
        //    Class members
        //
        //
        ////////////////////////////////////////////////////////////////////////////////////
        private DB2BulkCopyAbortTypes m_causeOfAbort;
        /// <summary>
        /// Null or empty means a positional copy. See BuildInternalColumnMapping.
        /// </summary>
        private DB2BulkCopyColumnMappingCollection m_columnMappings;
        /// <summary>
        /// The command exists only during a transfer. Cancel uses it to interrupt the running
        /// statement.
        /// </summary>
        private DB2Command m_command;

        /// <summary>
        /// Set from the command's handle and used by every native call. While it is IntPtr.Zero,
        /// the closing stop in the finally block is skipped.
        /// </summary>
        private IntPtr m_hStmt = IntPtr.Zero;

        /// <summary>
        /// Starts as an empty collection, so the Clear calls in the public overloads and the Errors
        /// property work before any transfer.
        /// </summary>
        private DB2ErrorCollection m_errors = new DB2ErrorCollection();
        /// <summary>
        /// The builder and adapter created here are replaced or recreated per transfer, because the
        /// finally block of WriteToServer nulls them.
        /// </summary>
        private DB2CommandBuilder m_commandBuilder = new DB2CommandBuilder();
        private DB2DataAdapter m_dataAdapter = new DB2DataAdapter();
        /// <summary>
        /// True only when a constructor opened the connection. It decides whether Dispose closes
        /// it.
        /// </summary>
        private bool m_bMyConnection;
        private DB2Connection m_connection;
        /// <summary>
        /// Set only under TableLock, and committed and cleared in the finally block of
        /// WriteToServer.
        /// </summary>
        private DB2Transaction m_transaction;
        private DB2BulkCopyOptions m_copyOptions;
        /// <summary>
        /// Seconds. Zero means no abort timer.
        /// </summary>
        private int m_bulkCopyTimeout;
        /// <summary>
        /// Zero disables DB2RowsCopied notifications.
        /// </summary>
        private int m_notifyAfter;
        private string m_destinationTableName;
        /// <summary>
        /// Written by the timer thread through Cancel and by the transfer loop, and read once per
        /// row by the loop.
        /// </summary>
        private bool m_bAborting;
        /// <summary>
        /// Lazily created scratch buffers for streamed values, reused across rows and transfers.
        /// </summary>
        private char[] m_charScratchBuffer;
        private byte[] m_byteScratchBuffer;
        /// <summary>
        /// Field names and ordinals of the current source, set by every public overload before the
        /// transfer and used to resolve mappings.
        /// </summary>
        private FieldNameLookup m_srcFieldNameLookup;

        // timer functions
        private Timer m_abortTimer;
        /// <summary>
        /// The callback delegate is kept in a field alongside the timer it was created for.
        /// </summary>
        private TimerCallback m_timerDelegate;

        // ReadSource and DataSource fields
        private BulkCopySourceType m_sourceType;
        /// <summary>
        /// The current reader source. It is cleared after each transfer and never closed here.
        /// </summary>
        private IDataReader m_srcDataReader;
        /// <summary>
        /// True only while the reader source is a DB2DataReader. It switches on GetDB2Value and the
        /// decimal C-type handling.
        /// </summary>
        private bool m_isDB2DataReader;

        /// <summary>
        /// The array source. Only the DataRow[] overload sets it, and ReadSource indexes it up to
        /// m_srcDataRowSize.
        /// </summary>
        private DataRow[] m_srcDataRow;
        private DataTable m_srcDataTable;
        /// <summary>
        /// The row state that the DataTableState source filters on.
        /// </summary>
        private DataRowState m_srcStateCheck;
        /// <summary>
        /// Scratch row that holds the original values of a deleted row. It exists only when
        /// filtering on Deleted.
        /// </summary>
        private DataRow m_dupDeletedDataRow;
        /// <summary>
        /// Number of rows in the array or table source, captured when the public overload stores
        /// the source.
        /// </summary>
        private int m_srcDataRowSize;
        /// <summary>
        /// The row that GetParameters and CopyDataByChunks read for row sources. ReadSource sets it
        /// to null at the end of the source.
        /// </summary>
        private DataRow m_curDataRow;
        /// <summary>
        /// Index of the next array or table row for ReadSource to examine, reset to 0 by each
        /// row-source overload.
        /// </summary>
        private int m_srcDataRowNextPos;



        // constant as to how many bytes are requested per iteration when transferring data to server
        private const int CHAR_SCRATCHBUFFER_SIZE = 4096;
        /// <summary>
        /// 8192 bytes per GetBytes call, the same byte size as the 4096 UTF-16 characters of the
        /// char buffer.
        /// </summary>
        private const int BYTE_SCRATCHBUFFER_SIZE = 8192;
        /// <summary>
        /// Rows per native batch. After this many rows the loop calls the stop function, gathers
        /// diagnostics and opens a new batch.
        /// </summary>
        private const int CHECK_ERROR_INTERVAL = 16000;
        /// <summary>
        /// Milliseconds between repeated Cancel calls once the bulk-copy timeout has expired.
        /// </summary>
        private const int ABORT_RETRY_INTERVAL = 30000;
        /// <summary>
        /// Set by Dispose, and checked by every property, the event accessors, WriteToServer and
        /// Cancel.
        /// </summary>
        private bool m_bIsClosed = false;
        /// <summary>
        /// Backing delegate for DB2RowsCopied. It is null when no handler is attached, in which
        /// case the loop skips notification.
        /// </summary>
        private event DB2RowsCopiedEventHandler m_rowsCopiedEventHandler;
        /// <summary>
        /// The category value separates external API ids, built by NMP_API_ID for the pdApi
        /// helpers, from internal function ids, built by NMP_FNC_ID for the pdFnc helpers.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;    // Internal API category.
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;    // External API category.
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        /// <summary>
        /// Type tags passed with each traced value so DB2Trace knows how to format it.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;
        /// <summary>
        /// Tag used for connection-string values. The constructors pass them only after
        /// RemoveConnectionStringPassword.
        /// </summary>
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

        /// <summary>
        /// Packs the ids by shifting: func in the low bits, cat shifted by 16, comp by 19 and prod
        /// by 27. Example: NMP_API_ID(684) is 684 | 196608 | 44040192 | 402653184, and since the
        /// bits do not overlap this equals 446890668.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return (func | (cat << 16) | (comp << 19) | (prod << 27));
        }

        /// <summary>
        /// External API id for a public entry point, using category 3.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Internal function id for a helper, using category 2. For the same function number it
        /// differs from the API id by 65536.
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        internal static void pdApiEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
            uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
            uint t3, int s3, object d3, uint t4, int s4, object d4,
            uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4,
            uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        /// <summary>
        /// The exit trace always reports return code 0 and a zero bp value. pdApiExitRC passes a
        /// real return code.
        /// </summary>
        internal static void pdApiExit(uint fnc)
        {
            ulong bp = 0;

            DB2Trace.PDExit(NMP_API_ID(fnc), 0, bp);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            ulong bp = 0;

            DB2Trace.PDExit(NMP_API_ID(fnc), rc, bp);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong bp = 0;

            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, bp, t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong bp = 0;

            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, bp, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong bp = 0;

            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, bp, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2,
                 uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2,
                 uint t3, int s3, object d3,
                 uint t4, int s4, object d4)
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

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1,
                 uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
                 uint t2, int s2, object oData2,
                 uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1,
                 uint t2, int s2, object oData2,
                 uint t3, int s3, object oData3,
                 uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
                 uint t2, int s2, object oData2,
                 uint t3, int s3, object oData3,
                 uint t4, int s4, object oData4,
                 uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            UInt64 bp = 0;

            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, bp);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            UInt64 bp = 0;

            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, bp);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            UInt64 bp = 0;

            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, bp, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            UInt64 bp = 0;

            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, bp, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            UInt64 bp = 0;

            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, bp, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Emits a probe with a fixed marker string as its only value, marking that a code point
        /// was reached.
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2,
                 uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2,
                 uint t3, int s3, object d3,
                 uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1,
                 uint t2, int s2, object d2,
                 uint t3, int s3, object d3,
                 uint t4, int s4, object d4,
                 uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        /// <summary>
        /// Records a stack trace under the id built by NMP_API_ID for the given function number and
        /// probe.
        /// </summary>
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }
    } // end of DB2BulkCopy
} // end namespace
