/*
 * Adapts DB2 commands to the ADO.NET DbDataAdapter pipeline: it holds the select, insert, update
 * and delete commands, lets the base class drive Fill, FillSchema and Update, and adds DB2
 * behaviour around those calls. When ConflictOption is CompareRowVersion, the select command is
 * asked for extra lock columns, and Fill tags the last two columns of the filled table from the
 * reader's column descriptor. Batched updates run through a DB2CommandSet that InitializeBatching
 * creates, AddToBatch fills, ExecuteBatch runs and TerminateBatching disposes; OnRowUpdated moves
 * any chain error that set recorded onto the row event. Most public and protected members wrap
 * their work in pd* trace calls, which pack a function id into a DB2Trace identifier.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Sealed, so these overrides are final. The four command fields are shared by the typed
    /// properties, the IDbDataAdapter properties, the private Connection lookup, Dispose and the
    /// batching code.
    /// </summary>
    [DefaultEvent("RowUpdated")]
    public sealed class DB2DataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
    {
        #region Constructors

        /// <summary>
        /// Leaves all four commands null, so SelectCommand must be assigned before Fill or
        /// FillSchema can do anything useful.
        /// </summary>
        public DB2DataAdapter()
        {
            pdApiEntry(140);

            // Turns off the finalizer inherited through Component, so the commands are only
            // cleaned up when Dispose is called explicitly.
            GC.SuppressFinalize(this);

            pdApiExit(140);
        }

        public DB2DataAdapter(DB2Command selectCommand)
        {
            pdApiEntry1(141, PD_TYPE_STRING, 0, selectCommand);

            GC.SuppressFinalize(this);

            // Goes through the property setter rather than the field, so RequestOptLockColumns is
            // set from the current conflict option; a null command is accepted and leaves the
            // adapter without a select command.
            SelectCommand = selectCommand;

            pdApiExit(141);
        }

        public DB2DataAdapter(string selectCommandText, DB2Connection selectConnection)
        {
            pdApiEntry2(142, PD_TYPE_STRING, 0, selectCommandText, PD_TYPE_STRING, 0, selectConnection);

            GC.SuppressFinalize(this);
            // The new command is given the caller's connection object, so the caller and the
            // adapter share it.
            SelectCommand = new DB2Command(selectCommandText, selectConnection);

            pdApiExit(142);
        }

        public DB2DataAdapter(string selectCommandText, string selectConnectionString)
        {
            // The trace gets the string after DB2Connection.RemoveConnectionStringPassword has run
            // on it, while the connection below is built from the unfiltered string.
            pdApiEntry2(143, PD_TYPE_STRING, 0, selectCommandText, PD_TYPE_STRING, 0,
             DB2Connection.RemoveConnectionStringPassword(selectConnectionString, true));

            GC.SuppressFinalize(this);

            // Unlike the overload above, this builds a new DB2Connection from the string, so each
            // adapter made this way has its own connection object.
            SelectCommand = new DB2Command(selectCommandText, new DB2Connection(selectConnectionString));

            pdApiExit(143);
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Hides the base property only to add tracing; the collection returned is the base
        /// adapter's own.
        /// </summary>
        public new DataTableMappingCollection TableMappings
        {
            get
            {
                pdApiEntry(441);

                DataTableMappingCollection ret_TableMappings = null;

                // The exit trace sits in finally, so it is written even if the base getter throws,
                // with a null result in that case.
                try
                {
                    ret_TableMappings = base.TableMappings;
                }
                finally
                {
                    pdApiExit1(441, 0, PD_TYPE_STRING, 0, ret_TableMappings);
                }

                return ret_TableMappings;
            }
        }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Chooses one connection to stand for the whole adapter by checking the commands in a
        /// fixed order: select, insert, update, delete. For example, with no select command and an
        /// insert command on connection C, C is returned even if the update command uses another
        /// connection. Returns null when no command has a connection. Update and InitializeBatching
        /// run their checks against this result.
        /// </summary>
        private DB2Connection Connection
        {
            get
            {
                if (cmdSelect != null && cmdSelect.Connection != null)
                {
                    return cmdSelect.Connection;
                }
                if (cmdInsert != null && cmdInsert.Connection != null)
                {
                    return cmdInsert.Connection;
                }
                if (cmdUpdate != null && cmdUpdate.Connection != null)
                {
                    return cmdUpdate.Connection;
                }
                if (cmdDelete != null && cmdDelete.Connection != null)
                {
                    return cmdDelete.Connection;
                }

                return null;
            }
        }

        #endregion Private Properties

        #region Public Interface Properties

        [DB2Category("DataCategory_Update")]
        [DefaultValue((string)null)]
        [DB2Description("DbDataAdapter_DeleteCommand")]
        public new DB2Command DeleteCommand
        {
            get
            {
                pdApiEntry(176);
                pdApiExit1(176, 0, PD_TYPE_STRING, 0, cmdDelete);
                return (DB2Command)cmdDelete;
            }

            // Stores the command as given; unlike SelectCommand, no conflict-option setting is
            // applied to it.
            set
            {
                pdApiEntry1(177, PD_TYPE_STRING, 0, value);
                cmdDelete = value;
                pdApiExit(177);
            }
        }

        IDbCommand IDbDataAdapter.DeleteCommand
        {
            get
            {
                pdApiEntry(184);
                pdApiExit1(184, 0, PD_TYPE_STRING, 0, cmdDelete);
                return cmdDelete;
            }

            set
            {
                pdApiEntry1(185, PD_TYPE_STRING, 0, value);
                // Routes through the typed setter. The cast throws InvalidCastException for an
                // IDbCommand that is not a DB2Command, while null passes through and clears the
                // command.
                DeleteCommand = (DB2Command)value;
                pdApiExit(185);
            }
        }

        [DB2Category("DataCategory_Update")]
        [DefaultValue((string)null)]
        [DB2Description("DbDataAdapter_InsertCommand")]
        public new DB2Command InsertCommand
        {
            get
            {
                pdApiEntry(178);
                pdApiExit1(178, 0, PD_TYPE_STRING, 0, cmdInsert);
                return (DB2Command)cmdInsert;
            }
            set
            {
                pdApiEntry1(179, PD_TYPE_STRING, 0, value);
                cmdInsert = value;
                pdApiExit(179);
            }
        }

        IDbCommand IDbDataAdapter.InsertCommand
        {
            get
            {
                pdApiEntry(186);
                pdApiExit1(186, 0, PD_TYPE_STRING, 0, cmdInsert);
                return cmdInsert;
            }

            set
            {
                pdApiEntry1(187, PD_TYPE_STRING, 0, value);
                // Same casting rule as the other interface setters: null clears the command, and
                // any non-DB2Command value fails the cast.
                InsertCommand = (DB2Command)value;
                pdApiExit(187);
            }
        }

        [Category("Fill")]
        [DefaultValue((string)null)]
        [DB2Description("DbDataAdapter_SelectCommand")]
        public new DB2Command SelectCommand
        {
            get
            {
                pdApiEntry(182);
                pdApiExit1(182, 0, PD_TYPE_STRING, 0, cmdSelect);
                return (DB2Command)cmdSelect;
            }

            set
            {
                pdApiEntry1(183, PD_TYPE_STRING, 0, value);
                cmdSelect = value;
                // Applies the conflict option at assignment time, so a command assigned after
                // ConflictOption was set still asks for the lock columns; the ConflictOption
                // setter covers the opposite order.
                if (cmdSelect != null)
                {
                    cmdSelect.RequestOptLockColumns = (_conflictOption == ConflictOption.CompareRowVersion);
                }
                pdApiExit(183);
            }
        }

        IDbCommand IDbDataAdapter.SelectCommand
        {
            get
            {
                pdApiEntry(190);
                pdApiExit1(190, 0, PD_TYPE_STRING, 0, cmdSelect);
                return cmdSelect;
            }

            set
            {
                pdApiEntry1(191, PD_TYPE_STRING, 0, value);
                // Going through the typed setter here keeps the RequestOptLockColumns rule in
                // force for callers that use the interface.
                SelectCommand = (DB2Command)value;
                pdApiExit(191);
            }
        }

        [DB2Category("DataCategory_Update")]
        [DefaultValue((string)null)]
        [DB2Description("DbDataAdapter_UpdateCommand")]
        public new DB2Command UpdateCommand
        {
            get
            {
                pdApiEntry(180);
                pdApiExit1(180, 0, PD_TYPE_STRING, 0, cmdUpdate);
                return (DB2Command)cmdUpdate;
            }
            set
            {
                pdApiEntry1(181, PD_TYPE_STRING, 0, value);
                cmdUpdate = value;
                pdApiExit(181);
            }
        }

        IDbCommand IDbDataAdapter.UpdateCommand
        {
            get
            {
                pdApiEntry(188);
                pdApiExit1(188, 0, PD_TYPE_STRING, 0, cmdUpdate);
                return cmdUpdate;
            }
            set
            {
                pdApiEntry1(189, PD_TYPE_STRING, 0, value);
                // Casts like the other interface setters; a null value clears the update command.
                UpdateCommand = (DB2Command)value;
                pdApiExit(189);
            }
        }

        #endregion Public Interface Properties

        #region Internal Properties

        /// <summary>
        /// Design-time only: hidden from the property grid but written out by the designer
        /// serializer. Its value is just stored and returned.
        /// </summary>
        [DesignOnly(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SelectShape
        {
            get
            {
                pdApiEntry(388);

                pdApiExit1(388, 0, PD_TYPE_STRING, 0, _selectShape);

                return _selectShape;
            }

            set
            {
                pdApiEntry1(389, PD_TYPE_STRING, 0, value);

                _selectShape = value;

                pdApiExit(389);
            }
        }

        /// <summary>
        /// Only CompareRowVersion changes behaviour in this class: it turns on
        /// RequestOptLockColumns for the select command and makes both Fill overloads tag columns
        /// afterwards. Any other value turns the request off again.
        /// </summary>
        internal ConflictOption ConflictOption
        {
            get
            {
                return _conflictOption;
            }

            set
            {
                // The field is written before the select command is updated, so the SelectCommand
                // setter and this setter always agree on the current value.
                _conflictOption = value;
                // if we already have a select command, reinit
                // it so the changes take affect
                if (SelectCommand != null)
                {
                    SelectCommand.RequestOptLockColumns = (_conflictOption == ConflictOption.CompareRowVersion);
                }
            }
        }

        /// <summary>
        /// The base Update reads this override to decide whether rows go through the batching
        /// methods below; the default of 1 sends rows one at a time.
        /// </summary>
        public override int UpdateBatchSize
        {
            get
            {
                pdApiEntry(1093);

                pdApiExit1(1093, 0, PD_TYPE_SINT, 0, m_iUpdateBatchSize);

                return m_iUpdateBatchSize;
            }

            set
            {
                pdApiEntry1(1094, PD_TYPE_SINT, 0, value);

                // Zero is accepted and only negative sizes are rejected; a rejected value leaves
                // the previous size in place and skips the exit trace.
                if (value >= 0)
                {
                    m_iUpdateBatchSize = value;
                }
                else
                {
                    throw ADP.ArgumentOutOfRange("Update Batch size:" + value.ToString());
                }

                pdApiExit(1094);
            }
        }

        #endregion Internal Properties

        #region Events

        /// <summary>
        /// Identity key for the handler list in Component.Events. Handlers are stored there only
        /// when someone subscribes, and OnRowUpdated looks them up with this key.
        /// </summary>
        private static readonly object EventRowUpdated = new object();

        public event DB2RowUpdatedEventHandler RowUpdated
        {
            add
            {
                pdApiEntry1(1688, PD_TYPE_STRING, 0, value);

                Events.AddHandler(EventRowUpdated, value);

                pdApiExit(1688);
            }

            remove
            {
                pdApiEntry1(1689, PD_TYPE_STRING, 0, value);

                Events.RemoveHandler(EventRowUpdated, value);

                pdApiExit(1689);
            }
        }

        private static readonly object EventRowUpdating = new object();

        public event DB2RowUpdatingEventHandler RowUpdating
        {
            add
            {
                pdApiEntry1(1690, PD_TYPE_STRING, 0, value);

                // Reads the handlers already subscribed before adding, so a command builder can
                // replace another builder instead of stacking on top of it.
                DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];

                // Replacement happens only when the new handler's target is a CommandBuilder and
                // some handler already exists. In that case the one that
                // CommandBuilder.FindBuilder picks out of the current chain is removed first.
                if (handler != null && value.Target is CommandBuilder)
                {
                    DB2RowUpdatingEventHandler builder = (DB2RowUpdatingEventHandler)CommandBuilder.FindBuilder(handler);

                    if (builder != null)
                    {
                        Events.RemoveHandler(EventRowUpdating, builder);
                    }
                }

                // Every other handler is added normally, including duplicates of one already in
                // the list.
                Events.AddHandler(EventRowUpdating, value);

                pdApiExit(1690);
            }

            remove
            {
                pdApiEntry1(1691, PD_TYPE_STRING, 0, value);

                Events.RemoveHandler(EventRowUpdating, value);

                pdApiExit(1691);
            }
        }

        /// <summary>
        /// Builds the DB2-specific args type, which is what lets OnRowUpdated's type check pass and
        /// hand typed args to DB2RowUpdatedEventHandler subscribers.
        /// </summary>
        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new DB2RowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        /// <summary>
        /// Same role for RowUpdating: without the DB2 args type, OnRowUpdating would skip its
        /// handlers.
        /// </summary>
        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new DB2RowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
        }

        /// <summary>
        /// Called by the base Update after each row or batch. It surfaces an error left by the
        /// command set, raises RowUpdated, and then stops the update if errors remain and
        /// ContinueUpdateOnError is off.
        /// </summary>
        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            pdFncEntry(1155);

            DB2RowUpdatedEventHandler handler = (DB2RowUpdatedEventHandler)Events[EventRowUpdated];

            // An error stored on the command set during chained execution is moved onto this event
            // only if the event has no error of its own. The stored error is then cleared so it is
            // reported once, not again on the next row.
            if ((m_commandSet != null) && (m_commandSet._chainException != null) && (value.Errors == null))
            {
                pdTraceCodePath(1);
                value.Errors = m_commandSet._chainException;
                m_commandSet._chainException = null;
                value.Status = UpdateStatus.ErrorsOccurred;
            }
            // Handlers run before the error check below, so a handler that clears value.Errors
            // prevents the throw.
            if ((handler != null) && (value is DB2RowUpdatedEventArgs))
            {
                handler(this, (DB2RowUpdatedEventArgs)value);
            }

            // The throw happens only while batching is active (m_commandSet is set). Before it,
            // every command's connection is released from _bLockedbyUpdateBatch, so the
            // connections stay usable after the failed batch.
            if ((m_commandSet != null) && (value.Errors != null) && (!ContinueUpdateOnError))
            {
                pdTraceCodePath(2);
                if (cmdInsert != null && cmdInsert.Connection != null)
                {
                    cmdInsert.Connection._bLockedbyUpdateBatch = false;
                }
                if (cmdUpdate != null && cmdUpdate.Connection != null)
                {
                    cmdUpdate.Connection._bLockedbyUpdateBatch = false;
                }
                if (cmdDelete != null && cmdDelete.Connection != null)
                {
                    cmdDelete.Connection._bLockedbyUpdateBatch = false;
                }
                if (cmdSelect != null && cmdSelect.Connection != null)
                {
                    cmdSelect.Connection._bLockedbyUpdateBatch = false;
                }
                // Rethrows the error object itself, which ends the base Update loop at this row.
                throw value.Errors;
            }
            pdFncExit(1155);
        }

        // virtual method to OnRowUpdating
        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            // Raises RowUpdating with no tracing and no error handling; the args always come from
            // CreateRowUpdatingEvent, so the type check normally passes.
            DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];

            if ((handler != null) && (value is DB2RowUpdatingEventArgs))
            {
                handler(this, (DB2RowUpdatingEventArgs)value);
            }
        }

        #endregion Events

        #region Public Methods

        /// <summary>
        /// Loads rows through the base adapter and, for CompareRowVersion, then marks the two lock
        /// columns that the select command was asked to add.
        /// </summary>
        public override int Fill(DataSet dataset)
        {
            pdApiEntry1(136, PD_TYPE_STRING, 0, dataset);

            int retInt = base.Fill(dataset);

            if (_conflictOption == ConflictOption.CompareRowVersion)
            {
                DB2DataDescriptor dd = SelectCommand.ReaderColumnDDInfo;
                // Treats the last table in the DataSet as the one just filled.
                DataTable dataTable = dataset.Tables[dataset.Tables.Count - 1];

                // Compares only the last two descriptor entries: OptLock 2 marks a column
                // DB2NMPRIDBITCOL and 1 marks it DB2NMPROWVERSION. For example, with descriptor
                // flags [0,0,1,2] over columns A,B,X,Y, Y gets DB2NMPRIDBITCOL and X gets
                // DB2NMPROWVERSION. Any other pair of flags leaves the table untouched.
                if (dd[dd.numVals - 1].OptLock == 2 && dd[dd.numVals - 2].OptLock == 1)
                {
                    dataTable.Columns[dataTable.Columns.Count - 1].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                    dataTable.Columns[dataTable.Columns.Count - 2].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                }
                else if (dd[dd.numVals - 1].OptLock == 1 && dd[dd.numVals - 2].OptLock == 2)
                {
                    dataTable.Columns[dataTable.Columns.Count - 1].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                    dataTable.Columns[dataTable.Columns.Count - 2].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                }
            }

            pdApiExitRC(136, retInt);

            return retInt;
        }

        /// <summary>
        /// Applies the same last-two-column tagging as Fill(DataSet) after the base overload has
        /// loaded the reader's rows into srcTable.
        /// </summary>
        protected override int Fill(DataSet dataset, string srcTable, IDataReader dataReader, int startRecord, int maxRecords)
        {
            pdApiEntry5(196, PD_TYPE_STRING, 0, dataset, PD_TYPE_STRING, 0, srcTable,
                PD_TYPE_STRING, 0, dataReader, PD_TYPE_SINT, 0, startRecord, PD_TYPE_SINT, 0, maxRecords);

            int retInt = base.Fill(dataset, srcTable, dataReader, startRecord, maxRecords);

            if (_conflictOption == ConflictOption.CompareRowVersion)
            {
                DB2DataDescriptor dd = SelectCommand.ReaderColumnDDInfo;
                DataTable dataTable = dataset.Tables[dataset.Tables.Count - 1];

                // Same OptLock pairing as above: 2 goes with DB2NMPRIDBITCOL and 1 with
                // DB2NMPROWVERSION, applied to the last two columns of the last table.
                if (dd[dd.numVals - 1].OptLock == 2 && dd[dd.numVals - 2].OptLock == 1)
                {
                    dataTable.Columns[dataTable.Columns.Count - 1].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                    dataTable.Columns[dataTable.Columns.Count - 2].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                }
                else if (dd[dd.numVals - 1].OptLock == 1 && dd[dd.numVals - 2].OptLock == 2)
                {
                    dataTable.Columns[dataTable.Columns.Count - 1].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                    dataTable.Columns[dataTable.Columns.Count - 2].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                }
            }

            pdApiExitRC(196, retInt);

            return retInt;
        }

        /// <summary>
        /// For text and table commands, and for stored procedures outside the tools mode, this
        /// defers to the base FillSchema. Only a stored procedure with
        /// DB2ConnPool._iIsCalledbyTools set to 1 takes a separate path, where an external factory
        /// object derives the schema.
        /// </summary>
        public override DataTable[] FillSchema(DataSet dataset, SchemaType schematype)
        {
            DataTable[] retDataTable = null;

            pdApiEntry2(137, PD_TYPE_STRING, 0, dataset, PD_TYPE_STRING, 0, schematype);

            pdApiData1(137, 10, PD_TYPE_PTR, 0, SelectCommand);

            // Null checks are passed to ADP.TraceException; the lines after them dereference
            // SelectCommand and its connection directly.
            if (SelectCommand == null)
            {
                ADP.TraceException(new Exception("DB2DataAdapter.SelectCommand cannot be null"));
            }

            pdApiData1(137, 20, PD_TYPE_PTR, 0, SelectCommand.Connection);

            if (SelectCommand.Connection == null)
            {
                ADP.TraceException(new Exception("DB2DataAdapter.SelectCommand.Connection cannot be null"));
            }

            if (SelectCommand.CommandType != CommandType.StoredProcedure)
            {
                retDataTable = base.FillSchema(dataset, schematype);
            }
            else
            {
                pdTraceCodePath(2);

                //temp DB2Command for converting expression to a string
                DB2Command cmd = SelectCommand;
                //temp IDbConnection for converting expression to a string
                DB2Connection connection = SelectCommand.Connection;

                Object result = null;

                // Only the exact value 1 selects the tools path; any other value uses the base
                // schema fill.
                if (DB2ConnPool._iIsCalledbyTools != 1)
                {
                    retDataTable = base.FillSchema(dataset, schematype);
                }
                else
                {
                    pdTraceCodePath(3);

                    // we are calling in from Tools type object
                    DataSet ResultDataSet = null;

                    try
                    {
                        //obtain Type of Tools object
                        pdApiData2(137, 30, PD_TYPE_PTR, 0, DB2ConnPool._ToolsProviderFactoryType,
                            PD_TYPE_PTR, 0, DB2ConnPool._ToolsProviderFactoryObject);

                        //construct parameter list
                        Object[] params1 = new Object[2];
                        // The factory method is called with two arguments: the provider name
                        // string and the select command itself.
                        params1[0] = "IBM.Data.DB2";
                        params1[1] = SelectCommand;

                        pdApiData(137, 150);

                        //call method on dynamic Provider Factory instance
                        if (null != DB2ConnPool._ToolsProviderFactoryType && DB2ConnPool._ToolsProviderFactoryObject != null)
                        {
                            // Late-bound call by method name through Type.InvokeMember with
                            // InvokeMethod binding, so the factory type needs no compile-time link
                            // to this assembly.
                            result = DB2ConnPool._ToolsProviderFactoryType.InvokeMember(
                                DB2ConnPool._ToolsDeriveResultSetsMethodName,
                                System.Reflection.BindingFlags.InvokeMethod,
                                null, DB2ConnPool._ToolsProviderFactoryObject, params1);
                        }
                        else
                        {
                            if (null == DB2ConnPool._ToolsProviderFactoryType)
                            {
                                ADP.TraceException(new Exception("Connection._ToolsProviderFactoryType is null"));
                            }
                            else
                            {
                                ADP.TraceException(new Exception("Connection._ToolsProviderFactoryObject is null"));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        pdApiData1(137, 911, PD_TYPE_STRING, 0, ex.ToString());
                        ADP.TraceException(ex);
                    }


                    // The as cast yields null both for a null result and for a non-DataSet return
                    // value.
                    ResultDataSet = result as System.Data.DataSet;

                    pdApiData1(137, 920, PD_TYPE_PTR, 0, ResultDataSet);

                    if (ResultDataSet != null)
                    {
                        pdTraceCodePath(4);

                        // Tables are moved rather than copied, because a DataTable can belong to
                        // only one DataSet. Each one has to leave the tools DataSet before it is
                        // added to the caller's.
                        retDataTable = new DataTable[ResultDataSet.Tables.Count];

                        //now copy results of the call back into the original dataset
                        for (int i = 0; i < retDataTable.Length; i++)
                        {
                            // Index 0 is always taken because Remove shifts the rest down. With
                            // three tables T0,T1,T2, the passes take T0, then T1, then T2, and the
                            // source ends up empty.
                            retDataTable[i] = ResultDataSet.Tables[0];
                            ResultDataSet.Tables.Remove(retDataTable[i]);
                            dataset.Tables.Add(retDataTable[i]);
                        }
                    }
                    else
                    {
                        ADP.TraceException(
                            new Exception("Return value from Tools is not a DataSet object!!!"));
                    }
                }
            }

            pdApiExit1(137, 0, PD_TYPE_STRING, 0, retDataTable);

            return retDataTable;
        }

        /// <summary>
        /// Runs the base update only if the adapter's chosen connection is not in the middle of an
        /// INSERT/UPDATE/DELETE chain.
        /// </summary>
        public override int Update(DataSet dataset)
        {
            int result = 0;
            pdApiEntry1(138, PD_TYPE_STRING, 0, dataset);

            // We do not allow updates on connections with pending
            // INSERT/UPDATE/DELETE chaining.
            if (Connection != null)
            {
                // Only the connection picked by the Connection property is checked;
                // InitializeBatching repeats the check for the insert, update and delete
                // connections.
                if (Connection._bChainStarted == true)
                {
                    throw ADP.UpdateNotSupportedWhenChainingOn();
                }
            }

            // The base Update drives the RowUpdating/RowUpdated events and, depending on
            // UpdateBatchSize, the batching overrides below.
            result = base.Update(dataset);

            pdApiExitRC(138, result);

            return result;
        }

        /// <summary>
        /// Trace wrapper around the base implementation; the parameters come from the base class
        /// unchanged.
        /// </summary>
        public override IDataParameter[] GetFillParameters()
        {
            pdApiEntry(139);

            IDataParameter[] ret_Parameter = base.GetFillParameters();

            pdApiExit1(139, 0, PD_TYPE_STRING, 0, ret_Parameter);
            return ret_Parameter;
        }

        /// <summary>
        /// Trace wrapper; the base collection is returned as created.
        /// </summary>
        protected override DataTableMappingCollection CreateTableMappings()
        {
            pdFncEntry(144);

            DataTableMappingCollection tableMappings = base.CreateTableMappings();

            pdFncExit(144);
            return tableMappings;
        }

        /// <summary>
        /// Releases the batch lock on every command's connection before disposing anything, so
        /// connections shared with other code are not left marked as locked by this adapter.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            pdApiEntry1(149, PD_TYPE_BOOL, 0, bDisposing);

            if (cmdInsert != null && cmdInsert.Connection != null)
            {
                cmdInsert.Connection._bLockedbyUpdateBatch = false;
            }

            if (cmdUpdate != null && cmdUpdate.Connection != null)
            {
                cmdUpdate.Connection._bLockedbyUpdateBatch = false;
            }

            if (cmdDelete != null && cmdDelete.Connection != null)
            {
                cmdDelete.Connection._bLockedbyUpdateBatch = false;
            }

            if (cmdSelect != null && cmdSelect.Connection != null)
            {
                cmdSelect.Connection._bLockedbyUpdateBatch = false;
            }

            // Disposes a command only when it reports DisposeOnAdapterDisposeInternal; other
            // commands, and their connections, stay alive and stay referenced by the fields.
            if (cmdInsert != null && cmdInsert.DisposeOnAdapterDisposeInternal)
            {
                cmdInsert.Dispose();
                cmdInsert = null;
            }

            if (cmdDelete != null && cmdDelete.DisposeOnAdapterDisposeInternal)
            {
                cmdDelete.Dispose();
                cmdDelete = null;
            }

            if (cmdUpdate != null && cmdUpdate.DisposeOnAdapterDisposeInternal)
            {
                cmdUpdate.Dispose();
                cmdUpdate = null;
            }

            if (cmdSelect != null && cmdSelect.DisposeOnAdapterDisposeInternal)
            {
                cmdSelect.Dispose();
                cmdSelect = null;
            }

            // The base Dispose runs last, after the command fields have been handled.
            base.Dispose(bDisposing);

            pdApiExit(149);
        }

        #endregion Public Methods

        #region Batching

        /// <summary>
        /// Called by the base Update before the first batched row. It checks server support and the
        /// absence of open chains, then replaces any existing command set with a new one bound to
        /// this adapter.
        /// </summary>
        protected override void InitializeBatching()
        {
            pdFncEntry(1252);

            DB2Connection conn = Connection;

            // With no connection on any command, the server-feature check is skipped and batching
            // starts anyway.
            if (conn != null)
            {
                if (!conn.ServerSupports(DB2ServerFeatures.CHAINING))
                {
                    throw ADP.NotSupported();
                }
            }

            // The select command's connection is not checked here; only the connections that will
            // run batched inserts, updates or deletes are.
            if ((cmdInsert != null) && (cmdInsert.Connection != null))
            {
                if (cmdInsert.Connection._bChainStarted)
                {
                    throw ADP.UpdateNotSupportedWhenChainingOn();
                }
            }
            if ((cmdUpdate != null) && (cmdUpdate.Connection != null))
            {
                if (cmdUpdate.Connection._bChainStarted)
                {
                    throw ADP.UpdateNotSupportedWhenChainingOn();
                }
            }
            if ((cmdDelete != null) && (cmdDelete.Connection != null))
            {
                if (cmdDelete.Connection._bChainStarted)
                {
                    throw ADP.UpdateNotSupportedWhenChainingOn();
                }
            }

            // A command set left over from an earlier run is disposed before the new one is
            // created, so at most one set is live per adapter.
            if (m_commandSet != null)
                m_commandSet.Dispose();

            m_commandSet = new DB2CommandSet(this);

            pdFncExit(1252);
        }

        /// <summary>
        /// Disposes and clears the command set. Clearing it also turns off the chain-error and
        /// unlock logic in OnRowUpdated, which runs only while m_commandSet is set.
        /// </summary>
        protected override void TerminateBatching()
        {
            pdFncEntry(1253);

            if (m_commandSet != null)
            {
                pdTraceCodePath(1);
                m_commandSet.Dispose();
                m_commandSet = null;
            }

            pdFncExit(1253);
        }

        /// <summary>
        /// Queues one row's command in the command set. The return value starts as the current
        /// command count (0 with no set) and is replaced by Append's result when the command is
        /// actually appended.
        /// </summary>
        protected override int AddToBatch(IDbCommand command)
        {
            pdFncEntry1(1254, PD_TYPE_PTR, 0, command);

            Int32 retInt = m_commandSet != null ? m_commandSet.CommandCount : 0;

            if (command != null)
            {
                pdFncData2(1254, 10, PD_TYPE_PTR, 0, command.Connection, PD_TYPE_PTR, 0, m_commandSet);

                string cp = ((DB2Command)command).AdjustedCommandText;

                // only want to batch insert/update/delete commands
                if ((command.CommandType != CommandType.Text)
                    || (((DB2Command)command)._stmtType == DB2StmtType.Call))
                {
                    throw ADP.InvalidCommandType(command.CommandType);
                }
                if (m_commandSet != null)
                {
                    // The command is cast to DB2Command, so batching needs DB2Command instances,
                    // as the typed command properties already guarantee.
                    retInt = m_commandSet.Append((DB2Command)command);
                }
                else
                {
                    // Without InitializeBatching, the command is not queued; the method traces the
                    // problem and returns the initial count.
                    ADP.TraceException(new Exception("Batch has not been initialized"));
                }
            }
            else
            {
                ADP.TraceException(new Exception("Command Added to Batch cannot be null"));
            }
            pdFncExit1(1254, 0, PD_TYPE_SINT, 0, retInt);

            return retInt;
        }

        /// <summary>
        /// Runs every queued command through the command set and returns its result, or 0 when no
        /// set exists.
        /// </summary>
        protected override int ExecuteBatch()
        {
            pdFncEntry(1255);
            pdFncData1(1255, 10, PD_TYPE_PTR, 0, m_commandSet);
            Int32 retInt = 0;

            if (m_commandSet != null)
            {
                pdFncData1(1255, 20, PD_TYPE_SINT, 0, m_commandSet.CommandCount);
                retInt = m_commandSet.Execute();
            }
            else
            {
                ADP.TraceException(new Exception("Batch has not been initialized"));
            }

            pdFncExitRC(1255, retInt);

            return retInt;
        }

        /// <summary>
        /// Batched parameter lookup is not offered; the method always traces entry and exit and
        /// then throws NotSupported.
        /// </summary>
        protected override IDataParameter GetBatchedParameter(int commandIdentifier, int parameterIndex)
        {
            pdFncEntry(1256);
            pdFncExit(1256);

            throw ADP.NotSupported();
        }

        /// <summary>
        /// Empties the current command set but does not dispose it; m_commandSet stays assigned
        /// until TerminateBatching.
        /// </summary>
        protected override void ClearBatch()
        {
            pdFncEntry(1257);

            m_commandSet.Clear();

            pdFncExit(1257);
        }

        #endregion Batching

        #region Privates

        /// <summary>
        /// The four command fields are the storage behind both the typed and the interface
        /// properties. They are internal, so other classes in the assembly can reach them directly
        /// without going through the setters.
        /// </summary>
        internal DB2Command cmdSelect; //null by default
        internal DB2Command cmdInsert; //null by default
        internal DB2Command cmdUpdate; //null by default
        internal DB2Command cmdDelete; //null by default
        private string _selectShape; //null by default

        /// <summary>
        /// Exists only between InitializeBatching and TerminateBatching; OnRowUpdated and the
        /// batching methods use its presence to tell whether a batch is running.
        /// </summary>
        private DB2CommandSet m_commandSet;

        /// <summary>
        /// Starts at 1, and the UpdateBatchSize setter keeps it zero or above.
        /// </summary>
        internal int m_iUpdateBatchSize = 1;

        /// <summary>
        /// Default under which the select command is not asked for lock columns and Fill adds no
        /// column tags.
        /// </summary>
        private ConflictOption _conflictOption = ConflictOption.CompareAllSearchableValues;

        #endregion Privates

        /// <summary>
        /// Builds a trace id from four fields by shifting and OR-ing. With prod 3, comp 84, cat 3
        /// and func 140: 3&lt;&lt;27 is 0x18000000, 84&lt;&lt;19 is 0x2A00000, 3&lt;&lt;16 is
        /// 0x30000, and 140 is 0x8C, giving 0x1AA3008C. The fields do not overlap as long as func
        /// stays below 65536, cat below 8 and comp below 256.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) |
                (prod << (int)ECF_ID_PROD_SHIFT);
        }

        /// <summary>
        /// The two helpers differ only in category (3 versus 2). The same function number therefore
        /// gives different ids in the two families: for 140, 0x1AA3008C here and 0x1AA2008C for the
        /// internal form.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc); }
        internal static uint NMP_FNC_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc); }

        /// <summary>
        /// Each pdApi* helper turns the local function number into an NMP_API_ID id before calling
        /// DB2Trace. The numeric suffix gives how many type/size/value triples are passed on.
        /// </summary>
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
        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }
        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        /// <summary>
        /// Exit helpers always pass SQL_RC_OK as the expected code. pdApiExitRC forwards the
        /// caller's return value as the actual code, and pdApiExit passes 0.
        /// </summary>
        internal static void pdApiExit(uint fnc) { DB2Trace.PDExit(NMP_API_ID(fnc), 0, SQL_RC_OK); }
        internal static void pdApiExitRC(uint fnc, int rc) { DB2Trace.PDExit(NMP_API_ID(fnc), rc, SQL_RC_OK); }
        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, SQL_RC_OK, t1, s1, d1);
        }
        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, SQL_RC_OK, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, SQL_RC_OK, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// A probe with no data of its own: it records only the function id and probe number, with
        /// an empty string as payload.
        /// </summary>
        internal static void pdApiData(uint fnc, uint probe) { DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty); }
        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }
        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        /// <summary>
        /// The pdFnc* family mirrors pdApi* but uses NMP_FNC_ID. In this class it marks protected
        /// overrides such as OnRowUpdated and the batching methods, while public members use
        /// pdApi*.
        /// </summary>
        internal static void pdFncEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc) { DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, SQL_RC_OK); }
        internal static void pdFncExitRC(uint fnc, int rc) { DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, SQL_RC_OK); }
        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, SQL_RC_OK, t1, s1, d1);
        }
        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, SQL_RC_OK, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, SQL_RC_OK, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Probe-only form; a fixed text is sent as the payload so the entry can be told apart from
        /// probes that carry data.
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe) { DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY"); }
        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }
        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }
        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }
        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }
        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }

        /// <summary>
        /// Category values that ECF_ID_PACK places at bit 16; they separate the pdFnc* and pdApi*
        /// id families.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;

        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

        internal static uint PROD_DB2 = 3;

        internal static uint SQLT_NMP = 84;

        /// <summary>
        /// Bit positions for ECF_ID_PACK: the category starts at bit 16, the component at bit 19
        /// and the product at bit 27.
        /// </summary>
        internal static uint ECF_ID_CAT_SHIFT = 16;

        internal static uint ECF_ID_COMP_SHIFT = 19;

        internal static uint ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// The PD_TYPE_* codes are passed as the type argument of each traced value, next to its
        /// size and the value itself.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34;

        internal static uint PD_TYPE_STRING = 6;

        internal static uint PD_TYPE_SINT = 13;

        internal static uint PD_TYPE_UINT = 3;

        internal static uint PD_TYPE_PTR = 1;

        internal static uint PD_TYPE_HEXDUMP = 4;

        internal static uint PD_TYPE_DECIMAL = 35;

        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

        /// <summary>
        /// Passed as the expected return code on every exit trace.
        /// </summary>
        internal static uint SQL_RC_OK = 0;
    }
}
